/*
 * Runs the acquisition core through TestEnv.Scan without any window, checking the returned album
 * list rather than the global catalog. Tracks come from MakeTrack, which always tags year 1999 and
 * genre Jazz. The tests cover folder albums, archives, playlists, cue sheets and a corrupt archive
 * that must not stop the rest of the scan, which is reported through the shared log.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Xunit;

namespace Ethos.Tests
{
	public class ScanTests
	{
		[Fact]
		public void ScannedFoldersGiveAlbumsWithTheTagsDurationAndSizeOfTheirFiles()
		{
			TestEnv.Start();
			string folder = TestEnv.NewFolder();
			string first = TestEnv.MakeTrack(Path.Combine(folder, "A", "01.mp3"), "Intro", "Band", "Debut", 1);
			TestEnv.MakeTrack(Path.Combine(folder, "B", "01.mp3"), "Outro", "Band", "Second", 1);

			IList<Album> albums = TestEnv.Scan(folder, true, 0);

			string root = Path.GetFileName(folder);
			// Subfolder albums are named "<scanned folder> - <subfolder>".
			Assert.Equal(new[] { root + " - A", root + " - B" }, albums.Select(a => a.Name).OrderBy(n => n));
			Album album = albums.Single(a => a.Name.EndsWith(" - A"));
			Track track = TestEnv.Tracks(album).Single();
			Assert.Equal("Intro", track.Title);
			Assert.Equal("Band", track.Artist);
			// 1999 and Jazz come from MakeTrack itself, not from its arguments.
			Assert.Equal(1999, track.Year);
			Assert.Equal("Jazz", track.Genre);
			Assert.Equal(1, track.TrackNumber);
			Assert.Equal(new FileInfo(first).Length, track.Size);
			// The copied silence lasts about one second. The range allows for rounding either way.
			Assert.InRange(track.Duration, 1, 2);
			Assert.True(track.Bitrate > 0);
			Assert.Equal("Band", album.Artist);
		}

		[Fact]
		public void ArchivesPlaylistsAndCueSheetsBecomeAlbums()
		{
			TestEnv.Start();
			string folder = TestEnv.NewFolder();
			string music = TestEnv.NewFolder();
			// The song sits outside the scanned folder, so it is reached only through the archive,
			// the playlist and the cue sheet.
			string song = TestEnv.MakeTrack(Path.Combine(music, "song.mp3"), "Song", "Singer", "Single", 1);
			using (ZipArchive zip = ZipFile.Open(Path.Combine(folder, "packed.zip"), ZipArchiveMode.Create))
				zip.CreateEntryFromFile(song, "cd1/packed.mp3");
			File.WriteAllText(Path.Combine(folder, "mix.m3u"), "#EXTM3U\n" + song + "\n");
			// A cue sheet with the album title Live and one track titled Opening.
			File.WriteAllText(Path.Combine(folder, "live.cue"), "TITLE \"Live\"\nFILE \"" + song + "\" MP3\n  TRACK 01 AUDIO\n    TITLE \"Opening\"\n    INDEX 01 00:00:00\n");

			IList<Album> albums = TestEnv.Scan(folder, false, 0);

			Album archive = albums.Single(a => a is Archive);
			// The archive track is expected to take its title from the entry's file name without
			// extension, not from its tag.
			Assert.Equal("packed", TestEnv.Tracks(archive).Single().Title);
			Assert.Equal("Song", TestEnv.Tracks(albums.Single(a => a.Name == "mix")).Single().Title);
			Assert.Equal("Opening", TestEnv.Tracks(albums.Single(a => a.Name == "Live")).Single().Title);
			// Exactly three albums: the zip, the m3u and the cue sheet.
			Assert.Equal(3, albums.Count);
		}

		[Fact]
		public void ACorruptArchiveLeavesOutOnlyItself()
		{
			TestEnv.Start();
			string folder = TestEnv.NewFolder();
			TestEnv.MakeTrack(Path.Combine(folder, "01.mp3"), "Intro", "Band", "Debut", 1);
			TestEnv.MakeTrack(Path.Combine(folder, "Live", "01.mp3"), "Outro", "Band", "Live", 1);
			string broken = Path.Combine(folder, "broken.zip");
			File.WriteAllText(broken, "not an archive");

			IList<Album> albums = TestEnv.Scan(folder, true, 0);

			string root = Path.GetFileName(folder);
			// The mp3 placed directly in the root gives an album named after the root alone. The
			// broken zip adds none.
			Assert.Equal(new[] { root, root + " - Live" }, albums.Select(a => a.Name).OrderBy(n => n));
			// The broken archive is logged as a warning naming its path.
			Assert.Contains(Ethos.Log.GetAllItems().Cast<ATL.Logging.Log.LogItem>(), i => i.Level == ATL.Logging.Log.LV_WARNING && i.Message.Contains(broken));
		}
	}
}
