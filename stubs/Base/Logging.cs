// Stand-in for the general framework (LORVIVIO.Base.Logging, .Universal): logs that record messages,
// warnings and errors, and a file that writes a log out.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using LORVIVIO.Base.Logging.Universal;

namespace LORVIVIO.Base.Logging
{
    /// <summary>
    /// The level of a log message.
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// A warning.
        /// </summary>
        Warning,

        /// <summary>
        /// An error.
        /// </summary>
        Error,
    } // LogLevel

    /// <summary>
    /// Event data of one logged message.
    /// </summary>
    public class LogMessageEventArgs : EventArgs
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="LogMessageEventArgs"/> class.
        /// </summary>
        public LogMessageEventArgs(LogLevel level, String message)
        {
            Level = level;
            Message = message;
            Timestamp = DateTime.Now;
        }
        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Gets the level of the message.
        /// </summary>
        public LogLevel Level { get; private set; }

        /// <summary>
        /// Gets the message text.
        /// </summary>
        public String Message { get; private set; }

        /// <summary>
        /// Gets when the message was logged.
        /// </summary>
        public DateTime Timestamp { get; private set; }
        #endregion // Properties
    } // LogMessageEventArgs

    /// <summary>
    /// A log that takes messages, warnings and errors.
    /// </summary>
    public interface ILog
    {
        #region Events
        /// <summary>
        /// Occurs when a message of any level is logged.
        /// </summary>
        event EventHandler<LogMessageEventArgs> LogMessage;
        #endregion // Events

        #region Methods
        /// <summary>
        /// Logs a warning (formatted with the invariant culture when args are given).
        /// </summary>
        void Warning(String message, params Object[] args);

        /// <summary>
        /// Logs an error.
        /// </summary>
        void Error(String message, params Object[] args);
        #endregion // Methods
    } // ILog

    /// <summary>
    /// Creates logs.
    /// </summary>
    public static class LogFactory
    {
        #region Methods
        /// <summary>
        /// Sets up logging; safe to call more than once.
        /// </summary>
        public static void Initialize(IUniversalLog applicationLog, Boolean keepExisting)
        {
        }

        /// <summary>
        /// Creates a new, empty log with the given name.
        /// </summary>
        public static IUniversalLog CreateUniversalLog(String name)
        {
            return new UniversalLog(name);
        }
        #endregion // Methods
    } // LogFactory
} // LORVIVIO.Base.Logging

namespace LORVIVIO.Base.Logging.Universal
{
    /// <summary>
    /// When a log file writes its messages to disk.
    /// </summary>
    public enum FlushMode
    {
        /// <summary>
        /// Messages are queued and written on <see cref="UniversalLogFile.Flush"/> or when the queue is full.
        /// </summary>
        Queued,
    } // FlushMode

    /// <summary>
    /// A named log that remembers whether it received warnings or errors.
    /// </summary>
    public interface IUniversalLog : ILog
    {
        #region Properties
        /// <summary>
        /// Gets the name of the log.
        /// </summary>
        String Name { get; }

        /// <summary>
        /// Gets a value indicating whether an error was logged.
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// Gets a value indicating whether a warning was logged.
        /// </summary>
        bool HasWarnings { get; }
        #endregion // Properties
    } // IUniversalLog

    /// <summary>
    /// The standard in-memory universal log.
    /// </summary>
    public class UniversalLog : IUniversalLog
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="UniversalLog"/> class.
        /// </summary>
        public UniversalLog(String name)
        {
            Name = name;
        }
        #endregion // Constructors

        #region Events
        /// <inheritdoc/>
        public event EventHandler<LogMessageEventArgs> LogMessage;
        #endregion // Events

        #region Properties
        /// <inheritdoc/>
        public String Name { get; private set; }

        /// <inheritdoc/>
        public bool HasErrors { get; private set; }

        /// <inheritdoc/>
        public bool HasWarnings { get; private set; }
        #endregion // Properties

        #region Methods
        /// <inheritdoc/>
        public void Warning(String message, params Object[] args)
        {
            HasWarnings = true;
            Write(LogLevel.Warning, message, args);
        }

        /// <inheritdoc/>
        public void Error(String message, params Object[] args)
        {
            HasErrors = true;
            Write(LogLevel.Error, message, args);
        }

        /// <summary>
        /// Formats the message and raises <see cref="LogMessage"/>.
        /// </summary>
        private void Write(LogLevel level, String message, Object[] args)
        {
            if (args != null && args.Length > 0)
            {
                message = String.Format(CultureInfo.InvariantCulture, message, args);
            }

            EventHandler<LogMessageEventArgs> handler = LogMessage;
            if (handler != null)
            {
                handler(this, new LogMessageEventArgs(level, message));
            }
        }
        #endregion // Methods
    } // UniversalLog

    /// <summary>
    /// Writes every message of a log to a text file, one line each.
    /// </summary>
    public class UniversalLogFile
    {
        #region Constants
        /// <summary>
        /// The extension of log files.
        /// </summary>
        public const String EXTENSION = ".txt";
        #endregion // Constants

        #region Private Fields
        /// <summary>
        /// The log being written.
        /// </summary>
        private readonly IUniversalLog _log;

        /// <summary>
        /// The path of the file.
        /// </summary>
        private readonly String _path;

        /// <summary>
        /// The number of queued lines that triggers a write.
        /// </summary>
        private readonly int _queueSize;

        /// <summary>
        /// The lines not yet written.
        /// </summary>
        private readonly List<String> _queue = new List<String>();
        #endregion // Private Fields

        #region Constructors
        /// <summary>
        /// Opens the file with the given mode (Create empties it); it then receives the log's messages.
        /// </summary>
        public UniversalLogFile(String path, FileMode mode, FlushMode flushMode, IUniversalLog log, int queueSize)
        {
            _path = path;
            _queueSize = queueSize;
            _log = log;
            using (FileStream stream = new FileStream(path, mode, FileAccess.Write))
            {
            }

            _log.LogMessage += OnLogMessage;
        }
        #endregion // Constructors

        #region Methods
        /// <summary>
        /// Writes the queued messages to the file.
        /// </summary>
        public void Flush()
        {
            if (_queue.Count == 0)
            {
                return;
            }

            File.AppendAllLines(_path, _queue);
            _queue.Clear();
        }

        /// <summary>
        /// Queues a line for the message and writes it when due.
        /// </summary>
        private void OnLogMessage(Object sender, LogMessageEventArgs e)
        {
            _queue.Add(String.Format(
                CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss} [{1}] {2}: {3}", e.Timestamp, _log.Name, e.Level, e.Message));
            if (_queue.Count >= _queueSize)
            {
                Flush();
            }
        }
        #endregion // Methods
    } // UniversalLogFile
} // LORVIVIO.Base.Logging.Universal
