// Replacement for the outside audio library: a named file format and its extensions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace ATL
{
    public class Format : IEnumerable
    {
        protected string fName;
        protected int fID;
        // Keys are the extensions (with the dot), compared case-insensitively
        protected IDictionary<string, int> extList;
        protected bool fReadable;

        public Format()
        {
            init("");
        }

        protected void init(string iName)
        {
            fName = iName;
            fID = 0;
            fReadable = true;
            extList = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        }

        protected void copyFrom(Format iFormat)
        {
            fName = iFormat.fName;
            fID = iFormat.fID;
            fReadable = iFormat.fReadable;
            extList = new Dictionary<string, int>(iFormat.extList, StringComparer.OrdinalIgnoreCase);
        }

        public string Name
        {
            get { return fName; }
            set { fName = value; }
        }

        public int ID
        {
            get { return fID; }
            set { fID = value; }
        }

        public bool Readable
        {
            get { return fReadable; }
            set { fReadable = value; }
        }

        public void AddExtension(string ext)
        {
            if (!extList.ContainsKey(ext)) extList.Add(ext, 0);
        }

        public bool IsValidExtension(string ext)
        {
            return extList.ContainsKey(ext);
        }

        public IEnumerator GetEnumerator()
        {
            return extList.Keys.GetEnumerator();
        }
    }
}
