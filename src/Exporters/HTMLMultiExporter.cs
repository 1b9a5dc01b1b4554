using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.IO;
using Commons;
using static Ethos.Ethos;

namespace Ethos.Exporters
{
	/// <summary>
	/// This Exporter is intended to create a multi-part HTML-based catalog/website
	/// </summary>
	public class HTMLMultiExporter : Exporter
	{
		private string mainFileName;

		#region Common things to all HTML-based exporters
		private HTMLCommon commonCmds;
		#endregion

		public HTMLMultiExporter(string iFileName)
		{
			mainFileName = iFileName;
			commonCmds = new HTMLCommon(ExportManager.TYPE_HTMLMULTI);
		}

		public override string MainFile()
		{
			DateTime date = DateTime.Today;
			return Utils.SanitizeFileName(Ethos.TheCatalog.Name) + " " + date.ToString("MM dd yyyy") + ".html";
		}

		private void exportTrack(StreamWriter w, Track track)
		{
			w.Write(Ethos.Meta.BuildMetaDataString(ExportManager.TYPE_HTMLMULTI, "<TD>" + MetaDataManager.WILDCARD + "</TD>", track));
		}

		/// <summary>
		/// Writes a row to the master exported file for the iAlbum observed, and creates
		/// a subpage for that album as well.
		/// </summary>
		/// <param name="w">the stream writer to which records to the master are made</param>
		/// <param name="album">the album to be exported</param>
		public void exportAlbum(StreamWriter w, Album album, ref ArrayList askedTracks, bool considerTracks)
		{	//must generate the file name:
			string prefixLabel;
			string suffixLabel;

			FileStream fs = null;
			StreamWriter sw = null;

			// Named after the album's ID, as its thumbnail: one page per album, whatever its name
			string fileName = album.ID + ".html";

			string catClass;
			// The ID_CAT bit of the album attributes turns category styling on; an album with
			// category -1 is always styled NOCAT.
			if (-1 == album.Category || 0 == (Settings.GetLong("export|meta|albumsAttributes") & MetaDataManager.ID_CAT))
				catClass = "NOCAT";
			else
				catClass = "CAT" + album.Category;

			prefixLabel = "<TD VALIGN=\"middle\"><A CLASS=\"" + catClass + "\" HREF=\"" + fileName + "\">";
			suffixLabel = "</A></TD>";
			//Create the link in the main file
			w.Write("<TR CLASS=\"" + catClass + "\">");

			w.WriteLine(Ethos.Meta.BuildMetaDataString(ExportManager.TYPE_HTMLMULTI, prefixLabel + MetaDataManager.WILDCARD + suffixLabel, album));
			w.WriteLine ("</TR>");

			//create subpage
			try
			{
				//first create the file for that current album
				fs = new FileStream(Path.GetDirectoryName(mainFileName) + Path.DirectorySeparatorChar + fileName, FileMode.Create);
				sw = new StreamWriter(fs);

				commonCmds.WriteDocumentHead(sw, Path.GetDirectoryName(mainFileName), Settings.GetInt32("export|innerData") == 1);

				if (!Settings.GetBool("export|htmlMulti|headerOnMainOnly"))
				{
					commonCmds.WriteHeader(sw);
				}
				else
				{
					sw.WriteLine("<DIV CLASS=\"MAINBODY\">");
				}

				sw.WriteLine("<CENTER>");
				sw.WriteLine("<BR/>");

				prefixLabel = "<TR CLASS=\"ALBUMDATA\"><TD CLASS=\"ALBUMLABEL\">" + MetaDataManager.LABEL_WILDCARD + " :</TD><TD VALIGN=\"middle\">";
				suffixLabel = "</TD></TR>";

				sw.WriteLine("<TABLE CELLPADDING=0 CELLSPACING=0 CLASS=\"ALBUMDATA\">");
				// The cover cell spans 99 rows so it stays beside every album detail row that
				// follows it.
				if (Settings.GetBool("export|htmlMulti|albumPics") && album.HasPicture())
				{
					sw.Write("<TR CLASS=\"ALBUMDATA\"><TD></TD><TD></TD><TD VALIGN=\"middle\" ROWSPAN=\"99\">");
					// The extension must come from the same format setting used when the
					// thumbnails are published, otherwise the link points to a missing file.
					sw.Write("<IMG CLASS=\"COVER\" SRC=\"thumbs/" + album.ID + "." + ImageFormatHelper.GetExtensionFromID(Settings.GetInt32("export|htmlMulti|albumPicFormat")) + "\">");
					sw.WriteLine("</TD></TR>");
				}
				sw.WriteLine(Ethos.Meta.BuildMetaDataString(ExportManager.TYPE_HTMLMULTI, prefixLabel + MetaDataManager.WILDCARD + suffixLabel, album));
				sw.WriteLine("</TABLE><br/><br/>");

				sw.WriteLine("<TABLE CELLSPACING=\"0\" CELLPADDING=\"0\" CLASS=\"TRACKLISTCONTAINER\">");

				// header
				sw.Write(Ethos.Meta.BuildHeader(ExportManager.TYPE_HTMLMULTI, "<TH>" + MetaDataManager.WILDCARD + "</TH>", "", MetaDataManager.EN_TRACK));

				int c = 0;
				foreach (Track track in album)
				{
					// When considerTracks is false every track is listed; otherwise only tracks
					// found in askedTracks.
					if(considerTracks == false || (considerTracks == true && askedTracks.Contains(track)))
					{
						c++;
						// Rows alternate TRACKLIST0 and TRACKLIST1, counting only the tracks
						// written, so filtered tracks do not break the striping.
						sw.WriteLine("<TR CLASS=\"TRACKLIST" + ((c - 1)%2) + "\">");
						exportTrack(sw, track);
						sw.WriteLine("</TR>");
					}
				}

				sw.WriteLine("</TABLE>");
				sw.WriteLine("<BR/>");
				sw.WriteLine("<a href=\"" + Path.GetFileName(mainFileName) + "\" class=\"back2main\">Back to Main</a>");
				sw.WriteLine("</CENTER>");
				// Write the footer
				if (!Settings.GetBool("export|htmlMulti|footerOnMainOnly"))
				{
					commonCmds.WriteFooter(sw);
				}
				else
				{
					sw.WriteLine("</DIV>");
				}

				commonCmds.WriteDocumentFoot(sw);
			}
			catch (Exception e)
			{
				Console.WriteLine(e.StackTrace);
				Ethos.Log.Error(e.Message);
			}

			// The writer is closed before its stream so buffered text is flushed; closing it also
			// closes the stream.
			if (sw != null)
			{
				sw.Close();
			}
			if (fs != null)
			{
				fs.Close();
			}
		}

		/// <summary>
		/// Exports the catalog to the file specified in the file attribute
		/// </summary>
		/// <param name="iProgressBar">the progress bar to be updated after each album export</param>
		public override bool Export(ref ProgressBar iProgressBar, ref ArrayList askedAlbums, ref ArrayList askedTracks, bool considerTracks)
		{
			string exportWorkDir = Path.GetDirectoryName(mainFileName);

			FileStream fs = null;
			StreamWriter sw = null;

			bool exportTerminated = true;
			try
			{
				fs = new FileStream(mainFileName, FileMode.Create);
				sw = new StreamWriter(fs);

				// Pictures and backgrounds are published before the list is written, so subpages
				// referring to thumbs/ find their images.
				commonCmds.WriteDocumentHead(sw, exportWorkDir, Settings.GetInt32("export|innerData") == 1);

				/* generate "pics" subdirectory and generate the pictures there */
				if (!Settings.GetBool("export|htmlMulti|withoutPics"))
				{
					commonCmds.PublishPics(exportWorkDir);

					/* generate picture for each album */
					if (Settings.GetBool("export|htmlMulti|albumPics"))
					// if we want to add albums' pictures.
					{
						commonCmds.PublishAlbumThumbnails(askedAlbums, exportWorkDir);
					}
				}

				if (CSS.MainBGPic != "")
				{
					commonCmds.PublishMainBG(exportWorkDir);
				}

				if (CSS.HeaderBGPic != "")
				{
					commonCmds.PublishHeaderBG(exportWorkDir);
				}

				commonCmds.WriteHeader(sw);

				commonCmds.WriteUpperIndexMarks(sw, askedAlbums);
				commonCmds.WriteCategoriesIndex(sw);

				// exportAlbum is called once per album, writing the main page row and creating its
				// subpage.
				commonCmds.WriteList(sw, ref askedAlbums, ref askedTracks, considerTracks, exportAlbum, ref iProgressBar);

				commonCmds.WriteFooter(sw);
				commonCmds.WriteDocumentFoot(sw);
			}
			catch (Exception e)
			{
				iProgressBar.Visible = false;
				Console.WriteLine(e.StackTrace);
				Ethos.Log.Error("An error has occured during export : " + e.Message);
				exportTerminated = false;
			}

			if (sw != null)
			{
				sw.Close();
			}
			if (fs != null)
			{
				fs.Close();
			}
			iProgressBar.Visible = false;

			return exportTerminated;

		} //EOF Export
	} //EOF HTMLMultiExporter
}//EOF Exporters namespace
