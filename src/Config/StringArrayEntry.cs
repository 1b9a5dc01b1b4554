/*
 * Configuration entry holding a current and a default list of strings. The setters and Reset copy
 * lists instead of sharing them. The stream form is a signature key, then each list as a count
 * followed by its strings.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Ethos.Config {
	public class StringArrayEntry : Entry {
		
		IList<string> Val;
		IList<string> DefaultVal;

		public override object GetVal() {
			return Val;
		}

		/// <summary>
		/// Takes an IList&lt;string&gt;, which is copied, or an ArrayList that is empty or whose
		/// first item is a string; anything else is ignored and Val stays as it was.
		/// </summary>
		public override void SetVal(object o) {
			if (o is IList<string>)
				Val = new List<string>((IList<string>)o);
			else if (o is System.Collections.ArrayList)
				if(((ArrayList)o).Count == 0 || ((ArrayList)o)[0] is string) {
					Val = new List<string>();
					foreach (string s in ((ArrayList)o))
						Val.Add(s);
				}
		}

		public override object GetDefaultVal() {
			return DefaultVal;
		}

		public override void SetDefaultVal(object o) {
			if (o is IList<string>)
				DefaultVal = new List<string>((IList<string>)o);
			else if (o is System.Collections.ArrayList)
				if(((ArrayList)o).Count == 0 || ((ArrayList)o)[0] is string) {
					DefaultVal = new List<string>();
					foreach (string s in ((ArrayList)o))
						DefaultVal.Add(s);
				}
		}

		/// <summary>
		/// Whatever the argument, Val and DefaultVal end up as distinct lists with the same
		/// contents.
		/// </summary>
		public StringArrayEntry(IList<string> o) {
			if (o != null) {
				if(o.Count > 0) {
					Val = new List<string>(o);
					DefaultVal = new List<string>(o);
				} else {
					Val = new List<string>();
					DefaultVal = new List<string>();
				}
			} else {
				Val = new List<string>();
				DefaultVal = new List<string>();
			}
		}

		public override void Reset() {
			// Val gets a copy, so later edits to Val leave the default as it is.
			Val = new List<string>(DefaultVal);
		}

		/// <summary>
		/// Reads Val's count and items, then DefaultVal's, mirroring SaveToStream after the
		/// signature has been read elsewhere.
		/// </summary>
		public override bool LoadFromStream(BinaryReader r) {
			Val.Clear();
			DefaultVal.Clear();
			int n = r.ReadInt32();
			for (int i = 0; i < n; i++){
				Val.Add(r.ReadString());
			}
			n = r.ReadInt32();
			for (int i = 0; i < n; i++){
				DefaultVal.Add(r.ReadString());
			}				
			return true;
		}

		public override bool SaveToStream(BinaryWriter w) {
			w.Write(EntryFactory.STRINGARRAYENTRY_SIG_KEY);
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
