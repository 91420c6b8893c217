/*
 * Validates the metadata definitions of the one selected project and opens the result. CanExecute
 * enables the command only for a single selected, loaded ProjectNode. Execute loads the project's
 * definitions, validates them into a universal log that is written to a temp file, flushes the
 * file and then opens it.
 */
using System.Collections.Generic;
using System.Linq;
using LORVIVIO.Base.Logging;
using LORVIVIO.Base.Logging.Universal;
using LORVIVIO.Editor;
using LORVIVIO.Project.Commands;
using LORVIVIO.Project.ViewModel;

namespace LORVIVIO.Metadata.Commands
{
    /// <summary>
    /// Validates the metadata definitions of the selected project and shows the resulting log.
    /// </summary>
    public sealed class ValidateProjectDefinitionsAction : ButtonAction<ProjectCommandArgs>
    {
        #region Constructor
        public ValidateProjectDefinitionsAction(ICommandServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        public ValidateProjectDefinitionsAction(ParameterResolverDelegate<ProjectCommandArgs> resolver)
            : base(resolver)
        {
        }
        #endregion

        #region Override Methods
        public override bool CanExecute(ProjectCommandArgs args)
        {
            if (args == null)
            {
                return false;
            }

            IEnumerable<IHierarchyNode> nodes = args.SelectedNodes;

            // Exactly one selected node is required, so FirstOrDefault below picks that node; no
            // selection or several selected nodes disable the command.
            if (nodes == null || args.SelectionCount != 1)
            {
                return false;
            }

            IHierarchyNode node = nodes.FirstOrDefault();
            ProjectNode project = node as ProjectNode;
            return project != null && project.Loaded;
            
        }

        public override void Execute(ProjectCommandArgs args)
        {
            IEnumerable<IHierarchyNode> nodes = args.SelectedNodes;

            IHierarchyNode node = nodes.FirstOrDefault();
            ViewModel.Project.StandardProjectNode project = node as ViewModel.Project.StandardProjectNode;
            if (project == null)
            {
                return;
            }

            // Definitions are loaded first because validation below reads
            // project.MetadataDefinitions.
            project.EnsureDefinitionsAreLoaded();

            LogFactory.Initialize(null, true);
            IUniversalLog log = LogFactory.CreateUniversalLog("Metadata Validation");

            // The file name is fixed in the temp folder, and FileMode.Create replaces the file
            // from any earlier run.
            string logFilepath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "metadata_validation");
            logFilepath = System.IO.Path.ChangeExtension(logFilepath, LORVIVIO.Base.Logging.Universal.UniversalLogFile.EXTENSION);
            UniversalLogFile logFile = new UniversalLogFile(logFilepath, System.IO.FileMode.Create, FlushMode.Queued, log, 1000);

            project.MetadataDefinitions.Validate(log, true);
            
            // Messages are queued, so flushing before opening makes the file hold all validation
            // output.
            logFile.Flush();

            // Starting a process on a file path opens it with the application associated with its
            // extension.
            System.Diagnostics.Process.Start(logFilepath);
        }
        #endregion

        #region Event Handling 
        private void OnLogError(object sender, LogMessageEventArgs e)
        {

        }

        private void OnLogWarning(object sender, LogMessageEventArgs e)
        {

        }
        #endregion
    }
}
