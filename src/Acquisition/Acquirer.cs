/*
 * Finds what can become albums under a folder tree, then builds the albums.
 * BuildDependentTracksCache collects the track paths named by playlists and catalog data files.
 * DetectScannableElements walks the folders into one flat ArrayList and skips audio files already
 * in that cache. The list holds FolderInfo, Archive, playlist reader, catalog data reader and
 * picture FileInfo objects. PerformAcquisition turns it into Album objects in list order. The
 * ArrayLists are shared across recursive calls through ref, and read errors are written out and
 * skipped, not thrown.
 */
using System;
using System.Collections.Generic;
using ATL.PlaylistReaders;
using System.IO;
using ATL;
using System.ComponentModel;
using ATL.CatalogDataReaders;
using Ethos.ArchiveReaders;
using Ethos;

namespace Ethos.Acquisition
{
    public class Acquirer
    {
        /// <summary>
        /// Appends each path without duplicates: paths listed by each playlist (only when
        /// scan|playlist is 2), paths listed by each catalog data file (when scan|catalogData is
        /// nonzero), and the catalog data file's own path. Contains compares strings exactly, so a
        /// track is skipped later only if its FileInfo.FullName matches character for character.
        /// With recurseDirs, every subfolder at any depth is walked the same way.
        /// </summary>
        public static void BuildDependentTracksCache(ref System.Collections.ArrayList cache, string iPath, bool recurseDirs)
        {
            try
            {
                // Deal with files
                DirectoryInfo dir = new DirectoryInfo(iPath);
                FileInfo[] files = dir.GetFiles();
                IPlaylistReader plsReader;
                ICatalogDataReader catReader;

                foreach (FileInfo file in files)
                {
                    // Each file is read in its own try, so one file that fails is left out and the
                    // folder's other files and its subfolders are still read.
                    try
                    {
                        if (Ethos.IsPlaylistSupported(file.Extension) && Ethos.Settings.GetInt32("scan|playlist") == 2)
                        {
                            plsReader = PlaylistReaderFactory.GetInstance().GetPlaylistReader(file.FullName);
                            foreach (String track in plsReader.GetFiles())
                            {
                                if (!cache.Contains(track)) cache.Add(track);
                            }
                        }
                        if (Ethos.IsCatalogDataSupported(file.Extension) && Ethos.Settings.GetInt32("scan|catalogData") != 0)
                        {
                            catReader = CatalogDataReaderFactory.GetInstance().GetCatalogDataReader(file.FullName);
                            foreach (ATL.Track track in catReader.Tracks)
                            {
                                if (!cache.Contains(track.Path)) cache.Add(track.Path);
                            }
                            if (!cache.Contains(catReader.Path)) cache.Add(catReader.Path);
                        }
                    }
                    catch (Exception e)
                    {
                        System.Console.WriteLine(e.Message);
                    }
                }


                // Deal with folders
                if (recurseDirs)
                {
                    DirectoryInfo[] dirs = dir.GetDirectories();
                    foreach (DirectoryInfo subdir in dirs)
                    {
                        BuildDependentTracksCache(ref cache, subdir.FullName, true);
                    }
                }
            }
            catch (Exception e)
            {
                // A folder that cannot be listed stops the scan of this folder and its remaining
                // subfolders. It is only written to the console; the caller is not told.
                System.Console.WriteLine(e.Message);
                System.Console.WriteLine(e.StackTrace);
            }
        }

        /// <summary>
        /// Scans with an empty ignore list, so every audio file found goes to its folder's
        /// FolderInfo.
        /// </summary>
        public static void DetectScannableElements(ref System.Collections.ArrayList elements, string iPath, 
            bool recurseDirs, Int32 albumDefMode, int level)
        {
            System.Collections.ArrayList ignoreList = new System.Collections.ArrayList();
            DetectScannableElements(ref elements, ref ignoreList, iPath, recurseDirs, albumDefMode, level);
        }

        /// <summary>
        /// Appends to elements folder by folder. First come the folder's archives, playlists,
        /// pictures and catalog data readers as its files are met. Then comes its FolderInfo, if it
        /// had any uncached audio file. Then come all elements from its subfolders. level is 0 for
        /// the starting folder and grows by one per depth, and FolderInfo uses it to prefix parent
        /// folder names. A file that passes several tests is added once per matching category.
        /// </summary>
        public static void DetectScannableElements(ref System.Collections.ArrayList elements, ref System.Collections.ArrayList ignoreTracksCache, string iPath, 
            bool recurseDirs, Int32 albumsDefMode, int level)
        {
            FolderInfo folder = null;

            try
            {
                // Deal with Files
                DirectoryInfo dir = new DirectoryInfo(iPath);
                FileInfo[] files = dir.GetFiles();
                int i;

                foreach (FileInfo file in files)
                {
                    // Each file is read in its own try, so one file that fails is left out and the
                    // folder's other files and its subfolders are still scanned.
                    try
                    {
                        // Music files directly included in folder
                        if (Ethos.IsAudio(file.Extension) && !ignoreTracksCache.Contains(file.FullName))
                        {
                            // The FolderInfo is made on the first audio file that is not in the
                            // cache, so a folder with no such file adds no folder element.
                            if (folder == null) folder = new FolderInfo(iPath, level, albumsDefMode);
                            folder.AddFile(file.FullName);
                        }

                        // Archive
                        if (Ethos.IsArchive(file.Extension))
                        {
                            // Archive with supported content => "browsable" archive
                            if (Ethos.IsArchiveSupported(file.Extension))
                            {
                                IArchiveContentReader reader = ArchiveContentReaderFactory.GetInstance().GetArchiveContentReader(file.FullName);
                                IList<ArchiveContent> content = reader.ListContents();
                                // A supported archive is added once, as soon as its first audio
                                // entry is seen. An archive with no audio entry is not added at
                                // all.
                                for (i=0; i<content.Count; i++){
                                    if (Ethos.IsAudio(Path.GetExtension(content[i].FileName)))
                                    {
                                        elements.Add(new Archive(file.Name, file.FullName));
                                        break;
                                    }
                                }
                            }
                            // Non-supported archive => non-browsable archive
                            else
                            {
                                // An unsupported archive is added without looking inside, and
                                // PerformAcquisition then builds it with no tracks.
                                elements.Add(new Archive(file.Name, file.FullName));
                            }
                        }

                        // Playlist files present in folder
                        if (Ethos.IsPlaylistSupported(file.Extension) && Ethos.Settings.GetInt32("scan|playlist") != 0)
                        {
                            IPlaylistReader plsReader = PlaylistReaderFactory.GetInstance().GetPlaylistReader(file.FullName);
                            // The reader is stored, not read, and PerformAcquisition reads it
                            // later. Playlists are detected for any nonzero scan|playlist, but
                            // BuildDependentTracksCache reads them only at 2.
                            elements.Add(plsReader);
                        }

                        // Images
                        if (Ethos.IsImageSupported(file.Extension) && Ethos.Settings.GetBool("scan|detectPics"))
                        {
                            // Pictures are kept as FileInfo objects, and PerformAcquisition
                            // collects every FileInfo as a candidate cover.
                            elements.Add(file);
                        }

                        // Catalog Data files present in folder
                        if (Ethos.IsCatalogDataSupported(file.Extension) && Ethos.Settings.GetInt32("scan|catalogData") != 0)
                        {
                            ICatalogDataReader catReader = CatalogDataReaderFactory.GetInstance().GetCatalogDataReader(file.FullName);
                            elements.Add(catReader);
                        }
                    }
                    catch (Exception e)
                    {
                        // Elements this file added before the failure, such as an archive entry,
                        // stay in the list.
                        Ethos.Log.Warning("File [" + file.FullName + "] could not be read : " + e.Message);
                    }
                }

                // Added after the file loop and before recursion, so each folder's element follows
                // its other elements and precedes its subfolders' elements. TAGS_MODE grouping in
                // PerformAcquisition matches against albums built from earlier elements.
                if (folder != null) elements.Add(folder);

                // Deal with Folders
                if (recurseDirs)
                {
                    DirectoryInfo[] dirs = dir.GetDirectories();
                    foreach (DirectoryInfo subdir in dirs)
                    {
                        DetectScannableElements(ref elements, ref ignoreTracksCache, subdir.FullName, true, albumsDefMode, level + 1);
                    }
                }
            }
            catch (Exception e)
            {
                // A folder that cannot be listed ends its scan. Elements already appended stay in
                // the list.
                System.Console.WriteLine(e.Message);
                System.Console.WriteLine(e.StackTrace);
            }
        }

        /// <summary>
        /// Builds albums from the detected elements in list order and returns them all. A null or
        /// empty list gives an empty result. After each element it reports the albums made from
        /// that element through bw, with -1 as the progress value. Cancellation is checked before
        /// each element, and after a cancel the albums built so far are still cleaned up and
        /// returned. bw must have WorkerReportsProgress set, or ReportProgress throws.
        /// </summary>
        public static IList<Album> PerformAcquisition(ref System.Collections.ArrayList detectedElements, BackgroundWorker bw)
        {
            Boolean detectPics = Ethos.Settings.GetBool("scan|detectPics");
            Album alb;
            IList<Album> scannedAlbums = new List<Album>();
            IList<Album> results = new List<Album>();
            IList<String> picFiles = null;

            if (detectedElements == null || detectedElements.Count == 0) return results;

            // Populate cache of picture files
            if (detectPics)
            {
                // picFiles stays null when no picture was detected, which turns off every cover
                // search below.
                foreach (Object o in detectedElements)
                {
                    if (o is FileInfo)
                    {
                        if (picFiles == null) picFiles = new List<String>();
                        picFiles.Add(((FileInfo)o).FullName);
                    }
                }
            }
            // Start building
            foreach (Object o in detectedElements)
            {
                if (bw.CancellationPending) break;
                scannedAlbums.Clear();

                // Playlist file
                if (o is IPlaylistReader)
                {
                    IPlaylistReader plr = (IPlaylistReader)o;
                    Console.WriteLine("PL " + plr.Path);
                    // Null means the playlist listed no existing audio file, so no album is added
                    // for it.
                    alb = GetAlbumFromPLS(ref plr);
                    if (alb != null)
                    {
                        // Want to detect associated pictures so whose on top of the playlist file ?
                        if (detectPics && picFiles != null)
                        {
                            foreach (String s in picFiles)
                            {
                                // Takes the first picture whose folder path contains the
                                // playlist's folder path and whose name contains the album name,
                                // ignoring case. For example, /m/best.m3u gives an album named
                                // best, so /m/best-front.jpg matches.
                                if (Path.GetDirectoryName(s).IndexOf(Path.GetDirectoryName(alb.Path)) != -1 && Path.GetFileNameWithoutExtension(s).ToLower().IndexOf(alb.Name.ToLower()) != -1)
                                {
                                    alb.ImagePath = s;
                                    break;
                                }
                            }
                        }
                        scannedAlbums.Add(alb);
                        results.Add(alb);
                    }
                }

                // Archive file
                if (o is Archive)
                {
                    // The Archive element is itself the album. For a supported archive, each audio
                    // entry becomes a track at archive path + separator + entry name, titled by
                    // the entry name without extension and sized from the entry. With '/'
                    // separators, /m/x.zip with entry cd1/01.mp3 gives /m/x.zip/cd1/01.mp3, titled
                    // 01. UpdateStrategy.MissingTracksStrategy rebuilds the same path to find the
                    // entry again.
                    alb = (Archive)o;
                    Console.WriteLine("AR " + alb.Path);
                    if (Ethos.IsArchiveSupported(Path.GetExtension(alb.Path)))
                    {
                        IArchiveContentReader reader = ArchiveContentReaderFactory.GetInstance().GetArchiveContentReader(alb.Path);
                        IList<ArchiveContent> content = reader.ListContents();
                        foreach (ArchiveContent t in content)
                        {
                            if (Ethos.IsAudio(Path.GetExtension(t.FileName)))
                            {
                                Track track = new Track(alb, alb.Path + Path.DirectorySeparatorChar + t.FileName);
                                track.Title = Path.GetFileNameWithoutExtension(t.FileName);
                                track.Size = t.FileSize;
                                alb.AddTrack(track);
                            }
                        }
                    }
                    scannedAlbums.Add(alb);
                    results.Add(alb);
                }

                // Folder
                if (o is FolderInfo)
                {
                    // Any AlbumDefMode other than FOLDER_MODE or TAGS_MODE builds nothing from the
                    // folder.
                    switch (((FolderInfo)o).AlbumDefMode)
                    {
                        case FolderAcquisitionInfo.FOLDER_MODE:
                            // FOLDER_MODE makes one album per folder, named by FolderInfo.Name,
                            // with every file of the folder as a track.
                            alb = new Album(((FolderInfo)o).Name, ((FolderInfo)o).Path);
                            Console.WriteLine("FD " + alb.Path);
                            foreach (String s in (FolderInfo)o)
                            {
                                alb.AddTrack(s);
                            }
                            if (detectPics && picFiles != null)
                            {
                                foreach (String s in picFiles)
                                {
                                    // A separator is added to both sides, so /m/rock does not take
                                    // pictures from /m/rockabilly. IndexOf still lets pictures in
                                    // subfolders such as /m/rock/scans match. A picture accepted
                                    // by IsCover wins first; otherwise the first picture whose
                                    // name contains the album name, ignoring case, is used.
                                    if ((Path.GetDirectoryName(s) + Path.DirectorySeparatorChar).IndexOf(Path.GetFullPath(alb.Path).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar) != -1 && Ethos.IsCover(s))
                                    {
                                        alb.ImagePath = s;
                                        break;
                                    }
                                }
                                // Relies on ImagePath still being the empty string when the loop
                                // above found no cover.
                                if ("" == alb.ImagePath) // No image said to be the cover
                                {
                                    // Check for image with same name as the album, aka single cover mode
                                    foreach (String s in picFiles)
                                    {
                                        if ((Path.GetDirectoryName(s) + Path.DirectorySeparatorChar).IndexOf(Path.GetFullPath(alb.Path).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar) != -1 && Path.GetFileNameWithoutExtension(s).ToLower().IndexOf(alb.Name.ToLower()) != -1)
                                        {
                                            alb.ImagePath = s;
                                            break;
                                        }
                                    }
                                }
                            }
                            scannedAlbums.Add(alb);
                            results.Add(alb);
                            break;
                        case FolderAcquisitionInfo.TAGS_MODE:
                            // Each TAGS_MODE file becomes a parentless track. It joins the first
                            // album already in results with the same album identifier, whether
                            // that album came from this element or an earlier one, so files from
                            // different folders can share one album.
                            Track t = null;
                            foreach (String s in (FolderInfo)o)
                            {
                                Console.WriteLine("TAGFILE " + s);
                                t = new Track(null, s);
                                foreach (Album a in results)
                                {
                                    if (Ethos.Meta.GetAlbumMetaIdentifier(a) == Ethos.Meta.GetAlbumMetaIdentifier(t))
                                    {
                                        t.Parent = a;
                                        a.AddTrack(t);
                                        break;
                                    }
                                }
                                // With no match, a new album is named from the track's Album value
                                // and placed at the file's folder. Later files with the same
                                // identifier join it.
                                if (t.Parent == null)
                                {
                                    alb = new Album(t.Album, Path.GetDirectoryName(t.Path));
                                    alb.AddTrack(t);
                                    if (detectPics && picFiles != null)
                                    {
                                        foreach (String s2 in picFiles)
                                        {
                                            if ((Path.GetDirectoryName(s2) + Path.DirectorySeparatorChar).IndexOf(Path.GetFullPath(alb.Path).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar) != -1 && Path.GetFileNameWithoutExtension(s2).ToLower().IndexOf(alb.Name.ToLower()) != -1)
                                            {
                                                alb.ImagePath = s2;
                                                break;
                                            }
                                        }
                                    }
                                    // Only new albums go into scannedAlbums, so tracks added to an
                                    // existing album are not reported again.
                                    scannedAlbums.Add(alb);
                                    results.Add(alb);
                                }

                            }
                            break;
                    }
                }

                // Catalog Data
                if (o is ICatalogDataReader)
                {
                    ICatalogDataReader catReader = (ICatalogDataReader)o;
                    Console.WriteLine("CUE " + catReader.Path);
                    // A catalog data album is always added, even with no tracks, and its cover
                    // search matches the playlist one.
                    alb = GetAlbumFromCatalogData(ref catReader);
                    if (detectPics && picFiles != null)
                    {
                        foreach (String s in picFiles)
                        {
                            if (Path.GetDirectoryName(s).IndexOf(Path.GetDirectoryName(alb.Path)) != -1 && Path.GetFileNameWithoutExtension(s).ToLower().IndexOf(alb.Name.ToLower()) != -1)
                            {
                                alb.ImagePath = s;
                                break;
                            }
                        }
                    }
                    scannedAlbums.Add(alb);
                    results.Add(alb);
                }

                // Report progress 
                bw.ReportProgress(-1, new List<Album>(scannedAlbums));
            }

            // Clean everything
            foreach (Album a in results)
            {
                // Cleanup runs only once all elements are done, so TAGS_MODE albums have every
                // track first. It also runs after a cancel.
                a.Cleanup();
            }
            return results;
        }

        /// <summary>
        /// Makes an album named after the playlist file, with the playlist path as the album path.
        /// It holds every listed file that exists and has an audio extension. Missing files are
        /// logged, and existing non-audio files are skipped silently. Returns null when no track
        /// was added.
        /// </summary>
        public static Album GetAlbumFromPLS(ref IPlaylistReader theReader)
        {
            FileInfo file;
            Album album = new Album(Path.GetFileNameWithoutExtension(theReader.Path), theReader.Path);
            foreach (String t in theReader.GetFiles())
            {
                file = new FileInfo(t);
                if (file.Exists)
                {
                    if (Ethos.IsAudio(file.Extension))
                    {
                        album.AddTrack(t);
                    }
                }
                else
                {
                    Ethos.Log.Warning("Playlist [" + theReader.Path + "] > the following file does not exist : " + t);
                }
            }
            if (album.NbTracks > 0) return album; else return null;
        }

        /// <summary>
        /// Makes an album titled by the reader's Title, with the catalog data file as its path, and
        /// wraps each reader track in a Track. It never returns null, even with no tracks.
        /// </summary>
        public static Album GetAlbumFromCatalogData(ref ICatalogDataReader theReader)
        {
            Album album = new Album(theReader.Title, theReader.Path);
            Track track;
            foreach (ATL.Track t in theReader.Tracks)
            {
                track = new Track(t);
                album.AddTrack(track);
            }
            return album;
        }
    }
}
