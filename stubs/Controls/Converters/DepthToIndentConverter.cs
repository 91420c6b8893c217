// Stand-in for the general framework (LORVIVIO.Editor.Controls.Converters): indentation of tree rows.
using System;
using System.Globalization;

namespace LORVIVIO.Editor.Controls.Converters
{
    /// <summary>
    /// Converts the depth of a tree row into its indentation width (16 per level).
    /// </summary>
    public sealed class DepthToIndentConverter : ValueConverter<int, Double>
    {
        #region Methods
        /// <summary>
        /// Converts a depth into an indentation width.
        /// </summary>
        protected override Double Convert(int value, Object param, CultureInfo culture)
        {
            return value * 16.0;
        }
        #endregion
    } // DepthToIndentConverter
} // LORVIVIO.Editor.Controls.Converters
