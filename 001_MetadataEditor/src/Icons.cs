using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Resources;
using System.Windows.Media.Imaging;
using LORVIVIO.Base.Collections;
using LORVIVIO.Base.Extensions;

namespace MetadataEditor
{
    /// <summary>
    /// Contains static property accessors for all of the icons that can be bound to.
    /// </summary>
    internal static class Icons
    {
        #region Fields
        /// <summary>
        /// Private field for the <see cref="StandardProjectIcon"/> property.
        /// </summary>
        private static BitmapSource _standardProjectIcon;

        /// <summary>
        /// An object to take a lock out on when checking the values of the static fields in
        /// this class.
        /// </summary>
        private static object _syncRoot = new Object();
        #endregion // Fields

        #region Properties
        /// <summary>
        /// Gets the standard project icon.
        /// </summary>
        public static BitmapSource StandardProjectIcon
        {
            get
            {
                if (_standardProjectIcon == null)
                {
                    lock (_syncRoot)
                    {
                        if (_standardProjectIcon == null)
                        {
                            // Double-checked under the lock so concurrent first reads load the
                            // bitmap only once.
                            EnsureLoaded(ref _standardProjectIcon, "StandardProjectIcon");
                        }
                    }
                }

                return _standardProjectIcon;
            }
        }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Ensures a certain bitmap source (with the specified resource name) is loaded into
        /// this class.
        /// </summary>
        /// <param name="source">
        /// A reference to the static field to set.
        /// </param>
        /// <param name="resourceName">
        /// The name of the resource that contains the image to load into the field.
        /// </param>
        private static void EnsureLoaded(ref BitmapSource source, String resourceName)
        {
            // Leaves an already loaded field untouched.
            if (source != null)
            {
                return;
            }

            String assemblyName = typeof(Icons).Assembly.GetName().Name;
            String resourceString = "Resources/" + resourceName + ".png";
            String fullResourcePath =
                "pack://application:,,,/{0};component/{1}".FormatInvariant(assemblyName, resourceString);
            Uri resourceUri = new Uri(fullResourcePath, UriKind.RelativeOrAbsolute);
            BitmapImage image = new BitmapImage(resourceUri);
            // Frozen before it is stored, so the shared bitmap can be read from any thread and
            // cannot be changed once cached.
            image.Freeze();
            source = image;
        }
        #endregion // Methods
    }
}
