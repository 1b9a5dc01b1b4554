/*
 * Tests the SQL and PHP export of type 8. Export builds a two-album catalog, installs it as
 * Ethos.TheCatalog and stores the search bar, album meta and header/footer settings. It then shows
 * and closes an ExportForm and runs the exporter from ExporterFactory into a site folder. The
 * tests read the SQL script and check that the PHP pages hold no leftover placeholders. The global
 * catalog is put back after every export.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ethos.GUI;
using Xunit;

namespace Ethos.Tests
{
	public class PhpExportTests
	{
		/// <summary>
		/// Exports a two-album catalog the way the Export window's export does: the window's settings are
		/// stored on closing, then the exporter is taken from ExporterFactory.
		/// </summary>
		private static string Export(bool onMainOnly, out ArrayList albums)
		{
			TestEnv.Start();
			string folder = TestEnv.NewFolder();
			TestEnv.MakeTrack(Path.Combine(folder, "Blue", "1.mp3"), "So What", "Miles", "Kind of Blue", 1);
			TestEnv.MakeTrack(Path.Combine(folder, "Blue", "2.mp3"), "Freddie", "Miles", "Kind of Blue", 2);
			TestEnv.MakeTrack(Path.Combine(folder, "Giant", "1.mp3"), "Naima", "Coltrane", "Giant Steps", 1);
			Catalog catalog = new Catalog();
			foreach (Album a in TestEnv.Scan(folder, true, 0)) catalog.AddAlbum(a);
			catalog.Name = "Jazz";
			catalog.Categories.Add(new Category { Name = "Loved", Col = Color.FromArgb(255, 10, 20, 30) });
			// Only "Kind of Blue" has the artist Miles, so only it gets category 0.
			catalog.Cast<Album>().Single(a => a.Artist == "Miles").Category = 0;
			catalog.Header.Add("My header");
			catalog.Footer.Add("My footer");
			Catalog previous = Ethos.TheCatalog;
			Ethos.TheCatalog = catalog;
			Ethos.Settings.SetParameter("export|type", 8);
			Ethos.Settings.SetParameter("export|php|doSearchBar", true);
			Ethos.Settings.SetParameter("export|php|albumMeta", new List<string> { "%ARTIST", "%ALBUM", "%CATEGORY", "%DURATION" });
			Ethos.Settings.SetParameter("export|htmlMulti|headerOnMainOnly", onMainOnly);
			Ethos.Settings.SetParameter("export|htmlMulti|footerOnMainOnly", onMainOnly);
			// The form is shown before being closed so its closing path runs. The using block
			// disposes it afterwards.
			using (ExportForm form = new ExportForm())
			{
				form.Show();
				form.Close();
			}
			albums = new ArrayList(catalog.Cast<Album>().ToList());
			// Albums are ordered with EntityComparer before the export, as in the HTML tests.
			albums.Sort(new EntityComparer());
			ArrayList tracks = new ArrayList();
			ProgressBar bar = new ProgressBar();
			string site = Path.Combine(folder, "site");
			Directory.CreateDirectory(site);
			bool done = ExporterFactory.CreateExporter(8, Path.Combine(site, "jazz.sql")).Export(ref bar, ref albums, ref tracks, false);
			Ethos.TheCatalog = previous;
			Assert.True(done);
			return site;
		}

		[Fact]
		public void SqlPhpExportWritesTheCatalogTablesAndFilledPages()
		{
			string site = Export(false, out ArrayList albums);

			string sql = File.ReadAllText(Path.Combine(site, "jazz.sql"));
			Album blue = albums.Cast<Album>().Single(a => a.Artist == "Miles");
			Album giant = albums.Cast<Album>().Single(a => a.Artist == "Coltrane");
			// Each album row holds name, artist, category index (0 for Loved, -1 when none), track
			// count (2 here, 1 for Giant Steps) and ID.
			Assert.Contains("INSERT INTO eth_albums VALUES('" + blue.Name + "', 'Miles', '0', '2', '" + blue.ID + "');", sql);
			Assert.Contains("INSERT INTO eth_albums VALUES('" + giant.Name + "', 'Coltrane', '-1', '1', '" + giant.ID + "');", sql);
			Assert.Contains("INSERT INTO eth_tracks VALUES('Naima', 'Coltrane', '1', '1', '" + TestEnv.Tracks(giant).Single().ID + "', '0', '" + giant.ID + "');", sql);
			// Three track rows are expected: the two of Kind of Blue and Naima.
			Assert.Equal(3, sql.Split('\n').Count(l => l.StartsWith("INSERT INTO eth_tracks")));
			// The category row numbers Loved from 1 although its index is 0. It writes
			// Color.FromArgb(255, 10, 20, 30) as #0A141E, which is 10, 20 and 30 in hex with alpha
			// dropped.
			Assert.Contains("INSERT INTO eth_categories VALUES('1', 'Loved', '#0A141E' );", sql);
			string[] pages = { "catalog.php", "album.php", "searchResults.php", "inc/ethosCommons.inc.php", "inc/_sql.inc.php", "inc/utils.inc.php" };
			// No %UPPERCASE placeholder may remain in any generated page.
			foreach (string page in pages)
				Assert.DoesNotMatch("%[A-Z]", File.ReadAllText(Path.Combine(site, page)));
			Assert.Contains("$sepFirst $album->Artist $sepLast", File.ReadAllText(Path.Combine(site, "catalog.php")));
			Assert.Contains("\".formatTime($track->Duration).\"", File.ReadAllText(Path.Combine(site, "album.php")));
		}

		[Fact]
		public void ScriptThatCannotBeWrittenFailsTheExportAfterThePages()
		{
			TestEnv.Start();
			Catalog previous = Ethos.TheCatalog;
			Ethos.TheCatalog = new Catalog();
			ArrayList albums = new ArrayList(), tracks = new ArrayList();
			ProgressBar bar = new ProgressBar();
			// the folder chosen for the script is gone by the time of the export
			string site = Path.Combine(TestEnv.NewFolder(), "gone");

			// The gone folder is never created. The test expects a false result while catalog.php
			// still exists in it, so the pages are written before the script fails.
			bool done = ExporterFactory.CreateExporter(8, Path.Combine(site, "jazz.sql")).Export(ref bar, ref albums, ref tracks, false);

			Ethos.TheCatalog = previous;
			Assert.False(done);
			Assert.True(File.Exists(Path.Combine(site, "catalog.php")));
		}

		[Fact]
		public void HeaderAndFooterOnMainPageOnlyLeaveThemOutOfTheAlbumPage()
		{
			// With onMainOnly true, the header must appear on catalog.php, and neither the header
			// nor the footer on album.php.
			string site = Export(true, out ArrayList albums);

			Assert.Contains("My header", File.ReadAllText(Path.Combine(site, "catalog.php")));
			string album = File.ReadAllText(Path.Combine(site, "album.php"));
			Assert.DoesNotContain("My header", album);
			Assert.DoesNotContain("My footer", album);
		}
	}
}
