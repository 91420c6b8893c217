using System;
using MetadataEditor.Commands;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Controls;
using LORVIVIO.Editor.SharedCommands;
using LORVIVIO.Project.Commands;

namespace MetadataEditor.Commands
{
    /// <summary>
    /// A save action that forces the save command to be displayed as disabled
    /// </summary>
    public class FallbackSaveAction : ButtonAction<ProjectCommandArgs>
    {
        #region Constructor(s)
        /// <summary>
        /// Initializes a new instance of the <see cref="FallbackSaveAction"/> class.
        /// </summary>
        public FallbackSaveAction(ProjectCommandResolver resolver)
            : base(new ParameterResolverDelegate<ProjectCommandArgs>(resolver.Invoke))
        {
        }
        #endregion // Constructor(s)

        #region Overrides
        /// <summary>
        /// Returns false unconditionally, so save stays disabled; before that it relabels Save and
        /// Save As so the disabled entries still read as acting on the selected items.
        /// </summary>
        public override bool CanExecute(ProjectCommandArgs args)
        {
            SolvitraCommandManager.UpdateItemText(SolvitraCommands.Save, "Save Selected Items");
            SolvitraCommandManager.UpdateItemText(SolvitraCommands.SaveAs, "Save Selected Items As...");
            return false;
        }

        public override void Execute(ProjectCommandArgs args)
        {
        }
        #endregion // Overrides
    } // FallbackSaveAction
} // MetadataEditor.Commands
