using System;
using LORVIVIO.Editor.View;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.ViewModel.Tunables
{
    /// <summary>
    /// A view model over one tunable; its Model is the IModel-typed one from IViewModel.
    /// </summary>
    public interface ITunableViewModel : IViewModel
    {
        #region Properties
        Boolean IsExpandable { get; }

        MapKeyViewModel MapKey { get; set; }

        ITunableViewModel Parent { get; }

        String Text { get; }

        ITunable Tunable { get; }

        String TypeValue { get; }

        ITunableViewModel this[int index] { get; }

        ITunableViewModel this[ITunable model] { get; }
        #endregion

        #region Methods
        void ResetValueToDefault();
        #endregion
    } // LORVIVIO.Metadata.ViewModel.Tunables.ITunableViewModel {Interface}

    /// <summary>
    /// A tunable view model that shows child tunables.
    /// </summary>
    public interface ITunableViewModelParent
    {
    } // LORVIVIO.Metadata.ViewModel.Tunables.ITunableViewModelParent {Interface}

    /// <summary>
    /// Selects the specified tunable in a view.
    /// </summary>
    public delegate void SelectTunableDelegate(ITunableViewModel tunable);

    /// <summary>
    /// Expands the specified tunable in a view, and its whole subtree when recursively is true.
    /// </summary>
    public delegate void ExpandTunableDelegate(ITunableViewModel tunable, bool recursively);

    /// <summary>
    /// Collapses the specified tunable in a view, and its whole subtree when recursively is true.
    /// </summary>
    public delegate void CollapseTunableDelegate(ITunableViewModel tunable, bool recursively);
} // LORVIVIO.Metadata.ViewModel.Tunables {Namespace}
