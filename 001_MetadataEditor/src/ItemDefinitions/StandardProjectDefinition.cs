using System;
using System.IO;
using System.Reflection;
using System.Security;
using System.Text;
using System.Windows;
using LORVIVIO.Editor.SharedCommands;
using LORVIVIO.Metadata.ViewModel.Project;
using LORVIVIO.Project.ViewModel;
using LORVIVIO.Project.ViewModel.Definitions;
using LORVIVIO.Interop.Microsoft.Windows;

namespace MetadataEditor.ItemDefinitions
{
    /// <summary>
    /// Describes ".metaproj" projects: their strings, icon, embedded template, and the wizard that
    /// fills the template's variables.
    /// </summary>
    internal sealed class StandardProjectDefinition : ProjectDefinition
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the ProjectDefinition class.
        /// </summary>
        public StandardProjectDefinition()
        {
        }
        #endregion //Constructor

        #region Properties
        /// <summary>
        /// Gets the localised description.
        /// </summary>
        public override string Description
        {
            get { return Resources.StringTable.StandardProjectDescription; }
        }

        /// <summary>
        /// Gets the default project name.
        /// </summary>
        public override string DefaultName
        {
            get { return Resources.StringTable.StandardProjectDefaultName; }
        }

        /// <summary>
        /// The extension used for projects that have this definition.
        /// </summary>
        public override string Extension
        {
            // Also the key OpenRecentProjectAction matches MRU paths against when reopening a
            // project.
            get { return ".metaproj"; }
        }

        /// <summary>
        /// Gets the localised filter string.
        /// </summary>
        public override string Filter
        {
            get { return Resources.StringTable.StandardProjectFilter; }
        }

        /// <summary>
        /// Gets the icon this project definition uses.
        /// </summary>
        public override System.Windows.Media.Imaging.BitmapSource Icon
        {
            get { return Icons.StandardProjectIcon; }
        }

        /// <summary>
        /// Gets the name of the item.
        /// </summary>
        public override string Name
        {
            get { return Resources.StringTable.StandardProjectName; }
        }

        /// <summary>
        /// Gets the filter text that is used in the new item dialog.
        /// </summary>
        public override string NewItemFilter
        {
            get { return Resources.StringTable.NewItemFilterFilter; }
        }

        /// <summary>
        /// Gets the template data.
        /// </summary>
        public override byte[] Template
        {
            get
            {
                byte[] data = new byte[0];

                Assembly thisAssembly = Assembly.GetExecutingAssembly();
                // The manifest name is default namespace plus folder plus file name; renaming or
                // moving the XML file changes it.
                string name = "MetadataEditor.ItemDefinitions.StandardProjectTemplate.xml";
                using (Stream stream = thisAssembly.GetManifestResourceStream(name))
                {
                    data = new byte[stream.Length];
                    // A single Read is relied on to fill the whole buffer.
                    stream.Read(data, 0, data.Length);
                }

                return data;
            }
        }

        /// <summary>
        /// Gets the localised type.
        /// </summary>
        public override string Type
        {
            get { return Resources.StringTable.StandardProjectType; }
        }
        #endregion //Properties

        #region Methods
        /// <summary>
        /// Creates a project node that uses this project definition.
        /// </summary>
        /// <returns>A project node that uses this project definition.</returns>
        public override ProjectNode CreateProjectNode()
        {
            return new StandardProjectNode(this);
        }

        /// <summary>
        /// Overridden To ensure character variables inside the template after it
        /// has been loaded from the file.
        /// </summary>
        public override bool ReplaceVariables(ref byte[] template, string fullPath)
        {
            // Template bytes are treated as UTF-8 and re-encoded as UTF-8 at the end.
            string newTemplate = Encoding.UTF8.GetString(template);

            // First Guid
            Guid projectGuid = Guid.NewGuid();
            // Every "$(*NewGuid)" placeholder gets the same new GUID, in "D" form such as
            // "xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx".
            newTemplate = newTemplate.Replace("$(*NewGuid)", projectGuid.ToString("D"));

            // Name (without path or extension)
            newTemplate = newTemplate.Replace("$(Name)", SecurityElement.Escape(Path.GetFileNameWithoutExtension(fullPath)));

            // set the definition root.
            StandardProjectWizard wizard = new StandardProjectWizard();
            wizard.Owner = Application.Current.MainWindow;
            bool? result = wizard.ShowDialog();
            // A cancelled or closed wizard returns false and leaves the template argument
            // unchanged.
            if (result == null || result == false)
            {
                return false;
            }
            string absoluteDefinitionRoot = wizard.DirectoryTextBox.Text;
            // The definition folder is stored relative to the project file, so the project keeps
            // working when moved together with that folder.
            string relativeDefinitionRoot = Shlwapi.MakeRelativeFromFileToDirectory(fullPath, absoluteDefinitionRoot);
            newTemplate = newTemplate.Replace("$(DefinitionRoot)", SecurityElement.Escape(relativeDefinitionRoot));

            // sub directories
            string subDirs = "True";
            // A null (indeterminate) checkbox is treated the same as unchecked.
            if (wizard.IncludeSubDirectories.IsChecked == null || wizard.IncludeSubDirectories.IsChecked == false)
            {
                subDirs = "False";
            }
            newTemplate = newTemplate.Replace("$(IncludeSubDirectories)", subDirs);

            template = Encoding.UTF8.GetBytes(newTemplate);
            return true;
        }
        #endregion //Methods
    } //StandardProjectDefinition
} //MetadataEditor.ItemDefinitions
