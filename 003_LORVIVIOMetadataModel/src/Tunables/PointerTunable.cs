using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Definitions;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// Tunable holding a pointer: an owner pointer's object (type attribute, member children) or a link's name.
    /// </summary>
    public class PointerTunable : ContainerTunableBase<PointerMember>
    {
        #region Constants
        /// <summary>
        /// Type attribute value of a pointer that holds no object.
        /// </summary>
        private const String NullType = "NULL";

        /// <summary>
        /// Log text for an unknown type: {0}=location, {1}=type, {2}=pointer name.
        /// </summary>
        private const String UnknownTypeError = "{0}: '{1}' is not a known structure for the pointer '{2}'; it is read as NULL.";

        /// <summary>
        /// Name of the attribute holding the data type of the owned object.
        /// </summary>
        private const String XmlTypeAttr = "type";
        #endregion

        #region Private Fields
        private IStructure _ownedStructure;

        private String _value = String.Empty;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new pointer that holds no object (or an empty link).
        /// </summary>
        public PointerTunable(PointerMember member, ITunableParent parent)
            : base(member, parent)
        {
        }

        /// <summary>
        /// Initialises a new pointer from the element the reader is on, leaving the reader after the element.
        /// </summary>
        public PointerTunable(XmlReader reader, PointerMember member, ITunableParent parent, ILog log)
            : base(member, parent)
        {
            if (!member.OwnsObject)
            {
                _value = reader.ReadElementContentAsString();
                return;
            }

            String type = reader.GetAttribute(XmlTypeAttr);
            IStructure structure = (type == null) ? member.ReferencedStructure : member.Dictionary.GetStructure(type);
            if (structure == null)
            {
                if (type != NullType)
                {
                    log.Error(UnknownTypeError, TunableXml.GetLocation(reader), type, member.MetadataName);
                }

                reader.Skip();
                return;
            }

            _ownedStructure = structure;
            this.Fill(TunableXml.ReadTunables(structure, reader, this, log));
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets a value indicating whether an owner pointer holds no object, or a link is empty.
        /// </summary>
        public override Boolean HasDefaultValue
        {
            get { return this.TypedMember.OwnsObject ? _ownedStructure == null : _value.Length == 0; }
        }

        /// <summary>
        /// Gets the structure of the object an owner pointer holds; null when it holds none.
        /// </summary>
        public IStructure OwnedStructure
        {
            get { return _ownedStructure; }
        }

        /// <summary>
        /// Gets the member this tunable is an instance of.
        /// </summary>
        public PointerMember PointerMember
        {
            get { return this.TypedMember; }
        }

        /// <summary>
        /// Gets or sets the name of the object a link pointer refers to.
        /// </summary>
        public String Value
        {
            get { return _value; }
            set { this.SetProperty(ref _value, value, "Value"); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Makes an owner pointer hold a new object of the structure (none for null) as one undo step.
        /// </summary>
        public void ChangePointerType(IStructure structure)
        {
            IStructure oldStructure = _ownedStructure;
            if (structure == oldStructure)
            {
                return;
            }

            List<ITunable> oldTunables = this.Items.ToList();
            List<ITunable> newTunables = TunableXml.CreateTunables(structure, this);
            this.Change(() => this.SetObject(structure, newTunables), () => this.SetObject(oldStructure, oldTunables));
        }

        /// <summary>
        /// Makes an owner pointer hold no object, or empties a link.
        /// </summary>
        public override void ResetValueToDefault()
        {
            if (this.TypedMember.OwnsObject)
            {
                this.ChangePointerType(null);
            }
            else
            {
                this.Value = String.Empty;
            }
        }

        /// <summary>
        /// Writes the type attribute and the object's members, or the link text.
        /// </summary>
        public override void Serialise(XmlWriter writer, Boolean serialiseDefaultTunables)
        {
            if (!this.TypedMember.OwnsObject)
            {
                writer.WriteString(_value);
                return;
            }

            writer.WriteAttributeString(XmlTypeAttr, _ownedStructure != null ? _ownedStructure.DataType : NullType);
            base.Serialise(writer, serialiseDefaultTunables);
        }

        /// <summary>
        /// Sets the owned object without recording the change.
        /// </summary>
        private void SetObject(IStructure structure, IEnumerable<ITunable> tunables)
        {
            _ownedStructure = structure;
            this.Fill(tunables);
            this.NotifyPropertyChanged("OwnedStructure");
        }
        #endregion
    } // PointerTunable
} // LORVIVIO.Metadata.Model.Tunables
