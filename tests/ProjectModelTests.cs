/*
 * Checks the project model. A collection and its projects save to one file per level and load
 * back. Relative Include paths are rebased when items, folders or the collection move. Malformed
 * files raise ProjectLoadException. Folder and file names are kept unique, and folder renames
 * carry through to the items under them. SaveAllLevels writes every level that has an extension,
 * and each test works in its own temporary folder, removed in Dispose.
 */
using System;
using System.IO;
using System.Linq;
using LORVIVIO.Project.Model;
using Xunit;

namespace MetadataEditor.Tests
{
    public class ProjectModelTests : IDisposable
    {
        private readonly String _dir = Path.Combine(Path.GetTempPath(), "pmt" + Guid.NewGuid().ToString("N"));

        public ProjectModelTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Writes every level with a file of its own, as the document manager does.
        /// </summary>
        private static void SaveAllLevels(Project project, String path)
        {
            // Levels without an extension attribute are skipped. Save must return true for every
            // level that is written.
            foreach (MetadataLevel level in Enum.GetValues(typeof(MetadataLevel)))
            {
                String extension = MetadataLevelUtil.GetExtensionAttribute(level);
                if (extension != null)
                {
                    // The file name is the given path with the level's extension appended.
                    using (FileStream file = File.Create(path + extension))
                    {
                        Assert.True(project.Save(file, level));
                    }
                }
            }
        }

        [Fact]
        public void CollectionAndProjectSaveAndLoadBack()
        {
            ProjectCollection collection = new ProjectCollection();
            collection.FullPath = Path.Combine(_dir, "c.metaprojs");
            // Metadata is set at Machine, None and NonVolatile levels, so the round trip only
            // works if every level's file is saved and read back.
            collection.AddNewProjectItem("Folder", "Group").SetMetadata("UniqueIdentifier", "g1", MetadataLevel.Machine);
            // This relative Include is resolved against the collection's folder, giving
            // _dir/a/a.metaproj, which is checked after the reload.
            Project first = (Project)collection.AddNewProjectItem("Project", Path.Combine("a", "a.metaproj"));
            first.SetMetadata("Filter", "Group", MetadataLevel.None);
            collection.AddNewProjectItem("Project", Path.Combine(_dir, "b.metaproj"));
            first.SetProperty("DefinitionRoot", "defs");
            first.AddNewProjectItem("File", "x.meta").SetMetadata("Filter", "Sub", MetadataLevel.NonVolatile);
            first.AddNewProjectItem("DynamicFolder", "").SetMetadata("Recursive", "True", MetadataLevel.NonVolatile);
            // The folder must exist before the first project's files are created inside it.
            Directory.CreateDirectory(Path.Combine(_dir, "a"));
            SaveAllLevels(collection, collection.FullPath);
            SaveAllLevels(first, first.FullPath);

            collection.Unload();
            Assert.Null(collection.Name);
            String cwd = Environment.CurrentDirectory;
            try
            {
                // A collection named on the command line may be relative to the working directory.
                Environment.CurrentDirectory = _dir;
                // The working directory is restored in finally, so a failed load cannot leave it
                // pointing at the temporary folder.
                collection.Load("c.metaprojs");
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
            }

            // Name is the file name without its extension.
            Assert.Equal("c", collection.Name);
            Assert.Equal("g1", collection["Folder"].Single().GetMetadata("UniqueIdentifier"));
            Project[] projects = collection["Project"].Cast<Project>().ToArray();
            Assert.Equal(2, projects.Length);
            Assert.Equal("Group", projects[0].GetMetadata("Filter"));
            Assert.Equal(Path.Combine(_dir, "a", "a.metaproj"), projects[0].GetMetadata("fullpath"));
            Assert.Equal(Path.Combine(_dir, "b.metaproj"), projects[1].FullPath);

            // Loading the collection does not fill in the projects' contents, so each project file
            // is loaded on its own.
            projects[0].Load(projects[0].FullPath);
            // DefinitionRoot "defs" resolves against the project's folder, not the collection's.
            Assert.Equal(Path.Combine(_dir, "a", "defs"), projects[0].GetPropertyAsFullPath("DefinitionRoot"));
            // "X.META" finds the item added as "x.meta", so Find ignores case.
            Assert.Equal("Sub", projects[0].Find("X.META").GetMetadata("Filter"));
            ProjectItem dynamic = projects[0]["DynamicFolder"].Single();
            Assert.True(dynamic.GetMetadataAsBool("Recursive", false));
            // The DynamicFolder's empty Include resolves to the project's own folder.
            Assert.Equal(Path.Combine(_dir, "a"), dynamic.GetMetadata("FullPath"));
            // Setting FullPath rewrites Include relative to the collection, here b/a.metaproj.
            projects[0].FullPath = Path.Combine(_dir, "b", "a.metaproj");
            Assert.Equal(Path.Combine("b", "a.metaproj"), projects[0].Include);
        }

        [Fact]
        public void MovedAndRemovedItemsSaveAndRebase()
        {
            ProjectCollection collection = new ProjectCollection();
            collection.FullPath = Path.Combine(_dir, "c.metaprojs");
            Project a = (Project)collection.AddNewProjectItem("Project", Path.Combine("a", "a.metaproj"));
            Project b = (Project)collection.AddNewProjectItem("Project", "b.metaproj");
            ProjectItem file = a.AddNewProjectItem("File", "x.meta");
            ProjectItem folder = b.AddNewProjectItem("Folder", "F");

            // Project b is in _dir and project a is in _dir/a, so the moved file's Include becomes
            // a/x.meta, which is checked after the reload.
            file.ChangeProjectScope(b);
            file.ChangeParent(folder);
            // Removing the folder keeps its file, which is still the only item after the reload
            // and keeps Filter "F".
            b.RemoveProjectItem(folder);
            Assert.Null(a.Find("x.meta"));
            SaveAllLevels(b, b.FullPath);
            b.Load(b.FullPath);
            ProjectItem moved = b.Items.Single();
            Assert.Equal(Path.Combine("a", "x.meta"), moved.Include);
            Assert.Equal("F", moved.GetMetadata("Filter"));
            // Moving the item to the project root clears its Filter.
            moved.ChangeParent(b);
            Assert.Null(moved.GetMetadata("Filter"));

            // Moving the collection into sub rebases each project's Include, so a's becomes
            // ../a/a.metaproj.
            collection.FullPath = Path.Combine(_dir, "sub", "c.metaprojs");
            Assert.Equal(Path.Combine("..", "a", "a.metaproj"), a.Include);
        }

        [Fact]
        public void MovedFolderTakesItsItemsAndPath()
        {
            Project a = new Project { FullPath = Path.Combine(_dir, "a.metaproj") };
            Project b = new Project { FullPath = Path.Combine(_dir, "b", "b.metaproj") };
            ProjectItem folder = a.AddNewProjectItem("Folder", "F");
            ProjectItem sub = a.AddNewProjectItem("Folder", @"F\S");
            sub.ChangeParent(folder);
            ProjectItem file = a.AddNewProjectItem("File", "x.meta");
            file.ChangeParent(sub);

            // The folder takes its subfolder and file into b and leaves a empty. Under G their
            // paths become G\F\S, and the file's Include becomes ../x.meta because b lives in
            // _dir/b.
            folder.ChangeProjectScope(b);
            folder.ChangeParent(b.AddNewProjectItem("Folder", "G"));
            Assert.Empty(a.Items);
            Assert.Equal(@"G\F\S", sub.Include);
            Assert.Equal(@"G\F\S", file.GetMetadata("Filter"));
            Assert.Equal(Path.Combine("..", "x.meta"), file.Include);
        }

        [Theory]
        [InlineData("<Project><ItemGroup><File><Filter>A</Filter></File></ItemGroup></Project>", "File")]
        [InlineData("<Project><ItemGroup><File Include='x'><FullPath>y</FullPath></File></ItemGroup></Project>", "FullPath")]
        [InlineData("<Project><ItemGroup>", "XML")]
        public void BadFilesRaiseProjectLoadException(String xml, String named)
        {
            String path = Path.Combine(_dir, "bad.metaproj");
            File.WriteAllText(path, xml);
            Project project = new Project();
            ProjectLoadException ex = Assert.Throws<ProjectLoadException>(() => project.Load(path));
            Assert.Contains(named, ex.Message);
            Assert.Equal(path, ex.FullPath);
            Assert.Null(project.FullPath);
        }

        [Fact]
        public void AbsentPropertyReadsAsEmpty()
        {
            // As in MSBuild: a path property that is not set resolves to the project's folder.
            Project project = new Project { FullPath = Path.Combine(_dir, "a.metaproj") };
            // An unset property reads as an empty string, not null.
            Assert.Equal(String.Empty, project.GetProperty("DefinitionRoot"));
            Assert.Equal(_dir, project.GetPropertyAsFullPath("ResourceConverter"));
        }

        [Fact]
        public void FolderNamesAreUniqueAndRenamesFollow()
        {
            Project project = new Project();
            project.AddNewProjectItem("Folder", "NewFolder");
            project.AddNewProjectItem("Folder", "NewFolder1");
            project.AddNewProjectItem("File", Path.Combine("d", "Item.pso.meta"));
            // "newfolder" collides with NewFolder and NewFolder1 regardless of case, so 2 is
            // appended to the name as it was given. "Other" is free and comes back unchanged.
            Assert.Equal("newfolder2", project.GetUniqueInclude("newfolder"));
            Assert.Equal("Other", project.GetUniqueInclude("Other"));
            // The match ignores the d folder. The number goes after "Item", ahead of both
            // extensions.
            Assert.Equal("Item1.pso.meta", project.GetUniqueFilename("Item.pso.meta"));

            project.AddNewProjectItem("Folder", @"NewFolder\Sub");
            ProjectItem file = project.AddNewProjectItem("File", "f.meta");
            file.SetMetadata("Filter", @"NewFolder\Sub", MetadataLevel.NonVolatile);
            // The rename updates the subfolder and the file's Filter. NewFolder1 keeps its name
            // even though it starts with "NewFolder".
            project.RenameFolder("NewFolder", "Art");
            Assert.Equal(@"Art\Sub", file.GetMetadata("Filter"));
            Assert.NotNull(project.Find(@"Art\Sub"));
            Assert.NotNull(project.Find("NewFolder1"));
        }
    }
}
