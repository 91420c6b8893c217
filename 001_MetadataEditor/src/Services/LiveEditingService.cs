using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using LORVIVIO.Model.LiveEditing;
using Workbench.AddIn;
using Workbench.AddIn.Services;
using MetadataEditor.AddIn;
using WidgetEditor.AddIn;

namespace MetadataEditor.Services
{
    [ExportExtension("E5F817BA-A28D-4DA4-85BE-1D3AAD027112", typeof(ILiveEditingService))]
    public class LiveEditingService : ILiveEditingService, IPartImportsSatisfiedNotification
    {
        /// <summary>
        /// The local port used for invoking REST calls on the game.
        /// </summary>
        private const uint _gameRestServicePort = 7890;

        /// <summary>
        /// The worker of the latest refresh; null once the game disconnects.
        /// </summary>
        private BackgroundWorker _refreshWorker;

        #region Properties
        #region Imported Services

        /// <summary>
        /// The main configuration service.
        /// </summary>
        [ImportExtension("5755A811-E85A-4A55-8B82-FBCB85B4D436", typeof(IConfigurationService))]
        private IConfigurationService ConfigurationService { get; set; }

        /// <summary>
        /// The proxy service.
        /// </summary>
        [ImportExtension("2245727F-192A-472A-B3CC-099300F8543F", typeof(IProxyService))]
        private IProxyService ProxyService { get; set; }
        #endregion // Imported Services

        public event EventHandler RootServiceChanged;

        public IDirectoryService LiveEditRootService
        {
            get;
            protected set;
        }
        #endregion // Properties

        #region Constructor
        public LiveEditingService()
        {
            this.LiveEditRootService = null;
        }
        #endregion // Constructor

        #region IPartImportsSatisfiedNotification Implementation
        /// <summary>
        /// The proxy service is only set by MEF after construction, so subscribing has to wait
        /// until here. The immediate Refresh picks up a game that is already connected.
        /// </summary>
        public void OnImportsSatisfied()
        {
            ProxyService.GameConnectionChanged += new GameConnectionChangedEventHandler(ProxyService_GameConnectionChanged);
            Refresh();
        }
        #endregion // IPartImportsSatisfiedNotification Implementation

        #region Event Handlers
        private void ProxyService_GameConnectionChanged(object sender, GameConnectionChangedEventArgs e)
        {
            Refresh();
        }
        #endregion // Event Handlers

        #region Methods
        public void Refresh()
        {
            if (ProxyService.IsGameConnected)
            {
                Uri uri = new Uri(string.Format("http://{0}:{1}", ProxyService.SelectedGameIP, _gameRestServicePort));

                // Each call starts its own worker; only the latest one sets the root, so an
                // earlier refresh that completes late is ignored.
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += new DoWorkEventHandler(Refresh_DoWork);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Refresh_RunWorkerCompleted);
                this._refreshWorker = worker;
                worker.RunWorkerAsync(uri);
            }
            else
            {
                this._refreshWorker = null;
                this.LiveEditRootService = null;
                if (this.RootServiceChanged != null)
                {
                    this.RootServiceChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Get the Live Editing Service for a particular file path
        /// </summary>
        /// <returns>Live Editing service for <paramref name="filePath"/>; otherwise null</returns>
        public LORVIVIO.Model.LiveEditing.IObjectService GetLiveEditingServiceForFile(string filePath)
        {
            // The root stays null until a refresh completes, and again once the game disconnects.
            if (this.LiveEditRootService == null)
            {
                return null;
            }

            return GetLiveEditingService(this.LiveEditRootService, filePath);
        }
        #endregion // Methods

        #region Private Methods
        private void Refresh_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = RootService.AcquireRootService((Uri)e.Argument, this.ConfigurationService.GameConfig);
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that called RunWorkerAsync when it has a
        /// synchronization context, so listeners get it on the WPF UI thread.
        /// </summary>
        private void Refresh_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (sender != this._refreshWorker)
            {
                return;
            }

            // A failed acquire, or a result that is not a RootService, leaves the root null, and
            // listeners are still notified.
            this.LiveEditRootService = e.Error == null ? e.Result as RootService : null;
            if (this.RootServiceChanged != null)
            {
                this.RootServiceChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Recursive function to find a specific game object service
        /// </summary>
        private IObjectService GetLiveEditingService(IDirectoryService directoryService, string filePath)
        {
            foreach (LORVIVIO.Model.Common.IAsset asset in directoryService.AssetChildren)
            {
                if (asset is IObjectService)
                {
                    IObjectService objectService = asset as IObjectService;
                    if (!objectService.AssociatedFilePath.Equals(filePath, StringComparison.CurrentCultureIgnoreCase))
                    {
                        continue;
                    }

                    return objectService;
                }
                else if (asset is IDirectoryService)
                {
                    IObjectService objectService = GetLiveEditingService(asset as IDirectoryService, filePath);

                    if (objectService != null)
                    {
                        return objectService;
                    }
                }
            }

            return null;
        }
        #endregion // Private Methods
    } // LiveEditingService
}
