// Stand-in for the general framework (LORVIVIO.Editor.Model): validation results with file locations.
using System;
using System.Collections.Generic;
using System.Linq;

namespace LORVIVIO.Editor.Model
{
    /// <summary>
    /// One problem found by validation.
    /// </summary>
    public interface IValidationError
    {
        #region Properties
        /// <summary>
        /// Gets the message describing the problem.
        /// </summary>
        String Message { get; }

        /// <summary>
        /// Gets where in a file the problem is (may be null).
        /// </summary>
        FileLocation Location { get; }
        #endregion // Properties
    } // IValidationError

    /// <summary>
    /// A position in a file.
    /// </summary>
    public class FileLocation
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="FileLocation"/> class.
        /// </summary>
        public FileLocation(int lineNumber, int linePosition, String fullPath)
        {
            LineNumber = lineNumber;
            LinePosition = linePosition;
            FullPath = fullPath;
        }
        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Gets the line number.
        /// </summary>
        public int LineNumber { get; private set; }

        /// <summary>
        /// Gets the position in the line.
        /// </summary>
        public int LinePosition { get; private set; }

        /// <summary>
        /// Gets the full path of the file.
        /// </summary>
        public String FullPath { get; private set; }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Returns "path(line,position)".
        /// </summary>
        public override String ToString()
        {
            return String.Format("{0}({1},{2})", FullPath, LineNumber, LinePosition);
        }
        #endregion // Methods
    } // FileLocation

    /// <summary>
    /// The errors and warnings found by validating a model, including its children's results.
    /// </summary>
    public class ValidationResult
    {
        #region Private Fields
        /// <summary>
        /// The errors and warnings in the order they were added.
        /// </summary>
        private readonly List<ValidationError> _items = new List<ValidationError>();
        #endregion // Private Fields

        #region Properties
        /// <summary>
        /// Gets a value indicating whether any error was found.
        /// </summary>
        public bool HasErrors
        {
            get { return _items.Any(i => !i.IsWarning); }
        }

        /// <summary>
        /// Gets the errors.
        /// </summary>
        public IEnumerable<IValidationError> Errors
        {
            get { return _items.Where(i => !i.IsWarning); }
        }

        /// <summary>
        /// Gets the warnings.
        /// </summary>
        public IEnumerable<IValidationError> Warnings
        {
            get { return _items.Where(i => i.IsWarning); }
        }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Adds an error.
        /// </summary>
        public void AddError(String message, FileLocation location)
        {
            _items.Add(new ValidationError(message, location, false));
        }

        /// <summary>
        /// Adds a warning.
        /// </summary>
        public void AddWarning(String message, FileLocation location)
        {
            _items.Add(new ValidationError(message, location, true));
        }

        /// <summary>
        /// Adds the errors and warnings of a child's result.
        /// </summary>
        public void AddChildResults(ValidationResult childResult)
        {
            if (childResult != null)
            {
                _items.AddRange(childResult._items);
            }
        }
        #endregion // Methods

        #region Classes
        /// <summary>
        /// A recorded error or warning.
        /// </summary>
        private sealed class ValidationError : IValidationError
        {
            /// <summary>
            /// Initialises a new instance of the <see cref="ValidationError"/> class.
            /// </summary>
            public ValidationError(String message, FileLocation location, bool isWarning)
            {
                Message = message;
                Location = location;
                IsWarning = isWarning;
            }

            /// <inheritdoc/>
            public String Message { get; private set; }

            /// <inheritdoc/>
            public FileLocation Location { get; private set; }

            /// <summary>
            /// Gets a value indicating whether this is a warning rather than an error.
            /// </summary>
            public bool IsWarning { get; private set; }
        } // ValidationError
        #endregion // Classes
    } // ValidationResult
} // LORVIVIO.Editor.Model
