// Replacement for the outside audio library: .m3u/.m3u8 and .pls playlist readers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ATL.PlaylistReaders
{
    public interface IPlaylistReader
    {
        string Path { get; }
        IList<string> GetFiles();
    }

    public class PlaylistReaderFactory
    {
        private static PlaylistReaderFactory theFactory;

        public static PlaylistReaderFactory GetInstance()
        {
            if (null == theFactory) theFactory = new PlaylistReaderFactory();
            return theFactory;
        }

        /// <summary>
        /// Reader chosen by the extension of path; null for an unknown extension
        /// </summary>
        public IPlaylistReader GetPlaylistReader(string path, int alternate = 0)
        {
            switch (System.IO.Path.GetExtension(path).ToLowerInvariant())
            {
                case ".m3u":
                case ".m3u8": return new PlaylistReader(path, false);
                case ".pls": return new PlaylistReader(path, true);
                default: return null;
            }
        }

        /// <summary>
        /// Absolute path of a playlist entry; relative entries are taken from folder
        /// </summary>
        internal static string ResolvePath(string folder, string entry)
        {
            entry = entry.Trim();
            if (System.IO.Path.DirectorySeparatorChar != '\\') entry = entry.Replace('\\', System.IO.Path.DirectorySeparatorChar);
            return System.IO.Path.GetFullPath(System.IO.Path.Combine(folder, entry));
        }
    }

    internal class PlaylistReader : IPlaylistReader
    {
        private string path;
        private bool pls;

        public PlaylistReader(string path, bool pls)
        {
            this.path = path;
            this.pls = pls;
        }

        public string Path
        {
            get { return path; }
        }

        public IList<string> GetFiles()
        {
            IList<string> result = new List<string>();
            string folder = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path));
            Encoding enc = path.EndsWith("8") ? Encoding.UTF8 : Encoding.Default;
            foreach (string l in File.ReadAllLines(path, enc))
            {
                string line = l.Trim();
                if (pls)
                {
                    // FileN=entry
                    int eq = line.IndexOf('=');
                    if (eq < 0 || !line.StartsWith("file", StringComparison.OrdinalIgnoreCase)) continue;
                    line = line.Substring(eq + 1).Trim();
                }
                else if (line.StartsWith("#")) continue;
                if (line.Length > 0) result.Add(PlaylistReaderFactory.ResolvePath(folder, line));
            }
            return result;
        }
    }
}
