using System;
using System.Xml;
using LORVIVIO.Editor.Model;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// One value of a metadata document, an instance of a member definition.
    /// </summary>
    public interface ITunable : IModel
    {
        #region Properties
        /// <summary>
        /// Gets a value indicating whether the value can be inherited from a parent document.
        /// </summary>
        Boolean CanInheritValue { get; }

        /// <summary>
        /// Gets a value indicating whether the tunable holds its member's initial value.
        /// </summary>
        Boolean HasDefaultValue { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the tunable is locked against editing.
        /// </summary>
        Boolean IsLocked { get; set; }

        /// <summary>
        /// Gets the member definition this tunable is an instance of.
        /// </summary>
        IMember Member { get; }

        /// <summary>
        /// Gets the document this tunable belongs to.
        /// </summary>
        TunableStructure TunableStructure { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Sets the value back to the member's initial value.
        /// </summary>
        void ResetValueToDefault();

        /// <summary>
        /// Writes the content of this tunable's opened element; default children only when serialiseDefaultTunables.
        /// </summary>
        void Serialise(XmlWriter writer, Boolean serialiseDefaultTunables);
        #endregion
    } // ITunable
} // LORVIVIO.Metadata.Model.Tunables
