// Stand-in for the general framework (LORVIVIO.Interop.Microsoft.Windows): the shell path functions
// used by the parts, written in plain .NET.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace LORVIVIO.Interop.Microsoft.Windows
{
    /// <summary>
    /// Relative-path helpers in the manner of PathRelativePathTo; "" means no relative path exists.
    /// </summary>
    public static class Shlwapi
    {
        #region Methods
        /// <summary>
        /// Gets the path of the directory relative to the file's folder ("." for that folder itself).
        /// </summary>
        public static String MakeRelativeFromFileToDirectory(String file, String directory)
        {
            return MakeRelativeFromDirectoryToFile(Path.GetDirectoryName(Path.GetFullPath(file)), directory);
        }

        /// <summary>
        /// Gets the path of the target relative to the directory ("." for the directory itself).
        /// </summary>
        public static String MakeRelativeFromDirectoryToFile(String fromDirectory, String to)
        {
            if (String.IsNullOrEmpty(fromDirectory) || String.IsNullOrEmpty(to))
            {
                return String.Empty;
            }

            StringComparison comparison = Path.DirectorySeparatorChar == '\\' ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            String fromFull = Path.GetFullPath(fromDirectory);
            String toFull = Path.GetFullPath(to);
            if (!String.Equals(Path.GetPathRoot(fromFull), Path.GetPathRoot(toFull), comparison))
            {
                return String.Empty;
            }

            String[] fromParts = Split(fromFull);
            String[] toParts = Split(toFull);
            int common = 0;
            while (common < fromParts.Length && common < toParts.Length && String.Equals(fromParts[common], toParts[common], comparison))
            {
                common++;
            }

            List<String> parts = new List<String>();
            parts.AddRange(Enumerable.Repeat("..", fromParts.Length - common));
            parts.AddRange(toParts.Skip(common));
            return parts.Count == 0 ? "." : String.Join(Path.DirectorySeparatorChar.ToString(), parts);
        }

        /// <summary>
        /// Splits a full path into its parts below the root.
        /// </summary>
        private static String[] Split(String fullPath)
        {
            return fullPath.Substring(Path.GetPathRoot(fullPath).Length)
                .Split(new Char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
        }
        #endregion // Methods
    } // Shlwapi
} // LORVIVIO.Interop.Microsoft.Windows
