using LORVIVIO.Project.ViewModel;

namespace LORVIVIO.Project.Commands
{
    /// <summary>
    /// Provides information about a project collection that has been opened.
    /// </summary>
    public class CollectionOpenedEventArgs : CollectionEventArgs
    {
        #region Fields
        /// <summary>
        /// A value indicating whether the collection was already open from the same path.
        /// </summary>
        private bool _alreadyOpen;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="CollectionOpenedEventArgs"/> class.
        /// </summary>
        /// <param name="collection">
        /// The collection node that has been opened.
        /// </param>
        /// <param name="fullPath">
        /// The file system path the collection was opened from.
        /// </param>
        /// <param name="alreadyOpen">
        /// A value indicating whether the collection was already open from the same path.
        /// </param>
        public CollectionOpenedEventArgs(ProjectCollectionNode collection, string fullPath, bool alreadyOpen)
            : base(collection, fullPath)
        {
            _alreadyOpen = alreadyOpen;
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Gets a value indicating whether the collection was already open from the same path,
        /// so nothing was loaded.
        /// </summary>
        public bool AlreadyOpen
        {
            get { return _alreadyOpen; }
        }
        #endregion Properties
    } // LORVIVIO.Project.Commands.CollectionOpenedEventArgs {Class}
} // LORVIVIO.Project.Commands {Namespace}
