using System;
using System.Xml;
using LORVIVIO.Base.Extensions;

namespace LORVIVIO.Metadata.Model.Definitions
{
    /// <summary>
    /// Reads the child elements of a .psc element.
    /// </summary>
    internal static class XmlChildReader
    {
        #region Methods
        /// <summary>
        /// Passes each child element of the reader's element to readElement, which returns false to skip it.
        /// </summary>
        public static void ReadChildren(XmlReader reader, Func<XmlReader, Boolean> readElement)
        {
            if (reader.IsEmptyElement)
            {
                reader.Skip();
                return;
            }

            reader.ReadStartElement();
            while (reader.MoveToElementOrComment())
            {
                if (reader.NodeType != XmlNodeType.Element || !readElement(reader))
                {
                    reader.Skip();
                }
            }

            if (reader.NodeType == XmlNodeType.EndElement)
            {
                reader.ReadEndElement();
            }
        }
        #endregion
    } // XmlChildReader
} // LORVIVIO.Metadata.Model.Definitions
