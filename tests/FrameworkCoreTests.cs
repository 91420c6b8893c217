using System;
using System.Collections.ObjectModel;
using System.Linq;
using LORVIVIO.Editor.Model;
using LORVIVIO.Editor.View;
using Xunit;

namespace MetadataEditor.Tests
{
    public class FrameworkCoreTests
    {
        private sealed class Item : ModelBase
        {
            private String _name;
            private String _size;

            public Item(UndoEngine engine)
            {
                UndoEngine = engine;
            }

            public String Name
            {
                get { return _name; }
                set { SetProperty(ref _name, value, "Name"); }
            }

            // Stored as text, as the definitions do: undo must go through the typed property.
            public int Size
            {
                get { return _size == null ? 0 : Int32.Parse(_size); }
                set { SetProperty(ref _size, value.ToString(), new[] { "Size", "Label" }); }
            }

            public override object DeepClone()
            {
                return new Item(UndoEngine) { Name = Name, Size = Size };
            }
        }

        private sealed class Doubler : CollectionConverter<int, String>
        {
            public Doubler(ObservableCollection<int> source)
                : base(source, i => (i * 2).ToString())
            {
            }
        }

        [Fact]
        public void BatchIsUndoneAndRedoneAsOneStepAndSaveMarksClean()
        {
            UndoEngine engine = new UndoEngine();
            Item item = new Item(engine) { Name = "a" };
            engine.PushCleanDirtyState();

            using (new UndoRedoBatch(engine))
            {
                item.Name = "b";
                item.Size = 7;
                item.Name = "c";
            }

            Assert.True(engine.IsDirty);
            engine.Undo();
            Assert.Equal("a", item.Name);
            Assert.Equal(0, item.Size);
            Assert.False(engine.IsDirty);
            Assert.True(engine.CanRedo);

            engine.Redo();
            Assert.Equal("c", item.Name);
            Assert.Equal(7, item.Size);
            Assert.True(engine.IsDirty);

            // A new edit after undoing past the saved state can never return to it.
            engine.PushCleanDirtyState();
            engine.Undo();
            item.Name = "d";
            engine.Undo();
            Assert.Equal("a", item.Name);
            Assert.True(engine.IsDirty);
            Assert.True(engine.CanRedo);
        }

        [Fact]
        public void ConverterFollowsSourceChanges()
        {
            ObservableCollection<int> source = new ObservableCollection<int> { 1, 2, 3 };
            Doubler target = new Doubler(source);
            int events = 0;
            target.CollectionChanged += (s, e) => events++;

            source.Insert(1, 5);
            source.RemoveAt(3);
            source.Move(0, 2);
            source[0] = 4;

            Assert.Equal(source.Select(i => (i * 2).ToString()), target.ToList());
            Assert.Equal(4, events);
        }
    }
}
