/*
 * Checks that the move-up and delete commands edit an s32 list in a small Level document, and that
 * each command is undone in one step. The constructor writes a definition with a size member and a
 * list, then loads a document whose list is 1, 2, 3. Args wraps the chosen list children in Item
 * view models and passes the shared undo engine. Item gives the commands only a tunable to act on.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Model;
using LORVIVIO.Metadata.Commands;
using LORVIVIO.Metadata.Model.Definitions;
using LORVIVIO.Metadata.Model.Tunables;
using LORVIVIO.Metadata.ViewModel.Tunables;
using Xunit;

namespace MetadataEditor.Tests
{
    /// <summary>
    /// The tunable view models derive from a base with PresentationCore types in virtual members,
    /// which Mono cannot load, so the 002 actions get a plain view model here.
    /// </summary>
    public class MetadataViewModelTests : IDisposable
    {
        private readonly String _dir = Path.Combine(Path.GetTempPath(), "mvt" + Guid.NewGuid().ToString("N"));

        private readonly UndoEngine _undo = new UndoEngine();

        private readonly TunableStructure _document;

        public MetadataViewModelTests()
        {
            Directory.CreateDirectory(_dir);
            String psc = Path.Combine(_dir, "a.psc");
            File.WriteAllText(psc, "<definitions><structure type='Game::Level' root='true'><s32 name='m_size' />" +
                "<array name='m_list' type='atArray'><s32 /></array></structure></definitions>");
            DefinitionDictionary definitions = new DefinitionDictionary();
            definitions.LoadFile(psc);
            String meta = Path.Combine(_dir, "a.meta");
            File.WriteAllText(meta, "<Level><size>5</size><list><Item>1</Item><Item>2</Item><Item>3</Item></list></Level>");
            using (XmlReader reader = XmlReader.Create(meta))
            {
                _document = new TunableStructure(definitions.GetStructure("Game::Level"), reader, meta, _undo, LogFactory.CreateUniversalLog("test"));
            }
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private ArrayTunable List
        {
            // Index 1 depends on the definition declaring m_size before m_list.
            get { return (ArrayTunable)_document.Tunables[1]; }
        }

        private int[] Values
        {
            get { return List.Tunables.Cast<Signed32Tunable>().Select(t => t.Value).ToArray(); }
        }

        /// <summary>
        /// Indices are read against the list as it stands now, so after the move, Args(0, 1)
        /// selects the values 1 and 3.
        /// </summary>
        private MetadataCommandArgs Args(params int[] indices)
        {
            return new MetadataCommandArgs
            {
                SelectedTunables = indices.Select(i => new Item(List.Tunables[i])).ToList(),
                UndoEngine = _undo,
            };
        }

        [Fact]
        public void MoveAndDeleteActionsEditTheListAndEachUndoesInOneStep()
        {
            // The resolver returns null for any data. Each action is handed its args directly.
            MetadataCommandArgsResolver resolver = data => null;
            MoveMetadataItemUpAction up = new MoveMetadataItemUpAction(resolver);
            // The first item has nothing above it, so it cannot move up.
            Assert.False(up.CanExecute(Args(0)));

            // Moving index 2, value 3, up one place gives 1, 3, 2.
            up.Execute(Args(2));
            Assert.Equal(new[] { 1, 3, 2 }, Values);
            // Deleting indices 0 and 1 of 1, 3, 2 leaves only 2.
            new DeleteTunableAction(resolver).Execute(Args(0, 1));
            Assert.Equal(new[] { 2 }, Values);

            // A single Undo restores both deleted items in their places. The second Undo reverts
            // the move.
            _undo.Undo();
            Assert.Equal(new[] { 1, 3, 2 }, Values);
            _undo.Undo();
            Assert.Equal(new[] { 1, 2, 3 }, Values);
        }

        /// <summary>
        /// Only Tunable and Model carry data, and both return the wrapped tunable. Every other
        /// member returns null or false, and ResetValueToDefault does nothing.
        /// </summary>
        private sealed class Item : ITunableViewModel
        {
            public Item(ITunable tunable)
            {
                Tunable = tunable;
            }

            public ITunable Tunable { get; private set; }

            public IModel Model { get { return Tunable; } }

            public bool IsExpandable { get { return false; } }

            public MapKeyViewModel MapKey { get; set; }

            public ITunableViewModel Parent { get { return null; } }

            public String Text { get { return null; } }

            public String TypeValue { get { return null; } }

            public ITunableViewModel this[int index] { get { return null; } }

            public ITunableViewModel this[ITunable model] { get { return null; } }

            public void ResetValueToDefault()
            {
            }
        }
    }
}
