/*
 * Compares two catalogs track by track and lists the differences as Diff records. CompareCatalogs
 * pairs tracks by a key built from the meta fields in TRACK_ID_BASE. It calls GetTrackDiff on each
 * pair, which compares every meta field as text.
 */
using System;
using System.Collections.Generic;

namespace Ethos.Acquisition
{
    public class Comparer
    {
        public static long[] TRACK_ID_BASE = new long[] { MetaDataManager.ID_B_SIZE, MetaDataManager.ID_FILENAME };
        
        /// <summary>
        /// Holds one difference. objectKey is the track path, and objectField is the field label,
        /// empty for added or removed tracks. diff is old=&gt;new, added or removed.
        /// </summary>
        public class Diff
        {
            public String objectKey = "";
            public String objectField = "";
            public String diff = "";
        }

        /// <summary>
        /// Pairs tracks of cat1 with tracks of cat2 by key and lists each field that differs. When
        /// keys are repeated in cat2, only the first track with that key is used. Tracks whose key
        /// is only in cat1 are listed as removed, those only in cat2 as added.
        /// </summary>
        public static IList<Comparer.Diff> CompareCatalogs(ref Catalog cat1, ref Catalog cat2)
        {
            IList<Diff> results = new List<Diff>();

            // Map cat2 keys/tracks
            IDictionary<String, Track> cat2Tracks = new Dictionary<String, Track>();
            // Holds the cat2 keys that some cat1 track hit, and every cat2 key left out of it is
            // later reported as added. Several cat1 tracks with one key are all compared against
            // the same cat2 track.
            ICollection<String> matchedKeys = new HashSet<String>();
            String key;
            foreach (Album a in cat2)
            {
                foreach (Track t in a)
                {
                    key = Ethos.Meta.GetMetaIdentifier(t, TRACK_ID_BASE);
                    if (!cat2Tracks.ContainsKey(key)) cat2Tracks.Add(key, t);
                }
            }

            // Compare cat1 with cat2
            foreach (Album a in cat1)
            {
                foreach (Track t in a)
                {
                    key = Ethos.Meta.GetMetaIdentifier(t, TRACK_ID_BASE);
                    if (cat2Tracks.ContainsKey(key))
                    {
                        matchedKeys.Add(key);
                        Track t2 = cat2Tracks[key];
                        if (t2 != null)
                        {
                            foreach (Diff diff in GetTrackDiff(t, t2, TRACK_ID_BASE)) results.Add(diff);
                        }
                    }
                    else results.Add(new Diff { objectKey = t.Path, diff = "removed" });
                }
            }
            foreach (KeyValuePair<String, Track> pair in cat2Tracks)
            {
                // Added entries come after all changed and removed ones, in dictionary order.
                if (!matchedKeys.Contains(pair.Key)) results.Add(new Diff { objectKey = pair.Value.Path, diff = "added" });
            }
            cat2Tracks.Clear();
            cat2Tracks = null;

            return results;
        }

        /// <summary>
        /// Returns one Diff per meta field whose text differs between t1 and t2, keyed by t1's
        /// path. A Title of A against B gives diff A=&gt;B. The comparison is exact and
        /// case-sensitive.
        /// </summary>
        public static IList<Diff> GetTrackDiff(Track t1, Track t2, long[] trackIdBase)
        {
            IList<Diff> results = new List<Diff>();

            foreach (long meta in Ethos.Meta)
            {
                // The ID field and the KB and MB sizes are skipped, so they never produce a Diff.
                if (MetaDataManager.ID_ID != meta && MetaDataManager.ID_KB_SIZE != meta && MetaDataManager.ID_MB_SIZE != meta)
                {
                    String value1 = Ethos.Meta.GetStringFromMeta(meta, t1);
                    String value2 = Ethos.Meta.GetStringFromMeta(meta, t2);

                    if (value1 != value2)
                    {
                        Diff diff = new Diff();
                        diff.objectKey = t1.Path;
                        diff.objectField = Ethos.Meta.GetLabel(meta);
                        diff.diff = value1 + "=>" + value2;
                        results.Add(diff);
                    }
                }
            }
            return results;
        }
    }
}
