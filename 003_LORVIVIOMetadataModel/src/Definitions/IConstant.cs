using System;

namespace LORVIVIO.Metadata.Model.Definitions
{
    /// <summary>
    /// A named constant of a definition file, whose value text numeric attributes may use by name.
    /// </summary>
    public interface IConstant : IEquatable<IConstant>
    {
        #region Properties
        /// <summary>
        /// Gets the full path of the file the constant is defined in.
        /// </summary>
        String Filename { get; }

        /// <summary>
        /// Gets the name of the constant.
        /// </summary>
        String Name { get; }

        /// <summary>
        /// Gets the value text of the constant.
        /// </summary>
        String Value { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Clones the constant.
        /// </summary>
        IConstant Clone();
        #endregion
    } // IConstant
} // LORVIVIO.Metadata.Model.Definitions
