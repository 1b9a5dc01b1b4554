/*
 * Stores settings as a tree of named entries addressed by paths such as
 * "export|csv|fieldSeparator". Each public method splits off the first segment, finds that child
 * manager with getNextManager and recurses with the rest, so leaf values sit in the last manager's
 * dictionary. A manager is itself an Entry, so it nests inside another and saves as its signature
 * "0", an entry count, then each key followed by that entry's signature and data. Categories must
 * exist, through AddCategory or loading, before values under them can be set.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using ATL;

namespace Ethos.Config
{
    public class SettingsManager : Entry
    {
        /// <summary>
        /// Path separator between key segments; a key segment that contains it would be split.
        /// </summary>
        public static char SETTINGS_SEPARATOR = '|';

        /// <summary>
        /// Signature written before a nested manager's data. It must differ from all the
        /// EntryFactory signatures, "1" to "6", for loading to tell managers apart.
        /// </summary>
        private static string SettingsManager_SIG_KEY = "0";
        public static int DEF_RECURSIVE = 0;
        public static int DEF_LEVEL = 1;

        /// <summary>
        /// Keys are single segments; values are leaf entries or child managers.
        /// </summary>
        private IDictionary<String, Entry> entries;

        public SettingsManager()
		{
            entries = new Dictionary<String, Entry>();
		}

        /// <summary>
        /// A manager has no value of its own, so the value accessors return "" or do nothing.
        /// </summary>
        public override object GetVal()
        {
            return "";
        }

        public override void SetVal(Object o)
        {
        }

        public override object GetDefaultVal()
        {
            return "";
        }

        public override void SetDefaultVal(Object o)
        {
        }

        public override void Reset()
        {
        }

        /// <summary>
        /// For "a|b|c" it sets nextKey to "b|c" and returns child "a" when it exists and is a
        /// manager, otherwise null. Callers in this class reach it only with paths that contain the
        /// separator.
        /// </summary>
        private SettingsManager getNextManager(string cfPath, ref string nextKey)
        {
            int i = cfPath.IndexOf(SETTINGS_SEPARATOR);
            if ((-1 == i)&&(entries[cfPath] is SettingsManager)) return (SettingsManager)entries[cfPath];

            string currentKey = cfPath.Substring(0, i);
            nextKey = cfPath.Substring(i + 1, cfPath.Length - i - 1);

            if (entries.ContainsKey(currentKey) && entries[currentKey] is SettingsManager) return (SettingsManager)entries[currentKey];
            else return null;
        }

        public void Clear()
        {
            // Free all recursive sub-manager resources
            IEnumerator<KeyValuePair<string, Entry>> entryIt = entries.GetEnumerator();
            while (entryIt.MoveNext()) if (entryIt.Current.Value is SettingsManager) ((SettingsManager)entryIt.Current.Value).Clear();

            entries.Clear();

            // Garbage Collector to the rescue for quick memory release!
            GC.Collect();
        }

        /// <summary>
        /// An empty path saves this manager and everything below it.
        /// </summary>
        public override bool SaveToStream(BinaryWriter w)
        {
            return SaveToStream("", w);
        }

        public bool SaveToStream(string key, BinaryWriter w)
        {
            int i = key.IndexOf(SETTINGS_SEPARATOR);
            if (-1 != i)
            {
                string subKey = "";
                SettingsManager curMgr = getNextManager(key, ref subKey);
                if (curMgr != null) return curMgr.SaveToStream(subKey, w);
                else
                {
                    Console.WriteLine(key + " : unknown or unset settings key");
                    return false;
                }
            }

            // Any exception while writing returns false; bytes already written stay in the stream.
            try
            {
                // Recognition Key
                w.Write(SettingsManager_SIG_KEY);

                // Number of entries in the collection
                w.Write(entries.Count);

                // Save all entries
                IEnumerator<KeyValuePair<string, Entry>> entryIt = entries.GetEnumerator();
                while (entryIt.MoveNext())
                {
                    // Each key precedes its entry. The entry writes its own signature, and a
                    // nested manager repeats this whole layout through its SaveToStream override.
                    w.Write(entryIt.Current.Key);
                    entryIt.Current.Value.SaveToStream(w);
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        public override bool LoadFromStream(BinaryReader r)
        {
            return LoadFromStream("", r, true);
        }

        public bool LoadFromStream(string key, BinaryReader r)
        {
            return LoadFromStream(key, r, true);
        }

        /// <summary>
        /// With first true, this manager's own "0" signature is read here. Nested managers are
        /// loaded with first false because the loop below has already read their signature as
        /// recKey.
        /// </summary>
        private bool LoadFromStream(string key, BinaryReader r, Boolean first)
        {
            int i = key.IndexOf(SETTINGS_SEPARATOR);
            if (-1 != i)
            {
                string subKey = "";
                SettingsManager curMgr = getNextManager(key, ref subKey);
                if (curMgr != null) return curMgr.LoadFromStream(subKey, r, first);
                else
                {
                    Console.WriteLine(key + " : unknown or unset settings key");
                    return false;
                }
            }

            try
            {
                // Recognition Key (already read for the 1st call : Settings object ; still to be read for recursive calls)
                if (first) r.ReadString();

                // Number of entries in the collection
                int nbEntries = r.ReadInt32();

                string subKey;
                string recKey;
                bool result = true;
                // Assigning by key replaces an existing entry of the same name and keeps entries
                // missing from the stream, so loading merges into the current settings.
                for (int j = 0; j < nbEntries; j++)
                {
                    subKey = r.ReadString();
                    recKey = r.ReadString();
                    if (SettingsManager_SIG_KEY == recKey)
                    {
                        SettingsManager newEntry = new SettingsManager();
                        entries[subKey] = newEntry;
                        result = result && newEntry.LoadFromStream("", r, false); // Recursive call with the right reader's position
                    }
                    else
                    {
                        // An unknown signature gives null here, and the call below then throws,
                        // ending the load with false; entries read before it remain.
                        Entry newEntry = EntryFactory.GetEntryFromSig(recKey);
                        newEntry.LoadFromStream(r);
                        entries[subKey] = newEntry;
                    }
                }
                return result;
            }
            catch(Exception e)
            {
                // A truncated stream ends in EndOfStreamException and also lands here.
                Console.WriteLine(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Creates each missing manager along the path: "a|b|c" adds "a", then "b" inside it, then
        /// "c" inside that. Existing managers are reused. A segment already held by a leaf entry
        /// makes Dictionary.Add throw ArgumentException.
        /// </summary>
        public void AddCategory(string key)
        {
            int i = key.IndexOf(SETTINGS_SEPARATOR);
            if ( -1 != i )
            {
                string subKey = "";
                SettingsManager curMgr = getNextManager(key, ref subKey);
                if (curMgr == null)
                {
                    curMgr = new SettingsManager();
                    entries.Add(key.Substring(0, i), curMgr);
                }
                curMgr.AddCategory(subKey);
                return;
            }

            if (!entries.ContainsKey(key)) entries.Add(key, new SettingsManager());
        }

        /// <summary>
        /// A value that is not a string, such as a list, or a path through a missing category,
        /// gives "".
        /// </summary>
        public string GetString(string cfPath)
        {
            object o = GetObject(cfPath);
            if (o is string) return (string)o;
            else return "";
        }

        public IList<Format> GetFormatsList(string cfPath)
        {
            object o = GetObject(cfPath);
            if (o is IList<Format>) return (IList<Format>)o;
            else return new List<Format>();
        }

        public IList<string> GetStringsList(string cfPath)
        {
            object o = GetObject(cfPath);
            if (o is IList<string>) return (IList<string>)o;
            else return new List<string>();
        }
        public IList<long> GetLongsList(string cfPath)
        {
            object o = GetObject(cfPath);
            if (o is IList<long>) return (IList<long>)o;
            else return new List<long>();
        }

        /// <summary>
        /// Stored values are strings, so "42" returns 42. A non-numeric string makes Int32.Parse
        /// throw FormatException, and a non-string value returns 0.
        /// </summary>
        public int GetInt32(string cfPath)
        {
            object o = GetObject(cfPath);
            if (o is string) return Int32.Parse((string)o);
            else return 0;
        }

        public long GetLong(string cfPath)
        {
            object o = GetObject(cfPath);
            if (o is string) return long.Parse((string)o);
            else return 0;
        }

        /// <summary>
        /// bool.Parse accepts "True" or "false" in any letter case but throws FormatException for
        /// "1".
        /// </summary>
        public bool GetBool(string cfPath)
        {
            object o = GetObject(cfPath);
            if (o is string) return bool.Parse((string)o);
            else return false;
        }

        /// <summary>
        /// Returns the entry's live value; for a FormatArrayEntry this is its own list, so changing
        /// the list changes the setting. An absent final key throws KeyNotFoundException, while a
        /// missing category prints a message and returns null.
        /// </summary>
        public object GetObject(string cfPath)
        {
            int i = cfPath.IndexOf(SETTINGS_SEPARATOR);
            if (-1 != i)
            {
                string subKey = "";
                SettingsManager curMgr = getNextManager(cfPath, ref subKey);
                if (curMgr != null) return curMgr.GetObject(subKey);
                else
                {
                    Console.WriteLine(cfPath + " : unknown or unset settings key");
                    return null;
                }
            }

            return entries[cfPath].GetVal();
        }

        public void SetParameter(string key, object value)
        {
            setParameter(key, value, true);
        }

        /// <summary>
        /// Adds the value only when the key is absent, so an existing value, whether loaded or set
        /// earlier, is kept.
        /// </summary>
        public void CheckParameter(string key, object value)
        {
            setParameter(key, value, false);
        }

        private void setParameter(string key, object value, Boolean replace)
        {
            int i = key.IndexOf(SETTINGS_SEPARATOR);
            if ( -1 != i )
            {
                string subKey = "";
                SettingsManager curMgr = getNextManager(key, ref subKey);
                if (curMgr != null)
                {
                    curMgr.setParameter(subKey, value, replace);
                    return;
                }
                else
                {
                    Console.WriteLine(key + " : unknown or unset settings key");
                    return;
                }
            }

            // An existing entry keeps its type and decides what it accepts; a FormatArrayEntry
            // ignores a string, for example. A new key gets the entry type GetEntry picks, and for
            // FormatArrayEntry and CSSEntry the value also becomes the default.
            if (entries.ContainsKey(key) && replace) entries[key].SetVal(value);
            if (!entries.ContainsKey(key)) entries.Add(key, EntryFactory.GetEntry(value));
        }

        /// <summary>
        /// A path naming a manager resets its whole subtree; a path naming a leaf resets that entry
        /// to its default.
        /// </summary>
        public void SetToDefault(string cfPath, int usage)
        {
            int i = cfPath.IndexOf(SETTINGS_SEPARATOR);
            if (-1 != i)
            {
                string subKey = "";
                SettingsManager curMgr = getNextManager(cfPath, ref subKey);
                if (curMgr != null)
                {
                    curMgr.SetToDefault(subKey, usage);
                    return;
                }
                else
                {
                    Console.WriteLine(cfPath + " : unknown or unset settings key");
                    return;
                }
            }

            // Case where entry is a manager itself
            if (entries[cfPath] is SettingsManager)
            {
                ((SettingsManager)entries[cfPath]).SetAllToDefault();
                return;
            }

            entries[cfPath].Reset();
        }

        /// <summary>
        /// Walks all children, recursing into managers and calling Reset on each leaf.
        /// </summary>
        public void SetAllToDefault()
        {
            IEnumerator<KeyValuePair<string, Entry>> entryIt = entries.GetEnumerator();
            while (entryIt.MoveNext())
            {
                if (entryIt.Current.Value is SettingsManager) ((SettingsManager)entryIt.Current.Value).SetAllToDefault();
                else entryIt.Current.Value.Reset();
            }
        }
    }
}
