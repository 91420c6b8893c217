using System;
using System.Collections.Generic;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Editor;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// Base of the tunables that hold one value, stored as the text of their element.
    /// </summary>
    public abstract class ValueTunableBase<TMember, T> : TunableBase<TMember>
        where TMember : class, IMember
    {
        #region Private Fields
        private T _value;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new tunable holding the member's initial value.
        /// </summary>
        protected ValueTunableBase(TMember member, ITunableParent parent)
            : base(member, parent)
        {
            _value = this.DefaultValue;
        }

        /// <summary>
        /// Initialises a new tunable from the text of the reader's element, leaving the reader after it.
        /// </summary>
        protected ValueTunableBase(XmlReader reader, TMember member, ITunableParent parent, ILog log)
            : base(member, parent)
        {
            String location = TunableXml.GetLocation(reader);
            String text = reader.ReadElementContentAsString();
            if (!this.TryParse(text, out _value))
            {
                this.ReportParseError(text, location, log);
                _value = this.DefaultValue;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets a value indicating whether the tunable holds its member's initial value.
        /// </summary>
        public override Boolean HasDefaultValue
        {
            get { return EqualityComparer<T>.Default.Equals(_value, this.DefaultValue); }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public T Value
        {
            get { return _value; }
            set { this.SetProperty(ref _value, value, "Value"); }
        }

        /// <summary>
        /// Gets the member's initial value.
        /// </summary>
        protected abstract T DefaultValue { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Sets the value back to the member's initial value.
        /// </summary>
        public override void ResetValueToDefault()
        {
            this.Value = this.DefaultValue;
        }

        /// <summary>
        /// Writes the value as the element text.
        /// </summary>
        public override void Serialise(XmlWriter writer, Boolean serialiseDefaultTunables)
        {
            writer.WriteString(this.FormatValue(_value));
        }

        /// <summary>
        /// Gets the text the value is stored as.
        /// </summary>
        protected virtual String FormatValue(T value)
        {
            return Format(value);
        }

        /// <summary>
        /// Reads the value from the element text through the definition dictionary's converters.
        /// </summary>
        protected virtual Boolean TryParse(String text, out T value)
        {
            TryResult<T> result = this.Member.Dictionary.TryTo(text, this.DefaultValue);
            value = result.Value;
            return result.Success;
        }
        #endregion
    } // ValueTunableBase{TMember, T}

    /// <summary>
    /// Base of the tunables whose member gives the initial value as the same type.
    /// </summary>
    public abstract class ValueTunable<TMember, T> : ValueTunableBase<TMember, T>
        where TMember : ValueMemberBase<T>
    {
        #region Constructors
        /// <summary>
        /// Initialises a new tunable holding the member's initial value.
        /// </summary>
        protected ValueTunable(TMember member, ITunableParent parent)
            : base(member, parent)
        {
        }

        /// <summary>
        /// Initialises a new tunable from the element the reader is on.
        /// </summary>
        protected ValueTunable(XmlReader reader, TMember member, ITunableParent parent, ILog log)
            : base(reader, member, parent, log)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the member's initial value.
        /// </summary>
        protected override T DefaultValue
        {
            get { return this.TypedMember.InitialValue; }
        }
        #endregion
    } // ValueTunable{TMember, T}
} // LORVIVIO.Metadata.Model.Tunables
