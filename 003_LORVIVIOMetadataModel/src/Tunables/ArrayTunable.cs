using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// Tunable holding the items of an array, one child element each.
    /// </summary>
    public class ArrayTunable : DynamicTunableParentBase<ArrayMember>
    {
        #region Constructors
        /// <summary>
        /// Initialises a new array holding default items: as many as a fixed size gives, else none.
        /// </summary>
        public ArrayTunable(ArrayMember member, ITunableParent parent)
            : base(member, parent)
        {
            this.Fill(this.CreateDefaultItems());
        }

        /// <summary>
        /// Initialises a new array from the element the reader is on.
        /// </summary>
        public ArrayTunable(XmlReader reader, ArrayMember member, ITunableParent parent, ILog log)
            : base(reader, member, parent, log)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the member this tunable is an instance of.
        /// </summary>
        public ArrayMember ArrayMember
        {
            get { return this.TypedMember; }
        }

        /// <summary>
        /// Gets the member that each item is an instance of.
        /// </summary>
        public override IMember ElementType
        {
            get { return this.TypedMember.ElementType; }
        }

        /// <summary>
        /// Gets a value indicating whether the member fixes the number of items.
        /// </summary>
        public override Boolean HasFixedLength
        {
            get { return this.TypedMember.HasFixedLength; }
        }

        /// <summary>
        /// Gets a value indicating whether the array holds its default items.
        /// </summary>
        public override Boolean HasDefaultValue
        {
            get { return this.ItemCount == this.DefaultCount && base.HasDefaultValue; }
        }

        /// <summary>
        /// Gets the number of items a new array holds.
        /// </summary>
        private int DefaultCount
        {
            get
            {
                ArrayMember member = this.TypedMember;
                return (member.HasFixedLength && member.ElementType != null) ? member.Size : 0;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Replaces the items with default items, as one undo step.
        /// </summary>
        public override void ResetValueToDefault()
        {
            this.ReplaceTunables(this.CreateDefaultItems());
        }

        /// <summary>
        /// Creates the items a new array holds.
        /// </summary>
        private List<ITunable> CreateDefaultItems()
        {
            return Enumerable.Range(0, this.DefaultCount)
                .Select(i => this.ElementType.CreateTunable(this))
                .ToList();
        }
        #endregion
    } // ArrayTunable
} // LORVIVIO.Metadata.Model.Tunables
