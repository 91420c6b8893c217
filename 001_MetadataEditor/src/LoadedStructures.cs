 using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using Workbench.AddIn;
using Workbench.AddIn.Services;
using MetadataEditor.AddIn;
using LORVIVIO.Base.Configuration;
using LORVIVIO.Base.Editor;
using LORVIVIO.Base.Editor.Command;
using LORVIVIO.Base.Logging;
using LORVIVIO.Base.Tasks;
using LORVIVIO.Metadata.Model;
using LORVIVIO.Metadata.Parser;
using SF = System.Linq;
using WF = System.Windows.Forms;
using MetadataEditor.ParsingErrors;
using MetadataEditor.UI.View;
using MetadataEditor.Properties;

namespace MetadataEditor
{
    /// <summary>
    /// Plugin definition for accessing the definition dictionary.
    /// </summary>
    [ExportExtension("C6F45C4D-B18E-4AB4-B328-9B2A48C8A11E", typeof(IStructureDictionary))]
    public class LoadedStructures : ModelBase, IStructureDictionary, IPartImportsSatisfiedNotification
    {
        #region Member Events
        /// <summary>
        /// Event that gets fired when the collection of definitions have been refreshed.
        /// </summary>
        public event EventHandler DefinitionsRefreshed;
        #endregion

        #region Plugin Imports
        /// <summary>
        /// Gets or sets the configuration service plugin.
        /// </summary>
        [ImportExtension("5755A811-E85A-4A55-8B82-FBCB85B4D436", typeof(IConfigurationService))]
        private Lazy<IConfigurationService> ConfigurationService { get; set; }

        /// <summary>
        /// Gets or sets the perforce service plugin.
        /// </summary>
        [ImportExtension("1DEBEEFF-4CDE-4E64-8EED-8D79F05C7952", typeof(IPerforceSyncService))]
        private Lazy<IPerforceSyncService> PerforceSyncService { get; set; }

        /// <summary>
        /// Gets or sets the message service plugin.
        /// </summary>
        [ImportExtension("575829DF-214E-4A32-9D09-2B2D5D783678", typeof(IMessageService))]
        private Lazy<IMessageService> MessageService { get; set; }

        /// <summary>
        /// Gets or sets the progress service plugin.
        /// </summary>
        [ImportExtension("53B2B3B5-2F20-4401-9F65-675058166F45", typeof(IProgressService))]
        private Lazy<IProgressService> ProgressService { get; set; }
        #endregion

        #region Member Data
        /// <summary>
        /// The collection of defined structs within the project.
        /// </summary>
        private LORVIVIO.Metadata.Model.StructureDictionary m_structures;

        /// <summary>
        /// Error collection for enums with the same name that are defined multiple times in .psc files.
        /// </summary>
        private ParsingErrorGroup m_duplicateEnumErrors;

        /// <summary>
        /// Error collection for structs with the same name that are defined multiple times in .psc files.
        /// </summary>
        private ParsingErrorGroup m_duplicateStructureErrors;

        /// <summary>
        /// Error collection for .psc files that had errors during parsing.
        /// </summary>
        private ParsingErrorGroup m_fileParsingErrors;

        /// <summary>
        /// Error collection for other critical errors.
        /// </summary>
        private ParsingErrorGroup m_criticalErrors;

        /// <summary>
        /// Indicates if the last time the definitions were loaded there were errors.
        /// </summary>
        private bool m_didLastLoadHaveErrors;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets a value indicating whether the definitions have been loaded.
        /// </summary>
        public bool DefinitionsLoaded { get; private set; }

        /// <summary>
        /// Gets the structures that have been loaded from the definition location.
        /// </summary>
        public StructureDictionary Structures
        {
            // The first read loads lazily through LoadStructures, which shows the version-control
            // sync dialog and then parses every definition. Reading this property can therefore
            // block on user input.
            get
            {
                if (!DefinitionsLoaded)
                {
                    LoadStructures();
                }

                return m_structures;
            }
            set
            {
                m_structures = value;
            }
        }

        /// <summary>
        /// Gets or sets the root folder from which definitions will be loaded.
        /// </summary>
        public String DefinitionRootLocation { get; set; }

        /// <summary>
        /// Gets or sets the root folder from which the core definitions will be loaded.
        /// </summary>
        public String CoreDefinitionRootLocation { get; set; }

        /// <summary>
        /// Gets or sets the error collection for enums with the same name that are defined multiple
        /// times in .psc files; null if no errors are available.
        /// </summary>
        public ParsingErrorGroup DuplicateEnumErrors
        {
            get { return m_duplicateEnumErrors; }
            set { m_duplicateEnumErrors = value; }
        }

        /// <summary>
        /// Gets or sets the error collection for structs with the same name that are defined multiple
        /// times in .psc files; null if no errors are available.
        /// </summary>
        public ParsingErrorGroup DuplicateStructureErrors
        {
            get { return m_duplicateStructureErrors; }
            set { m_duplicateStructureErrors = value; }
        }

        /// <summary>
        /// Gets or sets the error collection for .psc files that had errors during parsing; null if
        /// no errors are available.
        /// </summary>
        public ParsingErrorGroup FileParsingErrors
        {
            get { return m_fileParsingErrors; }
            set { m_fileParsingErrors = value; }
        }

        /// <summary>
        /// Gets or sets the error collection for other critical errors during loading; null if
        /// no critical errors were encountered.
        /// </summary>
        public ParsingErrorGroup CriticalErrors
        {
            get { return m_criticalErrors; }
            set { m_criticalErrors = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the last time the definitions were loaded there were
        /// errors.
        /// </summary>
        public bool DidLastLoadHaveErrors
        {
            get { return m_didLastLoadHaveErrors; }
            set 
            { 
                SetPropertyValue(value, "DidLastLoadHaveErrors", 
                    new PropertySetDelegate(delegate(Object newValue) { m_didLastLoadHaveErrors = (bool)newValue; }));
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadedStructures"/> class.
        /// </summary>
        public LoadedStructures()
        {
            // The setter only stores the value, so this doesn't trigger a load. The dictionary
            // stays empty until Structures is first read or RefreshDefinitions runs.
            Structures = new StructureDictionary();
            DefinitionsLoaded = false;
            // On a first run these settings can be empty. OnImportsSatisfied then fills them from
            // the game's assets folder.
            DefinitionRootLocation = MetadataEditor.Properties.Settings.Default.MetadataDefinitionRoot;
            CoreDefinitionRootLocation = MetadataEditor.Properties.Settings.Default.MetadataCoreDefinitionRoot;
        }

        #region Private Function

        /// <summary>
        /// Loads the metadata definitions from the current location.
        /// </summary>
        private void LoadStructures()
        {
            Stopwatch sw = Stopwatch.StartNew();
            // This has to be set before Structures is read below. Otherwise the getter used for
            // the Load call would call LoadStructures again and recurse without end.
            DefinitionsLoaded = true;
            // A new dictionary is assigned rather than the old one being cleared. Anyone holding
            // the previous instance keeps the old definitions.
            Structures = new LORVIVIO.Metadata.Model.StructureDictionary();

            List<String> rootLocations = new List<string>();
            rootLocations.Add(DefinitionRootLocation);
            rootLocations.Add(CoreDefinitionRootLocation);

            List<String> wildcards = new List<string>();
            // "...." is the Perforce "..." recursive wildcard followed by ".psc". It matches .psc
            // files at any depth under the root.
            wildcards.Add(Path.Combine(DefinitionRootLocation, "....psc"));
            wildcards.Add(Path.Combine(CoreDefinitionRootLocation, "....psc"));

            string description = 
                "You currently have a number of .psc files out of date on your machine.\n" +
                "It is recommended that you are on the latest psc files before loading the definitions for the metadata editor.\n" +
                "\n" +
                "You can select which files to get using the table below.";
            int warningCount = 0;
            // The sync prompt runs before parsing, so the files parsed are the ones present after
            // the user has chosen what to get.
            PerforceSyncService.Value.Show(
                description, wildcards.ToArray(), ref warningCount, false, false);

            // Definitions are always loaded against the project's default branch.
            IBranch branch = ConfigurationService.Value.Config.Project.DefaultBranch;
            Structures.Load(branch, rootLocations.ToArray());

            sw.Stop();
            // The reported time includes the time the sync dialog was open, because the stopwatch
            // starts before it.
            Log.Log__Message("The definitions have finished loading and took {0} milliseconds to do it.", sw.ElapsedMilliseconds);
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// Sets the root of the metadata definitions and saves it in the application settings.
        /// </summary>
        /// <param name="root">
        /// The root to save.
        /// </param>
        public void SetDefinitionRootLocation(string root)
        {
            // A folder that doesn't exist is ignored. The current root and the saved setting then
            // both keep their previous value. Definitions are not reloaded here.
            if (Directory.Exists(root))
            {
                DefinitionRootLocation = root;
                MetadataEditor.Properties.Settings.Default.MetadataDefinitionRoot = DefinitionRootLocation;
                MetadataEditor.Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Reloads all definitions specified in the <see cref="DefinitionRootLocation"/> property.
        /// </summary>
        public void RefreshDefinitions()
        {
            // This always reloads, including the sync prompt. The event is raised only after
            // loading finishes, on the calling thread.
            LoadStructures();
            if (DefinitionsRefreshed != null)
            {
                DefinitionsRefreshed(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Shows the error view for definition which contains the errors that were encountered
        /// when loading them.
        /// </summary>
        public void ShowDefinitionErrorView()
        {
            CancellationTokenSource source = new CancellationTokenSource();
            TaskContext context = new TaskContext(source.Token);
            IBranch branch = ConfigurationService.Value.Config.Project.DefaultBranch;
            // Structures may be parsed lazily. Every structure and enumeration is forced to load
            // in parallel so that their errors and warnings exist before the counts below are
            // read. Reading Structures here can itself trigger LoadStructures.
            ITask task = new ActionTask(
                "Loading", 
                (ITaskContext ctx, IProgress<TaskProgress> progress) =>
                {
                    // Ensure that all definitions are loaded
                    System.Threading.Tasks.Parallel.ForEach(Structures.Values,
                            (LORVIVIO.Metadata.Parser.Structure structure) => { structure.EnsureLoaded(); });
                    System.Threading.Tasks.Parallel.ForEach(Structures.Enumerations.Values,
                        (LORVIVIO.Metadata.Parser.Enumeration enumeration) => { enumeration.EnsureLoaded(); });
                });
            
            task.ReportsProgress = false;
            // The error and warning counts below are read after this call returns.
            ProgressService.Value.Show(task, context, source, "Loading Metadata Definitions");
            // The window appears only if there is at least one error or warning. Otherwise the
            // method ends with nothing further shown.
            if ((Structures.HasWarning) || (Structures.HasErrors))
            {
                ErrorEncounteredWindow window = new ErrorEncounteredWindow();
                window.Title = String.Format("PSC Data Validation");
                window.Message.Text = 
                    String.Format(
                        "{0} errors and {1} warnings has been located inside the psc data.",
                            Structures.ErrorCount,
                            Structures.WarningCount);
                // Errors are listed first, then warnings.
                window.ErrorList.ItemsSource = Structures.Errors.Concat(Structures.Warnings);
                window.ShowDialog();
            }
        }
        #endregion

        #region IPartImportsSatisfiedNotification Interface Methods

        /// <summary>
        /// Called after a parts imports have been satisfied; creates the default values that is used
        /// to load the metadata definitions.
        /// </summary>
        public void OnImportsSatisfied()
        {
            // The default is applied only when no root is saved, so a root the user chose survives
            // restarts. For example, an AssetsDir of X:\game\assets gives
            // X:\game\assets\metadata\definitions.
            if (String.IsNullOrEmpty(DefinitionRootLocation))
            {
                String assets = ConfigurationService.Value.GameConfig.AssetsDir;
                DefinitionRootLocation = Path.Combine(assets, "metadata", "definitions");
                MetadataEditor.Properties.Settings.Default.MetadataDefinitionRoot = DefinitionRootLocation;
                MetadataEditor.Properties.Settings.Default.Save();
            }

            // With both defaults in place, the core root is the "workbench" subfolder of the
            // definition root.
            if (String.IsNullOrEmpty(CoreDefinitionRootLocation))
            {
                String assets = ConfigurationService.Value.GameConfig.AssetsDir;
                CoreDefinitionRootLocation = Path.Combine(assets, "metadata", "definitions", "workbench");
                MetadataEditor.Properties.Settings.Default.MetadataCoreDefinitionRoot = CoreDefinitionRootLocation;
                MetadataEditor.Properties.Settings.Default.Save();
            }
        }
        #endregion


    } // LoadedStructures
} // MetadataEditor
