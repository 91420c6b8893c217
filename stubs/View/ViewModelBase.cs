// Stand-in for the general framework (LORVIVIO.Editor.View): base of view models wrapping a model.
using System;
using System.ComponentModel;
using System.Windows.Media.Imaging;
using LORVIVIO.Editor.Model;

namespace LORVIVIO.Editor.View
{
    /// <summary>
    /// The display text and icon of every view model (outside the generic class so Mono loads it lazily).
    /// </summary>
    public abstract class ViewModelBase : NotifyPropertyChangedBase
    {
        #region Private Fields
        /// <summary>
        /// The private field for the <see cref="Text"/> property.
        /// </summary>
        private String _text;

        /// <summary>
        /// The private field for the <see cref="Icon"/> property (held as Object for the same reason).
        /// </summary>
        private Object _icon;
        #endregion // Private Fields

        #region Properties
        /// <summary>
        /// Gets or sets the display text.
        /// </summary>
        public String Text
        {
            get { return _text; }
            set { SetProperty(ref _text, value, "Text"); }
        }

        /// <summary>
        /// Gets or sets the display icon.
        /// </summary>
        public BitmapSource Icon
        {
            get { return _icon as BitmapSource; }
            set { SetProperty(ref _icon, value, "Icon"); }
        }
        #endregion // Properties
    } // ViewModelBase

    /// <summary>
    /// Base class of view models that wrap a model of type T and pass on its property changes.
    /// </summary>
    public abstract class ViewModelBase<T> : ViewModelBase, IViewModel
    {
        #region Private Fields
        /// <summary>
        /// The private field for the <see cref="Model"/> property.
        /// </summary>
        private T _model;
        #endregion // Private Fields

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="ViewModelBase{T}"/> class.
        /// </summary>
        protected ViewModelBase(T model)
        {
            Model = model;
        }
        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Gets the wrapped model; setting it moves the change subscription to the new model.
        /// </summary>
        public T Model
        {
            get { return _model; }
            protected set
            {
                INotifyPropertyChanged oldModel = _model as INotifyPropertyChanged;
                if (oldModel != null)
                {
                    oldModel.PropertyChanged -= OnModelPropertyChanged;
                }

                _model = value;
                INotifyPropertyChanged newModel = _model as INotifyPropertyChanged;
                if (newModel != null)
                {
                    newModel.PropertyChanged += OnModelPropertyChanged;
                }

                NotifyPropertyChanged("Model");
            }
        }

        /// <summary>
        /// Gets the wrapped model as an <see cref="IModel"/>.
        /// </summary>
        IModel IViewModel.Model
        {
            get { return _model as IModel; }
        }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Called when a property of the model changed; raises the same change on the view model.
        /// </summary>
        protected virtual void OnModelPropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(e.PropertyName);
        }
        #endregion // Methods
    } // ViewModelBase<T>
} // LORVIVIO.Editor.View
