/*
 * Writes the albums and, optionally, the tracks the caller asked for into a plain-text file.
 * Export creates the file named at construction and writes the catalog header lines. It then
 * passes each requested album to exportAlbum, which writes either one summary line per album or a
 * framed banner followed by track lines from exportTrack, and finally writes the footer. A
 * progress bar advances once per album. Any exception is logged and turns the result into false.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;

using Commons;
using static Ethos.Ethos;


namespace Ethos
{
namespace Exporters
{
public class TextExporter : Exporter
{
	/// <summary>
	/// Output path; Export opens it with FileMode.Create, so an existing file is overwritten.
	/// </summary>
	private string mainFileName;


	//  *****
	//  Construction
	
	public TextExporter(string iFileName)
	{
		mainFileName = iFileName;
	}
	
	
	public override string MainFile()
	{
		// Default name made of the sanitized catalog name, a space, today's date as month, day and
		// year separated by spaces, and ".txt".
		return Utils.SanitizeFileName(TheCatalog.Name) + " " + DateTime.Today.ToString("MM dd yyyy") + ".txt";
	}

	
	private void exportTrack(Track track, StreamWriter w)
	{
		w.WriteLine(Meta.BuildTrimmedMetaDataString(ExportManager.TYPE_TEXT, " " + MetaDataManager.WILDCARD, track));
	}
	
	
	private void exportAlbum(Album album, StreamWriter w, ref System.Collections.ArrayList askedTracks, bool considerTracks)
	{
		// The same setting is read in Export: in album-only mode the column header is written
		// there once, while in track mode each album gets its own banner and header here.
		if (Settings.GetBool("export|exportTracks"))
		{
			int maxlen = 0, i;
			
			//	Header
			string banner = Settings.GetString("export|txt|albumBanner");
			banner = Meta.TransformMetas(banner, album);
			if (banner.Length > 0 && !banner.EndsWith("\n"))
				banner += "\n";
			
			string rest = banner;
			// Finds the widest banner line so every row can be padded to the same width. This loop
			// and the next assume each line, including the last, ends with '\n', which the lines
			// above make sure of.
			while (rest.Length > 0)
			{
				int j = rest.IndexOf('\n');
				maxlen = Math.Max(rest.Substring(0, j).Length, maxlen);
				rest = rest.Remove(0, j + 1);
			}
			char c = 'x';
			bool border = false;
			while (banner.Length > 0)
			{
				bool outputed = false;
				int j = banner.IndexOf('\n');
				string line = banner.Substring(0, j);

				// A line holding "%BORDER " is not printed; the character right after the
				// eight-character marker frames every line that follows it.
				i = line.IndexOf("%BORDER ");
				if (i != -1)
				{
					outputed = true;
					border = true;
					c = line[i + 8];
				}

				// A line holding "%HORZ_BAR " is replaced by a run of the character after the
				// marker. Its width is maxlen, plus 4 once a border is active (border character
				// and a space on each side), e.g. maxlen 10 with a border gives 14.
				i = line.IndexOf("%HORZ_BAR ");
				if (i != -1)
				{
					outputed = true;
					char ch = line[i + 10];
					for (i = 0; i < maxlen + (border ? 4 : 0); i++)
						w.Write(ch);
					w.WriteLine("");
				}
				
				if (!outputed)
				{
					if (border)
						w.Write(c + " ");
					// Padding to maxlen keeps the right border in one column.
					w.Write(line.PadRight(maxlen));
					if (border)
						w.WriteLine(" " + c);
					else
						w.WriteLine("");
				}
				
				banner = banner.Remove(0, j + 1);
			}
			w.WriteLine("");
			w.WriteLine(Meta.BuildPaddedHeader(ExportManager.TYPE_TEXT, MetaDataManager.WILDCARD, "-", MetaDataManager.EN_TRACK));
			// With considerTracks, only tracks listed in askedTracks are written; otherwise every
			// track of the album is.
			foreach (Track t in album)
				if (!considerTracks || (considerTracks && askedTracks.Contains(t)))
					exportTrack(t, w);
		}
		else
		{
			w.WriteLine(Meta.BuildTrimmedMetaDataString(ExportManager.TYPE_TEXT, " " + MetaDataManager.WILDCARD, album));
		}
		// Two blank lines separate consecutive albums in both modes.
		w.WriteLine("");
		w.WriteLine("");
	}
	
	
	public override bool Export(ref ProgressBar iProgressBar, ref ArrayList askedAlbums, ref ArrayList askedTracks, bool considerTracks)
	{
		bool exitStatus = true;
		
		FileStream f = null;
		StreamWriter w = null;
		
		try
		{
			f = new FileStream(mainFileName, FileMode.Create);
			w = new StreamWriter(f);

			if (TheCatalog.Header.Count > 0)
			{
				foreach (String line in TheCatalog.Header)
					w.WriteLine(Meta.TransformMetasHF(line));

				w.WriteLine("--------------------------------------------------------------------------------------");
				w.WriteLine("");
				w.WriteLine("");
			}
			
			// One step per album; the step is taken before the album is written.
			iProgressBar.Maximum = askedAlbums.Count;
			iProgressBar.Value = 0;
			iProgressBar.Visible = true;
			
			if (!Settings.GetBool("export|exportTracks"))
			{
				w.WriteLine(Meta.BuildPaddedHeader(ExportManager.TYPE_TEXT, MetaDataManager.WILDCARD, "=", MetaDataManager.EN_ALBUM));
				w.WriteLine("");
			}

			foreach (Album album in askedAlbums)
			{
				iProgressBar.PerformStep();
				exportAlbum(album, w, ref askedTracks, considerTracks);
			}
		
			if (TheCatalog.Footer.Count > 0)
			{
				w.WriteLine("");
				w.WriteLine("");
				w.WriteLine("--------------------------------------------------------------------------------------");
				foreach (String line in TheCatalog.Footer)
					w.WriteLine(Meta.TransformMetasHF(line));
			}
		}
		catch (Exception e)
		{
			// On failure the partly written file stays on disk and false is returned.
			System.Console.WriteLine(e.StackTrace);
			Log.Error("An error has occured during export : " + e.Message);
			exitStatus = false;
		}

		// These lines run after both success and failure, so the bar is always hidden; closing the
		// StreamWriter also closes the FileStream under it.
		iProgressBar.Visible = false;
		
		if (w != null)
			w.Close();

		return exitStatus;
	}
}
}
}
