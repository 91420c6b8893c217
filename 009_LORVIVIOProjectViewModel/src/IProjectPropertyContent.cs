/*
 * Property content with a single method, ApplyProperties, that applies its properties.
 */
namespace LORVIVIO.Project.ViewModel
{
    public interface IProjectPropertyContent
    {
        void ApplyProperties();
    } // IProjectPropertyContent {Interface}
} // LORVIVIO.Project.ViewModel
