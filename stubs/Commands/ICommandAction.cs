// Stand-in for the general framework (LORVIVIO.Editor): command actions and the services they use.
using System;
using System.Windows;
using System.Windows.Input;

namespace LORVIVIO.Editor
{
    /// <summary>
    /// An object that runs a routed command once it is bound to an element.
    /// </summary>
    public interface ICommandAction
    {
        #region Methods
        /// <summary>
        /// Adds a command binding to the specified element that routes the specified command to this action.
        /// </summary>
        void AddBinding(ICommand command, DependencyObject element);
        #endregion
    } // ICommandAction

    /// <summary>
    /// Provides the services command actions use.
    /// </summary>
    public interface ICommandServiceProvider : IServiceProvider
    {
        #region Methods
        /// <summary>
        /// Gets the service of the specified type.
        /// </summary>
        T GetService<T>() where T : class;
        #endregion
    } // ICommandServiceProvider
} // LORVIVIO.Editor
