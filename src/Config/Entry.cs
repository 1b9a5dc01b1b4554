/*
 * Base for settings values: a current and a default value, Reset back to the default, and stream
 * save and load. Saving writes the signature that loading expects to have been read already.
 */
using System;
using System.IO;

namespace Ethos.Config
{
    public abstract class Entry
    {
        public abstract object GetVal();
        public abstract void SetVal(Object o);
        public abstract object GetDefaultVal();
        public abstract void SetDefaultVal(Object o);
        public abstract void Reset();
        public abstract bool LoadFromStream(BinaryReader r);
        public abstract bool SaveToStream(BinaryWriter w);
    }
}
