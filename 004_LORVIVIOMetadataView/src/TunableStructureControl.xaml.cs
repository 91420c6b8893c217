/*
 * A WPF user control that shows a tunable structure's view models in a tree list view and runs
 * editing commands against the current selection. The static constructor registers the
 * TunableStructure dependency property and four command definitions shared by every instance;
 * OnTreeViewSelectionChanged rebuilds their item lists, so the most recent selection change in any
 * instance decides what they offer. Command actions call CommandResolver when they run, which
 * packs the selected tunables, the undo engine and this control's select, expand and collapse
 * methods into one argument object. Copy writes the selected tunables as CopiedTunable XML
 * fragments to the clipboard under a custom format; Paste reads those fragments back and inserts
 * each Data payload into a dynamic parent inside one undo batch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;
using LORVIVIO.Base.Extensions;
using LORVIVIO.Base.Logging;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Controls;
using LORVIVIO.Editor.Controls.Helpers;
using LORVIVIO.Editor.Model;
using LORVIVIO.Editor.SharedCommands;
using LORVIVIO.Editor.View;
using LORVIVIO.Metadata.Commands;
using LORVIVIO.Metadata.Model;
using LORVIVIO.Metadata.Model.Definitions;
using LORVIVIO.Metadata.Model.Tunables;
using LORVIVIO.Metadata.ViewModel;
using LORVIVIO.Metadata.ViewModel.Tunables;

namespace LORVIVIO.Metadata.View
{
    #region Controller Class

    /// <summary>
    /// Interaction logic for TunableStructureControl.xaml
    /// </summary>
    public partial class TunableStructureControl : RsUserControl
    {
        #region Fields

        /// <summary>
        /// Backing dependency property for TunableStructure, assigned once in the static
        /// constructor with a null default value.
        /// </summary>
        public static DependencyProperty TunableStructureProperty;

        /// <summary>
        /// Private field, saved during the construction of this view, containing a
        /// collection of additional command definitions that will be shared between
        /// instances of this control to add metadata tunables using the 'Add Item' command.
        /// </summary>
        private static AddNewMetadataItemDefinition _addNewMetadataDefinition;

        /// <summary>
        /// Private field, saved during the construction of this view, containing a
        /// collection of additional command definitions that will be shared between
        /// instances of this control to add metadata tunables above an array item using the
        /// 'Insert Item Above' command.
        /// </summary>
        private static InsertNewMetadataItemAboveDefinition _insertNewMetadataAboveDefinition;

        /// <summary>
        /// Private field, saved during the construction of this view, containing a
        /// collection of additional command definitions that will be shared between
        /// instances of this control to add metadata tunables below an array item using the
        /// 'Insert Item Below' command.
        /// </summary>
        private static InsertNewMetadataItemBelowDefinition _insertNewMetadataBelowDefinition;

        /// <summary>
        /// Private field, saved during the construction of this view, containing a
        /// collection of additional command definitions that will be shared between
        /// instances of this control to change a pointer type using the 'Change Pointer Type'
        /// command.
        /// </summary>
        private static ChangePointerTypeListDefinition _changePointerTypeDefinition;

        #endregion

        #region Constructor

        /// <summary>
        /// Initialises static members of the <see cref="TunableStructureControl"/> class.
        /// </summary>
        static TunableStructureControl()
        {
            // The registered name "TunableStructure" matches the CLR wrapper property below, which
            // WPF bindings and styles rely on to reach the same value.
            TunableStructureProperty =
                DependencyProperty.Register(
                    "TunableStructure",
                    typeof(TunableStructureViewModel),
                    typeof(TunableStructureControl),
                    new FrameworkPropertyMetadata(null));

            // Setup the shared command definitions.
            _changePointerTypeDefinition = new ChangePointerTypeListDefinition();
            // Each definition is created and registered with the command manager once per type
            // initialisation. The same instances are handed to every control's add and insert
            // actions, so their Items lists are shared state across all controls.
            SolvitraCommandManager.AddCommandDefinition(_changePointerTypeDefinition);
            _addNewMetadataDefinition = new AddNewMetadataItemDefinition();
            SolvitraCommandManager.AddCommandDefinition(_addNewMetadataDefinition);
            _insertNewMetadataAboveDefinition = new InsertNewMetadataItemAboveDefinition();
            SolvitraCommandManager.AddCommandDefinition(_insertNewMetadataAboveDefinition);
            _insertNewMetadataBelowDefinition = new InsertNewMetadataItemBelowDefinition();
            SolvitraCommandManager.AddCommandDefinition(_insertNewMetadataBelowDefinition);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TunableStructureControl"/> class.
        /// </summary>
        public TunableStructureControl()
        {
            // InitializeComponent has to run first because it creates the TreeListView element
            // that the next lines configure.
            this.InitializeComponent();
            // Right-clicking an item asks GetContextMenuId which context menu to open for it.
            this.TreeListView.GetContextMenuIdCallback = GetContextMenuId;
            // Bindings are attached after InitializeComponent so the actions are bound to a fully
            // built control.
            AttachCommandBindings();
            // The control is made a focus scope whose first focused element is the tree list view,
            // so keyboard focus lands on the tree when the control gets focus.
            AttachedDependencyProperties.EnhancedFocusScope.SetIsEnhancedFocusScope(this, true);
            AttachedDependencyProperties.EnhancedFocusScope.SetInitialFocusedElement(this, this.TreeListView);
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="TunableStructureControl"/> class
        /// using the specified structure.
        /// </summary>
        /// <param name="tunableStructure">
        /// The structure that this control will use to show its contents.
        /// </param>
        public TunableStructureControl(TunableStructureViewModel tunableStructure)
        {
            // The structure is set as DataContext before the XAML content is built, so bindings
            // created by InitializeComponent already see it; CommandResolver also reads the undo
            // engine from this DataContext.
            this.DataContext = tunableStructure;
            this.InitializeComponent();
            this.TreeListView.GetContextMenuIdCallback = GetContextMenuId;
            // Copy and Paste read TunableStructure.Model, so with the parameterless constructor
            // this property has to be set by the caller or a binding before those commands run.
            TunableStructure = tunableStructure;
            AttachCommandBindings();
            AttachedDependencyProperties.EnhancedFocusScope.SetIsEnhancedFocusScope(this, true);
            AttachedDependencyProperties.EnhancedFocusScope.SetInitialFocusedElement(this, this.TreeListView);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the structure that this control displays.
        /// </summary>
        public TunableStructureViewModel TunableStructure
        {
            get
            {
                // Returns null until a structure has been assigned.
                return (TunableStructureViewModel)GetValue(TunableStructureProperty);
            }

            set
            {
                this.SetValue(TunableStructureProperty, value);
            }
        }

        /// <summary>
        /// Resolves the array that belongs to a single selected tunable: the selected item's own
        /// model when it is an array, otherwise that model's parent when the parent is an array. It
        /// gives null when there is no tree, no selection, more than one selected item, a
        /// non-tunable selection, or a parent that is not an array.
        /// </summary>
        private ArrayTunable ActiveArray
        {
            get
            {
                RsTreeListView treeListView = this.TreeListView;
                if (treeListView == null)
                {
                    return null;
                }

                ITunableViewModel viewModel = treeListView.RealSelectedItem as ITunableViewModel;
                // Requiring exactly one entry in SelectedItems prevents a multi-selection from
                // resolving to an array through its RealSelectedItem alone.
                if (treeListView.SelectedItems.Count != 1 || viewModel == null)
                {
                    return null;
                }

                ArrayTunable array = null;
                ArrayTunableViewModel selectedArray = viewModel as ArrayTunableViewModel;
                if (selectedArray == null)
                {
                    // Example: when element 2 of an array is selected, its model is not an array,
                    // so the array that holds it is returned.
                    array = viewModel.Model.Parent as ArrayTunable;
                }
                else
                {
                    array = selectedArray.Model;
                }

                return array;
            }
        }

        /// <summary>
        /// Resolves the dynamic parent for a single selected tunable. A model that is itself an
        /// IDynamicTunableParent wins; otherwise its parent is used when that parent is dynamic.
        /// Selecting a map returns the map, and selecting an entry inside the map also returns the
        /// map.
        /// </summary>
        private IDynamicTunableParent ActiveDynamicParent
        {
            get
            {
                RsTreeListView treeListView = this.TreeListView;
                if (treeListView == null)
                {
                    return null;
                }

                ITunableViewModel viewModel = treeListView.RealSelectedItem as ITunableViewModel;
                if (treeListView.SelectedItems.Count != 1 || viewModel == null)
                {
                    return null;
                }

                IDynamicTunableParent parent = viewModel.Model as IDynamicTunableParent;
                if (parent == null)
                {
                    parent = viewModel.Model.Parent as IDynamicTunableParent;
                }

                return parent;
            }
        }

        /// <summary>
        /// Unlike the two properties above, this one never falls back to the parent: it gives a
        /// pointer only when the single selected item is itself a pointer view model, otherwise
        /// null. OnTreeViewSelectionChanged passes this result to the 'Change Pointer Type'
        /// definition.
        /// </summary>
        private PointerTunable ActivePointer
        {
            get
            {
                RsTreeListView treeListView = this.TreeListView;
                if (treeListView == null)
                {
                    return null;
                }

                ITunableViewModel viewModel = treeListView.RealSelectedItem as ITunableViewModel;
                if (treeListView.SelectedItems.Count != 1 || viewModel == null)
                {
                    return null;
                }

                PointerTunable selectedPointer = null;
                PointerTunableViewModel selectedPointerViewModel = viewModel as PointerTunableViewModel;
                if (selectedPointerViewModel != null)
                {
                    selectedPointer = selectedPointerViewModel.Model;
                }

                return selectedPointer;
            }
        }

        #endregion

        #region Command Related Methods

        /// <summary>
        /// Sets up the command bindings for this control.
        /// </summary>
        private void AttachCommandBindings()
        {
            // Each action receives CommandResolver rather than fixed arguments, so its arguments
            // reflect the selection at the moment the command runs. AddBinding ties the routed
            // command to this control.
            ICommandAction action = new ResetToDefaultAction(this.CommandResolver);
            action.AddBinding(MetadataCommands.ResetToDefault, this);

            action = new ChangePointerTypeAction(this.CommandResolver);
            action.AddBinding(MetadataCommands.ChangePointerType, this);

            action = new DeleteTunableAction(this.CommandResolver);
            action.AddBinding(SolvitraCommands.Delete, this);

            action = new MoveMetadataItemUpAction(this.CommandResolver);
            action.AddBinding(MetadataCommands.MoveMetadataItemUp, this);

            action = new MoveMetadataItemDownAction(this.CommandResolver);
            action.AddBinding(MetadataCommands.MoveMetadataItemDown, this);

            // The add and insert actions also receive the shared static definitions, whose items
            // OnTreeViewSelectionChanged fills from the current selection.
            action = new AddNewMetadataItemAction(this.CommandResolver, _addNewMetadataDefinition);
            action.AddBinding(MetadataCommands.AddNewMetadataItem, this);

            action = new InsertNewMetadataItemAboveAction(this.CommandResolver, _insertNewMetadataAboveDefinition);
            action.AddBinding(MetadataCommands.InsertNewMetadataItemAbove, this);

            action = new InsertNewMetadataItemBelowAction(this.CommandResolver, _insertNewMetadataBelowDefinition);
            action.AddBinding(MetadataCommands.InsertNewMetadataItemBelow, this);

            // Copy, the two copy-text commands and Paste are handled by this control's own methods
            // through plain command bindings, not through action classes, so they do not use
            // CommandResolver.
            this.CommandBindings.Add(new CommandBinding(SolvitraCommands.Copy, this.OnCopy));
            this.CommandBindings.Add(new CommandBinding(MetadataCommands.CopyTunableName, this.OnCopyTunableName));
            this.CommandBindings.Add(new CommandBinding(MetadataCommands.CopyTunableType, this.OnCopyTunableType));
            this.CommandBindings.Add(new CommandBinding(SolvitraCommands.Paste, this.OnPaste));

            // The expand and collapse actions reach the tree through the expansion and collapse
            // delegates that CommandResolver supplies.
            action = new ExpandAllAction(this.CommandResolver);
            action.AddBinding(SolvitraCommands.ExpandAll, this);

            action = new CollapseAllAction(this.CommandResolver);
            action.AddBinding(SolvitraCommands.CollapseAll, this);

            action = new ExpandAction(this.CommandResolver);
            action.AddBinding(SolvitraCommands.Expand, this);

            action = new CollapseAction(this.CommandResolver);
            action.AddBinding(SolvitraCommands.Collapse, this);
        }

        /// <summary>
        /// Resolves the command argument for the specified command.
        /// </summary>
        /// <param name="commandData">
        /// Some additional data relating to the executed command.
        /// </param>
        /// <returns>
        /// The command arguments for the specified command.
        /// </returns>
        private MetadataCommandArgs CommandResolver(CommandData commandData)
        {
            // A new argument object is built on every call. When the tree is missing,
            // SelectedTunables is never assigned.
            MetadataCommandArgs args = new MetadataCommandArgs();
            if (this.TreeListView != null)
            {
                List<ITunableViewModel> viewModels = new List<ITunableViewModel>();
                // Selected entries that are not ITunableViewModel are dropped, so SelectedTunables
                // may be empty while the selection itself is not.
                foreach (Object o in this.TreeListView.RealSelectedItems)
                {
                    ITunableViewModel treeListViewItem = o as ITunableViewModel;
                    if (treeListViewItem != null)
                    {
                        viewModels.Add(treeListViewItem);
                    }
                }

                args.SelectedTunables = viewModels;
            }

            // The undo engine is taken from the DataContext's model; when the DataContext is not
            // an IViewModel or its model is null, UndoEngine stays unassigned.
            IViewModel viewModel = this.DataContext as IViewModel;
            if (viewModel != null && viewModel.Model != null)
            {
                args.UndoEngine = viewModel.Model.UndoEngine;
            }

            // These delegates let an action select, expand or collapse items in this control after
            // it has changed the model, for example to show a newly inserted item.
            args.TunableSelectionDelegate = SelectItem;
            args.TunableExpansionDelegate = ExpandItem;
            args.TunableCollapseDelegate = CollapseItem;
            // Lock is called only after every value has been assigned, so any new argument has to
            // be set above this line.
            args.Lock();
            return args;
        }

        /// <summary>
        /// Gets the menu id that should be showed to the user for the item under the mouse
        /// when they right click.
        /// </summary>
        /// <param name="item">
        /// The mouse over item that their mouse is currently over.
        /// </param>
        /// <returns>
        /// The context menu id that should be showed to the user.
        /// </returns>
        private Guid GetContextMenuId(object item)
        {
            // Only tunable view models get the item context menu; any other object, null included,
            // gets Guid.Empty.
            ITunableViewModel treeListViewItem = item as ITunableViewModel;
            if (treeListViewItem == null)
            {
                return Guid.Empty;
            }

            return MetadataCommandIds.TreeListViewItemContextMenu;
        }

        /// <summary>
        /// Handles the execution of the 'Copy' command.
        /// </summary>
        /// <param name="s">
        /// The sender of the command.
        /// </param>
        /// <param name="e">
        /// The event arguments.
        /// </param>
        private void OnCopy(object s, ExecutedRoutedEventArgs e)
        {
            // A selected item is copied only when none of its view-model ancestors is also
            // selected. Example: selecting a struct S and its field F copies only S, while
            // selecting F and an unrelated G copies both.
            object[] selectedItems = this.TreeListView.RealSelectedItems;
            List<ITunable> models = new List<ITunable>();
            foreach (Object o in selectedItems)
            {
                ITunableViewModel viewModel = o as ITunableViewModel;
                if (viewModel != null)
                {
                    bool itemAdded = false;
                    ITunableViewModel parent = viewModel.Parent;
                    // Walks up the ancestors and compares each one by reference against the whole
                    // selection, so the cost grows with selection size times tree depth.
                    while (parent != null && !itemAdded)
                    {
                        foreach (object selected in selectedItems)
                        {
                            if (ReferenceEquals(selected, parent))
                            {
                                itemAdded = true;
                                break;
                            }
                        }

                        // The match found in the inner loop also ends the ancestor walk, since one
                        // selected ancestor is enough to skip the item.
                        if (itemAdded)
                        {
                            break;
                        }

                        parent = parent.Parent;
                    }

                    if (!itemAdded)
                    {
                        models.Add(viewModel.Model as ITunable);
                    }
                }
            }

            // The clipboard is rewritten even when nothing qualified; the data stored then holds
            // no CopiedTunable elements.
            CopyItemsToClipboard(models);
        }

        /// <summary>
        /// Handles the execution of the 'Copy Tunable Name' command.
        /// </summary>
        /// <param name="s">
        /// The sender of the command.
        /// </param>
        /// <param name="e">
        /// The event arguments.
        /// </param>
        private void OnCopyTunableName(object s, ExecutedRoutedEventArgs e)
        {
            // Writes each selected tunable's display text, one per line, in selection order;
            // selecting A then B gives "A", a line break, then "B".
            object[] selectedItems = this.TreeListView.RealSelectedItems;
            StringBuilder content = new StringBuilder();
            for (int i = 0; i < selectedItems.Length; i++)
            {
                ITunableViewModel selected = selectedItems[i] as ITunableViewModel;
                if (selected != null)
                {
                    if (i != 0)
                    {
                        content.AppendLine();
                    }

                    content.Append(selected.Text);
                }
            }

            Clipboard.Clear();
            // The previous clipboard content is cleared and replaced with plain text only, without
            // the custom tunable format.
            Clipboard.SetText(content.ToString());
        }

        /// <summary>
        /// Handles the execution of the 'Copy Tunable Type' command.
        /// </summary>
        /// <param name="s">
        /// The sender of the command.
        /// </param>
        /// <param name="e">
        /// The event arguments.
        /// </param>
        private void OnCopyTunableType(object s, ExecutedRoutedEventArgs e)
        {
            // Works like the name copy above, but writes each selected tunable's TypeValue instead
            // of its display text.
            object[] selectedItems = this.TreeListView.RealSelectedItems;
            StringBuilder content = new StringBuilder();
            for (int i = 0; i < selectedItems.Length; i++)
            {
                ITunableViewModel selected = selectedItems[i] as ITunableViewModel;
                if (selected != null)
                {
                    if (i != 0)
                    {
                        content.AppendLine();
                    }

                    content.Append(selected.TypeValue);
                }
            }

            Clipboard.Clear();
            Clipboard.SetText(content.ToString());
        }

        /// <summary>
        /// Handles the execution of the 'Paste' command.
        /// </summary>
        /// <param name="s">
        /// The sender of the command.
        /// </param>
        /// <param name="e">
        /// The event arguments.
        /// </param>
        private void OnPaste(object s, ExecutedRoutedEventArgs e)
        {
            // Only the first tunable view model in the selection decides where the paste goes; any
            // further selected items are ignored.
            ITunable targetTunable = null;
            foreach (Object o in this.TreeListView.RealSelectedItems)
            {
                ITunableViewModel viewModel = o as ITunableViewModel;
                if (viewModel != null)
                {
                    targetTunable = viewModel.Model as ITunable;
                    break;
                }
            }

            if (targetTunable == null)
            {
                return;
            }

            // A paste goes into the parent of the selected item when that parent is dynamic, and
            // only into the selected item itself when it is not. When neither is dynamic, or the
            // chosen one has a fixed length, the paste is ignored.
            IDynamicTunableParent parent = targetTunable.Parent as IDynamicTunableParent;
            if (parent == null)
            {
                parent = targetTunable as IDynamicTunableParent;
            }

            if (parent == null || parent.HasFixedLength)
            {
                return;
            }

            // Every insertion made by this paste goes through one UndoRedoBatch on the structure's
            // undo engine, which is disposed when the using block ends.
            using (UndoRedoBatch action = new UndoRedoBatch(this.TunableStructure.Model.UndoEngine))
            {
                // An empty list, because the clipboard has no copied tunables, leaves the loop
                // without inserting anything.
                List<string> xml = GetDataFromClipboard();

                XmlReaderSettings settings = new XmlReaderSettings();
                settings.ConformanceLevel = ConformanceLevel.Fragment;
                // CloseInput makes disposing each XmlReader also close its StringReader.
                settings.CloseInput = true;
                // The end index is taken once, before any insertion. Fragments are walked in
                // reverse and each is inserted at the same index, which restores the copied order.
                // Example: list [A, B] with the list itself selected and X, Y on the clipboard
                // gives Y at 2, then X at 2, so [A, B, X, Y]; with A selected both go in at 1,
                // giving [A, X, Y, B].
                int endIndex = parent.ItemCount;

                foreach (string fragment in xml.Reverse<string>())
                {
                    StringReader reader = new StringReader(fragment);
                    string mapKey = null;

                    using (XmlReader xmlReader = XmlReader.Create(reader, settings))
                    {
                        // MoveToContent followed by ReadStartElement consumes the CopiedTunable
                        // start tag; the loop then visits its child elements in order and stops
                        // when MoveToContent reaches the closing tag.
                        xmlReader.MoveToContent();
                        xmlReader.ReadStartElement();
                        while (xmlReader.MoveToContent() == XmlNodeType.Element)
                        {
                            if (String.Equals(xmlReader.Name, "PscType"))
                            {
                                // PscType is read and discarded. BasePath, XPath, DataType, Name,
                                // ParentIndex and PscLocation fall through to Skip below.
                                xmlReader.ReadElementContentAsString();
                            }
                            else if (String.Equals(xmlReader.Name, "MapKey"))
                            {
                                // CopyTunable writes MapKey before Data, so the key is already
                                // read when the Data element that uses it is handled.
                                mapKey = xmlReader.ReadElementContentAsString();
                            }
                            else if (String.Equals(xmlReader.Name, "Data"))
                            {
                                // Steps into Data and onto its single child element, the one named
                                // after the tunable's metadata name, which InsertNewItem then
                                // reads from the reader. A new log is created for each Data
                                // element.
                                xmlReader.ReadStartElement();
                                xmlReader.MoveToContent();
                                ILog log = LogFactory.CreateUniversalLog("Paste Content");

                                // A target that is itself the dynamic parent is not one of its own
                                // items, so IndexOf gives -1 and the item goes at the end the list
                                // had before the paste; otherwise it goes directly after the
                                // selected item.
                                int index = parent.IndexOf(targetTunable);
                                if (index == -1)
                                {
                                    index = endIndex;
                                }
                                else
                                {
                                    index++;
                                }

                                ITunable newTunable = parent.InsertNewItem(index, xmlReader, log);

                                // When the destination is a map, the new item's key is set to the
                                // MapKey read from the same fragment.
                                MapTunable mapTunable = parent as MapTunable;
                                if (mapTunable != null)
                                {
                                    mapTunable[newTunable] = mapKey;
                                }
                            }
                            else
                            {
                                xmlReader.Skip();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the outer XML of each top-level CopiedTunable element from the clipboard, one
        /// string per copied tunable, in clipboard order. The list is empty when the clipboard has
        /// no data object, lacks the custom format, or holds that format as a non-string. The
        /// format name has to match the one CopyItemsToClipboard writes.
        /// </summary>
        protected List<string> GetDataFromClipboard()
        {
            List<string> xml = new List<string>();
            IDataObject dataObject = Clipboard.GetDataObject();
            if (dataObject == null)
            {
                return xml;
            }

            string format = typeof(List<ITunable>).FullName;
            if (!dataObject.GetDataPresent(format))
            {
                return xml;
            }

            string serialisedObject = dataObject.GetData(format) as string;
            if (serialisedObject == null)
            {
                return xml;
            }

            XmlReaderSettings settings = new XmlReaderSettings();
            // Fragment conformance allows several CopiedTunable root elements in one string.
            settings.ConformanceLevel = ConformanceLevel.Fragment;

            using (XmlReader reader = XmlReader.Create(new StringReader(serialisedObject), settings))
            {
                // ReadOuterXml moves past the element it returns and Skip passes over anything
                // else, so each loop turn advances the reader and the loop ends at the end of
                // input.
                reader.MoveToContent();
                while (reader.MoveToContent() == XmlNodeType.Element)
                {
                    if (String.Equals(reader.Name, "CopiedTunable"))
                    {
                        xml.Add(reader.ReadOuterXml());
                    }
                    else
                    {
                        reader.Skip();
                    }
                }
            }

            return xml;
        }

        /// <summary>
        /// Serialises each tunable through CopyTunable into one indented XML fragment. The writer
        /// is disposed, which flushes it, before the StringBuilder is read further down, so that
        /// ordering matters.
        /// </summary>
        private void CopyItemsToClipboard(IEnumerable<ITunable> tunables)
        {
            Clipboard.Clear();
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.ConformanceLevel = ConformanceLevel.Fragment;

            using (XmlWriter writer = XmlWriter.Create(new StringWriter(sb), settings))
            {
                foreach (ITunable tunable in tunables)
                {
                    CopyTunable(tunable, writer);
                }
            }

            // Store the content to the clipboard
            string format = typeof(List<ITunable>).FullName;
            // The same string is stored under the custom format read back by GetDataFromClipboard
            // and as plain text, so other applications can paste it as text.
            DataFormat dataFormat = DataFormats.GetDataFormat(format);
            DataObject dataObject = new DataObject();

            string data = sb.ToString();
            dataObject.SetData(dataFormat.Name, data, false);
            dataObject.SetData(DataFormats.Text, data, false);
            // Passing false for copy means the data is not kept on the clipboard after the
            // application exits.
            Clipboard.SetDataObject(dataObject, false);
        }

        /// <summary>
        /// Writes one CopiedTunable element. Its XPath-like path runs from the definition down to
        /// the tunable, with a 1-based index on each node that sits inside a dynamic parent.
        /// Example: definition "Def", struct "Settings", array "Items", copying element index 2
        /// whose name is blank: "/Item", then "/Items/Item", then "/Settings/Items/Item", then
        /// "/Def/Settings/Items/Item", and finally "[3]" is appended, giving
        /// "/Def/Settings/Items/Item[3]".
        /// </summary>
        private void CopyTunable(ITunable tunable, XmlWriter writer)
        {
            StringBuilder xpath = new StringBuilder();
            xpath.Append("/" + GetMetadataName(tunable));
            ITunable tun = tunable.Parent as ITunable;
            while (tun != null)
            {
                IDynamicTunableParent dynamicMember = tun.Parent as IDynamicTunableParent;
                string arrayIndexStr = null;
                if (dynamicMember != null)
                {
                    // An ancestor's index comes from that ancestor's own parent and is attached to
                    // the ancestor's segment, not to its child's.
                    arrayIndexStr = "[" + (dynamicMember.IndexOf(tun) + 1).ToStringInvariant() + "]";
                }

                string nodeStr = "/" + GetMetadataName(tun) + arrayIndexStr;
                xpath.Insert(0, nodeStr);
                tun = tun.Parent as ITunable;
            }

            string definitionName = tunable.TunableStructure.Definition.MetadataName;
            xpath.Insert(0, "/" + definitionName);

            string basePath = this.TunableStructure.Model.BasePath;
            // ParentIndex stays "0" when the parent is not dynamic; otherwise it is the 0-based
            // index, while the XPath uses the 1-based one.
            string parentIndex = "0";
            string pscLocation = tunable.Member.Location.FullPath;
            string pscType = tunable.Member.GetType().Name;
            string dataType = String.Empty;

            // Struct tunables use their referenced structure's data type. Pointers use the
            // structure they own when one is set and fall back to the referenced structure; every
            // other tunable uses its member's type name.
            StructTunable structTunable = tunable as StructTunable;
            PointerTunable pointerTunable = tunable as PointerTunable;
            if (structTunable != null)
            {
                dataType = structTunable.StructMember.ReferencedStructure.DataType;
            }
            else if (pointerTunable != null)
            {
                if (pointerTunable.OwnedStructure != null)
                {
                    dataType = pointerTunable.OwnedStructure.DataType;
                }
                else
                {
                    dataType = pointerTunable.PointerMember.ReferencedStructure.DataType;
                }
            }
            else
            {
                dataType = tunable.Member.TypeName;
            }

            string mapKey = null;
            MapTunable mapParent = tunable.Parent as MapTunable;
            if (mapParent != null)
            {
                mapKey = mapParent[tunable];
            }

            IDynamicTunableParent dynamicParent = tunable.Parent as IDynamicTunableParent;
            if (dynamicParent != null)
            {
                int index = dynamicParent.IndexOf(tunable);
                parentIndex = index.ToStringInvariant();
                // The tunable's own index is appended to the end of the path, which is its own
                // segment.
                xpath.Append("[" + (index + 1).ToStringInvariant() + "]");
            }
            
            // OnPaste reads MapKey and Data in this order, so MapKey has to be written before
            // Data. The three closing calls end the tunable element, Data, and CopiedTunable in
            // turn.
            writer.WriteStartElement("CopiedTunable");
            writer.WriteElementString("BasePath", basePath);
            writer.WriteElementString("XPath", xpath.ToString());
            writer.WriteElementString("DataType", dataType);
            writer.WriteElementString("Name", tunable.Member.Name);
            writer.WriteElementString("MapKey", mapKey);
            writer.WriteElementString("ParentIndex", parentIndex);
            writer.WriteElementString("PscType", pscType);
            writer.WriteElementString("PscLocation", pscLocation);
            writer.WriteStartElement("Data");
            writer.WriteStartElement(GetMetadataName(tunable));
            tunable.Serialise(writer, false);
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Blank, empty or null metadata names fall back to "Item" so that every path segment and
        /// the element written inside Data always have a name.
        /// </summary>
        private string GetMetadataName(ITunable tunable)
        {
            string tunableName = tunable.Member.MetadataName;
            if (String.IsNullOrWhiteSpace(tunableName))
            {
                tunableName = "Item";
            }

            return tunableName;
        }

        /// <summary>
        /// Selection changed delegate used by the virtual treeview. Used so we can dynamically
        /// update the command versions of the commands.
        /// </summary>
        /// <param name="s">
        /// The sender argument.
        /// </param>
        /// <param name="e">
        /// The event argument.
        /// </param>
        void OnTreeViewSelectionChanged(object s, SelectionChangedEventArgs e)
        {
            // Rebuilds the item lists of the four shared command definitions from the first
            // tunable view model in the selection.
            ITunableViewModel selectedViewModel = null;
            foreach (Object o in this.TreeListView.RealSelectedItems)
            {
                ITunableViewModel viewModel = o as ITunableViewModel;
                if (viewModel != null)
                {
                    selectedViewModel = viewModel;
                    break;
                }
            }

            // With no tunable selected or more than one selected item, all four lists are cleared,
            // so the related menus offer no choices.
            if (this.TreeListView.SelectedItems.Count != 1 || selectedViewModel == null)
            {
                _changePointerTypeDefinition.Items.Clear();
                _addNewMetadataDefinition.Items.Clear();
                _insertNewMetadataBelowDefinition.Items.Clear();
                _insertNewMetadataAboveDefinition.Items.Clear();
            }
            else
            {
                // ActivePointer and the 'as' casts give null when the selection is not a pointer
                // or not a dynamic parent, and that null is passed to the definitions. Add items
                // come from the selected model itself, while insert above and below come from its
                // parent.
                _changePointerTypeDefinition.CreateItemsFromPointer(this.ActivePointer);
                _addNewMetadataDefinition.CreateItems(selectedViewModel.Model as IDynamicTunableParent);

                IDynamicTunableParent parent = selectedViewModel.Model.Parent as IDynamicTunableParent;
                _insertNewMetadataBelowDefinition.CreateItems(parent);
                _insertNewMetadataAboveDefinition.CreateItems(parent);
            }
        }

        #endregion // Command Related Methods

        #region Methods

        /// <summary>
        /// Ignores null; otherwise it collapses either just this item or this item and everything
        /// under it.
        /// </summary>
        public void CollapseItem(ITunableViewModel tunable, bool recursively)
        {
            if (tunable == null)
            {
                return;
            }

            if (recursively)
            {
                this.TreeListView.CollapseItemRecursively(tunable);
            }
            else
            {
                this.TreeListView.CollapseItem(tunable);
            }
        }

        /// <summary>
        /// Expands every ancestor from the root down before expanding the item itself, so each
        /// level is open when its child is reached. Inserting at 0 builds that order: for item C
        /// under B under A the list becomes [A, B].
        /// </summary>
        public void ExpandItem(ITunableViewModel tunable, bool recursively)
        {
            if (tunable == null)
            {
                return;
            }

            ITunableViewModel parent = tunable.Parent;
            List<ITunableViewModel> parentItems = new List<ITunableViewModel>();
            while (parent != null)
            {
                parentItems.Insert(0, parent);
                parent = parent.Parent;
            }

            foreach (ITunableViewModel parentItem in parentItems)
            {
                this.TreeListView.ExpandItem(parentItem);
            }

            // With recursively set, every descendant is expanded as well; otherwise only the item
            // itself.
            if (recursively)
            {
                this.TreeListView.ExpandItemRecursively(tunable);
            }
            else
            {
                this.TreeListView.ExpandItem(tunable);
            }
        }

        /// <summary>
        /// Expands the ancestors root-first in the same way as ExpandItem so the item is visible,
        /// then selects it; the item itself is left unexpanded. A null item is ignored.
        /// </summary>
        public void SelectItem(ITunableViewModel tunable)
        {
            if (tunable == null)
            {
                return;
            }

            ITunableViewModel parent = tunable.Parent;
            List<ITunableViewModel> parentItems = new List<ITunableViewModel>();
            while (parent != null)
            {
                parentItems.Insert(0, parent);
                parent = parent.Parent;
            }

            foreach (ITunableViewModel parentItem in parentItems)
            {
                this.TreeListView.ExpandItem(parentItem);
            }

            this.TreeListView.SelectItem(tunable);
        }

        #endregion // Methods
    } // TunableStructureControl {Class}
    #endregion // TunableStructureControl {Class}
} // LORVIVIO.Metadata.View {Namespace}
