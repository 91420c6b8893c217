using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Editor.Model;
using LORVIVIO.Metadata.Model.Definitions;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// Creates, reads and writes the tunables of a structure's members.
    /// </summary>
    internal static class TunableXml
    {
        #region Constants
        /// <summary>
        /// Log text for an element that is not a member: {0}=location, {1}=element, {2}=structure.
        /// </summary>
        private const String UnknownMemberWarning = "{0}: '{1}' is not a member of '{2}' and is ignored.";
        #endregion

        #region Methods
        /// <summary>
        /// Creates a tunable with initial values for each member, base members first; none for a null structure.
        /// </summary>
        public static List<ITunable> CreateTunables(IStructure structure, ITunableParent parent)
        {
            return GetMembers(structure)
                .Select(m => m.CreateTunable(parent))
                .Where(t => t != null)
                .ToList();
        }

        /// <summary>
        /// Gets the "file(line,position)" text of the node the reader is on.
        /// </summary>
        public static String GetLocation(XmlReader reader)
        {
            IXmlLineInfo info = reader as IXmlLineInfo;
            int line = info != null ? info.LineNumber : 0;
            int position = info != null ? info.LinePosition : 0;
            return new FileLocation(line, position, reader.BaseURI).ToString();
        }

        /// <summary>
        /// Reads the members' tunables from the child elements of the reader's element, leaving the reader after it.
        /// </summary>
        public static List<ITunable> ReadTunables(IStructure structure, XmlReader reader, ITunableParent parent, ILog log)
        {
            if (structure == null)
            {
                reader.Skip();
                return new List<ITunable>();
            }

            List<IMember> members = GetMembers(structure);
            ITunable[] tunables = new ITunable[members.Count];
            XmlChildReader.ReadChildren(reader, child =>
            {
                int index = members.FindIndex(m => m.MetadataName == child.LocalName);
                if (index < 0 || tunables[index] != null)
                {
                    log.Warning(UnknownMemberWarning, GetLocation(child), child.LocalName, structure.DataType);
                    return false;
                }

                tunables[index] = members[index].CreateTunable(child, parent, log);
                return tunables[index] != null;
            });

            return tunables
                .Select((t, i) => t ?? members[i].CreateTunable(parent))
                .Where(t => t != null)
                .ToList();
        }

        /// <summary>
        /// Writes one element per tunable, skipping default ones unless serialiseDefaultTunables.
        /// </summary>
        public static void WriteTunables(XmlWriter writer, IEnumerable<ITunable> tunables, Boolean serialiseDefaultTunables)
        {
            foreach (ITunable tunable in tunables)
            {
                if (serialiseDefaultTunables || !tunable.HasDefaultValue)
                {
                    WriteTunable(writer, tunable, serialiseDefaultTunables, null);
                }
            }
        }

        /// <summary>
        /// Writes the element of one tunable, with a key attribute when the key is not null.
        /// </summary>
        public static void WriteTunable(XmlWriter writer, ITunable tunable, Boolean serialiseDefaultTunables, String key)
        {
            writer.WriteStartElement(tunable.Member.MetadataName);
            if (key != null)
            {
                writer.WriteAttributeString(MapTunable.XmlKeyAttr, key);
            }

            tunable.Serialise(writer, serialiseDefaultTunables);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Gets the instanced members of the structure, base structure members first.
        /// </summary>
        private static List<IMember> GetMembers(IStructure structure)
        {
            if (structure == null)
            {
                return new List<IMember>();
            }

            return structure.AllMembers.Where(m => m.CanBeInstanced).ToList();
        }
        #endregion
    } // TunableXml
} // LORVIVIO.Metadata.Model.Tunables
