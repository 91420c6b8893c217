using LORVIVIO.Editor;
using SharedCommands = LORVIVIO.Editor.SharedCommands;
using LORVIVIO.Project.ViewModel;
using System.Collections.Generic;
using System.Linq;

namespace LORVIVIO.Project.Commands
{
    /// <summary>
    /// Defines a action that allows the selected items in the project explorer panel
    /// to be saved.
    /// </summary>
    public sealed class SaveItemAsAction : ButtonAction<ProjectCommandArgs>
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="SaveItemAsAction"/> class.
        /// </summary>
        /// <param name="resolver">
        /// The delegate that can be used to resolve the real type from the generic
        /// command data object.
        /// </param>
        public SaveItemAsAction(ProjectCommandResolver resolver)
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
            // A null selection disables the command and resets the Save As menu text to the
            // generic wording.
            string displayText = "Save Selected Items As...";
            if (args == null || args.SelectedNodes == null)
            {
                SolvitraCommandManager.UpdateItemText(SharedCommands.SolvitraCommands.SaveAs, displayText);
                return false;
            }

            List<ISaveable> saveableNodes = new List<ISaveable>();
            // A node counts only if it implements ISaveable and also reports CanBeSaved. All other
            // selected nodes are ignored when deciding the menu state.
            foreach (IHierarchyNode node in args.SelectedNodes)
            {
                ISaveable saveable = node as ISaveable;
                if (saveable != null && node.CanBeSaved)
                {
                    saveableNodes.Add(saveable);
                }
            }

            // If nothing in the selection can be saved, Save As is disabled and shows the generic
            // text.
            if (saveableNodes.Count == 0)
            {
                SolvitraCommandManager.UpdateItemText(SharedCommands.SolvitraCommands.SaveAs, displayText);
                return false;
            }

            // With several saveable nodes Save As is enabled, but it keeps the generic text
            // because no single path can be shown.
            if (saveableNodes.Count > 1)
            {
                SolvitraCommandManager.UpdateItemText(SharedCommands.SolvitraCommands.SaveAs, displayText);
                return true;
            }

            ISaveable item = saveableNodes.First();
            string friendlyPath = item.FriendlySavePath;
            // For example, a single node with friendly path "Map.xml" gives the menu text "Save
            // Map.xml As...".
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

            // The full selection is passed on, including nodes that failed the filter above.
            // Passing true makes the user choose new locations.
            documentMan.SaveItems(args.SelectedNodes, true);
        }
    } // LORVIVIO.Project.Commands.SaveItemAsAction {Class}
} // LORVIVIO.Project.Commands {Namespace}
