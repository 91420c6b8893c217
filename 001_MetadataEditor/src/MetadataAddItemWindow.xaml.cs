using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.IO;
using System.Text.RegularExpressions;
using LORVIVIO.Base.Extensions;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Controls;
using LORVIVIO.Metadata.ViewModel.Project;
using LORVIVIO.Project.Model;
using LORVIVIO.Project.View.Resources;
using LORVIVIO.Project.ViewModel.Definitions;

namespace MetadataEditor
{
    /// <summary>
    /// Interaction logic for MetadataAddItemWindow.xaml
    /// </summary>
    public partial class MetadataAddItemWindow : RsWindow
    {
        #region Fields
        /// <summary>
        /// The definitions that are listed in the list box and are available to be selected.
        /// This object and all its underlying values are observable for easy re-binding.
        /// </summary>
        private ObservableCollection<ProjectItemDefinition> _activeDefinitions;

        /// <summary>
        /// The currently active item scope or null if it can not be found. Used to work out the
        /// the unique name from the scope.
        /// </summary>
        private IProjectItemScope _itemScope;

        /// <summary>
        /// The collection of structure providers.
        /// </summary>
        private ObservableCollection<StructureProviders> _providers;

        /// <summary>
        /// The regular expression that the search control uses when filtering. Is an empty
        /// string is not set i.e. someone has removed all the text so the filtering needs to
        /// stop.
        /// </summary>
        private Regex _regex;

        /// <summary>
        /// A value indicating whether the use has entered a value in the name field so the
        /// value shouldn't update anymore.
        /// </summary>
        private Boolean _usingDefaultName;
        #endregion // Fields

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataAddItemWindow"/> class.
        /// </summary>
        public MetadataAddItemWindow()
            : base()
        {
            // Starts true so selecting a definition fills in a default name until the user types
            // one.
            _usingDefaultName = true;
            _providers = new ObservableCollection<StructureProviders>();
            _activeDefinitions = new ObservableCollection<ProjectItemDefinition>();
            InitializeComponent();

            Binding binding = new Binding();
            binding.Source = _providers;
            binding.BindsDirectlyToSource = true;
            // BindsDirectlyToSource binds the collection itself, so adding the two groups in
            // SetDefinition shows up in the expanders.
            Providers.SetBinding(ItemsControl.ItemsSourceProperty, binding);
        }
        #endregion // Constructor

        #region Properties
        /// <summary>
        /// Gets the definitions that are currently listed in the template list box.
        /// </summary>
        public ObservableCollection<ProjectItemDefinition> ActiveDefinitions
        {
            get { return _activeDefinitions; }
        }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Sets the definition that this window should display structures for.
        /// </summary>
        /// <param name="project">
        /// An instance to the standard project definition that contains the structures to
        /// display.
        /// </param>
        public void SetDefinition(StandardProjectNode project)
        {
            Title = SelectorWindowResources.AddItemTitle;
            if (TemplateListBox == null || project == null ||
                project.Definition == null)
            {
                return;
            }

            // Definitions must be loaded before MetadataDefinitions.Structures is read below.
            project.EnsureDefinitionsAreLoaded();
            // Stays null when the model is not an item scope; no default names are then suggested.
            _itemScope = project.Model as IProjectItemScope;

            StructureProviders rootProviders =
                new StructureProviders("Root Structures", this);
            StructureProviders childProviders =
                new StructureProviders("Child Structures", this);
            foreach (LORVIVIO.Metadata.Model.Definitions.IStructure structure in
                project.MetadataDefinitions.Structures)
            {
                StructureProvider parent = null;
                HashSet<String> extensions = new HashSet<String>();
                // Non-root structures all share a single "All" node under "Child Structures"; root
                // structures nest by category.
                if (!structure.IsRootStructure)
                {
                    parent = childProviders.GetOrCreateProvider("All", null);
                }
                else
                {
                    // A category such as "Vehicles.Cars" becomes node "Vehicles" with child
                    // "Cars"; an empty category goes under "Miscellaneous".
                    String[] parts = structure.Category.SafeSplit('.', true);
                    if (parts.Length == 0)
                    {
                        parts = new String[] { "Miscellaneous" };
                    }

                    foreach (String part in parts)
                    {
                        parent = rootProviders.GetOrCreateProvider(part, parent);
                    }
                }

                String filter = structure.Filter;
                try
                {
                    if (!String.IsNullOrWhiteSpace(filter))
                    {
                        // Filter strings alternate description and pattern, so only the odd
                        // indexes hold patterns; "Meta files|*.meta;*.pso" yields ".meta" and
                        // ".pso".
                        string[] parts = filter.Split(new char[] { '|' });
                        for (int i = 1; i < parts.Length; i += 2)
                        {
                            string[] givenExtensions = parts[i].Split(new char[] { ';' });
                            foreach (String extension in givenExtensions)
                            {
                                int index = extension.IndexOf(".");
                                // A pattern without a dot is added whole.
                                index = index == -1 ? 0 : index;
                                extensions.Add(extension.Substring(index));
                            }
                        }
                    }
                }
                catch
                {
                }

                // If no extensions could be found just default to .meta
                if (extensions.Count == 0)
                {
                    extensions.Add(".meta");
                }

                if (parent != null)
                {
                    foreach (String extension in extensions)
                    {
                        // One entry is listed per extension, so a structure with two extensions
                        // appears twice.
                        parent.Definitions.Add(new StructureProjectItemDefinition(structure, extension));
                    }
                }
            }
            _providers.Add(rootProviders);
            _providers.Add(childProviders);
            // Setting IsExpanded selects the group's first provider and fills the list, so only
            // one group is opened at start.
            if (rootProviders.Count > 0)
            {
                rootProviders.IsExpanded = true;
            }
            else
            {
                childProviders.IsExpanded = true;
            }

            // Create the binding for the template list
            Binding binding = new Binding("ActiveDefinitions");
            binding.Source = this;
            // The list is refreshed only by UpdateTarget in SetDefinitions, because
            // ActiveDefinitions is replaced, not changed in place, and raises no change notice.
            binding.UpdateSourceTrigger = UpdateSourceTrigger.Explicit;
            TemplateListBox.SetBinding(ItemsControl.ItemsSourceProperty, binding);
            // Selects the first item once its container exists, which in turn sets the default
            // name.
            TemplateListBox.ItemContainerGenerator.StatusChanged += OnStatusChanged;

            System.Collections.IEnumerable items = TemplateListBox.Items;
            if (items == null)
            {
                return;
            }

            ICollectionView view = CollectionViewSource.GetDefaultView(items);
            if (view == null)
            {
                return;
            }

            // The default view is shared with RefreshSearch and OnSortSelectionChanged, which
            // change this same view later.
            view.Filter = new Predicate<Object>(FilterTemplateList);
            view.SortDescriptions.Clear();
            foreach (SortDescription description in GetCurrentSortDescriptions())
            {
                view.SortDescriptions.Add(description);
            }
        }
        #endregion // Methods

        #region Virtual Methods
        /// <summary>
        /// Gets a value indicating whether the command passed through can be executed in it's
        /// current application state.
        /// </summary>
        /// <param name="e">
        /// The instance containing the event data.
        /// </param>
        protected override bool CanConfirmDialog(LORVIVIO.Editor.CanExecuteCommandData e)
        {
            if (String.IsNullOrWhiteSpace(NameValueTextBox.Text))
            {
                return false;
            }

            if (String.IsNullOrWhiteSpace(LocationValueTextBox.Text))
            {
                return false;
            }

            // Verify the name doesn't contain any of the invalid filename characters.
            String invalidNameChars =
                String.Format("\\A[^{0}]*\\z", Regex.Escape(new String(Path.GetInvalidFileNameChars())));
            Regex nameRegex = new Regex(invalidNameChars);
            if (!nameRegex.IsMatch(NameValueTextBox.Text))
            {
                return false;
            }

            // Verify the path doesn't contain any of the invalid path characters
            String invalidPathChars =
                String.Format("\\A[a-zA-Z]:\\\\[^{0}]*\\z", new String(Path.GetInvalidPathChars()));
            Regex pathRegex = new Regex(invalidPathChars);
            if (!pathRegex.IsMatch(LocationValueTextBox.Text))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets the result to positive on the dialog box.
        /// </summary>
        protected override void ConfirmDialog(ExecuteCommandData e)
        {
            DialogResult = true;
        }
        #endregion // Virtual Methods

        #region Event Callbacks
        /// <summary>
        /// The callback that gets invoked when the browse button is clicked.
        /// </summary>
        /// <param name="sender">
        /// The event sender.
        /// </param>
        /// <param name="e">
        /// The instance containing the event data.
        /// </param>
        private void OnBrowseButtonClicked(object sender, RoutedEventArgs e)
        {
            String fileName = null;

            // The fixed GUID keys the folder dialog's history so the last folder is remembered
            // between uses.
            Guid historyIdent = new Guid("834A6F2A-71BA-4C87-B99D-0761BC38363D");
            RsSelectFolderDialog dlg = new RsSelectFolderDialog(historyIdent);
            dlg.Title = SelectorWindowResources.BrowseItemLocationTitle;
            bool? dlgResult = dlg.ShowDialog();
            if (dlgResult == true)
            {
                fileName = dlg.FileName;
            }
            else
            {
                return;
            }

            LocationValueTextBox.Text = Path.GetFullPath(fileName);
        }

        /// <summary>
        /// Called when the selection has changed and a new item definition has been selected.
        /// </summary>
        /// <param name="sender">
        /// The listbox raising this event.
        /// </param>
        /// <param name="e">
        /// Information about the selection changed event.
        /// </param>
        private void OnDefinitionSelectionChanged(
            object sender, SelectionChangedEventArgs e)
        {
            // Once the user has typed a name it is never overwritten.
            if (!_usingDefaultName || _itemScope == null)
            {
                return;
            }

            IDefinition definition = TemplateListBox.SelectedItem as IDefinition;
            if (definition == null)
            {
                // A selected item that is not a definition gets no name; only an empty selection
                // goes on to pick the first item.
                if (TemplateListBox.SelectedIndex != -1)
                {
                    return;
                }

                ItemContainerGenerator generator = TemplateListBox.ItemContainerGenerator;
                if (generator == null)
                {
                    return;
                }

                Control firstListBoxItem = generator.ContainerFromIndex(0) as Control;
                if (firstListBoxItem == null)
                {
                    // Containers are not yet generated; OnStatusChanged makes the selection when
                    // they are.
                    generator.StatusChanged += OnStatusChanged;
                    return;
                }
                TemplateListBox.SelectedItem = firstListBoxItem.DataContext;
                return;
            }

            String defaultName = definition.DefaultName + definition.Extension;
            String uniqueName = _itemScope.GetUniqueFilename(defaultName);

            // Detached during the write so the suggested name does not count as user input.
            NameValueTextBox.TextChanged -= OnNameChanged;
            NameValueTextBox.Text = uniqueName;
            NameValueTextBox.TextChanged += OnNameChanged;
        }

        /// <summary>
        /// The callback that gets invoked when the text inside the name text box changes. Sets
        /// the value that indicated that we are no longer using the default name.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The instance containing the event data.
        /// </param>
        private void OnNameChanged(object sender, TextChangedEventArgs e)
        {
            // Any edit, including clearing the box, stops further default names.
            _usingDefaultName = false;
        }

        /// <summary>
        /// The callback that gets invoked when a metadata provider is collapsed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The instance containing the event data.
        /// </param>
        private void OnProviderCollapsed(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The callback that gets invoked when a metadata provider is expanded.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The instance containing the event data.
        /// </param>
        private void OnProviderExpanded(object sender, RoutedEventArgs e)
        {
            // Keeps a single group open, which also makes that group's providers feed the list.
            StructureProviders provider =
                (sender as Expander).DataContext as StructureProviders;
            foreach (StructureProviders other in _providers)
            {
                if (!Object.ReferenceEquals(provider, other))
                {
                    other.IsExpanded = false;
                }
            }
        }

        /// <summary>
        /// The callback that gets invoked when the sort selection changes.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The instance containing the event data.
        /// </param>
        private void OnSortSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (TemplateListBox == null)
            {
                return;
            }

            System.Collections.IEnumerable items = TemplateListBox.Items;
            if (items == null)
            {
                return;
            }

            ICollectionView view = CollectionViewSource.GetDefaultView(items);
            if (view == null)
            {
                return;
            }

            view.SortDescriptions.Clear();
            foreach (SortDescription description in GetCurrentSortDescriptions())
            {
                view.SortDescriptions.Add(description);
            }
            // Re-sorts items already shown under the new descriptions.
            view.Refresh();
        }

        /// <summary>
        /// This callback sets the first item selected on the dialog box when it is loaded and
        /// all the containers have been generated.
        /// </summary>
        /// <param name="sender">
        /// The item container generator that raised the event.
        /// </param>
        /// <param name="e">
        /// Information about the defined containers.
        /// </param>
        private void OnStatusChanged(object sender, EventArgs e)
        {
            ItemContainerGenerator generator = sender as ItemContainerGenerator;
            if (generator == null)
            {
                return;
            }

            if (generator.Status == GeneratorStatus.ContainersGenerated)
            {
                Control firstListBoxItem = generator.ContainerFromIndex(0) as Control;
                if (firstListBoxItem == null)
                {
                    return;
                }

                TemplateListBox.SelectedItem = firstListBoxItem.DataContext;
                // Unhooks after the first success so later regenerations, e.g. after filtering, do
                // not reset the selection.
                generator.StatusChanged -= OnStatusChanged;
            }
        }

        /// <summary>
        /// The callback that gets invoked when the match case flag on the search bar changes.
        /// This refreshes the templates list box.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The instance containing the event data.
        /// </param>
        private void RefreshSearch(object sender, RoutedEventArgs e)
        {
            TemplateSearchControl.HasError = false;
            System.Collections.IEnumerable items = TemplateListBox.Items;
            if (items == null)
            {
                return;
            }

            ICollectionView view = CollectionViewSource.GetDefaultView(items);
            if (view == null)
            {
                return;
            }

            String searchText = TemplateSearchControl.SearchText;
            // Empty search text clears the regex so every item shows again.
            if (String.IsNullOrEmpty(TemplateSearchControl.SearchText))
            {
                _regex = null;
            }
            else
            {
                String pattern = searchText;
                RegexOptions options = RegexOptions.None;
                if (!TemplateSearchControl.RegularExpressionsChecked)
                {
                    pattern = Regex.Escape(pattern);
                }
                if (!TemplateSearchControl.MatchCaseChecked)
                {
                    options |= RegexOptions.IgnoreCase;
                }
                if (TemplateSearchControl.MatchWordChecked)
                {
                    // Match whole word anchors the pattern to the entire name, not to word
                    // boundaries.
                    pattern = String.Format(@"^{0}$", pattern);
                }

                try
                {
                    _regex = new Regex(pattern, options);
                }
                catch (ArgumentException)
                {
                    // An invalid pattern leaves the previous regex in use and flags the search
                    // box.
                    TemplateSearchControl.HasError = true;
                }
            }

            RsHighlightTextBlock.SetHighlightExpression(this, _regex);
            // Assigning the filter again makes the view re-evaluate every item.
            view.Filter = new Predicate<Object>(FilterTemplateList);
            TemplateListBox.ScrollIntoView(TemplateListBox.SelectedItem);
        }
        #endregion // Event Callbacks

        #region Private Methods
        /// <summary>
        /// Filters a item to see whether it should be shown by the view.
        /// </summary>
        /// <param name="item">The item to filter.</param>
        /// <returns>True if the item should be displayed; otherwise, false.</returns>
        private Boolean FilterTemplateList(Object item)
        {
            if (TemplateSearchControl == null)
            {
                return true;
            }

            if (String.IsNullOrEmpty(TemplateSearchControl.SearchText))
            {
                return true;
            }

            ProjectItemDefinition definition = item as ProjectItemDefinition;
            // Items that are not definitions always pass.
            return definition == null || _regex == null || _regex.IsMatch(definition.Name);
        }

        /// <summary>
        /// Gets the current list of sort descriptions based on what the selected sorting
        /// option is.
        /// </summary>
        /// <returns>The list of sort descriptions.</returns>
        private List<SortDescription> GetCurrentSortDescriptions()
        {
            List<SortDescription> descriptions = new List<SortDescription>();
            // Type follows the direction of the Name sort; with no selector, Type alone sorts
            // descending.
            ListSortDirection direction = ListSortDirection.Descending;
            if (SortSelector != null)
            {
                switch (SortSelector.SelectedIndex)
                {
                    case 0:
                        descriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
                        direction = ListSortDirection.Ascending;
                        break;
                    case 1:
                        descriptions.Add(new SortDescription("Name", ListSortDirection.Descending));
                        direction = ListSortDirection.Descending;
                        break;
                }
            }
            descriptions.Add(new SortDescription("Type", direction));
            return descriptions;
        }

        /// <summary>
        /// Sets the current list of active definitions to the ones contained on the passed in
        /// provider.
        /// </summary>
        /// <param name="provider">The provider to set.</param>
        private void SetDefinitions(StructureProvider provider)
        {
            if (provider == null)
            {
                // A null provider leaves the list empty.
                _activeDefinitions = new ObservableCollection<ProjectItemDefinition>();
            }
            else
            {
                // A copy is taken, so definitions added to the provider later are not shown.
                _activeDefinitions =
                    new ObservableCollection<ProjectItemDefinition>(provider.Definitions);
            }
            BindingExpression expression =
                TemplateListBox.GetBindingExpression(ItemsControl.ItemsSourceProperty);
            if (expression != null)
            {
                expression.UpdateTarget();
            }
        }
        #endregion // Private Methods

        #region Private Classes
        /// <summary>
        /// A node in a provider tree; selecting it loads its own definitions, not its children's,
        /// into the list.
        /// </summary>
        [DebuggerDisplay("{_name}")]
        private class StructureProvider : NotifyPropertyChangedBase
        {
            #region Fields
            /// <summary>
            /// The collection of metadata providers inside this provider.
            /// </summary>
            private ObservableCollection<StructureProvider> _children;

            /// <summary>
            /// The list of definitions that are contained inside this provider.
            /// </summary>
            private ObservableCollection<ProjectItemDefinition> _definitions;

            /// <summary>
            /// A private value indicating whether the expander for this provider is expanded
            /// or not.
            /// </summary>
            private bool _isExpanded;

            /// <summary>
            /// A private value indicating whether this provider is selected or not.
            /// </summary>
            private bool _isSelected;

            /// <summary>
            /// The name of this provider.
            /// </summary>
            private string _name;

            /// <summary>
            /// The window this provider will display inside.
            /// </summary>
            private MetadataAddItemWindow _window;
            #endregion // Fields

            #region Constructor
            /// <summary>
            /// Initializes a new instance of the
            /// <see cref="MetadataAddItemWindow.StructureProvider"/> class.
            /// </summary>
            /// <param name="name">The name of this provider.</param>
            /// <param name="window">The window this provider belongs to.</param>
            public StructureProvider(String name, MetadataAddItemWindow window)
            {
                _name = name;
                _window = window;
                _children = new ObservableCollection<StructureProvider>();
                _definitions = new ObservableCollection<ProjectItemDefinition>();

                ICollectionView view = CollectionViewSource.GetDefaultView(_children);
                if (view == null)
                {
                    return;
                }

                view.SortDescriptions.Clear();
                // Sorting applies to the default view the tree displays; the collection itself
                // stays in insertion order.
                view.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
            }
            #endregion // Constructor

            #region Properties
            /// <summary>
            /// Gets the collection of metadata providers inside this provider.
            /// </summary>
            public ObservableCollection<StructureProvider> Children
            {
                get { return _children; }
            }

            /// <summary>
            /// Gets the list of definitions that are contained inside this provider.
            /// </summary>
            public ObservableCollection<ProjectItemDefinition> Definitions
            {
                get { return _definitions; }
            }

            /// <summary>
            /// Gets or sets a value indicating whether the expander for this provider is
            /// expanded or not.
            /// </summary>
            public bool IsExpanded
            {
                get { return _isExpanded; }
                set { SetProperty(ref _isExpanded, value, "IsExpanded"); }
            }

            /// <summary>
            /// Gets or sets a value indicating whether this provider is selected or not.
            /// </summary>
            public bool IsSelected
            {
                get { return _isSelected; }
                set
                {
                    // Acts only on an actual change to true; deselection leaves the list as it is.
                    if (SetProperty(ref _isSelected, value, "IsSelected"))
                    {
                        if (value)
                        {
                            _window.SetDefinitions(this);
                        }
                    }
                }
            }

            /// <summary>
            /// Gets the name of this provider.
            /// </summary>
            public string Name
            {
                get { return _name; }
            }
            #endregion // Properties

            #region Methods
            /// <summary>
            /// Resets the provider and all its children back to a non selected state.
            /// </summary>
            public void Reset()
            {
                IsSelected = false;
                foreach (StructureProvider child in Children)
                {
                    child.Reset();
                }
            }
            #endregion // Methods
        } // StructureProvider

        /// <summary>
        /// A collection of structure providers.
        /// </summary>
        private class StructureProviders : ObservableCollection<StructureProvider>
        {
            #region Fields
            /// <summary>
            /// A private value indicating whether the container for this provider is expanded
            /// or not.
            /// </summary>
            private bool _isExpanded;

            /// <summary>
            /// The name of this provider.
            /// </summary>
            private string _name;

            /// <summary>
            /// The window this provider will display inside.
            /// </summary>
            private MetadataAddItemWindow _window;
            #endregion // Fields

            #region Constructor
            /// <summary>
            /// Initializes a new instance of the
            /// <see cref="MetadataAddItemWindow.StructureProviders"/> class.
            /// </summary>
            /// <param name="name">The name of these providers.</param>
            /// <param name="window">The window these providers belongs to.</param>
            public StructureProviders(String name, MetadataAddItemWindow window)
            {
                _name = name;
                _window = window;

                ICollectionView view = CollectionViewSource.GetDefaultView(this);
                if (view == null)
                {
                    return;
                }

                view.SortDescriptions.Clear();
                view.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
            }
            #endregion // Constructor

            #region Properties
            /// <summary>
            /// Gets or sets a value indicating whether the container for this providers is
            /// expanded or not.
            /// </summary>
            public bool IsExpanded
            {
                get { return _isExpanded; }
                set
                {
                    _isExpanded = value;
                    // Raised on every set, even when the value is unchanged, so setting true
                    // always reloads the list.
                    OnPropertyChanged(new PropertyChangedEventArgs("IsExpanded"));
                    if (value)
                    {
                        StructureProvider provider = GetSelectedProvider(null);
                        // Selects the first top-level provider when nothing is selected yet; its
                        // IsSelected setter fills the list, and SetDefinitions then fills it
                        // again.
                        if (Count > 0 && provider == null)
                        {
                            this[0].IsSelected = true;
                            provider = this[0];
                        }
                        _window.SetDefinitions(provider);
                    }
                }
            }

            /// <summary>
            /// Gets the name of these providers.
            /// </summary>
            public string Name
            {
                get { return _name; }
            }
            #endregion // Properties

            #region Methods
            /// <summary>
            /// Gets or creates a provider for the structure based on the parent passed in.
            /// </summary>
            /// <param name="name">The name of the provider to get or create.</param>
            /// <param name="parent">
            /// The parent of the provider to get or create or null if the provider to get or
            /// create is a top level provider.
            /// </param>
            /// <returns>The provider for the structure.</returns>
            public StructureProvider GetOrCreateProvider(String name, StructureProvider parent)
            {
                ObservableCollection<StructureProvider> collection = this;
                if (parent != null)
                {
                    collection = parent.Children;
                }

                foreach (StructureProvider provider in collection)
                {
                    // Names compare ordinally and case-sensitively, so "Cars" and "cars" become
                    // separate nodes.
                    if (String.Equals(provider.Name, name))
                    {
                        return provider;
                    }
                }

                StructureProvider result = new StructureProvider(name, _window);
                collection.Add(result);
                return result;
            }
            
            /// <summary>
            /// Gets the currently selected template provider recursively.
            /// </summary>
            /// <param name="parent">The parent.</param>
            /// <returns>The currently selectec template provider or null if no provider is
            /// selected.</returns>
            private StructureProvider GetSelectedProvider(StructureProvider parent)
            {
                ObservableCollection<StructureProvider> collection = this;
                if (parent != null)
                {
                    collection = parent.Children;
                }

                foreach (StructureProvider provider in collection)
                {
                    if (provider.IsSelected)
                    {
                        return provider;
                    }
                    
                    // Depth-first: a selected provider wins over any of its descendants.
                    StructureProvider selected = GetSelectedProvider(provider);
                    if (selected != null)
                    {
                        return selected;
                    }
                }
                return null;
            }
            #endregion // Methods
        } // StructureProviders
        #endregion // Private Classes
    } // MetadataAddItemWindow {Class}
} // MetadataEditor {Namespace}
