using System.Windows;
using LORVIVIO.Editor;
using LORVIVIO.Project.Commands.Resources;
using LORVIVIO.Project.ViewModel;

namespace LORVIVIO.Project.Commands
{

    /// <summary>
    /// 
    /// </summary>
    public sealed class OpenCommandPromptAction : LORVIVIO.Editor.ButtonAction<ProjectCommandArgs>
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="serviceProvider"></param>
        public OpenCommandPromptAction(LORVIVIO.Editor.ICommandServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="resolver"></param>
        public OpenCommandPromptAction(ProjectCommandResolver resolver)
            : base(new LORVIVIO.Editor.ParameterResolverDelegate<ProjectCommandArgs>(resolver.Invoke))
        {
        }
    } // LORVIVIO.Project.Commands.OpenCommandPromptAction {Class}
} // LORVIVIO.Project.Commands {Namespace}
