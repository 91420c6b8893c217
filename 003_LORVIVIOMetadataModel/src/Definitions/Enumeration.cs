using System;
using System.Collections.Generic;
using System.Xml;
using LORVIVIO.Editor.Model;

namespace LORVIVIO.Metadata.Model.Definitions
{
    /// <summary>
    /// An enumeration definition: attributes "type", "generator" and "sort", and one "constant" child per constant.
    /// </summary>
    public class Enumeration : DefinitionBase, IEnumeration
    {
        #region Constants
        /// <summary>
        /// Name of the constant child elements.
        /// </summary>
        private const String XmlConstantElement = "constant";

        /// <summary>
        /// Name of the attribute holding the value generator.
        /// </summary>
        private const String XmlGeneratorAttr = "generator";

        /// <summary>
        /// Name of the attribute holding the sort method.
        /// </summary>
        private const String XmlSortAttr = "sort";
        #endregion

        #region Private Fields
        /// <summary>
        /// The constants in list order.
        /// </summary>
        private List<IEnumConstant> _constants;

        /// <summary>
        /// The raw value generator, null when absent.
        /// </summary>
        private String _generator;

        /// <summary>
        /// The raw sort method, null when absent.
        /// </summary>
        private String _sort;
        #endregion

        #region Constructors
        /// <summary>
        /// Reads the enumeration from its element and leaves the reader after it.
        /// </summary>
        public Enumeration(XmlReader reader, IDefinitionDictionary dictionary)
            : base(reader, dictionary)
        {
            _generator = reader.GetAttribute(XmlGeneratorAttr);
            _sort = reader.GetAttribute(XmlSortAttr);
            _constants = new List<IEnumConstant>();
            XmlChildReader.ReadChildren(reader, child =>
            {
                if (child.LocalName != XmlConstantElement)
                {
                    return false;
                }

                _constants.Add(new EnumConstant(child, this));
                return true;
            });
        }

        /// <summary>
        /// Copy constructor; the constants are copied into the new enumeration.
        /// </summary>
        private Enumeration(Enumeration other)
            : base(other)
        {
            _generator = other._generator;
            _sort = other._sort;
            _constants = new List<IEnumConstant>();
            foreach (IEnumConstant constant in other._constants)
            {
                _constants.Add(new EnumConstant((EnumConstant)constant, this));
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the constants in list order.
        /// </summary>
        public IReadOnlyList<IEnumConstant> EnumConstants
        {
            get { return _constants; }
        }

        /// <summary>
        /// Gets the order the constants are offered in; ByListOrder when not given.
        /// </summary>
        public EnumerationSortMethod SortMethod
        {
            get
            {
                EnumerationSortMethod method;
                return Enum.TryParse(_sort, true, out method) ? method : EnumerationSortMethod.ByListOrder;
            }
        }

        /// <summary>
        /// Gets how constants without a value get one; Increment when not given.
        /// </summary>
        public EnumValueGenerator ValueGenerator
        {
            get
            {
                EnumValueGenerator generator;
                if (_generator == null)
                {
                    return EnumValueGenerator.Increment;
                }

                return Enum.TryParse(_generator, true, out generator) ? generator : EnumValueGenerator.Unrecognised;
            }
        }
        #endregion

        #region Indexers
        /// <summary>
        /// Gets the constant at the specified index.
        /// </summary>
        public IEnumConstant this[int index]
        {
            get { return _constants[index]; }
        }

        /// <summary>
        /// Gets the first constant with the specified name, or null.
        /// </summary>
        public IEnumConstant this[String name]
        {
            get
            {
                int index = this.GetIndexOf(name);
                return index < 0 ? null : _constants[index];
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a copy of the enumeration.
        /// </summary>
        public override Object DeepClone()
        {
            return new Enumeration(this);
        }

        /// <summary>
        /// Gets the index of the first constant with the specified name, or -1.
        /// </summary>
        public int GetIndexOf(String name)
        {
            return _constants.FindIndex(c => String.Equals(c.Name, name));
        }

        /// <summary>
        /// Validates the type name, generator and sort method and, when recursive, the constants.
        /// </summary>
        public override ValidationResult Validate(Boolean recursive)
        {
            ValidationResult result = new ValidationResult();
            this.ValidateDataType(result, "enumeration");
            if (this.ValueGenerator == EnumValueGenerator.Unrecognised)
            {
                this.AddUnrecognisedError(result, XmlGeneratorAttr, "enumeration", _generator);
            }

            EnumerationSortMethod method;
            if (_sort != null && !Enum.TryParse(_sort, true, out method))
            {
                this.AddUnrecognisedError(result, XmlSortAttr, "enumeration", _sort);
            }

            if (recursive)
            {
                foreach (IEnumConstant constant in _constants)
                {
                    result.AddChildResults(((EnumConstant)constant).Validate(recursive));
                }
            }

            return result;
        }
        #endregion
    } // Enumeration
} // LORVIVIO.Metadata.Model.Definitions
