// Stand-in for the general framework (LORVIVIO.Editor): reads command names, gestures, categories and descriptions from a string table.
using System;
using System.Reflection;
using System.Resources;
using System.Windows.Input;

namespace LORVIVIO.Editor
{
    /// <summary>
    /// Reads command names, gestures, categories and descriptions (id + "Name" etc.) from a string table.
    /// </summary>
    public sealed class CommandResourceManager
    {
        #region Private Fields
        /// <summary>
        /// The resource manager reading the string table.
        /// </summary>
        private readonly ResourceManager _resourceManager;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="CommandResourceManager"/> class.
        /// </summary>
        public CommandResourceManager(String baseName, Assembly assembly)
        {
            _resourceManager = new ResourceManager(baseName, assembly);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the display name of the specified command; the id when the table has none.
        /// </summary>
        public String GetName(String id)
        {
            String name = this.GetString(id + "Name");
            return String.IsNullOrEmpty(name) ? id : name;
        }

        /// <summary>
        /// Gets the input gestures of the specified command; empty for "", "None" or a gesture that cannot be read.
        /// </summary>
        public InputGestureCollection GetGestures(String id)
        {
            InputGestureCollection gestures = new InputGestureCollection();
            String text = this.GetString(id + "KeyGestures");
            if (String.IsNullOrWhiteSpace(text) || String.Equals(text.Trim(), "None", StringComparison.OrdinalIgnoreCase))
            {
                return gestures;
            }

            try
            {
                gestures.Add((KeyGesture)new KeyGestureConverter().ConvertFromInvariantString(text));
            }
            catch (Exception ex) when (ex is NotSupportedException || ex is ArgumentException)
            {
            }

            return gestures;
        }

        /// <summary>
        /// Gets the category of the specified command; null when the table has none.
        /// </summary>
        public String GetCategory(String id)
        {
            return this.GetString(id + "Category");
        }

        /// <summary>
        /// Gets the description of the specified command; null when the table has none.
        /// </summary>
        public String GetDescription(String id)
        {
            return this.GetString(id + "Description");
        }

        /// <summary>
        /// Gets the string under the specified key; null when the table or the key is missing.
        /// </summary>
        private String GetString(String key)
        {
            try
            {
                return _resourceManager.GetString(key);
            }
            catch (MissingManifestResourceException)
            {
                return null;
            }
        }
        #endregion
    } // CommandResourceManager
} // LORVIVIO.Editor
