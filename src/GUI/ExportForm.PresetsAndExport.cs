/*
 * Runs the export dialog's interactive side: background colour and picture choices, the thumbnail
 * preview, saving and loading export presets, a one-album preview export, and the real export of
 * the checked albums. Several handlers share state. currentBgPopup is set by whatever opens
 * BgPopup and is read by the two colour menu handlers. selectedTracks and considerTracks are
 * filled by the track query and used by the export. toConfig copies form values into
 * Ethos.Settings before each save, preview or export, and fromConfig copies them back after a
 * load. The export path runs from exportPopup to doExport, which shows SaveExportDLG, and
 * SaveExportDLG_FileOk does the work.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Ethos.GUI.Dialogs;
using Microsoft.Win32;
using CommonsUtils = Commons.Utils;

namespace Ethos.GUI
{
    public partial class ExportForm : System.Windows.Forms.Form
    {
		#region ATTRIBUTES
		/// <summary>
		/// Ordered metadata field IDs for album rows; each entry is a MetaDataManager ID, so the
		/// position of an ID in this array is fixed by this list.
		/// </summary>
		private static long[] AlbumsMetaCorresp	= {MetaDataManager.ID_ID, MetaDataManager.ID_ALBUM, MetaDataManager.ID_ARTIST, MetaDataManager.ID_YEAR,
			MetaDataManager.ID_GENRE, MetaDataManager.ID_CAT, MetaDataManager.ID_COMMENT, MetaDataManager.ID_BITRATE,
			MetaDataManager.ID_DURATION, MetaDataManager.ID_RATING, MetaDataManager.ID_B_SIZE, MetaDataManager.ID_KB_SIZE,
			MetaDataManager.ID_MB_SIZE, MetaDataManager.ID_CATALOG, MetaDataManager.ID_NUM_CDS};
		/// <summary>
		/// Ordered metadata field IDs for track rows, built the same way as the album list but with
		/// track-only fields such as track, disc, filename and codec.
		/// </summary>
		private static long[] TracksMetaCorresp	= {MetaDataManager.ID_ID, MetaDataManager.ID_TITLE, MetaDataManager.ID_ARTIST, MetaDataManager.ID_COMPOSER,
			MetaDataManager.ID_YEAR, MetaDataManager.ID_GENRE, MetaDataManager.ID_COMMENT, MetaDataManager.ID_BITRATE,
			MetaDataManager.ID_DURATION, MetaDataManager.ID_B_SIZE, MetaDataManager.ID_KB_SIZE, MetaDataManager.ID_MB_SIZE,
			MetaDataManager.ID_TRACK, MetaDataManager.ID_DISC, MetaDataManager.ID_RATING, MetaDataManager.ID_FILENAME,
			MetaDataManager.ID_CODEC};
		#endregion
			
		#region EVENT HANDLERS
		/// <summary>
		/// picLoad names the background the picture dialog was opened for; any value other than
		/// body or header leaves both path boxes untouched.
		/// </summary>
		private void LoadPicDLG_FileOk(object sender, CancelEventArgs e)
		{
			if(BG_MAINBODY == picLoad)
				BodyBgPicEdit.Text = LoadPicDLG.FileName;
			if(BG_HEADER == picLoad)
				HeaderBgPicEdit.Text = LoadPicDLG.FileName;
		}

		private void withPicsChk_CheckedChanged(object sender, System.EventArgs e)
		{
			PicPanel1.Enabled = withPicsChk.Checked;
		}

		private void PicsChk_CheckedChanged(object sender, System.EventArgs e)
		{
			PicPanel2.Enabled = PicsChk.Checked;
		}

		private void button8_Click(object sender, System.EventArgs e)
		{
			// Point (Width, 0) is in button coordinates, so the popup opens flush against the
			// button's right edge.
			PicFmtPopup.Show(button8,new Point(button8.Width,0));
		}

		private void BorderChk_CheckedChanged(object sender, System.EventArgs e)
		{
			BorderPanel.Enabled = BorderChk.Checked;
		}

		private void PicBorderColorBox_Click(object sender, System.EventArgs e)
		{
			// Must be set before the popup shows, because menuItem1_Click and menuItem3_Click read
			// it to find the colour box they should edit.
			currentBgPopup = BG_PICBORDER;
			BgPopup.Show(PicBorderColorBox,new Point(PicBorderColorBox.Width,0));
		}
		
		/// <summary>
		/// Picks a real colour for the target in currentBgPopup: maps it to its colour box and
		/// sample label, seeds the colour dialog with the box's current colour, and applies the
		/// choice on OK. An unknown target leaves colorBox null, so nothing happens.
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			PictureBox colorBox		= null;
			Label	   sample		= null;
					
			switch(currentBgPopup)
			{
				case BG_MAINBODY:
					colorBox		= BGColorBox;
					sample			= AlbumsDataSample;
					break;
				case BG_HEADER:
					colorBox		= HeaderBGColorBox;
					sample			= HeaderSample;
					break;
				case BG_FOOTER:
					colorBox		= FooterBGColorBox;
					sample			= FooterSample;
					break;
				case BG_ALBUM_HEADER:
					colorBox		= AlbumsDetailBGColorBox;
					sample			= AlbumsDetailDataSample;
					break;
				case BG_TRACKLIST:
					colorBox		= TracklistBGColorBox;
					sample			= TracklistDataSample;
					break;
				case BG_ALTERNATETRACKLIST:
					colorBox		= TracklistAlternateBGColorBox;
					sample			= TracklistAlternateDataSample;
					break;
                case BG_PICBORDER:
                    colorBox = PicBorderColorBox;
                    // The picture border has no sample label, so only its colour box changes.
                    sample = null;
                    break;
			}
			
			if(null != colorBox)
			{
				ColorDLG.Color	= colorBox.BackColor;
				if(DialogResult.OK == ColorDLG.ShowDialog())
				{
					// Removing the image drops the transparent marker that menuItem3_Click may
					// have set, so the box shows the plain colour again.
					colorBox.Image = null;
					colorBox.BackColor = ColorDLG.Color;
					if(null != sample)
						sample.BackColor = ColorDLG.Color;
						
					// Only the body and header backgrounds have picture previews, so only they
					// redraw the HTML samples and the preview for the layout index currently
					// selected.
					if((BG_MAINBODY == currentBgPopup)||(BG_HEADER == currentBgPopup))
					{
						int	 currentLayout = 0;
						if(BG_MAINBODY == currentBgPopup)
						{
							BodyPreviewPicBox.BackColor = ColorDLG.Color;
							currentLayout = BodyBgPicLayoutCb.SelectedIndex;
						}
						if(BG_HEADER == currentBgPopup)
						{
							HeaderPreviewPicBox.BackColor = ColorDLG.Color;
							currentLayout = HeaderBgPicLayoutCb.SelectedIndex;
						}
                        refreshHtmlSamplePics();
						updatePreviewPic(currentBgPopup,currentLayout);
					}
				}
			}
		}

		/// <summary>
		/// Marks the target in currentBgPopup as transparent: the colour box gets the
		/// transparentPic image, and the sample label takes the panel's own background colour.
		/// </summary>
		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			PictureBox colorBox		= null;
			Label	   sample		= null;
					
			switch(currentBgPopup)
			{
				case BG_MAINBODY:
					colorBox		= BGColorBox;
					sample			= AlbumsDataSample;
					break;
				case BG_HEADER:
					colorBox		= HeaderBGColorBox;
					sample			= HeaderSample;
					break;
				case BG_FOOTER:
					colorBox		= FooterBGColorBox;
					sample			= FooterSample;
					break;
				case BG_ALBUM_HEADER:
					colorBox		= AlbumsDetailBGColorBox;
					sample			= AlbumsDetailDataSample;
					break;
				case BG_TRACKLIST:
					colorBox		= TracklistBGColorBox;
					sample			= TracklistDataSample;
					break;
				case BG_ALTERNATETRACKLIST:
					colorBox		= TracklistAlternateBGColorBox;
					sample			= TracklistAlternateDataSample;
					break;
                case BG_PICBORDER:
                    colorBox = PicBorderColorBox;
                    sample = null;
                    break;
			}

			if(null != colorBox)
			{
				colorBox.Image = transparentPic;
				// ColorDLG.Color holds the last colour picked in the dialog for any target, not
				// necessarily this box's own colour.
				colorBox.BackColor	= ColorDLG.Color;
			}
			if(null != sample)
				sample.BackColor = layoutPanel_Fonts.BackColor;
		}

		/// <summary>
		/// GetThumbnailImage requires an abort callback; returning false means the thumbnail is
		/// never aborted.
		/// </summary>
		private bool ThumbDummyCallback()
		{
			return false;
		}
		
		/// <summary>
		/// Resizes the picture preview from both up-downs, whichever of them changed, and centres
		/// it in a 120-pixel square. A thumbnail is drawn only when the sample file exists next to
		/// the executable and both sizes are positive.
		/// </summary>
		private void PicWidthUd_ValueChanged(object sender, System.EventArgs e)
		{
			PicPreviewImg.Width 	= (int)PicWidthUd.Value;
			PicPreviewImg.Height 	= (int)PicHeightUd.Value;
			
			string	sampleFile = Path.GetDirectoryName(Application.ExecutablePath)+Path.DirectorySeparatorChar+SAMPLEPIC_FILENAME;
			
			if((File.Exists(sampleFile))&&(PicPreviewImg.Width > 0)&&(PicPreviewImg.Height > 0))
			{
				Image.GetThumbnailImageAbort	myCallback = new Image.GetThumbnailImageAbort(ThumbDummyCallback);
				PicPreviewImg.Image = samplePic.GetThumbnailImage(PicPreviewImg.Width,PicPreviewImg.Height,myCallback,IntPtr.Zero);
			}
			// Centring example: width 80 gives Left = (120 - 80) / 2 = 20. Width 75 gives 22.5,
			// which Math.Round's default to-even rounding turns into 22. A height of 200 gives Top
			// = -40.
			PicPreviewImg.Top = (int)Math.Round((120-PicPreviewImg.Height)/2.0);
			PicPreviewImg.Left= (int)Math.Round((120-PicPreviewImg.Width)/2.0);
			
		}
		
		/// <summary>
		/// One handler serves both layout combos; the sender tells it which preview, body or
		/// header, to redraw.
		/// </summary>
		private void BodyBgPicLayoutCb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(sender.Equals(BodyBgPicLayoutCb))
				updatePreviewPic(BG_MAINBODY,((ComboBox)sender).SelectedIndex);
			if(sender.Equals(HeaderBgPicLayoutCb))
				updatePreviewPic(BG_HEADER,((ComboBox)sender).SelectedIndex);
		}

		private void SavePresetBtn_Click(object sender, System.EventArgs e)
		{
			// This only syncs the settings; the file is written in SaveDLG_FileOk once the user
			// picks a path.
			toConfig();
			
			// Reset clears the dialog's filter and title, so restoreSaveDlgProps puts them back
			// before the dialog is shown.
			SaveDLG.Reset();
			restoreSaveDlgProps();
			SaveDLG.InitialDirectory = Ethos.Settings.GetString("dirs|exportTemplates");
			SaveDLG.ShowDialog();
		}

		private void SaveDLG_FileOk(object sender, CancelEventArgs e)
		{
			string path = SaveDLG.FileName;
			if(path.Length > 0)
			{
				// The folder part of the chosen path is remembered for next time. For example,
				// "C:\presets\a.xpp" stores "C:\presets".
				int pos = path.LastIndexOf(Path.DirectorySeparatorChar);
				Ethos.Settings.SetParameter("dirs|exportTemplates",path.Substring(0,pos));
				if(!SavePreset(path))
				{
					MessageBox.Show(this,"SAVING INCOMPLETE ! An error has occured while saving !");
				}
				else
				{
					Ethos.Log.Info("Presets successfuly saved to "+path);
				}
			}
		}
		
		private void LoadPresetBtn_Click(object sender, System.EventArgs e)
		{
			LoadDLG.Reset();
			restoreLoadDlgProps();
			LoadDLG.InitialDirectory = Ethos.Settings.GetString("dirs|exportTemplates");
			LoadDLG.ShowDialog();
		}
		
		/// <summary>
		/// fromConfig(EV_ALL) runs even after a failed load, so the form shows whatever
		/// Ethos.Settings now holds.
		/// </summary>
		private void LoadDLG_FileOk(object sender, CancelEventArgs e)
		{
			string path = LoadDLG.FileName;
			if(path.Length > 0)
			{
				int pos = path.LastIndexOf(Path.DirectorySeparatorChar);
				Ethos.Settings.SetParameter("dirs|exportTemplates",path.Substring(0,pos));
				if(!LoadPreset(path))
				{
					MessageBox.Show(this,"LOADING INCOMPLETE ! An error has occured while loading !");
				}
				else
				{
					Ethos.Log.Info("Presets successfuly loaded from "+path);
				}
				fromConfig(EV_ALL);
			}
		}

		/// <summary>
		/// Writes the settings section for the current export type to a binary file.
		/// FileMode.Create overwrites an existing file. The section key is "export|" plus a type
		/// suffix; for example, TYPE_HTMLMONO gives "export|htmlMono". An unlisted type leaves the
		/// bare "export|".
		/// </summary>
		private bool SavePreset(string iPath)
		{
			bool done					= true;
			FileStream myFile 			= new FileStream(iPath,FileMode.Create);
			BinaryWriter myWriter 		= new BinaryWriter(myFile);
			string		 mode			= "export|";

			switch(Ethos.Settings.GetInt32("export|type"))
			{
				case ExportManager.TYPE_TEXT:
					mode += "txt";break;
				case ExportManager.TYPE_HTMLMONO:
					mode += "htmlMono";break;
				case ExportManager.TYPE_HTMLMULTI:
					mode += "htmlMulti";break;
				case ExportManager.TYPE_PHP:
					mode += "php";break;
				case ExportManager.TYPE_XML:
					mode += "xml";break;
				case ExportManager.TYPE_CSV:
					mode += "csv";break;
			}
			
			try
			{
				// Syncs the form again so the stream holds its latest values, even if they changed
				// while the dialog was open.
				toConfig();
				Ethos.Settings.SaveToStream(mode,myWriter);
			}
			catch(Exception e)
			{
				Console.WriteLine(e.StackTrace);
				Ethos.Log.Error("An error has occured while saving presets : "+e.Message);
				done 	= false;
			}
			
			
			// Closing the writer and then the file runs whether or not the save threw.
			myWriter.Close();
			myFile.Close();
			
			return done;
		}
		
		/// <summary>
		/// Reads a preset into the settings section of the format selected in formatCb. Indices 0
		/// to 5 follow the same order as the type suffixes in SavePreset, so a preset loads into
		/// the section of the format shown on screen, not of the type it was saved with.
		/// </summary>
		private bool LoadPreset(string iPath)
		{
			bool done					= true;
			FileStream myFile 			= new FileStream(iPath,FileMode.Open);
			BinaryReader myReader 		= new BinaryReader(myFile);
			string		 mode			= "export|";

			switch(formatCb.SelectedIndex)
			{
				case 0:
					mode += "txt";break;
				case 1:
					mode += "htmlMono";break;
				case 2:
					mode += "htmlMulti";break;
				case 3:
					mode += "php";break;
				case 4:
					mode += "xml";break;
				case 5:
					mode += "csv";break;
			}
			
			try
			{
				// done takes LoadFromStream's own result; the CSS config for the current type is
				// then reloaded and the form refreshed from the settings.
				done = Ethos.Settings.LoadFromStream(mode,myReader);
				Ethos.CSS.RetrieveConfig(Ethos.Settings.GetInt32("export|type"));
				fromConfig(EV_ALL);
			}
			catch(Exception e)
			{
				Console.WriteLine(e.StackTrace);
				Ethos.Log.Error("An error has occured while loading presets : "+e.Message);
				done 	= false;
			}
			
			myReader.Close();
			myFile.Close();
			
			// Runs after the streams are closed, whether or not the load succeeded.
			Ethos.Refresh(this);
			
			return done;
		}
		
		/// <summary>
		/// Exports only Ethos.PreviewAlbum, with an empty track list and no track filtering, into a
		/// "temp" folder beside the executable, then opens the result through the shell.
		/// </summary>
		private void previewBtn_Click(object sender, System.EventArgs e)
		{
			toConfig();
			
			ArrayList myAlbums		= new ArrayList();
			ArrayList myTracks		= new ArrayList();
			
			myAlbums.Add(Ethos.PreviewAlbum);
			myAlbums.Sort(new EntityComparer());

			string mExportedFile	= ExporterFactory.GetDefaultFileName(Ethos.Settings.GetInt32("export|type"));
			string mExportedDir     = Path.GetDirectoryName(Application.ExecutablePath)+Path.DirectorySeparatorChar+"temp";
			// CreateDirectory does nothing if the folder already exists.
			Directory.CreateDirectory(mExportedDir);
			Exporter myExporter		= ExporterFactory.CreateExporter(Ethos.Settings.GetInt32("export|type"),mExportedDir+Path.DirectorySeparatorChar+mExportedFile);
			
			if(!myExporter.Export(ref progressBar,ref myAlbums,ref myTracks,false))
				MessageBox.Show(this,"EXPORT INCOMPLETE ! An error has occured while exporting !");
			
			// Runs even after a failed export, opening whatever file is at that path.
			System.Diagnostics.Process.Start(mExportedDir+Path.DirectorySeparatorChar+mExportedFile);
		}

		private void exportBtn_Click(object sender, System.EventArgs e)
		{
			exportPopup.Show(exportBtn,new Point(exportBtn.Width,0));
		}
		
		/// <summary>
		/// Prepares SaveExportDLG for the current export type: it starts in that type's last export
		/// folder and suggests the exporter's default file name, extension and filter. ShowDialog
		/// blocks, and the export itself runs in SaveExportDLG_FileOk before it returns.
		/// </summary>
		private void doExport()
		{
			toConfig();
			
			SaveExportDLG.Reset();
			
			switch(Ethos.Settings.GetInt32("export|type"))
			{
				case ExportManager.TYPE_TEXT:
					SaveExportDLG.InitialDirectory = Ethos.Settings.GetString("dirs|lastTXTExport");break;
				case ExportManager.TYPE_HTMLMONO:
					SaveExportDLG.InitialDirectory = Ethos.Settings.GetString("dirs|lastHTMLMonoExport");break;
				case ExportManager.TYPE_HTMLMULTI:
					SaveExportDLG.InitialDirectory = Ethos.Settings.GetString("dirs|lastHTMLMultiExport");break;
				case ExportManager.TYPE_PHP:
					SaveExportDLG.InitialDirectory = Ethos.Settings.GetString("dirs|lastPHPExport");break;
				case ExportManager.TYPE_XML:
					SaveExportDLG.InitialDirectory = Ethos.Settings.GetString("dirs|lastXMLExport");break;
				case ExportManager.TYPE_CSV:
					SaveExportDLG.InitialDirectory = Ethos.Settings.GetString("dirs|lastCSVExport");break;
				default:
					break;
			}
			
			SaveExportDLG.FileName                  = ExporterFactory.GetDefaultFileName(Ethos.Settings.GetInt32("export|type"));
			SaveExportDLG.DefaultExt                = Path.GetExtension(SaveExportDLG.FileName);
			SaveExportDLG.Filter                    = "Exported filetype ("+SaveExportDLG.DefaultExt+")|*."+SaveExportDLG.DefaultExt+"|All Files|*.*";
			SaveExportDLG.Title                     = "Exporting your catalog...";

			SaveExportDLG.ShowDialog();
		}
		
		private void exportMI_Click(object sender, System.EventArgs e)
		{
			doExport();
		}
		
		/// <summary>
		/// Because doExport returns only after the FileOk handler has finished, the file can be
		/// opened right away. If the user cancelled, FileName still holds the suggested default, so
		/// the Exists checks decide whether anything is launched.
		/// </summary>
		private void exportViewMI_Click(object sender, System.EventArgs e)
		{
			doExport();
			if(ExportManager.TYPE_PHP != Ethos.Settings.GetInt32("export|type"))
			{
				if(System.IO.File.Exists(SaveExportDLG.FileName))
				{
					System.Diagnostics.Process.Start(SaveExportDLG.FileName);
				}
			}
			else // In PHP mode we want to launch the calling directory file_list
			{
				if(System.IO.Directory.Exists(Path.GetDirectoryName(SaveExportDLG.FileName)))
				{
					System.Diagnostics.Process.Start(Path.GetDirectoryName(SaveExportDLG.FileName));
				}
			}
		}

		/// <summary>
		/// Exports the checked albums. The counter i walks the catalog in step with albumList, so
		/// the list's items must be in catalog order. With a track query active, an album is kept
		/// only if at least one selected track has that album as its parent.
		/// </summary>
		private void SaveExportDLG_FileOk(object sender, CancelEventArgs e)
		{
			if(!CommonsUtils.IsFileModifiable(SaveExportDLG.FileName))
			{
				MessageBox.Show(this,"Error - Cannot access to file. It might be in use by another application.");
			}
			else
			{
				ArrayList		myAlbums = new ArrayList();
			
				Ethos.TheCatalog.ClearExportedIDs();
				
				int i = 0;
				foreach(Album myAlbum in Ethos.TheCatalog)
				{
					if(albumList.GetItemChecked(i))
					{
						bool doTheJob = false;
						if(considerTracks)
						{
							foreach (Track track in selectedTracks)
							{
								if(track.Parent.ID == myAlbum.ID)
								{
									doTheJob = true;
									break;
								}
							}
						}
						else
						{
							doTheJob = true;
						}
						
						if(doTheJob)
						{
							Album exported = myAlbum;
							// SortTracks runs on the catalog's own album. The article-busting step
							// works on a copy, so the catalog keeps its articles.
							exported.SortTracks();
							if(articleBusterChk.Checked)
							{
								exported = new Album(myAlbum);
								exported.BustArticles();
							}
							
							myAlbums.Add(exported);
							// Exported IDs are recorded on the catalog after ClearExportedIDs
							// above, so they list only this run's albums.
							Ethos.TheCatalog.AddExportedID(exported.ID);
						}
					}
					i++;
				}
			
				toConfig();
				myAlbums.Sort(new EntityComparer());
			
				string exportDirectory = Path.GetDirectoryName(SaveExportDLG.FileName);
				// The chosen folder becomes the starting folder that doExport uses for this export
				// type next time.
				switch(Ethos.Settings.GetInt32("export|type"))
				{
					case ExportManager.TYPE_TEXT:
						Ethos.Settings.SetParameter("dirs|lastTXTExport",exportDirectory);break;
					case ExportManager.TYPE_HTMLMONO:
						Ethos.Settings.SetParameter("dirs|lastHTMLMonoExport",exportDirectory);break;
					case ExportManager.TYPE_HTMLMULTI:
						Ethos.Settings.SetParameter("dirs|lastHTMLMultiExport",exportDirectory);break;
					case ExportManager.TYPE_PHP:
						Ethos.Settings.SetParameter("dirs|lastPHPExport",exportDirectory);break;
					case ExportManager.TYPE_XML:
						Ethos.Settings.SetParameter("dirs|lastXMLExport",exportDirectory);break;
					case ExportManager.TYPE_CSV:
						Ethos.Settings.SetParameter("dirs|lastCSVExport",exportDirectory);break;
				}
				Exporter myExporter	= ExporterFactory.CreateExporter(Ethos.Settings.GetInt32("export|type"),SaveExportDLG.FileName);

				if(!myExporter.Export(ref progressBar,ref myAlbums,ref selectedTracks,considerTracks))
				{
					MessageBox.Show(this,"EXPORT INCOMPLETE ! An error has occured while exporting !");
				}
				else
				{
					string nbResults = myAlbums.Count + (" albums");
					// This reduces to "not filtering, or at least one selected track". For
					// example, 3 albums and 12 selected tracks log "3 albums / 12 tracks".
					if(!considerTracks||(considerTracks&&selectedTracks.Count > 0))
					{
						nbResults += " / "+selectedTracks.Count+" tracks";
					}
					Ethos.Log.Info("Export successful ("+nbResults+") to "+exportDirectory);
				}
				GC.Collect();
			}
		}

		private void HeaderEdit_TextChanged(object sender, System.EventArgs e)
		{
			modif = true;
		}

		private void albumFieldsList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(Keys.Delete == e.KeyCode)
			{
				foreach(ListViewItem  selectedItem in albumFieldsList.SelectedItems)
				{
					albumFieldsList.Items.RemoveAt(selectedItem.Index);
				}
			}
		}

		private void trackFieldsList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(Keys.Delete == e.KeyCode)
			{
				foreach(ListViewItem  selectedItem in trackFieldsList.SelectedItems)
				{
					trackFieldsList.Items.RemoveAt(selectedItem.Index);
				}
			}
		}

		/// <summary>
		/// Hide keeps the form instance and its controls for the next Show, so settings survive
		/// pressing Escape.
		/// </summary>
		private void ExportForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(Keys.Escape == e.KeyCode)
			{
				this.Hide();
			}
		}
		
		/// <summary>
		/// The caption explains the chosen database write mode: erase replaces an existing catalog,
		/// and append adds to it only when the exported fields match exactly.
		/// </summary>
		private void refreshDataMode()
		{
			if(eraseRB.Checked)
			{
				captionLbl.Text = "If the selected DB already contains a catalog, it will be deleted and replaced by the new one";
			}
			else
			{
				captionLbl.Text = "If the selected DB already contains a catalog, it will be kept, and the data of the new catalog will be appended.\n\nCAUTION : this only works if the exported fields are exactly the same !";
			}
		}
		
		private void eraseRB_CheckedChanged(object sender, System.EventArgs e)
		{
			refreshDataMode();
		}
		
		/// <summary>
		/// Gathers the checked albums, walking the catalog in step with albumList as the export
		/// does, and runs a track query limited to them.
		/// </summary>
		private void trackQueryBtn_Click(object sender, System.EventArgs e)
		{
			ArrayList selectedAlbums = new ArrayList();
			
			int i = 0;
			foreach(Album album in Ethos.TheCatalog)
			{
				if(albumList.GetItemChecked(i))
				{
					selectedAlbums.Add(album);
				}
				i++;
			}
			
			theQueryDialog.SetAlbumsList(selectedAlbums);
			theQueryDialog.SetMode(QueryDialog.QM_TRACKS);
			if(DialogResult.OK == theQueryDialog.ShowDialog())
			{
				// Selecting tracks enables export only when the query returned at least one track.
				// A copy, as the dialog refills its list on the next query
				selectedTracks  = new ArrayList(theQueryDialog.GetSelectedEntities());
				trackQueryLbl.Text = selectedTracks.Count + " / " + Ethos.TheCatalog.NbTracks + " tracks selected";
				exportBtn.Enabled = selectedTracks.Count > 0 ;
				considerTracks = true;
				
			}
		}
		
		/// <summary>
		/// Turns track filtering off, so the next export takes whole albums. exportBtn's enabled
		/// state is left as it is.
		/// </summary>
		private void resetSelectedTracks()
		{
			selectedTracks.Clear();
			considerTracks = false;
			trackQueryLbl.Text = STR_QUERYLBL_DEFAULT;
		}
		
		private void trackQueryClearBtn_Click(object sender, System.EventArgs e)
		{
			resetSelectedTracks();
		}

        /// <summary>
        /// ItemCheck fires before the state changes, so CheckedIndices still holds the old set,
        /// while e.NewValue gives the item's coming state. Export stays enabled if fields exist and
        /// either this item becomes checked or more than one was checked. For example, unchecking
        /// the only checked album gives Unchecked with a count of 1, which disables export. The
        /// refresh flag skips this during refreshes made in code.
        /// </summary>
        private void albumList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!refresh)
            {
                exportBtn.Enabled = ((albumFieldsList.Items.Count > 0) && ((CheckState.Checked == e.NewValue) || (albumList.CheckedIndices.Count > 1)));
            }
        }
		#endregion

		
		#region EXTERNAL INTERFACE
		#endregion
		
		#region EXTERNAL IMPLEMENTATION
		/// <summary>
		/// Puts back the preset-file filter and title that SaveDLG.Reset clears.
		/// </summary>
		private void restoreSaveDlgProps()
		{
			SaveDLG.DefaultExt		= "*.xpp";
			SaveDLG.Filter			= "Ethos export preset|*.xpp|All files|*.*";
			SaveDLG.Title			= "Saving an export preset...";
		}
		
		/// <summary>
		/// Puts back the preset-file filter and title that LoadDLG.Reset clears.
		/// </summary>
		private void restoreLoadDlgProps()
		{
			LoadDLG.DefaultExt		= "*.xpp";
			LoadDLG.Filter			= "Ethos export preset|*.xpp|All files|*.*";
			LoadDLG.Title			= "Loading an export preset...";
		}

		#endregion
	}
}
