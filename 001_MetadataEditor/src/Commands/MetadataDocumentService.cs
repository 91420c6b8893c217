using System.Windows;
using LORVIVIO.Base.Logging;
using LORVIVIO.Editor;
using LORVIVIO.Editor.SharedCommands;
using LORVIVIO.Metadata.View;
using LORVIVIO.Metadata.ViewModel.Tunables;
using LORVIVIO.Project.Commands;

namespace MetadataEditor.Commands
{
    /// <summary>
    /// Interaction logic for MetadataDocumentService.cs
    /// </summary>
    public class MetadataDocumentService : DocumentManagerService
    {
        #region Constructor(s)
        /// <summary>
        /// Initialises a new instance of the <see cref="MetadataDocumentService"/> class.
        /// </summary>
        /// <param name="serviceProvider">
        /// The service provider that is used to retrieve the services this service needs.
        /// </param>
        public MetadataDocumentService(ICommandServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }
        #endregion // Constructor(s)

        #region Overrides
        /// <summary>
        /// When overridden in a derived class, gets the user interface control that represents
        /// the documents content.
        /// </summary>
        /// <param name="content">The object that contains the documents content.</param>
        /// <returns>
        /// A user control that hosts the necessary controls for viewing and manipulating the
        /// content for this document.
        /// </returns>
        public override FrameworkElement GetControlForDocument(object content)
        {
            // The "as" cast yields null when content is not a TunableStructureViewModel, so the
            // control is then built with a null view model rather than this method throwing.
            return new TunableStructureControl(content as TunableStructureViewModel);
        }
        #endregion // Overrides
    } // MetadataDocumentService {Class}
} // MetadataEditor.Commands {Namespace}
