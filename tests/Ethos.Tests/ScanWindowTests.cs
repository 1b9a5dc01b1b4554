/*
 * Drives AcquisitionForm as a user does, against an empty catalog that the constructor installs
 * and Dispose replaces with the one in place before. Mark walks the BrowseView tree from the
 * filesystem root down to a folder before pressing a marking button. Import fills the window's
 * private playlist dialog and calls its FileOk handler by reflection, so no modal dialog opens.
 * ScanAndExit presses SaveBtn and pumps messages for up to 30 seconds until the window hides. Each
 * test then reads the albums now in Ethos.TheCatalog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Ethos.Acquisition;
using Ethos.GUI;
using SharpCompress.Common;
using SharpCompress.Writers;
using Xunit;

namespace Ethos.Tests
{
	/// <summary>
	/// The scan window driven as a user does: folders marked in its tree, "Find files", "Import files from playlist...",
	/// "Scan && Exit"; each test fills a catalog of its own
	/// </summary>
	public class ScanWindowTests : IDisposable
	{
		/// <summary>
		/// The catalog in place before the test, restored by Dispose.
		/// </summary>
		private readonly Catalog previous;

		public ScanWindowTests()
		{
			TestEnv.Start();
			previous = Ethos.TheCatalog;
			Ethos.TheCatalog = new Catalog();
		}

		public void Dispose()
		{
			Ethos.TheCatalog = previous;
		}

		private static AcquisitionForm Open()
		{
			AcquisitionForm form = new AcquisitionForm();
			form.Show();
			// Lets pending window messages be handled before the test starts pressing buttons.
			Application.DoEvents();
			return form;
		}

		private static void Press(Form form, string button)
		{
			((Button)form.Controls.Find(button, true)[0]).PerformClick();
			Application.DoEvents();
		}

		/// <summary>
		/// Opens the tree from the drive down to folder, selects it and presses button (SimpleAcqBtn, RecurAcqBtn or NoAcqBtn)
		/// </summary>
		private static void Mark(Form form, string folder, string button)
		{
			TreeView tree = (TreeView)form.Controls.Find("BrowseView", true)[0];
			List<string> chain = new List<string>();
			// Builds the path from the root down. For "/tmp/x" it gives "/", "/tmp", "/tmp/x",
			// ending because GetDirectoryName of the root is null.
			for (string p = folder; p != null; p = Path.GetDirectoryName(p)) chain.Insert(0, p);
			TreeNodeCollection nodes = tree.Nodes;
			TreeNode node = null;
			foreach (string p in chain)
			{
				// Nodes are matched on the Path of their FolderAcquisitionInfo tag. First throws
				// if a level is missing from the tree.
				node = nodes.Cast<TreeNode>().First(n => n.Tag != null && ((FolderAcquisitionInfo)n.Tag).Path == p);
				// Each level is expanded before its child Nodes are read, as a user opens the
				// tree.
				node.Expand();
				nodes = node.Nodes;
			}
			tree.SelectedNode = node;
			Press(form, button);
		}

		/// <summary>
		/// The playlist dialog's file name typed in, then its OK
		/// </summary>
		private static void Import(AcquisitionForm form, string playlist)
		{
			BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
			// The field and handler names must match the form's private members, or GetField or
			// GetMethod returns null.
			OpenFileDialog dialog = (OpenFileDialog)typeof(AcquisitionForm).GetField("playlistOpenDlg", flags).GetValue(form);
			dialog.FileName = playlist;
			// A fresh CancelEventArgs has Cancel false, as when the user presses OK.
			typeof(AcquisitionForm).GetMethod("playlistOpenDlg_FileOk", flags).Invoke(form, new object[] { dialog, new CancelEventArgs() });
		}

		/// <summary>
		/// "Scan && Exit", then waits for the worker until the window hides
		/// </summary>
		private static void ScanAndExit(Form form)
		{
			// SaveBtn is the "Scan && Exit" button.
			Press(form, "SaveBtn");
			DateTime end = DateTime.Now.AddSeconds(30);
			while (form.Visible && DateTime.Now < end)
			{
				Application.DoEvents();
				// The short sleep keeps the wait from spinning while the worker runs.
				Thread.Sleep(10);
			}
		}

		private static List<Album> Albums()
		{
			return Ethos.TheCatalog.Cast<Album>().ToList();
		}

		[Fact]
		public void ScanningMarkedFoldersPutsAnAlbumPerFolderWithItsTracksAndCoverIntoTheCatalog()
		{
			string folder = TestEnv.NewFolder();
			string first = TestEnv.MakeTrack(Path.Combine(folder, "A", "01.mp3"), "Intro", "Band", "Debut", 1);
			TestEnv.MakeTrack(Path.Combine(folder, "B", "01.mp3"), "Outro", "Band", "Second", 1);
			string cover = Path.Combine(folder, "A", "cover.jpg");
			// The cover file is placed in folder A only, so only album A is expected to use it.
			File.WriteAllBytes(cover, new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 });

			using (AcquisitionForm form = Open())
			{
				// Marked recursively so that subfolders A and B each become an album.
				Mark(form, folder, "RecurAcqBtn");
				Press(form, "AcquireBtn");
				ScanAndExit(form);
				// The window hides once the scan succeeds.
				Assert.False(form.Visible);
			}

			string root = Path.GetFileName(folder);
			Assert.Equal(new[] { root + " - A", root + " - B" }, Albums().Select(a => a.Name).OrderBy(n => n));
			Album album = Albums().Single(a => a.Name == root + " - A");
			Track track = TestEnv.Tracks(album).Single();
			Assert.Equal("Intro", track.Title);
			Assert.Equal(new FileInfo(first).Length, track.Size);
			Assert.InRange(track.Duration, 1, 2);
			Assert.Equal(cover, album.ImagePath);
			// Acquisition of the album is logged under its exact name.
			Assert.Contains(Ethos.Log.GetAllItems().Cast<ATL.Logging.Log.LogItem>(), i => i.Message == "New album acquired : " + album.Name);
		}

		[Fact]
		public void ScanningAFolderWithAZipAndATarGzGivesArchiveAlbumsOfTheirAudioFiles()
		{
			string folder = TestEnv.NewFolder();
			string song = TestEnv.MakeTrack(Path.Combine(TestEnv.NewFolder(), "song.mp3"), "Song", "Singer", "Single", 1);
			using (ZipArchive zip = ZipFile.Open(Path.Combine(folder, "packed.zip"), ZipArchiveMode.Create))
			{
				zip.CreateEntryFromFile(song, "cd1/zipped.mp3");
				// The same mp3 bytes stored under a .txt name must not become a track, so Single
				// below sees only the .mp3 entry.
				zip.CreateEntryFromFile(song, "readme.txt");
			}
			// A gzipped tar written with SharpCompress, holding one mp3 under a subfolder.
			using (Stream output = File.Create(Path.Combine(folder, "bundle.tar.gz")))
			using (IWriter tar = WriterFactory.Open(output, ArchiveType.Tar, new WriterOptions(CompressionType.GZip)))
			using (Stream input = File.OpenRead(song))
				tar.Write("bundle/tarred.mp3", input, DateTime.Now);

			using (AcquisitionForm form = Open())
			{
				Mark(form, folder, "SimpleAcqBtn");
				Press(form, "AcquireBtn");
				ScanAndExit(form);
			}

			// The marked folder has no loose audio files, so both albums come from the archives.
			Assert.All(Albums(), a => Assert.IsType<Archive>(a));
			// Archive albums keep the full file name with its extension, unlike playlist albums.
			Track zipped = TestEnv.Tracks(Albums().Single(a => a.Name == "packed.zip")).Single();
			Assert.Equal("zipped", zipped.Title);
			// The track size is the size of the packed file itself, equal to the source mp3.
			Assert.Equal(new FileInfo(song).Length, zipped.Size);
			Assert.Equal("tarred", TestEnv.Tracks(Albums().Single(a => a.Name == "bundle.tar.gz")).Single().Title);
		}

		[Fact]
		public void PlaylistsAndCueSheetsFoundOrImportedBecomeAlbums()
		{
			string folder = TestEnv.NewFolder();
			string music = TestEnv.NewFolder();
			string one = TestEnv.MakeTrack(Path.Combine(music, "1.mp3"), "One", "Solo", "Singles", 1);
			string two = TestEnv.MakeTrack(Path.Combine(music, "2.mp3"), "Two", "Solo", "Singles", 2);
			File.WriteAllText(Path.Combine(folder, "mix.m3u"), "#EXTM3U\n" + one + "\n" + two + "\n");
			// A pls with one entry, the second song.
			File.WriteAllText(Path.Combine(folder, "party.pls"), "[playlist]\nFile1=" + two + "\nNumberOfEntries=1\n");
			File.WriteAllText(Path.Combine(folder, "live.cue"), "TITLE \"Live\"\nFILE \"" + one + "\" MP3\n  TRACK 01 AUDIO\n    TITLE \"Opening\"\n    INDEX 01 00:00:00\n");
			// This playlist lies outside the marked folder, so only Import brings it in.
			string extra = Path.Combine(music, "extra.m3u");
			File.WriteAllText(extra, one + "\n");

			using (AcquisitionForm form = Open())
			{
				Mark(form, folder, "SimpleAcqBtn");
				Press(form, "AcquireBtn");
				Import(form, extra);
				ScanAndExit(form);
			}

			// Ordinal order puts the capitalised "Live" before the lowercase names.
			Assert.Equal(new[] { "Live", "extra", "mix", "party" }, Albums().Select(a => a.Name).OrderBy(n => n, StringComparer.Ordinal));
			// Playlist tracks keep the order of their lines.
			Assert.Equal(new[] { "One", "Two" }, TestEnv.Tracks(Albums().Single(a => a.Name == "mix")).Select(t => t.Title));
			Assert.Equal("Two", TestEnv.Tracks(Albums().Single(a => a.Name == "party")).Single().Title);
			Assert.Equal("Opening", TestEnv.Tracks(Albums().Single(a => a.Name == "Live")).Single().Title);
			Assert.Equal("One", TestEnv.Tracks(Albums().Single(a => a.Name == "extra")).Single().Title);
		}

		[Fact]
		public void AScanThatFailsIsReportedAndAddsNoAlbum()
		{
			string folder = TestEnv.NewFolder();
			string song = TestEnv.MakeTrack(Path.Combine(folder, "01.mp3"), "Intro", "Band", "Debut", 1);
			// The playlist is in a subfolder, so it is found only by the recursive marking below.
			string playlist = Path.Combine(folder, "Lists", "mix.m3u");
			Directory.CreateDirectory(Path.GetDirectoryName(playlist));
			File.WriteAllText(playlist, song + "\n");

			using (AcquisitionForm form = Open())
			{
				Mark(form, folder, "RecurAcqBtn");
				Press(form, "AcquireBtn");
				// The playlist goes away between "Find files" and "Scan && Exit"
				File.Delete(playlist);
				// Scanning starts after the playlist is deleted.
				Press(form, "SaveBtn");
				while (form.Controls.Find("SaveBtn", true)[0].Text == "STOP") Application.DoEvents();
				// The window stays open after the failed scan.
				Assert.True(form.Visible);
			}

			// No album is added, not even the one from 01.mp3, which is still readable.
			Assert.Empty(Albums());
			Assert.Contains(Ethos.Log.GetAllItems().Cast<ATL.Logging.Log.LogItem>(), i => i.Level == ATL.Logging.Log.LV_ERROR && i.Message.Contains("mix.m3u"));
		}

		[Fact]
		public void FindingFilesTwiceOrImportingAListedPlaylistAddsEachAlbumOnce()
		{
			string folder = TestEnv.NewFolder();
			string song = TestEnv.MakeTrack(Path.Combine(folder, "01.mp3"), "Intro", "Band", "Debut", 1);
			string playlist = Path.Combine(folder, "mix.m3u");
			File.WriteAllText(playlist, song + "\n");

			using (AcquisitionForm form = Open())
			{
				Mark(form, folder, "SimpleAcqBtn");
				Press(form, "AcquireBtn");
				// "Find files" is pressed twice, and the playlist it already found is imported as
				// well.
				Press(form, "AcquireBtn");
				Import(form, playlist);
				ScanAndExit(form);
			}

			// One album for the folder's mp3 and one for the playlist, each only once.
			Assert.Equal(new[] { Path.GetFileName(folder), "mix" }, Albums().Select(a => a.Name).OrderBy(n => n, StringComparer.Ordinal));
		}

		[Fact]
		public void ASecondScanDoesNotBringBackTheAlbumsOfTheFirst()
		{
			string first = TestEnv.NewFolder();
			string second = TestEnv.NewFolder();
			TestEnv.MakeTrack(Path.Combine(first, "01.mp3"), "Intro", "Band", "Debut", 1);
			TestEnv.MakeTrack(Path.Combine(second, "01.mp3"), "Outro", "Band", "Second", 1);

			using (AcquisitionForm form = Open())
			{
				Mark(form, first, "SimpleAcqBtn");
				Press(form, "AcquireBtn");
				ScanAndExit(form);
				// The same form is shown again for a second scan.
				form.Show();
				// The first folder is unmarked before the second one is marked.
				Mark(form, first, "NoAcqBtn");
				Mark(form, second, "SimpleAcqBtn");
				Press(form, "AcquireBtn");
				ScanAndExit(form);
			}

			// Each folder's album appears once. The first one is not added again by the second
			// scan.
			Assert.Equal(new[] { Path.GetFileName(first), Path.GetFileName(second) }.OrderBy(n => n), Albums().Select(a => a.Name).OrderBy(n => n));
		}

		[Fact]
		public void NestedFoldersAreNamedAfterTheirParentsUpToTheScannedOneAndUpToTheDrive()
		{
			string folder = TestEnv.NewFolder();
			string nested = Path.GetDirectoryName(TestEnv.MakeTrack(Path.Combine(folder, "Rock", "AC", "01.mp3"), "Intro", "Band", "Debut", 1));

			// A track two levels below the scanned folder names its album with every folder in
			// between.
			Assert.Equal(Path.GetFileName(folder) + " - Rock - AC", TestEnv.Scan(folder, true, 0).Single().Name);

			// As met when the drive itself is scanned with its subfolders: one level per folder below the drive
			ArrayList elements = new ArrayList();
			// The last argument is the count of separators in nested, e.g. 4 for "/tmp/x/Rock/AC".
			Acquirer.DetectScannableElements(ref elements, nested, false, 0, nested.Count(c => c == Path.DirectorySeparatorChar));
			// EndsWith is used because the start of the name depends on the temporary path.
			Assert.EndsWith(" - Rock - AC", elements.OfType<FolderInfo>().Single().Name);
		}

		[Fact]
		public void AlbumsAreNamedFromTheAlbumTagWhenTheSettingSaysSo()
		{
			string folder = TestEnv.NewFolder();
			// A track without title, and one without album tag
			TestEnv.MakeTrack(Path.Combine(folder, "01.mp3"), "", "Band", "Debut", 1);
			TestEnv.MakeTrack(Path.Combine(folder, "02.mp3"), "Outro", "Band", "", 2);

			// The setting is shared by every test, so finally puts 0 back even if an assertion
			// fails.
			Ethos.Settings.SetParameter("scan|albumNaming", 1);
			try
			{
				Album album = TestEnv.Scan(folder, false, 0).Single();
				// The album is named from the one track that has an album tag.
				Assert.Equal("Debut", album.Name);
				// Track album tags are kept as written, empty one included.
				Assert.Equal(new[] { "", "Debut" }, TestEnv.Tracks(album).Select(t => t.Album).OrderBy(n => n));
			}
			finally
			{
				Ethos.Settings.SetParameter("scan|albumNaming", 0);
			}
		}
	}
}
