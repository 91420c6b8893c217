using System;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using LORVIVIO.Base.Configuration;
using LORVIVIO.Base.Editor;
using LORVIVIO.Base.Editor.Command;
using MetadataEditor.UI.View;
using System.Linq.Expressions;

namespace MetadataEditor.UI.View
{
    using LORVIVIO.Base.Configuration;
    /// <summary>
    /// Represents the view-model for MetadataOptions.xaml.
    /// </summary>
    public class MetadataOptionsViewModel : ViewModelBase
    {
        #region Properties
        /// <summary>
        /// Property containing the currently selected metadata definition root path.
        /// </summary>
        public string DefinitionRootLocation
        {
            get
            {
                return m_definitionRootLocation;
            }

            set
            {
                // Unlike the Using* setters there is no equality check, so every assignment goes
                // through SetPropertyValue, even one with the same path.
                this.SetPropertyValue(
                    value,
                    () => this.DefinitionRootLocation,
                    new PropertySetDelegate(delegate(object newValue) { m_definitionRootLocation = (string)newValue; }));
            }
        }
        /// <summary>
        /// Property that indicates whether the radio button was selected for the root folder.
        /// </summary>
        public bool UsingCodePath
        {
            get
            {
                return m_usingCodePath;
            }
            set
            {
                // Returning early on an unchanged value keeps SetPropertyValue from running when a
                // radio button reasserts its current state.
                if (m_usingCodePath == value)
                {
                    return;
                }

                this.SetPropertyValue(
                    value,
                    () => this.UsingCodePath,
                    new PropertySetDelegate(delegate(object newValue) { m_usingCodePath = (bool)newValue; }));
            }
        }
        /// <summary>
        /// Property that indicates whether the radio button was selected for the asset folder.
        /// </summary>
        public bool UsingAssetPath
        {
            get
            {
                return m_usingAssetPath;
            }
            set
            {
                // Same early return as UsingCodePath.
                if (m_usingAssetPath == value)
                {
                    return;
                }

                this.SetPropertyValue(
                    value,
                    () => this.UsingAssetPath,
                    new PropertySetDelegate(delegate(object newValue) { m_usingAssetPath = (bool)newValue; }));
            }
        }
        /// <summary>
        /// Property that indicates whether the radio button was selected for browsing a new folder.
        /// </summary>
        public bool UsingAnotherPath
        {
            get
            {
                return m_usingAnotherPath;
            }
            set
            {
                // Same early return as UsingCodePath.
                if (m_usingAnotherPath == value)
                {
                    return;
                }

                this.SetPropertyValue(
                    value,
                    () => this.UsingAnotherPath,
                    new PropertySetDelegate(delegate(object newValue) { m_usingAnotherPath = (bool)newValue; }));
            }
        }
        #endregion Properties

        #region Commands
        /// <summary>
        /// The command used to cancel any changes made within the preferences window.
        /// </summary>
        public RelayCommand CancelCommand
        {
            get
            {
                // The command is created on first access and then cached, so every binding sees
                // the same instance.
                if (this.m_cancelCommand == null)
                {
                    // CanCancel always returns true, so cancel is never disabled.
                    this.m_cancelCommand = new RelayCommand(param => this.Cancel(param), param => this.CanCancel(param));
                }

                return this.m_cancelCommand;
            }
        }

        /// <summary>
        /// The command used to accept the preferences.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                if (this.m_saveCommand == null)
                {
                    // CanSave is checked again on every CommandManager requery. Save becomes
                    // enabled once the path names a folder that exists.
                    this.m_saveCommand = new RelayCommand(param => this.Save(param), param => this.CanSave(param));
                }

                return this.m_saveCommand;
            }
        }

        /// <summary>
        /// The command that gets called to browse other metadata definition folders.
        /// </summary>
        public RelayCommand BrowseCommand
        {
            get
            {
                if (this.m_browseCommand == null)
                {
                    // CanBrowse always returns true, so browsing is never disabled.
                    this.m_browseCommand = new RelayCommand(param => this.Browse(param), param => this.CanBrowse(param));
                }

                return this.m_browseCommand;
            }
        }

        /// <summary>
        /// The command used to set the metadata definition folder to the root code location.
        /// </summary>
        public RelayCommand CodeCommand
        {
            get
            {
                if (this.m_codeCommand == null)
                {
                    // The code and asset commands share CanSetPredefined, which always allows
                    // them.
                    this.m_codeCommand = new RelayCommand(
                        param => this.SetToCode(param), param => this.CanSetPredefined(param));
                }

                return this.m_codeCommand;
            }
        }

        /// <summary>
        /// The command used to set the metadata definition folder to the asset folder location.
        /// </summary>
        public RelayCommand AssetCommand
        {
            get
            {
                if (this.m_assetCommand == null)
                {
                    this.m_assetCommand = new RelayCommand(
                        param => this.SetToAsset(param), param => this.CanSetPredefined(param));
                }

                return this.m_assetCommand;
            }
        }
        #endregion Commands

        #region Constructor(s)
        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataOptionsViewModel" /> class.
        /// </summary>
        /// <param name="branch">
        /// The branch that provides the code and metadata locations.
        /// </param>
        /// <param name="rootLocation">
        /// The currently used metadata definition root path.
        /// </param>
        /// <param name="view">
        /// The window this view-model is used by.
        /// </param>
        public MetadataOptionsViewModel(IBranch branch, string rootLocation, MetadataOptions view)
        {
            // The predefined paths must be set before the flags are chosen below, because the
            // comparisons read m_assetPath and m_codePath.
            this.DefinitionRootLocation = rootLocation;
            // For example, a branch.Metadata of D:\proj\metadata gives
            // D:\proj\metadata\definitions.
            this.m_assetPath = Path.Combine(branch.Metadata, "definitions");
            this.m_codePath = branch.Code;
            this.m_windowView = view;
            // The == comparison is ordinal and case-sensitive, so a difference in case or a
            // trailing separator selects UsingAnotherPath. Asset is tested before code, so it wins
            // when both paths are equal.
            if (this.DefinitionRootLocation == this.m_assetPath)
            {
                this.UsingAssetPath = true;
            }
            else if (this.DefinitionRootLocation == this.m_codePath)
            {
                this.UsingCodePath = true;
            }
            else
            {
                // Any other value, including null or empty, selects the other-folder option.
                this.UsingAnotherPath = true;
            }
        }
        #endregion Constructor(s)

        #region Command Callbacks
        /// <summary>
        /// Determines whether the cancel command can be executed.
        /// </summary>
        /// <param name="param">
        /// A System.Object used to pass optional parameters.
        /// </param>
        /// <returns>
        /// True if the cancel command can be executed; otherwise false.
        /// </returns>
        private bool CanCancel(object param)
        {
            return true;
        }

        /// <summary>
        /// Callback for the cancel command; cancels the preference change.
        /// </summary>
        /// <param name="param">
        /// A System.Object used to pass optional parameters.
        /// </param>
        private void Cancel(object param)
        {
            // Setting DialogResult closes the view, and its ShowDialog returns false.
            this.m_windowView.DialogResult = false;
        }

        /// <summary>
        /// Determines whether the save command can be executed.
        /// </summary>
        /// <param name="param">
        /// A System.Object used to pass optional parameters.
        /// </param>
        /// <returns>
        /// True if the save command can be executed; otherwise false.
        /// </returns>
        private bool CanSave(object param)
        {
            // Save is allowed only for a non-empty path that names an existing folder at the time
            // of the check. Directory.Exists returns false for a file path or for a folder that
            // cannot be accessed.
            if (!String.IsNullOrEmpty(this.DefinitionRootLocation))
            {
                if (Directory.Exists(this.DefinitionRootLocation))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Callback for the save command; closes the window accepting the preference.
        /// </summary>
        /// <param name="param">
        /// A System.Object used to pass optional parameters.
        /// </param>
        private void Save(object param)
        {
            this.m_windowView.DialogResult = true;
        }

        /// <summary>
        /// Determines whether the browse command can be executed.
        /// </summary>
        /// <param name="param">
        /// A System.Object used to pass optional parameters.
        /// </param>
        /// <returns>
        /// True if the browse command can be executed; otherwise false.
        /// </returns>
        private bool CanBrowse(object param)
        {
            return true;
        }

        /// <summary>
        /// Callback for the browse command; ask the user for a folder to use as the metadata
        /// definition root.
        /// </summary>
        /// <param name="param">
        /// A System.Object used to pass optional parameters.
        /// </param>
        private void Browse(object param)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                // Only OK with a non-empty, existing path changes the location. OK with any other
                // path leaves both the location and the flags as they are.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    if (!String.IsNullOrEmpty(dialog.SelectedPath))
                    {
                        if (Directory.Exists(dialog.SelectedPath))
                        {
                            this.DefinitionRootLocation = dialog.SelectedPath;
                        }
                    }
                }
                else
                {
                    // On cancel, the flags are set again from the current path in the same order
                    // as the constructor: asset, then code, then other.
                    if (this.DefinitionRootLocation == this.m_assetPath)
                    {
                        this.UsingAssetPath = true;
                    }
                    else if (this.DefinitionRootLocation == this.m_codePath)
                    {
                        this.UsingCodePath = true;
                    }
                    else
                    {
                        this.UsingAnotherPath = true;
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether the set to code path/set to asset path command can be executed.
        /// </summary>
        /// <param name="param">
        /// A System.Object used to pass optional parameters.
        /// </param>
        /// <returns>
        /// True if the set to (code or asset) command can be executed; otherwise false.
        /// </returns>
        private bool CanSetPredefined(object param)
        {
            return true;
        }
        
        /// <summary>
        /// Callback for the set to code path command; sets the metadata definition folder to the
        /// root code location.
        /// </summary>
        /// <param name="param">
        /// A System.Object used to pass optional parameters.
        /// </param>
        private void SetToCode(object param)
        {
            // Only the path changes; this command does not update the Using* flags.
            this.DefinitionRootLocation = this.m_codePath;
        }

        /// <summary>
        /// Callback for the set to asset path command; sets the metadata definition folder to the
        /// asset folder location.
        /// </summary>
        /// <param name="param">
        /// A System.Object used to pass optional parameters.
        /// </param>
        private void SetToAsset(object param)
        {
            // Only the path changes; this command does not update the Using* flags.
            this.DefinitionRootLocation = this.m_assetPath;
        }
        #endregion Command Callbacks

        #region Fields
        private string m_definitionRootLocation;
        private RelayCommand m_cancelCommand;
        private RelayCommand m_saveCommand;
        private RelayCommand m_browseCommand;
        private RelayCommand m_codeCommand;
        private RelayCommand m_assetCommand;
        private MetadataOptions m_windowView;
        private bool m_usingCodePath;
        private bool m_usingAssetPath;
        private bool m_usingAnotherPath;
        private string m_codePath;
        private string m_assetPath;
        #endregion Fields
    }
} // MetadataEditor.UI.View
