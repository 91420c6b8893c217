// Stand-in for the general framework (LORVIVIO.Editor.Controls): builds menu items for the commands the SolvitraCommandManager holds.
using System;
using System.Collections;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using LORVIVIO.Editor.Controls.Converters;

namespace LORVIVIO.Editor.Controls
{
    /// <summary>
    /// Builds menu items for commands; a command with a dynamic or multi definition becomes a submenu.
    /// </summary>
    public static class CommandMenuBuilder
    {
        #region Methods
        /// <summary>
        /// Creates the context menu registered under the specified id.
        /// </summary>
        public static ContextMenu CreateContextMenu(Guid id, IInputElement target)
        {
            if (SolvitraCommandManager.GetContextMenuCommands(id).Count == 0)
            {
                return null;
            }

            ContextMenu menu = new ContextMenu();
            foreach (RoutedCommand command in SolvitraCommandManager.GetContextMenuCommands(id))
            {
                if (command == null)
                {
                    menu.Items.Add(new Separator());
                }
                else
                {
                    menu.Items.Add(CreateMenuItem(command, target));
                }
            }

            return menu;
        }

        /// <summary>
        /// Creates the menu item showing the specified command.
        /// </summary>
        public static MenuItem CreateMenuItem(RoutedCommand command, IInputElement target)
        {
            MenuItem item = new MenuItem();
            CommandDefinition definition = SolvitraCommandManager.GetCommandDefinition(command);
            IEnumerable entries = null;
            if (definition is DynamicMenuCommand)
            {
                entries = ((DynamicMenuCommand)definition).Items;
            }
            else if (definition is MultiCommand)
            {
                entries = ((MultiCommand)definition).Items;
            }

            if (entries == null)
            {
                item.Command = command;
                item.CommandTarget = target;
                SolvitraRoutedCommand solvitraCommand = command as SolvitraRoutedCommand;
                if (solvitraCommand != null && solvitraCommand.Icon != null)
                {
                    item.Icon = new Image { Source = solvitraCommand.Icon, Width = 16, Height = 16 };
                }

                FollowItemText(item, command);
                return item;
            }

            item.Header = definition.Name;
            SetEntries(item, entries, definition.Command, "Text", "CommandParameter", target);
            return item;
        }

        /// <summary>
        /// Creates a submenu of the named recent-file list; an entry runs the command with its strings.
        /// </summary>
        public static MenuItem CreateMruMenuItem(String header, String listName, ICommand command)
        {
            MenuItem item = new MenuItem { Header = header };
            RsApplication application = Application.Current as RsApplication;
            if (application == null)
            {
                return item;
            }

            SetEntries(item, application.GetMruList(listName), command, "[0]", String.Empty, null);
            return item;
        }

        /// <summary>
        /// Makes the item a submenu with one entry per element, disabled while it has none.
        /// </summary>
        private static void SetEntries(MenuItem item, IEnumerable entries, ICommand command, String headerPath, String parameterPath, IInputElement target)
        {
            FrameworkElementFactory text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding());
            Style entryStyle = new Style(typeof(MenuItem));
            entryStyle.Setters.Add(new Setter(HeaderedItemsControl.HeaderProperty, new Binding(headerPath)));
            entryStyle.Setters.Add(new Setter(HeaderedItemsControl.HeaderTemplateProperty, new DataTemplate { VisualTree = text }));
            entryStyle.Setters.Add(new Setter(MenuItem.CommandParameterProperty, new Binding(parameterPath)));
            entryStyle.Setters.Add(new Setter(MenuItem.CommandProperty, command));
            if (target != null)
            {
                entryStyle.Setters.Add(new Setter(MenuItem.CommandTargetProperty, new Binding { Source = target }));
            }

            item.ItemContainerStyle = entryStyle;
            item.ItemsSource = entries;
            item.SetBinding(UIElement.IsEnabledProperty, new Binding("Count") { Source = entries, Converter = new CountToEnabledConverter() });
        }

        /// <summary>
        /// Keeps the caption of the item in step with the command's item text while loaded.
        /// </summary>
        private static void FollowItemText(MenuItem item, RoutedCommand command)
        {
            EventHandler handler = (s, e) =>
            {
                if (s == command)
                {
                    item.Header = SolvitraCommandManager.GetItemText(command);
                }
            };

            item.Header = SolvitraCommandManager.GetItemText(command);
            item.Loaded += (s, e) =>
            {
                item.Header = SolvitraCommandManager.GetItemText(command);
                SolvitraCommandManager.ItemTextChanged -= handler;
                SolvitraCommandManager.ItemTextChanged += handler;
            };
            item.Unloaded += (s, e) => SolvitraCommandManager.ItemTextChanged -= handler;
        }
        #endregion

        #region Classes
        /// <summary>
        /// Enables a submenu only while it has entries.
        /// </summary>
        private sealed class CountToEnabledConverter : ValueConverter<int, Boolean>
        {
            /// <summary>
            /// Converts a count into whether it is above zero.
            /// </summary>
            protected override Boolean Convert(int value, Object param, CultureInfo culture)
            {
                return value > 0;
            }
        } // CountToEnabledConverter
        #endregion
    } // CommandMenuBuilder
} // LORVIVIO.Editor.Controls
