using System;
using System.Collections.ObjectModel;
using System.ServiceModel.Web;
using System.Xml.Serialization;
using LORVIVIO.Base.Editor;
using LORVIVIO.Base.Editor.Command;


namespace MetadataEditor.ParsingErrors
{
    /// <summary>
    /// Group that contains a collection of parsing errors for a particular type.
    /// </summary>
    public class ParsingErrorGroup : ModelBase
    {
        #region Properties
        /// <summary>
        /// Gets or sets the name of this parsing error group.
        /// </summary>
        public String Name
        {
            get { return m_name; }
            set 
            { 
                SetPropertyValue(value, "Name", 
                    new PropertySetDelegate(delegate(Object newValue) { m_name = (String)newValue; }));
            }
        }

        /// <summary>
        /// Gets or sets the collection of parsing error for this parsing group.
        /// </summary>
        public ObservableCollection<ParsingError> Errors
        {
            get { return m_errors; }
            set 
            { 
                SetPropertyValue(value, "Errors", 
                    new PropertySetDelegate(delegate(Object newValue) { m_errors = (ObservableCollection<ParsingError>)newValue; }));
            }
        }
        #endregion

        #region Variables
        /// <summary>
        /// The backing field for the Name property.
        /// </summary>
        private string m_name;

        /// <summary>
        /// The backing field for the Errors property.
        /// </summary>
        private ObservableCollection<ParsingError> m_errors;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ParsingErrorGroup"/> class.
        /// </summary>
        /// <param name="name">
        /// The name of this group; used when displaying errors in a list.
        /// </param>
        public ParsingErrorGroup(String name)
        {
            Name = name;
            // The collection starts empty rather than null, so ContainsError and GetError on a new
            // group return false and null instead of throwing.
            Errors = new ObservableCollection<ParsingError>();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Determines whether this group contains a certain error.
        /// </summary>
        /// <param name="name">
        /// The name to look for.
        /// </param>
        /// <returns>
        /// A value indicating whether this group contains a certain error.
        /// </returns>
        public bool ContainsError(String name)
        {
            // This is a linear scan using case-sensitive ordinal string equality. A null name
            // matches an error whose Name is null.
            foreach (ParsingError error in Errors)
            {
                if (error.Name == name)
                {
                    return (true);
                }
            }

            return (false);
        }

        /// <summary>
        /// Gets the error with the specified name.
        /// </summary>
        /// <param name="name">
        /// The name to look for.
        /// </param>
        /// <returns>
        /// The error with the specified name; null if this group doesn't contain it.
        /// </returns>
        public ParsingError GetError(String name)
        {
            // If several errors share a name, the first one in collection order is returned.
            foreach (ParsingError error in Errors)
            {
                if (error.Name == name)
                {
                    return (error);
                }
            }

            return (null);
        }
        #endregion
    } // ParsingErrorGroup
} // MetadataEditor.ParsingErrors
