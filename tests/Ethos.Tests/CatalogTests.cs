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
			Assert.Equal(Path.GetFileName(folder) + " - Blue", album.Name);
			Assert.Equal(0, album.Category);
			Assert.Equal(new[] { "So What", "Freddie" }, TestEnv.Tracks(album).Select(t => t.Title).OrderByDescending(t => t));
			Assert.Equal("Miles", TestEnv.Tracks(album).First().Artist);
			Category cat = (Category)loaded.Categories[0];
			Assert.Equal("Loved", cat.Name);
			Assert.Equal(Color.FromArgb(255, 10, 20, 30).ToArgb(), cat.Col.ToArgb());
			Assert.Equal(new object[] { "My header" }, loaded.Header.ToArray());
			Assert.Equal(catalog.Footer.ToArray(), loaded.Footer.ToArray());
			Assert.False(loaded.HasBeenModified);
		}
	}
}
