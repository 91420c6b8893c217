/*
 * Turns a .psc element into a member object of the matching kind, and maps a member back to its
 * element name. Create looks up the local name of the reader's current element in a fixed,
 * case-sensitive table of constructors and passes the reader and the owning structure to the one
 * it finds; that constructor does the reading. GetNodeNameForMember goes the other way by asking
 * the member for its TypeName. Writing and reading therefore agree only while each kind's TypeName
 * equals its key in the table, as it does for the matrix, pointer, ptrdiff_t and ScalarV kinds
 * shown here.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// Creates members from their .psc elements. A member's element name is its TypeName.
    /// </summary>
    public static class MemberFactory
    {
        #region Private Fields
        /// <summary>
        /// The member constructors by element name.
        /// </summary>
        private static readonly Dictionary<String, Func<XmlReader, IStructure, IMember>> Creators =
            new Dictionary<String, Func<XmlReader, IStructure, IMember>>(StringComparer.Ordinal)
            {
                { "array", (reader, structure) => new ArrayMember(reader, structure) },
                { "bitset", (reader, structure) => new BitsetMember(reader, structure) },
                { "bool", (reader, structure) => new BoolMember(reader, structure) },
                { "BoolV", (reader, structure) => new BoolVMember(reader, structure) },
                { "VecBoolV", (reader, structure) => new BoolVectorMember(reader, structure) },
                { "char", (reader, structure) => new CharMember(reader, structure) },
                { "Color32", (reader, structure) => new ColourMember(reader, structure) },
                { "double", (reader, structure) => new DoubleMember(reader, structure) },
                { "enum", (reader, structure) => new EnumMember(reader, structure) },
                { "Float16", (reader, structure) => new Float16Member(reader, structure) },
                { "float", (reader, structure) => new FloatMember(reader, structure) },
                { "int", (reader, structure) => new IntMember(reader, structure) },
                { "map", (reader, structure) => new MapMember(reader, structure) },
                { "Mat33V", (reader, structure) => new Mat33VMember(reader, structure) },
                { "Mat34V", (reader, structure) => new Mat34VMember(reader, structure) },
                { "Mat44V", (reader, structure) => new Mat44VMember(reader, structure) },
                { "Matrix34", (reader, structure) => new Matrix34Member(reader, structure) },
                { "Matrix44", (reader, structure) => new Matrix44Member(reader, structure) },
                { "pointer", (reader, structure) => new PointerMember(reader, structure) },
                { "ptrdiff_t", (reader, structure) => new PtrDiffMember(reader, structure) },
                { "ScalarV", (reader, structure) => new ScalarVMember(reader, structure) },
                { "short", (reader, structure) => new ShortMember(reader, structure) },
                { "s16", (reader, structure) => new Signed16Member(reader, structure) },
                { "s32", (reader, structure) => new Signed32Member(reader, structure) },
                { "s64", (reader, structure) => new Signed64Member(reader, structure) },
                { "s8", (reader, structure) => new Signed8Member(reader, structure) },
                { "size_t", (reader, structure) => new SizeTMember(reader, structure) },
                { "string", (reader, structure) => new StringMember(reader, structure) },
                { "struct", (reader, structure) => new StructMember(reader, structure) },
                { "u16", (reader, structure) => new Unsigned16Member(reader, structure) },
                { "u32", (reader, structure) => new Unsigned32Member(reader, structure) },
                { "u64", (reader, structure) => new Unsigned64Member(reader, structure) },
                { "u8", (reader, structure) => new Unsigned8Member(reader, structure) },
                { "Vec2V", (reader, structure) => new Vec2VMember(reader, structure) },
                { "Vec3V", (reader, structure) => new Vec3VMember(reader, structure) },
                { "Vec4V", (reader, structure) => new Vec4VMember(reader, structure) },
                { "Vector2", (reader, structure) => new Vector2Member(reader, structure) },
                { "Vector3", (reader, structure) => new Vector3Member(reader, structure) },
                { "Vector4", (reader, structure) => new Vector4Member(reader, structure) },
            };
        #endregion

        #region Methods
        /// <summary>
        /// Creates the member the reader's element defines, leaving the reader after it; null, unmoved, if none.
        /// </summary>
        public static IMember Create(XmlReader reader, IStructure structure)
        {
            // creator is assigned only when TryGetValue succeeds, and it is used only on that
            // path.
            Func<XmlReader, IStructure, IMember> creator;
            // Both checks run before anything is read, so a node that is not an element
            // (whitespace, a comment or an end tag) or an unknown name leaves the reader where it
            // was. The lookup is ordinal, so case matters: "Bool" finds nothing while "bool" does.
            // It uses the local name, so any namespace prefix on the element is ignored.
            if (reader.NodeType != XmlNodeType.Element || !Creators.TryGetValue(reader.LocalName, out creator))
            {
                // Null means the element is not a member kind in the table, and the caller has to
                // handle that case itself.
                return null;
            }

            // The chosen constructor reads the element itself. For example, an element named
            // "Mat34V" builds a Mat34VMember, whose ComponentCount is 12.
            return creator(reader, structure);
        }

        /// <summary>
        /// Gets the .psc element name for the specified member.
        /// </summary>
        public static String GetNodeNameForMember(IMember member)
        {
            // There is no table lookup here, because the name comes from the member itself. A kind
            // added to Creators needs a TypeName equal to its key, or the element it writes cannot
            // be read back.
            return member.TypeName;
        }
        #endregion
    } // MemberFactory
} // LORVIVIO.Metadata.Model.Definitions.Members
