using System;
using System.Xml;
using LORVIVIO.Base.Extensions;
using LORVIVIO.Editor.Model;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// Base of the vector and matrix kinds: a fixed number of components, initialised from the "init" list.
    /// </summary>
    public abstract class VectorMemberBase<T> : AttributedMemberBase
    {
        #region Constructors
        /// <summary>
        /// Copy constructor.
        /// </summary>
        protected VectorMemberBase(VectorMemberBase<T> other, IStructure structure)
            : base(other, structure)
        {
        }

        /// <summary>
        /// Reads the member from its .psc element.
        /// </summary>
        protected VectorMemberBase(XmlReader reader, IStructure structure)
            : base(reader, structure)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the number of components (X, Y, Z, W for vectors; rows times columns, row-major, for matrices).
        /// </summary>
        public abstract int ComponentCount { get; }

        /// <summary>
        /// Gets the initial component values; all default(T) when "init" is missing or does not parse.
        /// </summary>
        public T[] InitialValue
        {
            get { return this.Dictionary.To(this.GetAttribute(XmlInitAttr), this.ComponentCount, default(T)); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Warns about an attribute that is not a list of ComponentCount values (or one value).
        /// </summary>
        protected void ValidateListFormat<TItem>(ValidationResult result, String name)
        {
            String value = this.GetAttribute(name);
            if (!this.Dictionary.Validate<TItem>(value, this.ComponentCount, true))
            {
                String message = Resources.StringTable.FormatAttributeWarning;
                message = message.FormatCurrent(name, value, this.TypeName);
                result.AddWarning(message, this.Location);
            }
        }

        /// <summary>
        /// Warns about an initial value that does not parse.
        /// </summary>
        protected override void ValidateAttributes(ValidationResult result, Boolean recursive)
        {
            this.ValidateListFormat<T>(result, XmlInitAttr);
        }
        #endregion
    } // VectorMemberBase{T}

    /// <summary>
    /// Base of the float vector and matrix kinds, with "min", "max" and a per-component "step".
    /// </summary>
    public abstract class FloatVectorMemberBase : VectorMemberBase<Single>, IHasRange
    {
        #region Constructors
        /// <summary>
        /// Copy constructor.
        /// </summary>
        protected FloatVectorMemberBase(FloatVectorMemberBase other, IStructure structure)
            : base(other, structure)
        {
        }

        /// <summary>
        /// Reads the member from its .psc element.
        /// </summary>
        protected FloatVectorMemberBase(XmlReader reader, IStructure structure)
            : base(reader, structure)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the step of each component, ComponentCount entries (0.1 when not given).
        /// </summary>
        public Single[] Step
        {
            get { return this.Dictionary.To(this.GetAttribute(XmlStepAttr), this.ComponentCount, 0.1f); }
        }

        /// <summary>
        /// Gets the attributes this kind reads.
        /// </summary>
        protected override String[] AttributeNames
        {
            get { return RangeAttributes; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Warns about an initial value, range or step that does not parse.
        /// </summary>
        protected override void ValidateAttributes(ValidationResult result, Boolean recursive)
        {
            base.ValidateAttributes(result, recursive);
            this.ValidateFormat<Single>(result, XmlMinAttr, this.TypeName);
            this.ValidateFormat<Single>(result, XmlMaxAttr, this.TypeName);
            this.ValidateListFormat<Single>(result, XmlStepAttr);
        }
        #endregion
    } // FloatVectorMemberBase
} // LORVIVIO.Metadata.Model.Definitions.Members
