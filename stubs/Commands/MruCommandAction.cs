// Stand-in for the general framework (LORVIVIO.Editor): the action behind a most-recently-used list.
using System;
using System.Linq;

namespace LORVIVIO.Editor
{
    /// <summary>
    /// An action serving a recent-file list; the command parameter is the path plus its additional strings.
    /// </summary>
    public abstract class MruCommandAction<T> : CommandActionBase<T>
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance that takes its arguments from the specified resolver.
        /// </summary>
        protected MruCommandAction(ParameterResolverDelegate<T> resolver)
            : base(null, resolver)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Determines whether the action can run for the specified entry.
        /// </summary>
        public abstract Boolean CanExecute(T args, String path, String[] additional);

        /// <summary>
        /// Runs the action for the specified entry.
        /// </summary>
        public abstract void Execute(T args, String path, String[] additional);

        /// <summary>
        /// Determines whether the action can run for the specified command data.
        /// </summary>
        internal sealed override Boolean CanExecuteCommand(CommandData data)
        {
            String[] entry = GetEntry(data);
            return this.CanExecute(this.ResolveArgs(data), entry.FirstOrDefault(), entry.Skip(1).ToArray());
        }

        /// <summary>
        /// Runs the action for the specified command data.
        /// </summary>
        internal sealed override void ExecuteCommand(CommandData data)
        {
            String[] entry = GetEntry(data);
            this.Execute(this.ResolveArgs(data), entry.FirstOrDefault(), entry.Skip(1).ToArray());
        }

        /// <summary>
        /// Gets the entry strings (path first) from the command parameter.
        /// </summary>
        private static String[] GetEntry(CommandData data)
        {
            String path = data.Parameter as String;
            return path != null ? new[] { path } : (data.Parameter as String[] ?? new String[0]);
        }
        #endregion
    } // MruCommandAction<T>
} // LORVIVIO.Editor
