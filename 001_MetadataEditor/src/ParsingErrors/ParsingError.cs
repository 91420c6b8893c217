using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ServiceModel.Web;
using System.Xml.Serialization;
using LORVIVIO.Base.Editor;
using LORVIVIO.Base.Editor.Command;


namespace MetadataEditor.ParsingErrors
{
    /// <summary>
    /// Base class for an error encountered while parsing the metadata definitions.
    /// </summary>
    public class ParsingError : ModelBase
    {
        #region Properties
        /// <summary>
        /// Gets or sets the name of this parsing error
        /// </summary>
        public String Name
        {
            get { return m_name; }
            set 
            { 
                // ParsingErrorGroup looks errors up by this value with an exact, case-sensitive
                // comparison.
                SetPropertyValue(value, "Name", 
                    new PropertySetDelegate(delegate(Object newValue) { m_name = (String)newValue; }));
            }
        }
        #endregion

        #region Variables
        /// <summary>
        /// The backing field for the Name property.
        /// </summary>
        private string m_name;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ParsingError"/> class.
        /// </summary>
        /// <param name="name">
        /// The name of this parsing error
        /// </param>
        public ParsingError(String name)
        {
            // Assigned through the property so that the initial value passes through
            // SetPropertyValue like later changes.
            Name = name;
        }
        #endregion
    } // ParsingError

    /// <summary>
    /// Describes an error where an enumeration has been defined multiple times within different .psc files.
    /// </summary>
    public class DuplicateEnumError : ParsingError
    {
        #region Properties
        /// <summary>
        /// Gets or sets a collection of file locations that describe the location of each enumeration
        /// with this name.
        /// </summary>
        public ObservableCollection<String> FileLocations
        {
            get { return m_fileLocations; }
            set 
            { 
                SetPropertyValue(value, "FileLocations", 
                    new PropertySetDelegate(delegate(Object newValue) { m_fileLocations = (ObservableCollection<String>)newValue; }));
            }
        }
        #endregion

        #region Variables
        /// <summary>
        /// The backing field for the FileLocations property.
        /// </summary>
        private ObservableCollection<String> m_fileLocations;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="DuplicateEnumError"/> class.
        /// </summary>
        /// <param name="name">
        /// The name of this parsing error
        /// </param>
        /// <param name="fileLocations">
        /// A collection of file locations that describe the location of each enumeration with this name.
        /// </param>
        public DuplicateEnumError(String name, IEnumerable<String> fileLocations)
            : base(name)
        {
            // The locations are copied into a new collection, so later changes to the passed
            // sequence don't show here. Order and duplicates are kept. A null sequence throws
            // NullReferenceException in the loop.
            FileLocations = new ObservableCollection<String>();
            foreach (String fileLocation in fileLocations)
            {
                FileLocations.Add(fileLocation);
            }
        }
        #endregion
    } // DuplicateEnumError

    /// <summary>
    /// Describes a error where a struct has been defined multiple times within different .psc files.
    /// </summary>
    public class DuplicateStructError : ParsingError
    {
        #region Properties
        /// <summary>
        /// Gets or sets a collection of file locations that describe the location of each structure
        /// with this name.
        /// </summary>
        public ObservableCollection<String> FileLocations
        {
            get { return m_fileLocations; }
            set 
            { 
                SetPropertyValue(value, "FileLocations", 
                    new PropertySetDelegate(delegate(Object newValue) { m_fileLocations = (ObservableCollection<String>)newValue; }));
            }
        }
        #endregion

        #region Variables
        /// <summary>
        /// The backing field for the FileLocations property.
        /// </summary>
        private ObservableCollection<String> m_fileLocations;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="DuplicateStructError"/> class.
        /// </summary>
        /// <param name="name">
        /// The name of this parsing error
        /// </param>
        /// <param name="fileLocations">
        /// A collection of file locations that describe the location of each structure with this name.
        /// </param>
        public DuplicateStructError(String name, IEnumerable<String> fileLocations)
            : base(name)
        {
            // The locations are copied into a new collection, so later changes to the passed
            // sequence don't show here. Order and duplicates are kept. A null sequence throws
            // NullReferenceException in the loop.
            FileLocations = new ObservableCollection<String>();
            foreach (String fileLocation in fileLocations)
            {
                FileLocations.Add(fileLocation);
            }
        }
        #endregion
    } // DuplicateStructError

    /// <summary>
    /// Describes the errors that were encountered while parsing a single .psc file.
    /// </summary>
    public class FileErrors : ParsingError
    {
        #region Properties
        /// <summary>
        /// Gets or sets the collection of errors that were encountered in this file.
        /// </summary>
        public ObservableCollection<String> Errors
        {
            get { return m_fileErrors; }
            set 
            { 
                SetPropertyValue(value, "Errors", 
                    new PropertySetDelegate(delegate(Object newValue) { m_fileErrors = (ObservableCollection<String>)newValue; }));
            }
        }
        #endregion

        #region Variables
        /// <summary>
        /// The backing field for the Errors property.
        /// </summary>
        private ObservableCollection<String> m_fileErrors;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="FileErrors"/> class.
        /// </summary>
        /// <param name="name">
        /// The name of this parsing error
        /// </param>
        public FileErrors(String name)
            : base(name)
        {
            // The collection starts empty; messages are added to it after construction.
            Errors = new ObservableCollection<String>();
        }
        #endregion
    } // FileErrors
} // MetadataEditor.ParsingErrors
