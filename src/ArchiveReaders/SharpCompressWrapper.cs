/*
 * Reads archives through SharpCompress, whose ReaderFactory detects the format from the stream and
 * walks the entries forward once. ListContents reports the key and size of each file entry and
 * skips directories. UnarchiveContents writes file entries under C:/temp and returns an empty
 * list. Both methods reopen the file on every call and let open or read errors propagate.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using SharpCompress.Readers;

namespace Ethos.ArchiveReaders
{
    class SharpCompressWrapper : IArchiveContentReader
    {
        private string FilePath;

        public SharpCompressWrapper(string path)
        {
            this.FilePath = path;
        }

        public IList<ArchiveContent> ListContents()
        {
            IList<ArchiveContent> result = new List<ArchiveContent>();

            using (Stream stream = File.OpenRead(FilePath))
            {
                using (IReader reader = ReaderFactory.Open(stream))
                {
                    while (reader.MoveToNextEntry())
                    {
                        if (!reader.Entry.IsDirectory)
                        {
                            result.Add(new ArchiveContent(reader.Entry.Key,reader.Entry.Size));
                        }
                    }
                }
            }
            return result;
        }

        public IList<string> UnarchiveContents()
        {
            string destinationDir = Path.GetFullPath("C:/temp");
            // A trailing separator is appended so the prefix test below must match a whole folder
            // name: "C:\temp2\a" does not start with "C:\temp\".
            string destinationRoot = destinationDir.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;

            using (Stream stream = File.OpenRead(FilePath))
            {
                using (IReader reader = ReaderFactory.Open(stream))
                {
                    while (reader.MoveToNextEntry())
                    {
                        if (!reader.Entry.IsDirectory)
                        {
                            string target = Path.GetFullPath(Path.Combine(destinationDir, reader.Entry.Key));
                            // Entries whose resolved path falls outside the destination are
                            // skipped; a key "../x.txt" resolves to "C:\x.txt" and is not written.
                            if (!target.StartsWith(destinationRoot, StringComparison.OrdinalIgnoreCase)) continue;

                            // Keys can contain folders, so parent directories are created before
                            // the file; File.Create overwrites an existing file.
                            Directory.CreateDirectory(Path.GetDirectoryName(target));
                            using (Stream output = File.Create(target))
                            {
                                reader.WriteEntryTo(output);
                            }
                        }
                    }
                }
            }

            return new List<string>();
        }
    }
}
