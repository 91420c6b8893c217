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
        /// Passes each child element of the element the reader is on to readElement, which
        /// returns true when it read the element and false, without moving the reader, when the
        /// element is to be skipped. Comments are skipped, and the reader is left after the
        /// element.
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
