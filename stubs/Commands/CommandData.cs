// Stand-in for the general framework (LORVIVIO.Editor): the data handed to command handlers and resolvers.
using System;
using System.Windows.Input;

namespace LORVIVIO.Editor
{
    /// <summary>
    /// Represents a method that resolves the typed arguments of an action from the data of the
    /// command being run.
    /// </summary>
    /// <typeparam name="T">
    /// The type of the resolved arguments.
    /// </typeparam>
    /// <param name="commandData">
    /// The data of the command being run.
    /// </param>
    public delegate T ParameterResolverDelegate<T>(CommandData commandData);

    /// <summary>
    /// The data of a command that is being queried or run.
    /// </summary>
    public class CommandData
    {
        #region Private Fields
        /// <summary>
        /// The private field used for the <see cref="Command"/> property.
        /// </summary>
        private readonly ICommand _command;

        /// <summary>
        /// The private field used for the <see cref="Parameter"/> property.
        /// </summary>
        private readonly Object _parameter;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="CommandData"/> class.
        /// </summary>
        /// <param name="command">
        /// The command that is being queried or run.
        /// </param>
        /// <param name="parameter">
        /// The parameter the command was sent with.
        /// </param>
        public CommandData(ICommand command, Object parameter)
        {
            _command = command;
            _parameter = parameter;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the command that is being queried or run.
        /// </summary>
        public ICommand Command
        {
            get { return _command; }
        }

        /// <summary>
        /// Gets the parameter the command was sent with; null when it has none.
        /// </summary>
        public Object Parameter
        {
            get { return _parameter; }
        }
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
        public ExecuteCommandData(ICommand command, Object parameter)
            : base(command, parameter)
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
        public CanExecuteCommandData(ICommand command, Object parameter)
            : base(command, parameter)
        {
        }
        #endregion
    } // CanExecuteCommandData
} // LORVIVIO.Editor
