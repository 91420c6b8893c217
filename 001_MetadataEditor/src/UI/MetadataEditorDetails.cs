using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using Workbench.AddIn;
using LORVIVIO.Base.Configuration;
using LORVIVIO.Base.Command;
using LORVIVIO.Base.Logging.Universal;
using WPF = System.Windows;
using ContentTypes = LORVIVIO.Base.Command.CommandOptions.ContentTypes;
using DocumentTypes = LORVIVIO.Base.Command.CommandOptions.DocumentTypes;
using LORVIVIO.Base.Reflection;


namespace MetadataEditor.UI
{
    /// <summary>
    /// Plugin details for the metadata editor.
    /// </summary>
    [ExportExtension("278C5136-8A38-45E4-BA95-FC0B4710D094", typeof(IPluginDetails))]
    internal class MetadataEditorDetails : IPluginDetails
    {

        #region Private Member Data
        private AssemblyInfo AssInfo;

        private static readonly string AUTHOR = "Jane Doe <jane.doe@studio.example>";
        #endregion
        #region Public Member Data
        public BitmapSource Image { get; private set; }

        public string Title
        {
            get { return AssInfo.Title; }
        }

        public string Version
        {
            get { return AssInfo.FileVersion; }
        }

        public string Author
        {
            get { return AUTHOR; }
        }

        public string Copyright
        {
            get { return AssInfo.Copyright; }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataEditorDetails"/> class.
        /// </summary>
        public MetadataEditorDetails()
        {
            this.AssInfo = new AssemblyInfo(Assembly.GetExecutingAssembly());
            // The using block disposes the bitmap once the conversion below has finished.
            using (Bitmap icon = MetadataEditor.Resources.Images.MetadataEditorIcon)
            {
                // GetHbitmap creates a native GDI handle that the Bitmap object does not release.
                IntPtr hBitmap = icon.GetHbitmap();
                // The conversion must run before the handle is deleted on the next line.
                BitmapSource image = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                // Without this call, every construction would leave one GDI handle behind.
                DeleteObject(hBitmap);
                this.Image = image;
            }
        }

        /// <summary>
        /// Deletes the native bitmap handle made by GetHbitmap.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);
    }
} // MetadataEditor.UI
