using System;
using System.Runtime.Serialization;
using LORVIVIO.Platform;

namespace MetadataEditor.RestData
{

    /// <summary>
    /// Information about an asset that can be serialized easily by WCF.
    /// </summary>
    [DataContract(Namespace = "")]
    public class MetadataInfo : IExtensibleDataObject
    {
        #region Properties
        /// <summary>
        /// Gets or sets the name of the asset.
        /// </summary>
        [DataMember]
        public String AssetName { get; set; }

        /// <summary>
        /// Gets or sets the type of the asset as a string.
        /// </summary>
        [DataMember(Name = "AssetType")]
        public String AssetTypeString { get; set; }

        /// <summary>
        /// Gets or sets the filename of the RPF that contains the asset.
        /// </summary>
        [DataMember]
        public String RPFFilename { get; set; }

        /// <summary>
        /// Gets or sets the name of the texture.
        /// </summary>
        [DataMember]
        public String TextureName { get; set; }

        /// <summary>
        /// Gets the type of the asset.
        /// </summary>
        public FileType AssetType
        {
            get
            {
                // Only these four exact, case-sensitive strings are mapped. For example, "Txd"
                // gives TextureDictionary, while "txd" or null reaches the throw below.
                switch (AssetTypeString)
                {
                    case "Txd":
                        return FileType.TextureDictionary;
                    case "Dwd":
                        return FileType.DrawableDictionary;
                    case "Draw":
                        return FileType.Drawable;
                    case "Frag":
                        return FileType.Fragment;
                }

                // This is thrown on every read for an unmapped value. AssetTypeString keeps the
                // raw text, so it still serializes back unchanged.
                throw new ArgumentException("Unknown asset type encountered");
            }
        }

        /// <summary>
        /// Gets or sets the data that isn't part of this contract.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataInfo"/> class.
        /// </summary>
        public MetadataInfo()
        {
        }
    } // MetadataInfo
} // MetadataEditor.RestData
