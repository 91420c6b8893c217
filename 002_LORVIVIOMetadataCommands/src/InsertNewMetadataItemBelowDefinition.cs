/*
 * Menu definition for inserting below; it reuses NewMetadataItemDefinitionBase and binds only the
 * InsertNewMetadataItemBelow routed command.
 */
namespace LORVIVIO.Metadata.Commands
{
    public sealed class InsertNewMetadataItemBelowDefinition : NewMetadataItemDefinitionBase
    {
        #region Constructor(s)
        public InsertNewMetadataItemBelowDefinition()
            : base(MetadataCommands.InsertNewMetadataItemBelow)
        {

        }
        #endregion // Constructor(s)
    } // InsertNewMetadataItemBelowDefinition
}
