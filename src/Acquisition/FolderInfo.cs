/*
 * Holds the audio files one scanned folder contributes and the album name made from its path, for
 * PerformAcquisition to build albums from. Enumerating it yields the file paths in the order they
 * were added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections;

namespace Ethos.Acquisition
{
    public class FolderInfo : IEnumerable
    {
        private String m_path;
        private String m_name;
        private IList<String> files;
        private Int32 m_albumDefMode;

        public String Path { get { return m_path; } set { m_path = value; } }

        public String Name { get { return m_name; } }

        public Int32 NbFiles { get { return files.Count; } }

        public Int32 AlbumDefMode { get { return m_albumDefMode; } set { m_albumDefMode = value; } }

        /// <summary>
        /// Reads file sizes from disk on each get and skips files that no longer exist.
        /// </summary>
        public long TotalSize
        {
            get
            {
                long size = 0;
                FileInfo info;
                foreach (String t in files)
                {
                    if (File.Exists(t))
                    {
                        info = new FileInfo(t);
                        size += info.Length;
                    }
                }
                return size;
            }
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return files.GetEnumerator();
        }

        public FolderInfo(String iPath, int level, Int32 albumDefMode)
        {
            String fullPath = System.IO.Path.GetFullPath(iPath);
            // The name is the last path segment, prefixed by level parent names joined with " - ".
            // With '/' separators and level 1, /music/rock/album gives album. The separator at
            // index 11 then adds " - ", rock is prepended, and the separator at index 6 raises the
            // count to 2 and ends the loop, giving rock - album. Level 0 gives album. A path
            // ending in a separator gives an empty last segment.
            int lastPos = fullPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar, fullPath.Length - 1, fullPath.Length) + 1;
            String name = fullPath.Substring(lastPos, fullPath.Length - lastPos);

            m_path = fullPath;

            // Add parent path if necessary
            int tempPos = lastPos - 1;
            int nbParentOK = 0;
            while (nbParentOK <= level && tempPos >= 0)
            {
                if (System.IO.Path.DirectorySeparatorChar == fullPath[tempPos])
                {
                    nbParentOK++;
                    if (nbParentOK <= level)
                    {
                        name = " - " + name;
                    }
                }
                else name = fullPath[tempPos] + name;
                tempPos--;
            }
            m_name = name;

            files = new List<String>();
            m_albumDefMode = albumDefMode;
        }

        public void AddFile(String path)
        {
            files.Add(path);
        }
    }
}
