/*
 * Tests the rescan path. Each test builds a catalog from freshly written tracks with ScannedRoot
 * and then changes files on disk. It then either asks an Updater directly or drives RescanForm
 * through DetectInWindow and reads the lines of its change list. The catalog is static state on
 * Ethos, so the constructor and Dispose each install an empty Catalog. Dispose also writes the
 * update options back to 63, because several tests store other values there. Detection in the
 * window does not finish inside the click, so the helpers pump the message loop until a button or
 * the window changes state.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ethos.Acquisition;
using Ethos.GUI;
using Xunit;

namespace Ethos.Tests
{
	public class RescanTests : IDisposable
	{
		public RescanTests()
		{
			// Start runs Ethos.Init only once per test run, however many test classes call it.
			TestEnv.Start();
			// An empty catalog, so that albums left by other tests are neither counted nor listed
			// missing.
			Ethos.TheCatalog = new Catalog();
		}

		public void Dispose()
		{
			Ethos.TheCatalog = new Catalog();
			// The tests turn single options off by subtracting an OPTION_ constant from 63, so 63
			// is put back for whichever test runs next.
			Ethos.Settings.SetParameter("general|updateOptions", 63L);
		}

		/// <summary>
		/// Scans root (a new folder by default) the way the scan window fills the catalog: album A (tracks 1, 2, 3) and album B (track 1)
		/// </summary>
		private static string ScannedRoot(string root = null)
		{
			// Callers that pass first + " 2" get a second root next to the first one, whose path
			// starts with the first one's path.
			if (root == null) root = TestEnv.NewFolder();
			for (uint i = 1; i <= 3; i++) TestEnv.MakeTrack(Path.Combine(root, "A", i + ".mp3"), "A" + i, "Ann", "A", i);
			TestEnv.MakeTrack(Path.Combine(root, "B", "1.mp3"), "B1", "Bob", "B", 1);
			// The root is registered as a recursive acquisition folder, which is the list that
			// Detect copies into the Updater.
			Ethos.TheCatalog.AddAcquisitionFolder(new FolderAcquisitionInfo(root, FolderAcquisitionInfo.ACQ_RECUR, FolderAcquisitionInfo.FOLDER_MODE, true));
			foreach (Album a in TestEnv.Scan(root, true, 0)) Ethos.TheCatalog.AddAlbum(a);
			// The flag is cleared so that any later HasBeenModified assertion reflects only the
			// rescan.
			Ethos.TheCatalog.HasBeenModified = false;
			return root;
		}

		private static Album AlbumOf(string name)
		{
			// Scanned folder albums are named "<root> - <subfolder>", as ScanTests checks. Single
			// throws when no album or several albums end with the name.
			return Ethos.TheCatalog.Cast<Album>().Single(a => a.Name.EndsWith(" - " + name));
		}

		private static Updater Detect()
		{
			// The worker is only handed to the Updater with progress reporting on. It is not
			// started here.
			BackgroundWorker worker = new BackgroundWorker();
			worker.WorkerReportsProgress = true;
			// Takes a copy of the acquisition folders as they stand when Detect is called.
			return new Updater(new ArrayList(Ethos.TheCatalog.AcquisitionFolders), worker);
		}

		private static T Find<T>(Form form, string name) where T : Control
		{
			// Searching with true includes nested panels. [0] throws if no control has that name.
			return (T)form.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// Opens the rescan window with the given options and clicks "Detect changes"; returns its lines
		/// </summary>
		private static ListView DetectInWindow(RescanForm form, long options)
		{
			// The options are written before the window is shown and before detection starts.
			Ethos.Settings.SetParameter("general|updateOptions", options);
			form.Show();
			Find<Button>(form, "DetectBtn").PerformClick();
			while (!Find<Button>(form, "ScanBtn").Enabled) Application.DoEvents();
			// Reached only once ScanBtn is enabled, which the loop above takes as the sign that
			// detection has finished.
			return Find<ListView>(form, "ChangesView");
		}

		[Fact]
		public void DetectedChangesOnTheDiskAreCountedAndApplied()
		{
			string root = ScannedRoot();
			// Album C is new, and removing B below makes it a missing album.
			TestEnv.MakeTrack(Path.Combine(root, "C", "1.mp3"), "C1", "Cid", "C", 1);
			Directory.Delete(Path.Combine(root, "B"), true);
			// Album A gets one of each track change: 4.mp3 is new, 2.mp3 is missing, and 3.mp3 is
			// rewritten with a new title so it counts as updated.
			TestEnv.MakeTrack(Path.Combine(root, "A", "4.mp3"), "A4", "Ann", "A", 4);
			File.Delete(Path.Combine(root, "A", "2.mp3"));
			TestEnv.MakeTrack(Path.Combine(root, "A", "3.mp3"), "A3 again", "Ann", "A", 3);
			// Both albums are taken before updating, because B is removed from the catalog later
			// on.
			Album a = AlbumOf("A"), b = AlbumOf("B");

			Updater updater = Detect();
			Assert.Equal(1, updater.CountNewAlbums(Ethos.TheCatalog, root));
			// A is still on disk, so it is 0 missing; B is gone, so it is 1.
			Assert.Equal(new[] { 0, 1 }, new[] { updater.CountMissingAlbum(a), updater.CountMissingAlbum(b) });
			Assert.Equal(new[] { 1, 1, 1 }, new[] { updater.CountNewTracks(a), updater.CountMissingTracks(a), updater.CountUpdatedTracks(a) });

			// Each kind of change is applied on its own, and the changed album gets a Cleanup
			// after each step, as the rescan window applies its checked lines.
			updater.UpdateNewAlbums(Ethos.TheCatalog, root);
			updater.UpdateMissingAlbum(b);
			b.Cleanup();
			updater.UpdateNewTracks(a);
			a.Cleanup();
			updater.UpdateMissingTracks(a);
			a.Cleanup();
			updater.UpdateUpdatedTracks(a);
			a.Cleanup();
			Ethos.TheCatalog.Cleanup();

			// Only the last character of each name is compared, since the prefix is the temporary
			// root's name.
			Assert.Equal(new[] { "A", "C" }, Ethos.TheCatalog.Cast<Album>().Select(x => x.Name.Substring(x.Name.Length - 1)).OrderBy(n => n));
			// A1 is untouched, A2 is gone, A3 carries its new title and A4 is added.
			Assert.Equal(new[] { "A1", "A3 again", "A4" }, TestEnv.Tracks(a).Select(t => t.Title).OrderBy(n => n));
			Assert.Equal("Cid", AlbumOf("C").Artist);
			Assert.Equal(TestEnv.Tracks(a).Sum(t => t.Duration), a.TotalDuration);
			// 4 is the three tracks left in A plus C1.
			Assert.Equal(4, Ethos.TheCatalog.NbTracks);
			Assert.True(Ethos.TheCatalog.HasBeenModified);
		}

		[Fact]
		public void AnAlbumCleanedAfterEachChangeKeepsItsDurationAndBitrate()
		{
			string root = ScannedRoot();
			// Only the tag changes, so the track counts as updated and not as new.
			TestEnv.MakeTrack(Path.Combine(root, "A", "1.mp3"), "A1 again", "Ann", "A", 1);
			Album a = AlbumOf("A");

			Detect().UpdateUpdatedTracks(a);
			a.Cleanup();

			Assert.Equal(TestEnv.Tracks(a).Sum(t => t.Duration), a.TotalDuration);
			// Every test track is a copy of the same silent file, so the album bitrate is expected
			// to equal that of its first track.
			Assert.Equal(TestEnv.Tracks(a)[0].Bitrate, a.Bitrate);
		}

		[Fact]
		public void EachFolderLineCountsAndAddsOnlyItsOwnNewAlbums()
		{
			// The second folder's name starts with the first one's
			string first = ScannedRoot(), second = ScannedRoot(first + " 2");
			// Each root gets exactly one new album: C under the first, D under the second.
			TestEnv.MakeTrack(Path.Combine(first, "C", "1.mp3"), "C1", "Cid", "C", 1);
			TestEnv.MakeTrack(Path.Combine(second, "D", "1.mp3"), "D1", "Dan", "D", 1);

			using (RescanForm form = new RescanForm())
			{
				ListView changes = DetectInWindow(form, 63);
				// There is one line per folder, each counting one album. The first folder's line
				// must not also count D, even though the second path starts with the first.
				Assert.Equal(new[] { "1 new album in " + first, "1 new album in " + second }, changes.Items.Cast<ListViewItem>().Select(i => i.Text));
				// Unchecking the second line leaves D out of the scan.
				changes.Items[1].Checked = false;
				Find<Button>(form, "ScanBtn").PerformClick();
				while (form.Visible) Application.DoEvents();
			}

			// 5 is the four albums scanned from the two roots plus C. D stays out.
			Assert.Equal(5, Ethos.TheCatalog.Size);
			Assert.Equal("Cid", AlbumOf("C").Artist);
		}

		[Fact]
		public void TheAlbumsOfAnUncheckedFolderAreNotListedMissing()
		{
			string first = ScannedRoot(), second = ScannedRoot(first + " 2");
			// The second folder stays in the catalog but is marked unused for acquisition.
			Ethos.TheCatalog.SetAcquisitionUse(second, false);

			using (RescanForm form = new RescanForm())
			{
				// Nothing changed on disk for the first folder, and the unused second folder must
				// add no missing lines, so the list is empty.
				Assert.Empty(DetectInWindow(form, 63).Items);
			}
		}

		[Fact]
		public void WithNewAlbumsOffTheOtherChangesAreStillListed()
		{
			string root = ScannedRoot();
			// Album B becomes missing while new-album detection is turned off below.
			Directory.Delete(Path.Combine(root, "B"), true);

			using (RescanForm form = new RescanForm())
			{
				// Only OPTION_NEW_ALBUMS is subtracted, so the other detections stay on.
				ListView changes = DetectInWindow(form, 63 - Ethos.OPTION_NEW_ALBUMS);
				Assert.Equal(new[] { "Album \"" + AlbumOf("B").Name + "\" missing" }, changes.Items.Cast<ListViewItem>().Select(i => i.Text));
			}
		}

		[Fact]
		public void AFailedDetectionIsReportedAndDetectingWorksAgainAfterwards()
		{
			string root = ScannedRoot();
			// A playlist link whose target is gone cannot be read
			string playlist = Path.Combine(root, "A", "gone.m3u");
			// ln needs a Unix-like system. WaitForExit makes sure the dangling link exists before
			// detection starts.
			System.Diagnostics.Process.Start("ln", "-s " + Path.Combine(root, "missing.m3u") + " " + playlist).WaitForExit();

			using (RescanForm form = new RescanForm())
			{
				Ethos.Settings.SetParameter("general|updateOptions", 63L);
				form.Show();
				Find<Button>(form, "DetectBtn").PerformClick();
				while (Find<Button>(form, "DetectBtn").Text == "STOP") Application.DoEvents();
				// After the failed detection the scan button stays disabled, so nothing can be
				// applied.
				Assert.False(Find<Button>(form, "ScanBtn").Enabled);

				// Once the link is removed, changes are detected again
				File.Delete(playlist);
				Find<Button>(form, "DetectBtn").PerformClick();
				// The 10-second limit makes a detection that never finishes fail the test instead
				// of hanging it.
				DateTime end = DateTime.Now.AddSeconds(10);
				while (!Find<Button>(form, "ScanBtn").Enabled && DateTime.Now < end) Application.DoEvents();
				Assert.True(Find<Button>(form, "ScanBtn").Enabled);
			}

			// The error logged must name the playlist that could not be read.
			Assert.Contains(Ethos.Log.GetAllItems().Cast<ATL.Logging.Log.LogItem>(), i => i.Level == ATL.Logging.Log.LV_ERROR && i.Message.Contains("gone.m3u"));
		}

		[Fact]
		public void ApplyingNoChangeKeepsTheCatalogUnsaved()
		{
			ScannedRoot();
			// Set to true so the test can check that applying an empty list does not clear it.
			Ethos.TheCatalog.HasBeenModified = true;

			using (RescanForm form = new RescanForm())
			{
				Assert.Empty(DetectInWindow(form, 63).Items);
				Find<Button>(form, "ScanBtn").PerformClick();
				while (form.Visible) Application.DoEvents();
			}

			Assert.True(Ethos.TheCatalog.HasBeenModified);
		}

		[Fact]
		public void TheChangesPanelKeepsItsHeightWhenTheFolderListIsHiddenAndShown()
		{
			using (RescanForm form = new RescanForm())
			{
				Ethos.Settings.SetParameter("general|updateOptions", 63L - Ethos.OPTION_NEW_ALBUMS);
				form.Show();
				// With new albums off, the panel height is checked first. After re-showing with
				// all options on, it must be the same 192.
				Assert.Equal(192, Find<Panel>(form, "MainCtrlsPanel").Height);
				Ethos.Settings.SetParameter("general|updateOptions", 63L);
				form.Show();
				Assert.Equal(192, Find<Panel>(form, "MainCtrlsPanel").Height);
			}
		}

		[Fact]
		public void ATrackOptionTurnedOffListsNoSuchChange()
		{
			string root = ScannedRoot();
			TestEnv.MakeTrack(Path.Combine(root, "A", "4.mp3"), "A4", "Ann", "A", 4);
			// One new track and one missing track are made, and the new-track option is turned off
			// below.
			File.Delete(Path.Combine(root, "A", "2.mp3"));

			using (RescanForm form = new RescanForm())
			{
				ListView changes = DetectInWindow(form, 63 - Ethos.OPTION_NEW_TRACKS);
				// Only the missing-track line remains.
				Assert.Equal(new[] { "1 missing track in album \"" + AlbumOf("A").Name + "\"" }, changes.Items.Cast<ListViewItem>().Select(i => i.Text));
			}
		}
	}
}
