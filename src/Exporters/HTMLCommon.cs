using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Commons;
using static Ethos.Ethos;

namespace Ethos.Exporters
{
	/// <summary>
	/// HTMLCommon provides services common to all the HTML exports types
	/// </summary>
	public class HTMLCommon
	{
		///<summary>Index key used for the names beginning with a non letter</summary>
		private const char MARKS_NUM_ID = '#';
		///<summary>Index key used for the names beginning with a non occidental letter</summary>
		private const char MARKS_NON_OCCIDENTAL_ID = 'え';

		///<summary>The type of the export using these services</summary>
		private int exportType;

		///<summary>Ctor, set the private datas</summary>
		///<param name="iExportType"> The type of the export using these services</param>
		public HTMLCommon(int iExportType)
		{
			// The export type picks which settings branch the picture and index-mark getters read.
			// A type other than mono, multi or PHP makes them return 0 or false.
			exportType=iExportType;
		}

		///<summary>Get the width of the album pictures for the current export type</summary>
		private int getAlbumPicWidth()
		{
			switch (exportType)
			{
				case ExportManager.TYPE_HTMLMONO:
					return Settings.GetInt32("export|htmlMono|albumPicWidth");
				case ExportManager.TYPE_HTMLMULTI:
					return Settings.GetInt32("export|htmlMulti|albumPicWidth");
				case ExportManager.TYPE_PHP:
					return Settings.GetInt32("export|php|albumPicWidth");
				default:
					return 0;
			}
		}

		///<summary>Get the height of the album pictures for the current export type</summary>
		private int getAlbumPicHeight()
		{
			switch (exportType)
			{
				case ExportManager.TYPE_HTMLMONO:
					return Settings.GetInt32("export|htmlMono|albumPicHeight");
				case ExportManager.TYPE_HTMLMULTI:
					return Settings.GetInt32("export|htmlMulti|albumPicHeight");
				case ExportManager.TYPE_PHP:
					return Settings.GetInt32("export|php|albumPicHeight");
				default:
					return 0;
			}
		}

		///<summary>Get the format of the album pictures for the current export type</summary>
		private int getAlbumPicFormat()
		{
			switch (exportType)
			{
				case ExportManager.TYPE_HTMLMONO:
					return Settings.GetInt32("export|htmlMono|albumPicFormat");
				case ExportManager.TYPE_HTMLMULTI:
					return Settings.GetInt32("export|htmlMulti|albumPicFormat");
				case ExportManager.TYPE_PHP:
					return Settings.GetInt32("export|php|albumPicFormat");
				default:
					return 0;
			}
		}

		///<summary>Tells if the index marks are exported for the current export type</summary>
		private bool getExportIndexMarks()
		{
			switch (exportType)
			{
				case ExportManager.TYPE_HTMLMONO:
					return Settings.GetBool("export|htmlMono|indexMarks");
				case ExportManager.TYPE_HTMLMULTI:
					return Settings.GetBool("export|htmlMulti|indexMarks");
				case ExportManager.TYPE_PHP:
					return Settings.GetBool("export|php|indexMarks");
				default:
					return false;
			}
		}

		///<summary>The fake delegation for the callback used by getThumbnailImage</summary>
		///<return>Always return false since no abort is planned</return>
		private bool ThumbDummyCallback()
		{
			// GetThumbnailImage requires an abort callback. Returning false means a thumbnail is
			// never cancelled.
			return false;
		}

		///<summary>Get the image of the folder containing the album as specified in the file Album.ImagePath</summary>
		///<return>The image found at Album.ImagePath or <I>null</I> if the image is not found</return>
		private Image getFolderPicture(Album anAlbum)
		{
			Image img=null;

			// A null or empty path yields null without logging. A path to a missing file is logged
			// and also yields null, so callers must handle null.
			if (null!=anAlbum.ImagePath && anAlbum.ImagePath.Length>0)
			{
				//log
				if (!File.Exists(anAlbum.ImagePath))
				{
					Ethos.Log.Error(anAlbum.ImagePath+" : the file is unreachable at the given location");
				}
				else
				{//We retrieve the image from the file.
					// Image.FromFile keeps the file open until the image is disposed, so the
					// caller owns the returned image and must dispose it.
					img = Image.FromFile(anAlbum.ImagePath);
				}
			}
			return img;
		}
		
		///<summary>Get the image stored in the file containing the album as specified in the file Album.getPicturedTrack()</summary>
		///<return>The image found in Album.getPicturedTrack() or <I>null</I> if the image is not found</return>
		private Image getEmbeddedPicture(Album anAlbum)
		{
			Image img=null;
			
			Track picturedTrack = anAlbum.getPicturedTrack();

			// Null when the album has no pictured track or that track holds no picture.
			if (null!=picturedTrack && picturedTrack.Pictures.Count>0)
			{
				img = picturedTrack.GetEmbeddedPicture();
			}
			

			return img;
		}

		///<summary>Publishes picture of albums as specified in the settings</summary>
		///<param name="askedAlbums"> Albums used in the associated html files</param>
		///<param name="iPath"> Where publish the pictures</param>
		///<remarks>Manage the size, the format changing and the selection of the source picture of the output image</remarks>
		public void PublishAlbumThumbnails(ArrayList askedAlbums, string iPath)
		{
			//Create a destination folder for all picture and thumbnails of tracks
			Directory.CreateDirectory(iPath + Path.DirectorySeparatorChar + "thumbs");

			//We get choose form the source pictures
			long prio=Settings.GetLong("export|albumPicsPriority");

			Image sourcePicFolder=null;
			Image sourcePicEmbed=null;
			Image sourcePic=null;
			Image thumbnail=null;

			
			
			// albumPicsPriority: 0 prefers the folder picture, 1 prefers the embedded one and
			// never reads the folder, 2 loads both and keeps the larger.
			foreach (Album anAlbum in askedAlbums)
			{
				//Step 1 : We get the source images
				
				//We get the images according to the given priority
				if (prio!=1)//If we can try getting the image in the data directory
				{
					sourcePicFolder=getFolderPicture(anAlbum);
				}
				//If no image in the prefered container was found
				// or if we want a comparison between the two images.
				if (null==sourcePicFolder || prio==2)
				{
					// The embedded picture is loaded when the folder gave none, and always under
					// priority 2 so the two can be compared.
					sourcePicEmbed=getEmbeddedPicture(anAlbum);
				}
				
				//Step 2 : Selection of the source image
				
				//If we prefer the images in folder and that one has been
				// found we select it
				if (prio==0)//FAV
				{
					sourcePic=(null==sourcePicFolder)?(sourcePicEmbed):(sourcePicFolder);
				}
				//Same for embedded
				else if (prio==1)//EV
				{
					sourcePic=(null==sourcePicEmbed)?(sourcePicFolder):(sourcePicEmbed);
				}
				//If we want a comparison
				else if (prio==2)//BIG
				{
					//If only one image is found we take it, else we take the biggest one
					if (null==sourcePicFolder)
					{
						sourcePic=sourcePicEmbed;
					}
					else if (null==sourcePicEmbed)
					{
						sourcePic=sourcePicFolder;
					}
					else
					{
						// Compared by pixel area, with ties going to the embedded picture. A
						// 500x500 folder image (250000) beats a 600x400 embedded one (240000).
						sourcePic=(sourcePicFolder.Width*sourcePicFolder.Height>sourcePicEmbed.Width*sourcePicEmbed.Height)?(sourcePicFolder):(sourcePicEmbed);
					}
				}

				//Step 3 : We convert the source image and put it in the needed place
				if (null!=sourcePic)
				{
					//We create the resized thumbnail
					thumbnail = sourcePic.GetThumbnailImage(getAlbumPicWidth(),getAlbumPicHeight(),new Image.GetThumbnailImageAbort(ThumbDummyCallback),IntPtr.Zero);
									
					//we create the file and store it in the thumbs folder
					thumbnail.Save(iPath + Path.DirectorySeparatorChar + "thumbs" + Path.DirectorySeparatorChar + anAlbum.ID + "." + ImageFormatHelper.GetExtensionFromID(getAlbumPicFormat()), ImageFormatHelper.GetImageFormatFromID(getAlbumPicFormat()));
					// The thumbnail was saved as thumbs/<album ID>.<extension>, the path
					// HTMLMonoExporter writes in its IMG tags, so name and format settings must
					// stay in step.
					thumbnail.Dispose();
				}//If no image can be found
				//We release the source images and the files they hold
				if (null!=sourcePicFolder) sourcePicFolder.Dispose();
				// Disposing the sources releases the files Image.FromFile holds open, whether or
				// not a thumbnail was written.
				if (null!=sourcePicEmbed) sourcePicEmbed.Dispose();
			}//Foreach
		}

		///<summary>Copy of the pictures used in the dTree into the Oupput folder</summary>
		///<param name="iPath"> Where publish the pictures</param>
		public void PublishPics(string iPath)
		{
			//We get the execution directory
			int lastSlashPos=Application.ExecutablePath.LastIndexOf(Path.DirectorySeparatorChar);
			//Create a destination folder for all picture and thumbnails of tracks
			Directory.CreateDirectory(iPath + Path.DirectorySeparatorChar + "img");
			//We copy the pictures of the dTree
			File.Copy(Application.ExecutablePath.Substring(0,lastSlashPos)+Path.DirectorySeparatorChar+"dTree"+Path.DirectorySeparatorChar+"img"+Path.DirectorySeparatorChar+"base.gif",iPath + Path.DirectorySeparatorChar + "img" + Path.DirectorySeparatorChar + "base.gif",true);
			// The dTree images are read from dTree/img beside the executable, and any earlier
			// copies in the output are overwritten.
			File.Copy(Application.ExecutablePath.Substring(0,lastSlashPos)+Path.DirectorySeparatorChar+"dTree"+Path.DirectorySeparatorChar+"img"+Path.DirectorySeparatorChar+"empty.gif",iPath + Path.DirectorySeparatorChar + "img" + Path.DirectorySeparatorChar + "empty.gif",true);
			File.Copy(Application.ExecutablePath.Substring(0,lastSlashPos)+Path.DirectorySeparatorChar+"dTree"+Path.DirectorySeparatorChar+"img"+Path.DirectorySeparatorChar+"nolines_minus.gif",iPath + Path.DirectorySeparatorChar + "img" + Path.DirectorySeparatorChar + "nolines_minus.gif",true);
			File.Copy(Application.ExecutablePath.Substring(0,lastSlashPos)+Path.DirectorySeparatorChar+"dTree"+Path.DirectorySeparatorChar+"img"+Path.DirectorySeparatorChar+"nolines_plus.gif",iPath + Path.DirectorySeparatorChar + "img" + Path.DirectorySeparatorChar + "nolines_plus.gif",true);
			// archive.gif sits directly beside the executable, not under dTree, and pages refer to
			// it as img/archive.gif.
			File.Copy(Application.ExecutablePath.Substring(0,lastSlashPos)+Path.DirectorySeparatorChar+"archive.gif",iPath + Path.DirectorySeparatorChar + "img" + Path.DirectorySeparatorChar + "archive.gif",true);
		}

		///<summary>Copy the background pictures</summary>
		public void PublishMainBG(string iPath)
		{
			//Create a destination folder for all picture and thumbnails of tracks
			Directory.CreateDirectory(iPath + Path.DirectorySeparatorChar + "img");
			//We copy the background picture
			File.Copy(CSS.MainBGPic,iPath + Path.DirectorySeparatorChar + "img" + Path.DirectorySeparatorChar + Path.GetFileName(CSS.MainBGPic),true);
		}
		/// <summary>
		/// Same as PublishMainBG for the header image: the file keeps its name inside img and an
		/// existing copy is overwritten.
		/// </summary>
		public void PublishHeaderBG(string iPath)
		{
			//Create a destination folder for all picture and thumbnails of tracks
			Directory.CreateDirectory(iPath + Path.DirectorySeparatorChar + "img");
			//We copy the background picture of the header
			File.Copy(CSS.HeaderBGPic,iPath + Path.DirectorySeparatorChar + "img" + Path.DirectorySeparatorChar + Path.GetFileName(CSS.HeaderBGPic),true);
		}

		///<summary>Write the header of the HTML/PHP page, with the meta and the comments </summary>
		///<param name="w"> The output writter</param>
		public void WriteHeader(StreamWriter w)
		{
			//We display the header
			if (TheCatalog.Header.Count>0)
			{
				// Header lines pass through Meta.TransformMetasHF and are not HTML-encoded here.
				w.WriteLine("<DIV CLASS=\"HEADER\">");
				IEnumerator myEnumeratorHeader=TheCatalog.Header.GetEnumerator();
				while ( myEnumeratorHeader.MoveNext())
				{
					w.WriteLine(Meta.TransformMetasHF((string)myEnumeratorHeader.Current)+"<br/>");
				}
				w.WriteLine("</DIV>");
			}
			
			//We write something to say that the main body begin
			w.WriteLine("<DIV CLASS=\"MAINBODY\">");

			//If header is not empty we add a <hr>
			if (TheCatalog.Header.Count>0)
			{
				// The separator only appears when a header was written. The MAINBODY div opened
				// above stays open until WriteFooter closes it.
				w.WriteLine("<hr width=\"*\"/>");
			}
		}

		///<summary>Write the CSS classes into the output file or an external file</summary>
		///<param name="w"> The output writter</param>
		///<param name="iPath"> Where extract the style.css file</param>
		///<param name="external"> If true, the tool creates a file style.css in the directory</param>
		public void WriteCSS(StreamWriter w, string iPath, bool external)
		{
			if ( external )
			{
				// create the style.css file
				FileStream FS_iTunes = new FileStream(iPath+Path.DirectorySeparatorChar+"style.css",FileMode.Create,FileAccess.Write);
				StreamWriter SW_iTunes = new StreamWriter(FS_iTunes);
		 
				// write the CSS classes
				CSS.WriteToStream( SW_iTunes );

				// The writer is closed before the stream so the buffered CSS reaches the file.
				// style.css is recreated on every export.
				SW_iTunes.Close();
				FS_iTunes.Close();
		
				// The link is relative, so the page must be written into iPath next to style.css.
				w.WriteLine("<link  REL=\"StyleSheet\" TYPE=\"text/css\" HREF=\"style.css\">" );
			}		
			else
			{
				// Inline CSS is wrapped in HTML comment markers inside the style element.
				w.WriteLine("<style type=\"text/css\">");
				w.WriteLine("<!--");
				// write the CSS classes
				CSS.WriteToStream( w );
				w.WriteLine("--></style>");
			}
		}

		///<summary>Write the index marks about the publishing of albums in HTML/PHP</summary>
		///<param name="w"> The output writter</param>
		///<param name="askedAlbums"> List of the albums to  be exported</param>
		public void WriteUpperIndexMarks(StreamWriter w, ArrayList askedAlbums)
		{
			string lSorter="";
			string rowSorter="";
			bool sortAlpha=false;
			Hashtable alphaActives=new Hashtable();

			//Export the upper links (index) to the tracks (only if asked)
			if (getExportIndexMarks())
			{
				// Only a first sort key of album name or artist gives the letter index. Any other
				// key lists the distinct values themselves.
				sortAlpha = (MetaDataManager.ID_ALBUM==Settings.GetLong("export|meta|albumsSortBy1") || MetaDataManager.ID_ARTIST==Settings.GetLong("export|meta|albumsSortBy1"));
				char firstChar;

				if (sortAlpha)
				{
					// 65 to 90 are 'A' to 'Z'. Every letter gets a cell even when no album starts
					// with it, and so do the '#' and non-occidental keys.
					for (int i=65 ; i < 91 ; i++)
					{//i : 65-90 , UpperCase
						alphaActives.Add((char)i,false);
					}
					alphaActives.Add(MARKS_NUM_ID,false);
					alphaActives.Add(MARKS_NON_OCCIDENTAL_ID,false);
				}

				w.WriteLine("<TABLE CELLSPACING=0 BORDER=0><TR CLASS=\"INDEXLINK\">");
				//Sorted on basis for each album
				foreach (Album album in askedAlbums)
				{
					//If we are on the alpha
					if (sortAlpha)
					{
						//Then we build the alpha dictionary
						if (MetaDataManager.ID_ALBUM==Settings.GetLong("export|meta|albumsSortBy1"))//sorted by name
						{
							//If no name we add at the end
							if (album.Name.Trim().Length>0)
							{
								firstChar=album.Name.Trim().ToUpper()[0];
							}//Else
							else 
							{
								// An empty name is keyed as 'n' and then classified like any other
								// first character.
								firstChar='n';
							}
							//If not valid or unknown
							if (!Char.IsLetter(firstChar))
							{
								// Non-letters share the '#' cell. A letter outside A to Z that
								// passes the occidental check is added as a new key by the
								// Hashtable indexer below.
								firstChar=MARKS_NUM_ID;
							}
							else if (!Utils.IsOccidentalChar(firstChar))
							{
								firstChar=MARKS_NON_OCCIDENTAL_ID;
							}
							//Then we set the hastable value to true to activate it
							alphaActives[firstChar]=true;
						}
						if (MetaDataManager.ID_ARTIST==Settings.GetLong("export|meta|albumsSortBy1"))
						{
							//If no name we add at the end
							if (album.Artist.Trim().Length>0)
							{
								firstChar=album.Artist.Trim().ToUpper()[0];
							}//Else
							else 
							{
								firstChar='n';
							}
							if (!Char.IsLetter(firstChar))
							{
								firstChar=MARKS_NUM_ID;
							}
							else if (!Utils.IsOccidentalChar(firstChar))
							{
								firstChar=MARKS_NON_OCCIDENTAL_ID;
							}
							//Then we set the hastable value to true to activate it
							alphaActives[firstChar]=true;
						}
					}
					else
					{
						// Non-alpha keys are the upper-cased meta string of each album.
						rowSorter=Meta.GetStringFromMeta(Settings.GetLong("export|meta|albumsSortBy1"),album).ToUpper();
					}
					
					//If not in an alpha sort/ if different from the last one
					if ((rowSorter!=lSorter)&& !sortAlpha)
					{
						lSorter=rowSorter;
						string encodedSorter=WebUtility.HtmlEncode(lSorter);
						// This href must equal the anchor name WriteList writes, and both are
						// HTML-encoded from the same upper-cased string.
						w.WriteLine("<TD><A HREF=\"#"+encodedSorter+"\" CLASS=\"INDEXLINK\">"+encodedSorter+"</A></TD>");
					}					
				}
				
				if (sortAlpha)
				{
					string linkClass="";
					string linkLabel="";

					//We insert into an array list so we have a sorted set
					ArrayList sortedKeys=new ArrayList();
					// Hashtable order is unspecified, so the keys are copied and sorted before
					// writing.
					IDictionaryEnumerator it=alphaActives.GetEnumerator();
					while (it.MoveNext()) 
					{
						sortedKeys.Add((char)it.Key);
					}
					
					//We sort the list on char values
					sortedKeys.Sort(new CharComparer());
					
					//We export the link dynamically
					foreach (char key in sortedKeys)
					{
						linkLabel=key.ToString();
						if (MARKS_NUM_ID==key)
						{
							linkLabel="#";
						}
						if (MARKS_NON_OCCIDENTAL_ID==key)
						{
							linkLabel="Other";
						}
						
						if ((bool)alphaActives[key])
						{
							linkClass="INDEXLINK";
							// These targets must match the '#' and 'Other' anchors WriteList
							// writes, or the links lead nowhere.
							lSorter=key.ToString();
							if (MARKS_NUM_ID==key)
							{
								lSorter="#";
							}
							if (MARKS_NON_OCCIDENTAL_ID==key)
							{
								lSorter="Other";
							}
						}
						else//Disactive the link if not set
						{
							// Letters with no album stay visible but get the disabled class and an
							// empty anchor.
							linkClass="INDEXDISABLED";
							lSorter="";
						}
						
						w.Write("<TD><A HREF=\"#"+WebUtility.HtmlEncode(lSorter)+"\" CLASS=\""+linkClass+"\">"+WebUtility.HtmlEncode(linkLabel)+"</A></TD>");
					}

				}

				w.WriteLine("</TR></TABLE><br>");

				//Reinit the sorters
				lSorter="";
				rowSorter="";
			}
		}

		///<summary>Write the lost of categories (in the HLML/PHP) used during this publishing</summary>
		///<param name="w"> The output writter</param>
		public void WriteCategoriesIndex(StreamWriter w)
		{

		
			//if there is some categories displayed, we display the legend
			if (0<(Settings.GetLong("export|meta|albumsAttributes") & MetaDataManager.ID_CAT))
			{
				// The legend is written only when the category bit is set in the albums attributes
				// mask.
				w.WriteLine("<br><br><TABLE BORDER=\"0\"><TR><TD><U>"+WebUtility.HtmlEncode(TheCatalog.CatLabel)+"</U></TD></TR>");
				for(int i=0;i<TheCatalog.Categories.Count;i++)
				{
					// The class suffix is the category's position in the list, the same number
					// album rows use in CAT<n>.
					w.Write("<TR><TD CLASS=\"CAT"+i.ToString()+"\">");
					w.Write(WebUtility.HtmlEncode(((Category)TheCatalog.Categories[i]).Name));
					w.WriteLine("</TD></TR>");
				}
				w.WriteLine("</TABLE>");
			}

		}

		///<summary>A delegation pointing on the fonction used for the each album</summary>
		public delegate void ExportAlbumDelegate( StreamWriter w, Album anAlbum, ref ArrayList askedTracks, bool considerTracks );

		///<summary>Write the list of the album passed in argument</summary>
		///<param name="w"> The output writter</param>
		///<param name="askedAlbums"> List of the albums to  be exported</param>
		///<param name="askedTracks"> List of the tracks to  be exported</param>
		///<param name="considerTracks"> If true, we only export the tracks in askedTracks, else we make no distinction</param>
		///<param name="albumProc"> The fonction to manage tracks and albums</param>
		///<param name="iProgressBar"> The object used to display the state of the export</param>
		public void WriteList(StreamWriter w, ref ArrayList askedAlbums, ref ArrayList askedTracks, bool considerTracks, HTMLCommon.ExportAlbumDelegate albumProc, ref ProgressBar iProgressBar)
		{
			//We set the maximum of the progess bar to be sur that we reach 100%
			iProgressBar.Maximum=askedAlbums.Count;
			// The bar maximum is the album count, and each album performs one step.
			iProgressBar.Value=0;
			iProgressBar.Visible=true;
			
			//sort by name if asked
			bool sortAlpha = (MetaDataManager.ID_ALBUM==Settings.GetLong("export|meta|albumsSortBy1") || MetaDataManager.ID_ARTIST==Settings.GetLong("export|meta|albumsSortBy1"));

			//Start of the big table containing the library
			w.WriteLine("<TABLE BORDER=0>");
			//We write the headers only if not exporting in dtree and not cover art mode
			//- The dTree header are into the nodes because the dTree shows the header (a loosing of place)

			if ( (!Settings.GetBool("export|exportTracks")) || (ExportManager.TYPE_HTMLMULTI==exportType))
			{
				// Column headers are written once here unless each album draws its own tree
				// header. Multi exports always get them.
				w.Write(Meta.BuildHeader(exportType, "<TH CLASS=\"NOCAT\">" + MetaDataManager.WILDCARD + "</TH>","",MetaDataManager.EN_ALBUM));
			}

			string lSorter="";
			string rowSorter="";
			foreach (Album album in askedAlbums)
			{
				//step progress bar
				iProgressBar.PerformStep();

				//Export the labels between the two albums
				if (getExportIndexMarks())
				{
					//If we can get the sort char
					//- 2 : name
					if (sortAlpha)
					{
						//By name
						if (MetaDataManager.ID_ALBUM==Settings.GetLong("export|meta|albumsSortBy1"))
						{
							// This key must be computed exactly as in WriteUpperIndexMarks so the
							// index links find these anchors.
							if (album.Name.Trim().Length>0)//If no name we add at the end
							{
								lSorter=album.Name.Trim().ToUpper()[0].ToString();
							}
							else 
							{
								lSorter="n";
							}
							//If not valid or unknown
							if (!Char.IsLetter(lSorter[0]))
							{
								lSorter="#";
							}
							//If is not a occidental letter
							else if (!Utils.IsOccidentalChar(lSorter[0]))
							{
								lSorter="Other";
							}
						}

						//4 : artist
						if (MetaDataManager.ID_ARTIST==Settings.GetLong("export|meta|albumsSortBy1"))
						{
							if (album.Artist.Trim().Length>0)//If no name we add at the end
							{
								lSorter=album.Artist.Trim().ToUpper()[0].ToString();
							}
							else 
							{
								lSorter="n";
							}
							//If not valid or unknown
							if (!Char.IsLetter(lSorter[0]))
							{
								lSorter="#";
							}
							else if (!Utils.IsOccidentalChar(lSorter[0]))
							{
								lSorter="Other";
							}
						}
					}//If sortAlpha
					else
					{
						lSorter=Meta.GetStringFromMeta(Settings.GetLong("export|meta|albumsSortBy1"),album).ToUpper();
					}//Else (sortAlpha)
					
					//if different from the last one
					if (lSorter!=rowSorter)
					{
						rowSorter=lSorter;
						string encodedRowSorter=WebUtility.HtmlEncode(rowSorter);
						w.WriteLine("<TR><TD><br></TD></TR>");
						// The anchor name is the encoded key, such as 'A', '#' or 'Other'.
						w.WriteLine("<TR><TD><A NAME=\""+encodedRowSorter+"\" CLASS=\"INDEX\">-"+encodedRowSorter+"-</TD></TR>");
					}					
				}


				// The delegate writes the album row itself, after any anchor.
				albumProc(w, album, ref askedTracks, considerTracks);
			}
				
			//End of the library
			w.WriteLine("</TABLE>");
		}

		///<summary>Write the footer of the HTML/PHP page and close the main body</summary>
		///<param name="w"> The output writter</param>
		public void WriteFooter(StreamWriter w)
		{
			//If footer is not empty we add a <hr>
			if (TheCatalog.Footer.Count>0)
			{
				w.WriteLine("<br/><br/><hr width=\"*\"/>");
				w.WriteLine("<DIV CLASS=\"FOOTER\">");
				
				//We display the footer
				IEnumerator myEnumeratorFooter=TheCatalog.Footer.GetEnumerator();
				while (myEnumeratorFooter.MoveNext())
				{
					w.WriteLine(Meta.TransformMetasHF((string)myEnumeratorFooter.Current)+"<br/>");
				}
				w.WriteLine("</DIV>");
			}

			// Closes the MAINBODY div that WriteHeader opened, whether or not a footer exists.
			w.WriteLine("</DIV>");
		}

		///<summary>Write the end of the HTML/PHP page</summary>
		///<param name="w"> The output writter</param>
		public void WriteDocumentFoot(StreamWriter w)
		{
			w.WriteLine("</BODY>");
			w.WriteLine("</HTML>");
		}

		///<summary>Write the dTree javascript, linked to an external file or inside the page</summary>
		///<param name="external"> If true, the script is copied into a file dtree.js in the directory</param>
		///<param name="w"> The output writter</param>
		///<param name="iPath"> Where copy the dtree.js file</param>
		public void WriteJSTree(bool external, StreamWriter w, string iPath)
		{
			//We write the javascript functions
			//We get the execution directory
			int lastSlashPos=Application.ExecutablePath.LastIndexOf(Path.DirectorySeparatorChar);

			// External mode links dtree.js and copies it beside the page, overwriting any copy.
			// Inline mode copies the file line by line into the page.
			if ( external )
			{
				//The JSTree link
				w.WriteLine("<script type=\"text/javascript\" src=\"dtree.js\">");
				w.WriteLine("</script>");

				//We copy the javascript 
				File.Copy(Application.ExecutablePath.Substring(0,lastSlashPos)+Path.DirectorySeparatorChar+"dTree"+Path.DirectorySeparatorChar+"dtree.js",iPath + Path.DirectorySeparatorChar + "dtree.js",true);
			}
			else
			{
				//We write the javascript functions
				w.WriteLine("<script type=\"text/javascript\">");

				StreamReader reader;
				reader=new StreamReader(Application.ExecutablePath.Substring(0,lastSlashPos)+Path.DirectorySeparatorChar+"dTree"+Path.DirectorySeparatorChar+"dtree.js");
				string sLine = reader.ReadLine();
				while(null!=sLine)
				{
					w.WriteLine(sLine);
					sLine = reader.ReadLine();
				}
				reader.Close();
				w.WriteLine("</script>");
			}
		}

		///<summary>Write all the needed to create the HTML/PHP page</summary>
		///<param name="w"> The output writter</param>
		///<param name="iPath"> The path used for export used to export into extrenal files (like CSS)</param>
		///<param name="externalCSS"> If true, exports into an external style.css file</param>
		public void WriteDocumentHead(StreamWriter w, string iPath, bool externalCSS)
		{
			//We write the HTML header of the page
			w.WriteLine("<HTML>");
			
			//iTunesEXPORT Charset
			w.WriteLine("<META HTTP-EQUIV='Content-Type' CONTENT='text/html;CHARSET=UTF-8'>");

			//Title of the iTunes export
			w.WriteLine("<HEAD><TITLE>");
			// The catalog name is user text, so it is encoded.
			w.Write(WebUtility.HtmlEncode(TheCatalog.Name));
			w.WriteLine("</TITLE>");			

			// The CSS must be written before HEAD is closed.
			WriteCSS(w,iPath,externalCSS);
			
			//Closing the head
			w.WriteLine("</HEAD>");

			//Beginning of the body
			w.WriteLine("<BODY>");
		}

	}
}
