/*
 * Creates a new project from a project definition's template, writes it to disk and attaches it to
 * the collection. Execute asks the project-add service for a definition, a memory-file flag and a
 * target path. It fills the template's variables, then closes the current collection unless the
 * project is a memory file. It then adds a model item and a view-model node, writes the bytes and
 * loads the node. A cancelled selection or a failed variable replacement ends in
 * OperationCanceledException before anything is closed or written.
 */
using System;
using System.IO;
using System.Windows;
using LORVIVIO.Editor;
using LORVIVIO.Project.Model;
using LORVIVIO.Project.ViewModel;
using LORVIVIO.Project.ViewModel.Definitions;

namespace LORVIVIO.Project.Commands
{

    /// <summary>
    /// 
    /// </summary>
    public sealed class CreateNewProjectAction : ButtonAction<ProjectCommandArgs>
    {
        #region Constructor
        /// <summary>
        /// 
        /// </summary>
        /// <param name="resolver"></param>
        public CreateNewProjectAction(ProjectCommandResolver resolver)
            : base(new LORVIVIO.Editor.ParameterResolverDelegate<ProjectCommandArgs>(resolver.Invoke))
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// 
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public override bool CanExecute(ProjectCommandArgs args)
        {
            // Only a null argument disables the command; the collection and definition checks
            // happen in Execute, which returns without feedback when they fail.
            if (args == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="args"></param>
        public override void Execute(ProjectCommandArgs args)
        {
            IMessageBoxService messageBoxService = this.GetService<IMessageBoxService>();
            IProjectAddViewService projectAdd = this.GetService<IProjectAddViewService>();
            // If either service is unavailable, the command ends without any message.
            if (messageBoxService == null || projectAdd == null)
            {
                return;
            }
            
            // Check that the collection is valid and it has a definition.
            ProjectCollectionNode collection = args.CollectionNode;
            if (collection == null || collection.Definition == null)
            {
                return;
            }

            // Only an empty definition list produces a visible warning; a null collection or
            // definition returns silently above.
            if (collection.Definition.ProjectDefinitions.Count == 0)
            {
                messageBoxService.Show("No projects have been defined for this collection type", null, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            ProjectDefinition projectDefinition = null;
            bool isMemoryFile = false;
            string fullPath = null;
            // The selector reports through three out values; a cancelled selection shows up as a
            // null definition or a blank path.
            projectAdd.ShowNewProjectSelector(collection, out isMemoryFile, out projectDefinition, out fullPath);
            if (projectDefinition == null || String.IsNullOrWhiteSpace(fullPath))
            {
                throw new OperationCanceledException();
            }

            // Serialise the project to the given file path.
            byte[] fileContents = projectDefinition.Template;
            // ReplaceVariables can swap the byte array through the ref parameter; a false result
            // cancels before the collection is closed or any file is touched.
            if (!projectDefinition.ReplaceVariables(ref fileContents, fullPath))
            {
                throw new OperationCanceledException();
            }

            // Close the current collection.
            CloseCollectionAction closeAction = new CloseCollectionAction(this.ServiceProvider);
            // A memory-file project joins the open collection instead of replacing it, so the
            // collection is only closed for a real file.
            if (closeAction.CanExecute(args) && !isMemoryFile)
            {
                closeAction.Execute(args);
            }

            // Create a new project model and node.
            LORVIVIO.Project.Model.ProjectItem projectItem = collection.Model.AddNewProjectItem("Project", fullPath);
            LORVIVIO.Project.ViewModel.ProjectNode newProject = projectDefinition.CreateProjectNode();
            newProject.SetParentAndModel(collection, projectItem);

            // Missing parent folders are created first, so opening the stream does not fail on a
            // new directory.
            if (!Directory.Exists(Path.GetDirectoryName(fullPath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
            }

            using (FileStream stream = new FileStream(fullPath, FileMode.OpenOrCreate))
            {
                // OpenOrCreate keeps an existing file's bytes, so truncating is needed: an old
                // 100-byte file overwritten with 40 bytes would otherwise keep bytes 40 to 99.
                stream.SetLength(0);
                using (BinaryWriter outputWriter = new BinaryWriter(stream))
                {
                    // A null template leaves an empty file.
                    if (fileContents != null)
                    {
                        outputWriter.Write(fileContents);
                    }
                    outputWriter.Flush();
                    outputWriter.Close();
                }
            }

            // The node is attached and loaded only after the write, so the file on disk already
            // holds the processed template when Load runs.
            collection.AddChild(newProject);
            newProject.Load();
            collection.IsModified = true;

            // Only a non-memory project makes the collection loaded and temporary and names it
            // after the new file, e.g. "Game" for "C:\Work\Game.proj".
            if (!isMemoryFile)
            {
                collection.Loaded = true;
                collection.IsTemporaryFile = true;
                collection.Name = Path.GetFileNameWithoutExtension(fullPath);
            }
        }
        #endregion
    } // LORVIVIO.Project.Commands.CreateNewProjectAction {Class}
} // LORVIVIO.Project.Commands {Namespace}
