/*
 * Fills the metadata toolbar with every command exported under the toolbar-item contract, ordered
 * by the base class's toolbar sort.
 */
using System.Collections.Generic;
using Workbench.AddIn;
using Workbench.AddIn.Commands;

namespace MetadataEditor.UI
{
    /// <summary>
    /// Metadata toolbar.
    /// </summary>
    [ExportExtension("40660ABF-3961-480A-AEFA-7A31EE8E47A2", typeof(IToolbar))]
    class MetadataToolbar : ToolBarBase, IPartImportsSatisfiedNotification
    {
        #region MEF Imports
        /// <summary>
        /// Metadata toolbar items.
        /// </summary>
        [ImportManyExtension("D9D3C203-681B-495A-A505-CDE30612E008", typeof(IWorkbenchCommand))]
        private IEnumerable<IWorkbenchCommand> ImportedItems { get; set; }
        #endregion // MEF Imports

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public MetadataToolbar()
        {
        }

        /// <summary>
        /// Runs once MEF has set ImportedItems, so the sort sees the whole import set; the sorted
        /// result is copied into a new list that replaces Items.
        /// </summary>
        public void OnImportsSatisfied()
        {
            List<IWorkbenchCommand> addInItems = new List<IWorkbenchCommand>();
            addInItems.AddRange(this.SortToolBarItems<IWorkbenchCommand>(this.ImportedItems));
            this.Items = addInItems;
        }
    } // MetadataToolbar
} // UI namespace
