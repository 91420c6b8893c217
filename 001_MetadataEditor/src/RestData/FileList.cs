using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MetadataEditor.RestData
{
    /// <summary>
    /// A container that can be serialized easily by WCF.
    /// </summary>
    [CollectionDataContract(Name = "Files", ItemName = "File", Namespace = "")]
    public class FileList : List<String>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileList"/> class.
        /// </summary>
        public FileList()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileList"/> class.
        /// </summary>
        /// <param name="files">
        /// The collection of filenames to place into this collection
        /// </param>
        public FileList(IEnumerable<String> files)
            : base(files)
        {
        }
    } // FileList
} // MetadataEditor.RestData
