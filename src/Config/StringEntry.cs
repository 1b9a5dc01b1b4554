/*
 * Configuration entry with a current and a default string. Both setters store the ToString of any
 * object. The stream form is a signature key followed by Val and DefaultVal.
 */
using System.IO;
using System.Windows.Forms;

namespace Ethos.Config {
	public class StringEntry : Entry {
		
		string Val;
		string DefaultVal;

		public override object GetVal() {
			return Val;
		}

		/// <summary>
		/// A null argument throws NullReferenceException from ToString.
		/// </summary>
		public override void SetVal(object o) {
			Val = o.ToString();
		}

		public override object GetDefaultVal() {
			return DefaultVal;
		}

		public override void SetDefaultVal(object o) {
			DefaultVal = o.ToString();
		}

		public StringEntry(string o) {
			Val = o;
			DefaultVal = o;
		}

		public override void Reset() {
			Val = DefaultVal;
		}

		/// <summary>
		/// Expects the caller to have read the signature key already, then reads Val before
		/// DefaultVal.
		/// </summary>
		public override bool LoadFromStream(BinaryReader r) {
			Val = r.ReadString();
			DefaultVal = r.ReadString();
			return true;
		}

		public override bool SaveToStream(BinaryWriter w) {
			w.Write(EntryFactory.STRINGENTRY_SIG_KEY);
			w.Write(Val);
			w.Write(DefaultVal);
			return true;
		}
	}
}
