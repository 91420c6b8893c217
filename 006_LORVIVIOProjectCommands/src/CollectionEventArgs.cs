using System;
using LORVIVIO.Project.ViewModel;

namespace LORVIVIO.Project.Commands
{
    /// <summary>
    /// Provides information about a project collection that is being opened or closed.
    /// </summary>
    public abstract class CollectionEventArgs : EventArgs
    {
        #region Fields
        /// <summary>
        /// The collection node the event is about.
        /// </summary>
        private ProjectCollectionNode _collection;

        /// <summary>
        /// The file system path of the collection.
        /// </summary>
        private string _fullPath;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="CollectionEventArgs"/> class.
        /// </summary>
        protected CollectionEventArgs(ProjectCollectionNode collection, string fullPath)
        {
            _collection = collection;
            _fullPath = fullPath;
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Gets the collection node the event is about.
        /// </summary>
        public ProjectCollectionNode Collection
        {
            get { return _collection; }
        }

        /// <summary>
        /// Gets the file system path of the collection.
        /// </summary>
        public string FullPath
        {
            get { return _fullPath; }
        }
        #endregion Properties
    } // LORVIVIO.Project.Commands.CollectionEventArgs {Class}
} // LORVIVIO.Project.Commands {Namespace}
