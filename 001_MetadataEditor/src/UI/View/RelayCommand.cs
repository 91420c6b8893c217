using System;
using System.Windows.Input;

namespace MetadataEditor.UI.View
{
    /// <summary>
    /// A generic relay command used within the main application, normally as the command object
    /// in mvvm development.
    /// </summary>
    public class RelayCommand : ICommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RelayCommand"/> class.
        /// </summary>
        /// <param name="execute">
        /// The action to run when this command has been called.
        /// </param>
        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RelayCommand"/> class.
        /// </summary>
        /// <param name="execute">
        /// The action to run when this command has been called.
        /// </param>
        /// <param name="canExecute">
        /// The predicate that should be checked when ever asking for permission to execute this
        /// command.
        /// </param>
        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // A missing action fails where the command is built rather than on its first Execute.
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }

            this.m_execute = execute;
            // A null predicate is allowed and means the command can always execute.
            this.m_canExecute = canExecute;
        }

        /// <summary>
        /// Raised when the command manager suggests that the command state should be requeried.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Handlers are attached to the static CommandManager.RequerySuggested, so CanExecute
            // is checked again on WPF input and focus changes, not when this command's own state
            // changes. WPF holds these handlers weakly, so a subscriber must keep its own
            // reference to the delegate.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// Determines whether this command can be executed.
        /// </summary>
        /// <param name="parameter">
        /// The arguments for this command.
        /// </param>
        /// <returns>
        /// True if this command can be executed; otherwise, false.
        /// </returns>
        public bool CanExecute(object parameter)
        {
            return this.m_canExecute == null ? true : this.m_canExecute(parameter);
        }

        /// <summary>
        /// Executes this command with the given parameters.
        /// </summary>
        /// <param name="parameter">
        /// The arguments for this command.
        /// </param>
        public void Execute(object parameter)
        {
            // The constructor rejects a null action and the field is readonly, so this check
            // always passes.
            if (this.m_execute != null)
            {
                this.m_execute(parameter);
            }
        }

        /// <summary>
        /// The action to run when this command has been called.
        /// </summary>
        private readonly Action<object> m_execute;
        
        /// <summary>
        /// The predicate that should be checked when ever asking for permission to execute this
        /// command.
        /// </summary>
        private readonly Predicate<object> m_canExecute;
    }
} // MetadataEditor.UI.View
