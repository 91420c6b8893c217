using MetadataEditor.Resources;
using LORVIVIO.Project.ViewModel;
using LORVIVIO.Project.ViewModel.Definitions;

namespace MetadataEditor.ItemDefinitions
{
    /// <summary>
    /// Represents a collection of project definitions that are held within the collection view
    /// model. This defines their extensions and the project types that can be created from the
    /// collection view model.
    /// </summary>
    internal sealed class CollectionDefinition : ProjectCollectionDefinition
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CollectionDefinition"/> class.
        /// </summary>
        public CollectionDefinition()
        {
            // StandardProjectDefinition is the only project type registered, so it is the only
            // project kind that can be found by extension or created from this collection.
            this.AddProjectDefinition(new StandardProjectDefinition());
        }

        /// <summary>
        /// Gets the default extension that will get used for project collections.
        /// </summary>
        public override string Extension
        {
            get { return StringTable.CollectionExtension; }
        }

        /// <summary>
        /// Gets the dialog filter for this collection which lets the user know what type of
        /// project collection can be loaded.
        /// </summary>
        public override string Filter
        {
            get { return StringTable.CollectionFilter; }
        }
    } // MetadataEditor.ItemDefinitions.CollectionDefinition {Class}
} // MetadataEditor.ItemDefinitions {Namespace}
