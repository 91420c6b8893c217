using System;
using System.IO;
using System.Threading;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Controls.Dock.ViewModel;
using Xunit;

namespace MetadataEditor.Tests
{
    public class FrameworkCommandTests : IDisposable
    {
        private readonly String _dir = Path.Combine(Path.GetTempPath(), "fct" + Guid.NewGuid().ToString("N"));

        public FrameworkCommandTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void BackupManagerKeepsCopyOfRegisteredDocumentUntilUnregistered()
        {
            String path = Path.Combine(_dir, "a.meta");
            File.WriteAllText(path, "<a/>");
            FileBackupManager manager = new FileBackupManager(Path.Combine(_dir, "backups"), Timeout.InfiniteTimeSpan);
            DocumentItem document = new DocumentItem(null, path);

            manager.RegisterFile(document);
            String backup = manager.GetBackupPath(path);
            Assert.NotEqual(Path.GetFullPath(path), Path.GetFullPath(backup));
            Assert.Equal("<a/>", File.ReadAllText(backup));

            manager.UnregisterFile(document);
            Assert.False(File.Exists(backup));
        }

        [Fact]
        public void ClosingActiveDocumentActivatesItsNeighbour()
        {
            ViewSite site = ViewSite.CreateMainViewSite();
            DocumentPane pane = new DocumentPane(site);
            site.RootGroup.InsertChild(0, pane);
            DocumentItem first = new DocumentItem(pane, "a.meta");
            DocumentItem second = new DocumentItem(pane, "b.meta");
            first.IsSelected = true;
            pane.InsertChild(0, first);
            second.IsSelected = true;
            pane.InsertChild(1, second);
            Assert.Same(second, site.ActiveDocument);
            Assert.False(first.IsSelected);

            site.HandleDocumentClosing(second);
            pane.RemoveItem(second);
            Assert.Same(first, site.ActiveDocument);
            Assert.Null(second.ParentPane);
            Assert.Equal(new[] { first }, site.AllDocuments);
        }

        [Fact]
        public void WatcherReportsOutsideChangeButNotSuspendedWrite()
        {
            String path = Path.Combine(_dir, "b.meta");
            File.WriteAllText(path, "1");
            FileWatcherManager watcher = new FileWatcherManager();
            Boolean outsideWritten = false;
            Boolean reportedOwnWrite = false;
            ManualResetEventSlim reported = new ManualResetEventSlim();
            watcher.FileChanged += (s, e) =>
            {
                reportedOwnWrite |= !Volatile.Read(ref outsideWritten);
                reported.Set();
            };
            watcher.RegisterFile(path);

            using (watcher.SuspendChangeEvent(path))
            {
                File.WriteAllText(path, "2");
            }

            Thread.Sleep(1500);
            Volatile.Write(ref outsideWritten, true);
            File.WriteAllText(path, "3");

            Assert.True(reported.Wait(10000));
            Assert.False(reportedOwnWrite);
            watcher.UnregisterFile(path);
        }
    }
}
