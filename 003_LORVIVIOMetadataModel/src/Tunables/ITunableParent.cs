using System;
using System.Collections.ObjectModel;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// An object that holds child tunables: the document, a structure, a pointer, an array or a map.
    /// </summary>
    public interface ITunableParent
    {
        #region Properties
        /// <summary>
        /// Gets the child tunables in order.
        /// </summary>
        ReadOnlyObservableCollection<ITunable> Tunables { get; }
        #endregion
    } // ITunableParent
} // LORVIVIO.Metadata.Model.Tunables
