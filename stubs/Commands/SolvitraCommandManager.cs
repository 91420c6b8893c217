// Stand-in for the general framework (LORVIVIO.Editor): the global command registry.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace LORVIVIO.Editor
{
    /// <summary>
    /// The global command registry: command bindings, item captions, menu definitions and context menus.
    /// </summary>
    public static class SolvitraCommandManager
    {
        #region Private Fields
        /// <summary>
        /// The captions set through <see cref="UpdateItemText"/>, by command.
        /// </summary>
        private static readonly Dictionary<RoutedCommand, String> _itemTexts = new Dictionary<RoutedCommand, String>();

        /// <summary>
        /// The registered menu definitions, by command.
        /// </summary>
        private static readonly Dictionary<RoutedCommand, CommandDefinition> _definitions = new Dictionary<RoutedCommand, CommandDefinition>();

        /// <summary>
        /// The commands of each registered context menu, by menu id; a null entry is a separator.
        /// </summary>
        private static readonly Dictionary<Guid, List<RoutedCommand>> _contextMenus = new Dictionary<Guid, List<RoutedCommand>>();
        #endregion

        #region Events
        /// <summary>
        /// Occurs when the caption of a command's items changes; the sender is the command.
        /// </summary>
        public static event EventHandler ItemTextChanged;
        #endregion

        #region Methods
        /// <summary>
        /// Adds a command binding running the delegates; a cancelled prompt (OperationCanceledException) ends it quietly.
        /// </summary>
        public static void AddBinding(UIElement element, ICommand command, Action<ExecuteCommandData> execute, Func<CanExecuteCommandData, Boolean> canExecute)
        {
            CommandBinding binding = new CommandBinding(command);
            binding.CanExecute += (s, e) =>
            {
                e.CanExecute = canExecute(new CanExecuteCommandData(e.Parameter));
                e.Handled = true;
            };
            binding.Executed += (s, e) =>
            {
                e.Handled = true;
                try
                {
                    execute(new ExecuteCommandData(e.Parameter));
                }
                catch (OperationCanceledException)
                {
                }
            };
            element.CommandBindings.Add(binding);
        }

        /// <summary>
        /// Sets the caption of every menu or toolbar item showing the specified command.
        /// </summary>
        public static void UpdateItemText(RoutedCommand command, String text)
        {
            String current;
            if (_itemTexts.TryGetValue(command, out current) && String.Equals(current, text))
            {
                return;
            }

            _itemTexts[command] = text;
            EventHandler handler = ItemTextChanged;
            if (handler != null)
            {
                handler(command, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets the caption of the items showing the specified command: the last text set, or else the command's own text.
        /// </summary>
        public static String GetItemText(RoutedCommand command)
        {
            String text;
            if (_itemTexts.TryGetValue(command, out text))
            {
                return text;
            }

            RoutedUICommand uiCommand = command as RoutedUICommand;
            return uiCommand != null ? uiCommand.Text : command.Name;
        }

        /// <summary>
        /// Registers the menu definition that shows its command; a command keeps the first definition registered for it.
        /// </summary>
        public static void AddCommandDefinition(CommandDefinition definition)
        {
            if (!_definitions.ContainsKey(definition.Command))
            {
                _definitions.Add(definition.Command, definition);
            }
        }

        /// <summary>
        /// Gets the menu definition registered for the specified command; null for a plain item.
        /// </summary>
        public static CommandDefinition GetCommandDefinition(RoutedCommand command)
        {
            CommandDefinition definition;
            _definitions.TryGetValue(command, out definition);
            return definition;
        }

        /// <summary>
        /// Registers the commands of the context menu with the specified id (null: a separator).
        /// </summary>
        public static void AddContextMenu(Guid id, IEnumerable<RoutedCommand> commands)
        {
            _contextMenus[id] = new List<RoutedCommand>(commands);
        }

        /// <summary>
        /// Gets the commands of the context menu with the specified id; empty when none is registered.
        /// </summary>
        public static IReadOnlyList<RoutedCommand> GetContextMenuCommands(Guid id)
        {
            List<RoutedCommand> commands;
            return _contextMenus.TryGetValue(id, out commands) ? commands : new List<RoutedCommand>();
        }
        #endregion
    } // SolvitraCommandManager
} // LORVIVIO.Editor
