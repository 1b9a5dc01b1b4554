/*
 * Checks that a catalog written by Save reads back through Load with its name, albums, tracks,
 * category, header and footer. It also checks that Load accepts a file mixing a plain folder entry
 * with an album. The second test writes that file field by field with a BinaryWriter, so its
 * sequence of writes records the layout Load is expected to read.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using Xunit;

namespace Ethos.Tests
{
	public class CatalogTests
	{
		[Fact]
		public void SavedCatalogLoadsBackWithAlbumsTracksCategoriesHeaderAndFooter()
		{
			TestEnv.Start();
			string folder = TestEnv.NewFolder();
			TestEnv.MakeTrack(Path.Combine(folder, "Blue", "1.mp3"), "So What", "Miles", "Kind of Blue", 1);
			TestEnv.MakeTrack(Path.Combine(folder, "Blue", "2.mp3"), "Freddie", "Miles", "Kind of Blue", 2);
			Catalog catalog = new Catalog();
			foreach (Album a in TestEnv.Scan(folder, true, 0)) catalog.AddAlbum(a);
			catalog.Name = "Jazz";
			// This category gets index 0, the value the first album's Category is set to on the
			// next line.
			catalog.Categories.Add(new Category { Name = "Loved", Col = Color.FromArgb(255, 10, 20, 30) });
			((Album)catalog.Cast<Album>().First()).Category = 0;
			catalog.Header.Add("My header");
			catalog.Footer.Add("My footer");
			string file = Path.Combine(folder, "jazz.eth");

			Assert.True(catalog.Save(file));
			Catalog loaded = new Catalog();
			Assert.True(loaded.Load(file));

			Assert.Equal("Jazz", loaded.Name);
			Album album = loaded.Cast<Album>().Single();
			// The album name joins the scanned folder's name, " - " and the subfolder's name.
			Assert.Equal(Path.GetFileName(folder) + " - Blue", album.Name);
			Assert.Equal(0, album.Category);
			// Titles are sorted descending ("So What" before "Freddie"), so the test does not
			// depend on the order in which Load returns tracks.
			Assert.Equal(new[] { "So What", "Freddie" }, TestEnv.Tracks(album).Select(t => t.Title).OrderByDescending(t => t));
			Assert.Equal("Miles", TestEnv.Tracks(album).First().Artist);
			Category cat = (Category)loaded.Categories[0];
			Assert.Equal("Loved", cat.Name);
			// Colours are compared as ARGB values, so only the four channels have to survive the
			// round trip.
			Assert.Equal(Color.FromArgb(255, 10, 20, 30).ToArgb(), cat.Col.ToArgb());
			Assert.Equal(new object[] { "My header" }, loaded.Header.ToArray());
			Assert.Equal(catalog.Footer.ToArray(), loaded.Footer.ToArray());
			// A catalog that has just been loaded must count as unmodified.
			Assert.False(loaded.HasBeenModified);
		}

		[Fact]
		public void AFileWithAPlainFolderLoadsItsAlbumsAndTotals()
		{
			TestEnv.Start();
			string folder = TestEnv.NewFolder();
			TestEnv.MakeTrack(Path.Combine(folder, "Blue", "1.mp3"), "So What", "Miles", "Kind of Blue", 1);
			Album album = TestEnv.Scan(folder, true, 0).Single();
			string file = Path.Combine(folder, "mixed.eth");
			// Header, no acquisition folders, header or footer rows, categories; a plain folder, then the album
			using (BinaryWriter w = new BinaryWriter(File.Create(file)))
			{
				w.Write(Ethos.EthFileVersion); w.Write("Mixed"); w.Write("Categories");
				w.Write(0); w.Write(0); w.Write(0); w.Write(0);
				// Two entries follow. Each is preceded by a header constant telling Load whether a
				// Folder or an Album comes next.
				w.Write(2);
				w.Write(Folder.FOLDER_HEADER); new Folder("Plain", folder).SaveToStream(w);
				w.Write(Album.ALBUM_HEADER); album.SaveToStream(w);
				w.Write(1L); w.Write(0L);
			}

			Catalog loaded = new Catalog();
			Assert.True(loaded.Load(file));
			// After Cleanup, the catalog is expected to hold the one album, with totals equal to
			// that album's single track and its duration.
			loaded.Cleanup();

			Assert.Equal(album.Name, loaded.Cast<Album>().Single().Name);
			Assert.Equal(1, loaded.NbTracks);
			Assert.Equal(album.TotalDuration, loaded.TotalDuration);
		}
	}
}
