using System;

namespace LORVIVIO.Project.Model
{
    /// <summary>
    /// The level a metadata value is kept at; a level with an extension is saved to its own file.
    /// </summary>
    [Flags]
    public enum MetadataLevel
    {
        /// <summary>
        /// No level of its own; the value is kept in the main file with the non-volatile values.
        /// </summary>
        [FileExtension(null)]
        None = 0,

        /// <summary>
        /// Values shared by everyone, kept in the main file itself.
        /// </summary>
        [FileExtension("")]
        NonVolatile = 1,

        /// <summary>
        /// Values that belong to this machine, kept in a ".user" file beside the main file.
        /// </summary>
        [FileExtension(".user")]
        Machine = 2,

        /// <summary>
        /// Every level, written to one stream.
        /// </summary>
        [FileExtension(null)]
        All = NonVolatile | Machine,
    } // MetadataLevel

    /// <summary>
    /// Gives the file extension a <see cref="MetadataLevel"/> is saved under; null for none.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class FileExtensionAttribute : Attribute
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="FileExtensionAttribute"/> class.
        /// </summary>
        public FileExtensionAttribute(string extension)
        {
            Extension = extension;
        }
        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Gets the extension appended to the main file path, or null.
        /// </summary>
        public string Extension { get; private set; }
        #endregion // Properties
    } // FileExtensionAttribute

    /// <summary>
    /// Helpers for <see cref="MetadataLevel"/>.
    /// </summary>
    public static class MetadataLevelUtil
    {
        #region Methods
        /// <summary>
        /// Returns the extension the specified level is saved under, or null when it has no file.
        /// </summary>
        public static string GetExtensionAttribute(MetadataLevel level)
        {
            var field = typeof(MetadataLevel).GetField(level.ToString());
            var attribute = field == null ? null : Attribute.GetCustomAttribute(field, typeof(FileExtensionAttribute)) as FileExtensionAttribute;
            return attribute == null ? null : attribute.Extension;
        }
        #endregion // Methods
    } // MetadataLevelUtil
} // LORVIVIO.Project.Model
