using System;
using System.IO;

namespace ValraLix.Flow.UiSupportPackage
{
    internal static class PathUtil
    {
        /// <summary>
        /// The path of <paramref name="toPath"/> relative to the folder <paramref name="fromDirectory"/>,
        /// e.g. "..\Board.hardware". A path that is not rooted, or one on another drive, is returned
        /// as it is.
        /// </summary>
        public static string RelativePathTo(string fromDirectory, string toPath)
        {
            if (!Path.IsPathRooted(fromDirectory) || !Path.IsPathRooted(toPath))
                return toPath;

            string separator = Path.DirectorySeparatorChar.ToString();
            Uri from = new Uri(Path.GetFullPath(fromDirectory).TrimEnd(Path.DirectorySeparatorChar) + separator);
            Uri to = new Uri(Path.GetFullPath(toPath));
            if (from.Scheme != to.Scheme || !string.Equals(Path.GetPathRoot(from.LocalPath), Path.GetPathRoot(to.LocalPath), StringComparison.OrdinalIgnoreCase))
                return toPath;

            string relative = Uri.UnescapeDataString(from.MakeRelativeUri(to).ToString());
            return relative.Replace("/", separator);
        }
    }
}
