// Stand-in for the general framework (LORVIVIO.Editor): event data of a value change.
using System;

namespace LORVIVIO.Editor
{
    /// <summary>
    /// Event data carrying the new value of a change.
    /// </summary>
    public class ValueChangedEventArgs<T> : EventArgs
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="ValueChangedEventArgs{T}"/> class.
        /// </summary>
        public ValueChangedEventArgs(T oldValue, T newValue)
        {
            NewValue = newValue;
        }
        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Gets the value after the change.
        /// </summary>
        public T NewValue { get; private set; }
        #endregion // Properties
    } // ValueChangedEventArgs<T>
} // LORVIVIO.Editor
