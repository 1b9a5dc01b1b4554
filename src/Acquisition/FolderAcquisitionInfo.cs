/*
 * Describes one folder to scan: its path, whether subfolders are included (ACQ_*), how albums are
 * formed (FOLDER_MODE or TAGS_MODE), and a used flag. It can be read from and written to a binary
 * stream, and it gives display captions for the type and mode values.
 */
using System;
using System.IO;

namespace Ethos.Acquisition
{
    public class FolderAcquisitionInfo
    {
        public const int ACQ_NONE = 0;
        public const int ACQ_SIMPLE = 1;
        public const int ACQ_RECUR = 2;
        /// <summary>
        /// Values for AlbumDefMode, and indexes into modeCaptions.
        /// </summary>
        public const int FOLDER_MODE = 0;
        public const int TAGS_MODE = 1;

        public string Path;
        /// <summary>
        /// Only ACQ_RECUR makes a scan include subfolders, and Updater scans an ACQ_NONE folder
        /// like an ACQ_SIMPLE one.
        /// </summary>
        public Int32 AcquisitionType;
        public Int32 AlbumDefMode;
        public bool IsUsed;
        public Int32 Reserved;
        /// <summary>
        /// Indexed by the ACQ_* and mode constants, so GetTypeCaption and GetMethodCaption throw
        /// IndexOutOfRangeException for any other value.
        /// </summary>
        private static string[] typeCaptions = new string[] { "None", "Folder only", "Include subfolders" };
        private static string[] modeCaptions = new string[] { "From folders", "From tagging" };


        /// <summary>
        /// Reads the fields in exactly the order SaveToStream writes them. The two must change
        /// together, or saved data reads back wrong.
        /// </summary>
        public FolderAcquisitionInfo(BinaryReader r)
        {
            this.Path = r.ReadString();
            this.AcquisitionType = r.ReadInt32();
            this.AlbumDefMode = r.ReadInt32();
            this.IsUsed = r.ReadBoolean();
            this.Reserved = r.ReadInt32();
        }

        /// <summary>
        /// Leaves AcquisitionType at ACQ_NONE, IsUsed false and Reserved 0.
        /// </summary>
        public FolderAcquisitionInfo(String path, Int32 DefMode)
        {
            this.Path = path;
            this.AcquisitionType = ACQ_NONE;
            this.AlbumDefMode = DefMode;
        }

        public FolderAcquisitionInfo(String path, Int32 type, Int32 defMode, bool isUsed)
        {
            this.Path = path;
            this.AcquisitionType = type;
            this.AlbumDefMode = defMode;
            this.IsUsed = isUsed;
        }

        public static string GetTypeCaption(Int32 type)
        {
            return typeCaptions[type];
        }

        public static string GetMethodCaption(Int32 method)
        {
            return modeCaptions[method];
        }

        public override string ToString()
        {
            return Path;
        }

        public void SaveToStream(ref BinaryWriter w)
        {
            w.Write(this.Path);
            w.Write(this.AcquisitionType);
            w.Write(this.AlbumDefMode);
            w.Write(this.IsUsed);
            w.Write(this.Reserved);
        }
    }
}
