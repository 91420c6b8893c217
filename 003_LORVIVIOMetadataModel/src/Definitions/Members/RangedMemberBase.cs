using System;
using System.Globalization;
using System.Xml;
using LORVIVIO.Editor.Model;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// Base of the numeric kinds: a typed initial value and a range from the "min", "max" and
    /// "step" attributes.
    /// </summary>
    /// <typeparam name="T">
    /// A numeric type with MinValue and MaxValue fields.
    /// </typeparam>
    public abstract class RangedMemberBase<T> : ValueMemberBase<T>, IHasRange
    {
        #region Private Fields
        /// <summary>
        /// The smallest value of T, the minimum when none is given.
        /// </summary>
        private static readonly T TypeMinimum = (T)typeof(T).GetField("MinValue").GetValue(null);

        /// <summary>
        /// The largest value of T, the maximum when none is given.
        /// </summary>
        private static readonly T TypeMaximum = (T)typeof(T).GetField("MaxValue").GetValue(null);

        /// <summary>
        /// The step when none is given: 0.1 for floating point types, else 1.
        /// </summary>
        private static readonly T DefaultStep = (T)Convert.ChangeType(
            (typeof(T) == typeof(Single) || typeof(T) == typeof(Double)) ? 0.1 : 1.0,
            typeof(T),
            CultureInfo.InvariantCulture);
        #endregion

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
        /// Gets the largest value allowed; T's MaxValue when not given.
        /// </summary>
        public T Maximum
        {
            get { return this.GetValue(XmlMaxAttr, TypeMaximum); }
        }

        /// <summary>
        /// Gets the smallest value allowed; T's MinValue when not given.
        /// </summary>
        public T Minimum
        {
            get { return this.GetValue(XmlMinAttr, TypeMinimum); }
        }

        /// <summary>
        /// Gets the step an editor changes the value by.
        /// </summary>
        public T Step
        {
            get { return this.GetValue(XmlStepAttr, DefaultStep); }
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
