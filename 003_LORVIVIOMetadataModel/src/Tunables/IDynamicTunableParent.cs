using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// A tunable parent whose items can be added, moved and removed (arrays and maps).
    /// </summary>
    public interface IDynamicTunableParent : ITunableParent
    {
        #region Properties
        /// <summary>
        /// Gets the member that each item is an instance of.
        /// </summary>
        IMember ElementType { get; }

        /// <summary>
        /// Gets a value indicating whether the number of items is fixed, so that none are added or removed.
        /// </summary>
        Boolean HasFixedLength { get; }

        /// <summary>
        /// Gets the number of items.
        /// </summary>
        int ItemCount { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Appends a new item holding default values.
        /// </summary>
        ITunable AddNewItem();

        /// <summary>
        /// Gets the index of the specified item, or -1 when it is not an item of this parent.
        /// </summary>
        int IndexOf(ITunable item);

        /// <summary>
        /// Inserts a new item holding default values at the specified index.
        /// </summary>
        ITunable InsertNewItem(int index);

        /// <summary>
        /// Inserts a new item read from the element the reader is on, leaving the reader after it.
        /// </summary>
        ITunable InsertNewItem(int index, XmlReader reader, ILog log);

        /// <summary>
        /// Moves the item at oldIndex to newIndex.
        /// </summary>
        void MoveItem(int oldIndex, int newIndex);

        /// <summary>
        /// Removes the specified item.
        /// </summary>
        void RemoveItem(ITunable item);
        #endregion
    } // IDynamicTunableParent
} // LORVIVIO.Metadata.Model.Tunables
