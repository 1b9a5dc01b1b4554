/*
 * Tests saving, loading and comparing catalog files, the recent-files menu and writing a
 * comparison diff. The catalog tests build tracks in a fresh folder and work on Catalog objects
 * directly. The window tests create a MainForm and call its non-public handlers and fields by name
 * through reflection. The comparison test expects each diff to be keyed by a file path. The last
 * test needs a timer that closes whatever modal box a failed load opens.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ethos.Acquisition;
using Ethos.GUI;
using Xunit;

namespace Ethos.Tests
{
	public class CatalogFileTests
	{
		/// <summary>
		/// Looks up a non-public instance method of MainForm by name and invokes it on the form. A
		/// misspelled name makes GetMethod return null, so the Invoke call throws.
		/// </summary>
		private static object call(MainForm form, string method, params object[] args)
		{
			return typeof(MainForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
		}

		/// <summary>
		/// Adds every album that TestEnv.Scan returns for the folder, one at a time through
		/// AddAlbum.
		/// </summary>
		private static Catalog scan(string folder)
		{
			Catalog result = new Catalog();
			foreach (Album a in TestEnv.Scan(folder, true, 0)) result.AddAlbum(a);
			return result;
		}

		[Fact]
		public void ComparingWithASavedCatalogListsChangedRemovedAndAddedTracks()
		{
			TestEnv.Start();
			string root = TestEnv.NewFolder();
			string oldFolder = Path.Combine(root, "old"), newFolder = Path.Combine(root, "new");
			TestEnv.MakeTrack(Path.Combine(oldFolder, "1.mp3"), "Song", "Band", "Disc", 1);
			TestEnv.MakeTrack(Path.Combine(oldFolder, "2.mp3"), "Gone", "Band", "Disc", 2);
			TestEnv.MakeTrack(Path.Combine(newFolder, "1.mp3"), "Song", "Band", "Disc", 1);
			TestEnv.MakeTrack(Path.Combine(newFolder, "3.mp3"), "Fresh", "Band", "Disc", 3);
			string file = Path.Combine(root, "old.eth");
			Assert.True(scan(oldFolder).Save(file));
			Catalog current = scan(newFolder);
			// The saved file is written before this rename, so "1.mp3" differs only in Title,
			// "2.mp3" exists only in the saved catalog and "3.mp3" only in the new scan.
			TestEnv.Tracks(current.Cast<Album>().Single()).Single(t => t.Title == "Song").Title = "Song 2";

			Catalog other = new Catalog();
			Assert.True(other.Load(file));
			// The saved catalog is passed first, which matches the expected "Song=>Song 2" running
			// from saved to current.
			IList<Comparer.Diff> diffs = Comparer.CompareCatalogs(ref other, ref current);

			// A changed track is keyed by the path from the saved catalog, a removed one by its
			// old path and an added one by its new path.
			Assert.Contains(diffs, d => d.objectKey == Path.Combine(oldFolder, "1.mp3") && d.objectField == "Title" && d.diff == "Song=>Song 2");
			Assert.Contains(diffs, d => d.objectKey == Path.Combine(oldFolder, "2.mp3") && d.diff == "removed");
			Assert.Contains(diffs, d => d.objectKey == Path.Combine(newFolder, "3.mp3") && d.diff == "added");
		}

		[Fact]
		public void RecentFilesShowTheMostRecentFirstUpToTheSetting()
		{
			TestEnv.Start();
			string root = TestEnv.NewFolder();
			string a = Path.Combine(root, "a.eth"), b = Path.Combine(root, "b.eth"), c = Path.Combine(root, "c.eth"), d = Path.Combine(root, "d.eth");
			// A limit of three and an emptied recent list keep the expected menu independent of
			// earlier tests.
			Ethos.Settings.SetParameter("general|numberRecentFiles", 3);
			Ethos.Settings.SetParameter("dirs|lastLoadedEthFiles", new List<string>());
			using (MainForm form = new MainForm())
			{
				// After saving a, b and c, then loading a and saving b and d, the expected order
				// of recency is d, b, a, c. The limit of three drops c.
				foreach (string path in new[] { a, b, c }) call(form, "doSaveCatalog", path);
				call(form, "doLoad", a);
				call(form, "doSaveCatalog", b);
				call(form, "doSaveCatalog", d);
				call(form, "LoadFileMenu_Popup", form, EventArgs.Empty);

				ContextMenu menu = (ContextMenu)typeof(MainForm).GetField("LoadFileMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
				// The recent paths come before the compare entry, which ends the menu.
				Assert.Equal(new[] { d, b, a, "Compare with a catalog..." }, menu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
			}
		}

		[Fact]
		public void ComparingWithAnUnreadableFileWritesNoDifferences()
		{
			TestEnv.Start();
			string root = TestEnv.NewFolder();
			string broken = Path.Combine(root, "broken.eth"), log = Path.Combine(root, "diff.csv");
			// The test expects Load to fail on this short content.
			File.WriteAllBytes(broken, new byte[] { 11, 0, 0, 0, 3 });
			using (MainForm form = new MainForm())
			using (Timer closer = new Timer { Interval = 100 })
			{
				// Answers the error message box
				closer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x != form).ToList()) f.Close(); };
				// The call below blocks on a modal error box. Only the ticks of this timer, pumped
				// by that box's message loop, can close it, so the timer must run before the call.
				closer.Start();
				// Sets the private compared-catalog path directly, so doSaveComparisonDiff loads
				// the broken file.
				typeof(MainForm).GetField("comparedCatalogPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, broken);
				call(form, "doSaveComparisonDiff", log);
			}
			// A failed load of the compared catalog must leave no diff file behind.
			Assert.False(File.Exists(log));
		}
	}
}
