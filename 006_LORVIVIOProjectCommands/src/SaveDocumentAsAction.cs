using LORVIVIO.Base.Extensions;
using LORVIVIO.Editor;
using SharedCommands = LORVIVIO.Editor.SharedCommands;
using LORVIVIO.Editor.Controls.Dock.ViewModel;
using LORVIVIO.Project.ViewModel;


namespace LORVIVIO.Project.Commands
{
    /// <summary>
    /// Provides a save action that allows the user to save the current
    /// document.
    /// </summary>
    public sealed class SaveDocumentAsAction : ButtonAction<ProjectCommandArgs>
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="SaveDocumentAsAction"/> class.
        /// </summary>
        /// <param name="resolver">
        /// The delegate that can be used to resolve the real type from the generic
        /// command data object.
        /// </param>
        public SaveDocumentAsAction(ProjectCommandResolver resolver)
            : base((data) => resolver(data))
        {
        }

        /// <summary>
        /// Gets a value indicating whether the action can be executed for the specified parameter.
        /// </summary>
        /// <param name="args">
        /// The parameter that the execution should be based off.
        /// </param>
        /// <returns>
        /// <c>true</c> if the action can be executed with the current state; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanExecute(ProjectCommandArgs args)
        {
            // This generic text is used whenever there is no active document, so the Save As menu
            // item never shows the name of a document that is no longer active.
            string displayText = "Save Selected Items As...";
            if (args == null || args.ViewSite == null || args.ViewSite.ActiveDocument == null)
            {
                // CanExecute updates the shared SaveAs menu item as a side effect.
                // SaveItemAsAction writes to the same item, so whichever runs last decides the
                // text.
                SolvitraCommandManager.UpdateItemText(SharedCommands.SolvitraCommands.SaveAs, displayText);
                return false;
            }

            DocumentItem item = args.ViewSite.ActiveDocument;
            string friendlyPath = item.FriendlySavePath;
            // For example, a friendly save path of "Map.xml" gives the menu text "Save Map.xml
            // As...".
            displayText = "Save " + friendlyPath + " As...";
            SolvitraCommandManager.UpdateItemText(SharedCommands.SolvitraCommands.SaveAs, displayText);
            return true;
        }

        /// <summary>
        /// Executes the action for the specified parameter.
        /// </summary>
        /// <param name="args">
        /// The parameter that the execution should be based off.
        /// </param>
        public override void Execute(ProjectCommandArgs args)
        {
            IDocumentManagerService documentMan = GetService<IDocumentManagerService>();
            if (documentMan == null)
            {
                return;
            }

            // Passing true makes the user choose a new location, even if the document already has
            // one.
            documentMan.SaveActiveDocument(true);
        }
    } // LORVIVIO.Project.Commands.SaveDocumentAsAction {Class}
} // LORVIVIO.Project.Commands {Namespace}
