/*
 * Builds the Entry subclass for a stored signature when SettingsManager loads, or for a runtime
 * value when a new setting is added. GetEntry checks list types before CSSData and turns any other
 * value into a string entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ATL;

namespace Ethos.Config
{
    /// <summary>
    /// Maps values and stored signature strings to Entry types. Each entry writes its signature
    /// constant first in SaveToStream; the values are stored in settings files and must not change.
    /// </summary>
    public class EntryFactory
    {
        public const string STRINGENTRY_SIG_KEY = "1";
        public const string STRINGARRAYENTRY_SIG_KEY = "2";
        public const string CSSENTRY_SIG_KEY = "3";
        public const string FORMATARRAYENTRY_SIG_KEY = "4";
        public const string LONGARRAYENTRY_SIG_KEY = "5";
        public const string CSSENTRY_BORDER_SIG_KEY = "6";

        /// <summary>
        /// Any other string, including the manager signature "0" that SettingsManager tests first,
        /// returns null.
        /// </summary>
        public static Entry GetEntryFromSig(string sig)
        {
            Entry result = null;

            if (STRINGENTRY_SIG_KEY == sig) result = new StringEntry(null);
            if (STRINGARRAYENTRY_SIG_KEY == sig) result = new StringArrayEntry(null);
            // Signature "3" entries are read without a picture border and "6" entries with one.
            if (CSSENTRY_SIG_KEY == sig) result = new CSSEntry(null, false);
            if (CSSENTRY_BORDER_SIG_KEY == sig) result = new CSSEntry(null, true);
            if (FORMATARRAYENTRY_SIG_KEY == sig) result = new FormatArrayEntry(null);
            if (LONGARRAYENTRY_SIG_KEY == sig) result = new LongArrayEntry(null);

            return result;
        }

        public static Entry GetEntry(object obj)
        {
            Entry result = null;
            // An empty list gets the entry of its element type. A null obj throws on the ToString call.
            if (obj is ArrayList && ((ArrayList)obj).Count > 0)
            {
                // String list
                if (((ArrayList)obj)[0] is String)
                {
                    // Elements are cast one by one, so an ArrayList that starts with a string but
                    // holds other types throws InvalidCastException.
                    IList<string> l = new List<string>();
                    foreach (string s in (ArrayList)obj) l.Add(s);
                    result = new StringArrayEntry(l);
                }
                // Format list
                if (((ArrayList)obj)[0] is Format)
                {
                    IList<Format> l = new List<Format>();
                    foreach (Format f in (ArrayList)obj) l.Add(f);
                    result = new FormatArrayEntry(l);
                }
                // Long list
                if (((ArrayList)obj)[0] is long)
                {
                    // Boxed ints are not long, so an ArrayList of ints matches none of the three
                    // tests.
                    IList<long> l = new List<long>();
                    foreach (long i in (ArrayList)obj) l.Add(i);
                    result = new LongArrayEntry(l);
                }
            }
            else if (obj is IList && ((IList)obj).Count > 0)
            {
                // String list
                if (((IList)obj)[0] is String) result = new StringArrayEntry((IList<string>)obj);
                // Format list
                if (((IList)obj)[0] is Format) result = new FormatArrayEntry((IList<Format>)obj);
                // Long list
                if (((IList)obj)[0] is long) result = new LongArrayEntry((IList<Int64>)obj);
            }
            else if (obj is IList<string>) result = new StringArrayEntry((IList<string>)obj);
            else if (obj is IList<Format>) result = new FormatArrayEntry((IList<Format>)obj);
            else if (obj is IList<long>) result = new LongArrayEntry((IList<long>)obj);
            else if (obj is CSSData) result = new CSSEntry((CSSData)obj);
            else result = new StringEntry(obj.ToString());

            // Null when a non-empty list starts with an element of any other type. Scalars become
            // string entries: 42 is stored as "42" and true as "True", which GetInt32 and GetBool
            // in SettingsManager parse back.
            return result;
        }
    }
}
