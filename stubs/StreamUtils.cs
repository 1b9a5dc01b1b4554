// Replacement for the outside audio library: binary stream helpers.
using System.IO;

namespace ATL
{
    public class StreamUtils
    {
        public static char ReadOneByteChar(BinaryReader r)
        {
            return (char)r.ReadByte();
        }
    }
}
