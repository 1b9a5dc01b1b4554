/*
 * Configuration entry holding a current and a default list of 64-bit integers. The setters and
 * Reset copy lists rather than sharing them, so the two never alias. SaveToStream writes a
 * signature key, then each list as a count followed by Int64 values.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Ethos.Config {
	public class LongArrayEntry : Entry {
		
		IList<long> Val;
		IList<long> DefaultVal;

		/// <summary>
		/// Returns the live list, so a caller's edits change the stored value directly.
		/// </summary>
		public override object GetVal() {
			return Val;
		}

		/// <summary>
		/// Accepts an IList&lt;long&gt;, which is copied, or an ArrayList that is empty or starts
		/// with a long; any other argument leaves Val unchanged without error.
		/// </summary>
		public override void SetVal(object o) {
			if (o is IList<long>)
				Val = new List<long>((IList<long>)o);
			else if (o is System.Collections.ArrayList)
				if(((ArrayList)o).Count == 0 || ((ArrayList)o)[0] is long) {
					Val = new List<long>();
					foreach (long s in ((ArrayList)o))
						Val.Add(s);
				}
		}

		public override object GetDefaultVal() {
			return DefaultVal;
		}

		public override void SetDefaultVal(object o) {
			if (o is IList<long>)
				DefaultVal = new List<long>((IList<long>)o);
			else if (o is System.Collections.ArrayList)
				if(((ArrayList)o).Count == 0 || ((ArrayList)o)[0] is long) {
					DefaultVal = new List<long>();
					foreach (long s in ((ArrayList)o))
						DefaultVal.Add(s);
				}
		}

		/// <summary>
		/// Null, empty and non-empty arguments all end with two separate lists, so edits to Val
		/// never reach DefaultVal.
		/// </summary>
		public LongArrayEntry(IList<long> o) {
			if (o != null) {
				if(o.Count > 0) {
					Val = new List<long>(o);
					DefaultVal = new List<long>(o);
				} else {
					Val = new List<long>();
					DefaultVal = new List<long>();
				}
			} else {
				Val = new List<long>();
				DefaultVal = new List<long>();
			}
		}

		public override void Reset() {
			// Val gets a copy, so later edits to Val leave the default as it is.
			Val = new List<long>(DefaultVal);
		}

		/// <summary>
		/// Starts at the first count, so the caller must already have consumed the signature key
		/// that SaveToStream writes.
		/// </summary>
		public override bool LoadFromStream(BinaryReader r) {
			Val.Clear();
			DefaultVal.Clear();
			int n = r.ReadInt32();
			for (int i = 0; i < n; i++){
				Val.Add(r.ReadInt64());
			}
			n = r.ReadInt32();
			for (int i = 0; i < n; i++){
				DefaultVal.Add(r.ReadInt64());
			}				
			return true;
		}

		public override bool SaveToStream(BinaryWriter w) {
			w.Write(EntryFactory.LONGARRAYENTRY_SIG_KEY);
			w.Write(Val.Count);
			for (int i = 0; i < Val.Count; i++)
				w.Write(Val[i]);
			w.Write(DefaultVal.Count);
			for (int i = 0; i < DefaultVal.Count; i++)
				w.Write(DefaultVal[i]);
			return true;
		}
	}
}
