/*
 * Catalogs the metadata fields an export can show and turns track, album and catalog values into
 * text for export patterns. buildTags fills two Hashtables keyed by single-bit IDs: tags for
 * per-entity fields and hfTags for catalog totals. The label, placeholder, width and type getters
 * all read those tables. RetrieveConfig loads, per export type, which field templates to export
 * and the trim widths, and SaveCurrentConfig writes the lists back. The build methods read those
 * lists, so until RetrieveConfig runs they find nothing to export. Values come from
 * GetStringFromMeta or GetLongFromMeta, and the Build and Transform methods splice them into
 * patterns by replacing % placeholders and the two wildcard markers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ATL.AudioReaders;
using static Ethos.Ethos;

namespace Ethos
{
    /// <summary>
    /// Enumerating an instance yields every per-entity field ID, lowest bit first (1, 2, 4 up to
    /// 0x200000), through MetaEnumerator.
    /// </summary>
    public class MetaDataManager : IEnumerable
    {
		/// <summary>
		/// Each per-entity field ID is a distinct power of two, from 2^0 up to 2^21. MetaEnumerator
		/// relies on this sequence having no gaps.
		/// </summary>
		public const long ID_TITLE = 0x0001;
		public const long ID_ALBUM = 0x0002;
		public const long ID_ARTIST = 0x0004;
		public const long ID_YEAR = 0x0008;
		public const long ID_GENRE = 0x0010;
		public const long ID_CAT = 0x0020;
		public const long ID_COMMENT = 0x0040;
		public const long ID_BITRATE = 0x0080;
		public const long ID_DURATION = 0x0100;
		public const long ID_B_SIZE = 0x0200;
		public const long ID_KB_SIZE = 0x0400;
		public const long ID_MB_SIZE = 0x0800;
		public const long ID_TRACK = 0x1000;
		public const long ID_CATALOG = 0x2000;
		public const long ID_NUM_CDS = 0x4000;
		public const long ID_FILENAME = 0x8000;
		public const long ID_RATING = 0x10000;
		public const long ID_ID = 0x20000;
        public const long ID_CODEC = 0x40000;
        public const long ID_CODEC_FAMILY = 0x80000;
        public const long ID_COMPOSER = 0x100000;
        public const long ID_DISC = 0x200000;

		/// <summary>
		/// Must equal the number of ID_ constants above. MetaEnumerator stops after NB_ID values,
		/// so a larger count yields IDs with no tags entry and a smaller one hides the top fields.
		/// </summary>
		public const int NB_ID = 22;

		/// <summary>
		/// Catalog-wide total IDs, kept in hfTags apart from the per-entity IDs. They reuse the
		/// same bit values (HF_TRACKS equals ID_TITLE), so an ID must be looked up in its own
		/// table.
		/// </summary>
		public const long HF_TRACKS = 0x0001;
		public const long HF_ALBUMS = 0x0002;
		public const long HF_DURATION = 0x0004;
		public const long HF_MB_SIZE = 0x0008;
		public const long HF_GB_SIZE = 0x0010;
        public const long HF_TB_SIZE = 0x0020;
        public const long HF_EXP_TRACKS = 0x0040;
        public const long HF_EXP_ALBUMS = 0x0080;
        public const long HF_EXP_DURATION = 0x0100;
        public const long HF_EXP_MB_SIZE = 0x0200;
        public const long HF_EXP_GB_SIZE = 0x0400;
        public const long HF_EXP_TB_SIZE = 0x0800;

		/// <summary>
		/// Entity selectors. RetrieveConfig and SaveCurrentConfig test them as bits, so EN_ALL
		/// covers both album and track. buildHeader instead switches on the exact value, and only
		/// EN_ALL merges both lists.
		/// </summary>
		public const int EN_ALL = 0xFFFF;
		public const int EN_ALBUM = 0x1;
		public const int EN_TRACK = 0x2;

		/// <summary>
		/// BuildRatingString repeats RATING_CHAR once per rating point and shows NO_RATING as n/a.
		/// </summary>
		public const char RATING_CHAR = '+';
		public const int NO_RATING = 0;
        public const int MAX_RATING = 5;

		/// <summary>
		/// Markers placed in export patterns. The build methods replace WILDCARD with formatted
		/// field text or a header label, and LABEL_WILDCARD with the field label.
		/// </summary>
		public const string WILDCARD = "#6516516a¡ìe98";
		public const string LABEL_WILDCARD = "#1516h¡ìr49849";

		/// <summary>
		/// Indexed by a track's CodecFamily value, so valid indexes are 0 to 3. Any other index
		/// throws IndexOutOfRangeException.
		/// </summary>
		private string[] codecFamilyStr = new string[] {"Streamed, lossy data", "Streamed, lossless data", "Sequenced with embedded sound library", "Sequenced with hardware-dependent sound library"};
        /// <summary>
        /// Read by GetTaggingNameFromID; valid indexes are 0 to 2.
        /// </summary>
        private string[] taggingStr = new string[] { "ID3v1", "ID3v2", "APEtag" };

        /// <summary>
        /// Fields whose values, joined, identify an album in GetAlbumMetaIdentifier. Only the album
        /// name is used.
        /// </summary>
        private long[] AlbumMetaIdMetas = new long[] { ID_ALBUM };

        /// <summary>
        /// Both tables are keyed by the boxed long ID and hold MetaInfo entries. Each getter casts
        /// the looked-up value.
        /// </summary>
        private Hashtable tags = new Hashtable();
        private Hashtable hfTags = new Hashtable();

		/// <summary>
		/// One list per export type and entity, each entry a template string holding a %
		/// placeholder. They start empty, and RetrieveConfig replaces them with the lists from
		/// Settings. GetExported*Metas hand out the live list, so changes a caller makes to it are
		/// what SaveCurrentConfig stores.
		/// </summary>
		private IList<String> TXTExportedAlbumMetas = new List<string>();
        private IList<String> TXTExportedTrackMetas = new List<string>();
        private IList<String> HTMLMonoExportedAlbumMetas = new List<string>();
        private IList<String> HTMLMonoExportedTrackMetas = new List<string>();
        private IList<String> HTMLMultiExportedAlbumMetas = new List<string>();
        private IList<String> HTMLMultiExportedTrackMetas = new List<string>();
        private IList<String> PHPExportedAlbumMetas = new List<string>();
        private IList<String> PHPExportedTrackMetas = new List<string>();
        private IList<String> XMLExportedAlbumMetas = new List<string>();
        private IList<String> XMLExportedTrackMetas = new List<string>();
        private IList<String> CSVExportedAlbumMetas = new List<string>();
        private IList<String> CSVExportedTrackMetas = new List<string>();

		public MetaDataManager()
		// ----------------------
		{
			// The tables must be filled before any getter runs, because every lookup assumes the
			// ID is present.
			buildTags();
		}

        /// <summary>
        /// Yields 2^0 through 2^(NB_ID-1), which is every ID_ constant, without touching the
        /// tables.
        /// </summary>
        public class MetaEnumerator : IEnumerator
        // -------------------
        {				
			public  MetaEnumerator()
			// ---------------------
			{
				Reset();
			}

			public void Reset()
            // -----------------
            {
                // Places the position before the first ID so the first MoveNext lands on index 0.
                nIndex = -1;
            }

            public bool MoveNext()
            // --------------------
            {
				nIndex++;
                // With NB_ID 22, MoveNext returns true 22 times, for nIndex 0 to 21, then false.
                return (nIndex < MetaDataManager.NB_ID);
            }
            public long Current
            // --------------
            {
                get
                {
					// nIndex 3 gives 8, which is ID_YEAR. Read before the first MoveNext, nIndex
					// is -1 and the cast turns 0.5 into 0, which matches no ID.
					return (long) Math.Pow(2,nIndex);
                }
            }

            object IEnumerator.Current
            // ---------------------
            {
                get
                {
                    return Current;
                }
            }

			private int nIndex;
		}
		
        /// <summary>
        /// Each call returns a fresh enumerator, so nested loops over the IDs do not disturb each
        /// other.
        /// </summary>
        public IEnumerator GetEnumerator()
		// ----------------------------
		{
			return new MetaEnumerator();
		}

        IEnumerator IEnumerable.GetEnumerator()
		// ------------------------
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Fills both lookup tables. Each entry pairs an ID with its % placeholder, a width, a
		/// column label and a data type. Each table is cleared first so a rebuild does not make
		/// Hashtable.Add throw on a duplicate key.
		/// </summary>
		private void buildTags()
        // --------------------
        {
			// Track/Album metas
			// -----------------
			tags.Clear();
			
            tags.Add(ID_TITLE, new MetaInfo(ID_TITLE, "%TITLE", 60, "Title", MetaInfo.DT_STRING));
			tags.Add(ID_ALBUM, new MetaInfo(ID_ALBUM, "%ALBUM", 30, "Album", MetaInfo.DT_STRING));
			tags.Add(ID_ARTIST, new MetaInfo(ID_ARTIST, "%ARTIST", 30, "Artist", MetaInfo.DT_STRING));
            tags.Add(ID_YEAR, new MetaInfo(ID_YEAR, "%YEAR", 4, "Year", MetaInfo.DT_NUMERIC));
			tags.Add(ID_GENRE, new MetaInfo(ID_GENRE, "%GENRE", 20, "Genre", MetaInfo.DT_STRING));
			tags.Add(ID_CAT, new MetaInfo(ID_CAT, "%CATEGORY", 16, "Category", MetaInfo.DT_CATEGORY));
			tags.Add(ID_COMMENT, new MetaInfo(ID_COMMENT, "%COMMENT", 60, "Comment", MetaInfo.DT_STRING));
			tags.Add(ID_BITRATE, new MetaInfo(ID_BITRATE, "%BITRATE", 14, "Bitrate", MetaInfo.DT_NUMERIC));
			tags.Add(ID_DURATION, new MetaInfo(ID_DURATION, "%DURATION", 8, "Duration", MetaInfo.DT_NUMERIC));
            tags.Add(ID_B_SIZE, new MetaInfo(ID_B_SIZE, "%B_SIZE", 9, "Size_B", MetaInfo.DT_NUMERIC));
			tags.Add(ID_KB_SIZE, new MetaInfo(ID_KB_SIZE, "%KB_SIZE", 9, "Size_KB", MetaInfo.DT_NUMERIC));
			tags.Add(ID_MB_SIZE, new MetaInfo(ID_MB_SIZE, "%MB_SIZE", 9, "Size_MB", MetaInfo.DT_NUMERIC));
			tags.Add(ID_TRACK, new MetaInfo(ID_TRACK, "%TRACK", 5, "Track", MetaInfo.DT_NUMERIC));
			tags.Add(ID_CATALOG, new MetaInfo(ID_CATALOG, "%CATALOG", 12, "Catalog_ID", MetaInfo.DT_STRING));
			tags.Add(ID_NUM_CDS, new MetaInfo(ID_NUM_CDS, "%NUM_CDS", 3, "CDs", MetaInfo.DT_NUMERIC));
			tags.Add(ID_FILENAME, new MetaInfo(ID_FILENAME, "%FILENAME", 80, "Filename", MetaInfo.DT_STRING));
			tags.Add(ID_RATING, new MetaInfo(ID_RATING, "%RATING", 5, "Rating", MetaInfo.DT_CATEGORY));
			tags.Add(ID_ID, new MetaInfo(ID_ID, "%ID", 5, "ID", MetaInfo.DT_NUMERIC));
            tags.Add(ID_CODEC, new MetaInfo(ID_CODEC, "%AUDIOCODEC", 8, "Codec", MetaInfo.DT_CATEGORY));
            tags.Add(ID_CODEC_FAMILY, new MetaInfo(ID_CODEC_FAMILY, "%CODECFAMILY", 20, "Codec_family", MetaInfo.DT_CATEGORY));
            tags.Add(ID_COMPOSER, new MetaInfo(ID_COMPOSER, "%COMPOSER", 30, "Composer", MetaInfo.DT_STRING));
            tags.Add(ID_DISC, new MetaInfo(ID_DISC, "%DISC", 1, "Disc", MetaInfo.DT_NUMERIC));

            // Current config metas
			// --------------------
            hfTags.Clear();

			// These totals come from the whole catalog, not from one entity. GetStringFromHFMeta
			// computes the text for each ID listed here.
			hfTags.Add(HF_TRACKS, new MetaInfo(HF_TRACKS , "%TOTAL_TRACKS", 7, "Total Tracks", MetaInfo.DT_NUMERIC));
            hfTags.Add(HF_ALBUMS, new MetaInfo(HF_ALBUMS, "%TOTAL_ALBUMS", 7, "Total Albums", MetaInfo.DT_NUMERIC));
			hfTags.Add(HF_DURATION, new MetaInfo(HF_DURATION, "%TOTAL_DURATION", 6, "Total Playing Time", MetaInfo.DT_NUMERIC));
			hfTags.Add(HF_MB_SIZE, new MetaInfo(HF_MB_SIZE, "%TOTAL_MB_SIZE", 7, "Total Size (MB)", MetaInfo.DT_NUMERIC));
			hfTags.Add(HF_GB_SIZE, new MetaInfo(HF_GB_SIZE, "%TOTAL_GB_SIZE", 6, "Total Size (GB)", MetaInfo.DT_NUMERIC));
            hfTags.Add(HF_TB_SIZE, new MetaInfo(HF_TB_SIZE, "%TOTAL_TB_SIZE", 6, "Total Size (TB)", MetaInfo.DT_NUMERIC));
			hfTags.Add(HF_EXP_TRACKS, new MetaInfo(HF_EXP_TRACKS, "%EXPORTED_TRACKS", 7, "Exported Tracks", MetaInfo.DT_NUMERIC));
			hfTags.Add(HF_EXP_ALBUMS, new MetaInfo(HF_EXP_ALBUMS, "%EXPORTED_ALBUMS", 7, "Exported Albums", MetaInfo.DT_NUMERIC));
            hfTags.Add(HF_EXP_DURATION, new MetaInfo(HF_EXP_DURATION, "%EXPORTED_DURATION", 6, "Exported Playing Time", MetaInfo.DT_NUMERIC));
            hfTags.Add(HF_EXP_MB_SIZE, new MetaInfo(HF_EXP_MB_SIZE, "%EXPORTED_MB_SIZE", 7, "Exported Size (MB)", MetaInfo.DT_NUMERIC));
            hfTags.Add(HF_EXP_GB_SIZE, new MetaInfo(HF_EXP_GB_SIZE, "%EXPORTED_GB_SIZE", 6, "Exported Size (GB)", MetaInfo.DT_NUMERIC));
            hfTags.Add(HF_EXP_TB_SIZE, new MetaInfo(HF_EXP_TB_SIZE, "%EXPORTED_TB_SIZE", 6, "Exported Size (TB)", MetaInfo.DT_NUMERIC));
		}


        /// <summary>
        /// Returns the live list for the export type, not a copy, or null for an unknown type. The
        /// value builders then return the pattern unchanged, and buildHeader returns the empty
        /// string.
        /// </summary>
        public IList<String> GetExportedTrackMetas(int exportType)
        // ----------------------------
        {
            switch (exportType)
            {
                case ExportManager.TYPE_TEXT:
                    return this.TXTExportedTrackMetas;
                case ExportManager.TYPE_HTMLMONO:
                    return this.HTMLMonoExportedTrackMetas;
                case ExportManager.TYPE_HTMLMULTI:
                    return this.HTMLMultiExportedTrackMetas;
                case ExportManager.TYPE_PHP:
                    return this.PHPExportedTrackMetas;
                case ExportManager.TYPE_XML:
                    return this.XMLExportedTrackMetas;
                case ExportManager.TYPE_CSV:
                    return this.CSVExportedTrackMetas;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Album counterpart of GetExportedTrackMetas, also giving null for unknown types.
        /// </summary>
        public IList<String> GetExportedAlbumMetas(int exportType)
        // ----------------------------
        {
            switch (exportType)
            {
                case ExportManager.TYPE_TEXT:
                    return this.TXTExportedAlbumMetas;
                case ExportManager.TYPE_HTMLMONO:
                    return this.HTMLMonoExportedAlbumMetas;
                case ExportManager.TYPE_HTMLMULTI:
                    return this.HTMLMultiExportedAlbumMetas;
                case ExportManager.TYPE_PHP:
                    return this.PHPExportedAlbumMetas;
                case ExportManager.TYPE_XML:
                    return this.XMLExportedAlbumMetas;
                case ExportManager.TYPE_CSV:
                    return this.CSVExportedAlbumMetas;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Decides whether the category placeholder may appear in output. Text, XML and CSV get
        /// false, and only the two HTML formats and PHP read a setting.
        /// </summary>
        public bool GetDisplayCatNames(int exportType)
        // ----------------------------
        {
            switch (exportType)
            {
                case ExportManager.TYPE_TEXT:
                    return false;
                case ExportManager.TYPE_HTMLMONO:
                    return Settings.GetBool("export|htmlMono|displayCatNames");
                case ExportManager.TYPE_HTMLMULTI:
                    return Settings.GetBool("export|htmlMulti|displayCatNames");
                case ExportManager.TYPE_PHP:
                    return Settings.GetBool("export|php|displayCatNames");
                default:
                    return false;
            }
        }

        /// <summary>
        /// These getters index the table directly. An ID absent from the table leaves a null that
        /// the cast or member access turns into a NullReferenceException. GetMeta and GetLabel
        /// expect per-entity IDs; the HF variants expect catalog-total IDs.
        /// </summary>
        public string GetMeta(long ID)
        // ---------------------
        {
            return ((MetaInfo)tags[ID]).Meta;
        }

        public string GetHFMeta(long ID)
        // -----------------------
        {
            return ((MetaInfo)hfTags[ID]).Meta;
        }

        public string GetLabel(long ID)
        // ----------------------
        {
            return ((MetaInfo)tags[ID]).Label;
        }

        public string GetHFLabel(long ID)
        // ----------------------------
        {
            return ((MetaInfo)hfTags[ID]).Label;
        }

        public int GetDataType(long ID)
        // -------------------
        {
            return ((MetaInfo)tags[ID]).DataType;
        }

        public int GetTrimLength(long ID)
        // ----------------------
        {
            return ((MetaInfo)tags[ID]).TrimLength;
        }

        /// <summary>
        /// Storing mi back keeps the change even if MetaInfo is a value type, where the cast would
        /// have unboxed a copy.
        /// </summary>
        public void SetTrimLength(long ID, int trimLength)
        // -------------------------------
        {
            MetaInfo mi = (MetaInfo)tags[ID];
            mi.TrimLength = trimLength;
            tags[ID] = mi;
        }

		/// <summary>
		/// Linear search by exact, case-sensitive placeholder text. A result of 0 means not found,
		/// since no ID_ value is 0.
		/// </summary>
		public long GetIDFromMeta(string meta)
        // -----------------------------
        {
			ICollection mc = tags.Values;
			foreach(MetaInfo mi in mc)
			{
				if (mi.Meta == meta) return mi.ID;
			}
			return 0;
        }

		/// <summary>
		/// exportType and entity are both tested as bit masks, so one call can load several
		/// formats. A list is replaced by the setting's list, not merged. Afterwards each
		/// configured trim entry sets one field's width.
		/// </summary>
		public void RetrieveConfig(int exportType, int entity)
		// --------------------------------------------------
		{
			// Export types configurations
			// ---------------------------
			if ((exportType & ExportManager.TYPE_TEXT) > 0)
			{
				if ((entity & EN_ALBUM) > 0) TXTExportedAlbumMetas = Settings.GetStringsList("export|txt|albumMeta");
				if ((entity & EN_TRACK) > 0) TXTExportedTrackMetas = Settings.GetStringsList("export|txt|trackMeta");
			}
			if ((exportType & ExportManager.TYPE_HTMLMONO) > 0)
			{
				if ((entity & EN_ALBUM) > 0) HTMLMonoExportedAlbumMetas = Settings.GetStringsList("export|htmlMono|albumMeta");
				if ((entity & EN_TRACK) > 0) HTMLMonoExportedTrackMetas = Settings.GetStringsList("export|htmlMono|trackMeta");
			}
            if ((exportType & ExportManager.TYPE_HTMLMULTI) > 0)
            {
                if ((entity & EN_ALBUM) > 0) HTMLMultiExportedAlbumMetas = Settings.GetStringsList("export|htmlMulti|albumMeta");
                if ((entity & EN_TRACK) > 0) HTMLMultiExportedTrackMetas = Settings.GetStringsList("export|htmlMulti|trackMeta");
            }
            if ((exportType & ExportManager.TYPE_PHP) > 0)
            {
                if ((entity & EN_ALBUM) > 0) PHPExportedAlbumMetas = Settings.GetStringsList("export|php|albumMeta");
                if ((entity & EN_TRACK) > 0) PHPExportedTrackMetas = Settings.GetStringsList("export|php|trackMeta");
            }
            if ((exportType & ExportManager.TYPE_XML) > 0)
            {
                if ((entity & EN_ALBUM) > 0) XMLExportedAlbumMetas = Settings.GetStringsList("export|xml|albumMeta");
                if ((entity & EN_TRACK) > 0) XMLExportedTrackMetas = Settings.GetStringsList("export|xml|trackMeta");
            }
            if ((exportType & ExportManager.TYPE_CSV) > 0)
            {
                if ((entity & EN_ALBUM) > 0) CSVExportedAlbumMetas = Settings.GetStringsList("export|csv|albumMeta");
                if ((entity & EN_TRACK) > 0) CSVExportedTrackMetas = Settings.GetStringsList("export|csv|trackMeta");
            }
			// General metas configuration
			// ---------------------------
			IList<String> trimConfig = Settings.GetStringsList("export|meta|trims");
			String placeholder;
			// Each entry of the trims setting configures at most one field.
			foreach (String s in trimConfig)
			{
				// Walks the field IDs lowest bit first and applies the entry to the first field
				// whose placeholder appears anywhere in it.
				foreach (long metaID in Ethos.Meta)
				{
					placeholder = Ethos.Meta.GetMeta(metaID);
					if (s.IndexOf(placeholder) > -1)
					{
						// The width is read from the text after the placeholder's length, so the
						// entry must start with the placeholder: "%TITLE40" sets the title width
						// to 40. A remainder that is not an integer makes Int32.Parse throw
						// FormatException.
						SetTrimLength(metaID, Int32.Parse(s.Substring(placeholder.Length)));
						break;
					}
				}
			}
		}

        /// <summary>
        /// Mirrors the list part of RetrieveConfig, with the same bit tests and keys. Trim widths
        /// are not written back here.
        /// </summary>
        public void SaveCurrentConfig(int exportType, int entity)
        // -------------------------------------------------------
        {
			// Export types configurations
			// ---------------------------
            if ((exportType & ExportManager.TYPE_TEXT) > 0)
            {
				if ((entity & EN_ALBUM) > 0) Settings.SetParameter("export|txt|albumMeta", TXTExportedAlbumMetas);
				if ((entity & EN_TRACK) > 0) Settings.SetParameter("export|txt|trackMeta", TXTExportedTrackMetas);
            }
            if ((exportType & ExportManager.TYPE_HTMLMONO) > 0)
            {
				if ((entity & EN_ALBUM) > 0) Settings.SetParameter("export|htmlMono|albumMeta", HTMLMonoExportedAlbumMetas);
				if ((entity & EN_TRACK) > 0) Settings.SetParameter("export|htmlMono|trackMeta", HTMLMonoExportedTrackMetas);
            }
            if ((exportType & ExportManager.TYPE_HTMLMULTI) > 0)
            {
                if ((entity & EN_ALBUM) > 0) Settings.SetParameter("export|htmlMulti|albumMeta", HTMLMultiExportedAlbumMetas);
                if ((entity & EN_TRACK) > 0) Settings.SetParameter("export|htmlMulti|trackMeta", HTMLMultiExportedTrackMetas);
            }
            if ((exportType & ExportManager.TYPE_PHP) > 0)
            {
                if ((entity & EN_ALBUM) > 0) Settings.SetParameter("export|php|albumMeta", PHPExportedAlbumMetas);
                if ((entity & EN_TRACK) > 0) Settings.SetParameter("export|php|trackMeta", PHPExportedTrackMetas);
            }
            if ((exportType & ExportManager.TYPE_XML) > 0)
            {
                if ((entity & EN_ALBUM) > 0) Settings.SetParameter("export|xml|albumMeta", XMLExportedAlbumMetas);
                if ((entity & EN_TRACK) > 0) Settings.SetParameter("export|xml|trackMeta", XMLExportedTrackMetas);
            }
            if ((exportType & ExportManager.TYPE_CSV) > 0)
            {
                if ((entity & EN_ALBUM) > 0) Settings.SetParameter("export|csv|albumMeta", CSVExportedAlbumMetas);
                if ((entity & EN_TRACK) > 0) Settings.SetParameter("export|csv|trackMeta", CSVExportedTrackMetas);
            }
        }

		/// <summary>
		/// Plain array lookup; an id outside the array throws IndexOutOfRangeException.
		/// </summary>
		public string GetCodecFamilyNameFromID(int codecFamilyId)
		{
			return codecFamilyStr[codecFamilyId];
		}

        public string GetTaggingNameFromID(int taggingId)
        {
            return taggingStr[taggingId];
        }

        /// <summary>
        /// Numeric value of a field for a Track or Album, used for ordering through
        /// GetContentFromMeta. Fields with no numeric case, and entity types a case does not
        /// handle, give 0.
        /// </summary>
        public long GetLongFromMeta(long ID, Object entity)
		{
			long result = 0;
			switch(ID)
			{
				case ID_ID : {
					if (entity is Track) result = ((Track)entity).ID;
					if (entity is Album) result = ((Album)entity).ID;
					}; break;
				case ID_TRACK : {
					if (entity is Track) result = ((Track)entity).TrackNumber;
					}; break;
                case ID_DISC:
                    {
						if (entity is Track) result = ((Track)entity).DiscNumber;
                    }; break;
				case ID_YEAR : {
                    if (entity is Track) result = ((Track)entity).Year;
					// An album's Year goes through TrackUtils.ExtractIntYear, while a track's Year
					// is used directly.
					if (entity is Album) result = TrackUtils.ExtractIntYear(((Album)entity).Year);
					}; break;
				case ID_BITRATE : {
					if (entity is Track) result = ((Track)entity).Bitrate;
					if (entity is Album) result = ((Album)entity).Bitrate;
					}; break;
				case ID_NUM_CDS : {
					// Album-only fields such as number of CDs and category give 0 for a track.
					if (entity is Album) result = ((Album)entity).NumCDs;
					}; break;
				// The else branch casts anything that is not a Track to Album. Another type throws
				// InvalidCastException and null throws NullReferenceException, where the other
				// cases would return 0.
				case ID_RATING :  {
					if (entity is Track) result = ((Track)entity).Rating;
					else result = ((Album)entity).Rating;
					}; break;
                case ID_CAT:
                    {
						if (entity is Album) 
							result = ((Album)entity).Category;
                    }; break;
                case ID_DURATION:
                    {
						if (entity is Track) result = ((Track)entity).Duration;
						if (entity is Album) result = ((Album)entity).TotalDuration;
                    }; break;
                case ID_B_SIZE:
                    {
						if (entity is Track) result = ((Track)entity).Size;
						if (entity is Album) result = ((Album)entity).TotalSize;
                    }; break;
                case ID_KB_SIZE:
                    {
						// Rounding to two decimals and then casting drops the fraction: 1536 bytes
						// is 1.5 KB and yields 1, and anything below 1024 bytes yields 0.
						if (entity is Track) result = (long)Math.Round(((Track)entity).Size/1024.0,2);
						if (entity is Album) result = (long)Math.Round(((Album)entity).TotalSize/1024.0,2);
                    }; break;
                case ID_MB_SIZE:
                    {
						if (entity is Track) result = (long)Math.Round(((Track)entity).Size/1048576.0,2);
						if (entity is Album) result = (long)Math.Round(((Album)entity).TotalSize/1048576.0,2);
                    }; break;
				case ID_CODEC_FAMILY:
					{
						if (entity is Track) result = ((Track)entity).CodecFamily;
					}; break;
				case ID_CODEC:
					{
						// The codec number comes from the track's file path, not from its other
						// fields.
						if (entity is Track) result = Ethos.GetAudioIdFromPath(((Track)entity).Path); 
					}; break;


			}
			return result;
		}

		/// <summary>
		/// Text value of a field as it appears in exports. Cases that do not match the entity type
		/// leave the empty string. A null result becomes empty, and the result is always trimmed.
		/// </summary>
		public string GetStringFromMeta(long ID, Object entity)
		{
			string result = "";
			switch (ID)
			{
				case ID_ID :
					{
						if (entity is Track) result = ((Track)entity).ID.ToString();
						if (entity is Album) result = ((Album)entity).ID.ToString();
					}; break;
				case ID_TITLE :
					{        
						if (entity is Track) result = ((Track)entity).Title;
					}; break;
				case ID_TRACK :
					{        
						if (entity is Track) 
						{
							result = ((Track)entity).TrackNumber.ToString();
							// With leading zeros on, numbers get at least two digits and then as
							// many as the album's longest track number. Track 7 becomes 07, and
							// with a maximum length of 3 it becomes 007.
							if (Settings.GetBool("export|meta|tracksNumLeadingZeroes"))
							{
								if (result.Length<2)
									result = result.PadLeft(2,'0');

								int maxLen = ((Track)entity).Parent.getMaxTracknumLength();
								if (result.Length<maxLen)
								{
									result = result.PadLeft(maxLen,'0');
								}
							}
						}
					}; break;
			    case ID_DISC:
					{        
						if (entity is Track) result = ((Track)entity).DiscNumber.ToString();
					}; break;
				case ID_ALBUM :
					{
						if (entity is Track) result = ((Track)entity).Album;
						if (entity is Album) result = ((Album)entity).Name;
					}; break;
				case ID_ARTIST :
					{
						if (entity is Track) result = ((Track)entity).Artist;
						if (entity is Album) result = ((Album)entity).Artist;
					}; break;
			    case ID_COMPOSER:
					{
						if (entity is Track) result = ((Track)entity).Composer;
						if (entity is Album) result = ((Album)entity).Composer;
					}; break;
				case ID_YEAR :
					{
						if (entity is Track) result = ((Track)entity).Year.ToString();
						if (entity is Album) result = ((Album)entity).Year.ToString();
					}; break;
				case ID_GENRE :
					{
						if (entity is Track) result = ((Track)entity).Genre;
						if (entity is Album) result = ((Album)entity).Genre;
					}; break;
				case ID_COMMENT :
					{
						if (entity is Track) result = ((Track)entity).Comment;
						if (entity is Album) result = ((Album)entity).Comment;
					}; break;
				case ID_BITRATE :
					{
						if (entity is Track)
						{
							// Gives for example "192 kbps (VBR)" for a variable-bitrate track.
							// Albums never get the VBR suffix.
							result = ((Track)entity).Bitrate.ToString() + " kbps";
							if (((Track)entity).IsVBR) result += " (VBR)";
						}
						if (entity is Album) result = ((Album)entity).Bitrate.ToString() + " kbps";
					}; break;
				case ID_CATALOG :
					{
						if (entity is Album) result = ((Album)entity).CatalogID;
					}; break;
				case ID_NUM_CDS :
					{
						if (entity is Album) result = ((Album)entity).NumCDs.ToString();
					}; break;
				case ID_FILENAME :
					{
						// Only the file name from the track's path, without its directory.
						if (entity is Track) result = System.IO.Path.GetFileName(((Track)entity).Path);
					}; break;
				case ID_RATING :  
					{
						// Same Track-or-else-Album cast as in GetLongFromMeta, so any other entity
						// type throws.
						if (entity is Track) result =  BuildRatingString(((Track)entity).Rating);
						else result = BuildRatingString(((Album)entity).Rating);
					}; break;
				case ID_CAT :
					{        
						// A Category of -1 or below means none and leaves the empty string.
						// Otherwise the value indexes TheCatalog.Categories and the name is
						// wrapped as [Name].
						if (entity is Album)
							if (((Album)entity).Category>-1)
								result = "["+((Category)Ethos.TheCatalog.Categories[((Album)entity).Category]).Name+"]";
					}; break;
				case ID_DURATION :
					{
						if (entity is Track)
							result = Commons.Utils.FormatTime(((Track)entity).Duration);
						if (entity is Album)
							result = Commons.Utils.FormatTime(((Album)entity).TotalDuration);
					}; break;
				case ID_B_SIZE :
					{
						if (entity is Track) result = ((Track)entity).Size.ToString();
						// For the size cases the aggregate value is read from a Folder's
						// TotalSize.
						if (entity is Folder) result = ((Folder)entity).TotalSize.ToString();
					}; break;
				case ID_KB_SIZE :
					{
						if (entity is Track)
						{
							// Rounded to two decimals and formatted with the current culture: 1536
							// bytes gives 1.5 in an English locale.
							double kbSize = Math.Round(((Track)entity).Size / 1024.0, 2);
							result = kbSize.ToString();
						}
						if (entity is Folder)
						{
							double kbSize = Math.Round(((Folder)entity).TotalSize / 1024.0, 2);
							result = kbSize.ToString();
						}
					}; break;
				case ID_MB_SIZE :
					{
						if (entity is Track)
						{
							double mbSize = Math.Round(((Track)entity).Size/(1024.0*1024.0),2);
							result = mbSize.ToString();
						}
						if (entity is Folder)
						{
							double mbSize = Math.Round(((Folder)entity).TotalSize/(1024.0*1024.0),2);
							result = mbSize.ToString();
						}						
					}; break;
				case ID_CODEC_FAMILY:
					{
						// CodecFamily indexes codecFamilyStr, so values outside 0 to 3 throw.
						if (entity is Track) result = codecFamilyStr[((Track)entity).CodecFamily]; 
					}; break;
				case ID_CODEC:
					{
						if (entity is Track)
						{
							// Codecs without an entry in Ethos.audioFormats are reported as
							// "Unknown".
							int codecId = Ethos.GetAudioIdFromPath(((Track)entity).Path);
							if (Ethos.audioFormats.ContainsKey(codecId))
							{
								result = Ethos.audioFormats[codecId].Name;
							}
							else result = "Unknown";
						}
               		}; break;
			}
			// Track and album properties may be null. This keeps Trim from throwing and ensures
			// callers always get a string.
			if (result == null) result = "";
			return result.Trim();
		}

		/// <summary>
		/// Only DT_STRING fields compare as text. DT_NUMERIC and DT_CATEGORY fields (category, rating,
		/// codec) compare by their numeric value from GetLongFromMeta.
		/// </summary>
		public IComparable GetContentFromMeta(long ID, Object entity)
		{
			if (GetDataType(ID) == MetaInfo.DT_STRING) return GetStringFromMeta(ID, entity);
			else return GetLongFromMeta(ID, entity);
		}

		/// <summary>
		/// Catalog-wide totals as text. Sizes use binary units rounded to two decimals, so
		/// 1610612736 bytes gives 1.5 for HF_GB_SIZE. An unknown ID gives the empty string.
		/// </summary>
		public string GetStringFromHFMeta(long hfMeta)
		{
			string result = "";
			switch(hfMeta)
			{
				case HF_TRACKS :        { result = (Ethos.TheCatalog.NbTracks).ToString(); }; break;
				case HF_ALBUMS :        { result = (Ethos.TheCatalog.NbAlbums).ToString(); }; break;
				case HF_DURATION :      { result = Commons.Utils.FormatTime(Ethos.TheCatalog.TotalDuration); }; break;
				case HF_MB_SIZE :       { double mbSize = Math.Round(Ethos.TheCatalog.TotalSize/(1024.0 * 1024.0),2); result = mbSize.ToString(); }; break;
				case HF_GB_SIZE :       { double gbSize = Math.Round(Ethos.TheCatalog.TotalSize/(1024.0 * 1024.0 * 1024.0),2); result = gbSize.ToString(); }; break;
				case HF_TB_SIZE :       { double tbSize = Math.Round(Ethos.TheCatalog.TotalSize/Math.Pow(1024.0,4),2); result = tbSize.ToString(); }; break;
				case HF_EXP_TRACKS :    { result = (Ethos.TheCatalog.NbTracks_Exp).ToString(); }; break;
                case HF_EXP_ALBUMS:     { result = (Ethos.TheCatalog.NbAlbums_Exp).ToString(); }; break;
                case HF_EXP_DURATION:   { result = Commons.Utils.FormatTime(Ethos.TheCatalog.TotalDuration_Exp); }; break;
                case HF_EXP_MB_SIZE:    { double mbSize = Math.Round(Ethos.TheCatalog.TotalSize_Exp / 1048576.0, 2); result = mbSize.ToString(); }; break;
                case HF_EXP_GB_SIZE:    { double gbSize = Math.Round(Ethos.TheCatalog.TotalSize_Exp / (1024.0 * 1048576.0), 2); result = gbSize.ToString(); }; break;
                case HF_EXP_TB_SIZE:    { double tbSize = Math.Round(Ethos.TheCatalog.TotalSize_Exp / Math.Pow(1024.0, 4), 2); result = tbSize.ToString(); }; break;
			}
			return result;
		}

        public String GetAlbumMetaIdentifier(Object entity)
        // ---------------------------------------------
        {
            return GetMetaIdentifier(entity, AlbumMetaIdMetas);
        }

        /// <summary>
        /// Concatenates the text of each listed field, then trims and lower-cases. "  My Album "
        /// and "my album" therefore give the same identifier.
        /// </summary>
        public String GetMetaIdentifier(Object entity, long[] entityMetaIdMetas)
        // ---------------------------------------------------------------------
        {
            String result = "";
            foreach (long meta in entityMetaIdMetas)
            {
                result += GetStringFromMeta(meta, entity);
            }

            return (result.Trim()).ToLower();
        }

        /// <summary>
        /// Both variants share buildMetaDataString. The ref arguments are the wrapper's own
        /// parameters, so the caller's values are never altered.
        /// </summary>
        public String BuildMetaDataString(int exportType, String pattern, Object entity)
        // -------------------------------------------------------------
        {
            return buildMetaDataString(ref exportType, ref pattern, ref entity, false);
        }

        public String BuildTrimmedMetaDataString(int exportType, String pattern, Object entity)
        // ----------------------------------------------------------------------
        {
            return buildMetaDataString(ref exportType, ref pattern, ref entity, true);
        }

        /// <summary>
        /// For each configured entry, in list order, and each field placeholder found in it,
        /// appends one copy of the pattern. In each copy WILDCARD becomes the entry with the
        /// placeholder replaced by the value, and LABEL_WILDCARD becomes the field label. An entry
        /// holding two placeholders yields two copies, each with one substituted, ordered by
        /// tags.Keys.
        /// </summary>
        private String buildMetaDataString(ref int exportType, ref String pattern, ref Object entity, Boolean trim)
        // ---------------------------------------------------------------------
        {
            String result = "";
            IList<String> exportedMetas = null;

            // Defines work subset
            // -------------------
            if (entity is Album) exportedMetas = this.GetExportedAlbumMetas(exportType);
            // If the entity is neither an Album nor a Track, or the export type is unknown,
            // exportedMetas stays null and the unchanged pattern is returned.
            if (entity is Track) exportedMetas = this.GetExportedTrackMetas(exportType);

            // Nothing if no entity or nothing in the list of metadata to export
            // -----------------------------------------------------------------
            if (exportedMetas == null)
                return pattern;

            String temp = null, metaContent;

            for (int i = 0; i < exportedMetas.Count; i++)
            {
                foreach (long meta in this.tags.Keys)
                {
                    // The placeholder only has to appear somewhere in the entry. The break at the
                    // category check leaves the whole field loop for this entry, so placeholders
                    // later in tags.Keys order are skipped too.
                    if (exportedMetas[i].IndexOf(this.GetMeta(meta)) > -1)
                    {
                        // Including categories in the export is forbidden for this format
                        if (meta == ID_CAT && !this.GetDisplayCatNames(exportType)) break;

                        // Get content and cut/pad it
                        // --------------------------
                        metaContent = this.GetStringFromMeta(meta, entity);
                        // Trimming cuts the value to the field width and pads it with spaces, so
                        // it is always exactly that long. "Rock" with width 20 becomes Rock
                        // followed by 16 spaces.
                        if (trim) metaContent = metaContent.Substring(0, Math.Min(this.GetTrimLength(meta), metaContent.Length)).PadRight(this.GetTrimLength(meta), ' ');

                        temp = pattern.Replace(WILDCARD, exportedMetas[i].Replace(this.GetMeta(meta), metaContent));
                        temp = temp.Replace(LABEL_WILDCARD, this.GetLabel(meta));
                        result += temp;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Works like buildMetaDataString but emits field labels instead of values and fills only
        /// LABEL_WILDCARD, so any WILDCARD stays in the output. With useDecoration, prefix and
        /// label replace the placeholder inside the entry, keeping the entry's surrounding text.
        /// Otherwise only prefix and label are used.
        /// </summary>
        public String BuildMetaMetaDataString(int exportType, String pattern, Object entity, Boolean useDecoration, String prefix)
        // ---------------------------------------------------------------------
        {
            String result = "";
            IList<String> exportedMetas = null;

            // Defines work subset
            // -------------------
            if (entity is Album) exportedMetas = this.GetExportedAlbumMetas(exportType);
            if (entity is Track) exportedMetas = this.GetExportedTrackMetas(exportType);

            // Nothing if no entity or nothing in the list of metadata to export
            // -----------------------------------------------------------------
            if (exportedMetas == null)
                return pattern;

            String temp = null, metaContent;

            for (int i = 0; i < exportedMetas.Count; i++)
            {
                foreach (long meta in this.tags.Keys)
                {
                    if (exportedMetas[i].IndexOf(this.GetMeta(meta)) > -1)
                    {
                        // Including categories in the export is forbidden for this format
                        if (meta == ID_CAT && !this.GetDisplayCatNames(exportType)) break;

                        if (useDecoration)
                        {
                            metaContent = this.GetLabel(meta);
                            temp = pattern.Replace(LABEL_WILDCARD, exportedMetas[i].Replace(this.GetMeta(meta), prefix + metaContent));
                        }
                        else
                        {
                            temp = pattern.Replace(LABEL_WILDCARD, prefix + this.GetLabel(meta));
                        }

                        result += temp;
                    }
                }
            }

            return result;
        }

        public String BuildHeader(int exportType, String pattern, String decoration, int entity)
        // -----------------------------------------------------------------------------
        {
            return buildHeader(ref exportType, ref pattern, ref decoration, false, ref entity);
        }

        public String BuildPaddedHeader(int exportType, String pattern, String decoration, int entity)
        // -----------------------------------------------------------------------------
        {
            return buildHeader(ref exportType, ref pattern, ref decoration, true, ref entity);
        }

        /// <summary>
        /// Builds a header: one copy of the pattern per field found, with WILDCARD replaced by the
        /// decoration followed by the label. Unlike the value builders, an unmatched entity gives
        /// the empty string rather than the pattern.
        /// </summary>
        private String buildHeader(ref int exportType, ref String pattern, ref String decoration, Boolean pad, ref int entity)
        // -----------------------------------------------------------------------------
        {
            String result = "";
            IList<String> exportedMetas = null;

            // Defines work subset
            // -------------------
            switch (entity)
            {
                case EN_ALBUM:
                    exportedMetas = this.GetExportedAlbumMetas(exportType); break;
                case EN_TRACK:
                    exportedMetas = this.GetExportedTrackMetas(exportType); break;
                case EN_ALL:
                    // A new list is built so adding track entries does not change the stored album
                    // list. Album fields come first.
                    exportedMetas = new List<string>(this.GetExportedAlbumMetas(exportType));
                    foreach (string s in this.GetExportedTrackMetas(exportType)) exportedMetas.Add(s);
                    break;
                default:
                    break;
            }

            // Nothing if no metas listed
            if (exportedMetas == null) return "";

            String temp = null, metaLabel;

            for (int i = 0; i < exportedMetas.Count; i++)
            {
                foreach (long meta in this.tags.Keys)
                {
                    if (exportedMetas[i].IndexOf(this.GetMeta(meta)) > -1)
                    {
                        // Including categories in the export is forbidden for this format
                        if (meta == ID_CAT && !this.GetDisplayCatNames(exportType)) break;

                        // Padding repeats the decoration until the label reaches the field width,
                        // then cuts any overshoot. "Genre" with width 20 and decoration "-=" grows
                        // to 21 characters and is cut back to 20. The Length check keeps an empty
                        // decoration from looping forever.
                        metaLabel = this.GetLabel(meta);

                        // Pad header if requested
                        if (pad && decoration.Length > 0) // if pad : pads label with decoration to meet maximum length ever reached in catalog
                        {
                            while (metaLabel.Length < this.GetTrimLength(meta)) metaLabel += decoration;
                            if (metaLabel.Length > this.GetTrimLength(meta)) metaLabel = metaLabel.Substring(0, this.GetTrimLength(meta));
                        }

                        temp = pattern.Replace(WILDCARD, decoration + metaLabel);
                        result += temp;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Replaces every occurrence of each field placeholder in iString with that field's text
        /// for the entity. Whether a field is replaced is decided by the original string, and
        /// fields are visited in tags.Keys order.
        /// </summary>
        public string TransformMetas(string iString, Object entity)
        // ---------------------------------
        {
			string replaceResult = iString;
            foreach (long meta in this.tags.Keys)
            {
				if (iString.IndexOf(this.GetMeta(meta)) > -1)
				{
					replaceResult = replaceResult.Replace(this.GetMeta(meta), this.GetStringFromMeta(meta, entity));
				}
			}
			return replaceResult;
        }

		/// <summary>
		/// A rating of 3 gives "+++" and 0 gives "n/a". A negative rating gives the empty string
		/// because the loop never runs.
		/// </summary>
		public static string BuildRatingString(int rating)
        // --------------------------------------------
        {
			string rateString = "";
			if (rating != NO_RATING)
			{
				for (int i=0;i<rating;i++)
				{
					rateString += RATING_CHAR;
				}
			}
			else rateString = "n/a";
			return rateString;
        }

        /// <summary>
        /// Same substitution as TransformMetas, using the catalog totals in hfTags.
        /// </summary>
        public string TransformMetasHF(string iString)
        // -----------------------------------
        {
			string replaceResult = iString;
            foreach (long meta in this.hfTags.Keys)
            {
				if (iString.IndexOf(this.GetHFMeta(meta)) > -1)
				{
					replaceResult = replaceResult.Replace(this.GetHFMeta(meta), this.GetStringFromHFMeta(meta));
				}
			}
			return replaceResult;
        }
    }
}
