// Stand-in for the general framework (LORVIVIO.Editor): runs work on the UI dispatcher.
using System;
using System.Windows.Threading;

namespace LORVIVIO.Editor
{
    /// <summary>
    /// Runs actions on the UI dispatcher, or inline until <see cref="Initialise"/> registers one.
    /// </summary>
    public static class DispatcherHelper
    {
        #region Properties
        /// <summary>
        /// Gets the dispatcher of the UI thread, or null when none was registered.
        /// </summary>
        public static Dispatcher UIDispatcher { get; private set; }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Registers the calling thread's dispatcher as the UI dispatcher.
        /// </summary>
        public static void Initialise()
        {
            UIDispatcher = Dispatcher.CurrentDispatcher;
        }

        /// <summary>
        /// Runs the action now when on the UI thread (or when there is none), otherwise queues it on the UI dispatcher.
        /// </summary>
        public static void CheckBeginInvokeOnUI(Action action)
        {
            Dispatcher dispatcher = UIDispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.BeginInvoke(action);
            }
        }

        /// <summary>
        /// Runs the action on the UI thread at the given priority and waits for it.
        /// </summary>
        public static void InvokeOnUI(Action action, DispatcherPriority priority)
        {
            Dispatcher dispatcher = UIDispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.Invoke(action, priority);
            }
        }
        #endregion // Methods
    } // DispatcherHelper
} // LORVIVIO.Editor
