namespace LORVIVIO.Project.Commands
{
    /// <summary>
    /// Represents the information a build command uses during its execute and can execute routines.
    /// </summary>
    public class BuildProjectCommandArgs
    {
    } // LORVIVIO.Project.Commands.BuildProjectCommandArgs {Class}
} // LORVIVIO.Project.Commands {Namespace}
