namespace LORVIVIO.Metadata.Commands
{
    using LORVIVIO.Metadata.Model.Definitions;
    using LORVIVIO.Metadata.Model.Tunables;
    
    /// <summary>
    /// Represents a class that holds all of the information a command might need to use during its
    /// execute and can execute routines.
    /// </summary>
    public class MetadataCommandArrayArgs
    {
        #region Fields
        /// <summary>
        /// Private field for the <see cref="DynamicParent"/> property.
        /// </summary>
        private IDynamicTunableParent _dynamicParent;

        /// <summary>
        /// Private field for the <see cref="Index"/> property.
        /// </summary>
        private int _index;

        /// <summary>
        /// Private field for the <see cref="Structure"/> property.
        /// </summary>
        private IStructure _structure;
        #endregion

        /// <summary>
        /// Initialises a new instance of the <see cref="MetadataCommandArrayArgs"/> class.
        /// </summary>
        /// <param name="dynamicParent">
        /// The dynamic parent the selected tunable is in (if any).
        /// </param>
        /// <param name="index">
        /// The index the selected tunable is sitting at within the <paramref name="dynamicParent"/>.
        /// </param>
        /// <param name="structure">
        /// The structure definition of the underlying structure.
        /// </param>
        public MetadataCommandArrayArgs(IDynamicTunableParent dynamicParent, int index, IStructure structure)
        {
            // No argument is validated, so a null parent or structure and any index, including a
            // negative one, are stored as given.
            this._dynamicParent = dynamicParent;
            this._index = index;
            this._structure = structure;
        }

        /// <summary>
        /// Gets the dynamic parent which holds the selected tunables (if it has one - multi selections can only have 1 parent).
        /// </summary>
        public IDynamicTunableParent DynamicParent
        {
            get { return this._dynamicParent; }
        }

        /// <summary>
        /// Gets the index the selected tunable is sitting at in its <see cref="DynamicParent"/> parent (if it has one).
        /// </summary>
        public int Index
        {
            // The index is captured at construction and does not follow later moves within the
            // parent.
            get { return this._index; }
        }

        /// <summary>
        /// Gets the underlying structure definition.
        /// </summary>
        public IStructure Structure
        {
            get { return this._structure; }
        }
    }
}
