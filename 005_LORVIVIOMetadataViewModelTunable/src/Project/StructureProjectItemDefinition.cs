/*
 * Describes a new-file item type for one metadata structure. Its name and default name come from
 * the structure's short data type and its description from the full data type. Both Extension and
 * Type return the extension given to the constructor. The Template property builds a fresh tunable
 * structure from the definition with no reader and serializes it, so the bytes are produced again
 * on every read.
 */
using System;
using System.IO;
using System.Windows.Media.Imaging;
using LORVIVIO.Metadata.Model.Definitions;
using LORVIVIO.Metadata.Model.Tunables;
using LORVIVIO.Project.ViewModel.Definitions;

namespace LORVIVIO.Metadata.ViewModel.Project
{
    /// <summary>
    /// The item definition of a new file of one structure; its template holds the structure's default values.
    /// </summary>
    public sealed class StructureProjectItemDefinition : ProjectItemDefinition
    {
        #region Fields
        private String _extension;

        private IStructure _structure;
        #endregion

        #region Constructors
        public StructureProjectItemDefinition(IStructure structure, String extension)
        {
            _structure = structure;
            _extension = extension;
        }
        #endregion

        #region Properties
        public override String DefaultName
        {
            get { return _structure.ShortDataType; }
        }

        public override String Description
        {
            get { return _structure.DataType; }
        }

        public override String Extension
        {
            get { return _extension; }
        }

        public override BitmapSource Icon
        {
            get { return null; }
        }

        public override String Name
        {
            get { return _structure.ShortDataType; }
        }

        public override Byte[] Template
        {
            get
            {
                MemoryStream stream = new MemoryStream();
                // Passing null for the reader and path builds the structure without reading any
                // file; the template is whatever Save writes for that freshly built structure.
                new TunableStructure(_structure, null, null).Save(stream);
                // ToArray copies the whole buffer regardless of the stream position, so no rewind
                // is needed after Save.
                return stream.ToArray();
            }
        }

        public override String Type
        {
            get { return _extension; }
        }
        #endregion
    } // LORVIVIO.Metadata.ViewModel.Project.StructureProjectItemDefinition {Class}
} // LORVIVIO.Metadata.ViewModel.Project {Namespace}
