using System;
using System.Resources;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using LORVIVIO.Editor;
using LORVIVIO.Editor.SharedCommands;

namespace LORVIVIO.Project.ViewModel
{
    /// <summary>
    /// Static class which contains all of the project commands.
    /// </summary>
    public sealed class ProjectCommands
    {
        #region Enumerations
        /// <summary>
        /// Defines all of the ids for the commands in the internal commands array.
        /// </summary>
        private enum Id : byte
        {
            /// <summary>
            /// Each member's numeric value is its slot in the command array, so members are
            /// numbered from zero without gaps; inserting one shifts the slots but lookups stay
            /// consistent because all go through this enum.
            /// </summary>
            AddExistingProject,
            AddNewProject,
            AddCollectionFolder,
            AddProjectDynamicFolder,
            AddProjectFolder,
            AddNewItem,
            AddExistingItem,
            BuildAllProjects,
            BuildSelectedProjects,
            CloseProjectCollection,
            OpenDocumentFromProject,
            OpenFileFromProject,
            OpenProjectCollectionFile,
            CreateNewProject,
            OpenProjectFile,
            LocateInExplorer,
            UnloadProject,
            Regenerate,
            ReloadProject,
            OpenProjectProperties,
            OpenContainingFolder,
            /// <summary>
            /// The member name is also the resource key used to read the command's name, gestures,
            /// category and description, so renaming a member needs a matching string table entry.
            /// </summary>
            OpenCommandPrompt
        }
        #endregion

        #region Fields
        /// <summary>
        /// The object used to synchronise creation of the command fields.
        /// </summary>
        private static object _syncRoot = new object();

        /// <summary>
        /// The storage for the routed command used to execute when the selected project has been
        /// modified on the file system.
        /// </summary>
        private static RoutedCommand _projectExternallyModified = null;

        /// <summary>
        /// The storage for the routed command used to execute when the project node has failed to be
        /// reloaded from the disk.
        /// </summary>
        private static RoutedCommand _projectLoadFailed = null;

        /// <summary>
        /// The storage for the commands that can be exposed through the command properties.
        /// The commands inside this array are lazily instantiated as needed.
        /// </summary>
        private static SolvitraRoutedCommand[] _internalCommands = InitialiseInternalStorage();

        /// <summary>
        /// The resource manager used to get the command settings from the command string table.
        /// </summary>
        private static CommandResourceManager _resourceManager = InitialiseResourceManager();
        #endregion

        #region Constructors
        /// <summary>
        /// Prevents a default instance of the <see cref="ProjectCommands"/> class from being created.
        /// </summary>
        private ProjectCommands()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the routed command that can be used to invoke the adding of a collection folder.
        /// </summary>
        public static SolvitraRoutedCommand AddCollectionFolder
        {
            // Several folder-adding commands share the same new-folder icon; the icon is only
            // applied on the first access that creates the command.
            get { return ProjectCommands.EnsureCommandExists(Id.AddCollectionFolder, ProjectIcons.NewFolder); }
        }

        /// <summary>
        /// Gets the routed command that can be used to invoke the adding of an existing item to a project or
        /// project folder.
        /// </summary>
        public static SolvitraRoutedCommand AddExistingItem
        {
            get { return ProjectCommands.EnsureCommandExists(Id.AddExistingItem, ProjectIcons.AddExistingItem); }
        }

        /// <summary>
        /// Gets the routed command that can be used to invoke the adding of a project to a project collection.
        /// </summary>
        public static SolvitraRoutedCommand AddExistingProject
        {
            // Commands fetched without an icon are created with a null icon.
            get { return ProjectCommands.EnsureCommandExists(Id.AddExistingProject); }
        }

        /// <summary>
        /// Gets the routed command that can be used to invoke the adding of a new item to a project or project
        /// folder.
        /// </summary>
        public static SolvitraRoutedCommand AddNewItem
        {
            get { return ProjectCommands.EnsureCommandExists(Id.AddNewItem, ProjectIcons.AddNewItem); }
        }

        /// <summary>
        /// Gets the routed command that can be used to invoke the adding of a new project to a project
        /// collection.
        /// </summary>
        public static SolvitraRoutedCommand AddNewProject
        {
            get { return ProjectCommands.EnsureCommandExists(Id.AddNewProject); }
        }

        /// <summary>
        /// Gets the routed command that can be used to invoke the adding of a dynamic project folder.
        /// </summary>
        public static SolvitraRoutedCommand AddProjectDynamicFolder
        {
            get { return ProjectCommands.EnsureCommandExists(Id.AddProjectDynamicFolder, ProjectIcons.NewFolder); }
        }

        /// <summary>
        /// Gets the routed command that can be used to invoke the adding of a project folder.
        /// </summary>
        public static SolvitraRoutedCommand AddProjectFolder
        {
            get { return ProjectCommands.EnsureCommandExists(Id.AddProjectFolder, ProjectIcons.NewFolder); }
        }

        /// <summary>
        /// Gets the routed command that can be used to invoke the building of all the projects in the project
        /// collection.
        /// </summary>
        public static SolvitraRoutedCommand BuildAllProjects
        {
            get { return ProjectCommands.EnsureCommandExists(Id.BuildAllProjects, ProjectIcons.BuildCollection); }
        }

        /// <summary>
        /// Gets the routed command that can be used to invoke the building of the selected projects.
        /// </summary>
        public static SolvitraRoutedCommand BuildSelectedProjects
        {
            get { return ProjectCommands.EnsureCommandExists(Id.BuildSelectedProjects, ProjectIcons.BuildSelection); }
        }

        /// <summary>
        /// Gets the routed command that can be used to invoke the closing of a project collection.
        /// </summary>
        public static SolvitraRoutedCommand CloseProjectCollection
        {
            get { return ProjectCommands.EnsureCommandExists(Id.CloseProjectCollection, CommonIcons.Close); }
        }

        /// <summary>
        /// Gets the routed command that can be used to invoke the creating of a new project.
        /// </summary>
        public static SolvitraRoutedCommand CreateNewProject
        {
            get { return ProjectCommands.EnsureCommandExists(Id.CreateNewProject); }
        }

        /// <summary>
        /// Gets the routed command that can be used to execute the locating of the project file within windows
        /// explorer.
        /// </summary>
        public static SolvitraRoutedCommand LocateInExplorer
        {
            get { return ProjectCommands.EnsureCommandExists(Id.LocateInExplorer, ProjectIcons.LocateInExplorer); }
        }

        /// <summary>
        /// Gets the routed command that can be used to execute the opening of a document that belongs to a project.
        /// </summary>
        public static SolvitraRoutedCommand OpenDocumentFromProject
        {
            get { return ProjectCommands.EnsureCommandExists(Id.OpenDocumentFromProject, ProjectIcons.OpenFile); }
        }

        /// <summary>
        /// Gets the routed command that can be used to execute the opening of the selected file that belongs to a
        /// project.
        /// </summary>
        public static SolvitraRoutedCommand OpenFileFromProject
        {
            get { return ProjectCommands.EnsureCommandExists(Id.OpenFileFromProject, ProjectIcons.OpenFile); }
        }

        /// <summary>
        /// Gets the routed command that can be used to execute the opening of a new project collection.
        /// </summary>
        public static SolvitraRoutedCommand OpenProjectCollectionFile
        {
            get { return ProjectCommands.EnsureCommandExists(Id.OpenProjectCollectionFile, ProjectIcons.GenericOpenProjectCollection); }
        }

        /// <summary>
        /// Gets the routed command that can be used to execute the opening of the selected project file.
        /// </summary>
        public static SolvitraRoutedCommand OpenProjectFile
        {
            get { return ProjectCommands.EnsureCommandExists(Id.OpenProjectFile); }
        }

        /// <summary>
        /// Gets the routed command that can be used to execute the opening of the selected project's properties.
        /// </summary>
        public static SolvitraRoutedCommand OpenProjectProperties
        {
            get { return ProjectCommands.EnsureCommandExists(Id.OpenProjectProperties); }
        }

        /// <summary>
        /// Gets the routed command that can be used to execute the opening of the selected file directory in
        /// windows explorer.
        /// </summary>
        public static SolvitraRoutedCommand OpenContainingFolder
        {
            get { return ProjectCommands.EnsureCommandExists(Id.OpenContainingFolder); }
        }

        /// <summary>
        /// Gets the routed command that can be used to execute the opening of a command prompt from the selected
        /// directory.
        /// </summary>
        public static SolvitraRoutedCommand OpenCommandPrompt
        {
            get { return ProjectCommands.EnsureCommandExists(Id.OpenCommandPrompt); }
        }

        /// <summary>
        /// Gets the routed command that is executed when the selected project has been modified on the file
        /// system.
        /// </summary>
        public static RoutedCommand ProjectExternallyModified
        {
            get
            {
                // Fast path without locking once the command has been created.
                if (_projectExternallyModified != null)
                {
                    return _projectExternallyModified;
                }

                lock (_syncRoot)
                {
                    // Re-checked under the lock so only one RoutedCommand instance is ever stored,
                    // even when several threads race on first access.
                    if (_projectExternallyModified != null)
                    {
                        return _projectExternallyModified;
                    }

                    // Unlike the array-backed commands, this one has no resource entry, gestures
                    // or icon; its name is fixed here.
                    _projectExternallyModified = new RoutedCommand("ProjectExternallyModified", typeof(ProjectCommands));
                    return _projectExternallyModified;
                }
            }
        }

        /// <summary>
        /// Gets the routed command that is executed when the project has failed to be reloaded from the disk.
        /// </summary>
        public static RoutedCommand ProjectLoadFailed
        {
            get
            {
                if (_projectLoadFailed != null)
                {
                    return _projectLoadFailed;
                }

                lock (_syncRoot)
                {
                    if (_projectLoadFailed != null)
                    {
                        return _projectLoadFailed;
                    }

                    _projectLoadFailed = new RoutedCommand("ProjectLoadFailed", typeof(ProjectCommands));
                    return _projectLoadFailed;
                }
            }
        }

        /// <summary>
        /// Gets the routed command that can be used to execute the regeneration of all of the dynamic folders
        /// associated with the currently selected projects.
        /// </summary>
        public static SolvitraRoutedCommand Regenerate
        {
            get { return ProjectCommands.EnsureCommandExists(Id.Regenerate, CommonIcons.Refresh); }
        }

        /// <summary>
        /// Gets the routed command that can be used to reload the currently selected project.
        /// </summary>
        public static SolvitraRoutedCommand ReloadProject
        {
            get { return ProjectCommands.EnsureCommandExists(Id.ReloadProject); }
        }

        /// <summary>
        /// Gets the routed command that can be used to unload the currently selected projects.
        /// </summary>
        public static SolvitraRoutedCommand UnloadProject
        {
            get { return ProjectCommands.EnsureCommandExists(Id.UnloadProject); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a routed command that based on the given command id and the resource manager on that is set up
        /// for this static class.
        /// </summary>
        /// <param name="id">
        /// The id of the command that is being created. This is needed to look up resources from the right
        /// resource file.
        /// </param>
        /// <param name="icon">
        /// The icon to use with the command.
        /// </param>
        /// <returns>
        /// A new instance of the <see cref="SolvitraRoutedCommand"/> class that represents the routed command with
        /// the given id.
        /// </returns>
        private static SolvitraRoutedCommand CreateCommand(string id, BitmapSource icon)
        {
            // All four lookups use the same key, the enum member name, so the string table must
            // have an entry for each part.
            string name = _resourceManager.GetName(id);
            InputGestureCollection gestures = _resourceManager.GetGestures(id);
            string category = _resourceManager.GetCategory(id);
            string description = _resourceManager.GetDescription(id);
            return new SolvitraRoutedCommand(name, typeof(ProjectCommands), gestures, category, description, icon);
        }

        /// <summary>
        /// Checks to see if the command for the given element at the command id exists and if not creates the
        /// command for given id.
        /// </summary>
        /// <param name="id">
        /// The id for the command that should be checked to see if it exists.
        /// </param>
        /// <returns>
        /// The command for the given <paramref name="id"/> parameter.
        /// </returns>
        private static SolvitraRoutedCommand EnsureCommandExists(Id id)
        {
            return ProjectCommands.EnsureCommandExists(id, null);
        }

        /// <summary>
        /// Checks to see if the command for the given element at the command id exists and if not creates the
        /// command for given id.
        /// </summary>
        /// <param name="id">
        /// The id for the command that should be checked to see if it exists.
        /// </param>
        /// <param name="icon">
        /// The icon to use with the command.
        /// </param>
        /// <returns>
        /// The command for the given <paramref name="id"/> parameter.
        /// </returns>
        private static SolvitraRoutedCommand EnsureCommandExists(Id id, BitmapSource icon)
        {
            int index = (int)id;
            // Guards against casting an out-of-range value to Id; such ids return null rather than
            // throwing.
            if (index < (int)Id.AddExistingProject || index >= _internalCommands.Length)
            {
                return null;
            }

            SolvitraRoutedCommand command = _internalCommands[index];
            if (command == null)
            {
                // The array itself serves as the lock object for filling slots.
                lock (_internalCommands)
                {
                    command = _internalCommands[index];
                    if (command == null)
                    {
                        // The icon passed by whichever caller first creates the command is the one
                        // kept; later icons are ignored.
                        command = ProjectCommands.CreateCommand(id.ToString(), icon);
                        _internalCommands[index] = command;
                    }
                }
            }
            return command;
        }

        /// <summary>
        /// Initialises the internal storage for the commands.
        /// </summary>
        /// <returns>
        /// The value to use to initialise the <see cref="ProjectCommands._internalCommands"/> field.
        /// </returns>
        private static SolvitraRoutedCommand[] InitialiseInternalStorage()
        {
            // Sized from the enum so every member has a slot; for the twenty-two members above
            // this gives an array of length 22.
            int numCommands = Enum.GetValues(typeof(Id)).Length;
            return new SolvitraRoutedCommand[numCommands];
        }

        /// <summary>
        /// Initialises the resource manager used by this static class.
        /// </summary>
        /// <returns>
        /// The value to use to initialise the <see cref="ProjectCommands._resourceManager"/> field.
        /// </returns>
        private static CommandResourceManager InitialiseResourceManager()
        {
            Type thisType = typeof(ProjectCommands);
            // The base name is built from the namespace, so moving the class to another namespace
            // also requires moving the resource file to match.
            string baseName = thisType.Namespace + ".Resources.CommandStringTable";
            return new CommandResourceManager(baseName, thisType.Assembly);
        }
        #endregion Methods
    } // LORVIVIO.Project.ViewModel.ProjectCommands {Class}
} // LORVIVIO.Project.ViewModel {Namespace}
