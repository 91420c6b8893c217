using System;
using System.Windows.Media.Imaging;

namespace LORVIVIO.Project.ViewModel.Definitions
{
    /// <summary>
    /// Base of the project and item definitions: the texts, icon and template of a new file.
    /// </summary>
    public abstract class FileDefinitionBase : IDefinition
    {
        #region Properties
        /// <summary>
        /// Gets the description.
        /// </summary>
        public abstract String Description { get; }

        /// <summary>
        /// Gets the default name of a new file.
        /// </summary>
        public abstract String DefaultName { get; }

        /// <summary>
        /// Gets the file extension.
        /// </summary>
        public abstract String Extension { get; }

        /// <summary>
        /// Gets the icon.
        /// </summary>
        public abstract BitmapSource Icon { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public abstract String Name { get; }

        /// <summary>
        /// Gets the template of a new file.
        /// </summary>
        public abstract Byte[] Template { get; }

        /// <summary>
        /// Gets the type text.
        /// </summary>
        public abstract String Type { get; }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Replaces the variables of the template for a file at the path; false cancels.
        /// </summary>
        public virtual Boolean ReplaceVariables(ref Byte[] template, String fullPath)
        {
            return true;
        }
        #endregion // Methods
    } // FileDefinitionBase
} // LORVIVIO.Project.ViewModel.Definitions
