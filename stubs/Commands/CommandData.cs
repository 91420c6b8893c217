// Stand-in for the general framework (LORVIVIO.Editor): the data handed to command handlers and resolvers.
using System;

namespace LORVIVIO.Editor
{
    /// <summary>
    /// Represents a method that resolves the typed arguments of an action from the data of the command being run.
    /// </summary>
    public delegate T ParameterResolverDelegate<T>(CommandData commandData);

    /// <summary>
    /// The data of a command that is being queried or run.
    /// </summary>
    public class CommandData
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="CommandData"/> class.
        /// </summary>
        public CommandData(Object parameter)
        {
            Parameter = parameter;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the parameter the command was sent with; null when it has none.
        /// </summary>
        public Object Parameter { get; private set; }
        #endregion
    } // CommandData

    /// <summary>
    /// The data of a command that is being run.
    /// </summary>
    public class ExecuteCommandData : CommandData
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="ExecuteCommandData"/> class.
        /// </summary>
        public ExecuteCommandData(Object parameter)
            : base(parameter)
        {
        }
        #endregion
    } // ExecuteCommandData

    /// <summary>
    /// The data of a command whose enabled state is being queried.
    /// </summary>
    public class CanExecuteCommandData : CommandData
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="CanExecuteCommandData"/> class.
        /// </summary>
        public CanExecuteCommandData(Object parameter)
            : base(parameter)
        {
        }
        #endregion
    } // CanExecuteCommandData
} // LORVIVIO.Editor
