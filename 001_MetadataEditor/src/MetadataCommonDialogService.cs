using LORVIVIO.Editor;

namespace MetadataEditor
{
    /// <summary>
    /// The common file dialogs of the metadata editor: opening one or several files, saving a
    /// file and handling a read-only save target, as the framework dialogs do them.
    /// </summary>
    public class MetadataCommonDialogService : CommonDialogService
    {
    } // MetadataEditor.MetadataCommonDialogService {Class}
} // MetadataEditor {Namespace}
