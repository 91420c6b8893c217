using System;

namespace LORVIVIO.Project.ViewModel
{
    /// <summary>
    /// The wrapper class for all command ids that are used by the controls within this assembly.
    /// </summary>
    public static class ProjectCommandIds
    {
        #region Fields
        /// <summary>
        /// The object used to synchronise access to the static fields.
        /// </summary>
        private static object _syncRoot = new object();

        /// <summary>
        /// The guid for the command that identifies the project collection context menu.
        /// </summary>
        private static Nullable<Guid> _collectionContextMenu = null;

        /// <summary>
        /// The guid for the command that identifies the project collection folder context menu.
        /// </summary>
        private static Nullable<Guid> _collectionFolderContextMenu = null;

        /// <summary>
        /// The guid for the command that identifies the project context menu.
        /// </summary>
        private static Nullable<Guid> _projectContextMenu = null;

        /// <summary>
        /// The guid for the command that identifies the project dynamic folder context menu.
        /// </summary>
        private static Nullable<Guid> _projectDynamicFolderContextMenu = null;

        /// <summary>
        /// The guid for the command that identifies the project folder context menu.
        /// </summary>
        private static Nullable<Guid> _projectFolderContextMenu = null;

        /// <summary>
        /// The guid for the command that identifies the project item context menu.
        /// </summary>
        private static Nullable<Guid> _projectItemContextMenu = null;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Gets the id of the project collection context menu.
        /// </summary>
        public static Guid CollectionContextMenu
        {
            // The value is created once under the shared lock and then reused, so every caller
            // sees the same id for the lifetime of the process.
            get
            {
                if (!_collectionContextMenu.HasValue)
                {
                    lock (_syncRoot)
                    {
                        // Checked again inside the lock because another thread may have set the
                        // field between the first check and taking the lock.
                        if (!_collectionContextMenu.HasValue)
                        {
                            // This literal is the identity of the context menu; changing it breaks
                            // every place that registers or looks up the menu by this id.
                            _collectionContextMenu = new Guid("AE36472D-0B0A-4524-A1F7-24230E57BCEB");
                        }
                    }
                }
                // Reached only after the field has been set, so reading Value cannot throw.
                return _collectionContextMenu.Value;
            }
        }

        /// <summary>
        /// Gets the id of the project collection folder context menu.
        /// </summary>
        public static Guid CollectionFolderContextMenu
        {
            get
            {
                if (!_collectionFolderContextMenu.HasValue)
                {
                    lock (_syncRoot)
                    {
                        if (!_collectionFolderContextMenu.HasValue)
                        {
                            // Like every id in this class, the literal must stay unique among the
                            // menu ids here or two menus would resolve to the same id.
                            _collectionFolderContextMenu = new Guid("EED8133B-598A-42C2-AE6B-673D4DAC0EAE");
                        }
                    }
                }
                return _collectionFolderContextMenu.Value;
            }
        }

        /// <summary>
        /// Gets the id of the project context menu.
        /// </summary>
        public static Guid ProjectContextMenu
        {
            get
            {
                if (!_projectContextMenu.HasValue)
                {
                    lock (_syncRoot)
                    {
                        if (!_projectContextMenu.HasValue)
                        {
                            _projectContextMenu = new Guid("31FB191B-ED45-460A-86E2-99988F6DC537");
                        }
                    }
                }
                return _projectContextMenu.Value;
            }
        }

        /// <summary>
        /// Gets the id of the project dynamic folder context menu.
        /// </summary>
        public static Guid ProjectDynamicFolderContextMenu
        {
            get
            {
                if (!_projectDynamicFolderContextMenu.HasValue)
                {
                    lock (_syncRoot)
                    {
                        if (!_projectDynamicFolderContextMenu.HasValue)
                        {
                            // The dynamic folder menu has its own id, separate from the plain
                            // project folder menu below, so the two folder kinds can show
                            // different actions.
                            _projectDynamicFolderContextMenu = new Guid("72DC7FA7-088A-4228-9564-CFCD4F49F623");
                        }
                    }
                }
                return _projectDynamicFolderContextMenu.Value;
            }
        }

        /// <summary>
        /// Gets the id of the project folder context menu.
        /// </summary>
        public static Guid ProjectFolderContextMenu
        {
            get
            {
                if (!_projectFolderContextMenu.HasValue)
                {
                    lock (_syncRoot)
                    {
                        if (!_projectFolderContextMenu.HasValue)
                        {
                            _projectFolderContextMenu = new Guid("6E1D5DEE-DFA8-4C8F-AFCA-E4A8AC526989");
                        }
                    }
                }
                return _projectFolderContextMenu.Value;
            }
        }

        /// <summary>
        /// Gets the id of the project item context menu.
        /// </summary>
        public static Guid ProjectItemContextMenu
        {
            get
            {
                if (!_projectItemContextMenu.HasValue)
                {
                    lock (_syncRoot)
                    {
                        if (!_projectItemContextMenu.HasValue)
                        {
                            _projectItemContextMenu = new Guid("46719377-807F-4ABB-B4BD-0168FE0405F3");
                        }
                    }
                }
                return _projectItemContextMenu.Value;
            }
        }
        #endregion
    } // LORVIVIO.Project.ViewModel.ProjectCommandIds {Class}
} // LORVIVIO.Project.ViewModel {Namespace}
