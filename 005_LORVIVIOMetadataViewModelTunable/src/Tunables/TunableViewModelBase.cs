/*
 * Supplies the behaviour shared by the tunable view models derived from it: a parent link, display
 * text taken from the member's metadata name, a lock icon that follows the model's IsLocked state,
 * and pass-through access to model flags. Validation runs once at construction and again whenever
 * a property named Value changes. Leaf defaults return null for the indexers and icons and false
 * for IsExpandable, and container view models override them.
 */
using System.ComponentModel;
using LORVIVIO.Editor.View;
using LORVIVIO.Editor;
using LORVIVIO.Metadata.Model.Tunables;
using System;
using System.Collections;
using System.Windows.Media.Imaging;

namespace LORVIVIO.Metadata.ViewModel.Tunables
{
    public abstract class TunableViewModelBase<T> : ValidatingViewModelBase<T>, ITunableViewModel
        where T : ITunable
    {
        #region Fields
        private MapKeyViewModel _mapKey;

        private ITunableViewModel _parent;
        #endregion

        #region Constructor(s)
        protected TunableViewModelBase(T tunable, ITunableViewModel parent)
            : base(tunable, true, true)
        {
            _parent = parent;
            // Text, validation and the icon are set in this constructor, so a derived class's
            // constructor body has not yet run when Validate first executes.
            Text = tunable.Member.MetadataName;
            Validate();
            UpdateIcon();
        }
        #endregion

        #region Properties
        public bool CanInheritValue
        {
            get { return Model.CanInheritValue; }
        }

        /// <summary>
        /// Gets the display icon for this tunable view model that indicates it's an expanded
        /// state.
        /// </summary>
        public virtual BitmapSource ExpandedIcon
        {
            get { return Icon; }
        }

        public virtual bool IsExpandable
        {
            get { return false; }
            // Writes are ignored; derived classes change expandability only by overriding the
            // getter.
            set { }
        }

        public bool IsLocked
        {
            get { return Model.IsLocked; }
            set { Model.IsLocked = value; }
        }

        public bool HasDefaultValue
        {
            get { return Model.HasDefaultValue; }
        }

        public MapKeyViewModel MapKey
        {
            get { return _mapKey; }
            set { SetProperty(ref _mapKey, value); }
        }

        public virtual BitmapSource OverlayIcon
        {
            get { return null; }
        }

        public ITunableViewModel Parent
        {
            get { return _parent; }
        }

        public int Priority
        {
            get { return Model.Member.Priority; }
        }

        public virtual BitmapSource StateIcon
        {
            get { return null; }
        }

        public virtual String StateToolTipText
        {
            get { return null; }
        }

        public ITunable Tunable
        {
            get { return Model; }
        }

        public virtual string TypeValue
        {
            get { return Model.Member.TypeName; }
        }

        /// <summary>
        /// Both indexers return null here, for tunables without children.
        /// </summary>
        public virtual ITunableViewModel this[int index]
        {
            get { return null; }
        }

        public virtual ITunableViewModel this[ITunable model]
        {
            get { return null; }
        }
        #endregion

        #region Methods
        protected override void OnModelPropertyChanged(Object s, PropertyChangedEventArgs e)
        {
            base.OnModelPropertyChanged(s, e);
            // Only IsLocked changes the icon; other model changes reach the base handler only.
            if (e.PropertyName == "IsLocked")
            {
                UpdateIcon();
            }
        }

        public int CompareTo(object obj)
        {
            // Orders siblings by each tunable's position in its own parent's Tunables list, so
            // indices 2 and 5 give a negative result; anything that is not an ITunableViewModel
            // compares as equal.
            ITunableViewModel viewModel = obj as ITunableViewModel;
            if (viewModel != null)
            {
                // Requires each tunable's Parent to be an ITunableParent; otherwise the cast
                // throws.
                int thisIndex = ((ITunableParent)Tunable.Parent).Tunables.IndexOf(Tunable);
                int otherIndex = ((ITunableParent)viewModel.Tunable.Parent).Tunables.IndexOf(viewModel.Tunable);
                return Comparer.Default.Compare(thisIndex, otherIndex);
            }

            return 0;
        }

        public virtual void ResetValueToDefault()
        {
            ITunable tunable = Model;
            // Derived overrides such as the array view model call back here to reset the model
            // itself.
            if (tunable != null)
            {
                tunable.ResetValueToDefault();
            }
        }

        /// <summary>
        /// Determines whether validation should be run when the specified property changes.
        /// </summary>
        /// <param name="propertyName">
        /// The name of the property that has changed.
        /// </param>
        protected override bool ShouldRunValidation(string propertyName)
        {
            // Value always triggers validation; other names fall back to the base rule.
            if (String.Equals(propertyName, "Value"))
            {
                return true;
            }

            return base.ShouldRunValidation(propertyName);
        }

        private void UpdateIcon()
        {
            // Shows the lock image while locked and no icon otherwise.
            if (Model.IsLocked)
            {
                Icon = CommonIcons.Lock;
            }
            else
            {
                Icon = null;
            }
        }
        #endregion
    } // LORVIVIO.Metadata.ViewModel.Tunables.TunableViewModelBase {Class}
} // LORVIVIO.Metadata.ViewModel.Tunables {Namespace}
