using LORVIVIO.Project.ViewModel;

namespace LORVIVIO.Project.Commands
{
    /// <summary>
    /// Provides information about a project collection that has been opened.
    /// </summary>
    public class CollectionOpenedEventArgs : CollectionEventArgs
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="CollectionOpenedEventArgs"/> class.
        /// </summary>
        public CollectionOpenedEventArgs(ProjectCollectionNode collection, string fullPath, bool alreadyOpen)
            : base(collection, fullPath)
        {
        }
        #endregion Constructors
    } // LORVIVIO.Project.Commands.CollectionOpenedEventArgs {Class}
} // LORVIVIO.Project.Commands {Namespace}
