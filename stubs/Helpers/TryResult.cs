// Stand-in for the general framework (LORVIVIO.Editor): result of a conversion attempt.
using System;

namespace LORVIVIO.Editor
{
    /// <summary>
    /// The result of an attempt to produce a value, with whether it succeeded.
    /// </summary>
    public struct TryResult<T>
    {
        #region Private Fields
        /// <summary>
        /// The private field for the <see cref="Value"/> property.
        /// </summary>
        private readonly T _value;

        /// <summary>
        /// The private field for the <see cref="Success"/> property.
        /// </summary>
        private readonly Boolean _success;
        #endregion // Private Fields

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="TryResult{T}"/> struct.
        /// </summary>
        public TryResult(T value, Boolean success)
        {
            _value = value;
            _success = success;
        }
        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Gets the value produced (the fallback when the attempt failed).
        /// </summary>
        public T Value
        {
            get { return _value; }
        }

        /// <summary>
        /// Gets a value indicating whether the attempt succeeded.
        /// </summary>
        public Boolean Success
        {
            get { return _success; }
        }
        #endregion // Properties
    } // TryResult<T>
} // LORVIVIO.Editor
