/*
 * Base record for catalog folders, holding ID, Path and Name plus virtual size and stream hooks
 * that Album and Archive override. Only Album instances draw an ID from the catalog. The binary
 * form here is ID, Path, Name, which subclasses extend after calling the base.
 */
using System.IO;
using System.Collections;
using static Ethos.Ethos;


namespace Ethos {
	public class Folder : IEnumerable {
		public const int FOLDER_HEADER = 0;
		public long ID;
		public string Path;
		public string Name;

		public Folder() {}
		public Folder(string iName, string iPath) {
			// Tested on the runtime type, so Album and Archive constructors chaining here get a
			// fresh catalog ID while a plain Folder gets 0.
			if (this is Album) {
				ID = TheCatalog.GetNextFolderID();
			} else {
				ID = 0;
			}
			Name = iName;
			Path = iPath;
		}

		/// <summary>
		/// Album adds a public GetEnumerator over its tracks; this explicit member is what callers
		/// reach through the IEnumerable interface.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator() {
			return null;
		}
		
		public virtual long TotalSize {
			get {
				return 0;
			}
		}

		public virtual void SaveToStream(BinaryWriter w) {
			w.Write(ID);
			w.Write(Path);
			w.Write(Name);
		}

		public virtual void LoadFromStream(int version, BinaryReader r, Catalog theCatalog) {
			ID = r.ReadInt64();
			Path = r.ReadString();
			Name = r.ReadString();
		}
	}
}
