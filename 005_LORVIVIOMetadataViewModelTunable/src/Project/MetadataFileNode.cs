using System;
using System.Linq;
using System.Xml;
using LORVIVIO.Metadata.Model.Definitions;
using LORVIVIO.Metadata.Model.Tunables;
using LORVIVIO.Metadata.ViewModel.Tunables;
using LORVIVIO.Project.Model;
using LORVIVIO.Project.ViewModel;

namespace LORVIVIO.Metadata.ViewModel.Project
{
    /// <summary>
    /// A .meta file in a standard project; it creates the content of the document it is opened in.
    /// </summary>
    public sealed class MetadataFileNode : FileNode, ICreatesDocumentContent, ICreateDocumentContentController
    {
        #region Constructors
        public MetadataFileNode(IHierarchyNode parent, ProjectItem item)
            : base(parent, item)
        {
        }
        #endregion

        #region Properties
        public ICreateDocumentContentController CreateDocumentContentController
        {
            get { return this; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reads this file against the project's definitions into an undoable structure; problems go to the log.
        /// </summary>
        public object CreateContent(HierarchyNode node, CreateContentArgs e)
        {
            StandardProjectNode project = (StandardProjectNode)ParentProject;
            project.EnsureDefinitionsAreLoaded();
            using (XmlReader reader = XmlReader.Create(FullPath))
            {
                // The root element is named after the root structure's metadata name.
                reader.MoveToContent();
                IStructure definition = project.MetadataDefinitions.Structures.FirstOrDefault(
                    s => s.MetadataName == reader.LocalName);
                if (definition == null)
                {
                    throw new NotSupportedException(
                        String.Format("No structure with the metadata name '{0}' is defined.", reader.LocalName));
                }

                TunableStructure structure = new TunableStructure(definition, reader, FullPath, e.UndoEngine, e.Log);
                return new TunableStructureViewModel(structure);
            }
        }
        #endregion
    } // LORVIVIO.Metadata.ViewModel.Project.MetadataFileNode {Class}
} // LORVIVIO.Metadata.ViewModel.Project {Namespace}
