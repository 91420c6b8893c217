using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Model;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// A member of a structure definition; one .psc member element.
    /// </summary>
    public interface IMember : IEquatable<IMember>
    {
        #region Properties
        /// <summary>
        /// Gets a value indicating whether an instance is created for each instance of the owning structure.
        /// </summary>
        Boolean CanBeInstanced { get; }

        /// <summary>
        /// Gets the definition dictionary the member belongs to.
        /// </summary>
        IDefinitionDictionary Dictionary { get; }

        /// <summary>
        /// Gets a value indicating whether the member is locked.
        /// </summary>
        Boolean IsLocked { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the member is the element of a container.
        /// </summary>
        Boolean IsSubMember { get; set; }

        /// <summary>
        /// Gets the location of the member definition.
        /// </summary>
        FileLocation Location { get; }

        /// <summary>
        /// Gets the name of the member's element in .meta data.
        /// </summary>
        String MetadataName { get; }

        /// <summary>
        /// Gets the definition name of the member.
        /// </summary>
        String Name { get; }

        /// <summary>
        /// Gets the display priority of the member.
        /// </summary>
        int Priority { get; }

        /// <summary>
        /// Gets the type name of the member, which is also its .psc element name.
        /// </summary>
        String TypeName { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Clones the member.
        /// </summary>
        IMember Clone();

        /// <summary>
        /// Creates a tunable of this member with its initial value.
        /// </summary>
        ITunable CreateTunable(ITunableParent parent);

        /// <summary>
        /// Creates a tunable of this member from the .meta element the reader is on.
        /// </summary>
        ITunable CreateTunable(XmlReader reader, ITunableParent parent, ILog log);

        /// <summary>
        /// Writes the attributes and content of the member's element.
        /// </summary>
        void Serialise(XmlWriter writer);

        /// <summary>
        /// Validates the member.
        /// </summary>
        ValidationResult Validate(Boolean recursive);
        #endregion
    } // IMember
} // LORVIVIO.Metadata.Model.Definitions.Members
