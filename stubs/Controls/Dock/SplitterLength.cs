// Stand-in for the general framework (LORVIVIO.Editor.Controls.Dock): the size of a docked pane.
using System;

namespace LORVIVIO.Editor.Controls.Dock
{
    /// <summary>
    /// Specifies how a <see cref="SplitterLength"/> value is read.
    /// </summary>
    public enum SplitterUnitType
    {
        /// <summary>
        /// The value is a weight shared with the other star-sized panes.
        /// </summary>
        Star,
    } // SplitterUnitType

    /// <summary>
    /// The length of a pane within a split group, e.g. a 2:7 star split.
    /// </summary>
    public struct SplitterLength
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="SplitterLength"/> struct.
        /// </summary>
        public SplitterLength(Double value, SplitterUnitType unitType)
        {
        }
        #endregion
    } // SplitterLength
} // LORVIVIO.Editor.Controls.Dock
