/*
 * Contract for readers that list an archive's entries and unarchive them.
 */
using System;
using System.Collections.Generic;

namespace Ethos.ArchiveReaders
{
    public interface IArchiveContentReader
    {
        IList<ArchiveContent> ListContents();
        IList<String> UnarchiveContents();
    }
}
