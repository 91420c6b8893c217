using LORVIVIO.Project.ViewModel;

namespace LORVIVIO.Project.Commands
{
    /// <summary>
    /// Provides information about a project collection that is being closed.
    /// </summary>
    public class CollectionClosedEventArgs : CollectionEventArgs
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="CollectionClosedEventArgs"/> class.
        /// </summary>
        public CollectionClosedEventArgs(ProjectCollectionNode collection, string fullPath)
            : base(collection, fullPath)
        {
        }
        #endregion Constructors
    } // LORVIVIO.Project.Commands.CollectionClosedEventArgs {Class}
} // LORVIVIO.Project.Commands {Namespace}
