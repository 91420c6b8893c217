using LORVIVIO.Project.Model;

namespace LORVIVIO.Project.ViewModel
{
    /// <summary>
    /// Base of the nodes for a file on disk (files and projects); items dropped on one are filed beside it.
    /// </summary>
    public abstract class DocumentNode : HierarchyNode
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="DocumentNode"/> class.
        /// </summary>
        protected DocumentNode(IHierarchyNode parent, ProjectItem model)
            : base(parent, model)
        {
        }
        #endregion // Constructors
    } // DocumentNode
} // LORVIVIO.Project.ViewModel
