using System;
using System.Collections.Generic;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// Tunable holding the entries of a map, one child element each, keyed by the element's key attribute.
    /// </summary>
    public class MapTunable : DynamicTunableParentBase<MapMember>
    {
        #region Constants
        /// <summary>
        /// Name of the attribute holding an entry's key.
        /// </summary>
        internal const String XmlKeyAttr = "key";
        #endregion

        #region Private Fields
        private readonly Dictionary<ITunable, KeyLookupItem> _keys = new Dictionary<ITunable, KeyLookupItem>();
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new, empty map.
        /// </summary>
        public MapTunable(MapMember member, ITunableParent parent)
            : base(member, parent)
        {
        }

        /// <summary>
        /// Initialises a new map from the element the reader is on.
        /// </summary>
        public MapTunable(XmlReader reader, MapMember member, ITunableParent parent, ILog log)
            : base(reader, member, parent, log)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the member that each entry is an instance of.
        /// </summary>
        public override IMember ElementType
        {
            get { return this.TypedMember.ElementType; }
        }

        /// <summary>
        /// Gets a value indicating whether the map is empty.
        /// </summary>
        public override Boolean HasDefaultValue
        {
            get { return this.ItemCount == 0; }
        }

        /// <summary>
        /// Gets the member this tunable is an instance of.
        /// </summary>
        public MapMember MapMember
        {
            get { return this.TypedMember; }
        }
        #endregion

        #region Indexers
        /// <summary>
        /// Gets or sets the key text of the specified entry; null for a tunable that is not an entry.
        /// </summary>
        public String this[ITunable item]
        {
            get
            {
                KeyLookupItem key = this.GetTunableKeyMappingModel(item);
                return key != null ? key.Value : null;
            }

            set
            {
                this.GetTunableKeyMappingModel(item).Value = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the key of the entry (empty for a new entry), or null for a tunable that is not an entry.
        /// </summary>
        public KeyLookupItem GetTunableKeyMappingModel(ITunable item)
        {
            KeyLookupItem key;
            if (!_keys.TryGetValue(item, out key) && this.Items.Contains(item))
            {
                key = new KeyLookupItem(this, item, String.Empty);
                _keys.Add(item, key);
            }

            return key;
        }

        /// <summary>
        /// Removes every entry, as one undo step.
        /// </summary>
        public override void ResetValueToDefault()
        {
            this.ReplaceTunables(new List<ITunable>());
        }

        /// <summary>
        /// Writes one element for each entry, with its key.
        /// </summary>
        public override void Serialise(XmlWriter writer, Boolean serialiseDefaultTunables)
        {
            foreach (ITunable item in this.Items)
            {
                TunableXml.WriteTunable(writer, item, serialiseDefaultTunables, this[item]);
            }
        }

        /// <summary>
        /// Creates an entry from the element the reader is on, keyed by its key attribute.
        /// </summary>
        protected override ITunable CreateItem(XmlReader reader, ILog log)
        {
            String key = reader.GetAttribute(XmlKeyAttr) ?? String.Empty;
            ITunable item = base.CreateItem(reader, log);
            if (item != null)
            {
                _keys[item] = new KeyLookupItem(this, item, key);
            }

            return item;
        }
        #endregion
    } // MapTunable
} // LORVIVIO.Metadata.Model.Tunables
