using System.Linq;
using LORVIVIO.Editor;
using LORVIVIO.Metadata.Model;
using LORVIVIO.Metadata.ViewModel.Tunables;
using LORVIVIO.Editor.Model;

namespace LORVIVIO.Metadata.Commands
{
    /// <summary>
    /// Metadata view action that accepts a multi command parameter.
    /// </summary>
    /// <typeparam name="T">The type of multi command parameter.</typeparam>
    public abstract class MetadataMultiCommandActionBase<T>
        : ButtonAction<MetadataCommandArgs, MultiCommandParameter<T>>
    {
        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataMultiCommandActionBase{T}"/> class.
        /// </summary>
        /// <param name="resolver">A mathod that resolves the metadata command arguments.</param>
        protected MetadataMultiCommandActionBase(MetadataCommandArgsResolver resolver)
            : base(new ParameterResolverDelegate<MetadataCommandArgs>(resolver.Invoke))
        {
        }
        #endregion // Constructor(s)

        #region Public Methods + Overrides

        /// <summary>
        /// Determines whether this action can execute using its normal method 
        /// resolution.
        /// </summary>
        /// <param name="args">The command arguments.</param>
        /// <param name="secondaryParameter">The second parameter coming from the command.</param>
        /// <returns>True if the action can execute using the arguments and soft reference.</returns>
        public override bool CanExecute(MetadataCommandArgs args, MultiCommandParameter<T> secondaryParameter)
        {
            // A null multi-command parameter reaches the typed overloads as default(T), null for
            // reference types.
            T parameter = default(T);
            if (secondaryParameter != null)
            {
                parameter = secondaryParameter.ItemParameter;
            }

            return CanExecute(args, parameter);
        }

        /// <summary>
        /// Excecutes this action.
        /// </summary>
        /// <param name="args">The command arguments.</param>
        /// <param name="secondaryParameter">The second parameter coming from the command.</param>
        public override void Execute(MetadataCommandArgs args, MultiCommandParameter<T> secondaryParameter)
        {
            T parameter = default(T);
            if (secondaryParameter != null)
            {
                parameter = secondaryParameter.ItemParameter;
            }

            Execute(args, parameter);
        }

        /// <summary>
        /// Determines whether this action can execute using its normal method 
        /// resolution.
        /// </summary>
        /// <param name="args">The command arguments.</param>
        /// <param name="secondaryParameter">The second parameter coming from the command.</param>
        /// <returns>True if the action can execute using the arguments and soft reference.</returns>
        protected virtual bool CanExecute(MetadataCommandArgs args, T secondaryParameter)
        {
            return true;
        }

        /// <summary>
        /// Excecutes this action.
        /// </summary>
        /// <param name="args">The command arguments.</param>
        /// <param name="secondaryParameter">The second parameter coming from the command.</param>
        protected virtual void Execute(MetadataCommandArgs args, T secondaryParameter)
        {
        }
        #endregion // Public Methods + Overrides
    } // MetadataMultiCommandActionBase<T> {Class}
} // LORVIVIO.Metadata.Commands {Namespace}
