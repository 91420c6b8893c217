using System;
using System.Xml;
using LORVIVIO.Editor.Model;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// Base of the numeric kinds: a typed initial value and the "min", "max" and "step" attributes.
    /// </summary>
    public abstract class RangedMemberBase<T> : ValueMemberBase<T>, IHasRange
    {
        #region Constructors
        /// <summary>
        /// Copy constructor.
        /// </summary>
        protected RangedMemberBase(RangedMemberBase<T> other, IStructure structure)
            : base(other, structure)
        {
        }

        /// <summary>
        /// Reads the member from its .psc element.
        /// </summary>
        protected RangedMemberBase(XmlReader reader, IStructure structure)
            : base(reader, structure)
        {
        }
        #endregion

        #region Properties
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
        /// Warns about an initial value or range that does not parse.
        /// </summary>
        protected override void ValidateAttributes(ValidationResult result, Boolean recursive)
        {
            base.ValidateAttributes(result, recursive);
            this.ValidateFormat<T>(result, XmlMinAttr, this.TypeName);
            this.ValidateFormat<T>(result, XmlMaxAttr, this.TypeName);
            this.ValidateFormat<T>(result, XmlStepAttr, this.TypeName);
        }
        #endregion
    } // RangedMemberBase{T}
} // LORVIVIO.Metadata.Model.Definitions.Members
