// Stand-in for the general framework (LORVIVIO.Editor.Controls.Dock.ViewModel): the root of a docking layout.
using System;
using System.Collections.Generic;
using System.Linq;

namespace LORVIVIO.Editor.Controls.Dock.ViewModel
{
    /// <summary>
    /// The root of a docking layout: its split group of panes, the active document and the last active document pane.
    /// </summary>
    public class ViewSite : NotifyPropertyChangedBase
    {
        #region Private Fields
        /// <summary>
        /// The private field used for the <see cref="RootGroup"/> property.
        /// </summary>
        private readonly SplitGroup _rootGroup = new SplitGroup();

        /// <summary>
        /// The private field used for the <see cref="ActiveDocument"/> property.
        /// </summary>
        private DocumentItem _activeDocument;

        /// <summary>
        /// The private field used for the <see cref="LastActiveDocumentPane"/> property.
        /// </summary>
        private DocumentPane _lastActiveDocumentPane;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the group holding the panes of the layout.
        /// </summary>
        public SplitGroup RootGroup
        {
            get { return _rootGroup; }
        }

        /// <summary>
        /// Gets the active document; null when there is none.
        /// </summary>
        public DocumentItem ActiveDocument
        {
            get { return _activeDocument; }
            private set { this.SetProperty(ref _activeDocument, value); }
        }

        /// <summary>
        /// Gets every document of the layout. The enumeration is live: copy it before closing documents.
        /// </summary>
        public IEnumerable<DocumentItem> AllDocuments
        {
            get { return _rootGroup.Children.OfType<DocumentPane>().SelectMany(p => p.Children).Cast<DocumentItem>(); }
        }

        /// <summary>
        /// Gets the document pane that last held the active document; null when none has.
        /// </summary>
        public DocumentPane LastActiveDocumentPane
        {
            get { return _lastActiveDocumentPane; }
            private set { this.SetProperty(ref _lastActiveDocumentPane, value); }
        }

        /// <summary>
        /// Gets the first document pane of the layout; null when there is none.
        /// </summary>
        public DocumentPane FirstDocumentPane
        {
            get { return _rootGroup.Children.OfType<DocumentPane>().FirstOrDefault(); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates the view site of an application's main window.
        /// </summary>
        public static ViewSite CreateMainViewSite()
        {
            return new ViewSite();
        }

        /// <summary>
        /// Called before the document leaves its pane: an active document hands activation to a neighbour.
        /// </summary>
        public void HandleDocumentClosing(DocumentItem document)
        {
            if (document != _activeDocument)
            {
                return;
            }

            List<DocumentItem> siblings = document.ParentPane == null ? new List<DocumentItem>() : document.ParentPane.Children.Cast<DocumentItem>().ToList();
            Int32 index = siblings.IndexOf(document);
            siblings.Remove(document);
            DocumentItem next = siblings.Count > 0 ? siblings[Math.Max(0, Math.Min(index, siblings.Count - 1))] : this.AllDocuments.FirstOrDefault(d => d != document);
            this.ActiveDocument = null;
            if (next != null)
            {
                next.IsSelected = true;
                next.ParentPane.OnItemSelected(next);
            }
        }

        /// <summary>
        /// Makes the specified document of the specified pane the active document.
        /// </summary>
        internal void OnDocumentActivated(DocumentPane pane, DocumentItem document)
        {
            this.ActiveDocument = document;
            this.LastActiveDocumentPane = pane;
        }
        #endregion
    } // ViewSite
} // LORVIVIO.Editor.Controls.Dock.ViewModel
