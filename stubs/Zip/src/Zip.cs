// Stand-in for Microsoft.VisualStudio.Zip (zip archives of project files), over System.IO.Compression.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace Microsoft.VisualStudio.Zip
{
    /// <summary>One entry of an archive: a file or a folder, named by its path inside the archive.</summary>
    public class ZipEntry
    {
        internal ZipEntry(string fileName)
        {
            FileName = fileName;
        }

        /// <summary>The entry's path inside the archive ('/' separated; folders end with '/').</summary>
        public string FileName { get; private set; }

        public bool IsADirectory { get { return FileName.EndsWith("/"); } }
    }

    /// <summary>Writes an archive of files given by paths relative to a base folder; the constructor does the work.</summary>
    public class ZipFileCompressor
    {
        /// <param name="zipFileName">The archive to write.</param>
        /// <param name="baseDirectory">The folder the file paths are relative to.</param>
        /// <param name="relativeFileNames">The files to put in the archive.</param>
        /// <param name="overwriteExisting">Replace an existing archive; when false an existing archive is an error.</param>
        /// <param name="keepRelativePaths">Name entries by their relative paths; when false by their file names alone.</param>
        public ZipFileCompressor(string zipFileName, string baseDirectory, string[] relativeFileNames, bool overwriteExisting, bool keepRelativePaths)
        {
            if (File.Exists(zipFileName))
            {
                if (!overwriteExisting)
                    throw new IOException("The archive already exists: " + zipFileName);
                File.Delete(zipFileName);
            }
            using (var archive = ZipFile.Open(zipFileName, ZipArchiveMode.Create))
            {
                foreach (var relative in relativeFileNames)
                {
                    string source = Path.Combine(baseDirectory, relative);
                    string entryName = keepRelativePaths ? relative.Replace('\\', '/').TrimStart('/') : Path.GetFileName(relative);
                    archive.CreateEntryFromFile(source, entryName, CompressionLevel.Optimal);
                }
            }
        }
    }

    /// <summary>Reads an archive: lists its entries and extracts them one by one.</summary>
    public class ZipFileDecompressor
    {
        private ZipArchive archive;

        /// <param name="zipFileName">The archive to read.</param>
        /// <param name="skipDirectoryEntries">Leave folder entries out of <see cref="ZipFileEntries"/>.</param>
        public ZipFileDecompressor(string zipFileName, bool skipDirectoryEntries)
        {
            archive = ZipFile.OpenRead(zipFileName);
            ZipFileEntries = archive.Entries
                .Select(e => new ZipEntry(e.FullName.Replace('\\', '/')))
                .Where(e => !skipDirectoryEntries || !e.IsADirectory)
                .ToList();
        }

        public List<ZipEntry> ZipFileEntries { get; private set; }

        /// <summary>
        /// Extracts an entry below the destination folder, at its path inside the archive (folders are
        /// created). An entry that would land outside the folder is refused.
        /// </summary>
        public void UncompressZipEntry(ZipEntry entry, string destinationFolder, bool overwriteExisting)
        {
            if (archive == null)
                throw new ObjectDisposedException("ZipFileDecompressor");
            string root = Path.GetFullPath(destinationFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string target = Path.GetFullPath(Path.Combine(root, entry.FileName));
            if (!target.StartsWith(root, StringComparison.Ordinal))
                throw new IOException("The entry lies outside the destination folder: " + entry.FileName);
            if (entry.IsADirectory)
            {
                Directory.CreateDirectory(target);
                return;
            }
            var zipEntry = archive.Entries.First(e => e.FullName.Replace('\\', '/') == entry.FileName);
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            zipEntry.ExtractToFile(target, overwriteExisting);
        }

        public void Close()
        {
            if (archive != null)
                archive.Dispose();
            archive = null;
        }
    }
}
