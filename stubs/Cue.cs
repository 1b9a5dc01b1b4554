// Replacement for the outside audio library: .cue sheet reader.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ATL.PlaylistReaders;

namespace ATL.CatalogDataReaders
{
    public interface ICatalogDataReader
    {
        string Path { get; }
        string Title { get; }
        IList<ATL.Track> Tracks { get; }
    }

    public class CatalogDataReaderFactory
    {
        private static CatalogDataReaderFactory theFactory;

        public static CatalogDataReaderFactory GetInstance()
        {
            if (null == theFactory) theFactory = new CatalogDataReaderFactory();
            return theFactory;
        }

        /// <summary>
        /// Reader chosen by the extension of path; null for an unknown extension
        /// </summary>
        public ICatalogDataReader GetCatalogDataReader(string path)
        {
            if (System.IO.Path.GetExtension(path).Equals(".cue", StringComparison.OrdinalIgnoreCase)) return new CueReader(path);
            return null;
        }
    }

    internal class CueReader : ICatalogDataReader
    {
        private string path;
        private string title = "";
        private IList<ATL.Track> tracks = new List<ATL.Track>();

        public string Path { get { return path; } }
        public string Title { get { return title; } }
        public IList<ATL.Track> Tracks { get { return tracks; } }

        public CueReader(string path)
        {
            this.path = path;
            read();
        }

        private void read()
        {
            string folder = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path));
            string performer = "";
            string file = "";
            ATL.Track track = null;
            // Start of each track in frames (75 per second); -1 = no INDEX 01
            List<long> starts = new List<long>();

            foreach (string l in File.ReadAllLines(path, Encoding.Default))
            {
                string line = l.Trim();
                int sp = line.IndexOf(' ');
                if (sp < 0) continue;
                string key = line.Substring(0, sp).ToUpperInvariant();
                string value = line.Substring(sp + 1).Trim();

                switch (key)
                {
                    case "FILE":
                        // FILE "name" TYPE
                        int q = value.LastIndexOf('"');
                        if (value.StartsWith("\"") && q > 0) value = value.Substring(1, q - 1);
                        else if (value.LastIndexOf(' ') > 0) value = value.Substring(0, value.LastIndexOf(' '));
                        file = PlaylistReaderFactory.ResolvePath(folder, value);
                        break;
                    case "TRACK":
                        track = new ATL.Track();
                        track.Path = file;
                        track.Artist = performer;
                        int number;
                        int.TryParse(value.Split(' ')[0], out number);
                        track.TrackNumber = number;
                        tracks.Add(track);
                        starts.Add(-1);
                        break;
                    case "TITLE":
                        if (null == track) title = unquote(value); else track.Title = unquote(value);
                        break;
                    case "PERFORMER":
                        if (null == track) performer = unquote(value); else track.Artist = unquote(value);
                        break;
                    case "INDEX":
                        string[] parts = value.Split(' ');
                        if (track != null && parts.Length > 1 && "01" == parts[0]) starts[starts.Count - 1] = parseFrames(parts[1]);
                        break;
                }
            }

            for (int i = 0; i < tracks.Count; i++)
            {
                tracks[i].Album = title;
                if (starts[i] < 0) continue;
                if (i + 1 < tracks.Count && tracks[i + 1].Path == tracks[i].Path)
                {
                    if (starts[i + 1] >= 0) tracks[i].Duration = (int)((starts[i + 1] - starts[i]) / 75);
                }
                else
                {
                    // Last track of its file: up to the end of the audio file
                    long length = fileLength(tracks[i].Path);
                    if (length > 0) tracks[i].Duration = (int)(length - starts[i] / 75);
                }
            }
        }

        private static string unquote(string s)
        {
            return s.Trim('"');
        }

        // mm:ss:ff -> frames
        private static long parseFrames(string s)
        {
            string[] p = s.Split(':');
            if (p.Length != 3) return -1;
            return (long.Parse(p[0]) * 60 + long.Parse(p[1])) * 75 + long.Parse(p[2]);
        }

        // Length of the audio file in seconds, 0 if it cannot be read
        private static long fileLength(string file)
        {
            try
            {
                using (TagLib.File f = TagLib.File.Create(file)) return (long)f.Properties.Duration.TotalSeconds;
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
