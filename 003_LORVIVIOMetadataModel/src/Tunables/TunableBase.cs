using System;
using System.Globalization;
using System.IO;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Model;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// Base of every tunable: the member, the parent, the lock state, and the reporting of values that cannot be read.
    /// </summary>
    public abstract class TunableBase<TMember> : ModelBase, ITunable
        where TMember : class, IMember
    {
        #region Constants
        /// <summary>
        /// Log text for a value that does not parse: {0}=location, {1}=text, {2}=type, {3}=name.
        /// </summary>
        private const String ParseError = "{0}: '{1}' is not a valid {2} value for '{3}'; the default value is used.";
        #endregion

        #region Private Fields
        private Boolean _isLocked;

        private readonly TMember _member;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new tunable of the specified member under the specified parent.
        /// </summary>
        protected TunableBase(TMember member, ITunableParent parent)
            : base(parent as IModel)
        {
            _member = member;
            _isLocked = member.IsLocked;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets a value indicating whether the value can be inherited; never, as documents have no parents.
        /// </summary>
        public Boolean CanInheritValue
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether the tunable holds its member's initial value.
        /// </summary>
        public abstract Boolean HasDefaultValue { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the tunable is locked against editing.
        /// </summary>
        public Boolean IsLocked
        {
            get { return _isLocked; }
            set { this.SetProperty(ref _isLocked, value, "IsLocked"); }
        }

        /// <summary>
        /// Gets the member definition this tunable is an instance of.
        /// </summary>
        public IMember Member
        {
            get { return _member; }
        }

        /// <summary>
        /// Gets the document this tunable belongs to.
        /// </summary>
        public TunableStructure TunableStructure
        {
            get
            {
                ITunable parent = this.Parent as ITunable;
                return parent != null ? parent.TunableStructure : this.Parent as TunableStructure;
            }
        }

        /// <summary>
        /// Gets the member as its own class.
        /// </summary>
        protected TMember TypedMember
        {
            get { return _member; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Makes a copy under the same parent by writing this tunable out and reading it back.
        /// </summary>
        public override Object DeepClone()
        {
            StringWriter text = new StringWriter();
            using (XmlWriter writer = XmlWriter.Create(text))
            {
                writer.WriteStartElement(_member.MetadataName);
                this.Serialise(writer, true);
                writer.WriteEndElement();
            }

            using (XmlReader reader = XmlReader.Create(new StringReader(text.ToString())))
            {
                reader.MoveToContent();
                ILog log = LogFactory.CreateUniversalLog("Clone");
                return _member.CreateTunable(reader, this.Parent as ITunableParent, log);
            }
        }

        /// <summary>
        /// Sets the value back to the member's initial value.
        /// </summary>
        public abstract void ResetValueToDefault();

        /// <summary>
        /// Writes the attributes and content of this tunable's element.
        /// </summary>
        public abstract void Serialise(XmlWriter writer, Boolean serialiseDefaultTunables);

        /// <summary>
        /// Writes a value in the invariant form the converters read back.
        /// </summary>
        protected static String Format<T>(T value)
        {
            Object boxed = value;
            if (boxed is Boolean)
            {
                return (Boolean)boxed ? "true" : "false";
            }

            if (boxed is Single || boxed is Double)
            {
                return ((IFormattable)boxed).ToString("R", CultureInfo.InvariantCulture);
            }

            return Convert.ToString(boxed, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads text as a value through the converters; text that does not parse is logged and gives the fallback.
        /// </summary>
        protected T Parse<T>(String text, T fallback, String location, ILog log)
        {
            TryResult<T> result = _member.Dictionary.TryTo(text, fallback);
            if (!result.Success)
            {
                this.ReportParseError(text, location, log);
                return fallback;
            }

            return result.Value;
        }

        /// <summary>
        /// Reports a value that does not parse to the log.
        /// </summary>
        protected void ReportParseError(String text, String location, ILog log)
        {
            log.Error(ParseError, location, text, _member.TypeName, _member.MetadataName);
        }

        /// <summary>
        /// Runs the specified changes as one undo step.
        /// </summary>
        protected void RunAsOneStep(Action changes)
        {
            using (new UndoRedoBatch(this.UndoEngine))
            {
                changes();
            }
        }
        #endregion
    } // TunableBase{TMember}
} // LORVIVIO.Metadata.Model.Tunables
