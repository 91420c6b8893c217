// Stand-in for the general framework (LORVIVIO.Editor): the actions behind buttons and menu items.
using System;
using System.Windows;
using System.Windows.Input;

namespace LORVIVIO.Editor
{
    /// <summary>
    /// An action run by a button or menu item on the typed arguments of the command.
    /// </summary>
    public abstract class ButtonAction<T> : CommandActionBase<T>
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance that takes its arguments from the command parameter.
        /// </summary>
        protected ButtonAction(ICommandServiceProvider serviceProvider)
            : base(serviceProvider, null)
        {
        }

        /// <summary>
        /// Initialises a new instance that takes its arguments from the specified resolver.
        /// </summary>
        protected ButtonAction(ParameterResolverDelegate<T> resolver)
            : base(null, resolver)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Determines whether the action can run with the specified arguments.
        /// </summary>
        public virtual Boolean CanExecute(T args)
        {
            return true;
        }

        /// <summary>
        /// Runs the action with the specified arguments.
        /// </summary>
        public virtual void Execute(T args)
        {
        }

        /// <summary>
        /// Determines whether the action can run for the specified command data.
        /// </summary>
        internal sealed override Boolean CanExecuteCommand(CommandData data)
        {
            return this.CanExecute(this.ResolveArgs(data));
        }

        /// <summary>
        /// Runs the action for the specified command data.
        /// </summary>
        internal sealed override void ExecuteCommand(CommandData data)
        {
            this.Execute(this.ResolveArgs(data));
        }
        #endregion
    } // ButtonAction<T>

    /// <summary>
    /// An action run on the typed arguments and a second parameter: the command parameter (e.g. a chosen menu entry).
    /// </summary>
    public abstract class ButtonAction<T, U> : CommandActionBase<T>
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance that takes its arguments from the command parameter.
        /// </summary>
        protected ButtonAction(ICommandServiceProvider serviceProvider)
            : base(serviceProvider, null)
        {
        }

        /// <summary>
        /// Initialises a new instance that takes its arguments from the specified resolver.
        /// </summary>
        protected ButtonAction(ParameterResolverDelegate<T> resolver)
            : base(null, resolver)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Determines whether the action can run with the specified arguments and parameter.
        /// </summary>
        public abstract Boolean CanExecute(T args, U secondaryParameter);

        /// <summary>
        /// Runs the action with the specified arguments and parameter.
        /// </summary>
        public abstract void Execute(T args, U secondaryParameter);

        /// <summary>
        /// Adds the command binding, and registers the menu definition this action supplies for the command.
        /// </summary>
        public override void AddBinding(ICommand command, DependencyObject element)
        {
            base.AddBinding(command, element);
            CommandDefinition definition = this.CreateDefinition(command as SolvitraRoutedCommand);
            if (definition != null)
            {
                SolvitraCommandManager.AddCommandDefinition(definition);
            }
        }

        /// <summary>
        /// When overridden, gets the menu definition (a dynamic or multi menu) that shows the specified command.
        /// </summary>
        protected virtual CommandDefinition CreateDefinition(SolvitraRoutedCommand command)
        {
            return null;
        }

        /// <summary>
        /// Determines whether the action can run for the specified command data.
        /// </summary>
        internal sealed override Boolean CanExecuteCommand(CommandData data)
        {
            return this.CanExecute(this.ResolveArgs(data), GetParameter(data));
        }

        /// <summary>
        /// Runs the action for the specified command data.
        /// </summary>
        internal sealed override void ExecuteCommand(CommandData data)
        {
            this.Execute(this.ResolveArgs(data), GetParameter(data));
        }

        /// <summary>
        /// Gets the command parameter as a <typeparamref name="U"/>; the default when it is missing or of another type.
        /// </summary>
        private static U GetParameter(CommandData data)
        {
            return data.Parameter is U ? (U)data.Parameter : default(U);
        }
        #endregion
    } // ButtonAction<T, U>
} // LORVIVIO.Editor
