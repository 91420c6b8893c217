using System;
using System.Resources;
using LORVIVIO.Project.Commands;
using Xunit;

namespace MetadataEditor.Tests
{
    /// <summary>
    /// The project actions run through ProjectCollectionNode, HierarchyNode and
    /// DocumentManagerService (GetControlForDocument returns a FrameworkElement), none of which
    /// loads under Mono; only the string table the actions format their messages from is tested.
    /// </summary>
    public class ProjectCommandTests
    {
        [Fact]
        public void MessagesResolveWithTheArgumentsTheActionsPass()
        {
            ResourceManager table = new ResourceManager(
                "LORVIVIO.Project.Commands.Resources.StringTable", typeof(ProjectCommandArgs).Assembly);

            // OpenFileFromProjectAction and OpenProjectPropertiesAction both pass (path, error).
            String parsing = String.Format(table.GetString("FailedFileParsing"), "c:/a.meta", "bad xml");
            Assert.Contains("c:/a.meta", parsing);
            Assert.Contains("bad xml", parsing);

            foreach (String key in new[] { "FileMissingMsg", "SaveFailedMsg", "UpdateMsg", "AddExistingOpenedFileMsg", "AddExistingFileWarningMsg", "AddExistingFileErrorMsg" })
            {
                Assert.Contains("a.meta", String.Format(table.GetString(key), "a.meta"));
            }
        }
    }
}
