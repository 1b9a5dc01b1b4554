// Replacement for the outside audio library: an audio file and its tags, read through TagLib#.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using ATL.AudioReaders;

namespace ATL
{
    public class Track
    {
        public string Path = "";
        public string Title = "";
        public string Artist = "";
        public string Composer = "";
        public string Comment = "";
        public string Genre = "";
        public string Album = "";
        public int Year;
        public int Bitrate;
        public bool IsVBR;
        public int CodecFamily;
        public long Size;
        public long LastModified;
        public int Duration;
        public int TrackNumber;
        public int DiscNumber;
        public int Rating;
        public IList<MetaReaderFactory.PIC_CODE> Pictures = new List<MetaReaderFactory.PIC_CODE>();

        public Track()
        {
        }

        public void Update()
        {
            Update(null);
        }

        /// <summary>
        /// Re-reads size, date, tags and audio properties of the file at Path. A path that is no
        /// readable file (e.g. an archive entry) leaves the tags empty.
        /// </summary>
        protected void Update(object pictureStreamHandler)
        {
            Title = Artist = Composer = Comment = Genre = Album = "";
            Year = Bitrate = Duration = TrackNumber = DiscNumber = Rating = 0;
            IsVBR = false;
            Pictures = new List<MetaReaderFactory.PIC_CODE>();
            CodecFamily = MetaReaderFactory.GetCodecFamily(Path);

            if (!File.Exists(Path)) return;
            FileInfo info = new FileInfo(Path);
            Size = info.Length;
            LastModified = info.LastWriteTime.Ticks;

            TagLib.File file;
            try
            {
                file = TagLib.File.Create(Path);
            }
            catch (Exception)
            {
                return;
            }
            using (file)
            {
                readTags(file);
                if (file.Properties != null)
                {
                    Duration = (int)Math.Round(file.Properties.Duration.TotalSeconds);
                    Bitrate = file.Properties.AudioBitrate;
                    foreach (TagLib.ICodec codec in file.Properties.Codecs)
                        if (codec is TagLib.Mpeg.AudioHeader)
                        {
                            TagLib.Mpeg.AudioHeader header = (TagLib.Mpeg.AudioHeader)codec;
                            IsVBR = header.XingHeader.Present || header.VBRIHeader.Present;
                        }
                }
                foreach (TagLib.IPicture pic in file.Tag.Pictures) Pictures.Add(MetaReaderFactory.GetPicCode(pic.Type));
            }
        }

        private void readTags(TagLib.File file)
        {
            List<TagLib.Tag> tags = new List<TagLib.Tag>();
            foreach (TagLib.TagTypes type in MetaReaderFactory.GetInstance().GetTagOrder())
            {
                TagLib.Tag tag = file.GetTag(type, false);
                if (tag != null) tags.Add(tag);
            }
            if (0 == tags.Count) tags.Add(file.Tag);
            else if (!MetaReaderFactory.GetInstance().CrossReading) tags.RemoveRange(1, tags.Count - 1);

            foreach (TagLib.Tag tag in tags)
            {
                if ("" == Title) Title = tag.Title ?? "";
                if ("" == Artist) Artist = tag.JoinedPerformers ?? "";
                if ("" == Composer) Composer = tag.JoinedComposers ?? "";
                if ("" == Comment) Comment = tag.Comment ?? "";
                if ("" == Genre) Genre = tag.JoinedGenres ?? "";
                if ("" == Album) Album = tag.Album ?? "";
                if (0 == Year) Year = (int)tag.Year;
                if (0 == TrackNumber) TrackNumber = (int)tag.Track;
                if (0 == DiscNumber) DiscNumber = (int)tag.Disc;
                if (0 == Rating && tag is TagLib.Id3v2.Tag)
                    foreach (TagLib.Id3v2.PopularimeterFrame popm in ((TagLib.Id3v2.Tag)tag).GetFrames<TagLib.Id3v2.PopularimeterFrame>())
                    {
                        // POPM rates 1..255; 0..5 here
                        Rating = (popm.Rating + 50) / 51;
                        break;
                    }
            }
        }

        /// <summary>
        /// Embedded picture of the file (the front cover first), null if none
        /// </summary>
        public Image GetEmbeddedPicture()
        {
            try
            {
                using (TagLib.File file = TagLib.File.Create(Path))
                {
                    TagLib.IPicture found = null;
                    foreach (TagLib.IPicture pic in file.Tag.Pictures)
                    {
                        if (null == found) found = pic;
                        if (TagLib.PictureType.FrontCover == pic.Type) { found = pic; break; }
                    }
                    if (null == found) return null;
                    return Image.FromStream(new MemoryStream(found.Data.Data));
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
