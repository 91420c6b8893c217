// Stand-in for the general framework (LORVIVIO.Editor.View): view model that validates its model.
using System;
using System.ComponentModel;
using System.Linq;
using LORVIVIO.Editor.Model;

namespace LORVIVIO.Editor.View
{
    /// <summary>
    /// A view model that re-validates its model on property changes and publishes the errors through IDataErrorInfo.
    /// </summary>
    public abstract class ValidatingViewModelBase<T> : ViewModelBase<T>, IDataErrorInfo
    {
        #region Private Fields
        /// <summary>
        /// The properties whose changes never trigger validation.
        /// </summary>
        private static readonly String[] _notValidated = { "Model", "Text", "Icon", "Error", "Item[]" };

        /// <summary>
        /// Whether changes of the model's properties trigger validation.
        /// </summary>
        private readonly bool _validateOnModelChanges;

        /// <summary>
        /// Whether changes of this view model's own properties trigger validation.
        /// </summary>
        private readonly bool _validateOnViewModelChanges;

        /// <summary>
        /// The number of open <see cref="SuspendValidation"/> scopes.
        /// </summary>
        private int _suspendCount;

        /// <summary>
        /// Whether a model change is being passed on (its re-raised change is not validated twice).
        /// </summary>
        private bool _handlingModelChange;

        /// <summary>
        /// Whether validation is running.
        /// </summary>
        private bool _validating;

        /// <summary>
        /// The result of the last validation.
        /// </summary>
        private ValidationResult _validationResult = new ValidationResult();
        #endregion // Private Fields

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="ValidatingViewModelBase{T}"/> class.
        /// </summary>
        protected ValidatingViewModelBase(T model, bool validateOnModelChanges, bool validateOnViewModelChanges)
            : base(model)
        {
            _validateOnModelChanges = validateOnModelChanges;
            _validateOnViewModelChanges = validateOnViewModelChanges;
            PropertyChanged += OnOwnPropertyChanged;
        }
        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Gets the error messages of the last validation, one a line, or null when there are none.
        /// </summary>
        public String Error
        {
            get
            {
                String[] messages = _validationResult.Errors.Select(e => e.Message).ToArray();
                return messages.Length == 0 ? null : String.Join(Environment.NewLine, messages);
            }
        }

        /// <summary>
        /// Gets the errors shown against a bound property (the model's errors).
        /// </summary>
        public String this[String columnName]
        {
            get { return Error; }
        }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Validates the model now and publishes the result.
        /// </summary>
        public void Validate()
        {
            RunValidation(null);
        }

        /// <summary>
        /// Suspends change-triggered validation until the returned object is disposed.
        /// </summary>
        protected IDisposable SuspendValidation()
        {
            _suspendCount++;
            return new DisposableObject(() => _suspendCount--);
        }

        /// <summary>
        /// Determines whether a change of the named property triggers validation (not display or error ones).
        /// </summary>
        protected virtual bool ShouldRunValidation(String propertyName)
        {
            return Array.IndexOf(_notValidated, propertyName) < 0;
        }

        /// <summary>
        /// Called after a validation run, with the property whose change triggered it (or null).
        /// </summary>
        protected virtual void OnValidationRun(String propertyName)
        {
        }

        /// <summary>
        /// Passes the model change on and validates when model changes trigger validation.
        /// </summary>
        protected override void OnModelPropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            _handlingModelChange = true;
            try
            {
                base.OnModelPropertyChanged(sender, e);
            }
            finally
            {
                _handlingModelChange = false;
            }

            if (_validateOnModelChanges)
            {
                ValidateIfNeeded(e.PropertyName);
            }
        }

        /// <summary>
        /// Validates when the view model's own property changes trigger validation.
        /// </summary>
        private void OnOwnPropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            if (_validateOnViewModelChanges && !_handlingModelChange)
            {
                ValidateIfNeeded(e.PropertyName);
            }
        }

        /// <summary>
        /// Runs validation for the changed property unless suspended, running or not wanted.
        /// </summary>
        private void ValidateIfNeeded(String propertyName)
        {
            if (_suspendCount == 0 && !_validating && ShouldRunValidation(propertyName))
            {
                RunValidation(propertyName);
            }
        }

        /// <summary>
        /// Validates the model, publishes the result and calls <see cref="OnValidationRun"/>.
        /// </summary>
        private void RunValidation(String propertyName)
        {
            _validating = true;
            try
            {
                ModelBase model = Model as ModelBase;
                _validationResult = model != null ? model.Validate(false) ?? new ValidationResult() : new ValidationResult();
                NotifyPropertyChanged("Error");
                NotifyPropertyChanged("Item[]");
            }
            finally
            {
                _validating = false;
            }

            OnValidationRun(propertyName);
        }
        #endregion // Methods
    } // ValidatingViewModelBase<T>
} // LORVIVIO.Editor.View
