using LORVIVIO.Editor;

namespace LORVIVIO.Project.Commands
{
    /// <summary>
    /// Represents a method that can be used to resolve the command args parameter
    /// from the command data context.
    /// </summary>
    public delegate BuildProjectCommandArgs BuildProjectCommandResolver(CommandData commandData);
} // LORVIVIO.Project.Commands {Namespace}
