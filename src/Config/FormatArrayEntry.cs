/*
 * Setting holding a current and a default list of Format objects, each kept as its own list. After
 * the signature, the stream holds the current count and formats, then the default count and
 * formats. LoadFromStream reads them back in that order.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using ATL;

namespace Ethos.Config
{
    public class FormatArrayEntry : Entry
    {
        private IList<Format> Val;
        private IList<Format> DefaultVal;

        public override object GetVal()
        {
            return Val;
        }

        /// <summary>
        /// An ArrayList is not an IList&lt;Format&gt;, so it is handled separately. It is accepted
        /// when empty or when it starts with a Format, and is copied with a cast per element. Any
        /// other value leaves Val unchanged.
        /// </summary>
        public override void SetVal(Object o)
        {
            if (o is IList<Format>)
            {
                Val = new List<Format>((IList<Format>)o);
            }

            else if (o is ArrayList)
                if ((((ArrayList)o).Count==0)||((ArrayList)o)[0] is Format)
                {
                    Val = new List<Format>();
                    foreach (Format s in (ArrayList)o) Val.Add(s);
                }
        }

        public override object GetDefaultVal()
        {
            return DefaultVal;
        }

        /// <summary>
        /// Same acceptance rules as SetVal, applied to the default list.
        /// </summary>
        public override void SetDefaultVal(Object o)
        {
            if (o is IList<Format>)
            {
                DefaultVal = new List<Format>((IList<Format>)o);
            }

            else if (o is ArrayList)
                if ((((ArrayList)o).Count == 0) || ((ArrayList)o)[0] is Format)
                {
                    DefaultVal = new List<Format>();
                    foreach (Format s in (ArrayList)o) DefaultVal.Add(s);
                }
        }

        /// <summary>
        /// Both lists are separate copies, so changing one does not affect the other.
        /// </summary>
        public FormatArrayEntry(IList<Format> o)
        {
            if (o != null)
            {
                // A null or empty input gives two new empty lists.
                if (o.Count > 0)
                {
                    Val = new List<Format>(o);
                    DefaultVal = new List<Format>(o);
                }
                else
                {
                    Val = new List<Format>();
                    DefaultVal = new List<Format>();
                }
            }
            else
            {
                Val = new List<Format>();
                DefaultVal = new List<Format>();
            }
        }

        /// <summary>
        /// Val gets a copy of the default list, so the two stay separate.
        /// </summary>
        public override void Reset()
        {
            Val = new List<Format>(DefaultVal);
        }

        /// <summary>
        /// Clears the lists in place and then refills them.
        /// </summary>
        public override bool LoadFromStream(BinaryReader r)
        {
            // Because the lists are reused, a list obtained earlier from GetVal or
            // SettingsManager.GetFormatsList shows the reloaded formats.
            Val.Clear();
            DefaultVal.Clear();

            Format currentFormat;

            // Counts come from BinaryWriter.Write(int) in SaveToStream; a zero or negative count
            // leaves the list empty.
            int count = r.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                currentFormat = new Format("");
                // Format.LoadFromStream must consume exactly what Format.SaveToStream wrote,
                // because the next format or count follows directly.
                currentFormat.LoadFromStream(r);
                Val.Add(currentFormat);
            }

            count = r.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                currentFormat = new Format("");
                currentFormat.LoadFromStream(r);
                DefaultVal.Add(currentFormat);
            }
            return true;
        }

        public override bool SaveToStream(BinaryWriter w)
        {
            // SettingsManager reads this signature before calling LoadFromStream, so loading
            // begins at the first count.
            w.Write(EntryFactory.FORMATARRAYENTRY_SIG_KEY);

            w.Write(Val.Count);
            for (int i = 0; i < Val.Count; i++) Val[i].SaveToStream(w);

            w.Write(DefaultVal.Count);
            for (int i = 0; i < DefaultVal.Count; i++) DefaultVal[i].SaveToStream(w);
            return true;
        }
    }
}
