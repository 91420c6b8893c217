using System;
using System.IO;
using LORVIVIO.Editor;
using LORVIVIO.Editor.View;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.ViewModel.Tunables
{
    /// <summary>
    /// The view model of one open .meta document: shows its top-level tunables and saves it.
    /// </summary>
    public class TunableStructureViewModel : ViewModelBase<TunableStructure>, ISaveable
    {
        #region Fields
        private TunableCollection _tunables;
        #endregion

        #region Constructor(s)
        public TunableStructureViewModel(TunableStructure structure)
            : base(structure)
        {
        }
        #endregion

        #region Properties
        public String FriendlySavePath
        {
            get { return Path.GetFileName(Model.BasePath); }
        }

        /// <summary>
        /// The top-level tunables; they have no parent view model.
        /// </summary>
        public IReadOnlyViewModelCollection<ITunableViewModel> Tunables
        {
            get
            {
                if (_tunables == null)
                {
                    _tunables = new TunableCollection(Model.Tunables, null);
                }
                return _tunables;
            }
        }
        #endregion

        #region Methods
        public bool Save(Stream stream)
        {
            Model.Save(stream);
            return true;
        }
        #endregion
    } // LORVIVIO.Metadata.ViewModel.Tunables.TunableStructureViewModel {Class}
} // LORVIVIO.Metadata.ViewModel.Tunables {Namespace}
