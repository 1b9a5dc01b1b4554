/*
 * Base exporter: MainFile returns an empty name and Export reports failure unless a subclass
 * overrides them.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace Ethos
{
    public class Exporter
    {
        public virtual String MainFile()
        {
            return "";
        }

        public virtual Boolean Export(ref ProgressBar iProgressBar, ref ArrayList askedAlbums, ref ArrayList askedTracks, Boolean considerTracks)
        {
            return false;
        }
    }
}
