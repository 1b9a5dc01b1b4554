/*
 * Maps archive file paths to readers. A singleton holds one Format descriptor per archive type,
 * the path's extension selects a format ID, and the ID selects the reader. ZIP, RAR, GZip and TAR
 * get a SharpCompressWrapper. 7z, ACE, unknown extensions and missing files get a DummyReader that
 * reports nothing. Call GetInstance first, because the format list exists only after that call.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;
using ATL;

namespace Ethos.ArchiveReaders
{
    public class ArchiveContentReaderFactory
    {
        /// <summary>
        /// Format IDs. AID_NONE marks a path with no matching format or no file on disk. The other
        /// values match the Format.ID values set in GetInstance and the cases of
        /// GetArchiveContentReader.
        /// </summary>
        public const int AID_NONE = -1;
        public const int AID_ZIP = 0;
        public const int AID_RAR = 1;
        public const int AID_7Z = 2;
        public const int AID_ACE = 3;
        public const int AID_GZIP = 4;
        public const int AID_TAR = 5;

        private static ArchiveContentReaderFactory theFactory;
        private IList<ATL.Format> formatList;

        /// <summary>
        /// The list is built on the first call only; later calls return the same instance and the
        /// same list.
        /// </summary>
        public static ArchiveContentReaderFactory GetInstance()
        {
            if (theFactory == null)
            {
                theFactory = new ArchiveContentReaderFactory();

                theFactory.formatList = new List<ATL.Format>();

                Format f = new Format("ZIP");
                f.ID = AID_ZIP;
                f.AddExtension(".zip");
                theFactory.formatList.Add(f);

                f = new Format("RAR");
                f.ID = AID_RAR;
                f.Readable = true;
                f.AddExtension(".rar");
                theFactory.formatList.Add(f);

                f = new Format("SevenZip");
                f.ID = AID_7Z;
                f.Readable = false;
                f.AddExtension(".7z");
                theFactory.formatList.Add(f);

                f = new Format("ACE");
                f.ID = AID_ACE;
                f.Readable = false;
                f.AddExtension(".ace");
                theFactory.formatList.Add(f);

                f = new Format("GZip");
                f.ID = AID_GZIP;
                f.Readable = true;
                f.AddExtension(".gz");
                f.AddExtension(".tar.gz");
                theFactory.formatList.Add(f);

                f = new Format("TAR");
                f.ID = AID_TAR;
                f.Readable = true;
                f.AddExtension(".tar");
                theFactory.formatList.Add(f);
            }
            return theFactory;
        }

        /// <summary>
        /// Returns a new list, so callers can add or remove items without changing the factory's
        /// list; the Format objects themselves are shared.
        /// </summary>
        public IList<ATL.Format> getFormats()
        {
            return new List<ATL.Format>(formatList);
        }

        /// <summary>
        /// Yields AID_NONE when the file does not exist. The loop does not stop on a match, so if
        /// several formats accept the extension, the last one in the list wins. For an existing
        /// "song.rar" the extension is ".rar" and the result is AID_RAR.
        /// </summary>
        private int getFormatIDFromPath(string path)
        {
            int formatId = AID_NONE;

            if (File.Exists(path))
            {
                string ext = System.IO.Path.GetExtension(path);
                foreach (Format f in formatList)
                    if (f.IsValidExtension(ext)) formatId = f.ID;
            }
            return formatId;
        }

        public IArchiveContentReader GetArchiveContentReader(string path)
        {
            return GetArchiveContentReader(getFormatIDFromPath(path), path);
        }

        /// <summary>
        /// Any ID without a case, including AID_NONE, AID_7Z and AID_ACE, falls to the default and
        /// gets a DummyReader, so the result is never null.
        /// </summary>
        public IArchiveContentReader GetArchiveContentReader(int formatId, string path)
        {
            IArchiveContentReader result = null;

            switch (formatId)
            {
                case AID_ZIP:
                    result = new SharpCompressWrapper(path);
                    break;
                case AID_RAR:
                    result = new SharpCompressWrapper(path);
                    break;
                case AID_GZIP:
                    result = new SharpCompressWrapper(path);
                    break;
                case AID_TAR:
                    result = new SharpCompressWrapper(path);
                    break;
                default:
                    result = new ArchiveReaders.BinaryLogic.DummyReader();
                    break;
            }

            return result;
        }
    }
}
