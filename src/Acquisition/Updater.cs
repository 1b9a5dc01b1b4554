/*
 * Rescans the configured folders and reconciles the result with the catalog. The Updater
 * constructor runs the whole scan once and keeps the scanned albums. Each Count and Update method
 * pair then runs the same UpdateStrategy check for one album or for the catalog. The delegate
 * passed either counts hits or changes the catalog and reports through the BackgroundWorker.
 * currentEntity is set before every check so the delegates know which album they act on, and each
 * Count method resets counter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ATL.PlaylistReaders;
using System.IO;
using ATL.CatalogDataReaders;
using Ethos.ArchiveReaders;
using Ethos;

namespace Ethos.Acquisition
{
    public class UpdateInfo
    {
        private object m_entity;
        private int m_type;

        public object Entity { get { return m_entity; } }
        public int UpdateType { get { return m_type; } }

        public UpdateInfo(object entity, int type)
        {
            m_entity = entity;
            m_type = type;
        }
    }

    public class Updater
    {
        /// <summary>
        /// When true, adding a new album also adds tracks that the album lacks from scanned albums
        /// with the same identifier.
        /// </summary>
        public bool NewTracksOnNewAlbums { get { return newTracksWithAlbums; } set { newTracksWithAlbums = value; } }

        private UpdateStrategy theStrategy;
        private object currentEntity;
        private int counter;
        private IList<Album> scannedAlbums;
        private bool newTracksWithAlbums = true;
        private BackgroundWorker bw;

        /// <summary>
        /// Builds the ignore cache only when scan|playlist or scan|catalogData is 2. It then
        /// detects elements in each folder, reports their count as the progress value and builds
        /// the albums. A cancel stops the folder loops, and PerformAcquisition then returns before
        /// building anything.
        /// </summary>
        public Updater(System.Collections.ArrayList foldersToScan, BackgroundWorker bw)
        {
            this.bw = bw;
            System.Collections.ArrayList scannable = new System.Collections.ArrayList();
            // Cache used when scanning dependent files (playlist, catdata), when cat data files are present inside folders to be scanned
            System.Collections.ArrayList ignoreTracksCache = new System.Collections.ArrayList();

            if (Ethos.Settings.GetInt32("scan|playlist") == 2 || Ethos.Settings.GetInt32("scan|catalogData") == 2)
            {
                foreach (FolderAcquisitionInfo fai in foldersToScan)
                {
                    if (bw.CancellationPending) break;
                    Acquirer.BuildDependentTracksCache(ref ignoreTracksCache, fai.Path, (fai.AcquisitionType == FolderAcquisitionInfo.ACQ_RECUR));
                }
            }

            foreach (FolderAcquisitionInfo fai in foldersToScan)
            {
                if (bw.CancellationPending) break; 
                // level starts at 0 for each configured folder, so album names carry parent names
                // relative to that folder.
                Acquirer.DetectScannableElements(ref scannable, ref ignoreTracksCache, fai.Path, (fai.AcquisitionType == FolderAcquisitionInfo.ACQ_RECUR), fai.AlbumDefMode, 0);
            }

            // The element count is passed as the percentage value, so it can exceed 100.
            bw.ReportProgress(scannable.Count);

            scannedAlbums = Acquirer.PerformAcquisition(ref scannable, bw);
            theStrategy = new UpdateStrategy();
        }


        // *********************************************************************************** Delegates
        private void countDelegate(Object o)
        {
            counter++;
        }

        /// <summary>
        /// Retires a missing track. o is the Track, and currentEntity is its album, used for the
        /// message.
        /// </summary>
        private void missingTracksDelegate(Object o)
        {
            ((Track)o).Retire();
            bw.ReportProgress( -1, ((Album)currentEntity).Name + " - Track removed : " + ((Track)o).Title);
            Ethos.TheCatalog.HasBeenModified = true;
        }

        /// <summary>
        /// Called with null. It acts on currentEntity, the album with no scanned counterpart.
        /// </summary>
        private void missingFolderDelegate(Object o)
        {
            ((Album)currentEntity).Retire();
            bw.ReportProgress( -1, ((Album)currentEntity).Name + " - Folder \"" + ((Album)currentEntity).Path + "\" changed or deleted -> album removed");
            Ethos.TheCatalog.HasBeenModified = true;
        }

        /// <summary>
        /// Receives a track path string, adds it to currentEntity and reports the new track's
        /// title.
        /// </summary>
        private void newTracksDelegate(Object o)
        {
            Track t = ((Album)currentEntity).AddTrack((String)o);
            bw.ReportProgress( -1, ((Album)currentEntity).Name + " - New track added : " + t.Title);
            Ethos.TheCatalog.HasBeenModified = true;
        }

        private void updatedTracksDelegate(Object o)
        {
            ((Track)o).Update();
            bw.ReportProgress( -1, ((Album)currentEntity).Name + " - Track updated : " + ((Track)o).Title);
            Ethos.TheCatalog.HasBeenModified = true;
        }

        /// <summary>
        /// Adds a scanned album to the global catalog. UpdateNewTracks moves currentEntity to this
        /// album, and Cleanup runs again after any tracks are added.
        /// </summary>
        private void newAlbumsDelegate(Object o)
        {
            Ethos.TheCatalog.AddAlbum((Album)o);
            bw.ReportProgress( -1, "New Album added : " + ((Album)o).Name);
            if (newTracksWithAlbums)
            {
                // Adding any new track in the album
                UpdateNewTracks((Album)o);
            }
            ((Album)o).Cleanup();
            Ethos.TheCatalog.HasBeenModified = true;
        }

        // *********************************************************************************** Public Methods
        public int CountMissingTracks(Album theAlbum)
        {
            // Each Count method resets counter and runs its strategy with countDelegate. The count
            // equals the number of calls the matching Update method's delegate would get on the
            // same data.
            counter = 0;
            currentEntity = theAlbum;
            theStrategy.MissingTracksStrategy(ref theAlbum, this.countDelegate);
            return counter;
        }

        public void UpdateMissingTracks(Album theAlbum)
        {
            currentEntity = theAlbum;
            theStrategy.MissingTracksStrategy(ref theAlbum, this.missingTracksDelegate);
        }
        public int CountMissingAlbum(Album theAlbum)
        {
            counter = 0;
            currentEntity = theAlbum;
            theStrategy.MissingAlbumStrategy(ref scannedAlbums, ref theAlbum, this.countDelegate);
            return counter;
        }

        public void UpdateMissingAlbum(Album theAlbum)
        {
            currentEntity = theAlbum;
            theStrategy.MissingAlbumStrategy(ref scannedAlbums, ref theAlbum, this.missingFolderDelegate);
        }

        public int CountNewTracks(Album theAlbum)
        {
            counter = 0;
            currentEntity = theAlbum;
            theStrategy.NewTracksStrategy(ref scannedAlbums, ref theAlbum, this.countDelegate);
            return counter;
        }

        public void UpdateNewTracks(Album theAlbum)
        {
            currentEntity = theAlbum;
            theStrategy.NewTracksStrategy(ref scannedAlbums, ref theAlbum, this.newTracksDelegate);
        }

        public int CountUpdatedTracks(Album theAlbum)
        {
            counter = 0;
            currentEntity = theAlbum;
            theStrategy.UpdatedTracksStrategy(ref theAlbum, this.countDelegate);
            return counter;
        }

        public void UpdateUpdatedTracks(Album theAlbum)
        {
            currentEntity = theAlbum;
            theStrategy.UpdatedTracksStrategy(ref theAlbum, this.updatedTracksDelegate);
        }

        public int CountNewAlbums(Catalog theCatalog, String folder)
        {
            counter = 0;
            // The catalog, not an album, becomes currentEntity; newAlbumsDelegate takes the album
            // from its argument instead.
            currentEntity = theCatalog;
            theStrategy.NewAlbumsStrategy(ref scannedAlbums, ref theCatalog, folder, this.countDelegate);
            return counter;
        }

        public void UpdateNewAlbums(Catalog theCatalog, String folder)
        {
            currentEntity = theCatalog;
            theStrategy.NewAlbumsStrategy(ref scannedAlbums, ref theCatalog, folder, this.newAlbumsDelegate);
        }
    }

    /***********************************************************************************
     * Strategy classes
     **********************************************************************************/
    public class UpdateStrategy
    {
        /// <summary>
        /// Every strategy reports each hit by calling the delegate once with the object concerned.
        /// </summary>
        public delegate void GenericDelegate(Object o);

        /// <summary>
        /// Calls the delegate for each track whose file no longer exists. For a track inside an
        /// archive, the archive is listed again for each track. The entry path is rebuilt as
        /// archive path + separator + entry name, the same way Acquirer built it, and the match is
        /// exact and case-sensitive.
        /// </summary>
        public void MissingTracksStrategy(ref Album a, GenericDelegate theDelegate)
        {
            foreach (Track t in a)
            {
                if (t.Parent is Archive)
                {
                    IArchiveContentReader reader = ArchiveContentReaderFactory.GetInstance().GetArchiveContentReader(t.Parent.Path);
                    IList<ArchiveContent> content = reader.ListContents();
                    bool found = false;
                    foreach (ArchiveContent ac in content)
                    {
                        found = t.Parent.Path + Path.DirectorySeparatorChar + ac.FileName == t.Path;
                        if (found) break;
                    }
                    if (!found)
                    {
                        theDelegate.Invoke(t);
                    }
                }
                else
                {
                    if (!File.Exists(t.Path))
                    {
                        theDelegate.Invoke(t);
                    }
                }
            }
        }

        /// <summary>
        /// Calls the delegate once, with null, when no scanned album has a's album identifier.
        /// Scanned albums from every configured folder count.
        /// </summary>
        public void MissingAlbumStrategy(ref IList<Album> scannedAlbums, ref Album a, GenericDelegate theDelegate)
        {
            bool found = false;
            foreach (Album scannedAlbum in scannedAlbums)
            {
                if (Ethos.Meta.GetAlbumMetaIdentifier(a) == Ethos.Meta.GetAlbumMetaIdentifier(scannedAlbum))
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                theDelegate.Invoke(null);
            }
        }

        /// <summary>
        /// For every scanned album that shares a's identifier, passes the path of each of its
        /// tracks that a lacks, comparing paths without regard to case.
        /// </summary>
        public void NewTracksStrategy(ref IList<Album> scannedAlbums, ref Album a, GenericDelegate theDelegate)
        {
            bool found = false;
            foreach (Album scannedAlbum in scannedAlbums)
            {
                if (Ethos.Meta.GetAlbumMetaIdentifier(a) == Ethos.Meta.GetAlbumMetaIdentifier(scannedAlbum))
                {
                    foreach (Track track in scannedAlbum)
                    {
                        found = false;
                        foreach (Track trackInAlbumInCatalog in a)
                        {
                            if (trackInAlbumInCatalog.Path.ToLower() == track.Path.ToLower())
                            {
                                found = true;
                            }
                        }
                        if (!found)
                        {
                            theDelegate.Invoke(track.Path);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calls the delegate for tracks whose file write time differs, earlier or later, from
        /// track.LastModified. For a folder album, only audio files directly in the folder are
        /// checked; for a playlist album, only the listed files that exist. Archive albums and any
        /// other file get no check, and path matching here is case-sensitive.
        /// </summary>
        public void UpdatedTracksStrategy(ref Album a, GenericDelegate theDelegate)
        {
            // Path = folder path >>> Rescan folder
            if (Directory.Exists(a.Path))
            {
                DirectoryInfo dir = new DirectoryInfo(a.Path);
                FileInfo[] files = dir.GetFiles();

                     
                foreach (FileInfo file in files)
                {
                    if (Ethos.IsAudio(file.Extension))
                    {
                        // Scan retained files
                        foreach (Track track in a)
                        {
                            if (track.Path == file.FullName)
                            {
                                if (file.LastWriteTime.Ticks != track.LastModified)
                                {
                                    theDelegate.Invoke(track);
                                }
                            }
                        }
                            
                    }
                }
            }
            // Path = playlist file >>> Rescan associated tracks
            if (File.Exists(a.Path))
            {
                String extension = Path.GetExtension(a.Path);

                if (Ethos.IsArchiveSupported(extension))
                {
                    return;
                }

                if (Ethos.IsPlaylistSupported(extension))
                {
                    IPlaylistReader plsReader = PlaylistReaderFactory.GetInstance().GetPlaylistReader(a.Path);
                    foreach (String s in plsReader.GetFiles())
                    {
                        if (File.Exists(s) && Ethos.IsAudio(Path.GetExtension(s)))
                        {
                            foreach (Track track in a)
                            {
                                if (track.Path == s)
                                {
                                    FileInfo file = new FileInfo(s);
                                    if (file.LastWriteTime.Ticks != track.LastModified)
                                    {
                                        theDelegate.Invoke(track);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passes each scanned album whose identifier no catalog album has and whose path lies
        /// inside folder. A separator is added to both sides, so with folder /m/rock an album at
        /// /m/rock/a or at /m/rock itself passes, and one at /m/rockabilly/x does not.
        /// </summary>
        public void NewAlbumsStrategy(ref IList<Album> scannedAlbums, ref Catalog c, String folder, GenericDelegate theDelegate)
        {
            bool found;
            foreach (Album scannedAlbum in scannedAlbums)
            {
                found = false;
                foreach (Album a in c)
                {
                    if (Ethos.Meta.GetAlbumMetaIdentifier(a) == Ethos.Meta.GetAlbumMetaIdentifier(scannedAlbum))
                    {
                        found = true;
                        break;
                    }
                }
                if (!found && (scannedAlbum.Path + Path.DirectorySeparatorChar).StartsWith(folder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar))
                {
                    theDelegate.Invoke(scannedAlbum);
                }
            }
        }
    }
}
