/*
 * Sizes an album as one file on disk, the file at Path, reporting 0 when no file exists there;
 * metadata, tracks and stream layout all come from Album.
 */
using System;
using System.IO;

namespace Ethos {
	public class Archive : Album {
		public const int ARCHIVE_HEADER = 2;

		public override Int64 TotalSize {
			get {
				Int64 size = 0;
				FileInfo f = new FileInfo(this.Path);

				if (f.Exists) {
					size = f.Length;
				}
				return size;
			}
		}

		public Archive() {
			ResetData();
		}

		public Archive(string iNom, string iPath) : base(iNom, iPath) {
			ResetData();
		}
	}
}
