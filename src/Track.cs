/*
 * Extends the library track with a catalog ID, a category, a parent album and a retired flag, and
 * adds comparers used to sort tracks, albums, weighted objects, characters and list view rows. New
 * tracks draw their ID from the catalog and either copy tags from an already-read track or read
 * them from a file. SaveToStream and LoadFromStream write and read one track as a fixed sequence
 * of binary fields. On load, the parent is found by matching the stored album ID against the
 * albums already in the catalog.
 */
#region

using System;
using System.Collections;
using System.IO;
using ATL;
using ATL.AudioReaders;
using System.Collections.Generic;
using System.Windows.Forms;
using static Ethos.Ethos;

#endregion

namespace Ethos
{
    /// <summary>
    /// Summary description for Tracks.
    /// </summary>
    public class Track : ATL.Track
    {
        public Int64 ID;
        public int Category;
        public Album Parent;
        private bool retired;

        /// <summary>
        /// Leaves ID at 0 and Parent null; LoadFromStream is expected to fill every field
        /// afterwards.
        /// </summary>
        public Track() : base()
        {
        }

        /// <summary>
        /// Copies the tag fields of a track read elsewhere; Parent stays null, so the album name is
        /// the one from the tags.
        /// </summary>
        public Track(ATL.Track iTrack) : base()
        {
            this.ID = Ethos.TheCatalog.GetNextTrackID();

            this.Path = iTrack.Path;
            this.Title = iTrack.Title;
            this.Artist = iTrack.Artist;
            this.Composer = iTrack.Composer;
            this.Comment = iTrack.Comment;
            this.Genre = iTrack.Genre;
            this.Album = iTrack.Album;
            this.Year = iTrack.Year;
            this.Bitrate = iTrack.Bitrate;
            this.IsVBR = iTrack.IsVBR;
            this.CodecFamily = iTrack.CodecFamily;
            this.Size = iTrack.Size;
            this.LastModified = iTrack.LastModified;
            this.Duration = iTrack.Duration;
            this.TrackNumber = iTrack.TrackNumber;
            this.DiscNumber = iTrack.DiscNumber;
            this.Pictures = iTrack.Pictures;
            this.Rating = iTrack.Rating;
        }

        /// <summary>
        /// Parent is assigned before Update because Update uses it to override the album name read
        /// from the file.
        /// </summary>
        public Track(Album iAlbum, string iPath) : base()
        {
            this.ID = Ethos.TheCatalog.GetNextTrackID();

            this.Path = iPath;
            this.Parent = iAlbum;
            this.retired = false;
            Update();
        }

        /// <summary>
        /// Parent's name overrides the album tag read from the file, so a track always shows under
        /// its parent album, unless albums are named from that tag.
        /// </summary>
        public new void Update()
        {
            base.Update(null);
            if (null != Parent && 1 != Settings.GetInt32("scan|albumNaming")) this.Album = Parent.Name;
        }

        /// <summary>
        /// Saves the track to a file
        /// </summary>
        public void SaveToStream(BinaryWriter w)
        {
            // The write order must match LoadFromStream's read order exactly. Album is not written
            // because it is restored from the parent. Composer, DiscNumber and the picture list
            // are always written; only readers of format 10 or later expect them.
            w.Write(ID);
            w.Write(Path);
            w.Write(Title);
            w.Write(Artist);
            w.Write(Composer);
            w.Write(Comment);
            w.Write(Genre);
            w.Write(Year);
            w.Write(Bitrate);
            w.Write(IsVBR);
            w.Write(CodecFamily);
            w.Write(Size);
            w.Write(LastModified);
            w.Write(Duration);
            w.Write(TrackNumber);
            w.Write(DiscNumber);
            w.Write(Category);
            w.Write(Rating);
            // A count prefix followed by each picture code written as its enum name, which the
            // loader matches by name.
            w.Write(Pictures.Count);
            foreach (MetaReaderFactory.PIC_CODE pic in Pictures) w.Write(pic.ToString());
            if (Parent != null)
                w.Write(Parent.ID);
            else
            {
                // Written when there is no parent; on load this links to an album only if the
                // catalog holds one with ID 0.
                w.Write(0L);
            }
        }

        /// <summary>
        /// Loads the track from a file
        /// </summary>
        public void LoadFromStream(int version, BinaryReader r, ref Catalog theCatalog)
        {
            // The version is the stream's format version. Below 10, Composer, DiscNumber and
            // pictures are absent from the stream, so they get an empty string, 0 and an untouched
            // list.
            ID = r.ReadInt64();
            Path = r.ReadString();
            Title = r.ReadString();
            Artist = r.ReadString();
            if (version >= 10)
                Composer = r.ReadString(); // v10 or higher
            else
                Composer = "";
            Comment = r.ReadString();
            Genre = r.ReadString();
            Year = r.ReadInt32();
            Bitrate = r.ReadInt32();
            IsVBR = r.ReadBoolean();
            CodecFamily = r.ReadInt32();
            Size = r.ReadInt64();
            LastModified = r.ReadInt64();
            Duration = r.ReadInt32();
            TrackNumber = r.ReadInt32();
            if (version >= 10) DiscNumber = r.ReadInt32();
            else DiscNumber = 0;
            Category = r.ReadInt32();
            Rating = r.ReadInt32();

            if (version >= 10)
            {
                int nbPictures = r.ReadInt32();

                if (null == Pictures) Pictures = new List<MetaReaderFactory.PIC_CODE>();
                else Pictures.Clear();

                // Allow persistence of old values
                // Unrecognized data causes an Enum.Parse exception => we use IndexOf to parse manually
                string str;
                Array values = Enum.GetValues(typeof(MetaReaderFactory.PIC_CODE));
                for (int i = 0; i < nbPictures; i++)
                {
                    // Each stored string is always read, even if it matches no enum name, so the
                    // stream stays aligned. For example, with three stored codes of which one is
                    // unknown, two pictures are added.
                    str = r.ReadString();
                    foreach (MetaReaderFactory.PIC_CODE ePicture in values)
                    {
                        if (str.Equals(ePicture.ToString()))
                        {
                            Pictures.Add(ePicture);
                            break;
                        }
                    }
                }
            }

            // A linear scan over the catalog's albums. If no album with this ID is present yet,
            // Parent stays null and Album keeps its previous value.
            Int64 parentID = r.ReadInt64();
            foreach (Album myAlbum in theCatalog)
            {
                if (parentID == myAlbum.ID)
                {
                    Parent = myAlbum;
                    // Unlike Update, this takes the parent's name regardless of the albumNaming
                    // setting.
                    this.Album = Parent.Name;
                    break;
                }
            }
        }

        public void Retire()
        {
            retired = true;
        }

        public bool IsRetired()
        {
            return retired;
        }
    }

    /// <summary>
    /// Pairs any object with an integer weight so that WOComparer can sort the pairs by ascending
    /// weight.
    /// </summary>
    public class WeighedObject
    {
        public object Obj;
        public int Weight = 0;

        public WeighedObject()
        {
        }
    }

    public class WOComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            return ((WeighedObject) x).Weight.CompareTo(((WeighedObject) y).Weight);
        }
    }

    /// <summary>
    /// The sort keys come from Settings and depend on whether both items are albums or both are
    /// tracks. In a mixed pair, meta1 stays -1 and the result is 0, so they compare as equal. The
    /// second key is consulted only when the first ties. An inverse flag negates the result, so -1
    /// becomes 1.
    /// </summary>
    public class EntityComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            int rc = 0;
            long meta1 = -1;
            long meta2 = -1;
            bool inverse1 = false;
            bool inverse2 = false;

            if (x is Album && y is Album)
            {
                // retrieve sorting options from Settings
                meta1 = Settings.GetLong("export|meta|albumsSortBy1");
                meta2 = Settings.GetLong("export|meta|albumsSortBy2");
                inverse1 = Settings.GetBool("export|meta|albumsInverse1");
                inverse2 = Settings.GetBool("export|meta|albumsInverse2");
            }

            if (x is Track && y is Track)
            {
                // retrieve sorting options from Settings
                meta1 = Settings.GetLong("export|meta|tracksSortBy1");
                meta2 = Settings.GetLong("export|meta|tracksSortBy2");
                inverse1 = Settings.GetBool("export|meta|tracksInverse1");
                inverse2 = Settings.GetBool("export|meta|tracksInverse2");
            }

            // Sort using meta1
            if (-1 != meta1)
            {
                IComparable content1 = Meta.GetContentFromMeta(meta1, x);
                IComparable content2 = Meta.GetContentFromMeta(meta1, y);

                rc = content1.CompareTo(content2);
                if (inverse1) rc *= -1;

                // Sort using meta2
                if (0 == rc && -1 != meta2)
                {
                    content1 = Meta.GetContentFromMeta(meta2, x);
                    content2 = Meta.GetContentFromMeta(meta2, y);

                    rc = content1.CompareTo(content2);
                    if (inverse2) rc *= -1;
                }
            }
            return rc;
        }
    }

    public class CharComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            // Compares the one-character strings with string.CompareTo, which uses the current
            // culture rather than the char code.
            char c1 = (char) x;
            return c1.ToString().CompareTo(((char) y).ToString());
        }
    }

    public class ListViewItemComparer : IComparer
    {
        private long meta;

        public ListViewItemComparer()
        {
            meta = 0;
        }

        public ListViewItemComparer(long meta)
        {
            this.meta = meta;
        }

        public int Compare(object x, object y)
        {
            int rc;

            // DT_NUMERIC fields are compared numerically, so "10" sorts after "9". Everything else is an
            // ordinal-culture string comparison. The default meta of 0 uses whatever field meta 0
            // maps to.
            switch (Meta.GetDataType(meta))
            {
                case MetaInfo.DT_NUMERIC:
                    // Both row Tags are read as longs through the meta, so Tags yielding 9 and 10
                    // give -1.
                    rc = decimal.Compare((decimal) Meta.GetLongFromMeta(meta, ((ListViewItem) x).Tag),
                                         (decimal) Meta.GetLongFromMeta(meta, ((ListViewItem) y).Tag));
                    break;
                default:
                    rc = String.Compare(Meta.GetStringFromMeta(meta, ((ListViewItem) x).Tag),
                                        Meta.GetStringFromMeta(meta, ((ListViewItem) y).Tag));
                    break;
            }

            return rc;
        }
    }
}
