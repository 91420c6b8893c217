using System.Diagnostics;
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

        /// <summary>
        /// Opens a command prompt whose working directory is the folder of the selected item.
        /// </summary>
        /// <param name="args">
        /// The parameter that the execution should be based off.
        /// </param>
        public override void Execute(ProjectCommandArgs args)
        {
            string folder = OpenContainingFolderAction.GetSelectedFolder(args);
            if (folder != null)
            {
                ProcessStartInfo startInfo = new ProcessStartInfo("cmd.exe");
                startInfo.WorkingDirectory = folder;
                Process.Start(startInfo);
            }
        }
    } // LORVIVIO.Project.Commands.OpenCommandPromptAction {Class}
} // LORVIVIO.Project.Commands {Namespace}
