using System;
using System.Collections.Generic;
using LORVIVIO.Base.Logging;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Model;

namespace LORVIVIO.Metadata.Model.Definitions
{
    /// <summary>
    /// The structures, enumerations and constants of a set of .psc files, and the conversion of attribute text.
    /// </summary>
    public interface IDefinitionDictionary
    {
        #region Properties
        /// <summary>
        /// Gets the loaded constants.
        /// </summary>
        IReadOnlyList<IConstant> Constants { get; }

        /// <summary>
        /// Gets the loaded enumerations.
        /// </summary>
        IReadOnlyList<IEnumeration> Enumerations { get; }

        /// <summary>
        /// Gets the loaded structures.
        /// </summary>
        IReadOnlyList<IStructure> Structures { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the constants defined in the specified file.
        /// </summary>
        IReadOnlyList<IConstant> GetConstantsFromFile(String fullPath);

        /// <summary>
        /// Gets the enumeration with the specified full or short type name, or null.
        /// </summary>
        IEnumeration GetEnumeration(String dataType);

        /// <summary>
        /// Gets the enumerations defined in the specified file.
        /// </summary>
        IReadOnlyList<IEnumeration> GetEnumerationsFromFile(String fullPath);

        /// <summary>
        /// Gets the structure with the specified full or short type name, or null.
        /// </summary>
        IStructure GetStructure(String dataType);

        /// <summary>
        /// Gets the structures defined in the specified file.
        /// </summary>
        IReadOnlyList<IStructure> GetStructuresFromFile(String fullPath);

        /// <summary>
        /// Loads the definitions of a .psc file, replacing those loaded from it before.
        /// </summary>
        void LoadFile(String fullPath);

        /// <summary>
        /// Converts attribute text (a value or a numeric constant's name); the fallback when null or not convertible.
        /// </summary>
        T To<T>(String value, T fallback);

        /// <summary>
        /// Converts a comma list of exactly count values, or one value for all; all fallback when it does not convert.
        /// </summary>
        T[] To<T>(String value, int count, T fallback);

        /// <summary>
        /// Tries to convert attribute text.
        /// </summary>
        TryResult<T> TryTo<T>(String value, T fallback);

        /// <summary>
        /// Gets a value indicating whether attribute text converts to T; null is valid when allowMissing.
        /// </summary>
        Boolean Validate<T>(String value, Boolean allowMissing);

        /// <summary>
        /// Gets a value indicating whether attribute text converts to count values of T.
        /// </summary>
        Boolean Validate<T>(String value, int count, Boolean allowMissing);

        /// <summary>
        /// Validates every definition, writing the errors and warnings to the log.
        /// </summary>
        ValidationResult Validate(ILog log, Boolean recursive);
        #endregion
    } // IDefinitionDictionary
} // LORVIVIO.Metadata.Model.Definitions
