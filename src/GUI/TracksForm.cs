/*
 * Shows the tracks of every album selected in an AlbumsForm as a list view and lets the user edit
 * their tags in a side panel. The visible columns and their order come from the settings list
 * "layout|shownTracksAttributes", which DoRefresh, RefreshItem and sortColumns all re-read, so
 * columns, cells and sort keys stay aligned by list position. Selecting rows fills each panel
 * combo box with the distinct values of the selected tracks, followed by "<clear>" and "<keep>"
 * entries. ModifyBtn_Click writes the chosen values back to the Track objects held in each row's
 * Tag. It then flags the catalog as modified and calls Ethos.Refresh. Context menus toggle or
 * reorder columns, set a quick rating, play files or open their folders.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;

using Ethos;
using static Ethos.Ethos;

namespace Ethos.GUI
{
	/// <summary>
	/// Window with no control box and no taskbar entry; its rows are rebuilt from the owning
	/// AlbumsForm's selection each time DoRefresh runs.
	/// </summary>
	public class TracksForm : System.Windows.Forms.Form
	{
		System.Windows.Forms.Button SortBtn;
		System.Windows.Forms.ColumnHeader TitleCol;
		System.Windows.Forms.Label tracksLbl;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		System.Windows.Forms.GroupBox TitleBox;
		System.Windows.Forms.ComboBox YearCb;
		System.Windows.Forms.Label YearLbl;
		System.Windows.Forms.ComboBox TitleCb;
		System.Windows.Forms.Label NameLbl;

		/// <summary>
		/// Owning albums window; DoRefresh walks its SelectedAlbums to build the rows.
		/// </summary>
		AlbumsForm theAlbumsForm;
		/// <summary>
		/// Set by the first Show(x, y) so the requested position is applied only once.
		/// </summary>
		bool shown = false;

		/// <summary>
		/// SelectedIndex value meaning "no selection"; used when no row is selected.
		/// </summary>
		const int CBI_NONE=-1;
		const int CBI_FIRST=0;
		/// <summary>
		/// Marker for a multiple selection, resolved to the last combo entry ("&lt;keep&gt;")
		/// rather than used as an index.
		/// </summary>
		const int CBI_LAST=-2;
		/// <summary>
		/// Created once in the constructor and reused by every Reorder Columns request.
		/// </summary>
		global::Ethos.GUI.Dialogs.ReorderColumnsDialog theColumnsDialog;
		System.Windows.Forms.Button ModifyBtn;
		System.Windows.Forms.Label ArtistLbl;
		System.Windows.Forms.ComboBox ArtistCb;
		System.Windows.Forms.ComboBox CommentCb;
		System.Windows.Forms.Label CommentLbl;
		System.Windows.Forms.Label GenreLbl;
		System.Windows.Forms.ComboBox AlbumCb;
		System.Windows.Forms.Label AlbumLbl;
		System.Windows.Forms.ComboBox GenreCb;
		System.Windows.Forms.ComboBox CatCb;
		System.Windows.Forms.Label CatLbl;
		System.Windows.Forms.ComboBox TrackCb;
		System.Windows.Forms.Label TrackLbl;
		System.Windows.Forms.ContextMenu ColumnsPopup;
		System.Windows.Forms.ComboBox RatingCb;
		System.Windows.Forms.Label label1;
		System.Windows.Forms.MenuItem ShowFieldsMI;
		/// <summary>
		/// Each row's Tag holds its Track; every handler casts Tag back to Track to read or write
		/// it.
		/// </summary>
		System.Windows.Forms.ListView TracksView;
		/// <summary>
		/// Right-click menu of the track list: category (hidden), quick rating, play, open folder.
		/// </summary>
		System.Windows.Forms.ContextMenu FastPopup;
		System.Windows.Forms.MenuItem CategoryMI;
		System.Windows.Forms.MenuItem RatingMI;
		System.Windows.Forms.MenuItem menuItem2;
		System.Windows.Forms.ComboBox DiscCb;
		System.Windows.Forms.Label DiscLbl;
		System.Windows.Forms.Label PicLbl;
		System.Windows.Forms.MenuItem menuItem1;
		System.Windows.Forms.ComboBox ComposerCb;
		System.Windows.Forms.Label ComposerLbl;
		System.Windows.Forms.MenuItem ReorderColumnsMI;
		/// <summary>
		/// Each entry is one bit that DoRefresh turns into a column. Its position must match the
		/// Show Fields submenu, since ShowFieldMI_Click looks the bit up by the clicked item's Index.
		/// </summary>
		static long[] menuItemsMapping =
									new long[] 
								{
									MetaDataManager.ID_ID,
									MetaDataManager.ID_TRACK,
									MetaDataManager.ID_DISC,
									MetaDataManager.ID_TITLE,
									MetaDataManager.ID_ARTIST,
									MetaDataManager.ID_COMPOSER,
									MetaDataManager.ID_ALBUM,
									MetaDataManager.ID_YEAR,
									MetaDataManager.ID_GENRE,
									MetaDataManager.ID_COMMENT,
									MetaDataManager.ID_RATING,
									MetaDataManager.ID_DURATION,
									MetaDataManager.ID_KB_SIZE,
									MetaDataManager.ID_FILENAME,
									MetaDataManager.ID_BITRATE,
									MetaDataManager.ID_CODEC
									};

        public TracksForm( AlbumsForm iAlbumsForm )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Must be set before DoRefresh, which reads SelectedAlbums from it.
			theAlbumsForm = iAlbumsForm;

			theColumnsDialog = new global::Ethos.GUI.Dialogs.ReorderColumnsDialog();

			// Submenu items are added in array order, so an item's Index is its position in
			// menuItemsMapping.
			foreach( long meta in menuItemsMapping )
			{
				System.Windows.Forms.MenuItem mi = ShowFieldsMI.MenuItems.Add( Meta.GetLabel( meta ) );
				mi.Click += new System.EventHandler(this.ShowFieldMI_Click);
			}
			System.EventHandler eh;

			// Quick ratings, 0 to MAX_RATING; FastRatingPopupClick takes the clicked item's Index as
			// the rating.
			eh = new System.EventHandler(this.FastRatingPopupClick);
			// The ratings submenu is rebuilt here, one entry per rating from 0 to MAX_RATING
			// inclusive, so an entry's Index equals its rating value.
			RatingMI.MenuItems.Clear();
			for( int i = 0; i <= MetaDataManager.MAX_RATING; ++i )
				RatingMI.MenuItems.Add( MetaDataManager.BuildRatingString(i), eh );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SortBtn = new System.Windows.Forms.Button();
			this.TracksView = new System.Windows.Forms.ListView();
			this.TitleCol = new System.Windows.Forms.ColumnHeader();
			this.FastPopup = new System.Windows.Forms.ContextMenu();
			this.CategoryMI = new System.Windows.Forms.MenuItem();
			this.RatingMI = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.tracksLbl = new System.Windows.Forms.Label();
			this.TitleBox = new System.Windows.Forms.GroupBox();
			this.ComposerCb = new System.Windows.Forms.ComboBox();
			this.ComposerLbl = new System.Windows.Forms.Label();
			this.PicLbl = new System.Windows.Forms.Label();
			this.DiscCb = new System.Windows.Forms.ComboBox();
			this.DiscLbl = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.RatingCb = new System.Windows.Forms.ComboBox();
			this.TrackCb = new System.Windows.Forms.ComboBox();
			this.TrackLbl = new System.Windows.Forms.Label();
			this.CatCb = new System.Windows.Forms.ComboBox();
			this.CatLbl = new System.Windows.Forms.Label();
			this.GenreCb = new System.Windows.Forms.ComboBox();
			this.AlbumCb = new System.Windows.Forms.ComboBox();
			this.AlbumLbl = new System.Windows.Forms.Label();
			this.GenreLbl = new System.Windows.Forms.Label();
			this.CommentCb = new System.Windows.Forms.ComboBox();
			this.CommentLbl = new System.Windows.Forms.Label();
			this.ArtistCb = new System.Windows.Forms.ComboBox();
			this.ArtistLbl = new System.Windows.Forms.Label();
			this.YearCb = new System.Windows.Forms.ComboBox();
			this.YearLbl = new System.Windows.Forms.Label();
			this.TitleCb = new System.Windows.Forms.ComboBox();
			this.NameLbl = new System.Windows.Forms.Label();
			this.ModifyBtn = new System.Windows.Forms.Button();
			this.ColumnsPopup = new System.Windows.Forms.ContextMenu();
			this.ShowFieldsMI = new System.Windows.Forms.MenuItem();
			this.ReorderColumnsMI = new System.Windows.Forms.MenuItem();
			this.TitleBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// SortBtn
			// 
			this.SortBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.SortBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.SortBtn.Location = new System.Drawing.Point(376, 8);
			this.SortBtn.Name = "SortBtn";
			this.SortBtn.Size = new System.Drawing.Size(120, 24);
			this.SortBtn.TabIndex = 14;
			this.SortBtn.Text = "Customize Columns";
			this.SortBtn.Click += new System.EventHandler(this.SortBtn_Click);
			// 
			// TracksView
			// 
			this.TracksView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.TracksView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.TitleCol});
			this.TracksView.ContextMenu = this.FastPopup;
			this.TracksView.FullRowSelect = true;
			this.TracksView.HideSelection = false;
			this.TracksView.Location = new System.Drawing.Point(8, 40);
			this.TracksView.Name = "TracksView";
			this.TracksView.Size = new System.Drawing.Size(488, 296);
			this.TracksView.TabIndex = 13;
			this.TracksView.UseCompatibleStateImageBehavior = false;
			this.TracksView.View = System.Windows.Forms.View.Details;
			this.TracksView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.TracksView_ColumnClick);
			this.TracksView.SelectedIndexChanged += new System.EventHandler(this.TracksView_SelectedIndexChanged);
			// 
			// TitleCol
			// 
			this.TitleCol.Text = "Title";
			this.TitleCol.Width = 300;
			// 
			// FastPopup
			// 
			this.FastPopup.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.CategoryMI,
																					  this.RatingMI,
																					  this.menuItem2,
																					  this.menuItem1});
			// 
			// CategoryMI
			// 
			this.CategoryMI.Index = 0;
			this.CategoryMI.Text = "Set Category";
			this.CategoryMI.Visible = false;
			// 
			// RatingMI
			// 
			this.RatingMI.Index = 1;
			this.RatingMI.Text = "Set Rating";
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 2;
			this.menuItem2.Text = "Play File";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 3;
			this.menuItem1.Text = "Open containing folder";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// tracksLbl
			// 
			this.tracksLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tracksLbl.Location = new System.Drawing.Point(8, 8);
			this.tracksLbl.Name = "tracksLbl";
			this.tracksLbl.Size = new System.Drawing.Size(88, 23);
			this.tracksLbl.TabIndex = 12;
			this.tracksLbl.Text = "Tracks";
			// 
			// TitleBox
			// 
			this.TitleBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.TitleBox.Controls.Add(this.ComposerCb);
			this.TitleBox.Controls.Add(this.ComposerLbl);
			this.TitleBox.Controls.Add(this.PicLbl);
			this.TitleBox.Controls.Add(this.DiscCb);
			this.TitleBox.Controls.Add(this.DiscLbl);
			this.TitleBox.Controls.Add(this.label1);
			this.TitleBox.Controls.Add(this.RatingCb);
			this.TitleBox.Controls.Add(this.TrackCb);
			this.TitleBox.Controls.Add(this.TrackLbl);
			this.TitleBox.Controls.Add(this.CatCb);
			this.TitleBox.Controls.Add(this.CatLbl);
			this.TitleBox.Controls.Add(this.GenreCb);
			this.TitleBox.Controls.Add(this.AlbumCb);
			this.TitleBox.Controls.Add(this.AlbumLbl);
			this.TitleBox.Controls.Add(this.GenreLbl);
			this.TitleBox.Controls.Add(this.CommentCb);
			this.TitleBox.Controls.Add(this.CommentLbl);
			this.TitleBox.Controls.Add(this.ArtistCb);
			this.TitleBox.Controls.Add(this.ArtistLbl);
			this.TitleBox.Controls.Add(this.YearCb);
			this.TitleBox.Controls.Add(this.YearLbl);
			this.TitleBox.Controls.Add(this.TitleCb);
			this.TitleBox.Controls.Add(this.NameLbl);
			this.TitleBox.Controls.Add(this.ModifyBtn);
			this.TitleBox.Location = new System.Drawing.Point(504, 0);
			this.TitleBox.Name = "TitleBox";
			this.TitleBox.Size = new System.Drawing.Size(344, 336);
			this.TitleBox.TabIndex = 18;
			this.TitleBox.TabStop = false;
			this.TitleBox.Text = "Track attributes";
			// 
			// ComposerCb
			// 
			this.ComposerCb.Location = new System.Drawing.Point(184, 128);
			this.ComposerCb.Name = "ComposerCb";
			this.ComposerCb.Size = new System.Drawing.Size(152, 21);
			this.ComposerCb.TabIndex = 40;
			// 
			// ComposerLbl
			// 
			this.ComposerLbl.Location = new System.Drawing.Point(184, 112);
			this.ComposerLbl.Name = "ComposerLbl";
			this.ComposerLbl.Size = new System.Drawing.Size(77, 16);
			this.ComposerLbl.TabIndex = 39;
			this.ComposerLbl.Text = "Composer :";
			// 
			// PicLbl
			// 
			this.PicLbl.AutoSize = true;
			this.PicLbl.Location = new System.Drawing.Point(8, 309);
			this.PicLbl.Name = "PicLbl";
			this.PicLbl.Size = new System.Drawing.Size(35, 13);
			this.PicLbl.TabIndex = 38;
			this.PicLbl.Text = "label2";
			// 
			// DiscCb
			// 
			this.DiscCb.Location = new System.Drawing.Point(96, 176);
			this.DiscCb.Name = "DiscCb";
			this.DiscCb.Size = new System.Drawing.Size(72, 21);
			this.DiscCb.TabIndex = 37;
			// 
			// DiscLbl
			// 
			this.DiscLbl.Location = new System.Drawing.Point(96, 160);
			this.DiscLbl.Name = "DiscLbl";
			this.DiscLbl.Size = new System.Drawing.Size(80, 16);
			this.DiscLbl.TabIndex = 36;
			this.DiscLbl.Text = "Disc number :";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 256);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 16);
			this.label1.TabIndex = 35;
			this.label1.Text = "Rating :";
			// 
			// RatingCb
			// 
			this.RatingCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.RatingCb.Location = new System.Drawing.Point(8, 272);
			this.RatingCb.Name = "RatingCb";
			this.RatingCb.Size = new System.Drawing.Size(121, 21);
			this.RatingCb.TabIndex = 34;
			// 
			// TrackCb
			// 
			this.TrackCb.Location = new System.Drawing.Point(8, 176);
			this.TrackCb.Name = "TrackCb";
			this.TrackCb.Size = new System.Drawing.Size(72, 21);
			this.TrackCb.TabIndex = 33;
			// 
			// TrackLbl
			// 
			this.TrackLbl.Location = new System.Drawing.Point(8, 160);
			this.TrackLbl.Name = "TrackLbl";
			this.TrackLbl.Size = new System.Drawing.Size(80, 16);
			this.TrackLbl.TabIndex = 32;
			this.TrackLbl.Text = "Track number :";
			// 
			// CatCb
			// 
			this.CatCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CatCb.Location = new System.Drawing.Point(184, 272);
			this.CatCb.Name = "CatCb";
			this.CatCb.Size = new System.Drawing.Size(152, 21);
			this.CatCb.TabIndex = 31;
			this.CatCb.Visible = false;
			// 
			// CatLbl
			// 
			this.CatLbl.Location = new System.Drawing.Point(184, 256);
			this.CatLbl.Name = "CatLbl";
			this.CatLbl.Size = new System.Drawing.Size(64, 16);
			this.CatLbl.TabIndex = 30;
			this.CatLbl.Text = "Category :";
			this.CatLbl.Visible = false;
			// 
			// GenreCb
			// 
			this.GenreCb.Location = new System.Drawing.Point(184, 176);
			this.GenreCb.Name = "GenreCb";
			this.GenreCb.Size = new System.Drawing.Size(152, 21);
			this.GenreCb.TabIndex = 29;
			// 
			// AlbumCb
			// 
			this.AlbumCb.Enabled = false;
			this.AlbumCb.Location = new System.Drawing.Point(8, 80);
			this.AlbumCb.Name = "AlbumCb";
			this.AlbumCb.Size = new System.Drawing.Size(248, 21);
			this.AlbumCb.TabIndex = 28;
			// 
			// AlbumLbl
			// 
			this.AlbumLbl.Location = new System.Drawing.Point(8, 64);
			this.AlbumLbl.Name = "AlbumLbl";
			this.AlbumLbl.Size = new System.Drawing.Size(48, 16);
			this.AlbumLbl.TabIndex = 27;
			this.AlbumLbl.Text = "Album :";
			// 
			// GenreLbl
			// 
			this.GenreLbl.Location = new System.Drawing.Point(184, 160);
			this.GenreLbl.Name = "GenreLbl";
			this.GenreLbl.Size = new System.Drawing.Size(64, 16);
			this.GenreLbl.TabIndex = 26;
			this.GenreLbl.Text = "Genre :";
			// 
			// CommentCb
			// 
			this.CommentCb.Location = new System.Drawing.Point(8, 224);
			this.CommentCb.Name = "CommentCb";
			this.CommentCb.Size = new System.Drawing.Size(328, 21);
			this.CommentCb.TabIndex = 25;
			// 
			// CommentLbl
			// 
			this.CommentLbl.Location = new System.Drawing.Point(8, 208);
			this.CommentLbl.Name = "CommentLbl";
			this.CommentLbl.Size = new System.Drawing.Size(64, 16);
			this.CommentLbl.TabIndex = 24;
			this.CommentLbl.Text = "Comment :";
			// 
			// ArtistCb
			// 
			this.ArtistCb.Location = new System.Drawing.Point(8, 128);
			this.ArtistCb.Name = "ArtistCb";
			this.ArtistCb.Size = new System.Drawing.Size(160, 21);
			this.ArtistCb.TabIndex = 23;
			// 
			// ArtistLbl
			// 
			this.ArtistLbl.Location = new System.Drawing.Point(8, 112);
			this.ArtistLbl.Name = "ArtistLbl";
			this.ArtistLbl.Size = new System.Drawing.Size(48, 16);
			this.ArtistLbl.TabIndex = 22;
			this.ArtistLbl.Text = "Artist :";
			// 
			// YearCb
			// 
			this.YearCb.Location = new System.Drawing.Point(256, 80);
			this.YearCb.Name = "YearCb";
			this.YearCb.Size = new System.Drawing.Size(80, 21);
			this.YearCb.TabIndex = 21;
			// 
			// YearLbl
			// 
			this.YearLbl.Location = new System.Drawing.Point(256, 64);
			this.YearLbl.Name = "YearLbl";
			this.YearLbl.Size = new System.Drawing.Size(40, 16);
			this.YearLbl.TabIndex = 20;
			this.YearLbl.Text = "Year :";
			// 
			// TitleCb
			// 
			this.TitleCb.Location = new System.Drawing.Point(8, 32);
			this.TitleCb.Name = "TitleCb";
			this.TitleCb.Size = new System.Drawing.Size(328, 21);
			this.TitleCb.TabIndex = 19;
			// 
			// NameLbl
			// 
			this.NameLbl.Location = new System.Drawing.Point(8, 16);
			this.NameLbl.Name = "NameLbl";
			this.NameLbl.Size = new System.Drawing.Size(32, 16);
			this.NameLbl.TabIndex = 18;
			this.NameLbl.Text = "Title :";
			// 
			// ModifyBtn
			// 
			this.ModifyBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ModifyBtn.Location = new System.Drawing.Point(228, 304);
			this.ModifyBtn.Name = "ModifyBtn";
			this.ModifyBtn.Size = new System.Drawing.Size(108, 23);
			this.ModifyBtn.TabIndex = 19;
			this.ModifyBtn.Text = "Save changes";
			this.ModifyBtn.Click += new System.EventHandler(this.ModifyBtn_Click);
			// 
			// ColumnsPopup
			// 
			this.ColumnsPopup.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.ShowFieldsMI,
																						 this.ReorderColumnsMI});
			// 
			// ShowFieldsMI
			// 
			this.ShowFieldsMI.Index = 0;
			this.ShowFieldsMI.Text = "Show Fields";
			// 
			// ReorderColumnsMI
			// 
			this.ReorderColumnsMI.Index = 1;
			this.ReorderColumnsMI.Text = "Reorder Columns...";
			this.ReorderColumnsMI.Click += new System.EventHandler(this.ReorderColumnsMI_Click);
			// 
			// TracksForm
			// 
			this.AcceptButton = this.ModifyBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(848, 368);
			this.ControlBox = false;
			this.Controls.Add(this.TitleBox);
			this.Controls.Add(this.SortBtn);
			this.Controls.Add(this.TracksView);
			this.Controls.Add(this.tracksLbl);
			this.MinimumSize = new System.Drawing.Size(856, 376);
			this.Name = "TracksForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Tracks explorer";
			this.TitleBox.ResumeLayout(false);
			this.TitleBox.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Moves the form to (x, y) on the first call only; later calls keep wherever the user has
		/// since placed it.
		/// </summary>
		public void Show( int x, int y )
		{
			if( !shown )
			{
				Left = x;
				Top = y;
				shown = true;
			}
			base.Show();
		}
		
		/// <summary>
		/// Rebuilds the column set, the check marks of the Show Fields submenu and all rows, then
		/// sorts by the first column.
		/// </summary>
		public void DoRefresh()
		{
			IList<long> shownTracksAttributes = Settings.GetLongsList( "layout|shownTracksAttributes" );

			// The entries are OR-ed together so one mask can drive all submenu check marks: an
			// item is checked when its bit appears in any entry.
			long sum = 0;
			foreach( long mb in shownTracksAttributes )
				sum |= mb;
			for( int i = 0; i < menuItemsMapping.Length; ++i )
			{
				ShowFieldsMI.MenuItems[i].Checked = (sum & menuItemsMapping[i]) > 0;
			}
			
			TracksView.BeginUpdate();
			// Columns are recreated in settings-list order; each test below adds one column for a
			// set bit, so an entry holding several bits would add several columns.
			TracksView.Columns.Clear();

			foreach( long meta in shownTracksAttributes )
			{
				if( (meta & MetaDataManager.ID_ID) > 0 )
					TracksView.Columns.Add( "ID",
												40,
												HorizontalAlignment.Center);
				if( (meta & MetaDataManager.ID_TRACK) > 0 )
					TracksView.Columns.Add( "Track",
												45,
												HorizontalAlignment.Center);
				if( (meta & MetaDataManager.ID_DISC) > 0 )
					TracksView.Columns.Add( "Disc",
												45,
												HorizontalAlignment.Center);
				if( (meta & MetaDataManager.ID_TITLE) > 0 )
					TracksView.Columns.Add( "Title",
												300,
												HorizontalAlignment.Left);
				if( (meta & MetaDataManager.ID_ARTIST) > 0 )
					TracksView.Columns.Add( "Artist",
												150,
												HorizontalAlignment.Left);
				if( (meta & MetaDataManager.ID_COMPOSER) > 0 )
					TracksView.Columns.Add( "Composer",
												150,
												HorizontalAlignment.Left);
				if( (meta & MetaDataManager.ID_ALBUM) > 0 )
					TracksView.Columns.Add( "Album",
												150,
												HorizontalAlignment.Left);
				if( (meta & MetaDataManager.ID_YEAR) > 0 )
					TracksView.Columns.Add( "Year",
												60,
												HorizontalAlignment.Center);
				if( (meta & MetaDataManager.ID_GENRE) > 0 )
					TracksView.Columns.Add( "Genre",
												80,
												HorizontalAlignment.Left);
				if( (meta & MetaDataManager.ID_COMMENT) > 0 )
					TracksView.Columns.Add( "Comment",
												200,
												HorizontalAlignment.Left);
				if( (meta & MetaDataManager.ID_RATING) > 0 )
					TracksView.Columns.Add( "Rating",
												60,
												HorizontalAlignment.Left);
				if( (meta & MetaDataManager.ID_DURATION) > 0 )
					TracksView.Columns.Add( "Duration",
												60,
												HorizontalAlignment.Left);
				if( (meta & MetaDataManager.ID_KB_SIZE) > 0 )
					TracksView.Columns.Add( "Size (KB)",
												80,
												HorizontalAlignment.Left);
				if( (meta & MetaDataManager.ID_FILENAME) > 0 )
					TracksView.Columns.Add( "Filename",
												100,
												HorizontalAlignment.Left);
				if( (meta & MetaDataManager.ID_BITRATE) > 0 )
					TracksView.Columns.Add( "Bitrate",
												100,
												HorizontalAlignment.Left);
				if( (meta & MetaDataManager.ID_CODEC) > 0 )
					TracksView.Columns.Add( "Codec",
												100,
												HorizontalAlignment.Left);
			}

			// Rows are rebuilt too, because their cells were laid out for the previous column set.
			TracksView.Items.Clear();
			ListViewItem LI;
			foreach( Album anAlbum in theAlbumsForm.SelectedAlbums )
			{
				foreach( Track aTrack in anAlbum )
				{
					LI = new ListViewItem("");
					LI.Tag = aTrack;
					// RefreshItem fills the cells from the track and also reruns the
					// attribute-panel update for the current selection.
					RefreshItem( LI );
					TracksView.Items.Add(LI);
				}
			}
			// sortColumns indexes the settings list, so it is only called when at least one column
			// exists.
			if( TracksView.Columns.Count > 0 )
				sortColumns(0);
			TracksView.EndUpdate();
		}

		/// <summary>
		/// Puts the value for one column into the row: position 0 becomes the item's Text, which
		/// the list view shows as the first column, and later positions are appended as subitems.
		/// </summary>
		void ItemCheckAndAdd( ListViewItem LI, Track aTrack, long meta, int index )
		{
			if( index == 0 )
				LI.Text = Meta.GetStringFromMeta( meta, aTrack );
			else
				LI.SubItems.Add( Meta.GetStringFromMeta( meta, aTrack ));
		}

		/// <summary>
		/// Rewrites one row's cells from its Track in settings-list order, giving one cell per
		/// entry to match the columns DoRefresh built from the same list.
		/// </summary>
		private void RefreshItem( ListViewItem LI )
		{
			Track aTrack = (Track)LI.Tag;
			LI.SubItems.Clear();

			IList<long> shownTracksAttributes = Settings.GetLongsList( "layout|shownTracksAttributes" );
			int index = 0;
			foreach( long meta in shownTracksAttributes )
			{
				ItemCheckAndAdd( LI, aTrack, meta, index );
				index++;
			}
			// Refreshes the attribute panel so it shows values just written to the track.
			TracksView_SelectedIndexChanged( TracksView, new EventArgs() );
		}

		/// <summary>
		/// Rebuilds all attribute combo boxes from the selected rows. Each text and number box
		/// lists the distinct values of the selected tracks, then "&lt;clear&gt;" and
		/// "&lt;keep&gt;" as its last two entries; ModifyBtn_Click relies on that position.
		/// </summary>
		private void TracksView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			TitleCb.BeginUpdate();
			AlbumCb.BeginUpdate();
			YearCb.BeginUpdate();
			ArtistCb.BeginUpdate();
			ComposerCb.BeginUpdate();
			TrackCb.BeginUpdate();
			DiscCb.BeginUpdate();
			GenreCb.BeginUpdate();
			CommentCb.BeginUpdate();
			RatingCb.BeginUpdate();

			TitleCb.Items.Clear();
			AlbumCb.Items.Clear();
			YearCb.Items.Clear();
			ArtistCb.Items.Clear();
			ComposerCb.Items.Clear();
			TrackCb.Items.Clear();
			DiscCb.Items.Clear();
			GenreCb.Items.Clear();
			CommentCb.Items.Clear();
			RatingCb.Items.Clear();

			// Items.Contains compares by Equals, so a value shared by several selected tracks
			// appears once.
			foreach( ListViewItem LI in TracksView.SelectedItems )
			{
				if (!TitleCb.Items.Contains(((Track)LI.Tag).Title)) TitleCb.Items.Add(((Track)LI.Tag).Title);
				if (!AlbumCb.Items.Contains(((Track)LI.Tag).Album)) AlbumCb.Items.Add(((Track)LI.Tag).Album);
				if (!YearCb.Items.Contains(((Track)LI.Tag).Year)) YearCb.Items.Add(((Track)LI.Tag).Year);
				if (!ArtistCb.Items.Contains(((Track)LI.Tag).Artist)) ArtistCb.Items.Add(((Track)LI.Tag).Artist);
				if (!ComposerCb.Items.Contains(((Track)LI.Tag).Composer)) ComposerCb.Items.Add(((Track)LI.Tag).Composer);
				if (!TrackCb.Items.Contains(((Track)LI.Tag).TrackNumber)) TrackCb.Items.Add(((Track)LI.Tag).TrackNumber);
				if (!DiscCb.Items.Contains(((Track)LI.Tag).DiscNumber)) DiscCb.Items.Add(((Track)LI.Tag).DiscNumber);
				if (!GenreCb.Items.Contains(((Track)LI.Tag).Genre)) GenreCb.Items.Add(((Track)LI.Tag).Genre);
				if (!CommentCb.Items.Contains(((Track)LI.Tag).Comment)) CommentCb.Items.Add(((Track)LI.Tag).Comment);
			}

			// Rating entries start at rating 0, so a rating entry's index equals its rating;
			// "<clear>" lands at MAX_RATING + 1 and "<keep>" at MAX_RATING + 2.
			RatingCb.Items.Add( MetaDataManager.BuildRatingString( 0 ) );
			for( int i = 0; i < MetaDataManager.MAX_RATING; ++i )
				RatingCb.Items.Add( MetaDataManager.BuildRatingString( i+1 ) );

			TitleCb.Items.Add("<clear>");
			TitleCb.Items.Add("<keep>");

			AlbumCb.Items.Add("<clear>");
			AlbumCb.Items.Add("<keep>");

			YearCb.Items.Add("<clear>");
			YearCb.Items.Add("<keep>");

			ArtistCb.Items.Add("<clear>");
			ArtistCb.Items.Add("<keep>");

			ComposerCb.Items.Add("<clear>");
			ComposerCb.Items.Add("<keep>");
	
			TrackCb.Items.Add("<clear>");
			TrackCb.Items.Add("<keep>");
	
			DiscCb.Items.Add("<clear>");
			DiscCb.Items.Add("<keep>");
	
			GenreCb.Items.Add("<clear>");
			GenreCb.Items.Add("<keep>");
	
			CommentCb.Items.Add("<clear>");
			CommentCb.Items.Add("<keep>");
	
			RatingCb.Items.Add("<clear>");
			RatingCb.Items.Add("<keep>");
	
			// The selection count picks the preset: none gives -1 (blank boxes), one gives index 0
			// (the track's own value, the only value listed) and several give the last entry,
			// "<keep>".
			int selectedIdx = CBI_LAST;
			if( TracksView.SelectedItems.Count == 0)
				selectedIdx = CBI_NONE;
			else if ( TracksView.SelectedItems.Count == 1)
				selectedIdx = 0;
			if( selectedIdx != CBI_LAST)
				TitleCb.SelectedIndex = selectedIdx;
			else
				TitleCb.SelectedIndex = TitleCb.Items.Count-1;
			if( selectedIdx != CBI_LAST)
				AlbumCb.SelectedIndex = selectedIdx;
			else
				AlbumCb.SelectedIndex = AlbumCb.Items.Count-1;
			if( selectedIdx != CBI_LAST)
				YearCb.SelectedIndex = selectedIdx;
			else
				YearCb.SelectedIndex = YearCb.Items.Count-1;
			if( selectedIdx != CBI_LAST)
				ArtistCb.SelectedIndex = selectedIdx;
			else
				ArtistCb.SelectedIndex = ArtistCb.Items.Count-1;
			if( selectedIdx != CBI_LAST)
				ComposerCb.SelectedIndex = selectedIdx;
			else
				ComposerCb.SelectedIndex = ComposerCb.Items.Count-1;
			if( selectedIdx != CBI_LAST)
				TrackCb.SelectedIndex = selectedIdx;
			else
				TrackCb.SelectedIndex = TrackCb.Items.Count-1;
			if( selectedIdx != CBI_LAST)
				DiscCb.SelectedIndex = selectedIdx;
			else
				DiscCb.SelectedIndex = DiscCb.Items.Count-1;
			if( selectedIdx != CBI_LAST)
				GenreCb.SelectedIndex = selectedIdx;
			else
				GenreCb.SelectedIndex = GenreCb.Items.Count-1;
			if( selectedIdx != CBI_LAST)
				CommentCb.SelectedIndex = selectedIdx;
			else
				CommentCb.SelectedIndex = CommentCb.Items.Count-1;
			if( selectedIdx != CBI_LAST)
			{
				// For a single selection the rating box uses the track's rating as the index,
				// since rating entries are numbered from 0.
				if( CBI_NONE == selectedIdx )
					RatingCb.SelectedIndex = selectedIdx;
				else
					RatingCb.SelectedIndex = ((Track)TracksView.SelectedItems[0].Tag).Rating;
			}
			else
				RatingCb.SelectedIndex = RatingCb.Items.Count-1;

			// The picture count is read from the first selected track only.
			if( ( CBI_NONE != selectedIdx ) &&
				((Track)TracksView.SelectedItems[0].Tag).Pictures.Count > 0 )
			{
				PicLbl.Text = "Embedded pictures detected : " + (((Track)TracksView.SelectedItems[0].Tag).Pictures.Count);
			}
			else
			{
				PicLbl.Text = "";
			}

			TitleCb.EndUpdate();
			AlbumCb.EndUpdate();
			YearCb.EndUpdate();
			ArtistCb.EndUpdate();
			ComposerCb.EndUpdate();
			TrackCb.EndUpdate();
			DiscCb.EndUpdate();
			GenreCb.EndUpdate();
			CommentCb.EndUpdate();
			RatingCb.EndUpdate();
		}

		/// <summary>
		/// Applies the panel to every selected track, field by field. The last entry
		/// ("&lt;keep&gt;") leaves the field as is, and the second-to-last ("&lt;clear&gt;")
		/// empties a text field or zeroes a number. Anything else writes the box's Text, which can
		/// also be typed freely because these boxes are not drop-down lists. Typed text leaves
		/// SelectedIndex at -1, which matches neither marker, so typed text is written.
		/// </summary>
		private void ModifyBtn_Click(object sender, System.EventArgs e)
		{
			foreach( ListViewItem LI in TracksView.SelectedItems)
			{
				if (TitleCb.SelectedIndex != TitleCb.Items.Count-1)
				{
					if (TitleCb.Items.Count-2 == TitleCb.SelectedIndex)
						((Track)LI.Tag).Title = "";
					else
						((Track)LI.Tag).Title = TitleCb.Text;
				}
				if (AlbumCb.SelectedIndex != AlbumCb.Items.Count-1)
				{
					if (AlbumCb.Items.Count-2 == AlbumCb.SelectedIndex)
						((Track)LI.Tag).Album = "";
					else
						((Track)LI.Tag).Album = AlbumCb.Text;
				}
				// int.Parse failure shows a message and leaves that field unchanged; the remaining
				// fields and tracks are still processed, so the message repeats once per selected
				// track.
				if (YearCb.SelectedIndex != YearCb.Items.Count-1)
				{
					try
					{
						if (YearCb.Items.Count-2 == YearCb.SelectedIndex)
							((Track)LI.Tag).Year = 0;
						else
							((Track)LI.Tag).Year = int.Parse(YearCb.Text);
					}
					catch
					{
                        MessageBox.Show("Year input value is not an number !");
					}
				}
				if (ArtistCb.SelectedIndex != ArtistCb.Items.Count-1)
				{
					if (ArtistCb.Items.Count-2 == ArtistCb.SelectedIndex)
						((Track)LI.Tag).Artist = "";
					else
						((Track)LI.Tag).Artist = ArtistCb.Text;
				}
				if (ComposerCb.SelectedIndex != ComposerCb.Items.Count-1)
				{
					if (ComposerCb.Items.Count-2 == ComposerCb.SelectedIndex)
						((Track)LI.Tag).Composer = "";
					else
						((Track)LI.Tag).Composer = ComposerCb.Text;
				}
				if (TrackCb.SelectedIndex != TrackCb.Items.Count-1)
				{
					try
					{
						if (TrackCb.Items.Count-2 == TrackCb.SelectedIndex)
							((Track)LI.Tag).TrackNumber = 0;
						else
							((Track)LI.Tag).TrackNumber = int.Parse(TrackCb.Text);
					}
					catch
					{
						MessageBox.Show("Track input value is not an number !");
					}
				}
				if (DiscCb.SelectedIndex != DiscCb.Items.Count-1)
				{
					try
					{
						if (DiscCb.Items.Count-2 == DiscCb.SelectedIndex)
							((Track)LI.Tag).DiscNumber = 0;
						else
							((Track)LI.Tag).DiscNumber = int.Parse(DiscCb.Text);
					}
					catch
					{
						MessageBox.Show("Disc input value is not an number !");
					}
				}
				if (GenreCb.SelectedIndex != GenreCb.Items.Count-1)
				{
					if (GenreCb.Items.Count-2 == GenreCb.SelectedIndex)
						((Track)LI.Tag).Genre = "";
					else
						((Track)LI.Tag).Genre = GenreCb.Text;
				}
				if (CommentCb.SelectedIndex != CommentCb.Items.Count-1)
				{
					if (CommentCb.Items.Count-2 == CommentCb.SelectedIndex)
						((Track)LI.Tag).Comment = "";
					else
						((Track)LI.Tag).Comment = CommentCb.Text;
				}
				// RatingCb is a drop-down list, so only its indices matter: with MAX_RATING + 3
				// entries, index MAX_RATING + 2 keeps, MAX_RATING + 1 clears, and any lower index
				// is written as the rating.
				if( RatingCb.SelectedIndex != RatingCb.Items.Count-1)
				{
					if( RatingCb.Items.Count-2 == RatingCb.SelectedIndex )
						((Track)LI.Tag).Rating = 0;
					else
						((Track)LI.Tag).Rating = RatingCb.SelectedIndex;
				}
			}
			// Rows are redrawn only after all tracks are updated; each redraw also rebuilds the
			// panel.
			foreach( ListViewItem LI in TracksView.SelectedItems)
				RefreshItem( LI );
			// Flags the shared catalog as changed, then has Ethos.Refresh update the other
			// windows.
			Ethos.TheCatalog.HasBeenModified = true;
			Ethos.Refresh(this);
		}

		/// <summary>
		/// Column index n is sorted by the nth settings entry, which holds because DoRefresh made
		/// one column per entry in list order; a fresh comparer for that attribute replaces the
		/// previous one.
		/// </summary>
		private void sortColumns( int column)
		{
			IList<long> shownTracksAttributes = Settings.GetLongsList( "layout|shownTracksAttributes" );
			this.TracksView.ListViewItemSorter = new ListViewItemComparer(shownTracksAttributes[column] );
			this.TracksView.Sort();
		}

		/// <summary>
		/// Each header click sorts by that column; there is no toggle between ascending and
		/// descending here.
		/// </summary>
		private void TracksView_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			sortColumns(e.Column);
		}

		/// <summary>
		/// Opens the columns menu just below the button.
		/// </summary>
		private void SortBtn_Click(object sender, System.EventArgs e)
		{
			ColumnsPopup.Show( SortBtn, new Point( 0, SortBtn.Height ));
		}

		/// <summary>
		/// Toggles one field. The clicked item's Index selects its bit from menuItemsMapping. When
		/// checked, the bit is appended only if absent, so a newly shown column goes last; when
		/// unchecked, it is removed. The list is saved and DoRefresh recomputes all check marks
		/// from it.
		/// </summary>
		private void ShowFieldMI_Click(object sender, System.EventArgs e)
		{
			bool state = !((System.Windows.Forms.MenuItem)sender).Checked;
			((System.Windows.Forms.MenuItem)sender).Checked = state;
			long mb = menuItemsMapping[((System.Windows.Forms.MenuItem)sender).Index];
			IList<long> shownTracksAttributes = Settings.GetLongsList( "layout|shownTracksAttributes" );
			if( state && !shownTracksAttributes.Contains(mb) )
				shownTracksAttributes.Add(mb);
			if( !state )
				shownTracksAttributes.Remove(mb);
			Settings.SetParameter( "layout|shownTracksAttributes", shownTracksAttributes );
			DoRefresh();
		}

		/// <summary>
		/// Offers the current columns, in order, to the reorder dialog as data/label pairs; on OK
		/// the settings list takes the order the dialog returns.
		/// </summary>
		private void ReorderColumnsMI_Click(object sender, System.EventArgs e)
		{
			ArrayList columnsList = new ArrayList();
 			foreach( long mb in Settings.GetLongsList( "layout|shownTracksAttributes" ) )
 			{
				Commons.DataLabelPair pair = new Commons.DataLabelPair();
				pair.Data = mb;
				pair.Label =  Meta.GetLabel( mb );
 				columnsList.Add( pair );
 			}
 			if( System.Windows.Forms.DialogResult.OK == theColumnsDialog.ShowDialog( columnsList ) )
 			{
				ArrayList shownColumns = new ArrayList();
 				foreach( Commons.DataLabelPair pair in theColumnsDialog.DataLabelList )
 				{
 					shownColumns.Add( pair.Data );
					// Saving and refreshing happen once per pair with the list built so far; after
					// the last pair the settings hold the complete new order. If the dialog
					// returns no pairs, nothing is saved.
					Settings.SetParameter( "layout|shownTracksAttributes", shownColumns );
					DoRefresh();
 				}
 			}

		}
		/// <summary>
		/// Finds which rating entry was clicked and writes its Index, the rating it stands for, to
		/// every selected track.
		/// </summary>
		private void FastRatingPopupClick(object sender, System.EventArgs e)
		{
			foreach (System.Windows.Forms.MenuItem MI in RatingMI.MenuItems)
			{
				if (sender.Equals(MI))
				{
					foreach( ListViewItem LI in TracksView.SelectedItems)
					{
						// The item's index is written as the rating, so the first item gives 0 and
						// the last MAX_RATING.
						if( MI.Index == 0 )
							((Track)LI.Tag).Rating = 0;
						else
							((Track)LI.Tag).Rating = MI.Index ;
						RefreshItem( LI );
					}
					// Only one menu entry can be the sender, so the search stops once it is found.
					break;
				}
			}
			// Runs even when no row is selected, so the catalog is then flagged as changed with no
			// track altered.
			Ethos.TheCatalog.HasBeenModified = true;
			Ethos.Refresh(this);
		}

		/// <summary>
		/// Hands each selected track's path to Process.Start, one call per track.
		/// </summary>
		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			foreach( ListViewItem LI in TracksView.SelectedItems )
			{
				Process.Start( ((Track)LI.Tag).Path );
			}
		}

		/// <summary>
		/// For a track whose parent album is an Archive, opens the archive file if it exists and
		/// skips it silently otherwise. For other tracks, opens the folder holding the file, or
		/// warns that the file has moved since the scan, once per missing track.
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			foreach( ListViewItem LI in TracksView.SelectedItems )
			{
				Album AI = ((Track)LI.Tag).Parent;
				if( AI is Archive )
				{
					FileInfo FI = new FileInfo( AI.Path );
					if( FI.Exists )
						Process.Start( FI.FullName );
				}
				else
				{
					FileInfo FI = new FileInfo( ((Track)LI.Tag).Path );
					if( FI.Exists ) 
						Process.Start( FI.DirectoryName );
					else
						MessageBox.Show( "The track is no longer at the location it had been found during scan. Please use the Rescan dialog.",
											"Ethos Cataloger",
											MessageBoxButtons.OK,
											MessageBoxIcon.Exclamation );
				}
			}
		}
	}
}
