using LORVIVIO.Project.Model;
using Xunit;

namespace MetadataEditor.Tests
{
    public class ProjectModelTests
    {
        [Fact]
        public void LoadExceptionNamesElementAndPath()
        {
            ProjectLoadException ex = ProjectLoadException.MissingInclude("Project", "c:/a.metaprojs");
            Assert.Contains("Project", ex.Message);
            Assert.Contains("c:/a.metaprojs", ex.Message);
            Assert.Equal("c:/a.metaprojs", ex.FullPath);
        }
    }
}
