// Stand-in for the general framework (LORVIVIO.Editor): contracts of saveable items and documents.
using System;
using System.IO;
using LORVIVIO.Editor.Model;

namespace LORVIVIO.Editor
{
    /// <summary>
    /// An item that can write itself to a stream.
    /// </summary>
    public interface ISaveable
    {
        #region Properties
        /// <summary>
        /// Gets the path shown to the user when saving, e.g. in "Save &lt;path&gt;".
        /// </summary>
        String FriendlySavePath { get; }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Writes the item to the stream; returns whether it succeeded.
        /// </summary>
        bool Save(Stream stream);
        #endregion // Methods
    } // ISaveable

    /// <summary>
    /// A document that the document manager saves to its file.
    /// </summary>
    public interface ISaveableDocument : ISaveable
    {
        #region Properties
        /// <summary>
        /// Gets or sets the full path of the document's file.
        /// </summary>
        String FullPath { get; set; }

        /// <summary>
        /// Gets the file name of the document.
        /// </summary>
        String Filename { get; }

        /// <summary>
        /// Gets a value indicating whether the document has no permanent file yet.
        /// </summary>
        bool IsTemporaryFile { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the document is read-only.
        /// </summary>
        bool IsReadOnly { get; set; }

        /// <summary>
        /// Gets the undo engine that tracks the document's edits (may be null).
        /// </summary>
        UndoEngine UndoEngine { get; }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Raises the document's saved event.
        /// </summary>
        void RaiseSavedEvent();
        #endregion // Methods
    } // ISaveableDocument
} // LORVIVIO.Editor
