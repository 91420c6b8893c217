// Stand-in for the general framework (LORVIVIO.Interop.Microsoft.Windows): the shell path functions
// used by the parts, written in plain .NET.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace LORVIVIO.Interop.Microsoft.Windows
{
    /// <summary>
    /// Relative-path helpers in the manner of the shell's PathRelativePathTo. Results have no
    /// leading ".\" and use the platform separator; an empty string means no relative path exists.
    /// </summary>
    public static class Shlwapi
    {
        #region Methods
        /// <summary>
        /// Gets the path of the file relative to the directory, or "" when they share no root.
        /// </summary>
        public static String MakeRelativeFromDirectoryToFile(String directory, String file)
        {
            return MakeRelative(directory, file);
        }

        /// <summary>
        /// Gets the path of the directory relative to the file's folder ("." for that folder itself),
        /// or "" when they share no root.
        /// </summary>
        public static String MakeRelativeFromFileToDirectory(String file, String directory)
        {
            return MakeRelative(Path.GetDirectoryName(Path.GetFullPath(file)), directory);
        }

        /// <summary>
        /// Builds the relative path from a directory to a target; "." when the target is the
        /// directory itself, "" when the two have different roots.
        /// </summary>
        private static String MakeRelative(String fromDirectory, String to)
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
