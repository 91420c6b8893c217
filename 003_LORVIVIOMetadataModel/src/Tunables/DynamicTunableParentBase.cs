using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Definitions;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// Base of the array and map tunables, whose items are the child elements, each an instance of the element type.
    /// </summary>
    public abstract class DynamicTunableParentBase<TMember> : ContainerTunableBase<TMember>, IDynamicTunableParent
        where TMember : class, IMember
    {
        #region Constructors
        /// <summary>
        /// Initialises a new tunable with no items.
        /// </summary>
        protected DynamicTunableParentBase(TMember member, ITunableParent parent)
            : base(member, parent)
        {
        }

        /// <summary>
        /// Initialises a new tunable with an item per child of the reader's element, leaving the reader after it.
        /// </summary>
        protected DynamicTunableParentBase(XmlReader reader, TMember member, ITunableParent parent, ILog log)
            : base(member, parent)
        {
            XmlChildReader.ReadChildren(reader, child =>
            {
                ITunable item = this.CreateItem(child, log);
                if (item != null)
                {
                    this.Items.Add(item);
                }

                return item != null;
            });
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the member that each item is an instance of.
        /// </summary>
        public abstract IMember ElementType { get; }

        /// <summary>
        /// Gets a value indicating whether the number of items is fixed; it is not unless overridden.
        /// </summary>
        public virtual Boolean HasFixedLength
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the number of items.
        /// </summary>
        public int ItemCount
        {
            get { return this.Items.Count; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Appends a new item holding default values.
        /// </summary>
        public ITunable AddNewItem()
        {
            return this.InsertNewItem(this.Items.Count);
        }

        /// <summary>
        /// Gets the index of the specified item, or -1.
        /// </summary>
        public int IndexOf(ITunable item)
        {
            return this.Items.IndexOf(item);
        }

        /// <summary>
        /// Inserts a new item holding default values at the specified index.
        /// </summary>
        public ITunable InsertNewItem(int index)
        {
            return this.Insert(index, this.ElementType.CreateTunable(this));
        }

        /// <summary>
        /// Inserts a new item read from the element the reader is on.
        /// </summary>
        public ITunable InsertNewItem(int index, XmlReader reader, ILog log)
        {
            return this.Insert(index, this.CreateItem(reader, log));
        }

        /// <summary>
        /// Moves the item at oldIndex to newIndex.
        /// </summary>
        public void MoveItem(int oldIndex, int newIndex)
        {
            this.Change(() => this.Items.Move(oldIndex, newIndex), () => this.Items.Move(newIndex, oldIndex));
        }

        /// <summary>
        /// Removes the specified item; an item of another parent is ignored.
        /// </summary>
        public void RemoveItem(ITunable item)
        {
            int index = this.Items.IndexOf(item);
            if (index >= 0)
            {
                this.Change(() => this.Items.RemoveAt(index), () => this.Items.Insert(index, item));
            }
        }

        /// <summary>
        /// Writes one element for each item, default or not, so that positions are kept.
        /// </summary>
        public override void Serialise(XmlWriter writer, Boolean serialiseDefaultTunables)
        {
            foreach (ITunable item in this.Items)
            {
                TunableXml.WriteTunable(writer, item, serialiseDefaultTunables, null);
            }
        }

        /// <summary>
        /// Creates an item from the reader's element, leaving the reader after it; null, unmoved, with no element type.
        /// </summary>
        protected virtual ITunable CreateItem(XmlReader reader, ILog log)
        {
            IMember elementType = this.ElementType;
            return elementType != null ? elementType.CreateTunable(reader, this, log) : null;
        }

        /// <summary>
        /// Inserts an item at the specified index, recorded as one change.
        /// </summary>
        private ITunable Insert(int index, ITunable item)
        {
            this.Change(() => this.Items.Insert(index, item), () => this.Items.Remove(item));
            return item;
        }
        #endregion
    } // DynamicTunableParentBase{TMember}
} // LORVIVIO.Metadata.Model.Tunables
