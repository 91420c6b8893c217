using System;
using System.Collections.Specialized;
using LORVIVIO.Editor.View;
using LORVIVIO.Metadata.Model.Definitions;
using LORVIVIO.Metadata.Model.Definitions.Members;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.ViewModel.Tunables
{
    /// <summary>
    /// Base for view models of tunables with fixed children (structs, pointers), created on first access.
    /// </summary>
    public abstract class ContainerTunableViewModel<TTunable, TMember> : TunableViewModelBase<TTunable>, ITunableViewModelParent
        where TTunable : ContainerTunableBase<TMember>
        where TMember : class, IMember
    {
        #region Fields
        private TunableCollection _tunables;
        #endregion

        #region Constructor(s)
        protected ContainerTunableViewModel(TTunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
            // A pointer swaps its children when its type changes, which changes both values.
            ((INotifyCollectionChanged)tunable.Tunables).CollectionChanged += (s, e) =>
            {
                NotifyPropertyChanged("IsExpandable");
                NotifyPropertyChanged("TypeValue");
            };
        }
        #endregion

        #region Properties
        public override bool IsExpandable
        {
            get { return Model.Tunables.Count > 0; }
        }

        public IReadOnlyViewModelCollection<ITunableViewModel> Tunables
        {
            get
            {
                if (_tunables == null)
                {
                    _tunables = new TunableCollection(Model.Tunables, this);
                }
                return _tunables;
            }
        }

        public override ITunableViewModel this[int index]
        {
            get { return Tunables[index]; }
        }

        public override ITunableViewModel this[ITunable model]
        {
            get
            {
                foreach (ITunableViewModel viewModel in Tunables)
                {
                    if (Object.ReferenceEquals(viewModel.Model, model))
                    {
                        return viewModel;
                    }
                }
                return null;
            }
        }
        #endregion
    } // LORVIVIO.Metadata.ViewModel.Tunables.ContainerTunableViewModel {Class}

    public class StructTunableViewModel : ContainerTunableViewModel<StructTunable, StructMember>
    {
        public StructTunableViewModel(StructTunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }

        public override String TypeValue
        {
            get { return Model.StructMember.ReferencedStructure.ShortDataType; }
        }
    } // LORVIVIO.Metadata.ViewModel.Tunables.StructTunableViewModel {Class}

    /// <summary>
    /// An owning pointer shows its structure's members; a link pointer's Value is the name it points at.
    /// </summary>
    public class PointerTunableViewModel : ContainerTunableViewModel<PointerTunable, PointerMember>
    {
        public PointerTunableViewModel(PointerTunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }

        public Boolean OwnsObject
        {
            get { return Model.PointerMember.OwnsObject; }
        }

        /// <summary>
        /// The type of the held object, for example "Foo*", or "NULL" when there is none.
        /// </summary>
        public override String TypeValue
        {
            get
            {
                IStructure structure = OwnsObject ? Model.OwnedStructure : Model.PointerMember.ReferencedStructure;
                return structure == null ? "NULL" : structure.ShortDataType + "*";
            }
        }

        public String Value
        {
            get { return Model.Value; }
            set { Model.Value = value; }
        }
    } // LORVIVIO.Metadata.ViewModel.Tunables.PointerTunableViewModel {Class}
} // LORVIVIO.Metadata.ViewModel.Tunables {Namespace}
