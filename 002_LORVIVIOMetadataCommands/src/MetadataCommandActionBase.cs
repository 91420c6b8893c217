using LORVIVIO.Editor;
using LORVIVIO.Metadata.Model;

namespace LORVIVIO.Metadata.Commands
{
    /// <summary>
    /// Common base class for all metadata explorer command actions.
    /// </summary>
    public abstract class MetadataCommandActionBase : ButtonAction<MetadataCommandArgs>
    {
        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataCommandActionBase"/> class.
        /// </summary>
        /// <param name="serviceProvider">The service provider.</param>
        protected MetadataCommandActionBase(ICommandServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataCommandActionBase"/> class.
        /// </summary>
        /// <param name="resolver">A mathod that resolves the metadata command arguments.</param>
        protected MetadataCommandActionBase(MetadataCommandArgsResolver resolver)
            : base(new ParameterResolverDelegate<MetadataCommandArgs>(resolver.Invoke))
        {
        }
        #endregion // Constructor(s)
    } // MetadataCommandActionBase {Class}
} // LORVIVIO.Metadata.Commands {Namespace}
