using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using LORVIVIO.Base.Extensions;
using LORVIVIO.Editor.Model;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Definitions
{
    /// <summary>
    /// A structure definition: a "structure" element with its attributes and one child element per member.
    /// </summary>
    public class Structure : DefinitionBase, IStructure
    {
        #region Constants
        /// <summary>
        /// Name of the attribute naming the base structure.
        /// </summary>
        private const String XmlBaseAttr = "base";

        /// <summary>
        /// Name of the attribute holding the category path.
        /// </summary>
        private const String XmlCategoryAttr = "category";

        /// <summary>
        /// Name of the attribute holding the file dialog filter.
        /// </summary>
        private const String XmlFilterAttr = "filter";

        /// <summary>
        /// Name of the attribute holding the .meta root element name.
        /// </summary>
        private const String XmlMetadataNameAttr = "metadataName";

        /// <summary>
        /// Name of the boolean attribute marking a root structure.
        /// </summary>
        private const String XmlRootAttr = "root";
        #endregion

        #region Private Fields
        /// <summary>
        /// The raw attribute values, null when absent.
        /// </summary>
        private String _base;
        private String _category;
        private String _filter;
        private String _metadataName;
        private String _root;

        /// <summary>
        /// The members defined by this structure.
        /// </summary>
        private List<IMember> _members;
        #endregion

        #region Constructors
        /// <summary>
        /// Reads the structure from its element and leaves the reader after it.
        /// </summary>
        public Structure(XmlReader reader, IDefinitionDictionary dictionary)
            : base(reader, dictionary)
        {
            _base = reader.GetAttribute(XmlBaseAttr);
            _category = reader.GetAttribute(XmlCategoryAttr);
            _filter = reader.GetAttribute(XmlFilterAttr);
            _metadataName = reader.GetAttribute(XmlMetadataNameAttr);
            _root = reader.GetAttribute(XmlRootAttr);
            _members = new List<IMember>();
            XmlChildReader.ReadChildren(reader, child =>
            {
                IMember member = MemberFactory.Create(child, this);
                if (member != null)
                {
                    _members.Add(member);
                }

                return member != null;
            });
        }

        /// <summary>
        /// Copy constructor; the members are copied into the new structure.
        /// </summary>
        private Structure(Structure other)
            : base(other)
        {
            _base = other._base;
            _category = other._category;
            _filter = other._filter;
            _metadataName = other._metadataName;
            _root = other._root;
            _members = new List<IMember>();
            foreach (IMember member in other._members)
            {
                MemberBase copy = (MemberBase)member.Clone();
                copy.Structure = this;
                _members.Add(copy);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the members of the base structures and of this one, base members first.
        /// </summary>
        public IReadOnlyList<IMember> AllMembers
        {
            get
            {
                List<IStructure> chain = new List<IStructure>();
                for (IStructure structure = this; structure != null && !chain.Contains(structure); structure = structure.BaseStructure)
                {
                    chain.Insert(0, structure);
                }

                return chain.SelectMany(s => s.Members).ToList();
            }
        }

        /// <summary>
        /// Gets the structure named by "base", or null.
        /// </summary>
        public IStructure BaseStructure
        {
            get { return this.Dictionary.GetStructure(_base); }
        }

        /// <summary>
        /// Gets the dot-separated category path; empty when not given.
        /// </summary>
        public String Category
        {
            get { return _category ?? String.Empty; }
        }

        /// <summary>
        /// Gets the file dialog filter; empty when not given.
        /// </summary>
        public String Filter
        {
            get { return _filter ?? String.Empty; }
        }

        /// <summary>
        /// Gets the loaded structures whose base structure is this one.
        /// </summary>
        public IEnumerable<IStructure> ImmediateDescendants
        {
            get { return this.Dictionary.Structures.Where(s => s.BaseStructure == this).ToList(); }
        }

        /// <summary>
        /// Gets a value indicating whether the structure can be the root of a .meta file ("root").
        /// </summary>
        public Boolean IsRootStructure
        {
            get { return this.Dictionary.To(_root, false); }
        }

        /// <summary>
        /// Gets the members defined by this structure itself.
        /// </summary>
        public IReadOnlyList<IMember> Members
        {
            get { return _members; }
        }

        /// <summary>
        /// Gets the .meta root element name: "metadataName", else the short type name.
        /// </summary>
        public String MetadataName
        {
            get { return String.IsNullOrWhiteSpace(_metadataName) ? this.ShortDataType : _metadataName; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a copy of the structure.
        /// </summary>
        public override Object DeepClone()
        {
            return new Structure(this);
        }

        /// <summary>
        /// Validates the type name, base and root flag and, when recursive, the members.
        /// </summary>
        public override ValidationResult Validate(Boolean recursive)
        {
            ValidationResult result = new ValidationResult();
            this.ValidateDataType(result, "structure");
            if (_base != null && this.BaseStructure == null)
            {
                this.AddUnrecognisedError(result, XmlBaseAttr, "structure", _base);
            }

            if (!this.Dictionary.Validate<Boolean>(_root, true))
            {
                String message = Resources.StringTable.FormatAttributeWarning;
                result.AddWarning(message.FormatCurrent(XmlRootAttr, _root, "boolean"), this.Location);
            }

            if (recursive)
            {
                foreach (IMember member in _members)
                {
                    result.AddChildResults(member.Validate(recursive));
                }
            }

            return result;
        }
        #endregion
    } // Structure
} // LORVIVIO.Metadata.Model.Definitions
