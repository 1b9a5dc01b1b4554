/*
 * Main toolbar window of the cataloger. Toolbar clicks create each child window on first use,
 * reuse it afterwards, and place it relative to this window using the layout values in
 * Ethos.Settings. Loading, saving and catalog comparison share two file dialogs. Before a dialog
 * opens, its Tag is set to a mode string, and the FileOk handlers read that Tag to choose the
 * action. DoRefresh brings the buttons, title, quick stats and explorer windows in line with
 * Ethos.TheCatalog. On activation, the visible child windows are raised from a worker thread that
 * calls back to the UI thread with Invoke.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Ethos.Acquisition;
using System.IO;
using System.Text;
using System.Threading;
using static Commons.Utils;

namespace Ethos.GUI {

	public class MainForm : System.Windows.Forms.Form {
		// internal variables ----------
		private System.Windows.Forms.ToolBarButton AcquireABtn;
		private System.Windows.Forms.ToolBarButton Seperator1;
		private System.Windows.Forms.ToolBarButton LoadDataABtn;
		private System.Windows.Forms.ToolBarButton SaveDataABtn;
		private System.Windows.Forms.ToolBarButton ExportABtn;
		private System.Windows.Forms.ToolBarButton AlbumsABtn;
		private System.Windows.Forms.ToolBarButton tracksABtn;
		private System.Windows.Forms.ToolBarButton CataABtn;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolBarButton Separator2;
		private System.Windows.Forms.ToolBarButton Separator3;
		private System.Windows.Forms.ToolBarButton ConfigABtn;
		private System.Windows.Forms.ContextMenu SaveDDMenu;
		private System.Windows.Forms.MenuItem SaveDDMItem;
		private System.Windows.Forms.MenuItem SaveASDDMItem;
		private System.Windows.Forms.ToolBar ToolBar;
        /// <summary>
        /// Mode strings stored in LoadDLG.Tag or SaveDLG.Tag. The FileOk handlers compare them as
        /// strings with ==, so equal text selects the mode.
        /// </summary>
        private static string LOAD_MODE_CATALOG="LCATALOG";
        private static string LOAD_MODE_COMPARE="LCOMPARE";

        private static string SAVE_MODE_CATALOG = "SCATALOG";
        private static string SAVE_MODE_COMPARE = "SCOMPARE";

        private AcquisitionForm theAcquisitionForm;
		private ExportForm theExportForm;
		private AlbumsForm theAlbumsForm;
		private TracksForm theTracksForm;
		private LogForm theLogForm;
		private CatForm theCatForm;
		private SettingsForm theConfigForm;
		private AboutForm theAboutForm;
		private RescanForm theRescanForm;
		/// <summary>
		/// Rebuilt in MainForm_Activated and read by bringFormsToFrontGUI on the UI thread.
		/// </summary>
		private System.Collections.ArrayList formsToBringToFront;
		/// <summary>
		/// While this thread is alive, MainForm_Activated does nothing, so raising the children
		/// cannot set off overlapping passes.
		/// </summary>
		private Thread showThread;
		/// <summary>
		/// Set by doCompare and read later by doSaveComparisonDiff, once the user has picked where
		/// to write the comparison log.
		/// </summary>
		private string comparedCatalogPath;
		private System.Windows.Forms.OpenFileDialog LoadDLG;
		private System.Windows.Forms.ToolBarButton AboutBtn;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton WinLayoutBtn;
		private System.Windows.Forms.ContextMenu WindowLayoutMenu;
		private System.Windows.Forms.MenuItem HorzLayoutDDMItem;
		private System.Windows.Forms.MenuItem TabsLayoutDDMItem;
		private System.Windows.Forms.GroupBox StatsBox;
		private System.Windows.Forms.Label tracksNfoLbl;
		private System.Windows.Forms.Label AlbumsNfoLbl;
		private System.Windows.Forms.ToolBarButton BlankABtn;
		private System.Windows.Forms.ToolBarButton LogABtn;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.RadioButton TabBtn1;
		private System.Windows.Forms.RadioButton TabBtn2;
		private System.Windows.Forms.ImageList IconList;
		private System.Windows.Forms.ContextMenu LoadFileMenu;
		private System.Windows.Forms.ToolBarButton UpdateABtn;
        private System.Windows.Forms.SaveFileDialog SaveDLG;
        /// <summary>
        /// Created at most once, on the first activation where the help setting equals 1.
        /// </summary>
        private Dialogs.HelpDialog theHelpDialog;


		public MainForm() {			
			InitializeComponent();			
			formsToBringToFront=new System.Collections.ArrayList();
		}

		/// <summary>
		/// The caller passes itself as sender, so the explorer that asked for the refresh is not
		/// refreshed again. sender must not be null because Equals is called on it. The albums
		/// explorer is refreshed only while visible, the tracks explorer whenever it exists. When
		/// the catalog has no albums or no tracks, the matching toggle is released and the window
		/// hidden.
		/// </summary>
		public void DoRefresh(object sender) {
			this.SaveDataABtn.Enabled			=Ethos.TheCatalog.Size>0;
			this.SaveDDMItem.Enabled			=Ethos.CurrentFile!="";		
			this.UpdateABtn.Enabled				=Ethos.TheCatalog.Size>0;			
			this.ExportABtn.Enabled				=Ethos.TheCatalog.Size>0;
			this.AlbumsABtn.Enabled				=Ethos.TheCatalog.Size>0;
			this.tracksABtn.Enabled				=Ethos.TheCatalog.Size>0;
			this.CataABtn.Enabled				=Ethos.TheCatalog.Size>0;		
			
			// For example, a modified catalog named Jazz gives "Ethos Cataloger - Jazz *".
			this.Text="Ethos Cataloger - "+Ethos.TheCatalog.Name;
			if(Ethos.TheCatalog.HasBeenModified) {
				this.Text+=" *";
			}			

			this.AlbumsNfoLbl.Text=Ethos.TheCatalog.NbAlbums+" albums";
			this.tracksNfoLbl.Text=Ethos.TheCatalog.NbTracks+" tracks";

			SaveDDMItem.Enabled=Ethos.CurrentFile!="";

			if(!sender.Equals(theAlbumsForm) && theAlbumsForm!=null && theAlbumsForm.Visible) {
				if(Ethos.TheCatalog.NbAlbums>0) {					
					theAlbumsForm.DoRefresh();
				}
				else {
					AlbumsABtn.Pushed=false;
					theAlbumsForm.Hide();
				}			
			}			
			if(!sender.Equals(theTracksForm) && theTracksForm!=null) {
				if(Ethos.TheCatalog.NbTracks>0) {
					theTracksForm.DoRefresh();
				}
				else {
					tracksABtn.Pushed=false;
					theTracksForm.Hide();				
				}
			}
		} 

		/// <summary>
		/// setID is passed to the settings form's Show; the toolbar passes SettingsForm.TI_GENERAL.
		/// The form is refreshed before each show, so it reflects current settings.
		/// </summary>
		public void ShowSettings(int setID) {
			if(theConfigForm==null) {
				theConfigForm=new SettingsForm();
			}
			theConfigForm.DoRefresh();
			theConfigForm.Show(setID);
		}

		// Operations -----------
		public void SaveLayoutInfo() {
			// Left is stored relative to this.Left and top relative to this window's bottom edge
			// (Top+Height); the toolbar handler adds these back. Example: main Top 10, Height 96,
			// albums Top 130 gives a stored top of 24.
			if(theAlbumsForm!=null) {
				Ethos.Settings.SetParameter("layout|albumsExplorerLeft",theAlbumsForm.Left-this.Left);
				Ethos.Settings.SetParameter("layout|albumsExplorerTop",theAlbumsForm.Top-this.Top-this.Height);
				Ethos.Settings.SetParameter("layout|albumsExplorerWidth",theAlbumsForm.Width);
				Ethos.Settings.SetParameter("layout|albumsExplorerHeight",theAlbumsForm.Height);
			}
			if(theTracksForm!=null) {
				Ethos.Settings.SetParameter("layout|titlesExplorerLeft",theTracksForm.Left-this.Left);
				Ethos.Settings.SetParameter("layout|titlesExplorerTop",theTracksForm.Top-this.Top-this.Height);
				Ethos.Settings.SetParameter("layout|titlesExplorerWidth",theTracksForm.Width);
				Ethos.Settings.SetParameter("layout|titlesExplorerHeight",theTracksForm.Height);
			}			
		}
			
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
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
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.ToolBar = new System.Windows.Forms.ToolBar();
			this.AcquireABtn = new System.Windows.Forms.ToolBarButton();
			this.Seperator1 = new System.Windows.Forms.ToolBarButton();
			this.BlankABtn = new System.Windows.Forms.ToolBarButton();
			this.LoadDataABtn = new System.Windows.Forms.ToolBarButton();
			this.LoadFileMenu = new System.Windows.Forms.ContextMenu();
			this.SaveDataABtn = new System.Windows.Forms.ToolBarButton();
			this.SaveDDMenu = new System.Windows.Forms.ContextMenu();
			this.SaveDDMItem = new System.Windows.Forms.MenuItem();
			this.SaveASDDMItem = new System.Windows.Forms.MenuItem();
			this.UpdateABtn = new System.Windows.Forms.ToolBarButton();
			this.ExportABtn = new System.Windows.Forms.ToolBarButton();
			this.Separator2 = new System.Windows.Forms.ToolBarButton();
			this.LogABtn = new System.Windows.Forms.ToolBarButton();
			this.AlbumsABtn = new System.Windows.Forms.ToolBarButton();
			this.tracksABtn = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.CataABtn = new System.Windows.Forms.ToolBarButton();
			this.Separator3 = new System.Windows.Forms.ToolBarButton();
			this.ConfigABtn = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.WinLayoutBtn = new System.Windows.Forms.ToolBarButton();
			this.WindowLayoutMenu = new System.Windows.Forms.ContextMenu();
			this.HorzLayoutDDMItem = new System.Windows.Forms.MenuItem();
			this.TabsLayoutDDMItem = new System.Windows.Forms.MenuItem();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.AboutBtn = new System.Windows.Forms.ToolBarButton();
			this.IconList = new System.Windows.Forms.ImageList(this.components);
			this.LoadDLG = new System.Windows.Forms.OpenFileDialog();
			this.SaveDLG = new System.Windows.Forms.SaveFileDialog();
			this.StatsBox = new System.Windows.Forms.GroupBox();
			this.tracksNfoLbl = new System.Windows.Forms.Label();
			this.AlbumsNfoLbl = new System.Windows.Forms.Label();
			this.TabBtn1 = new System.Windows.Forms.RadioButton();
			this.TabBtn2 = new System.Windows.Forms.RadioButton();
			this.StatsBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// ToolBar
			// 
			this.ToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.AcquireABtn,
            this.Seperator1,
            this.BlankABtn,
            this.LoadDataABtn,
            this.SaveDataABtn,
            this.UpdateABtn,
            this.ExportABtn,
            this.Separator2,
            this.LogABtn,
            this.AlbumsABtn,
            this.tracksABtn,
            this.toolBarButton3,
            this.CataABtn,
            this.Separator3,
            this.ConfigABtn,
            this.toolBarButton1,
            this.WinLayoutBtn,
            this.toolBarButton2,
            this.AboutBtn});
			this.ToolBar.ButtonSize = new System.Drawing.Size(40, 52);
			this.ToolBar.Divider = false;
			this.ToolBar.DropDownArrows = true;
			this.ToolBar.ImageList = this.IconList;
			this.ToolBar.Location = new System.Drawing.Point(0, 0);
			this.ToolBar.Name = "ToolBar";
			this.ToolBar.ShowToolTips = true;
			this.ToolBar.Size = new System.Drawing.Size(1108, 64);
			this.ToolBar.TabIndex = 0;
			this.ToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// AcquireABtn
			// 
			this.AcquireABtn.ImageIndex = 0;
			this.AcquireABtn.Name = "AcquireABtn";
			this.AcquireABtn.Text = "Scan";
			this.AcquireABtn.ToolTipText = "Scan music files to build a catalog";
			// 
			// Seperator1
			// 
			this.Seperator1.Name = "Seperator1";
			this.Seperator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// BlankABtn
			// 
			this.BlankABtn.ImageIndex = 1;
			this.BlankABtn.Name = "BlankABtn";
			this.BlankABtn.Text = "New";
			this.BlankABtn.ToolTipText = "Create a blank catalog";
			// 
			// LoadDataABtn
			// 
			this.LoadDataABtn.DropDownMenu = this.LoadFileMenu;
			this.LoadDataABtn.ImageIndex = 2;
			this.LoadDataABtn.Name = "LoadDataABtn";
			this.LoadDataABtn.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.LoadDataABtn.Text = "Load";
			this.LoadDataABtn.ToolTipText = "Load a catalog";
			this.LoadFileMenu.Popup += new System.EventHandler(this.LoadFileMenu_Popup);
			// 
			// SaveDataABtn
			// 
			this.SaveDataABtn.DropDownMenu = this.SaveDDMenu;
			this.SaveDataABtn.Enabled = false;
			this.SaveDataABtn.ImageIndex = 3;
			this.SaveDataABtn.Name = "SaveDataABtn";
			this.SaveDataABtn.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.SaveDataABtn.Text = "Save";
			this.SaveDataABtn.ToolTipText = "Save the current catalog";
			// 
			// SaveDDMenu
			// 
			this.SaveDDMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.SaveDDMItem,
            this.SaveASDDMItem});
			// 
			// SaveDDMItem
			// 
			this.SaveDDMItem.Index = 0;
			this.SaveDDMItem.Text = "Save";
			this.SaveDDMItem.Click += new System.EventHandler(this.SaveDDMItem_Click);
			// 
			// SaveASDDMItem
			// 
			this.SaveASDDMItem.Index = 1;
			this.SaveASDDMItem.Text = "Save As...";
			this.SaveASDDMItem.Click += new System.EventHandler(this.SaveASDDMItem_Click);
			// 
			// UpdateABtn
			// 
			this.UpdateABtn.Enabled = false;
			this.UpdateABtn.ImageIndex = 4;
			this.UpdateABtn.Name = "UpdateABtn";
			this.UpdateABtn.Text = "Rescan";
			this.UpdateABtn.ToolTipText = "Rescan the current catalog";
			// 
			// ExportABtn
			// 
			this.ExportABtn.Enabled = false;
			this.ExportABtn.ImageIndex = 5;
			this.ExportABtn.Name = "ExportABtn";
			this.ExportABtn.Text = "Export...";
			this.ExportABtn.ToolTipText = "Export the current Catalog";
			// 
			// Separator2
			// 
			this.Separator2.Name = "Separator2";
			this.Separator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// LogABtn
			// 
			this.LogABtn.ImageIndex = 6;
			this.LogABtn.Name = "LogABtn";
			this.LogABtn.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.LogABtn.Text = "Log";
			this.LogABtn.ToolTipText = "View the log";
			// 
			// AlbumsABtn
			// 
			this.AlbumsABtn.Enabled = false;
			this.AlbumsABtn.ImageIndex = 7;
			this.AlbumsABtn.Name = "AlbumsABtn";
			this.AlbumsABtn.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.AlbumsABtn.Text = "Albums";
			this.AlbumsABtn.ToolTipText = "Display Albums";
			// 
			// tracksABtn
			// 
			this.tracksABtn.Enabled = false;
			this.tracksABtn.ImageIndex = 8;
			this.tracksABtn.Name = "tracksABtn";
			this.tracksABtn.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.tracksABtn.Text = "Tracks";
			this.tracksABtn.ToolTipText = "Display tracks";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.Name = "toolBarButton3";
			this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// CataABtn
			// 
			this.CataABtn.Enabled = false;
			this.CataABtn.ImageIndex = 9;
			this.CataABtn.Name = "CataABtn";
			this.CataABtn.Text = "Catalog";
			this.CataABtn.ToolTipText = "Display the current Catalog";
			// 
			// Separator3
			// 
			this.Separator3.Name = "Separator3";
			this.Separator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// ConfigABtn
			// 
			this.ConfigABtn.ImageIndex = 10;
			this.ConfigABtn.Name = "ConfigABtn";
			this.ConfigABtn.Text = "Settings...";
			this.ConfigABtn.ToolTipText = "Configure Ethos";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Name = "toolBarButton1";
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// WinLayoutBtn
			// 
			this.WinLayoutBtn.DropDownMenu = this.WindowLayoutMenu;
			this.WinLayoutBtn.ImageIndex = 11;
			this.WinLayoutBtn.Name = "WinLayoutBtn";
			this.WinLayoutBtn.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.WinLayoutBtn.Text = "Layout";
			this.WinLayoutBtn.ToolTipText = "Change window layout";
			// 
			// WindowLayoutMenu
			// 
			this.WindowLayoutMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.HorzLayoutDDMItem,
            this.TabsLayoutDDMItem});
			this.WindowLayoutMenu.Popup += new System.EventHandler(this.WindowLayoutMenu_Popup);
			// 
			// HorzLayoutDDMItem
			// 
			this.HorzLayoutDDMItem.Index = 0;
			this.HorzLayoutDDMItem.Text = "Horizontal layout";
			this.HorzLayoutDDMItem.Click += new System.EventHandler(this.HorzLayoutDDMItem_Click);
			// 
			// TabsLayoutDDMItem
			// 
			this.TabsLayoutDDMItem.Index = 1;
			this.TabsLayoutDDMItem.Text = "Tabs";
			this.TabsLayoutDDMItem.Click += new System.EventHandler(this.tabsLayoutDDMItem_Click);
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.Name = "toolBarButton2";
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// AboutBtn
			// 
			this.AboutBtn.ImageIndex = 12;
			this.AboutBtn.Name = "AboutBtn";
			this.AboutBtn.Text = "About";
			this.AboutBtn.ToolTipText = "About Ethos Cataloger";
			// 
			// IconList
			// 
			this.IconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("IconList.ImageStream")));
			this.IconList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// LoadDLG
			// 
			this.LoadDLG.DefaultExt = "*.eth";
			this.LoadDLG.Filter = "Ethos catalogs|*.eth|All Files|*.*";
			this.LoadDLG.Title = "Loading a catalog...";
			this.LoadDLG.FileOk += new System.ComponentModel.CancelEventHandler(this.LoadDLG_FileOk);
			// 
			// SaveDLG
			// 
			this.SaveDLG.DefaultExt = "*.eth";
			this.SaveDLG.Filter = "Ethos catalogs|*.eth|All Files|*.*";
			this.SaveDLG.Title = "Saving a catalog...";
			this.SaveDLG.FileOk += new System.ComponentModel.CancelEventHandler(this.SaveDLG_FileOk);
			// 
			// StatsBox
			// 
			this.StatsBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.StatsBox.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.tracksNfoLbl,
            this.AlbumsNfoLbl});
			this.StatsBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.StatsBox.Location = new System.Drawing.Point(878, 0);
			this.StatsBox.Name = "StatsBox";
			this.StatsBox.Size = new System.Drawing.Size(224, 48);
			this.StatsBox.TabIndex = 3;
			this.StatsBox.TabStop = false;
			this.StatsBox.Text = "Quick stats";
			// 
			// tracksNfoLbl
			// 
			this.tracksNfoLbl.Location = new System.Drawing.Point(8, 32);
			this.tracksNfoLbl.Name = "tracksNfoLbl";
			this.tracksNfoLbl.Size = new System.Drawing.Size(208, 12);
			this.tracksNfoLbl.TabIndex = 4;
			// 
			// AlbumsNfoLbl
			// 
			this.AlbumsNfoLbl.Location = new System.Drawing.Point(8, 16);
			this.AlbumsNfoLbl.Name = "AlbumsNfoLbl";
			this.AlbumsNfoLbl.Size = new System.Drawing.Size(208, 23);
			this.AlbumsNfoLbl.TabIndex = 3;
			// 
			// TabBtn1
			// 
			this.TabBtn1.Appearance = System.Windows.Forms.Appearance.Button;
			this.TabBtn1.Location = new System.Drawing.Point(0, 56);
			this.TabBtn1.Name = "TabBtn1";
			this.TabBtn1.Size = new System.Drawing.Size(104, 24);
			this.TabBtn1.TabIndex = 4;
			this.TabBtn1.Text = "Albums";
			this.TabBtn1.Visible = false;
			this.TabBtn1.CheckedChanged += new System.EventHandler(this.TabBtn1_CheckedChanged);
			// 
			// TabBtn2
			// 
			this.TabBtn2.Appearance = System.Windows.Forms.Appearance.Button;
			this.TabBtn2.Location = new System.Drawing.Point(103, 56);
			this.TabBtn2.Name = "TabBtn2";
			this.TabBtn2.Size = new System.Drawing.Size(104, 24);
			this.TabBtn2.TabIndex = 5;
			this.TabBtn2.Text = "Tracks";
			this.TabBtn2.Visible = false;
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.ClientSize = new System.Drawing.Size(1108, 57);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.TabBtn2,
            this.TabBtn1,
            this.StatsBox,
            this.ToolBar});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Ethos Cataloger";
			this.Activated += new System.EventHandler(this.MainForm_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
			this.Closed += new System.EventHandler(this.MainForm_Closed);
			this.StatsBox.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}


		#endregion
		#region internal methods --------
		/// <summary>
		/// Each branch tests its own button, and only the clicked one matches. For toggle buttons,
		/// Pushed already holds the new state when this runs.
		/// </summary>
		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e) {
			if(e.Button.Equals(AcquireABtn)) { 
				if(theAcquisitionForm==null) {
					theAcquisitionForm=new AcquisitionForm();
				}
				theAcquisitionForm.ClearSelection();
				theAcquisitionForm.Show();
			}
			// New acts only on a non-empty catalog. It asks for confirmation only when there are
			// unsaved changes; either way it clears the catalog and forgets the current file.
			if(e.Button.Equals(BlankABtn) && Ethos.TheCatalog.Size>0) {
				if(Ethos.TheCatalog.HasBeenModified) {
					if(DialogResult.Yes==MessageBox.Show("Are you sure to create a new catalog ?","Ethos Cataloger",MessageBoxButtons.YesNo,MessageBoxIcon.Warning)) {
						Ethos.TheCatalog.Clear();
						Ethos.CurrentFile="";
						Ethos.Refresh(this);
					}
				}
				else {
					Ethos.TheCatalog.Clear();
					Ethos.CurrentFile="";
					Ethos.Refresh(this);
				}
			}
			// LoadDLG.Reset runs before restoreLoadCatalogDlgProps so the catalog mode Tag and
			// filter are set last. LoadDLG_FileOk reads that Tag.
			if(e.Button.Equals(LoadDataABtn)) { 
				if(Ethos.TheCatalog.HasBeenModified) {
					if(DialogResult.Yes==MessageBox.Show("The current catalog has been modified but not saved. Continue anyways ?","Ethos Cataloger",MessageBoxButtons.YesNo,MessageBoxIcon.Warning)) {
						LoadDLG.Reset();

						restoreLoadCatalogDlgProps();

						LoadDLG.InitialDirectory=Ethos.Settings.GetString("dirs|ethFiles");
						LoadDLG.ShowDialog();
					}
				} else {
					LoadDLG.Reset();

					restoreLoadCatalogDlgProps();

					LoadDLG.InitialDirectory=Ethos.Settings.GetString("dirs|ethFiles");
					LoadDLG.ShowDialog();
				}
			}
			// With no current file yet, Save falls back to Save As.
			if(e.Button.Equals(SaveDataABtn)) {
				if(Ethos.CurrentFile!="") {
					save();
				}
				else {
					saveAs();
				}
			}
			if(e.Button.Equals(UpdateABtn)) { 
				if(theRescanForm==null) {
					theRescanForm=new RescanForm();
				}
				theRescanForm.Show();
			}
			if(e.Button.Equals(ExportABtn)) { 
				if(theExportForm==null) {
					theExportForm=new ExportForm();
				}
				theExportForm.Show();
			}
			// Size and offsets come from the values SaveLayoutInfo stores. The offsets are added
			// to this window's left edge and bottom edge.
			if(e.Button.Equals(AlbumsABtn)) { 
				if(AlbumsABtn.Pushed) {
					if(theAlbumsForm==null) {
						theAlbumsForm=new AlbumsForm();
					}
					theAlbumsForm.DoRefresh();
					theAlbumsForm.Width=Ethos.Settings.GetInt32("layout|albumsExplorerWidth");
					theAlbumsForm.Height=Ethos.Settings.GetInt32("layout|albumsExplorerHeight");
					theAlbumsForm.Show(this.Left+Ethos.Settings.GetInt32("layout|albumsExplorerLeft"),this.Top+this.Height+Ethos.Settings.GetInt32("layout|albumsExplorerTop"));
				} else {
					theAlbumsForm.Hide();
				}
			}			
			if(e.Button.Equals(tracksABtn)) { 
				if(tracksABtn.Pushed) {
					// TracksForm is built with a reference to the albums explorer, so that
					// explorer is created, shown and its toggle pushed first if needed.
					if(!this.AlbumsABtn.Pushed) {
						if(theAlbumsForm==null) {
							theAlbumsForm=new AlbumsForm();
						}
						theAlbumsForm.DoRefresh();
						theAlbumsForm.Width=Ethos.Settings.GetInt32("layout|albumsExplorerWidth");
						theAlbumsForm.Height=Ethos.Settings.GetInt32("layout|albumsExplorerHeight");					
						theAlbumsForm.Show(this.Left+Ethos.Settings.GetInt32("layout|albumsExplorerLeft"),this.Top+this.Height+Ethos.Settings.GetInt32("layout|albumsExplorerTop"));
						this.AlbumsABtn.Pushed=true;
					}
					if(theTracksForm==null) {
						// Hooking ChildForm_FormClosing makes a user close only hide this window,
						// so the same instance is reused.
						theTracksForm=new TracksForm(theAlbumsForm);
						theTracksForm.FormClosing+=new FormClosingEventHandler(ChildForm_FormClosing);
					}										
					theTracksForm.DoRefresh();
					theTracksForm.Width=Ethos.Settings.GetInt32("layout|titlesExplorerWidth");
					theTracksForm.Height=Ethos.Settings.GetInt32("layout|titlesExplorerHeight");
					theTracksForm.Show(this.Left+Ethos.Settings.GetInt32("layout|titlesExplorerLeft"),this.Top+this.Height+Ethos.Settings.GetInt32("layout|titlesExplorerTop"));
				} else {
					theTracksForm.Hide();
				}
			}						
			if(e.Button.Equals(LogABtn)) {
				if(LogABtn.Pushed) {					
					if(theLogForm==null) {
						theLogForm=new LogForm();
						theLogForm.FormClosing+=new FormClosingEventHandler(ChildForm_FormClosing);
					}
					theLogForm.DoRefresh();
					// Anchored to the main window's right edge and to the working-area height.
					// Example: Left 0, Width 1108 and a log width of 400 give x = 708.
					theLogForm.Show(this.Left+this.Width-theLogForm.Width,this.Top+Screen.PrimaryScreen.WorkingArea.Height-theLogForm.Height);
				} else {
					theLogForm.Hide();
				}
			}
			if(e.Button.Equals(CataABtn)) {
				if(theCatForm==null) {
					theCatForm=new CatForm();
				}
				theCatForm.DoRefresh(-1,true);
				theCatForm.Show();
			}
			if(e.Button.Equals(ConfigABtn)) { 
				ShowSettings(SettingsForm.TI_GENERAL);
			}
			if(e.Button.Equals(AboutBtn)) { 
				if(theAboutForm==null) {
					theAboutForm=new AboutForm();
				}
				theAboutForm.Show();
			}
		}
		        
		/// <summary>
		/// Runs on showThread. Invoke moves the work to the UI thread, because the forms must be
		/// touched on the thread that owns them. Exceptions, for example when the form is already
		/// gone, are printed and not rethrown.
		/// </summary>
		private void bringFormsToFront() {
			try							 {				
				this.Invoke(new voidDelegate(this.bringFormsToFrontGUI));
			}
			catch(Exception e) {
				Console.WriteLine(e.StackTrace);
			}
		}

		/// <summary>
		/// Main form is reselected afterwards, so raising the children does not take focus from it.
		/// </summary>
		private void bringFormsToFrontGUI() {
			foreach(Form aForm in formsToBringToFront) { aForm.BringToFront(); }
			this.Select();            
		}
		
		/// <summary>
		/// Skips entirely while a previous raise thread is still running. Otherwise it collects the
		/// currently visible children and starts a thread only if there is at least one to raise.
		/// </summary>
		private void MainForm_Activated(object sender, System.EventArgs e) {
			if(showThread==null || !showThread.IsAlive) {				
				formsToBringToFront.Clear();
				if(theLogForm!=null && theLogForm.Visible) { formsToBringToFront.Add(theLogForm); }
				if(theAlbumsForm!=null && theAlbumsForm.Visible) { formsToBringToFront.Add(theAlbumsForm); }
				if(theTracksForm!=null && theTracksForm.Visible) { formsToBringToFront.Add(theTracksForm); }
				if(theConfigForm!=null && theConfigForm.Visible) { formsToBringToFront.Add(theConfigForm); }
				if(theCatForm!=null && theCatForm.Visible) { formsToBringToFront.Add(theCatForm); }
				if(theAboutForm!=null && theAboutForm.Visible) { formsToBringToFront.Add(theAboutForm); }
				if(theAcquisitionForm!=null && theAcquisitionForm.Visible) { formsToBringToFront.Add(theAcquisitionForm); }
				if(theExportForm!=null && theExportForm.Visible) { formsToBringToFront.Add(theExportForm); }
				if(theRescanForm!=null && theRescanForm.Visible) { formsToBringToFront.Add(theRescanForm); }
                if (theHelpDialog == null && 1 == Ethos.Settings.GetInt32("general|helpActivated")) {
					theHelpDialog=new Dialogs.HelpDialog();
					theHelpDialog.Show();
                }
				if(formsToBringToFront.Count>0) {
					showThread=new Thread(new ThreadStart(this.bringFormsToFront));					
					showThread.Start();
				} 
			}
		}

		/// <summary>
		/// An empty FileName does nothing. Otherwise the Tag set by restoreSaveCatalogDlgProps or
		/// restoreSaveComparisonLogDlgProps picks catalog save or comparison log.
		/// </summary>
		private void SaveDLG_FileOk(object sender, System.ComponentModel.CancelEventArgs e) {
			string aPath=SaveDLG.FileName;
			if(aPath.Length>0) {			
				if(SAVE_MODE_CATALOG==SaveDLG.Tag.ToString()) {
					doSaveCatalog(aPath);
				}
				if(SAVE_MODE_COMPARE==SaveDLG.Tag.ToString()) {
					doSaveComparisonDiff(aPath);
				}			
			}
		}

		/// <summary>
		/// Loads the catalog chosen earlier into a temporary Catalog and compares it with the
		/// current one. It then clears the temporary catalog and forces a collection before
		/// writing. The output is UTF-8, tab separated, with a header and one line per diff, such
		/// as key, field and diff joined by tabs. Writer and stream are closed after the catch,
		/// whether or not writing failed. Success is logged only when no exception occurred.
		/// </summary>
		private void doSaveComparisonDiff(string path) {
			Catalog aCatalog=new Catalog();
			if(!aCatalog.Load(comparedCatalogPath)) {
				MessageBox.Show(this,"LOAD INCOMPLETE ! An error has occured while loading !");
				return;
			}
			IList<Comparer.Diff> diffs=Comparer.CompareCatalogs(ref aCatalog,ref Ethos.TheCatalog);
			aCatalog.Clear();
			aCatalog=null;
			System.GC.Collect();

			bool hasBeenSaved=true;

			FileStream fs=null;
			TextWriter aWriter=null;

			try {
				fs=new FileStream(path,FileMode.Create);
				aWriter=new StreamWriter(fs,Encoding.UTF8);
				aWriter.WriteLine("track\tfield\tdiff");
				foreach(Comparer.Diff diff in diffs) {
					aWriter.WriteLine(diff.objectKey+"\t"+diff.objectField+"\t"+diff.diff);
				}
			}
			catch(Exception ex) {
				MessageBox.Show(this,"SAVE INCOMPLETE ! An error has occured while saving the comparison log !");
				Console.WriteLine(ex.StackTrace);
				Ethos.Log.Error(ex.Message);
				hasBeenSaved=false;
			}

			if(aWriter!=null) { aWriter.Close(); }
			if(fs!=null) { fs.Close(); }

			if(hasBeenSaved) {
				Ethos.Log.Info("Comparison log successfuly saved to "+path);
			}
		}

		private void doSaveCatalog(string path) {
			int lastSlashIdx=path.LastIndexOf(Path.DirectorySeparatorChar);
			// The directory part of the path is stored before the save is attempted, so it is kept
			// even when saving fails.
			Ethos.Settings.SetParameter("dirs|ethFiles",path.Substring(0,lastSlashIdx));
			if(!Ethos.TheCatalog.Save(path)) {
				MessageBox.Show(this,"SAVE INCOMPLETE ! An error has occured while saving !");
				return;
			}
			Ethos.Log.Info("Catalog successfuly saved to "+path);
			// Recent files: the path is moved to the end and the oldest, at index 0, dropped once the
			// count exceeds the setting. With a limit of 5, adding a sixth path removes the first.
			IList<string> lastSavePaths=Ethos.Settings.GetStringsList("dirs|lastLoadedEthFiles");
			lastSavePaths.Remove(path);
			lastSavePaths.Add(path);
			if(lastSavePaths.Count>Ethos.Settings.GetLong("general|numberRecentFiles")) {
				lastSavePaths.RemoveAt(0);
			}
			Ethos.Settings.SetParameter("dirs|lastLoadedEthFiles",lastSavePaths);
			// CurrentFile changes only after a successful save, which enables the plain Save item
			// on the next refresh.
			Ethos.CurrentFile=path;
			Ethos.Refresh(this);
		}

		/// <summary>
		/// Same dispatch as SaveDLG_FileOk, with the Tag choosing between loading a catalog and
		/// starting a comparison.
		/// </summary>
		private void LoadDLG_FileOk(object sender, System.ComponentModel.CancelEventArgs e) {
			string aPath=LoadDLG.FileName;
			if(aPath.Length>0) {			
				if(LOAD_MODE_CATALOG==LoadDLG.Tag.ToString()) {
					doLoad(aPath);
				}
				if(LOAD_MODE_COMPARE==LoadDLG.Tag.ToString()) {
					doCompare(aPath);
				}			
			}
		}

		/// <summary>
		/// Mirrors doSaveCatalog: it remembers the directory, loads, then moves the path to the end
		/// of the recent list. That list is shared by loads and saves and trimmed from the oldest
		/// end to the configured count.
		/// </summary>
		private void doLoad(string path) {
			int lastSlashIdx=path.LastIndexOf(Path.DirectorySeparatorChar);
			Ethos.Settings.SetParameter("dirs|ethFiles",path.Substring(0,lastSlashIdx));
			if(!Ethos.TheCatalog.Load(path)) {
				MessageBox.Show(this,"LOAD INCOMPLETE ! An error has occured while loading !");
				return;
			}
			Ethos.Log.Info("Catalog successfuly loaded from "+path);
			IList<string> lastLoadedPaths=Ethos.Settings.GetStringsList("dirs|lastLoadedEthFiles");
			lastLoadedPaths.Remove(path);
			lastLoadedPaths.Add(path);
			if(lastLoadedPaths.Count>Ethos.Settings.GetLong("general|numberRecentFiles")) {
				lastLoadedPaths.RemoveAt(0);
			}
			Ethos.Settings.SetParameter("dirs|lastLoadedEthFiles",lastLoadedPaths);
			Ethos.CurrentFile=path;
			Ethos.Refresh(this);
		}

		/// <summary>
		/// No comparison happens here. The path is kept and the save dialog opens in comparison
		/// mode; if the user cancels it, nothing further happens.
		/// </summary>
		private void doCompare(string path) {
			comparedCatalogPath=path;
			SaveDLG.Reset();
			restoreSaveComparisonLogDlgProps();			
			SaveDLG.InitialDirectory=Ethos.Settings.GetString("dirs|ethFiles");
			SaveDLG.ShowDialog();
		}

		/// <summary>
		/// Writes straight to CurrentFile without a dialog. The caller checks that CurrentFile is
		/// not empty.
		/// </summary>
		private void save() {
			if(!Ethos.TheCatalog.Save(Ethos.CurrentFile)) {
				MessageBox.Show(this,"SAVE INCOMPLETE ! An error has occured while saving !");
				return;
			}
			Ethos.Log.Info("Catalog successfuly saved to "+Ethos.CurrentFile);
			Ethos.Refresh(this);
		}

		private void SaveDDMItem_Click(object sender, System.EventArgs e) {
			save();
		}

		private void saveAs() {
			SaveDLG.Reset();
			
			restoreSaveCatalogDlgProps();
			
			SaveDLG.InitialDirectory=Ethos.Settings.GetString("dirs|ethFiles");
			SaveDLG.ShowDialog();
		}

		private void SaveASDDMItem_Click(object sender, System.EventArgs e) {
			saveAs();
		}

		/// <summary>
		/// Only children that are visible at that moment are closed before Ethos.Quit is called.
		/// </summary>
		private void MainForm_Closed(object sender, System.EventArgs e) {			
			if(theLogForm!=null && theLogForm.Visible) { theLogForm.Close(); }
			if(theAlbumsForm!=null && theAlbumsForm.Visible) { theAlbumsForm.Close(); }
			if(theTracksForm!=null && theTracksForm.Visible) { theTracksForm.Close(); }
			if(theConfigForm!=null && theConfigForm.Visible) { theConfigForm.Close(); }
			if(theCatForm!=null && theCatForm.Visible) { theCatForm.Close(); }
			if(theAboutForm!=null && theAboutForm.Visible) { theAboutForm.Close(); }
			if(theAcquisitionForm!=null && theAcquisitionForm.Visible) { theAcquisitionForm.Close(); }
			if(theExportForm!=null && theExportForm.Visible) { theExportForm.Close(); }
			if(theRescanForm!=null && theRescanForm.Visible) { theRescanForm.Close(); }
			Ethos.Quit();
		}

		/// <summary>
		/// Both layout items need the two explorers to exist, though not to be visible, because
		/// both layouts show or hide each of them.
		/// </summary>
		private void WindowLayoutMenu_Popup(object sender, System.EventArgs e) {
			this.HorzLayoutDDMItem.Enabled=this.theAlbumsForm!=null && this.theTracksForm!=null;
			this.TabsLayoutDDMItem.Enabled=this.theAlbumsForm!=null && this.theTracksForm!=null;
		}

		/// <summary>
		/// A main height of 96 hides the tab buttons at y 56. The two explorers split the screen
		/// height below the main window, less 32. Example: a 1080-pixel screen gives (1080-96-32)/2
		/// = 476 each; tracks start 476 below albums.
		/// </summary>
		private void HorzLayoutDDMItem_Click(object sender, System.EventArgs e) {
			this.Height=96;
			TabBtn1.Visible=false;
			TabBtn2.Visible=false;
			Screen aScreen=Screen.PrimaryScreen;
			theAlbumsForm.Show();
			theAlbumsForm.Top=this.Top+this.Height;
			theAlbumsForm.Height=(aScreen.Bounds.Height-this.Height-32)/2;
			theAlbumsForm.Left=this.Left;
			theAlbumsForm.Width=this.Width;
			theTracksForm.Show();
			theTracksForm.Top=this.theAlbumsForm.Top+this.theAlbumsForm.Height;
			theTracksForm.Height=this.theAlbumsForm.Height;
			theTracksForm.Left=this.Left;
			theTracksForm.Width=this.Width;
		}

		/// <summary>
		/// Main height 116 uncovers the tab buttons. Albums take the full height below, for example
		/// 1080-116-32 = 932. Setting TabBtn1.Checked raises TabBtn1_CheckedChanged only if it was
		/// unchecked.
		/// </summary>
		private void tabsLayoutDDMItem_Click(object sender, System.EventArgs e) {
			this.Height=116;
			this.TabBtn1.Visible=true;
			this.TabBtn2.Visible=true;
			Screen aScreen=Screen.PrimaryScreen;
			TabBtn1.Checked=true;
			theAlbumsForm.Show();
			theAlbumsForm.Top=this.Top+this.Height;
			theAlbumsForm.Height=aScreen.Bounds.Height-this.Height-32;
			theAlbumsForm.Left=this.Left;
			theAlbumsForm.Width=this.Width;
			this.theTracksForm.Hide();
		}

		/// <summary>
		/// Only TabBtn1 has a handler. The two radio buttons share a container, so checking TabBtn2
		/// unchecks TabBtn1 and reaches the else branch. Whichever explorer is selected fills the
		/// area below, and the other is hidden.
		/// </summary>
		private void TabBtn1_CheckedChanged(object sender, System.EventArgs e) {
			Screen aScreen=Screen.PrimaryScreen;
			if(TabBtn1.Checked) {
				this.theAlbumsForm.Show();
				this.theAlbumsForm.Top=this.Top+this.Height;
				this.theAlbumsForm.Height=aScreen.Bounds.Height-this.Height-32;
				this.theAlbumsForm.Left=this.Left;
				this.theAlbumsForm.Width=this.Width;
				this.theTracksForm.Hide();
			}
			else {
				this.theTracksForm.Show();
				this.theTracksForm.Top=this.Top+this.Height;
				this.theTracksForm.Height=aScreen.Bounds.Height-this.Height-32;
				this.theTracksForm.Left=this.Left;
				this.theTracksForm.Width=this.Width;
				this.theAlbumsForm.Hide();
			}
		}

		/// <summary>
		/// Only the tracks and log windows subscribe here. Closes for any other reason, such as
		/// application shutdown, go ahead.
		/// </summary>
		private void ChildForm_FormClosing(object sender, FormClosingEventArgs e) {
			// A user close only hides the window, so the toolbar can show the same instance again.
			if(CloseReason.UserClosing==e.CloseReason) {
				e.Cancel=true;
				((Form)sender).Hide();
			}
		}

		/// <summary>
		/// Confirmation is asked only for a non-empty modified catalog; answering No cancels the
		/// close.
		/// </summary>
		private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			if(Ethos.TheCatalog.Size>0 && Ethos.TheCatalog.HasBeenModified) {
				if(DialogResult.Yes==MessageBox.Show("Are you sure you want to leave Ethos without saving your catalog ?","Ethos Cataloger",MessageBoxButtons.YesNo,MessageBoxIcon.Warning)) {
					e.Cancel=false;			
				}
				else {
					e.Cancel=true;
				}
			}
		}

		/// <summary>
		/// Each recent entry's text is its path, so the clicked item is found by reference and its
		/// text loaded. On success the path moves to the end of the recent list and becomes the
		/// current file.
		/// </summary>
		private void LoadFilesMenuClick(object sender,EventArgs e) {
			foreach(MenuItem mItem in this.LoadFileMenu.MenuItems) {
				if(sender.Equals(mItem)) {
					if(!Ethos.TheCatalog.Load(mItem.Text)) {
						MessageBox.Show(this,"LOAD INCOMPLETE ! An error has occured while loading !");
						break;
					}
					Ethos.Log.Info("Catalog successfuly loaded from "+mItem.Text);
					IList<string> lastLoadedPaths=Ethos.Settings.GetStringsList("dirs|lastLoadedEthFiles");
					lastLoadedPaths.Remove(mItem.Text);
					lastLoadedPaths.Add(mItem.Text);
					Ethos.Settings.SetParameter("dirs|lastLoadedEthFiles",lastLoadedPaths);
					Ethos.CurrentFile=mItem.Text;
					Ethos.Refresh(this);
					break;
				}			
			}						
		}

		/// <summary>
		/// Opens the load dialog in compare mode; LoadDLG_FileOk then routes the chosen file to
		/// doCompare.
		/// </summary>
		private void CompareFilesMenuClick(object sender,EventArgs e) {			
			this.LoadDLG.Reset();

			restoreCompareDlgProps();

			this.LoadDLG.InitialDirectory=Ethos.Settings.GetString("dirs|ethFiles");
			LoadDLG.ShowDialog();
		}

		/// <summary>
		/// The menu is rebuilt on every popup, newest first, because the recent list keeps the
		/// newest path last. Missing files are skipped. Example: a list a, b, c gives the order c,
		/// b, a, then the compare item, which is always last.
		/// </summary>
		private void LoadFileMenu_Popup(object sender, System.EventArgs e) {
			EventHandler evtHandler=new EventHandler(LoadFilesMenuClick);			
			IList<string> lastLoadedPaths=Ethos.Settings.GetStringsList("dirs|lastLoadedEthFiles");	
			LoadFileMenu.MenuItems.Clear();			
			for(int i=lastLoadedPaths.Count-1;i>=0;i--) {
				if(File.Exists(lastLoadedPaths[i])) {
					LoadFileMenu.MenuItems.Add(lastLoadedPaths[i],evtHandler);													
				}
			}
			LoadFileMenu.MenuItems.Add("Compare with a catalog...",new EventHandler(CompareFilesMenuClick));
		}

		/// <summary>
		/// Called after SaveDLG.Reset. It sets the extension, filter and title, plus the Tag that
		/// SaveDLG_FileOk uses to choose catalog saving.
		/// </summary>
		private void restoreSaveCatalogDlgProps() {
			SaveDLG.DefaultExt="*.eth";
			SaveDLG.Filter="Ethos catalogs|*.eth|All Files|*.*";
			SaveDLG.Title="Saving a catalog...";
			SaveDLG.Tag=SAVE_MODE_CATALOG;
		}

		/// <summary>
		/// Same as restoreSaveCatalogDlgProps, but for a CSV comparison log routed to
		/// doSaveComparisonDiff.
		/// </summary>
		private void restoreSaveComparisonLogDlgProps() {
			SaveDLG.DefaultExt="*.csv";
			SaveDLG.Filter="CSV files|*.csv|All Files|*.*";
			SaveDLG.Title="Saving the comparison log...";
			SaveDLG.Tag=SAVE_MODE_COMPARE;
		}

		/// <summary>
		/// Tag makes LoadDLG_FileOk call doLoad.
		/// </summary>
		private void restoreLoadCatalogDlgProps() {
			LoadDLG.DefaultExt="*.eth";
			LoadDLG.Filter="Ethos catalogs|*.eth|All Files|*.*";
			LoadDLG.Title="Loading a catalog...";
			LoadDLG.Tag=LOAD_MODE_CATALOG;
		}

		/// <summary>
		/// Tag makes LoadDLG_FileOk call doCompare instead of loading.
		/// </summary>
		private void restoreCompareDlgProps() {
			LoadDLG.DefaultExt="*.eth";
			LoadDLG.Filter="Ethos catalogs|*.eth|All Files|*.*";
			LoadDLG.Title="Loading a catalog for comparison...";
			LoadDLG.Tag=LOAD_MODE_COMPARE;
		}

		private void ToolBar_ButtonDropDown(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e) {
		
		}
		#endregion
    }

}
