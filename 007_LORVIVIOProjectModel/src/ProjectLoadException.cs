using System;
using System.Runtime.Serialization;
using LORVIVIO.Base.Extensions;
using LORVIVIO.Project.Model.Resources;

namespace LORVIVIO.Project.Model
{
    /// <summary>
    /// Handle various project load messages.
    /// </summary>
    [Serializable]
    public class ProjectLoadException : Exception
    {
        #region Private Fields
        /// <summary>
        /// Set only by the factory methods below. Every public constructor leaves it null, so
        /// FullPath is null and the log text has no path.
        /// </summary>
        private string _fullPath;
        #endregion

        #region Constructors
        public ProjectLoadException()
            : base()
        {
        }

        public ProjectLoadException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Message stays empty. The inner exception's text is not copied into it.
        /// </summary>
        public ProjectLoadException(Exception innerException)
            : base(String.Empty, innerException)
        {
        }

        public ProjectLoadException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected ProjectLoadException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// FullPath where the error occured.
        /// </summary>
        public string FullPath
        {
            get { return _fullPath; }
        }

        /// <summary>
        /// Message for the Log window.
        /// </summary>
        public string LogMessage
        {
            get
            {
                // The log form adds the path after the message. The message box form shows the
                // message alone, and the factory messages already name the path there.
                return ErrorStringTable.LogMessage.FormatInvariant(Message, _fullPath);
            }
        }

        /// <summary>
        /// Error message for the message box.
        /// </summary>
        public string MessageBoxText
        {
            get { return Message; }
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Create a ProjectLoadException based on try to override a builtin.
        /// </summary>
        public static ProjectLoadException BuiltinOverride(string name, string fullPath)
        {
            string message = ErrorStringTable.BuiltinOverride.FormatInvariant(name, fullPath);
            // A factory inside the class can set the private field in the object initializer.
            return new ProjectLoadException(message)
            {
                _fullPath = fullPath
            };
        }

        /// <summary>
        /// Create a ProjectLoadException based on a missing include.
        /// </summary>
        public static ProjectLoadException MissingInclude(string elementName, string fullPath)
        {
            string message = ErrorStringTable.IncludeMissing.FormatInvariant(elementName, fullPath);
            return new ProjectLoadException(message)
            {
                _fullPath = fullPath
            };
        }

        /// <summary>
        /// Create a ProjectLoadException based on a XmlException.
        /// </summary>
        public static ProjectLoadException XmlException(string fullPath, System.Xml.XmlException ex)
        {
            // ex must not be null. Only its Message text is kept, and it is not passed on as
            // InnerException.
            string message = ErrorStringTable.XmlParse.FormatInvariant(ex.Message, fullPath);
            return new ProjectLoadException(message)
            {
                _fullPath = fullPath
            };
        }

        /// <summary>
        /// Create a ProjectLoadException based on any exception.
        /// </summary>
        public static ProjectLoadException GenericException(string fullPath, System.Exception ex)
        {
            // As above, ex is required and is not kept as InnerException.
            string message = ErrorStringTable.GenericException.FormatInvariant(ex.Message, fullPath);
            return new ProjectLoadException(message)
            {
                _fullPath = fullPath
            };
        }
        #endregion
    } // ProjectLoadException
} // LORVIVIO.Project.Model
