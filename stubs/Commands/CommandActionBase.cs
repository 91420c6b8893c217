// Stand-in for the general framework (LORVIVIO.Editor): the shared base of the command actions.
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace LORVIVIO.Editor
{
    /// <summary>
    /// The shared base of the command actions: resolves typed arguments, finds services, binds commands.
    /// </summary>
    public abstract class CommandActionBase<T> : ICommandAction
    {
        #region Private Fields
        /// <summary>
        /// The service provider given to the constructor; null when a resolver was given.
        /// </summary>
        private readonly ICommandServiceProvider _serviceProvider;

        /// <summary>
        /// The resolver given to the constructor; null when a service provider was given.
        /// </summary>
        private readonly ParameterResolverDelegate<T> _resolver;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="CommandActionBase{T}"/> class.
        /// </summary>
        internal CommandActionBase(ICommandServiceProvider serviceProvider, ParameterResolverDelegate<T> resolver)
        {
            _serviceProvider = serviceProvider;
            _resolver = resolver;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the service provider given to the constructor, or else the running application.
        /// </summary>
        protected ICommandServiceProvider ServiceProvider
        {
            get { return _serviceProvider ?? GetApplicationProvider(); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds a command binding to the specified element that routes the specified command to this action.
        /// </summary>
        public virtual void AddBinding(ICommand command, DependencyObject element)
        {
            SolvitraCommandManager.AddBinding((UIElement)element, command, this.ExecuteCommand, this.CanExecuteCommand);
        }

        /// <summary>
        /// Gets the service of the specified type from <see cref="ServiceProvider"/>.
        /// </summary>
        protected TService GetService<TService>() where TService : class
        {
            ICommandServiceProvider provider = this.ServiceProvider;
            return provider == null ? null : provider.GetService<TService>();
        }

        /// <summary>
        /// Resolves the typed arguments through the resolver, or else from a command parameter of type T.
        /// </summary>
        internal T ResolveArgs(CommandData data)
        {
            if (_resolver != null)
            {
                return _resolver(data);
            }

            return data.Parameter is T ? (T)data.Parameter : default(T);
        }

        /// <summary>
        /// Determines whether the action can run for the specified command data.
        /// </summary>
        internal abstract Boolean CanExecuteCommand(CommandData data);

        /// <summary>
        /// Runs the action for the specified command data.
        /// </summary>
        internal abstract void ExecuteCommand(CommandData data);

        /// <summary>
        /// Gets the running application as a service provider (kept apart so WPF loads only when needed).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ICommandServiceProvider GetApplicationProvider()
        {
            return Application.Current as ICommandServiceProvider;
        }
        #endregion
    } // CommandActionBase<T>
} // LORVIVIO.Editor
