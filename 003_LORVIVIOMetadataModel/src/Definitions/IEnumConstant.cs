using System;

namespace LORVIVIO.Metadata.Model.Definitions
{
    /// <summary>
    /// A named constant of an enumeration.
    /// </summary>
    public interface IEnumConstant : IEquatable<IEnumConstant>
    {
        #region Properties
        /// <summary>
        /// Gets the name of the constant.
        /// </summary>
        String Name { get; }

        /// <summary>
        /// Gets the numeric value of the constant.
        /// </summary>
        long Value { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Clones the constant.
        /// </summary>
        IEnumConstant Clone();
        #endregion
    } // IEnumConstant
} // LORVIVIO.Metadata.Model.Definitions
