/*
 * Lists a ZIP file's entries by parsing its central directory by hand. FilePath must be set before
 * ListContents, which returns an empty list for a missing file and returns the entries read before
 * any error, which it logs. UnarchiveContents returns an empty list.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using ATL;

namespace Ethos.ArchiveReaders.BinaryLogic
{
    public class TZIP : IArchiveContentReader
    {
        public string FilePath;

        public IList<ArchiveContent> ListContents()
        {
            IList<ArchiveContent> result = new List<ArchiveContent>();
            FileStream fs = null;
            BinaryReader r = null;
            if (!File.Exists(FilePath)) return result;

            try
            {
                fs = new FileStream(FilePath, FileMode.Open, FileAccess.Read);
                r = new BinaryReader(fs);

                // The 22-byte end-of-central-directory record must be the last bytes of the file,
                // so the archive comment must be empty. Seeking 14 bytes back lands on its entry
                // count. Then come a second 16-bit field and the 32-bit directory size, read into
                // offset. Stepping back over the record and that size reaches the first central
                // directory header.
                fs.Seek(-14, SeekOrigin.End);

                int nbEntries;
                uint filenameLength, commentLength;
                long offset;
                int sig;

                string txt;
                nbEntries = r.ReadUInt16();
                commentLength = r.ReadUInt16();
                offset = r.ReadInt32();
                fs.Seek(-22 - offset, SeekOrigin.End);
                for (int index = 0; index < nbEntries; index++)
                {
                    ArchiveContent currentContent = new ArchiveContent();

                    // Skips to byte 24 of the header, the uncompressed size, then reads the name
                    // length; the next 16 bytes lead to the name at byte 46.
                    fs.Seek(24, SeekOrigin.Current);
                    currentContent.FileSize = r.ReadUInt32();
                    filenameLength = r.ReadUInt16();
                    fs.Seek(16, SeekOrigin.Current);
                    txt = "";
                    for (long i = 0; i < filenameLength; i++)
                    {
                        txt += StreamUtils.ReadOneByteChar(r);
                    }
                    currentContent.FileName = txt;
                    result.Add(currentContent);

                    // Extra and comment fields are skipped by scanning one byte at a time for the
                    // "PK" bytes that open the next header. The final seek leaves the stream on
                    // that signature.
                    sig = r.ReadUInt16();
                    while (sig != 0x4B50)
                    {
                        fs.Seek(-1, SeekOrigin.Current);
                        sig = r.ReadUInt16();
                    }
                    fs.Seek(-2, SeekOrigin.Current);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.StackTrace);
                ATL.Logging.LogDelegator.GetLogDelegate()(ATL.Logging.Log.LV_ERROR, FilePath + " : " + e.Message);
            }

            if (r != null) r.Close();
            if (fs != null) fs.Close();

            return result;
        }

        public IList<string> UnarchiveContents()
        {
            return new List<string>();
        }

    }
}
