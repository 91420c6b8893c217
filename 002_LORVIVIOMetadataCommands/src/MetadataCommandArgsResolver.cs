namespace LORVIVIO.Metadata.Commands
{
    using LORVIVIO.Base.Collections;
    using LORVIVIO.Editor;
    using LORVIVIO.Metadata.Model;
    using LORVIVIO.Metadata.Model.Definitions;
    using LORVIVIO.Project.Commands;
    using LORVIVIO.Project.ViewModel;

    /// <summary>
    /// Represents the delegate that resolves a set of metadata command arguments for use by the
    /// current command action.
    /// </summary>
    /// <returns>
    /// A set of metadata command arguments that this command should be invoked with as resolved
    /// by this parameter resolver.
    /// </returns>
    public delegate MetadataCommandArgs MetadataCommandArgsResolver(CommandData commandData);
}
