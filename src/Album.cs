/*
 * Holds an album's metadata and its list of Track objects, and derives album-level values from
 * those tracks. Tracks arrive through AddTrack or LoadFromStream. Cleanup then drops retired
 * tracks, averages bitrate and totals duration. It also picks the album name, artist, composer,
 * year and genre by tallying how often each value occurs across tracks, with several of those
 * choices steered by Settings. SaveToStream and LoadFromStream extend Folder's binary layout with
 * the album fields, then a track count and each track's own record, so both must keep the same
 * field order.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using static Ethos.Ethos;

namespace Ethos {
	public class Album : Folder {
		public const int ALBUM_HEADER = 1;
		public static int albumID;
		public string Artist;
		public string Composer;
		public string CatalogID;
		public string Genre;
		public string Comment;
		public string ImagePath;
		public string Year;
		public int Bitrate;
		public int NumCDs;
		public int TotalDuration;
		public int Category;
		public int Rating;
		protected bool retired;
		/// <summary>
		/// Created by ResetData; most members walk it without a null check, so every constructor
		/// path must set it.
		/// </summary>
		protected ArrayList tracks;

		public int NbTracks {
			get {
				return tracks.Count;
			}
		}

		/// <summary>
		/// Sums Size over whatever is in the list now; retired tracks still count until Cleanup
		/// removes them.
		/// </summary>
		public override long TotalSize {
			get {
				long size = 0;
				foreach (Track t in tracks) {
					size += t.Size;
				}
				return size;
			}
		}

		~Album() {
			Cleanup();
		}

		public Album() {
			ResetData();
		}

		/// <summary>
		/// The base constructor draws the folder ID from the catalog before ResetData fills the
		/// album defaults.
		/// </summary>
		public Album(string iName, string iPath) : base(iName, iPath) {
			ResetData();
		}

		// copy constructor
		public Album(Album sourceAlbum) {
			this.ID = sourceAlbum.ID;
			this.Name = sourceAlbum.Name;
			this.Artist = sourceAlbum.Artist;
			this.Composer = sourceAlbum.Composer;
			this.Bitrate = sourceAlbum.Bitrate;
			this.Genre = sourceAlbum.Genre;
			this.Comment = sourceAlbum.Comment;
			this.CatalogID = sourceAlbum.CatalogID;
			this.ImagePath = sourceAlbum.ImagePath;
			this.Year = sourceAlbum.Year;
			this.NumCDs = sourceAlbum.NumCDs;
			this.TotalDuration = sourceAlbum.TotalDuration;
			this.Category = sourceAlbum.Category;
			this.Rating = sourceAlbum.Rating;
			this.retired = sourceAlbum.retired;
			// This assigns the reference, not a copy: both albums share one track list, so
			// AddTrack, Cleanup or Retire on either changes the other.
			this.tracks = sourceAlbum.tracks;
		}

		/// <summary>
		/// Empty strings rather than null keep the stream writes and tallies working; NumCDs starts
		/// at 1 and Category at -1.
		/// </summary>
		protected void ResetData() {
			tracks = new ArrayList();
			this.TotalDuration = 0;
			Artist = "";
			Composer = "";
			CatalogID = "";
			Genre = "";
			Comment = "";
			ImagePath ="";
			Year = "";

			Bitrate = 0;
			NumCDs = 1;
			this.TotalDuration = 0;

			this.Category = -1;
			Rating = 0;
			retired = false;
		}

		public IEnumerator GetEnumerator() {
			return tracks.GetEnumerator();
		}

		/// <summary>
		/// Always appends, with no duplicate check, and returns the new track.
		/// </summary>
		public Track AddTrack(string iPath) {
			Track t;
			t = new Track(this, iPath);
			tracks.Add(t);
			return t;
		}

		/// <summary>
		/// Re-parents the track and stamps it with this album's Name. It then replaces every entry
		/// with the same ID, or appends the track when none matches.
		/// </summary>
		public void AddTrack(Track iTrack) {
			bool existed = false;

			iTrack.Parent = this;
			iTrack.Album = this.Name;

			for (int i = 0; i < tracks.Count; i++) {
				if (((Track)tracks[i]).ID == iTrack.ID) {
					tracks[i] = iTrack;
					existed = true;
				}
			}

			if (!existed) {
				tracks.Add(iTrack);
			}
		}

		public void Clear() {
			tracks.Clear();
		}

		/// <summary>
		/// Rebuilds album fields from the tracks. Each attribute keeps a tally of WeighedObject
		/// entries, each a value with a count. After the loop each tally is sorted with WOComparer
		/// and reversed, and entry 0 supplies the album value. Artist, composer, year and genre
		/// reset to empty when no track has one; Name is touched only under the albumNaming
		/// setting.
		/// </summary>
		public void Cleanup() {
			ArrayList artists = null;
			ArrayList albums = null;
			ArrayList composers = null;
			ArrayList years = null;
			ArrayList genres = null;
			WeighedObject wObj = null;

			Int32 i = 0;
			Int32 iInitialCount = tracks.Count;
			Int32 deletedCount = 0;

			artists = new ArrayList();
			albums = new ArrayList();
			composers = new ArrayList();
			years = new ArrayList();
			genres = new ArrayList();

			this.Bitrate = 0;
			this.TotalDuration = 0;

			// The bound drops by one per removal, so it always equals tracks.Count. After RemoveAt
			// the next track slides into index i, so i is not advanced. With 3 tracks and the
			// middle one retired: i=0 is kept, i=1 is removed (bound 2), i=1 is then the former
			// third track, and i=2 ends the loop.
			while (i < iInitialCount - deletedCount) {
				if (((Track)tracks[i]).IsRetired()) {
					tracks.RemoveAt(i);
					deletedCount++;
					continue;
				}

				Track t = (Track)tracks[i];

				// Calculate total album bitrate & duration
				this.Bitrate += t.Bitrate;
				// Bitrate is summed here and divided by the kept track count after the loop,
				// rounded: 128+192+256 gives 576, then 192.
				this.TotalDuration += t.Duration;

				// evaluate each track's attributes (sampling)
				if (1 == Settings.GetInt32("scan|albumNaming") && t.Album != "") {
					// Sample albums for weighted tallies
					wObj = null;
					// An existing entry is replaced by a copy with weight+1 and moved to the end;
					// an unseen value enters with weight 1. Artists, composers, years and genres
					// below repeat this pattern.
					for (int j = 0; j < albums.Count; j++) {
						if ((String)((WeighedObject)albums[j]).Obj == t.Album) {
							wObj = new WeighedObject();
							wObj.Obj = t.Album;
							wObj.Weight = ((WeighedObject)albums[j]).Weight + 1;
							albums.RemoveAt(j);
							break;
						}
					}
					if (wObj == null) {
						wObj = new WeighedObject();
						wObj.Obj = t.Album;
						wObj.Weight = 1;
					}
					albums.Add(wObj);
				}
				if (t.Artist != "") {
					// Sample artists for weighted tallies
					wObj = null;
					for (int j = 0; j < artists.Count; j++) {
						if ((String)((WeighedObject)artists[j]).Obj == t.Artist) {
							wObj = new WeighedObject();
							wObj.Obj = t.Artist;
							wObj.Weight = ((WeighedObject)artists[j]).Weight + 1;
							artists.RemoveAt(j);
							break;
						}
					}
					if (wObj == null) {
						wObj = new WeighedObject();
						wObj.Obj = t.Artist;
						wObj.Weight = 1;
					}
					artists.Add(wObj);
				}
				if (t.Composer != null && !t.Composer.Equals("")) {
					// Sample composers for weighted tallies
					wObj = null;
					for (int j = 0; j < composers.Count; j++) {
						if ((String)((WeighedObject)composers[j]).Obj == t.Composer) {
							wObj = new WeighedObject();
							wObj.Obj = t.Composer;
							wObj.Weight = ((WeighedObject)composers[j]).Weight + 1;
							composers.RemoveAt(j);
							break;
						}
					}
					if (wObj == null) {
						wObj = new WeighedObject();
						wObj.Obj = t.Composer;
						wObj.Weight = 1;
					}
					composers.Add(wObj);
				}
				if (t.Year != 0) {
					// Sample years for weighted tallies
					wObj = null;
					for (int j = 0; j < years.Count; j++) {
						// Years are tallied as boxed Int32, so this compares numbers; the value
						// becomes text only when assigned to Year.
						if ((Int32)((WeighedObject)years[j]).Obj == t.Year) {
							wObj = new WeighedObject();
							wObj.Obj = t.Year;
							wObj.Weight = ((WeighedObject)years[j]).Weight + 1;
							years.RemoveAt(j);
							break;
						}
					}
					if (wObj == null) {
						wObj = new WeighedObject();
						wObj.Obj = t.Year;
						wObj.Weight = 1;
					}
					years.Add(wObj);
				}
				if (t.Genre != "") {
					// Sample genres for weighted tallies
					wObj = null;
					for (int j = 0; j < genres.Count; j++) {
						if ((String)((WeighedObject)genres[j]).Obj == t.Genre) {
							wObj = new WeighedObject();
							wObj.Obj = t.Genre;
							wObj.Weight = ((WeighedObject)genres[j]).Weight + 1;
							genres.RemoveAt(j);
							break;
						}
					}
					if (wObj == null) {
						wObj = new WeighedObject();
						wObj.Obj = t.Genre;
						wObj.Weight = 1;
					}
					genres.Add(wObj);
				}
				i++;
			}

			// Average the total album bitrate
			if (tracks.Count > 0)
				this.Bitrate = (Int32)Math.Round((double)this.Bitrate / (double)tracks.Count);

			if (albums != null && albums.Count > 0) {
				albums.Sort(new WOComparer());
				albums.Reverse();
				// Reached only when albumNaming is 1 and some track had a non-empty Album;
				// otherwise Name keeps its value.
				this.Name = (String)((WeighedObject)albums[0]).Obj;
			}

			if (artists != null && artists.Count > 0) {
				// Method 0 takes the top entry. Method 1 joins every distinct artist in tally
				// order. Method 2 uses a configured label when artists are spread thin. Any other
				// value leaves Artist unchanged.
				switch (Settings.GetInt32("scan|albumArtistMethod")) {
					case 0:  // Most popular entry
						artists.Sort(new WOComparer());
						artists.Reverse();
						this.Artist = (String)((WeighedObject)artists[0]).Obj;
						break;
					case 1:  // List all artists
						String strArtists = "";
						artists.Sort(new WOComparer());
						artists.Reverse();
						foreach (WeighedObject s in artists)
						{
							strArtists += s.Obj + ", ";
						}
						// Strips the trailing ", ": "A, B, " becomes "A, B". artists is non-empty
						// here, so at least two characters exist.
						strArtists = strArtists.Remove(strArtists.Length - 2, 2);
						this.Artist = strArtists;
						break;
					case 2:  // "Various artists"
						// Spread is distinct artists over all kept tracks, including tracks
						// without an artist. With 10 tracks, 6 artists and a threshold of 50: 0.6
						// > 0.5 picks the label, while 4 artists (0.4) picks the top entry.
						double dSpread = (double)artists.Count / (double)tracks.Count;
						if (dSpread > Settings.GetInt32("scan|albumArtistThreshold") / 100d) {
							this.Artist = Settings.GetString("scan|albumArtistLabel");
						} else {
							artists.Sort(new WOComparer());
							artists.Reverse();
							this.Artist = (String)((WeighedObject)artists[0]).Obj;
						}
						break;
				}
			} else {
				this.Artist = "";
			}

			if (composers != null && composers.Count > 0) {
				// Same three methods as for artists, driven by the composer settings.
				switch (Settings.GetInt32("scan|albumComposerMethod")) {
					case 0: // Use the most popular track composer
						composers.Sort(new WOComparer());
						composers.Reverse();
						this.Composer = (String)((WeighedObject)composers[0]).Obj;
						break;
					case 1: // List all composers
						String strComposers = "";
						composers.Sort(new WOComparer());
						composers.Reverse();
						foreach (WeighedObject s in composers)
						{
							strComposers += s.Obj + ", ";
						}
						strComposers = strComposers.Remove(strComposers.Length - 2, 2);
						this.Composer = strComposers;
						break;
					case 2: // "Various composers"
						double dSpread = (double)composers.Count / (double)tracks.Count;
						if (dSpread > Settings.GetInt32("scan|albumComposerThreshold") / 100d) {
							this.Composer = Settings.GetString("scan|albumComposerLabel");
						} else {
							composers.Sort(new WOComparer());
							composers.Reverse();
							this.Composer = (String)((WeighedObject)composers[0]).Obj;
						}
						break;
				}
			} else {
				this.Composer = "";
			}

			if (years != null && years.Count > 0) {
				years.Sort(new WOComparer());
				years.Reverse();
				this.Year = ((WeighedObject)years[0]).Obj.ToString();
			} else {
				this.Year = "";
			}

			if (genres != null && genres.Count > 0) {
				genres.Sort(new WOComparer());
				genres.Reverse();
				this.Genre = (String)((WeighedObject)genres[0]).Obj;
			} else {
				this.Genre = "";
			}

		}
		public override void SaveToStream(BinaryWriter w) {
			base.SaveToStream(w);
			w.Write(Artist);
			w.Write(Composer);
			w.Write(CatalogID);
			w.Write(Genre);
			w.Write(Comment);
			w.Write(ImagePath);
			w.Write(Year);
			w.Write(Bitrate);
			w.Write(NumCDs);
			w.Write(TotalDuration);
			w.Write(Category);
			w.Write(Rating);
			w.Write(tracks.Count);
			foreach (Track t in tracks) {
				t.SaveToStream(w);
			}
		}

		public override void LoadFromStream(int version, BinaryReader r, Catalog theCatalog) {
			base.LoadFromStream(version, r, theCatalog);
			Artist = r.ReadString();
			// Records before version 11 have no composer string, so reading one would shift every
			// later field; those albums get an empty Composer.
			if(version>=11)
				Composer = r.ReadString();
			else
				Composer = "";
			CatalogID = r.ReadString();
			Genre = r.ReadString();
			Comment = r.ReadString();
			ImagePath = r.ReadString();
			Year = r.ReadString();
			Bitrate = r.ReadInt32();
			NumCDs = r.ReadInt32();
			TotalDuration = r.ReadInt32();
			Category = r.ReadInt32();
			Rating = r.ReadInt32();
			int nbTracks = r.ReadInt32();
			// Loading replaces the track list rather than merging; each Track reads its own record
			// from the same reader.
			tracks.Clear();
			for (int n = 0; n < nbTracks; n++) {
				Track t = new Track();
				t.LoadFromStream(version, r, ref theCatalog);
				tracks.Add(t);
			}
		}

		public void SortTracks() {
			tracks.Sort(new EntityComparer());
		}

		public void BustArticles() {
			// Only the field chosen as the first export sort key is rewritten, and it stays
			// rewritten on the album itself.
			if (MetaDataManager.ID_ALBUM == Settings.GetLong("export|meta|albumsSortBy1"))
				Name = Articles.BustArticles(Name);
			if (MetaDataManager.ID_ARTIST == Settings.GetLong("export|meta|albumsSortBy1"))
				Artist = Articles.BustArticles(Artist);
			if (MetaDataManager.ID_COMPOSER == Settings.GetLong("export|meta|albumsSortBy1"))
				Composer = Articles.BustArticles(Composer);
			if (MetaDataManager.ID_COMMENT == Settings.GetLong("export|meta|albumsSortBy1"))
				Comment = Articles.BustArticles(Comment);
		}

		public int getMaxTracknumLength() {
			double maxTracknumLength = 0;
			if (tracks != null)
				foreach (Track track in this.tracks)
					maxTracknumLength = Math.Max(maxTracknumLength, Math.Floor(Math.Log10(track.TrackNumber)) + 1);
			return Convert.ToInt32(maxTracknumLength);
		}

		// find a track that has an embedded picture
		public Track getPicturedTrack()
		{
			// Returns the first track in list order with a non-empty Pictures collection, or null.
			if (tracks != null)
				foreach (Track track in this.tracks)
					if (track.Pictures != null && track.Pictures.Count > 0)
						return track;
			return null;
		}

		/// <summary>
		/// Retires an album from the Catalog (removes tracks list contents)
		/// </summary>
		public void Retire()
		{
			this.retired = true;
			// Afterwards TotalSize, NbTracks and SaveToStream see no tracks.
			this.tracks.Clear();
		}
		public bool IsRetired()
		{
			return this.retired;
		}

		/// <summary>
		/// Determines whether there is an image resource available for this album.
		/// </summary>
		/// <returns>true when a picture is available; otherwise false.</returns>
		public bool HasPicture()
		{
			// An image file counts only if it exists on disk at call time.
			bool has = (this.ImagePath != null
					&& this.ImagePath.Length > 0
					&& System.IO.File.Exists(this.ImagePath));

			// ..or else it got an embedded picture from one of its tracks...
			Track picturedTrack = this.getPicturedTrack();
			// Either that file or any track with an embedded picture makes the result true.
			has = has || (picturedTrack != null && picturedTrack.Pictures.Count > 0);

			return has;
		}
	}
}
