/*
 * Modal picker for a metadata structure. The dictionary's structures are wrapped in a view model
 * that the tree binds to through DataContext, and tree selection updates SelectedStructure. The
 * button closes the window with a true dialog result only once a structure is chosen.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LORVIVIO.Base.Configuration;
using LORVIVIO.Metadata;
using MetadataEditor.AddIn;
using MetadataEditor.AddIn.DefinitionEditor.ViewModel;
using LORVIVIO.Base.Editor.Command;
using LORVIVIO.Metadata.Definitions;
using LORVIVIO.Metadata.Parser;
using LORVIVIO.Base.Editor;
using LORVIVIO.Base.Collections;

namespace MetadataEditor.UI.View
{
    /// <summary>
    /// Interaction logic for DefinitionWindow.xaml
    /// </summary>
    public partial class DefinitionWindow : Window
    {
        #region Properties
        public StructureDictionaryViewModel Structures { get; private set; }

        public StructureViewModel SelectedStructure { get; set; }
        #endregion Properties

        #region Constructor(s)
        public DefinitionWindow(String metadataDir, IStructureDictionary structures)
        {
            InitializeComponent();
            this.Structures = new StructureDictionaryViewModel(structures.Structures);
            // Expands the first root namespace so the tree opens showing content; the count check
            // avoids indexing into an empty list.
            if (this.Structures.RootNamespaces.Count > 0)
            {
                this.Structures.RootNamespaces[0].IsExpanded = true;
            }
            this.DataContext = this.Structures;
        }
        #endregion Constructor(s)

        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            TreeView tree = sender as TreeView;
            // The cast yields null for selected items that are not a StructureViewModel, which
            // keeps the button from accepting them.
            this.SelectedStructure = tree.SelectedItem as StructureViewModel;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // With nothing valid selected the click is ignored and the window stays open, so a
            // caller that gets true can rely on SelectedStructure being set.
            if (this.SelectedStructure != null)
            {
                this.DialogResult = true;
                this.Close();
            }
        }
    } // DefinitionWindow
} // MetadataEditor.UI.View
