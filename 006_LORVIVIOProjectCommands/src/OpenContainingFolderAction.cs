using System.Windows;
using LORVIVIO.Editor;

namespace LORVIVIO.Project.Commands
{

    /// <summary>
    /// 
    /// </summary>
    public sealed class OpenContainingFolderAction : LORVIVIO.Editor.ButtonAction<ProjectCommandArgs>
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="serviceProvider"></param>
        public OpenContainingFolderAction(LORVIVIO.Editor.ICommandServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="resolver"></param>
        public OpenContainingFolderAction(ProjectCommandResolver resolver)
            : base(new LORVIVIO.Editor.ParameterResolverDelegate<ProjectCommandArgs>(resolver.Invoke))
        {
        }
    } // LORVIVIO.Project.Commands.OpenContainingFolderAction {Class}
} // LORVIVIO.Project.Commands {Namespace}
