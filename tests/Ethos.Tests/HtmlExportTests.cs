/*
 * Tests the HTML exporters and the web font dialog. Export scans a small catalog that has a cover,
 * a category and a zip archive, and swaps it into Ethos.TheCatalog. It then stores the export
 * settings and CSS options, runs the exporter from ExporterFactory, and restores the catalog and
 * default export settings. Type 2 reads the htmlMono settings and gives one page with a script
 * tree, while type 4 gives an index page that links to one page per album. The tests read the
 * written files and look for exact markup. Ethos.Settings, Ethos.CSS and Ethos.TheCatalog are
 * shared static state, so every test that replaces one of them puts it back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Ethos.Config;
using Ethos.GUI.Dialogs;
using Xunit;

namespace Ethos.Tests
{
	public class HtmlExportTests
	{
		/// <summary>
		/// The font given to the CSS as its main font. Style assertions check its family, its 14pt
		/// size and its italic style.
		/// </summary>
		private static readonly Font mainFont = new Font(FontFamily.GenericSerif, 14, FontStyle.Italic);

		/// <summary>
		/// Exports a scanned catalog (a cover, a category, an archive, initials that do not follow the order) as the
		/// Export window does once its settings are stored: the style and fields of the format, then the exporter
		/// from ExporterFactory, after edit (if any) changed the catalog. Returns the folder holding jazz.html.
		/// </summary>
		private static string Export(int type, bool tracks, bool separateFiles, out List<Album> albums, Action<Catalog> edit = null)
		{
			TestEnv.Start();
			string folder = TestEnv.NewFolder();
			TestEnv.MakeTrack(Path.Combine(folder, "Blue", "1.mp3"), "So What", "Miles", "Kind of Blue", 1);
			TestEnv.MakeTrack(Path.Combine(folder, "Blue", "2.mp3"), "Freddie", "Miles", "Kind of Blue", 2);
			using (Bitmap cover = new Bitmap(40, 40)) cover.Save(Path.Combine(folder, "Blue", "folder.jpg"), ImageFormat.Jpeg);
			TestEnv.MakeTrack(Path.Combine(folder, "Brew", "1.mp3"), "Pharaoh", "Miles", "bitches brew", 1);
			string song = TestEnv.MakeTrack(Path.Combine(folder, "Train", "1.mp3"), "Locomotion", "Coltrane", "Blue Train", 1);
			using (ZipArchive zip = ZipFile.Open(Path.Combine(folder, "packed.zip"), ZipArchiveMode.Create))
				zip.CreateEntryFromFile(song, "packed.mp3");
			// Keys are the last part of each album's path, so the archive's album is found by
			// "packed.zip". A scanned path missing from this map throws KeyNotFoundException.
			Dictionary<string, string> names = new Dictionary<string, string> { { "Blue", "Kind of Blue" }, { "Brew", "bitches brew" }, { "Train", "Blue Train" }, { "packed.zip", "?packed" } };
			Catalog catalog = new Catalog();
			foreach (Album a in TestEnv.Scan(folder, true, 0))
			{
				a.Name = names[Path.GetFileName(a.Path)];
				catalog.AddAlbum(a);
			}
			catalog.Name = "Jazz";
			catalog.Categories.Add(new Category { Name = "Loved", Col = Color.Red });
			catalog.Cast<Album>().Single(a => a.Name == "Kind of Blue").Category = 0;
			edit?.Invoke(catalog);
			// The previous global catalog is kept so it can be put back once the export is done.
			Catalog previous = Ethos.TheCatalog;
			Ethos.TheCatalog = catalog;

			// Type 2 keeps its picture and meta options under htmlMono, and any other type keeps
			// them under htmlMulti.
			string pfx = 2 == type ? "export|htmlMono|" : "export|htmlMulti|";
			Ethos.Settings.SetParameter("export|type", type);
			Ethos.Settings.SetParameter("export|exportTracks", tracks);
			Ethos.Settings.SetParameter("export|innerData", separateFiles ? 1 : 0);
			Ethos.Settings.SetParameter("export|meta|albumsSortBy1", 4);
			Ethos.Settings.SetParameter("export|meta|albumsAttributes", 62);
			Ethos.Settings.SetParameter(pfx + "albumMeta", new List<string> { "%ARTIST", "%ALBUM", "%CATEGORY" });
			Ethos.Settings.SetParameter(pfx + "withoutPics", false);
			Ethos.Settings.SetParameter(pfx + "albumPics", true);
			Ethos.Settings.SetParameter(pfx + "albumPicFormat", ImageFormatHelper.IMAGEFORMAT_PNG);
			Ethos.Settings.SetParameter(pfx + "albumPicWidth", 60);
			// The font, colour and border are set after RetrieveConfig, so they replace whatever
			// it loaded for the type.
			Ethos.CSS.RetrieveConfig(type);
			Ethos.CSS.MainFont = mainFont;
			Ethos.CSS.MainColor = Color.Green;
			Ethos.CSS.PicBorderStyle = CSSManager.BORDER_DOUBLE;
			Ethos.CSS.PicBorderWidth = 3;
			Ethos.Meta.RetrieveConfig(type, 0xFFFF);

			// Tracks are sorted and albums ordered with EntityComparer before the export, which
			// the track-number assertions rely on ("01" before "02").
			albums = catalog.Cast<Album>().ToList();
			albums.ForEach(a => a.SortTracks());
			ArrayList asked = new ArrayList(albums);
			asked.Sort(new EntityComparer());
			ArrayList askedTracks = new ArrayList();
			ProgressBar bar = new ProgressBar();
			string site = Path.Combine(folder, "site");
			Directory.CreateDirectory(site);
			bool done = ExporterFactory.CreateExporter(type, Path.Combine(site, "jazz.html")).Export(ref bar, ref asked, ref askedTracks, false);
			Ethos.TheCatalog = previous;
			// Resets every export setting recursively, so the next test starts from defaults.
			Ethos.Settings.SetToDefault("export", Config.SettingsManager.DEF_RECURSIVE);
			// The assertion comes after the restore, so a failed export still leaves the global
			// catalog and settings as they were.
			Assert.True(done);
			return site;
		}

		/// <summary>The page a browser opens from the link of the main page on the album's name</summary>
		private static string AlbumPage(string site, Album album)
		{
			string main = Path.Combine(site, "jazz.html");
			// Takes the HREF of the anchor whose text is exactly the album name, escaped so that
			// regex characters in names match literally. Resolving it against the main page's URI
			// turns a relative link into a file path. If no link matches, href is empty and the
			// main page itself comes back.
			string href = Regex.Match(File.ReadAllText(main), "HREF=\"([^\"]*)\">" + Regex.Escape(album.Name) + "</A>").Groups[1].Value;
			return new Uri(new Uri(main), href).LocalPath;
		}

		[Fact]
		public void SinglePageHasEveryAlbumWithItsTracksInTheTreeThumbnailsFontsAndColours()
		{
			string site = Export(2, true, false, out List<Album> albums);

			string page = File.ReadAllText(Path.Combine(site, "jazz.html"));
			Album blue = albums.Single(a => a.Name == "Kind of Blue");
			foreach (Album album in albums)
				Assert.Contains("a" + album.ID + " = new dTree('a" + album.ID + "');", page);
			// The tree node shows artist, album and category in the order of the albumMeta list,
			// wrapped in CAT0 for category index 0.
			Assert.Contains("a" + blue.ID + ".add(0,-1,'<FONT CLASS=\"CAT0\"> Miles Kind of Blue [Loved]</FONT>');", page);
			Assert.Contains("<IMG CLASS=\"COVER\" SRC=\"thumbs/" + blue.ID + ".png\"/>", page);
			// Track rows alternate between TRACKLIST0 and TRACKLIST1. The ".*" requires the "So
			// What" row to come before the "Freddie" row.
			Assert.Matches("<TR CLASS=\"TRACKLIST0\"><TD>01</TD><TD>So What</TD>.*<TR CLASS=\"TRACKLIST1\"><TD>02</TD><TD>Freddie</TD>", page);
			Assert.Contains("Pharaoh", page);
			Assert.Contains("function dTree(name)", page);
			// Green is written as #008000 under NOCAT for albums without a category, and Red as
			// #FF0000 under CAT0.
			Assert.Contains(".NOCAT { font-family:" + mainFont.FontFamily.Name + "; font-size:14pt; font-style:italic; color: #008000;  } ", page);
			Assert.Contains(".CAT0 { font-family:" + mainFont.FontFamily.Name + "; font-size:14pt; font-style:italic; color: #FF0000;  } ", page);
			Assert.Contains(".COVER { margin-right:12px; border: 3px double ", page);
			// The cover thumbnail is expected at the albumPicWidth of 60 pixels.
			using (Image thumb = Image.FromFile(Path.Combine(site, "thumbs", blue.ID + ".png"))) Assert.Equal(60, thumb.Width);
			Assert.True(File.Exists(Path.Combine(site, "img", "nolines_plus.gif")));
		}

		[Fact]
		public void TheFontDialogKeepsItsFontWhenTheSizeTypedMakesNone()
		{
			using (WebFontDialog dialog = new WebFontDialog())
			{
				dialog.ChosenFont = mainFont;
				// A size of "0" yields no font, and the bold toggle after it must not replace the
				// chosen font either.
				dialog.Controls.Find("SizeEdit", true)[0].Text = "0";

				((CheckBox)dialog.Controls.Find("BoldChk", true)[0]).Checked = true;

				Assert.Equal(mainFont, dialog.ChosenFont);
			}
		}

		[Fact]
		public void IndexLinksEveryAlbumToItsPageWithTracksAndThumbnail()
		{
			string site = Export(4, false, false, out List<Album> albums);

			string main = File.ReadAllText(Path.Combine(site, "jazz.html"));
			// The index page groups albums under letter rows that carry an anchor, and under
			// category rows in the category's class.
			Assert.Contains("<TR><TD><A NAME=\"M\" CLASS=\"INDEX\">-M-</TD></TR>", main);
			Assert.Contains("<TR><TD CLASS=\"CAT0\">Loved</TD></TR>", main);
			Album blue = albums.Single(a => a.Name == "Kind of Blue");
			string page = File.ReadAllText(AlbumPage(site, blue));
			Assert.Contains("<TD CLASS=\"ALBUMLABEL\">Album :</TD><TD VALIGN=\"middle\">Kind of Blue</TD>", page);
			Assert.Contains("<IMG CLASS=\"COVER\" SRC=\"thumbs/" + blue.ID + ".png\">", page);
			Assert.Contains("<TD>02</TD><TD>Freddie</TD>", page);
			Assert.Contains("<a href=\"jazz.html\" class=\"back2main\">Back to Main</a>", page);
			Assert.True(File.Exists(Path.Combine(site, "thumbs", blue.ID + ".png")));
		}

		[Fact]
		public void FirstSinglePageWithTracksHasTheTreeStyleInTheMainFont()
		{
			TestEnv.Start();
			// Clearing UseTree checks that the tree style is still written in the main font when
			// the flag starts off.
			Ethos.CSS.UseTree = false; // as after the start

			string site = Export(2, true, false, out _);

			Assert.Contains(".dtree {" + Environment.NewLine + "font-family: " + mainFont.FontFamily.Name + ";" + Environment.NewLine, File.ReadAllText(Path.Combine(site, "jazz.html")));
		}

		[Fact]
		public void EachIndexMarkLeadsToTheAnchorOfItsAlbums()
		{
			string site = Export(2, true, false, out _);

			string page = File.ReadAllText(Path.Combine(site, "jazz.html"));
			MatchCollection marks = Regex.Matches(page, "HREF=\"#([^\"]+)\" CLASS=\"INDEXLINK\"");
			// The marks must be exactly C, M and n, in this order. Each link must have a NAME
			// anchor with the same value on the page.
			Assert.Equal(new[] { "C", "M", "n" }, marks.Cast<Match>().Select(m => m.Groups[1].Value));
			foreach (Match mark in marks)
				Assert.Contains("<A NAME=\"" + mark.Groups[1].Value + "\" CLASS=\"INDEX\">", page);
		}

		[Fact]
		public void AnAlbumOfABlankArtistIsMarkedWithTheAlbumsOfNoArtist()
		{
			// With Blue Train's artist set to a single space, the C mark disappears and that album
			// is expected under the n mark.
			string site = Export(2, true, false, out _, c => c.Cast<Album>().Single(a => a.Name == "Blue Train").Artist = " ");

			string page = File.ReadAllText(Path.Combine(site, "jazz.html"));
			Assert.Equal(new[] { "M", "n" }, Regex.Matches(page, "HREF=\"#([^\"]+)\" CLASS=\"INDEXLINK\"").Cast<Match>().Select(m => m.Groups[1].Value));
			Assert.Contains("<A NAME=\"n\" CLASS=\"INDEX\">", page);
		}

		[Fact]
		public void StyleChosenBeforeARestartIsWrittenAsValidCssUnderAnyCulture()
		{
			TestEnv.Start();
			// Sets CSS options, writes the settings to a memory stream, reads them into a new
			// SettingsManager and reloads the CSS from it. The assertions check that the options
			// survive this round trip.
			Ethos.CSS.RetrieveConfig(2);
			Ethos.CSS.MainFont = new Font(FontFamily.GenericSerif, 10.5f);
			Ethos.CSS.PicBorderStyle = CSSManager.BORDER_DASHED;
			Ethos.CSS.PicBorderWidth = 4;
			Ethos.CSS.PicBorderColor = Color.Red;
			Ethos.CSS.UseTree = true;
			// the settings file written at the exit, read by the next start
			MemoryStream file = new MemoryStream();
			Ethos.Settings.SaveToStream(new BinaryWriter(file));
			file.Position = 0;
			SettingsManager settings = Ethos.Settings;
			Ethos.Settings = new SettingsManager();
			bool loaded = Ethos.Settings.LoadFromStream(new BinaryReader(file));
			Ethos.CSS.RetrieveConfig(2);
			MemoryStream css = new MemoryStream();
			StreamWriter w = new StreamWriter(css);
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			// German culture uses a comma as its decimal separator, so 10.5 would come out as
			// "10,5pt" if the writer followed the current culture. The assertions require
			// "10.5pt".
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			bool written = Ethos.CSS.WriteToStream(w);
			// The culture is restored straight after writing, and the original settings and CSS
			// before the assertions, so a failure cannot leak into other tests.
			Thread.CurrentThread.CurrentCulture = culture;
			w.Flush();
			Ethos.Settings = settings;
			Ethos.CSS.RetrieveConfig(2);

			string text = Encoding.UTF8.GetString(css.ToArray());
			Assert.True(loaded && written);
			Assert.Contains(".NOCAT { font-family:" + FontFamily.GenericSerif.Name + "; font-size:10.5pt; ", text);
			Assert.Contains("font-size: 10.5pt;", text);
			Assert.Contains(".COVER { margin-right:12px; border: 4px dashed #FF0000; } ", text);
		}

		[Fact]
		public void SeparateStyleFileHoldsOnlyTheRules()
		{
			string site = Export(2, true, true, out _);

			// With innerData set to 1, the rules go to style.css, which starts with the BODY rule
			// in the main colour, and the page links to that file.
			Assert.StartsWith("BODY { COLOR:#008000;", File.ReadAllText(Path.Combine(site, "style.css")));
			Assert.Contains("<link  REL=\"StyleSheet\" TYPE=\"text/css\" HREF=\"style.css\">", File.ReadAllText(Path.Combine(site, "jazz.html")));
		}

		[Fact]
		public void ArchivePictureOfTheTreeIsPublished()
		{
			string site = Export(2, true, false, out _);

			// The archive album's tree node uses the archive picture, and that picture must be
			// copied into img.
			Assert.Contains(",'img/archive.gif');", File.ReadAllText(Path.Combine(site, "jazz.html")));
			Assert.True(File.Exists(Path.Combine(site, "img", "archive.gif")));
		}

		[Fact]
		public void EveryAlbumHasItsOwnPage()
		{
			string site = Export(4, false, false, out List<Album> albums);

			List<string> pages = albums.Select(a => AlbumPage(site, a)).ToList();
			// A distinct count equal to the album count means no two albums link to the same page.
			Assert.Equal(albums.Count, pages.Distinct().Count());
			foreach (Album album in albums)
				Assert.Contains("<TD VALIGN=\"middle\">" + album.Name + "</TD>", File.ReadAllText(AlbumPage(site, album)));
		}
	}
}
