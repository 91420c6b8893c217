// Stand-in for the general framework (LORVIVIO.Editor.Model): contract of a data model object.
using System;

namespace LORVIVIO.Editor.Model
{
    /// <summary>
    /// A data model object in a parent chain whose changes are recorded in an undo engine.
    /// </summary>
    public interface IModel
    {
        #region Properties
        /// <summary>
        /// Gets the model that owns this one, or null at the root.
        /// </summary>
        IModel Parent { get; }

        /// <summary>
        /// Gets the undo engine that records this model's changes, or null when none do.
        /// </summary>
        UndoEngine UndoEngine { get; }
        #endregion // Properties
    } // IModel
} // LORVIVIO.Editor.Model
