using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Editor.Model;
using LORVIVIO.Metadata.Model.Definitions;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// One metadata document: the tunables of a root structure's members, under its MetadataName element.
    /// </summary>
    public class TunableStructure : ModelBase, ITunableParent
    {
        #region Constants
        /// <summary>
        /// Log text for a file that cannot be read: {0}=location, {1}=message.
        /// </summary>
        private const String ReadError = "{0}: {1} The file is not opened.";

        /// <summary>
        /// Log text for a root element of another name: {0}=location, {1}=found, {2}=expected.
        /// </summary>
        private const String RootNameWarning = "{0}: the root element is '{1}' where '{2}' is expected.";
        #endregion

        #region Private Fields
        private readonly String _basePath;

        private readonly IStructure _definition;

        private readonly ReadOnlyObservableCollection<ITunable> _tunables;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new document whose tunables hold their initial values.
        /// </summary>
        public TunableStructure(IStructure definition, String basePath, UndoEngine undoEngine)
        {
            _definition = definition;
            _basePath = basePath;
            this.UndoEngine = undoEngine;
            _tunables = Wrap(TunableXml.CreateTunables(definition, this));
        }

        /// <summary>
        /// Initialises a new document from a .meta reader; problems are reported to the log, and XML that does not parse also throws.
        /// </summary>
        public TunableStructure(IStructure definition, XmlReader reader, String basePath, UndoEngine undoEngine, ILog log)
        {
            _definition = definition;
            _basePath = basePath;
            this.UndoEngine = undoEngine;
            List<ITunable> tunables;
            try
            {
                reader.MoveToContent();
                if (reader.LocalName != definition.MetadataName)
                {
                    log.Warning(RootNameWarning, TunableXml.GetLocation(reader), reader.LocalName, definition.MetadataName);
                }

                tunables = TunableXml.ReadTunables(definition, reader, this, log);
            }
            catch (XmlException ex)
            {
                log.Error(ReadError, TunableXml.GetLocation(reader), ex.Message);
                throw;
            }

            _tunables = Wrap(tunables);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the path of the document's file.
        /// </summary>
        public String BasePath
        {
            get { return _basePath; }
        }

        /// <summary>
        /// Gets the root structure.
        /// </summary>
        public IStructure Definition
        {
            get { return _definition; }
        }

        /// <summary>
        /// Gets the tunables of the root structure's members.
        /// </summary>
        public ReadOnlyObservableCollection<ITunable> Tunables
        {
            get { return _tunables; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Makes a copy, with no undo engine, by saving and reading back.
        /// </summary>
        public override Object DeepClone()
        {
            MemoryStream stream = new MemoryStream();
            this.Save(stream);
            stream.Position = 0;
            using (XmlReader reader = XmlReader.Create(stream))
            {
                return new TunableStructure(_definition, reader, _basePath, null, LogFactory.CreateUniversalLog("Clone"));
            }
        }

        /// <summary>
        /// Writes the whole document to the stream, every tunable included, and leaves the stream open.
        /// </summary>
        public void Save(Stream stream)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = new UTF8Encoding(false);
            using (XmlWriter writer = XmlWriter.Create(stream, settings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement(_definition.MetadataName);
                TunableXml.WriteTunables(writer, _tunables, true);
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }

        /// <summary>
        /// Wraps the tunables in a read-only observable collection.
        /// </summary>
        private static ReadOnlyObservableCollection<ITunable> Wrap(List<ITunable> tunables)
        {
            return new ReadOnlyObservableCollection<ITunable>(new ObservableCollection<ITunable>(tunables));
        }
        #endregion
    } // TunableStructure
} // LORVIVIO.Metadata.Model.Tunables
