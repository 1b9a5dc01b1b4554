/*
 * Reaches the main form's private fields and handlers by reflection so the tests can open and
 * drive its windows as a user would. The constructor scans freshly written tracks into a new
 * catalog, swaps it in for Ethos.TheCatalog and installs a shown MainForm as Ethos's private
 * static mainForm; Dispose undoes both and disposes every open form. The helpers read fields, find
 * child controls, press toolbar buttons through the click handler and select an album in the
 * albums window. The tests then act on controls and check tracks, categories, the title bar or
 * window visibility.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ethos.GUI;
using Ethos.GUI.Dialogs;
using Xunit;

namespace Ethos.Tests
{
	/// <summary>
	/// Drives the albums, tracks and catalog windows from a shown main window, on a catalog of two
	/// albums (A: 2 tracks, B: 1 track) that replaces the program's one for each test.
	/// </summary>
	public class BrowseTests : IDisposable
	{
		/// <summary>
		/// With no Public flag, get&lt;T&gt; and the handler lookups find only non-public members;
		/// a field made public would give a null FieldInfo, and GetValue would then throw.
		/// </summary>
		private const BindingFlags ALL = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
		private readonly Catalog saved;
		private readonly string folder;
		private readonly MainForm form;

		public BrowseTests()
		{
			TestEnv.Start();
			// Kept so Dispose can put the program's catalog back; xUnit builds a new instance for
			// each test, so every test gets its own catalog and folder.
			saved = Ethos.TheCatalog;
			Ethos.TheCatalog = new Catalog();
			folder = TestEnv.NewFolder();
			TestEnv.MakeTrack(Path.Combine(folder, "A", "1.mp3"), "One", "Band", "A", 1);
			TestEnv.MakeTrack(Path.Combine(folder, "A", "2.mp3"), "Two", "Band", "A", 2);
			TestEnv.MakeTrack(Path.Combine(folder, "B", "1.mp3"), "Three", "Band", "B", 1);
			// The scanned albums are added one by one to the empty catalog; album() needs their
			// names to end in " - A" and " - B".
			foreach (Album a in TestEnv.Scan(folder, true, 0)) Ethos.TheCatalog.AddAlbum(a);
			form = new MainForm();
			// Set before Show so code that reaches the main window through Ethos's private field
			// finds this one.
			typeof(Ethos).GetField("mainForm", ALL).SetValue(null, form);
			form.Show();
		}

		public void Dispose()
		{
			typeof(Ethos).GetField("mainForm", ALL).SetValue(null, null);
			// Copied to a list first because disposing a form removes it from
			// Application.OpenForms, which would break the enumeration.
			foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
			Ethos.TheCatalog = saved;
		}

		private static T get<T>(object o, string name)
		{
			// Looks the field up on the runtime type of o, so a private field declared only on a
			// base class is not found.
			return (T)o.GetType().GetField(name, ALL).GetValue(o);
		}

		private static T find<T>(Control parent, string name) where T : Control
		{
			// Searches all descendants and takes the first match; no match throws
			// IndexOutOfRangeException.
			return (T)parent.Controls.Find(name, true)[0];
		}

		private void click(string button)
		{
			ToolBarButton b = get<ToolBarButton>(form, button);
			// Pushed is flipped before the handler runs, so the handler, called directly with a
			// null sender, sees the new state.
			b.Pushed = !b.Pushed;
			typeof(MainForm).GetMethod("toolBar1_ButtonClick", ALL).Invoke(form, new object[] { null, new ToolBarButtonClickEventArgs(b) });
		}

		private static Album album(string name)
		{
			// Single throws unless exactly one album name ends with " - " plus name: "A" matches
			// only names ending in " - A".
			return Ethos.TheCatalog.Cast<Album>().Single(a => a.Name.EndsWith(" - " + name));
		}

		/// <summary>
		/// Opens the tracks window (and the albums one) from the toolbar and selects album name
		/// </summary>
		private ListView showTracksOf(string name)
		{
			click("tracksABtn");
			// Tag is compared by reference, so the row must hold the same Album object that the
			// catalog returns.
			find<ListView>(get<AlbumsForm>(form, "theAlbumsForm"), "AlbumsView").Items.Cast<ListViewItem>().Single(i => i.Tag == album(name)).Selected = true;
			// Runs pending window messages so the selection reaches the tracks window before its
			// view is read.
			Application.DoEvents();
			return find<ListView>(get<TracksForm>(form, "theTracksForm"), "TracksView");
		}

		private static string[] titles(ListView tracksView)
		{
			// Sorted so the check does not depend on the row order of the view.
			return tracksView.Items.Cast<ListViewItem>().Select(i => ((Track)i.Tag).Title).OrderBy(t => t).ToArray();
		}

		[Fact]
		public void SelectingAnAlbumShowsItsTracks()
		{
			Assert.Equal(new[] { "One", "Two" }, titles(showTracksOf("A")));
		}

		[Fact]
		public void EditingSeveralTracksWritesTheTypedValueClearsAndKeeps()
		{
			ListView tracksView = showTracksOf("A");
			foreach (ListViewItem item in tracksView.Items) item.Selected = true;
			TracksForm tracks = get<TracksForm>(form, "theTracksForm");
			ComboBox artist = find<ComboBox>(tracks, "ArtistCb");
			// Clearing the selection first makes Text a typed value rather than one of the list
			// entries.
			artist.SelectedIndex = -1;
			artist.Text = "Other";
			ComboBox genre = find<ComboBox>(tracks, "GenreCb");
			// Picking <clear> from the list must leave the genre empty.
			genre.SelectedIndex = genre.Items.IndexOf("<clear>");
			find<Button>(tracks, "ModifyBtn").PerformClick();

			Track[] edited = TestEnv.Tracks(album("A")).ToArray();
			// The form was not asked to change the year, so 1999 must remain on both tracks.
			Assert.All(edited, t => Assert.Equal(new object[] { "Other", "", 1999 }, new object[] { t.Artist, t.Genre, t.Year }));
		}

		[Fact]
		public void DeletingACategoryRenumbersTheAlbumsOfTheNextOnes()
		{
			Album[] albums = Ethos.TheCatalog.Cast<Album>().ToArray();
			foreach (string name in new[] { "Loved", "Dull" }) Ethos.TheCatalog.Categories.Add(new Category { Name = name });
			// Album 0 goes into Loved (index 0) and album 1 into Dull (index 1).
			albums[0].Category = 0;
			albums[1].Category = 1;
			click("CataABtn");
			CatForm cat = get<CatForm>(form, "theCatForm");
			find<ListView>(cat, "CatView").Items[0].Selected = true;
			find<Button>(cat, "DeleteBtn").PerformClick();

			// Deleting Loved sets album 0 to -1 (no category) and moves album 1 from 1 to 0,
			// because Dull shifts to index 0.
			Assert.Equal(new[] { -1, 0 }, albums.Select(a => a.Category));
			Assert.Equal("Dull", ((Category)Ethos.TheCatalog.Categories[0]).Name);
			Assert.True(Ethos.TheCatalog.HasBeenModified);
		}

		[Fact]
		public void AfterALoadTheTracksWindowFollowsTheAlbumsWindow()
		{
			string file = Path.Combine(folder, "other.eth");
			Catalog other = new Catalog();
			foreach (Album a in TestEnv.Scan(Path.Combine(folder, "B"), true, 0)) other.AddAlbum(a);
			// The saved catalog holds only album B.
			other.Save(file);
			ListView tracksView = showTracksOf("A");

			// The loaded catalog has no album A, so the tracks view that was showing it must end
			// up empty.
			Ethos.TheCatalog.Load(file);

			Assert.Empty(tracksView.Items);
		}

		[Fact]
		public void EditingTracksMarksTheCatalogModifiedInTheTitle()
		{
			showTracksOf("B").Items[0].Selected = true;
			TracksForm tracks = get<TracksForm>(form, "theTracksForm");
			// Cleared so that the star in the title can come only from this edit, which is made
			// with no field changed.
			Ethos.TheCatalog.HasBeenModified = false;
			find<Button>(tracks, "ModifyBtn").PerformClick();
			Assert.EndsWith(" *", form.Text);

			Ethos.TheCatalog.HasBeenModified = false;
			// Cleared and refreshed again so that the second check rests on the rating change and
			// not on the star left by the first edit.
			form.DoRefresh(Ethos.TheCatalog);
			get<MenuItem>(tracks, "RatingMI").MenuItems[1].PerformClick();
			Assert.EndsWith(" *", form.Text);
		}

		[Fact]
		public void TheRatingMenuGoesUpToTheMaximumRating()
		{
			showTracksOf("B").Items[0].Selected = true;
			Menu.MenuItemCollection ratings = get<MenuItem>(get<TracksForm>(form, "theTracksForm"), "RatingMI").MenuItems;
			// The last entry of the rating menu must set the track to MetaDataManager.MAX_RATING.
			ratings[ratings.Count - 1].PerformClick();

			Assert.Equal(MetaDataManager.MAX_RATING, TestEnv.Tracks(album("B")).Single().Rating);
		}

		[Fact]
		public void TheTabsLayoutShowsTheAlbumsWindow()
		{
			showTracksOf("A");
			// Switches the tabs layout, presses the albums button, then switches it again; the
			// albums window must be visible at the end.
			typeof(MainForm).GetMethod("tabsLayoutDDMItem_Click", ALL).Invoke(form, new object[] { null, EventArgs.Empty });
			click("AlbumsABtn");
			typeof(MainForm).GetMethod("tabsLayoutDDMItem_Click", ALL).Invoke(form, new object[] { null, EventArgs.Empty });

			Assert.True(get<AlbumsForm>(form, "theAlbumsForm").Visible);
		}

		[Fact]
		public void AWindowClosedByTheUserOpensAgainFromTheToolbar()
		{
			showTracksOf("A");
			get<TracksForm>(form, "theTracksForm").Close();
			click("tracksABtn");
			// Two clicks return Pushed to the state it had before them, so the window must show
			// again whatever the first click does.
			click("tracksABtn");

			Assert.True(get<TracksForm>(form, "theTracksForm").Visible);
		}

		[Fact]
		public void TopMovesTheSelectedColumnFirst()
		{
			ArrayList columns = new ArrayList();
			foreach (string label in new[] { "Track", "Title", "Artist" }) columns.Add(new Commons.DataLabelPair { Data = label, Label = label });
			using (ReorderColumnsDialog dialog = new ReorderColumnsDialog())
			using (Timer user = new Timer { Interval = 100 })
			{
				// This Windows Forms timer ticks on the UI thread inside the dialog's modal loop
				// and acts as the user; it stops itself first so the actions run only once.
				user.Tick += (s, e) =>
				{
					user.Stop();
					// Index 2 is Artist; Top moves it first, and OK closes the dialog, which lets
					// ShowDialog return.
					find<ListBox>(dialog, "ColumnList").SelectedIndex = 2;
					find<Button>(dialog, "TopBtn").PerformClick();
					find<Button>(dialog, "OKBtn").PerformClick();
				};
				user.Start();
				dialog.ShowDialog(columns);

				// Artist comes first and the other two keep their order.
				Assert.Equal(new[] { "Artist", "Track", "Title" }, dialog.DataLabelList.Cast<Commons.DataLabelPair>().Select(p => p.Label));
			}
		}
	}
}
