// Stand-in for the general framework (LORVIVIO.Editor.Model): base of model objects with undo recording.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace LORVIVIO.Editor.Model
{
    /// <summary>
    /// Base class of change-notifying model objects whose property changes are recorded for undo.
    /// </summary>
    public abstract class ModelBase : NotifyPropertyChangedBase, IModel, ICloneable
    {
        #region Private Fields
        /// <summary>
        /// The private field for the <see cref="Parent"/> property.
        /// </summary>
        private IModel _parent;

        /// <summary>
        /// The private field for the <see cref="UndoEngine"/> property.
        /// </summary>
        private UndoEngine _undoEngine;
        #endregion // Private Fields

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="ModelBase"/> class with no parent.
        /// </summary>
        protected ModelBase()
        {
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="ModelBase"/> class with the given parent.
        /// </summary>
        protected ModelBase(IModel parent)
        {
            _parent = parent;
        }
        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Gets the model that owns this one, or null at the root.
        /// </summary>
        public virtual IModel Parent
        {
            get { return _parent; }
        }

        /// <summary>
        /// Gets the undo engine recording this model's changes: its own one if set, otherwise the parent's.
        /// </summary>
        public virtual UndoEngine UndoEngine
        {
            get
            {
                if (_undoEngine != null)
                {
                    return _undoEngine;
                }

                IModel parent = Parent;
                return parent != null ? parent.UndoEngine : null;
            }

            protected set { _undoEngine = value; }
        }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Creates a copy of this model (the deep clone).
        /// </summary>
        public object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Creates a deep copy of this model.
        /// </summary>
        public abstract object DeepClone();

        /// <summary>
        /// Validates this model (and its children when recursive); the base finds no problems.
        /// </summary>
        public virtual ValidationResult Validate(bool recursive)
        {
            return new ValidationResult();
        }

        /// <summary>
        /// Sets the field, notifies, and records the change as undoable through the first named settable property.
        /// </summary>
        protected override bool SetProperty<T>(ref T field, T value, params String[] propertyNames)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            UndoEngine engine = this.UndoEngine;
            PropertyInfo property = null;
            Object oldValue = null;
            if (engine != null && !engine.IsUndoingOrRedoing)
            {
                property = FindUndoableProperty(propertyNames);
                if (property != null)
                {
                    oldValue = property.GetValue(this, null);
                }
            }

            base.SetProperty(ref field, value, propertyNames);
            if (property != null)
            {
                Object newValue = property.GetValue(this, null);
                engine.Push(
                    () => property.SetValue(this, oldValue, null),
                    () => property.SetValue(this, newValue, null));
            }

            return true;
        }

        /// <summary>
        /// Finds the first named instance property with a getter and a setter.
        /// </summary>
        private PropertyInfo FindUndoableProperty(String[] propertyNames)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (String name in propertyNames)
            {
                for (Type type = GetType(); type != null; type = type.BaseType)
                {
                    PropertyInfo property = type.GetProperty(name, flags);
                    if (property != null && property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                    {
                        return property;
                    }
                }
            }

            return null;
        }
        #endregion // Methods
    } // ModelBase
} // LORVIVIO.Editor.Model
