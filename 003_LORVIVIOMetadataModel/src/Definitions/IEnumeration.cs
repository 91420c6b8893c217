using System;
using System.Collections.Generic;
using LORVIVIO.Editor.Model;

namespace LORVIVIO.Metadata.Model.Definitions
{
    /// <summary>
    /// An enumeration definition: a list of named constants.
    /// </summary>
    public interface IEnumeration
    {
        #region Properties
        /// <summary>
        /// Gets the full type name of the enumeration.
        /// </summary>
        String DataType { get; }

        /// <summary>
        /// Gets the definition dictionary the enumeration belongs to.
        /// </summary>
        IDefinitionDictionary Dictionary { get; }

        /// <summary>
        /// Gets the constants in list order.
        /// </summary>
        IReadOnlyList<IEnumConstant> EnumConstants { get; }

        /// <summary>
        /// Gets the full path of the file the enumeration is defined in.
        /// </summary>
        String Filename { get; }

        /// <summary>
        /// Gets the location of the definition.
        /// </summary>
        FileLocation Location { get; }

        /// <summary>
        /// Gets the type name without its namespace.
        /// </summary>
        String ShortDataType { get; }

        /// <summary>
        /// Gets the order the constants are offered in.
        /// </summary>
        EnumerationSortMethod SortMethod { get; }

        /// <summary>
        /// Gets how constants without a value get one.
        /// </summary>
        EnumValueGenerator ValueGenerator { get; }
        #endregion

        #region Indexers
        /// <summary>
        /// Gets the constant at the specified index.
        /// </summary>
        IEnumConstant this[int index] { get; }

        /// <summary>
        /// Gets the first constant with the specified name, or null.
        /// </summary>
        IEnumConstant this[String name] { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the index of the first constant with the specified name, or -1.
        /// </summary>
        int GetIndexOf(String name);

        /// <summary>
        /// Validates the enumeration and, when recursive, its constants.
        /// </summary>
        ValidationResult Validate(Boolean recursive);
        #endregion
    } // IEnumeration
} // LORVIVIO.Metadata.Model.Definitions
