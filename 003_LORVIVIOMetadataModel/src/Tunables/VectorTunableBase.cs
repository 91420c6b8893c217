using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// Base of the vector and matrix tunables; each component is an attribute (x ... w, xx ... ww).
    /// </summary>
    public abstract class VectorTunableBase<TMember, T> : TunableBase<TMember>
        where TMember : VectorMemberBase<T>
    {
        #region Constants
        /// <summary>
        /// The axis letters that name vector components, and matrix rows and columns.
        /// </summary>
        private const String Axes = "XYZW";
        #endregion

        #region Private Fields
        private readonly String[] _names;

        private readonly T[] _values;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new tunable holding the member's initial value.
        /// </summary>
        protected VectorTunableBase(TMember member, ITunableParent parent)
            : base(member, parent)
        {
            _names = GetComponentNames(member.ComponentCount);
            _values = member.InitialValue;
        }

        /// <summary>
        /// Initialises a new tunable from the attributes of the reader's element, leaving the reader after it.
        /// </summary>
        protected VectorTunableBase(XmlReader reader, TMember member, ITunableParent parent, ILog log)
            : this(member, parent)
        {
            String location = TunableXml.GetLocation(reader);
            for (int i = 0; i < _names.Length; i++)
            {
                String text = reader.GetAttribute(_names[i].ToLowerInvariant());
                if (text != null)
                {
                    _values[i] = this.Parse(text, _values[i], location, log);
                }
            }

            reader.Skip();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets a value indicating whether every component holds the member's initial value.
        /// </summary>
        public override Boolean HasDefaultValue
        {
            get { return _values.SequenceEqual(this.TypedMember.InitialValue); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets every component back to the member's initial value, as one undo step.
        /// </summary>
        public override void ResetValueToDefault()
        {
            T[] initial = this.TypedMember.InitialValue;
            this.RunAsOneStep(() =>
            {
                for (int i = 0; i < _names.Length; i++)
                {
                    this.Set(initial[i], _names[i]);
                }
            });
        }

        /// <summary>
        /// Writes each component as an attribute.
        /// </summary>
        public override void Serialise(XmlWriter writer, Boolean serialiseDefaultTunables)
        {
            for (int i = 0; i < _names.Length; i++)
            {
                writer.WriteAttributeString(_names[i].ToLowerInvariant(), Format(_values[i]));
            }
        }

        /// <summary>
        /// Gets the component that the calling property is named after.
        /// </summary>
        protected T Get([CallerMemberName] String name = null)
        {
            return _values[Array.IndexOf(_names, name)];
        }

        /// <summary>
        /// Sets the component that the calling property is named after.
        /// </summary>
        protected void Set(T value, [CallerMemberName] String name = null)
        {
            this.SetProperty(ref _values[Array.IndexOf(_names, name)], value, name);
        }

        /// <summary>
        /// Names the components: X, Y, Z, W, else row and column of a 3x3, 3x4 or 4x4 matrix, row-major.
        /// </summary>
        private static String[] GetComponentNames(int count)
        {
            if (count <= Axes.Length)
            {
                return Axes.Take(count).Select(c => c.ToString()).ToArray();
            }

            int rows = count == 16 ? 4 : 3;
            int columns = count / rows;
            return Enumerable.Range(0, count)
                .Select(i => String.Concat(Axes[i / columns], Axes[i % columns]))
                .ToArray();
        }
        #endregion
    } // VectorTunableBase{TMember, T}
} // LORVIVIO.Metadata.Model.Tunables
