/*
 * Holds one archive entry's name, relative to the archive, and its size. Acquirer appends the name
 * to the archive path to form a track path and copies the size to the track.
 */
using System;

namespace Ethos.ArchiveReaders
{
    public class ArchiveContent
    {
        private String m_fileName;
        private long m_fileSize;

        public ArchiveContent()
        {
            m_fileName = "";
            m_fileSize = 0;
        }

        public ArchiveContent(String fileName, long fileSize)
        {
            m_fileName = fileName;
            m_fileSize = fileSize;
        }

        public String FileName { get { return m_fileName; } set { m_fileName = value; } }

        public long FileSize { get { return m_fileSize; } set { m_fileSize = value; } }
    }
}
