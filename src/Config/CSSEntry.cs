using System;
using System.IO;

namespace Ethos.Config
{
    /// <summary>
    /// Settings entry holding CSSData. Its saved form is the signature "6" followed by the current
    /// and the default data; entries saved with the signature "3" hold no picture border.
    /// </summary>
    public class CSSEntry : Entry
    {
        private CSSData Val;
        private CSSData DefaultVal;
        private bool withBorder = true;

        public override object GetVal()
        {
            return Val;
        }

        public override void SetVal(Object o)
        {
            if (o is CSSData) Val = (CSSData)o;
        }

        public override object GetDefaultVal()
        {
            return DefaultVal;
        }

        public override void SetDefaultVal(Object o)
        {
            if (o is CSSData) DefaultVal = (CSSData)o;
        }

        /// <summary>
        /// A null argument gives fresh CSSData objects. Otherwise Val and DefaultVal refer to the
        /// same instance, so changes to one show in the other.
        /// </summary>
        public CSSEntry(CSSData o)
        {
            if (o != null)
            {
                Val = o;
                DefaultVal = o;
            }
            else
            {
                Val = new CSSData();
                DefaultVal = new CSSData();
            }
        }

        public CSSEntry(CSSData o, bool withBorder) : this(o)
        {
            this.withBorder = withBorder;
        }

        /// <summary>
        /// Reset shares the default instance rather than copying it. Any later change to Val
        /// through that reference also changes DefaultVal.
        /// </summary>
        public override void Reset()
        {
            Val = DefaultVal;
        }

        /// <summary>
        /// The signature has already been read by SettingsManager, so loading starts directly at
        /// the data. A default shared with Val gets its own object first, so it does not overwrite
        /// the current data.
        /// </summary>
        public override bool LoadFromStream(BinaryReader r)
        {
            if (Val == DefaultVal) DefaultVal = new CSSData();
            Val.LoadFromStream(r, withBorder);
            DefaultVal.LoadFromStream(r, withBorder);
            return true;
        }

        public override bool SaveToStream(BinaryWriter w)
        {
            w.Write(EntryFactory.CSSENTRY_BORDER_SIG_KEY);
            Val.SaveToStream(w);
            DefaultVal.SaveToStream(w);
            return true;
        }
    }
}
