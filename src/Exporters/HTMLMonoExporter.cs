using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Commons;
using static Ethos.Ethos;

namespace Ethos.Exporters
{
	/// <summary>
	/// HTMLMonoExporter manager the publish of the library in the HTML/PHP without hld browsing features (so one page is produced)
	/// </summary>
	public class HTMLMonoExporter : Exporter
	{

		private HTMLCommon commonCmds;
		
		///<summary>The name of the main file (one page so)</summary>
		private string mainFileName;

		///<summary>Ctor, set the private datas</summary>
		///<param name="iFileName"> The name of the main file</param>
		public HTMLMonoExporter(string iFileName)
		{
			mainFileName=iFileName;
			// Settings under export|htmlMono are read through this HTMLCommon.
			commonCmds=new HTMLCommon(ExportManager.TYPE_HTMLMONO);
		}

		///<summary>Get the name of the desired main file</summary>
		///<remarks>Build a filename with the catalog name and the date (ExpectedLibrary 12 04 2005.html)</remarks>
		public override string MainFile()
		{
			DateTime today=DateTime.Today;
			// For a catalog named Jazz exported on 12 April 2005 this gives "Jazz 04 12
			// 2005.html".
			return Utils.SanitizeFileName(TheCatalog.Name)+" "+today.ToString("MM dd yyyy")+".html";

		}//MainFile

		
		private void exportTrack(Track track, string treeName, int nodeID, StreamWriter w)
		{
			// Single quotes are escaped because the row ends up inside a single-quoted JavaScript
			// string passed to dTree.
			w.Write(Meta.BuildMetaDataString(ExportManager.TYPE_HTMLMONO, "<TD>" + MetaDataManager.WILDCARD + "</TD>", track).Replace("'", "\\'"));
		}//ExportTrack

		///<summary>Write the stuff in w for the album anAlbum</summary>
		///<param name="w"> The output writter</param>
		///<param name="album"> The album to output</param>
		///<param name="askedTracks"> List of the tracks to  be exported</param>
		///<param name="considerTracks"> If true, we only export the tracks in askedTracks, else we make no distinction</param>
		public void exportAlbum(StreamWriter w, Album album, ref ArrayList askedTracks, bool considerTracks )
		{
			string treeName="";
			string lBALISE="<TD VALIGN=\"middle\">";
			string rBALISE="</TD>";
			string picTag="";
			StringBuilder albumHtml;

			//Export the album picture/folder
			if (Settings.GetBool("export|htmlMono|albumPics") && album.HasPicture())
			{
				// The path must match the thumbs/<album ID>.<extension> file that
				// PublishAlbumThumbnails writes from the same format setting.
				picTag="<IMG CLASS=\"COVER\" SRC=\"thumbs/"+album.ID.ToString()+"."+ImageFormatHelper.GetExtensionFromID(Settings.GetInt32("export|htmlMono|albumPicFormat"))+"\"/>";
			}
			
			//If we don't export tracks, we display them a sort of Cover books if in HTMLMulti
			albumHtml=new StringBuilder("");
		
			// Without track export each album is a plain table row. With it, each album becomes a
			// dTree script in one cell.
			if (!Settings.GetBool("export|exportTracks"))
			{
				//Start of the tag with the css name
				albumHtml.Append("<TR CLASS=\"");
				//Album class
				//If not a known category
				if ((-1==album.Category)||(0==(Settings.GetLong("export|meta|albumsAttributes")&MetaDataManager.ID_CAT)))
				{
					// NOCAT is used when the album has no category (-1) or categories are not
					// exported. Otherwise CAT<n> matches the legend classes.
					albumHtml.Append("NOCAT");
				}
				else
				{
					albumHtml.Append("CAT"+album.Category);
				}
				albumHtml.Append("\">");
				albumHtml.Append(picTag);
			}
			else//Common header
			{
				w.Write("<TR>");
		
				// In tree mode the meta values are not split into cells but separated by a space
				// inside the node label.
				lBALISE=" ";//Blank after the header
				rBALISE="";
				// treeName becomes a global JavaScript variable, and writeExpandCollapse relies on
				// the same a<ID> names.
				treeName="a"+album.ID;

				//Begin of the dTree code
				w.WriteLine("<TD>");
				w.WriteLine("<script type=\"text/javascript\"><!--");
				w.WriteLine(treeName+" = new dTree('a"+album.ID+"');" );
			
				// Node 0 with parent -1 is the root. Its label string opens here and is closed
				// after the escaped album HTML.
				w.Write(treeName+".add(0,-1,'");
			

				//Album class
				albumHtml.Append("<FONT CLASS=\"");
				//If not a known category
				if ((-1==album.Category)||(0==(Settings.GetLong("export|meta|albumsAttributes")&MetaDataManager.ID_CAT)))
				{
					albumHtml.Append("NOCAT");
				}
				else
				{
					albumHtml.Append("CAT").Append(album.Category);
				}
				albumHtml.Append("\">");

			}//Else ! if not exportTracks


			//We write the body of the node
			w.Write(albumHtml);
			// The builder is emptied and reused for the meta values.
			albumHtml.Remove(0,albumHtml.Length);

			albumHtml.Append(Meta.BuildMetaDataString(ExportManager.TYPE_HTMLMONO, lBALISE+MetaDataManager.WILDCARD+rBALISE, album));
			
			

			//For standard exports (and MultiHTMLCoverBook exports)
			if (!Settings.GetBool("export|exportTracks"))
			{
				w.WriteLine(albumHtml);
			}
			else//For dNodeTree exports
			{
				albumHtml.Append("</FONT>");
				w.Write(albumHtml.Replace("'", "\\'"));
		
				w.Write("'");
				//If we have an archive, we mark in the table
				if (album is Archive)
				{
					// Archives get the icon that PublishPics copies into img.
					w.Write(",'img/archive.gif'");
				}
				w.WriteLine(");");
		
				//Begin of the EXPORT of the tracks
				if (album.NbTracks>0)
				{
					// Node 1 under the root holds the whole track table as one HTML label.
					w.Write(treeName+".add(1,0,'<DIV CLASS=\"TRACKLISTCONTAINER\">"+picTag+"<TABLE CELLSPACING=\"0\" CELLPADDING=\"0\" >");
					w.Write(Meta.BuildHeader(ExportManager.TYPE_HTMLMONO, "<TH>" + MetaDataManager.WILDCARD + "</TH>","",MetaDataManager.EN_TRACK));
		
					int iTrack=0;
					foreach ( Track theTrack in album)
					{
						//If we export all of them or if we export only the asked accordingly
						if  ((!considerTracks)  || (considerTracks && askedTracks.Contains(theTrack)))
						{
							iTrack++;
							//We load the current track
							w.Write("<TR CLASS=\"TRACKLIST"+((iTrack-1)%2).ToString()+"\">");
							exportTrack(theTrack, treeName,iTrack,w);
							w.Write("</TR>");
						}
					}//For

					w.WriteLine("</TABLE></DIV>');");
				}//If there is some track

				//We configure nicely the
				w.WriteLine(treeName+".config.useSelection = false;");
				w.WriteLine(treeName+".config.inOrder = true;" );
				w.WriteLine(treeName+".config.useLines = false;" );
				w.WriteLine(treeName+".config.folderLinks = false;" );
				//If asked to without picture
				if (Settings.GetBool("export|htmlMono|withoutPics"))
				{
					w.WriteLine(treeName+".config.useIcons = false;" );
				}

				// document.write renders the tree at this spot in the page.
				w.WriteLine("document.write("+treeName+");");

				w.WriteLine("//--></script>");

				//Close the dTree code
				w.WriteLine("</TD>");
			
			}//Else

			w.WriteLine("</TR>");

		}//exportAlbum

		///<summary>Write the javascript functions and the links used to expand or collapse all the album trees</summary>
		///<param name="w"> The output writter</param>
		///<param name="askedAlbums"> List of the albums to  be exported</param>
		private void writeExpandCollapse(StreamWriter w, ref ArrayList askedAlbums)
		{
			w.WriteLine("<script type=\"text/javascript\">");
			w.WriteLine("function expandAll()");
			w.WriteLine("{");
			foreach (Album album in askedAlbums)
			{
				// Each call targets the a<ID> tree that exportAlbum defines for that album.
				w.WriteLine("a"+album.ID+".openAll();");	
			}
			w.WriteLine("}");

			w.WriteLine("function closeAll()");
			w.WriteLine("{");
			foreach (Album album in askedAlbums)
			{
				w.WriteLine("a"+album.ID+".closeAll();");	
			}
			w.WriteLine("}");

			w.WriteLine("</script>");

			w.WriteLine();

			w.WriteLine("<A HREF=\"javascript: expandAll();\" CLASS=\"MAINBODY\">(Expand all)</A><BR/>");
			w.WriteLine("<A HREF=\"javascript: closeAll();\" CLASS=\"MAINBODY\">(Collapse all)</A>");
		}

		///<summary>Write all the needed to create the HTML/PHP page</summary>
		///<param name="iProgressBar"> The progress bar used to display the export state</param>
		///<param name="askedAlbums"> List of the albums to  be exported</param>
		///<param name="askedTracks"> List of the tracks to  be exported</param>
		///<param name="considerTracks"> If true, we only export the tracks in askedTracks, else we make no distinction</param>
		public override bool Export(ref ProgressBar iProgressBar, ref ArrayList askedAlbums, ref ArrayList askedTracks, bool considerTracks)
		{
			string exportPath=Path.GetDirectoryName(mainFileName);
			//The file and its means of writting
			FileStream FS_eiTunes=null;
			StreamWriter SW_eiTunes=null;
			bool noError=true;

			try
			{
				//Open the file in writting
				FS_eiTunes = new FileStream(mainFileName, FileMode.Create);
				SW_eiTunes = new StreamWriter(FS_eiTunes);

				//The style has the tree rules only when the tree is written
				CSS.UseTree=Settings.GetBool("export|exportTracks");

				//We publish the header for common HTML/IHTML exports
				commonCmds.WriteDocumentHead(SW_eiTunes, exportPath , Settings.GetInt32("export|innerData")==1);

				//We write the header of the JSTree and publish the pictures only if we are using it
				if (Settings.GetBool("export|exportTracks"))
				{
					commonCmds.WriteJSTree(Settings.GetInt32("export|innerData")==1 , SW_eiTunes, exportPath);
					//If the jstree is being used, we need its images
					if (!Settings.GetBool("export|htmlMono|withoutPics"))
					{
						// dTree images are copied only when the tree draws icons.
						commonCmds.PublishPics(exportPath);
					}
				}
				

				//If the album pictures are being displayed, we publish them
				if (Settings.GetBool("export|htmlMono|albumPics"))
				{
					commonCmds.PublishAlbumThumbnails(askedAlbums,exportPath);
				}
				//We publish the background image if defined
				if (CSS.MainBGPic!="")
				{
					commonCmds.PublishMainBG(exportPath);
				}
				//We publish the header (DIV) background image if defined
				if (CSS.HeaderBGPic!="")
				{
					commonCmds.PublishHeaderBG(exportPath);
				}

				//We write the header of the page
				commonCmds.WriteHeader(SW_eiTunes);
		
				//We write the index of the link in the html file we are creating
				commonCmds.WriteUpperIndexMarks(SW_eiTunes, askedAlbums);

				//We write the categories legend at the end of the file
				commonCmds.WriteCategoriesIndex(SW_eiTunes);
				
				//We write the functions to manage our dtree
				writeExpandCollapse(SW_eiTunes,ref askedAlbums);

				//We write the list iself
				commonCmds.WriteList(SW_eiTunes,ref askedAlbums, ref askedTracks, considerTracks, new HTMLCommon.ExportAlbumDelegate( this.exportAlbum), ref iProgressBar);

				//We write the footer
				commonCmds.WriteFooter(SW_eiTunes);

				//We write the eng of the HTML page
				commonCmds.WriteDocumentFoot(SW_eiTunes);
		
			}//Try
			catch (Exception e)//If something unwaited 
			{
				// Any failure is logged and reported by returning false. The partial file is still
				// closed below.
				iProgressBar.Visible=false;
				Ethos.Log.Error("An error has occured during export : "+e.Message);
				Console.WriteLine(e.StackTrace);//Just here to use the variable e and make the warning dissapear
				
				noError=false;
			}//Try

			//We close the files
			if ( SW_eiTunes != null )
			{
				// Closing the writer flushes it, and the stream is then closed as well.
				SW_eiTunes.Close();
			}
			if ( FS_eiTunes != null )
			{
				FS_eiTunes.Close();
			}

			//We release the gui progressbar
			iProgressBar.Visible=false;

			return noError;
		}//Publish		
	}//HTMLMonoExporter
}//Ethos
