// Stand-in for the general framework (LORVIVIO.Base.Extensions): XmlReader helpers the model calls.
using System;
using System.Xml;

namespace LORVIVIO.Base.Extensions
{
    /// <summary>
    /// Moving helpers for xml readers.
    /// </summary>
    public static class XmlReaderExtensions
    {
        /// <summary>
        /// Moves to the next element or comment (staying on one); false on an end tag or at the end.
        /// </summary>
        public static Boolean MoveToElementOrComment(this XmlReader reader)
        {
            while (reader.NodeType != XmlNodeType.Element && reader.NodeType != XmlNodeType.Comment)
            {
                if (reader.NodeType == XmlNodeType.EndElement || !reader.Read())
                {
                    return false;
                }
            }

            return true;
        }
    } // XmlReaderExtensions
} // LORVIVIO.Base.Extensions
