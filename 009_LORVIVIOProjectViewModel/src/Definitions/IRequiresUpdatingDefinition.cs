/*
 * A definition whose files need conversion: Update reads from one stream and writes to another,
 * with the owning project passed in.
 */
using System.IO;

namespace LORVIVIO.Project.ViewModel.Definitions
{
    public interface IRequiresUpdatingDefinition
    {
        #region Methods
        void Update(Stream inStream, Stream outStream, ProjectNode project);
        #endregion

        #region Properties
        string UpdatedExtension { get; }
        #endregion
    } // IRequiresUpdatingDefinition {Interface}
} // LORVIVIO.Project.ViewModel.Definitions {Namespace}
