namespace LORVIVIO.Project.ViewModel.Definitions
{
    /// <summary>
    /// Describes a kind of file that can be added to a project, with the template of a new one.
    /// </summary>
    public abstract class ProjectItemDefinition : FileDefinitionBase
    {
    } // ProjectItemDefinition
} // LORVIVIO.Project.ViewModel.Definitions
