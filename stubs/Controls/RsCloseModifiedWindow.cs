// Stand-in for the general framework (LORVIVIO.Editor): the "save changes?" dialog over CloseModifiedItemViewModel.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using LORVIVIO.Editor.Controls;

namespace LORVIVIO.Editor
{
    /// <summary>
    /// Lists the modified items about to close, each with a save check box; Cancel keeps everything open.
    /// </summary>
    public class RsCloseModifiedWindow : RsWindow
    {
        #region Fields
        /// <summary>
        /// The list showing the items.
        /// </summary>
        private readonly ItemsControl _list;

        /// <summary>
        /// The items shown.
        /// </summary>
        private List<CloseModifiedItemViewModel> _items = new List<CloseModifiedItemViewModel>();
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="RsCloseModifiedWindow"/> class.
        /// </summary>
        public RsCloseModifiedWindow()
        {
            this.Title = "Save Changes";
            this.SizeToContent = SizeToContent.WidthAndHeight;
            this.ResizeMode = ResizeMode.NoResize;
            this.ShowInTaskbar = false;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            this.Owner = RsMessageBox.ActiveWindow;

            FrameworkElementFactory checkBox = new FrameworkElementFactory(typeof(CheckBox));
            FrameworkElementFactory path = new FrameworkElementFactory(typeof(TextBlock));
            path.SetBinding(TextBlock.TextProperty, new Binding("FriendlyPath"));
            checkBox.AppendChild(path);
            checkBox.SetBinding(CheckBox.IsCheckedProperty, new Binding("MarkedForSave") { Mode = BindingMode.TwoWay });
            checkBox.SetValue(FrameworkElement.MarginProperty, new Thickness(0, 2, 0, 2));
            _list = new ItemsControl { ItemTemplate = new DataTemplate { VisualTree = checkBox } };

            TextBlock message = new TextBlock
            {
                Text = "Save changes to the ticked items? Unticked items are closed without saving.",
                Margin = new Thickness(0, 0, 0, 8),
            };
            DockPanel.SetDock(message, Dock.Top);
            DockPanel content = new DockPanel { Margin = new Thickness(12, 12, 12, 0), MinWidth = 300 };
            content.Children.Add(message);
            content.Children.Add(new ScrollViewer { Content = _list, MaxHeight = 400, VerticalScrollBarVisibility = ScrollBarVisibility.Auto });
            this.Content = content;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Sets the items listed.
        /// </summary>
        public IEnumerable<CloseModifiedItemViewModel> CloseModifiedItems
        {
            set
            {
                _items = new List<CloseModifiedItemViewModel>(value);
                _list.ItemsSource = _items;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Determines whether the specified item is ticked for saving.
        /// </summary>
        public bool MarkForSave(Object item)
        {
            return _items.Any(i => Object.Equals(i.Item, item) && i.MarkedForSave);
        }
        #endregion
    } // RsCloseModifiedWindow
} // LORVIVIO.Editor
