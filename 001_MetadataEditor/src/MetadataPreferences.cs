using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using Workbench.AddIn;
using Workbench.AddIn.Services;
using MetadataEditor.AddIn;

namespace MetadataEditor
{
    /// <summary>
    /// Plugin definition for metadata editor preferences.
    /// </summary>
    [ExportExtension("B27E8C7D-854B-4692-AD99-2BE63C5CA646", typeof(ISettings))]
    public class MetadataPreferences : SettingsBase, ISettings
    {
        #region Properties
        /// <summary>
        /// Gets or sets the loaded structures
        /// </summary>
        [ImportExtension("C6F45C4D-B18E-4AB4-B328-9B2A48C8A11E", typeof(IStructureDictionary))]
        [Browsable(false)]
        public LoadedStructures LoadedStructures { get; set; }

        /// <summary>
        /// Gets or sets the root folder that metadata defintions are loaded from.
        /// </summary>
        [Description("The root directory the metadata definitions are loaded from.")]
        [DisplayName("Location")]
        public String DefinitionLocation { get; set; }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataPreferences"/> class.
        /// </summary>
        public MetadataPreferences() 
            : base()
        {
            // This is the text returned by the explicit ISettings.Title implementation.
            this.Title = "Metadata Definitions";
        }

        #region ISettings Interface Methods
        /// <summary>
        /// This always reports success, so any location text is accepted.
        /// </summary>
        public bool Validate(List<string> errors)
        {
            return (true);
        }

        public void Load()
        {
            // The page starts from the root currently held by the shared LoadedStructures
            // instance.
            DefinitionLocation = LoadedStructures.DefinitionRootLocation;
        }

        public void Apply()
        {
            // Only the in-memory root changes here. Unlike SetDefinitionRootLocation, this neither
            // checks that the folder exists nor writes the application settings. Definitions
            // loaded earlier stay in place until RefreshDefinitions runs.
            LoadedStructures.DefinitionRootLocation = DefinitionLocation;
        }

        /// <summary>
        /// The title to use inside the UI
        /// </summary>
        string ISettings.Title
        {
            get
            {
                return (base.Title);
            }
        }
        #endregion
    } // MetadataPreferences
} // MetadataEditor
