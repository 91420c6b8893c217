using System;
using System.Collections.Generic;
using System.Linq;
using LORVIVIO.Editor.Controls.Dock.ViewModel;
using LORVIVIO.Project.ViewModel;

namespace LORVIVIO.Project.Commands
{
    /// <summary>
    /// Holds the information a project command uses in its execute and can execute routines.
    /// </summary>
    public class ProjectCommandArgs
    {
        #region Fields
        /// <summary>
        /// Once set by Lock, never cleared; every property setter checks it and throws.
        /// </summary>
        private bool _locked;

        /// <summary>
        /// Private field for the <see cref="CollectionNode"/> property.
        /// </summary>
        private ProjectCollectionNode _collectionNode;

        /// <summary>
        /// Private field for the <see cref="SelectedNodes"/> property.
        /// </summary>
        private IEnumerable<IHierarchyNode> _selectedNodes;

        /// <summary>
        /// Private field for the <see cref="SelectionCount"/> property.
        /// </summary>
        private int _selectionCount;

        /// <summary>
        /// Private field for the <see cref="ViewSite"/> property.
        /// </summary>
        private ViewSite _viewSite;

        /// <summary>
        /// Private field for the <see cref="OpenedDocuments"/> property.
        /// </summary>
        private IEnumerable<DocumentItem> _openedDocuments;

        /// <summary>
        /// Private field for the <see cref="NodeSelectionDelegate"/> property.
        /// </summary>
        private SelectNodeDelegate _nodeSelectionDelegate;

        /// <summary>
        /// Private field for the <see cref="NodeRenameDelegate"/> property.
        /// </summary>
        private RenameNodeDelegate _nodeRenameDelegate;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the project collection node the command acts on.
        /// </summary>
        public ProjectCollectionNode CollectionNode
        {
            get
            {
                return this._collectionNode;
            }

            set
            {
                this.CheckUnlocked();
                this._collectionNode = value;
            }
        }

        /// <summary>
        /// Gets or sets the currently selected hierarchy nodes.
        /// </summary>
        public IEnumerable<IHierarchyNode> SelectedNodes
        {
            get
            {
                return this._selectedNodes ?? Enumerable.Empty<IHierarchyNode>();
            }

            set
            {
                this.CheckUnlocked();
                this._selectedNodes = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of selected hierarchy nodes.
        /// </summary>
        public int SelectionCount
        {
            get
            {
                return this._selectionCount;
            }

            set
            {
                this.CheckUnlocked();
                this._selectionCount = value;
            }
        }

        /// <summary>
        /// Gets or sets the view site hosting the documents.
        /// </summary>
        public ViewSite ViewSite
        {
            get
            {
                return this._viewSite;
            }

            set
            {
                this.CheckUnlocked();
                this._viewSite = value;
            }
        }

        /// <summary>
        /// Gets or sets the currently opened documents. If this is <c>null</c> it is interpreted to be the empty set.
        /// </summary>
        public IEnumerable<DocumentItem> OpenedDocuments
        {
            get
            {
                return this._openedDocuments ?? Enumerable.Empty<DocumentItem>();
            }

            set
            {
                this.CheckUnlocked();
                this._openedDocuments = value;
            }
        }

        /// <summary>
        /// Gets or sets the delegate used for the selection of hierarchy nodes in a view.
        /// </summary>
        public SelectNodeDelegate NodeSelectionDelegate
        {
            get
            {
                return this._nodeSelectionDelegate;
            }

            set
            {
                this.CheckUnlocked();
                this._nodeSelectionDelegate = value;
            }
        }

        /// <summary>
        /// Gets or sets the delegate used to start renaming a hierarchy node in a view.
        /// </summary>
        public RenameNodeDelegate NodeRenameDelegate
        {
            get
            {
                return this._nodeRenameDelegate;
            }

            set
            {
                this.CheckUnlocked();
                this._nodeRenameDelegate = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Prevents editing the properties of this arguments object i.e. makes it read-only.
        /// </summary>
        public void Lock()
        {
            this._locked = true;
        }

        /// <summary>
        /// Throws when the arguments have been locked.
        /// </summary>
        private void CheckUnlocked()
        {
            if (this._locked)
            {
                throw new NotSupportedException("Arguments are locked and cannot be edited.");
            }
        }
        #endregion
    } // LORVIVIO.Project.Commands.ProjectCommandArgs {Class}
} // LORVIVIO.Project.Commands {Namespace}
