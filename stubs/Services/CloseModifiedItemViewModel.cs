// Stand-in for the general framework (LORVIVIO.Editor): one entry of the "save changes?" dialog.
using System;

namespace LORVIVIO.Editor
{
    /// <summary>
    /// One modified item listed by the "save changes?" dialog, with its save check box.
    /// </summary>
    public class CloseModifiedItemViewModel : NotifyPropertyChangedBase
    {
        #region Private Fields
        /// <summary>
        /// The private field used for the <see cref="FriendlyPath"/> property.
        /// </summary>
        private readonly String _friendlyPath;

        /// <summary>
        /// The private field used for the <see cref="MarkedForSave"/> property.
        /// </summary>
        private Boolean _markedForSave;

        /// <summary>
        /// The private field used for the <see cref="Item"/> property.
        /// </summary>
        private readonly Object _item;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="CloseModifiedItemViewModel"/> class.
        /// </summary>
        public CloseModifiedItemViewModel(String friendlyPath, Boolean markedForSave, Object item)
        {
            _friendlyPath = friendlyPath;
            _markedForSave = markedForSave;
            _item = item;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the path shown for the item.
        /// </summary>
        public String FriendlyPath
        {
            get { return _friendlyPath; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the item is ticked for saving.
        /// </summary>
        public Boolean MarkedForSave
        {
            get { return _markedForSave; }
            set { this.SetProperty(ref _markedForSave, value); }
        }

        /// <summary>
        /// Gets the modified item.
        /// </summary>
        public Object Item
        {
            get { return _item; }
        }
        #endregion
    } // CloseModifiedItemViewModel
} // LORVIVIO.Editor
