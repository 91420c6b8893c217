// Stand-in for the general framework (LORVIVIO.Editor.SharedCommands): the shared file, editing and tree commands.
using System;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace LORVIVIO.Editor.SharedCommands
{
    /// <summary>
    /// The routed commands shared by every editor: file, editing and tree commands.
    /// </summary>
    public static class SolvitraCommands
    {
        #region Properties
        /// <summary>
        /// Gets the command that saves the active item.
        /// </summary>
        public static SolvitraRoutedCommand Save { get; } = Create("Save", Key.S, ModifierKeys.Control, "Saves the active item.", null);

        /// <summary>
        /// Gets the command that saves the active item under a new path.
        /// </summary>
        public static SolvitraRoutedCommand SaveAs { get; } = Create("Save As...", Key.None, ModifierKeys.None, "Saves the active item under a new name.", null);

        /// <summary>
        /// Gets the command that saves every modified item.
        /// </summary>
        public static SolvitraRoutedCommand SaveAll { get; } = Create("Save All", Key.S, ModifierKeys.Control | ModifierKeys.Shift, "Saves every modified item.", null);

        /// <summary>
        /// Gets the command that deletes the selection.
        /// </summary>
        public static SolvitraRoutedCommand Delete { get; } = Create("Delete", Key.Delete, ModifierKeys.None, "Deletes the selected items.", null);

        /// <summary>
        /// Gets the command that copies the selection to the clipboard.
        /// </summary>
        public static SolvitraRoutedCommand Copy { get; } = Create("Copy", Key.C, ModifierKeys.Control, "Copies the selected items to the clipboard.", CommonIcons.Copy);

        /// <summary>
        /// Gets the command that pastes the clipboard onto the selection.
        /// </summary>
        public static SolvitraRoutedCommand Paste { get; } = Create("Paste", Key.V, ModifierKeys.Control, "Pastes the clipboard onto the selected items.", null);

        /// <summary>
        /// Gets the command that expands the selected tree items and all their descendants.
        /// </summary>
        public static SolvitraRoutedCommand ExpandAll { get; } = Create("Expand All", Key.None, ModifierKeys.None, "Expands the selected items and all their descendants.", null);

        /// <summary>
        /// Gets the command that collapses the selected tree items and all their descendants.
        /// </summary>
        public static SolvitraRoutedCommand CollapseAll { get; } = Create("Collapse All", Key.None, ModifierKeys.None, "Collapses the selected items and all their descendants.", null);

        /// <summary>
        /// Gets the command that expands the selected tree items.
        /// </summary>
        public static SolvitraRoutedCommand Expand { get; } = Create("Expand", Key.None, ModifierKeys.None, "Expands the selected items.", null);

        /// <summary>
        /// Gets the command that collapses the selected tree items.
        /// </summary>
        public static SolvitraRoutedCommand Collapse { get; } = Create("Collapse", Key.None, ModifierKeys.None, "Collapses the selected items.", null);
        #endregion

        #region Methods
        /// <summary>
        /// Creates a shared command; <see cref="Key.None"/> gives it no gesture.
        /// </summary>
        private static SolvitraRoutedCommand Create(String name, Key key, ModifierKeys modifiers, String description, BitmapSource icon)
        {
            InputGestureCollection gestures = new InputGestureCollection();
            if (key != Key.None)
            {
                gestures.Add(new KeyGesture(key, modifiers));
            }

            return new SolvitraRoutedCommand(name, typeof(SolvitraCommands), gestures, null, description, icon);
        }
        #endregion
    } // SolvitraCommands
} // LORVIVIO.Editor.SharedCommands
