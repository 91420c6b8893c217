// Stand-in for the general framework (LORVIVIO.Editor.Controls.Perforce): the version control commands.
using System;

namespace LORVIVIO.Editor.Controls.Perforce
{
    /// <summary>
    /// The routed commands of the version control operations.
    /// </summary>
    public static class PerforceCommands
    {
        #region Properties
        /// <summary>
        /// Gets the command that refreshes the version control state of the selection.
        /// </summary>
        public static SolvitraRoutedCommand Refresh { get; } = Create("Refresh Status", "Refreshes the version control state of the selected files.");

        /// <summary>
        /// Gets the command that checks the selection out for editing.
        /// </summary>
        public static SolvitraRoutedCommand Edit { get; } = Create("Check Out", "Checks the selected files out for editing.");

        /// <summary>
        /// Gets the command that reverts the selection.
        /// </summary>
        public static SolvitraRoutedCommand Revert { get; } = Create("Revert", "Reverts the selected files.");

        /// <summary>
        /// Gets the command that reverts the unchanged files of the selection.
        /// </summary>
        public static SolvitraRoutedCommand RevertIfUnchanged { get; } = Create("Revert If Unchanged", "Reverts the selected files that have not changed.");

        /// <summary>
        /// Gets the command that gets the latest revision of the selection.
        /// </summary>
        public static SolvitraRoutedCommand GetLatestRevision { get; } = Create("Get Latest Revision", "Gets the latest revision of the selected files.");

        /// <summary>
        /// Gets the command that marks the selection for add.
        /// </summary>
        public static SolvitraRoutedCommand Add { get; } = Create("Mark For Add", "Marks the selected files for add.");
        #endregion

        #region Methods
        /// <summary>
        /// Creates a version control command.
        /// </summary>
        private static SolvitraRoutedCommand Create(String name, String description)
        {
            return new SolvitraRoutedCommand(name, typeof(PerforceCommands), null, "Source Control", description, null);
        }
        #endregion
    } // PerforceCommands
} // LORVIVIO.Editor.Controls.Perforce
