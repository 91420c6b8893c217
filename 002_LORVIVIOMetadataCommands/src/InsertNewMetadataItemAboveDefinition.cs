/*
 * Menu definition for inserting above; it reuses NewMetadataItemDefinitionBase and binds only the
 * InsertNewMetadataItemAbove routed command.
 */
namespace LORVIVIO.Metadata.Commands
{
    public sealed class InsertNewMetadataItemAboveDefinition : NewMetadataItemDefinitionBase
    {
        #region Constructor(s)
        public InsertNewMetadataItemAboveDefinition()
            : base(MetadataCommands.InsertNewMetadataItemAbove)
        {

        }
        #endregion // Constructor(s)
    } // InsertNewMetadataItemAboveDefinition
}
