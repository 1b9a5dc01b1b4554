// Replacement for the outside audio library: tag reading policy and tag value helpers.
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace ATL.AudioReaders
{
    public class MetaReaderFactory
    {
        // Embedded picture kinds; persisted by name
        public enum PIC_CODE { Generic, Front, Back, CD, Icon };

        // Tag IDs: 0 ID3v1, 1 ID3v2, 2 APE
        private static readonly TagLib.TagTypes[] tagTypes = new TagLib.TagTypes[] { TagLib.TagTypes.Id3v1, TagLib.TagTypes.Id3v2, TagLib.TagTypes.Ape };
        private static readonly string[] losslessExts = new string[] { ".flac", ".ape", ".wv", ".ofr", ".ofs", ".wav", ".aif", ".aiff", ".aifc", ".tta", ".dsf", ".dff" };
        private static readonly string[] moduleExts = new string[] { ".mod", ".s3m", ".xm", ".it" };
        private static readonly string[] midiExts = new string[] { ".mid", ".midi" };

        private static MetaReaderFactory theFactory;
        // Rank of each tag ID, 0 = read first
        private int[] priorities = new int[] { 2, 0, 1 };

        public bool CrossReading { get; set; }

        public static MetaReaderFactory GetInstance()
        {
            if (null == theFactory) theFactory = new MetaReaderFactory();
            return theFactory;
        }

        public void SetTagPriority(int tagId, int priority)
        {
            priorities[tagId] = priority;
        }

        internal TagLib.TagTypes[] GetTagOrder()
        {
            int[] ids = new int[] { 0, 1, 2 };
            int[] ranks = (int[])priorities.Clone();
            Array.Sort(ranks, ids);
            TagLib.TagTypes[] result = new TagLib.TagTypes[ids.Length];
            for (int i = 0; i < ids.Length; i++) result[i] = tagTypes[ids[i]];
            return result;
        }

        /// <summary>
        /// 0 streamed lossy, 1 streamed lossless, 2 sequenced with embedded sound library, 3 sequenced with hardware-dependent sound library
        /// </summary>
        internal static int GetCodecFamily(string path)
        {
            string ext = Path.GetExtension(path).ToLowerInvariant();
            if (Array.IndexOf(losslessExts, ext) > -1) return 1;
            if (Array.IndexOf(moduleExts, ext) > -1) return 2;
            if (Array.IndexOf(midiExts, ext) > -1) return 3;
            return 0;
        }

        internal static PIC_CODE GetPicCode(TagLib.PictureType type)
        {
            switch (type)
            {
                case TagLib.PictureType.FrontCover: return PIC_CODE.Front;
                case TagLib.PictureType.BackCover: return PIC_CODE.Back;
                case TagLib.PictureType.Media: return PIC_CODE.CD;
                case TagLib.PictureType.FileIcon:
                case TagLib.PictureType.OtherFileIcon: return PIC_CODE.Icon;
                default: return PIC_CODE.Generic;
            }
        }
    }

    public class TrackUtils
    {
        /// <summary>
        /// First four-digit number of the string, 0 if none
        /// </summary>
        public static int ExtractIntYear(string str)
        {
            Match m = Regex.Match(str ?? "", "\\d{4}");
            return m.Success ? int.Parse(m.Value) : 0;
        }
    }
}
