/*
 * Opens editor documents for file nodes, either one explicit target or every selected node. Each
 * node must be a FileNode and create document content. An already-open file is only selected.
 * Otherwise a pane is chosen, the file's existence checked and a document item built, by the node
 * itself when it can or by default. Its content comes from the node's controller while a universal
 * log collects messages in a temporary file. That file is opened when errors or warnings appear.
 * Successful documents are registered with the file watcher and backup manager, appended to the
 * pane and announced through the document manager.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using LORVIVIO.Base.Extensions;
using LORVIVIO.Base.Logging;
using LORVIVIO.Base.Logging.Universal;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Controls.Dock.ViewModel;
using LORVIVIO.Project.Commands.Resources;
using LORVIVIO.Project.ViewModel;

namespace LORVIVIO.Project.Commands
{

    /// <summary>
    /// 
    /// </summary>
    public sealed class OpenFileFromProjectAction : ButtonAction<ProjectCommandArgs, FileNode>
    {
        #region Constructors
        /// <summary>
        ///
        /// </summary>
        public OpenFileFromProjectAction(LORVIVIO.Editor.ICommandServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OpenFileFromProjectAction" /> class.
        /// </summary>
        /// <param name="resolver">
        /// The resolver that can be used to resolve the parameter this action requires.
        /// </param>
        public OpenFileFromProjectAction(ProjectCommandResolver resolver)
            : base(new LORVIVIO.Editor.ParameterResolverDelegate<ProjectCommandArgs>(resolver.Invoke))
        {
        }
        #endregion Constructors

        #region Methods
        /// <summary>
        /// Determines whether the command can execute in its current state.
        /// </summary>
        /// <param name="args"></param>
        /// <returns>
        /// True if this command can be executed; otherwise, false.
        /// </returns>
        public override bool CanExecute(ProjectCommandArgs args, FileNode target)
        {
            // An explicit target enables the command regardless of selection; args are still
            // needed for the opened documents and the view site.
            if (target != null)
            {
                return args != null;
            }

            // Without a target any non-empty selection enables the command, even one without file
            // nodes; Execute then opens nothing for those.
            if (args == null || !args.SelectedNodes.Any())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="args"></param>
        public override void Execute(
            ProjectCommandArgs args, FileNode target)
        {
            // Both the document manager and the message box service are required; either one
            // missing ends the command silently.
            IDocumentManagerService documentManager = this.GetService<IDocumentManagerService>();
            if (documentManager == null)
            {
                return;
            }

            IMessageBoxService messageBoxService = this.GetService<IMessageBoxService>();
            if (messageBoxService == null)
            {
                return;
            }

            // An explicit target replaces the selection entirely; the selection is copied into a
            // list before the loop.
            List<IHierarchyNode> nodes = new List<IHierarchyNode>();
            if (target != null)
            {
                nodes.Add(target);
            }
            else
            {
                nodes.AddRange(args.SelectedNodes);
            }

            foreach (IHierarchyNode node in nodes)
            {
                ICreatesDocumentContent contentCreator = node as ICreatesDocumentContent;
                FileNode fileNode = node as FileNode;
                // Nodes that are not both a FileNode and a content creator are passed over without
                // a message.
                if (fileNode != null && contentCreator != null)
                {
                    string path = node.ProjectItem.GetMetadata("FullPath");
                    if (path == null)
                    {
                        // A failing or already-open file is skipped, and the remaining selected
                        // files still open.
                        continue;
                    }

                    // Is the file already open?
                    bool alreadyOpen = false;
                    // Paths are compared ordinally and case-sensitively; a match is selected so it
                    // comes to the front instead of opening twice.
                    foreach (DocumentItem item in args.OpenedDocuments)
                    {
                        if (String.Equals(item.FullPath, path))
                        {
                            item.IsSelected = true;
                            alreadyOpen = true;
                            break;
                        }
                    }

                    if (alreadyOpen)
                    {
                        continue;
                    }

                    // The last active pane is preferred and the first pane is the fallback; with
                    // no pane at all the whole loop ends, and later nodes are not opened.
                    DocumentPane pane = args.ViewSite.LastActiveDocumentPane;
                    if (pane == null)
                    {
                        pane = args.ViewSite.FirstDocumentPane;
                        if (pane == null)
                        {
                            return;
                        }
                    }

                    FileInfo fileInfo = new FileInfo(path);
                    // A missing file is reported and the loop moves on to the next node.
                    if (!fileInfo.Exists)
                    {
                        messageBoxService.ShowStandardErrorBox(
                            StringTable.FileMissingMsg.FormatInvariant(path), null);
                        continue;
                    }

                    ProjectDocumentItem documentItem = null;
                    // Each file gets a fresh log, but the log file path is the same fixed name in
                    // the temp folder, and FileMode.Create overwrites the previous file's log.
                    IUniversalLog log = LORVIVIO.Base.Logging.LogFactory.CreateUniversalLog("Content Creation");
                    string logPath = Path.Combine(Path.GetTempPath(), "content_creation");
                    logPath = Path.ChangeExtension(logPath, UniversalLogFile.EXTENSION);
                    UniversalLogFile logFile = new UniversalLogFile(
                        logPath,
                        FileMode.Create,
                        FlushMode.Queued,
                        log,
                        1000);
                    try
                    {
                        // A node that implements ICreatesProjectDocument builds its own document
                        // item; others get a default ProjectDocumentItem bound to the file node.
                        ICreatesProjectDocument creator = node as ICreatesProjectDocument;
                        if (creator != null)
                        {
                            documentItem = creator.CreateDocument(pane, path);
                        }
                        else
                        {
                            documentItem = new ProjectDocumentItem(pane, path, fileNode);
                        }

                        ICreateDocumentContentController controller = contentCreator.CreateDocumentContentController;
                        if (controller != null)
                        {
                            // The content is built with the log, the view site and the document's
                            // undo engine, then turned into a control by the document manager.
                            CreateContentArgs arguments = new CreateContentArgs(log, args.ViewSite, documentItem.UndoEngine);
                            documentItem.Content = documentManager.GetControlForDocument(
                                controller.CreateContent(node as HierarchyNode, arguments));
                        }

                        // The queued log is flushed before the file is opened with Process.Start,
                        // so the entries are on disk when it is shown.
                        if (log.HasErrors || log.HasWarnings)
                        {
                            logFile.Flush();
                            Process.Start(logPath);
                        }
                    }
                    catch (Exception ex)
                    {
                        // On failure the log is still shown if it has errors or warnings, then the
                        // exception message is reported and the node is skipped.
                        if (log.HasErrors || log.HasWarnings)
                        {
                            logFile.Flush();
                            Process.Start(logPath);
                        }

                        messageBoxService.ShowStandardErrorBox(
                            StringTable.FailedFileParsing.FormatInvariant(path, ex.Message), null);
                        continue;
                    }

                    // Watcher and backup registration happen only once content creation has
                    // succeeded.
                    if (documentManager.FileWatcher != null)
                    {
                        documentManager.FileWatcher.RegisterFile(path);
                    }

                    if (documentManager.BackupManager != null)
                    {
                        documentManager.BackupManager.RegisterFile(documentItem);
                    }

                    documentItem.IsReadOnly = fileInfo.IsReadOnly;
                    documentItem.IsSelected = true;
                    // The document is appended as the pane's last child before the opened event
                    // fires.
                    pane.InsertChild(pane.Children.Count, documentItem);
                    documentManager.FireDocumentOpenedEvent(documentItem);
                }
            }
        }
        #endregion Methods
    } // LORVIVIO.Project.Commands.OpenFileFromProjectAction {Class}
} // LORVIVIO.Project.Commands {Namespace}
