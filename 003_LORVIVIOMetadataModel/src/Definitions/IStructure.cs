using System;
using System.Collections.Generic;
using LORVIVIO.Editor.Model;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Definitions
{
    /// <summary>
    /// A structure definition: a type with members, optionally derived from a base structure.
    /// </summary>
    public interface IStructure
    {
        #region Properties
        /// <summary>
        /// Gets the members of this structure and its base structures, base members first.
        /// </summary>
        IReadOnlyList<IMember> AllMembers { get; }

        /// <summary>
        /// Gets the structure this one derives from, or null.
        /// </summary>
        IStructure BaseStructure { get; }

        /// <summary>
        /// Gets the dot-separated category path, e.g. "Vehicles.Cars"; empty when not given.
        /// </summary>
        String Category { get; }

        /// <summary>
        /// Gets the full type name of the structure.
        /// </summary>
        String DataType { get; }

        /// <summary>
        /// Gets the definition dictionary the structure belongs to.
        /// </summary>
        IDefinitionDictionary Dictionary { get; }

        /// <summary>
        /// Gets the full path of the file the structure is defined in.
        /// </summary>
        String Filename { get; }

        /// <summary>
        /// Gets the file dialog filter ("Description|*.a;*.b|..."); empty when not given.
        /// </summary>
        String Filter { get; }

        /// <summary>
        /// Gets the structures whose base structure is this one.
        /// </summary>
        IEnumerable<IStructure> ImmediateDescendants { get; }

        /// <summary>
        /// Gets a value indicating whether the structure can be the root of a .meta file.
        /// </summary>
        Boolean IsRootStructure { get; }

        /// <summary>
        /// Gets the location of the definition.
        /// </summary>
        FileLocation Location { get; }

        /// <summary>
        /// Gets the members defined by this structure itself.
        /// </summary>
        IReadOnlyList<IMember> Members { get; }

        /// <summary>
        /// Gets the root element name of .meta files of this structure.
        /// </summary>
        String MetadataName { get; }

        /// <summary>
        /// Gets the type name without its namespace.
        /// </summary>
        String ShortDataType { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Validates the structure and, when recursive, its members.
        /// </summary>
        ValidationResult Validate(Boolean recursive);
        #endregion
    } // IStructure
} // LORVIVIO.Metadata.Model.Definitions
