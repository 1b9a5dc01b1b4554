// Replacement for the outside helper library: formatting, file, colour and font helpers.
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Commons
{
    public class Utils
    {
        public delegate void voidDelegate();

        private static readonly char[] windowsInvalidChars = new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };

        /// <summary>
        /// Seconds as "m:ss", or "h:mm:ss" from one hour on
        /// </summary>
        public static string FormatTime(long seconds)
        {
            long h = seconds / 3600;
            long m = (seconds % 3600) / 60;
            long s = seconds % 60;
            if (h > 0) return h + ":" + m.ToString("00") + ":" + s.ToString("00");
            return m + ":" + s.ToString("00");
        }

        public static string FormatTime_ms(long milliseconds)
        {
            return FormatTime(milliseconds / 1000) + "." + (milliseconds % 1000).ToString("000");
        }

        public static string GetColorCodeFromColor(Color col)
        {
            return "#" + col.R.ToString("X2") + col.G.ToString("X2") + col.B.ToString("X2");
        }

        /// <summary>
        /// DOS wildcards (* any text, ? one char) to an anchored .NET regular expression
        /// </summary>
        public static string GetNETRegexpFromDOSRegexp(string dosRegexp)
        {
            return "^" + Regex.Escape(dosRegexp).Replace("\\*", ".*").Replace("\\?", ".") + "$";
        }

        /// <summary>
        /// Public counterpart of a folder of the user's profile (e.g. Users\Bob\Music -> Users\Public\Music); null if none
        /// </summary>
        public static string GuessPublicFolderPath(string myFolderPath)
        {
            string profile = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            if (profile.Length == 0 || !myFolderPath.StartsWith(profile, StringComparison.OrdinalIgnoreCase)) return null;
            string result = Path.Combine(Path.GetDirectoryName(profile), "Public") + myFolderPath.Substring(profile.Length);
            return Directory.Exists(result) ? result : null;
        }

        /// <summary>
        /// Accented letter to its plain letter
        /// </summary>
        public static char HTMLizeChar(char c)
        {
            return c.ToString().Normalize(NormalizationForm.FormD)[0];
        }

        public static bool IsFileModifiable(string path)
        {
            if (!File.Exists(path)) return true;
            try
            {
                using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Latin letter, accented or not
        /// </summary>
        public static bool IsOccidentalChar(char c)
        {
            c = char.ToUpperInvariant(HTMLizeChar(c));
            return c >= 'A' && c <= 'Z';
        }

        public static bool IsRunningMono()
        {
            return Type.GetType("Mono.Runtime") != null;
        }

        public static bool IsRunningUnix()
        {
            PlatformID p = Environment.OSVersion.Platform;
            return PlatformID.Unix == p || PlatformID.MacOSX == p;
        }

        public static bool IsRunningWindows()
        {
            return !IsRunningUnix();
        }

        public static Color LoadColorFromStream(BinaryReader r)
        {
            return Color.FromArgb(r.ReadInt32());
        }

        public static void SaveColorToStream(Color col, BinaryWriter w)
        {
            w.Write(col.ToArgb());
        }

        public static Font LoadFontFromStream(BinaryReader r)
        {
            string family = r.ReadString();
            float size = r.ReadSingle();
            return new Font(family, size, (FontStyle)r.ReadInt32());
        }

        public static void SaveFontToStream(Font fnt, BinaryWriter w)
        {
            w.Write(fnt.FontFamily.Name);
            w.Write(fnt.Size);
            w.Write((int)fnt.Style);
        }

        /// <summary>
        /// Replaces the characters not allowed in file names by '_'
        /// </summary>
        public static string SanitizeFileName(string str)
        {
            StringBuilder result = new StringBuilder(str);
            foreach (char c in Path.GetInvalidFileNameChars()) result.Replace(c, '_');
            foreach (char c in windowsInvalidChars) result.Replace(c, '_');
            return result.ToString();
        }
    }

    public class DataLabelPair
    {
        public object Data { get; set; }
        public string Label { get; set; }

        public DataLabelPair()
        {
        }

        public override string ToString()
        {
            return Label;
        }
    }
}
