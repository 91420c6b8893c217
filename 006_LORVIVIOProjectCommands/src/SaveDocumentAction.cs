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
    public sealed class SaveDocumentAction : ButtonAction<ProjectCommandArgs>
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="SaveDocumentAction"/> class.
        /// </summary>
        /// <param name="resolver">
        /// The delegate that can be used to resolve the real type from the generic
        /// command data object.
        /// </param>
        public SaveDocumentAction(ProjectCommandResolver resolver)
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
            // This generic text is used whenever there is no active document, so the menu never
            // keeps the name of a document that is no longer active.
            string displayText = "Save Selected Items";
            if (args == null || args.ViewSite == null || args.ViewSite.ActiveDocument == null)
            {
                // CanExecute updates the shared Save menu item as a side effect. SaveItemAction
                // writes to the same item, so whichever runs last decides the text.
                SolvitraCommandManager.UpdateItemText(SharedCommands.SolvitraCommands.Save, displayText);
                return false;
            }

            string friendlyPath = args.ViewSite.ActiveDocument.FriendlySavePath;
            // For example, a friendly save path of "Map.xml" gives the menu text "Save Map.xml".
            displayText = "Save " + friendlyPath;
            SolvitraCommandManager.UpdateItemText(SharedCommands.SolvitraCommands.Save, displayText);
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

            // Passing false saves the active document to its current location without prompting
            // for a new one.
            documentMan.SaveActiveDocument(false);
        }
    } // LORVIVIO.Project.Commands.SaveDocumentAction {Class}
} // LORVIVIO.Project.Commands {Namespace}
