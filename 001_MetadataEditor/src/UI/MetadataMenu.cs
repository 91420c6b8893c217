using System;
using System.Collections.Generic;
using System.Windows;
using Workbench.AddIn;
using Workbench.AddIn.Commands;
using Workbench.AddIn.Services;

namespace MetadataEditor.UI
{
    /// <summary>
    /// Metadata edit options.
    /// </summary>
    [ExportExtension("49D0F07C-B34A-4C1E-A269-64430C242BE7", typeof(IWorkbenchCommand))]
    class MetadataMenu : WorkbenchMenuItemBase, IPartImportsSatisfiedNotification
    {
        #region MEF Imports
        /// <summary>
        /// Extension service; used to sort the menu items.
        /// </summary>
        [ImportExtension("ADA62BA0-3265-4CD9-8E49-BCC9753F67B2")]
        private IExtensionService ExtensionService { get; set; }

        /// <summary>
        /// Metadata menu items.
        /// </summary>
        [ImportManyExtension("701CE379-9BC9-4392-A73F-CE4041452AE6", typeof(IWorkbenchCommand))]
        private IEnumerable<IWorkbenchCommand> items { get; set; }
        #endregion

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public MetadataMenu()
        {
            this.Header = "_Metadata";
            // This ID is the same GUID that MetadataOptionsMenuItem and
            // MetadataClearPreviewFolderMenuItem export under, so those items are imported as
            // children of this menu.
            this.ID = new Guid("701CE379-9BC9-4392-A73F-CE4041452AE6");
            this.RelativeID = new Guid("41B56958-FAB7-43DC-A778-C69C86441044");
            this.Direction = Direction.Horizontal;
        }

        /// <summary>
        /// After all the imports are attached then we sort the items by their priority so they appear in the
        /// correct order when used.
        /// </summary>
        public void OnImportsSatisfied()
        {
            // Sorting runs only once MEF has set every import, since ExtensionService and the item
            // list are both null inside the constructor.
            this.Items = ExtensionService.Sort<IWorkbenchCommand>(this.items);
        }

        /// <summary>
        /// The top-level menu is always enabled; it only hosts its sorted child items.
        /// </summary>
        public override bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Nothing happens when the header itself is clicked; the work is done by the child
        /// commands.
        /// </summary>
        public override void Execute(object parameter)
        {
        }
    }
} // UI namespace
