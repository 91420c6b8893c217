using System;
using System.Xml;
using LORVIVIO.Editor.Model;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// Base of the single value kinds: a typed initial value from the "init" attribute.
    /// </summary>
    public abstract class ValueMemberBase<T> : AttributedMemberBase
    {
        #region Constructors
        /// <summary>
        /// Copy constructor.
        /// </summary>
        protected ValueMemberBase(ValueMemberBase<T> other, IStructure structure)
            : base(other, structure)
        {
        }

        /// <summary>
        /// Reads the member from its .psc element.
        /// </summary>
        protected ValueMemberBase(XmlReader reader, IStructure structure)
            : base(reader, structure)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the initial value; default(T) when "init" is missing or does not parse.
        /// </summary>
        public T InitialValue
        {
            get { return this.GetValue(XmlInitAttr, default(T)); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Warns about an initial value that does not parse.
        /// </summary>
        protected override void ValidateAttributes(ValidationResult result, Boolean recursive)
        {
            this.ValidateFormat<T>(result, XmlInitAttr, this.TypeName);
        }
        #endregion
    } // ValueMemberBase{T}
} // LORVIVIO.Metadata.Model.Definitions.Members
