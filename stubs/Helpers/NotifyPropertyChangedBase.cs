// Stand-in for the general framework (LORVIVIO.Editor): base class for change-notifying objects.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace LORVIVIO.Editor
{
    /// <summary>
    /// Base class that implements <see cref="INotifyPropertyChanged"/> with a field-setting helper.
    /// </summary>
    public abstract class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        #region Events
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion // Events

        #region Methods
        /// <summary>
        /// Sets the field and raises <see cref="PropertyChanged"/> when the value changed.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] String propertyName = null)
        {
            return SetProperty(ref field, value, new String[] { propertyName });
        }

        /// <summary>
        /// Sets the field and raises <see cref="PropertyChanged"/> for every given name when the value changed.
        /// </summary>
        protected virtual bool SetProperty<T>(ref T field, T value, params String[] propertyNames)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            foreach (String propertyName in propertyNames)
            {
                NotifyPropertyChanged(propertyName);
            }

            return true;
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event for the specified property.
        /// </summary>
        protected void NotifyPropertyChanged(String propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion // Methods
    } // NotifyPropertyChangedBase
} // LORVIVIO.Editor
