/*
 * Fallback reader with no contents: each call returns a new empty list, so callers can treat
 * unsupported archives like empty ones.
 */
using System.Collections;
using System.Collections.Generic;

namespace Ethos.ArchiveReaders.BinaryLogic
{
    public class DummyReader : IArchiveContentReader
    {
        public IList<ArchiveContent> ListContents()
        {
            return new List<ArchiveContent>();
        }

        public IList<string> UnarchiveContents()
        {
            return new List<string>();
        }
    }
}
