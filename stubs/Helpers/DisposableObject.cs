// Stand-in for the general framework (LORVIVIO.Editor): disposable token running a callback.
using System;

namespace LORVIVIO.Editor
{
    /// <summary>
    /// A disposable token that runs a callback once, when it is disposed.
    /// </summary>
    public class DisposableObject : IDisposable
    {
        #region Private Fields
        /// <summary>
        /// The callback run on disposal; null once it has run.
        /// </summary>
        private Action _onDispose;
        #endregion // Private Fields

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="DisposableObject"/> class.
        /// </summary>
        public DisposableObject(Action onDispose)
        {
            _onDispose = onDispose;
        }
        #endregion // Constructors

        #region Methods
        /// <summary>
        /// Runs the callback, the first time only.
        /// </summary>
        public void Dispose()
        {
            Action onDispose = _onDispose;
            _onDispose = null;
            if (onDispose != null)
            {
                onDispose();
            }
        }
        #endregion // Methods
    } // DisposableObject
} // LORVIVIO.Editor
