/*
 * Tests that load definition files written to a temporary directory into a DefinitionDictionary,
 * check the structures, enumerations, constants and members it resolves, and check that validation
 * reports faults only after a faulty file is added. Each test instance creates its own directory
 * in the constructor, and Dispose deletes it with all its files; xUnit runs Dispose after every
 * test. Write saves one file there and returns its full path, which the load calls then use.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using LORVIVIO.Base.Logging;
using LORVIVIO.Base.Logging.Universal;
using LORVIVIO.Editor.Model;
using LORVIVIO.Metadata.Model.Definitions;
using LORVIVIO.Metadata.Model.Definitions.Members;
using Xunit;

namespace MetadataEditor.Tests
{
    public class MetadataDefinitionTests : IDisposable
    {
        private const String Types =
            "<definitions>" +
            "  <constant name='WHEELS' value='4' />" +
            "  <enumeration type='Game::Colour'>" +
            "    <constant name='Red' /><constant name='Green' value='4' /><constant name='Blue' />" +
            "    <constant name='Mix' value='Red|Blue' />" +
            "  </enumeration>" +
            "</definitions>";

        private const String Vehicles =
            "<definitions>" +
            "  <structure type='Game::Vehicle'><float name='m_mass' init='2.5' min='0' /></structure>" +
            "  <structure type='Game::Car' base='Game::Vehicle' root='true' category='Vehicles.Cars'>" +
            "    <array name='m_wheels' type='atFixedArray' size='WHEELS' addGroupWidget='false'><struct type='Game::Vehicle' /></array>" +
            "    <!-- a comment --><unknownKind name='x' />" +
            "    <enum name='m_colour' type='Colour' init='Blue' />" +
            "    <map name='m_parts' key='u8'><pointer type='Vehicle' policy='link' /></map>" +
            "  </structure>" +
            "</definitions>";

        /// <summary>
        /// A new GUID for each instance gives every test its own directory, so tests never see each
        /// other's files.
        /// </summary>
        private readonly String _dir = Path.Combine(Path.GetTempPath(), "mdt" + Guid.NewGuid().ToString("N"));

        public MetadataDefinitionTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private String Write(String name, String text)
        {
            String path = Path.Combine(_dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public async Task LoadsDefinitionsOfSeveralFiles()
        {
            String types = Write("types.psc", Types);
            String vehicles = Write("vehicles.psc", Vehicles);
            DefinitionDictionary dictionary = new DefinitionDictionary();
            // Both files load at the same time, then vehicles loads again; the counts that follow
            // expect two structures, so the repeated load must not add duplicates.
            await Task.WhenAll(dictionary.LoadFileAsync(types), dictionary.LoadFileAsync(vehicles));
            dictionary.LoadFile(vehicles);

            Assert.Equal(2, dictionary.Structures.Count);
            Assert.Single(dictionary.Enumerations);
            Assert.Single(dictionary.Constants);
            Assert.Single(dictionary.GetConstantsFromFile(types));
            Assert.Equal(2, dictionary.GetStructuresFromFile(vehicles).Count);

            IStructure car = dictionary.GetStructure("Game::Car");
            // The short name "Vehicle" is expected to resolve to the same object as
            // "Game::Vehicle".
            IStructure vehicle = dictionary.GetStructure("Vehicle");
            Assert.Same(vehicle, car.BaseStructure);
            Assert.Same(car, vehicle.ImmediateDescendants.Single());
            Assert.True(car.IsRootStructure);
            Assert.Equal("Car", car.MetadataName);
            // The inherited m_mass comes before Car's own members, and the comment and the
            // unknownKind element add no member.
            Assert.Equal(new[] { "m_mass", "m_wheels", "m_colour", "m_parts" }, car.AllMembers.Select(m => m.Name));

            // Members holds only Car's own three members, so indexes 0 to 2 are m_wheels, m_colour
            // and m_parts.
            ArrayMember wheels = (ArrayMember)car.Members[0];
            Assert.Equal(4, wheels.Size);
            Assert.False(wheels.AddGroupWidgets);
            Assert.Same(vehicle, ((StructMember)wheels.ElementType).ReferencedStructure);
            Assert.Equal(2.5f, ((FloatMember)vehicle.Members[0]).InitialValue);
            EnumMember colour = (EnumMember)car.Members[1];
            // Red has no value and gets 0, Green is set to 4, and Blue follows it with 5; Mix is
            // Red|Blue, which is 0|5 = 5.
            Assert.Equal(new long[] { 0, 4, 5, 5 }, colour.Source.EnumConstants.Select(c => c.Value));
            MapMember parts = (MapMember)car.Members[2];
            Assert.Equal(KeyType.Unsigned8, parts.Key);
            Assert.False(((PointerMember)parts.ElementType).OwnsObject);

            ((MemberBase)vehicle.Members[0]).Name = "m_weight";
            Assert.Equal("weight", vehicle.Members[0].MetadataName);
        }

        [Fact]
        public void ValidateReportsFaultsOnlyInBadDefinitions()
        {
            DefinitionDictionary dictionary = new DefinitionDictionary();
            dictionary.LoadFile(Write("types.psc", Types));
            dictionary.LoadFile(Write("vehicles.psc", Vehicles));
            IUniversalLog log = LogFactory.CreateUniversalLog("test");
            // The same log receives both validation runs, so the check on the second run shows
            // errors were added after this clean first run.
            Assert.False(dictionary.Validate(log, true).HasErrors);
            Assert.False(log.HasErrors);

            // The bad file defines Game::Car a second time, gives Boat the unknown base Ship, and
            // holds a float without a name and a struct of the unknown type Nope.
            dictionary.LoadFile(Write("bad.psc",
                "<definitions>" +
                "  <structure type='Game::Car' />" +
                "  <structure type='Boat' base='Ship'><float /><u8 name='m_b' init='300' /><struct name='m_s' type='Nope' /></structure>" +
                "</definitions>"));
            ValidationResult result = dictionary.Validate(log, true);
            String[] errors = result.Errors.Select(e => e.Message).ToArray();
            // Four errors are expected, three of them naming Game::Car, Ship and Nope; the u8 init
            // of 300 gives only a warning.
            Assert.Equal(4, errors.Length);
            Assert.Contains(errors, e => e.Contains("Game::Car"));
            Assert.Contains(errors, e => e.Contains("Ship"));
            Assert.Contains(errors, e => e.Contains("Nope"));
            Assert.Contains(result.Warnings, w => w.Message.Contains("300"));
            Assert.True(log.HasErrors);
        }
    }
}
