// Stand-in for the general framework (LORVIVIO.Editor): per-user store of named string lists (recent files, folder history, window placement).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace LORVIVIO.Editor
{
    /// <summary>
    /// Keeps named lists of string entries in an XML file under the user's application data folder, one file per program.
    /// </summary>
    internal static class UserSettings
    {
        #region Private Fields
        /// <summary>
        /// Guards the file and the cached document.
        /// </summary>
        private static readonly Object _syncRoot = new Object();

        /// <summary>
        /// The loaded settings document, or null before the first use.
        /// </summary>
        private static XDocument _document;
        #endregion // Private Fields

        #region Properties
        /// <summary>
        /// Gets the full path of the settings file.
        /// </summary>
        private static String FilePath
        {
            get
            {
                Assembly entry = Assembly.GetEntryAssembly() ?? typeof(UserSettings).Assembly;
                String folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                return Path.Combine(folder, "LORVIVIO", entry.GetName().Name, "Settings.xml");
            }
        }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Gets the entries of the named list, most recent first; empty when there is none.
        /// </summary>
        public static IList<String[]> GetList(String name)
        {
            lock (_syncRoot)
            {
                XElement list = FindList(name);
                if (list == null)
                {
                    return new List<String[]>();
                }

                return list.Elements("Entry")
                    .Select(e => e.Elements("Value").Select(v => v.Value).ToArray())
                    .Where(values => values.Length > 0)
                    .ToList();
            }
        }

        /// <summary>
        /// Replaces the entries of the named list and writes the file.
        /// </summary>
        public static void SetList(String name, IEnumerable<String[]> entries)
        {
            lock (_syncRoot)
            {
                XElement list = FindList(name);
                if (list == null)
                {
                    list = new XElement("List", new XAttribute("Name", name));
                    _document.Root.Add(list);
                }

                list.RemoveNodes();
                foreach (String[] entry in entries)
                {
                    list.Add(new XElement("Entry", entry.Select(v => new XElement("Value", v ?? String.Empty))));
                }

                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                    _document.Save(FilePath);
                }
                catch (IOException)
                {
                    // The settings are a convenience; an unwritable file only loses them.
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        /// <summary>
        /// Gets the element of the named list, loading the file on first use.
        /// </summary>
        private static XElement FindList(String name)
        {
            if (_document == null)
            {
                try
                {
                    _document = File.Exists(FilePath) ? XDocument.Load(FilePath) : null;
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is System.Xml.XmlException)
                {
                    _document = null;
                }

                if (_document == null || _document.Root == null)
                {
                    _document = new XDocument(new XElement("Settings"));
                }
            }

            return _document.Root.Elements("List")
                .FirstOrDefault(e => String.Equals((String)e.Attribute("Name"), name, StringComparison.Ordinal));
        }
        #endregion // Methods
    } // UserSettings
} // LORVIVIO.Editor
