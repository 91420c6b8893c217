/*
 * Describes a kind of creatable item: its description, default name, file extension, icon, name,
 * type string and raw template bytes.
 */
namespace LORVIVIO.Project.ViewModel.Definitions
{
    using System;
    using System.Windows.Media.Imaging;

    public interface IDefinition
    {
        string Description { get; }
        string DefaultName { get; }
        string Extension { get; }
        BitmapSource Icon { get; }
        string Name { get; }
        /// <summary>
        /// Template content is held as raw bytes, not text.
        /// </summary>
        byte[] Template { get; }
        string Type { get; }
    } // IDefinition {Interface}
} // LORVIVIO.Project.ViewModel.Definitions {Namespace}
