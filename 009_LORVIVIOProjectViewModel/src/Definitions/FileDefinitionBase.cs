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
        public abstract string Description { get; }

        /// <summary>
        /// Gets the default name of a new file.
        /// </summary>
        public abstract string DefaultName { get; }

        /// <summary>
        /// Gets the file extension.
        /// </summary>
        public abstract string Extension { get; }

        /// <summary>
        /// Gets the icon.
        /// </summary>
        public abstract BitmapSource Icon { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Gets the template of a new file.
        /// </summary>
        public abstract byte[] Template { get; }

        /// <summary>
        /// Gets the type text.
        /// </summary>
        public abstract string Type { get; }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Replaces the variables of the template for a file at the path; false cancels.
        /// </summary>
        public virtual bool ReplaceVariables(ref byte[] template, string fullPath)
        {
            return true;
        }
        #endregion // Methods
    } // FileDefinitionBase
} // LORVIVIO.Project.ViewModel.Definitions
