/*
 * Checks that a document built from a parser definition reads a meta file's values, logs bad
 * input, records edits on the undo engine and writes itself back out. The constructor loads the
 * Definitions text into the dictionary, which every later load needs. Write fills the Meta
 * template with a speed value, and Load builds a Game::Car TunableStructure from the file.
 * SaveAndReload saves to a second file and loads that, so assertions see only what was persisted.
 * Get and Gears find children by the element names the meta file uses, such as "speed" for
 * m_speed.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Base.Logging.Universal;
using LORVIVIO.Editor.Model;
using LORVIVIO.Metadata.Model.Definitions;
using LORVIVIO.Metadata.Model.Tunables;
using Xunit;

namespace MetadataEditor.Tests
{
    public class MetadataTunableTests : IDisposable
    {
        /// <summary>
        /// The init values here are what later assertions expect when no valid value is read: speed
        /// 10 after a parse failure, size 16 for wheels the meta file never lists, and weight 1.5
        /// once the spare pointer changes to a plain Part.
        /// </summary>
        private const String Definitions =
            "<definitions>" +
            "  <enumeration type='Game::Colour'><constant name='Red' /><constant name='Green' /><constant name='Blue' /></enumeration>" +
            "  <structure type='Game::Part'><float name='m_weight' init='1.5' /></structure>" +
            "  <structure type='Game::Wheel' base='Game::Part'><u8 name='m_size' init='16' /></structure>" +
            "  <structure type='Game::Car' root='true'>" +
            "    <s32 name='m_speed' init='10' /><bool name='m_fast' /><string name='m_name' init='car' />" +
            "    <enum name='m_colour' type='Game::Colour' /><Vector3 name='m_position' />" +
            "    <array name='m_gears' type='atArray'><float /></array>" +
            "    <map name='m_parts' key='atHashString'><s32 /></map>" +
            "    <pointer name='m_spare' type='Game::Part' policy='owner' />" +
            "    <array name='m_wheels' type='atFixedArray' size='4'><struct type='Game::Wheel' /></array>" +
            "  </structure>" +
            "</definitions>";

        /// <summary>
        /// The {0} slot is the only format placeholder, filled with the speed text. There is no
        /// wheels element, so m_wheels is read with its defaults. The spare's type attribute
        /// selects the derived Game::Wheel structure, which holds both weight and size.
        /// </summary>
        private const String Meta =
            "<Car><speed>{0}</speed><fast>true</fast><name>Beetle</name><colour>Blue</colour>" +
            "<position x='1' y='2.5' z='-3' /><gears><Item>1.5</Item><Item>2</Item><Item>3</Item></gears>" +
            "<parts><Item key='door'>4</Item><Item key='roof'>5</Item></parts>" +
            "<spare type='Game::Wheel'><weight>7</weight><size>18</size></spare></Car>";

        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder, and
        /// Dispose removes it.
        /// </summary>
        private readonly String _dir = Path.Combine(Path.GetTempPath(), "mtt" + Guid.NewGuid().ToString("N"));

        private readonly DefinitionDictionary _dictionary = new DefinitionDictionary();

        /// <summary>
        /// This one log serves every load in a test, so HasErrors and HasWarnings reflect all reads
        /// made so far.
        /// </summary>
        private readonly IUniversalLog _log = LogFactory.CreateUniversalLog("test");

        /// <summary>
        /// Every loaded document records its edits here, including the copy that SaveAndReload
        /// creates, so Undo reverts the most recent change made to any of them.
        /// </summary>
        private readonly UndoEngine _undo = new UndoEngine();

        public MetadataTunableTests()
        {
            Directory.CreateDirectory(_dir);
            String psc = Path.Combine(_dir, "car.psc");
            File.WriteAllText(psc, Definitions);
            _dictionary.LoadFile(psc);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private TunableStructure Load(String path)
        {
            // The using disposes the reader as soon as the constructor returns, so the constructor
            // must read everything it needs before then.
            using (XmlReader reader = XmlReader.Create(path))
            {
                return new TunableStructure(_dictionary.GetStructure("Game::Car"), reader, path, _undo, _log);
            }
        }

        private TunableStructure Write(String speed)
        {
            String path = Path.Combine(_dir, "car.meta");
            File.WriteAllText(path, String.Format(Meta, speed));
            return Load(path);
        }

        private TunableStructure SaveAndReload(TunableStructure document)
        {
            // Saving to a different name from car.meta means the reload cannot pick up the
            // unedited source file.
            String path = Path.Combine(_dir, "saved.meta");
            using (FileStream stream = File.Create(path))
            {
                document.Save(stream);
            }

            return Load(path);
        }

        private static T Get<T>(ITunableParent parent, String name) where T : ITunable
        {
            // Single throws when no child or more than one child has the name, and the cast throws
            // when the kind differs; either way the test fails.
            return (T)parent.Tunables.Single(t => t.Member.MetadataName == name);
        }

        private static float[] Gears(ITunableParent document)
        {
            return Get<ArrayTunable>(document, "gears").Tunables.Cast<FloatTunable>().Select(t => t.Value).ToArray();
        }

        [Fact]
        public void ReadsTheValuesAMetaFileHolds()
        {
            TunableStructure car = Write("42");

            Assert.False(_log.HasErrors || _log.HasWarnings);
            Assert.Equal(42, Get<Signed32Tunable>(car, "speed").Value);
            Assert.True(Get<BoolTunable>(car, "fast").Value);
            Assert.Equal("Beetle", Get<StringTunable>(car, "name").Value);
            Assert.Equal("Blue", Get<EnumTunable>(car, "colour").Value);
            Vector3Tunable position = Get<Vector3Tunable>(car, "position");
            Assert.Equal(new[] { 1f, 2.5f, -3f }, new[] { position.X, position.Y, position.Z });
            Assert.Equal(new[] { 1.5f, 2f, 3f }, Gears(car));
            MapTunable parts = Get<MapTunable>(car, "parts");
            // The map's indexer, given a child tunable, returns that child's key, in the order the
            // file listed them.
            Assert.Equal(new[] { "door", "roof" }, parts.Tunables.Select(t => parts[t]));
            Assert.Equal(5, ((Signed32Tunable)parts.Tunables[1]).Value);
            PointerTunable spare = Get<PointerTunable>(car, "spare");
            Assert.Equal("Game::Wheel", spare.OwnedStructure.DataType);
            Assert.Equal(7f, Get<FloatTunable>(spare, "weight").Value);
            Assert.Equal(18, Get<Unsigned8Tunable>(spare, "size").Value);
            // A child of the structure the pointer owns still reports the document root as its
            // TunableStructure.
            Assert.Same(car, spare.Tunables[0].TunableStructure);
        }

        [Fact]
        public void ChangedValuesWithOneUndoneSaveAndReadBack()
        {
            TunableStructure car = Write("42");
            Get<Signed32Tunable>(car, "speed").Value = 99;
            Get<Vector3Tunable>(car, "position").Y = 8f;
            MapTunable parts = Get<MapTunable>(car, "parts");
            parts[parts.Tunables[0]] = "bonnet";
            Get<StringTunable>(car, "name").Value = "Golf";
            // Only the last edit, the name change, is undone, so the saved file keeps speed 99, Y
            // 8 and the key "bonnet", and the name is back to "Beetle".
            _undo.Undo();

            TunableStructure saved = SaveAndReload(car);
            Assert.Equal(99, Get<Signed32Tunable>(saved, "speed").Value);
            Assert.Equal(8f, Get<Vector3Tunable>(saved, "position").Y);
            MapTunable savedParts = Get<MapTunable>(saved, "parts");
            Assert.Equal("bonnet", savedParts[savedParts.Tunables[0]]);
            Assert.Equal("Beetle", Get<StringTunable>(saved, "name").Value);
        }

        [Fact]
        public void AValueThatDoesNotParseIsReportedAndGetsTheDefault()
        {
            // "fast" does not parse as s32, so an error is logged and speed keeps its init value
            // of 10.
            TunableStructure car = Write("fast");

            Assert.True(_log.HasErrors);
            Assert.Equal(10, Get<Signed32Tunable>(car, "speed").Value);
        }

        [Fact]
        public void AMetaFileWhoseXmlDoesNotParseIsReportedAndNotRead()
        {
            // "<42" makes the meta file malformed XML, so the constructor throws and an error is
            // also logged.
            Assert.Throws<XmlException>(() => Write("<42"));
            Assert.True(_log.HasErrors);
        }

        [Fact]
        public void AFixedArrayKeepsItsLengthWhileItsItemsEditMoveAndSave()
        {
            TunableStructure car = Write("42");
            ArrayTunable wheels = Get<ArrayTunable>(car, "wheels");
            Assert.True(wheels.HasFixedLength);
            Assert.False(Get<ArrayTunable>(car, "gears").HasFixedLength || Get<MapTunable>(car, "parts").HasFixedLength);
            Get<Unsigned8Tunable>((StructTunable)wheels.Tunables[3], "size").Value = 20;
            // Moving item 3 to index 0 turns sizes 16,16,16,20 into 20,16,16,16, and the length
            // stays four.
            wheels.MoveItem(3, 0);

            ArrayTunable saved = Get<ArrayTunable>(SaveAndReload(car), "wheels");
            Assert.Equal(new[] { 20, 16, 16, 16 }, saved.Tunables.Select(w => (int)Get<Unsigned8Tunable>((StructTunable)w, "size").Value));
        }

        [Fact]
        public void ArrayEditsAndPointerTypeChangeSaveAndReadBackAndUndo()
        {
            TunableStructure car = Write("42");
            ArrayTunable gears = Get<ArrayTunable>(car, "gears");
            ((FloatTunable)gears.InsertNewItem(1)).Value = 9f;
            PointerTunable spare = Get<PointerTunable>(car, "spare");
            // Changing the type replaces the Wheel with a new Part, so weight is the init 1.5, not
            // the 7 read from the file.
            spare.ChangePointerType(_dictionary.GetStructure("Game::Part"));

            TunableStructure saved = SaveAndReload(car);
            Assert.Equal(new[] { 1.5f, 9f, 2f, 3f }, Gears(saved));
            PointerTunable savedSpare = Get<PointerTunable>(saved, "spare");
            Assert.Equal("Game::Part", savedSpare.OwnedStructure.DataType);
            Assert.Equal(1.5f, Get<FloatTunable>(savedSpare, "weight").Value);

            // This unwinds the insert, the value set and the type change. The original Wheel comes
            // back with its weight of 7, not a fresh default.
            while (_undo.CanUndo)
            {
                _undo.Undo();
            }

            Assert.Equal(new[] { 1.5f, 2f, 3f }, Gears(car));
            Assert.Equal("Game::Wheel", spare.OwnedStructure.DataType);
            Assert.Equal(7f, Get<FloatTunable>(spare, "weight").Value);
        }
    }
}
