using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Cryptography;



using ZTreeView;

namespace Ethos.GUI {
	public partial class ExportForm : Form {
		#region properties
		/// <summary>
		/// Page panels all sit at (176,40) sized 648x408, overlapping; several font buttons share
		/// HeaderFontBtn_Click, which must distinguish them by sender.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportForm));
			this.menuIcons = new System.Windows.Forms.ImageList(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.helpLbl = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.exportBtn = new System.Windows.Forms.Button();
			this.albumPanel = new System.Windows.Forms.Panel();
			this.selQueryBtn = new System.Windows.Forms.Button();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.articleBusterBtn = new System.Windows.Forms.Button();
			this.articleBusterChk = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.albumInverse2SortChk = new System.Windows.Forms.CheckBox();
			this.albumSortBy2Cb = new System.Windows.Forms.ComboBox();
			this.label17 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.albumInverse1SortChk = new System.Windows.Forms.CheckBox();
			this.albumSortBy1Cb = new System.Windows.Forms.ComboBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.albumRemoveFieldBtn = new System.Windows.Forms.Button();
			this.albumFieldsList = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.albumFieldsCb = new System.Windows.Forms.ComboBox();
			this.albumAddFieldBtn = new System.Windows.Forms.Button();
			this.albumFieldsUd = new System.Windows.Forms.VScrollBar();
			this.selInvertBtn = new System.Windows.Forms.Button();
			this.selAllBtn = new System.Windows.Forms.Button();
			this.albumList = new System.Windows.Forms.CheckedListBox();
			this.previewBtn = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.trackPanel = new System.Windows.Forms.Panel();
			this.trackLeadingZeroesChk = new System.Windows.Forms.CheckBox();
			this.panel3 = new System.Windows.Forms.Panel();
			this.trackQueryClearBtn = new System.Windows.Forms.Button();
			this.trackQueryLbl = new System.Windows.Forms.Label();
			this.trackQueryBtn = new System.Windows.Forms.Button();
			this.exportTracksChk = new System.Windows.Forms.CheckBox();
			this.trackSortByBox = new System.Windows.Forms.GroupBox();
			this.label34 = new System.Windows.Forms.Label();
			this.trackInverse2SortChk = new System.Windows.Forms.CheckBox();
			this.trackSortBy2Cb = new System.Windows.Forms.ComboBox();
			this.label29 = new System.Windows.Forms.Label();
			this.trackInverse1SortChk = new System.Windows.Forms.CheckBox();
			this.trackSortBy1Cb = new System.Windows.Forms.ComboBox();
			this.trackFieldsBox = new System.Windows.Forms.GroupBox();
			this.trackRemoveFieldBtn = new System.Windows.Forms.Button();
			this.trackFieldsList = new System.Windows.Forms.ListView();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.trackFieldsCb = new System.Windows.Forms.ComboBox();
			this.trackAddFieldBtn = new System.Windows.Forms.Button();
			this.trackFieldsUd = new System.Windows.Forms.VScrollBar();
			this.hfPanel = new System.Windows.Forms.Panel();
			this.label8 = new System.Windows.Forms.Label();
			this.QuickKeywordsFooterBtn = new System.Windows.Forms.Button();
			this.QuickKeywordsHeaderBtn = new System.Windows.Forms.Button();
			this.FooterEdit = new System.Windows.Forms.RichTextBox();
			this.HeaderEdit = new System.Windows.Forms.RichTextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.formatPanel = new System.Windows.Forms.Panel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.CSVPanel = new System.Windows.Forms.Panel();
			this.label37 = new System.Windows.Forms.Label();
			this.label36 = new System.Windows.Forms.Label();
			this.PHPPanel = new System.Windows.Forms.Panel();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.captionLbl = new System.Windows.Forms.Label();
			this.appendRB = new System.Windows.Forms.RadioButton();
			this.eraseRB = new System.Windows.Forms.RadioButton();
			this.label7 = new System.Windows.Forms.Label();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.dbLoginEdit = new System.Windows.Forms.TextBox();
			this.label30 = new System.Windows.Forms.Label();
			this.dbHostEdit = new System.Windows.Forms.TextBox();
			this.dbPassEdit = new System.Windows.Forms.TextBox();
			this.label31 = new System.Windows.Forms.Label();
			this.dbNameEdit = new System.Windows.Forms.TextBox();
			this.label33 = new System.Windows.Forms.Label();
			this.label32 = new System.Windows.Forms.Label();
			this.dbmsCb = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.TXTPanel = new System.Windows.Forms.Panel();
			this.albumQuickKeywordBtn = new System.Windows.Forms.Button();
			this.albumBannerEdit = new System.Windows.Forms.RichTextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.formatCb = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.layoutPanel_Fonts = new System.Windows.Forms.Panel();
			this.label35 = new System.Windows.Forms.Label();
			this.TracklistAlternateDataSample = new System.Windows.Forms.Label();
			this.TracklistAlternateBGColorBox = new System.Windows.Forms.PictureBox();
			this.toDefaultLayoutFontBtn = new System.Windows.Forms.Button();
			this.HeaderBGPicBox = new System.Windows.Forms.GroupBox();
			this.HeaderBgPicLayoutCb = new System.Windows.Forms.ComboBox();
			this.HeaderPreviewPicBox = new System.Windows.Forms.PictureBox();
			this.label27 = new System.Windows.Forms.Label();
			this.label28 = new System.Windows.Forms.Label();
			this.HeaderBgPicBtn = new System.Windows.Forms.Button();
			this.HeaderBgPicEdit = new System.Windows.Forms.TextBox();
			this.HeaderFontBtn = new System.Windows.Forms.Button();
			this.HeaderBGColorBox = new System.Windows.Forms.PictureBox();
			this.label12 = new System.Windows.Forms.Label();
			this.HeaderSample = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.IndexSample = new System.Windows.Forms.Label();
			this.AlbumsDataSample = new System.Windows.Forms.Label();
			this.BGColorBox = new System.Windows.Forms.PictureBox();
			this.FooterSample = new System.Windows.Forms.Label();
			this.FooterBGColorBox = new System.Windows.Forms.PictureBox();
			this.IndexBGColorBox = new System.Windows.Forms.PictureBox();
			this.FooterFontBtn = new System.Windows.Forms.Button();
			this.label14 = new System.Windows.Forms.Label();
			this.AlbumsDataFontBtn = new System.Windows.Forms.Button();
			this.IndexFontBtn = new System.Windows.Forms.Button();
			this.label13 = new System.Windows.Forms.Label();
			this.BodyBGPicBox = new System.Windows.Forms.GroupBox();
			this.BodyBgPicLayoutCb = new System.Windows.Forms.ComboBox();
			this.BodyPreviewPicBox = new System.Windows.Forms.PictureBox();
			this.label26 = new System.Windows.Forms.Label();
			this.label24 = new System.Windows.Forms.Label();
			this.BodyBgPicBtn = new System.Windows.Forms.Button();
			this.BodyBgPicEdit = new System.Windows.Forms.TextBox();
			this.label18 = new System.Windows.Forms.Label();
			this.TracklistDataFontBtn = new System.Windows.Forms.Button();
			this.TracklistDataSample = new System.Windows.Forms.Label();
			this.TracklistBGColorBox = new System.Windows.Forms.PictureBox();
			this.HTMLMultiPanelFonts = new System.Windows.Forms.Panel();
			this.AlbumsDetailBGColorBox = new System.Windows.Forms.PictureBox();
			this.AlbumsDetailDataSample = new System.Windows.Forms.Label();
			this.AlbumsDetailDataBtn = new System.Windows.Forms.Button();
			this.label25 = new System.Windows.Forms.Label();
			this.layoutPanel_Images = new System.Windows.Forms.Panel();
			this.toDefaultLayoutImgBtn = new System.Windows.Forms.Button();
			this.PicPanel1 = new System.Windows.Forms.Panel();
			this.PicsChk = new System.Windows.Forms.CheckBox();
			this.PicPanel2 = new System.Windows.Forms.Panel();
			this.BorderChk = new System.Windows.Forms.CheckBox();
			this.button8 = new System.Windows.Forms.Button();
			this.PicFormatLbl = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.PicHeightUd = new System.Windows.Forms.NumericUpDown();
			this.PicWidthUd = new System.Windows.Forms.NumericUpDown();
			this.label15 = new System.Windows.Forms.Label();
			this.PicPicPanel = new System.Windows.Forms.Panel();
			this.PicPreviewImg = new System.Windows.Forms.PictureBox();
			this.BorderPanel = new System.Windows.Forms.Panel();
			this.PicBorderStyleCB = new System.Windows.Forms.ComboBox();
			this.PicBorderColorBox = new System.Windows.Forms.PictureBox();
			this.label19 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this.PicBorderWidthUd = new System.Windows.Forms.NumericUpDown();
			this.label22 = new System.Windows.Forms.Label();
			this.withPicsChk = new System.Windows.Forms.CheckBox();
			this.layoutPanel_General = new System.Windows.Forms.Panel();
			this.toDefaultLayoutGenBtn = new System.Windows.Forms.Button();
			this.SearchBarChk = new System.Windows.Forms.CheckBox();
			this.CatPanel = new System.Windows.Forms.Panel();
			this.CatRB1 = new System.Windows.Forms.RadioButton();
			this.CatRB2 = new System.Windows.Forms.RadioButton();
			this.CatColorCB = new System.Windows.Forms.ComboBox();
			this.label21 = new System.Windows.Forms.Label();
			this.IndexChk = new System.Windows.Forms.CheckBox();
			this.HTMLMultiPanelSettings = new System.Windows.Forms.Panel();
			this.IndexHeaderChk = new System.Windows.Forms.CheckBox();
			this.IndexFooterChk = new System.Windows.Forms.CheckBox();
			this.LoadPresetBtn = new System.Windows.Forms.Button();
			this.SavePresetBtn = new System.Windows.Forms.Button();
			this.SaveExportDLG = new System.Windows.Forms.SaveFileDialog();
			this.SaveDLG = new System.Windows.Forms.SaveFileDialog();
			this.LoadDLG = new System.Windows.Forms.OpenFileDialog();
			this.BgPopup = new System.Windows.Forms.ContextMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.ColorDLG = new System.Windows.Forms.ColorDialog();
			this.FontDLG = new System.Windows.Forms.FontDialog();
			this.LoadPicDLG = new System.Windows.Forms.OpenFileDialog();
			this.PicFmtPopup = new System.Windows.Forms.ContextMenu();
			this.HFQuickKeywordsPopup = new System.Windows.Forms.ContextMenu();
			this.AlbumQuickKeywordsPopup = new System.Windows.Forms.ContextMenu();
			this.exportPopup = new System.Windows.Forms.ContextMenu();
			this.exportMI = new System.Windows.Forms.MenuItem();
			this.exportViewMI = new System.Windows.Forms.MenuItem();
			this.CSVFieldSeparatorEdit = new System.Windows.Forms.ComboBox();
			this.leftMenu = new ZTreeView.ZTreeView();
			this.CSVFieldDelimiterEdit = new System.Windows.Forms.ComboBox();
			this.panel1.SuspendLayout();
			this.albumPanel.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.trackPanel.SuspendLayout();
			this.panel3.SuspendLayout();
			this.trackSortByBox.SuspendLayout();
			this.trackFieldsBox.SuspendLayout();
			this.hfPanel.SuspendLayout();
			this.formatPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.groupBox4.SuspendLayout();
			this.CSVPanel.SuspendLayout();
			this.PHPPanel.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.panel2.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.TXTPanel.SuspendLayout();
			this.layoutPanel_Fonts.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.TracklistAlternateBGColorBox)).BeginInit();
			this.HeaderBGPicBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.HeaderPreviewPicBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.HeaderBGColorBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BGColorBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.FooterBGColorBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.IndexBGColorBox)).BeginInit();
			this.BodyBGPicBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.BodyPreviewPicBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TracklistBGColorBox)).BeginInit();
			this.HTMLMultiPanelFonts.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.AlbumsDetailBGColorBox)).BeginInit();
			this.layoutPanel_Images.SuspendLayout();
			this.PicPanel1.SuspendLayout();
			this.PicPanel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PicHeightUd)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PicWidthUd)).BeginInit();
			this.PicPicPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PicPreviewImg)).BeginInit();
			this.BorderPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PicBorderColorBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PicBorderWidthUd)).BeginInit();
			this.layoutPanel_General.SuspendLayout();
			this.CatPanel.SuspendLayout();
			this.HTMLMultiPanelSettings.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuIcons
			// 
			this.menuIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("menuIcons.ImageStream")));
			this.menuIcons.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Controls.Add(this.helpLbl);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.progressBar);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(824, 40);
			this.panel1.TabIndex = 2;
			// 
			// helpLbl
			// 
			this.helpLbl.ForeColor = System.Drawing.SystemColors.GrayText;
			this.helpLbl.Location = new System.Drawing.Point(176, 0);
			this.helpLbl.Name = "helpLbl";
			this.helpLbl.Size = new System.Drawing.Size(640, EV_LAYOUT_IMAGES);
			this.helpLbl.TabIndex = 1;
			this.helpLbl.Text = "helpStuff";
			this.helpLbl.Visible = false;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Export";
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(176, 8);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(640, 23);
			this.progressBar.TabIndex = 2;
			this.progressBar.Visible = false;
			// 
			// exportBtn
			// 
			this.exportBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.exportBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.exportBtn.Location = new System.Drawing.Point(88, 416);
			this.exportBtn.Name = "exportBtn";
			this.exportBtn.Size = new System.Drawing.Size(80, 23);
			this.exportBtn.TabIndex = 3;
			this.exportBtn.Text = "Export";
			this.exportBtn.Click += new System.EventHandler(this.exportBtn_Click);
			// 
			// albumPanel
			// 
			this.albumPanel.Controls.Add(this.selQueryBtn);
			this.albumPanel.Controls.Add(this.groupBox3);
			this.albumPanel.Controls.Add(this.groupBox2);
			this.albumPanel.Controls.Add(this.groupBox1);
			this.albumPanel.Controls.Add(this.selInvertBtn);
			this.albumPanel.Controls.Add(this.selAllBtn);
			this.albumPanel.Controls.Add(this.albumList);
			this.albumPanel.Location = new System.Drawing.Point(176, 40);
			this.albumPanel.Name = "albumPanel";
			this.albumPanel.Size = new System.Drawing.Size(648, 408);
			this.albumPanel.TabIndex = 4;
			// 
			// selQueryBtn
			// 
			this.selQueryBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.selQueryBtn.Location = new System.Drawing.Point(124, 368);
			this.selQueryBtn.Name = "selQueryBtn";
			this.selQueryBtn.Size = new System.Drawing.Size(84, 24);
			this.selQueryBtn.TabIndex = 3;
			this.selQueryBtn.Text = "Query...";
			this.selQueryBtn.Click += new System.EventHandler(this.selQueryBtn_Click);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.articleBusterBtn);
			this.groupBox3.Controls.Add(this.articleBusterChk);
			this.groupBox3.Location = new System.Drawing.Point(440, 288);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(200, 48);
			this.groupBox3.TabIndex = 10;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Miscellaneous";
			// 
			// articleBusterBtn
			// 
			this.articleBusterBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.articleBusterBtn.Location = new System.Drawing.Point(168, 16);
			this.articleBusterBtn.Name = "articleBusterBtn";
			this.articleBusterBtn.Size = new System.Drawing.Size(24, 23);
			this.articleBusterBtn.TabIndex = 1;
			this.articleBusterBtn.Text = "...";
			this.articleBusterBtn.Click += new System.EventHandler(this.articleBusterBtn_Click);
			// 
			// articleBusterChk
			// 
			this.articleBusterChk.Location = new System.Drawing.Point(8, 16);
			this.articleBusterChk.Name = "articleBusterChk";
			this.articleBusterChk.Size = new System.Drawing.Size(160, 24);
			this.articleBusterChk.TabIndex = 0;
			this.articleBusterChk.Text = "Article buster";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.albumInverse2SortChk);
			this.groupBox2.Controls.Add(this.albumSortBy2Cb);
			this.groupBox2.Controls.Add(this.label17);
			this.groupBox2.Controls.Add(this.label10);
			this.groupBox2.Controls.Add(this.albumInverse1SortChk);
			this.groupBox2.Controls.Add(this.albumSortBy1Cb);
			this.groupBox2.Location = new System.Drawing.Point(440, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(200, 176);
			this.groupBox2.TabIndex = 9;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Sorting";
			// 
			// albumInverse2SortChk
			// 
			this.albumInverse2SortChk.Location = new System.Drawing.Point(8, 144);
			this.albumInverse2SortChk.Name = "albumInverse2SortChk";
			this.albumInverse2SortChk.Size = new System.Drawing.Size(184, 24);
			this.albumInverse2SortChk.TabIndex = 5;
			this.albumInverse2SortChk.Text = "Inverse sorting";
			// 
			// albumSortBy2Cb
			// 
			this.albumSortBy2Cb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.albumSortBy2Cb.Location = new System.Drawing.Point(8, 120);
			this.albumSortBy2Cb.MaxDropDownItems = 20;
			this.albumSortBy2Cb.Name = "albumSortBy2Cb";
			this.albumSortBy2Cb.Size = new System.Drawing.Size(184, 21);
			this.albumSortBy2Cb.TabIndex = 4;
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(8, 96);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(100, 23);
			this.label17.TabIndex = 3;
			this.label17.Text = "then by...";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(8, 16);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(100, 23);
			this.label10.TabIndex = 2;
			this.label10.Text = "Sort by...";
			// 
			// albumInverse1SortChk
			// 
			this.albumInverse1SortChk.Location = new System.Drawing.Point(8, EV_LAYOUT_FONTCOLOR);
			this.albumInverse1SortChk.Name = "albumInverse1SortChk";
			this.albumInverse1SortChk.Size = new System.Drawing.Size(184, 24);
			this.albumInverse1SortChk.TabIndex = 1;
			this.albumInverse1SortChk.Text = "Inverse sorting";
			// 
			// albumSortBy1Cb
			// 
			this.albumSortBy1Cb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.albumSortBy1Cb.Location = new System.Drawing.Point(8, 40);
			this.albumSortBy1Cb.MaxDropDownItems = 20;
			this.albumSortBy1Cb.Name = "albumSortBy1Cb";
			this.albumSortBy1Cb.Size = new System.Drawing.Size(184, 21);
			this.albumSortBy1Cb.TabIndex = 0;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.albumRemoveFieldBtn);
			this.groupBox1.Controls.Add(this.albumFieldsList);
			this.groupBox1.Controls.Add(this.albumFieldsCb);
			this.groupBox1.Controls.Add(this.albumAddFieldBtn);
			this.groupBox1.Controls.Add(this.albumFieldsUd);
			this.groupBox1.Location = new System.Drawing.Point(216, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(216, 328);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Fields";
			// 
			// albumRemoveFieldBtn
			// 
			this.albumRemoveFieldBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.albumRemoveFieldBtn.Location = new System.Drawing.Point(184, 16);
			this.albumRemoveFieldBtn.Name = "albumRemoveFieldBtn";
			this.albumRemoveFieldBtn.Size = new System.Drawing.Size(24, 23);
			this.albumRemoveFieldBtn.TabIndex = 2;
			this.albumRemoveFieldBtn.Text = "-";
			this.albumRemoveFieldBtn.Click += new System.EventHandler(this.albumRemoveFieldBtn_Click);
			// 
			// albumFieldsList
			// 
			this.albumFieldsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																											   this.columnHeader1});
			this.albumFieldsList.FullRowSelect = true;
			this.albumFieldsList.GridLines = true;
			this.albumFieldsList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.albumFieldsList.HideSelection = false;
			this.albumFieldsList.LabelEdit = true;
			this.albumFieldsList.Location = new System.Drawing.Point(8, 48);
			this.albumFieldsList.MultiSelect = false;
			this.albumFieldsList.Name = "albumFieldsList";
			this.albumFieldsList.Size = new System.Drawing.Size(200, 232);
			this.albumFieldsList.TabIndex = 3;
			this.albumFieldsList.UseCompatibleStateImageBehavior = false;
			this.albumFieldsList.View = System.Windows.Forms.View.Details;
			this.albumFieldsList.Click += new System.EventHandler(this.albumFieldsList_Click);
			this.albumFieldsList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.albumFieldsList_KeyDown);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Width = 194;
			// 
			// albumFieldsCb
			// 
			this.albumFieldsCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.albumFieldsCb.Location = new System.Drawing.Point(8, 19);
			this.albumFieldsCb.MaxDropDownItems = 20;
			this.albumFieldsCb.Name = "albumFieldsCb";
			this.albumFieldsCb.Size = new System.Drawing.Size(144, 21);
			this.albumFieldsCb.TabIndex = 0;
			// 
			// albumAddFieldBtn
			// 
			this.albumAddFieldBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.albumAddFieldBtn.Location = new System.Drawing.Point(160, 16);
			this.albumAddFieldBtn.Name = "albumAddFieldBtn";
			this.albumAddFieldBtn.Size = new System.Drawing.Size(24, 23);
			this.albumAddFieldBtn.TabIndex = 1;
			this.albumAddFieldBtn.Text = "+";
			this.albumAddFieldBtn.Click += new System.EventHandler(this.albumAddFieldBtn_Click);
			// 
			// albumFieldsUd
			// 
			this.albumFieldsUd.Location = new System.Drawing.Point(8, 288);
			this.albumFieldsUd.Maximum = 8000;
			this.albumFieldsUd.Minimum = -8000;
			this.albumFieldsUd.Name = "albumFieldsUd";
			this.albumFieldsUd.Size = new System.Drawing.Size(200, 24);
			this.albumFieldsUd.TabIndex = 4;
			this.albumFieldsUd.TabStop = true;
			this.albumFieldsUd.Scroll += new System.Windows.Forms.ScrollEventHandler(this.albumFieldsUd_Scroll);
			// 
			// selInvertBtn
			// 
			this.selInvertBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.selInvertBtn.Location = new System.Drawing.Point(66, 368);
			this.selInvertBtn.Name = "selInvertBtn";
			this.selInvertBtn.Size = new System.Drawing.Size(48, 24);
			this.selInvertBtn.TabIndex = 2;
			this.selInvertBtn.Text = "Invert";
			this.selInvertBtn.Click += new System.EventHandler(this.selInvertBtn_Click);
			// 
			// selAllBtn
			// 
			this.selAllBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.selAllBtn.Location = new System.Drawing.Point(8, 368);
			this.selAllBtn.Name = "selAllBtn";
			this.selAllBtn.Size = new System.Drawing.Size(48, 24);
			this.selAllBtn.TabIndex = 1;
			this.selAllBtn.Text = "All";
			this.selAllBtn.Click += new System.EventHandler(this.selAllBtn_Click);
			// 
			// albumList
			// 
			this.albumList.CheckOnClick = true;
			this.albumList.Location = new System.Drawing.Point(8, 8);
			this.albumList.Name = "albumList";
			this.albumList.Size = new System.Drawing.Size(200, 334);
			this.albumList.TabIndex = 0;
			this.albumList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.albumList_ItemCheck);
			// 
			// previewBtn
			// 
			this.previewBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.previewBtn.Location = new System.Drawing.Point(8, 416);
			this.previewBtn.Name = "previewBtn";
			this.previewBtn.Size = new System.Drawing.Size(80, 23);
			this.previewBtn.TabIndex = 5;
			this.previewBtn.Text = "Preview";
			this.previewBtn.Click += new System.EventHandler(this.previewBtn_Click);
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// trackPanel
			// 
			this.trackPanel.Controls.Add(this.trackLeadingZeroesChk);
			this.trackPanel.Controls.Add(this.panel3);
			this.trackPanel.Controls.Add(this.exportTracksChk);
			this.trackPanel.Controls.Add(this.trackSortByBox);
			this.trackPanel.Controls.Add(this.trackFieldsBox);
			this.trackPanel.Location = new System.Drawing.Point(176, 40);
			this.trackPanel.Name = "trackPanel";
			this.trackPanel.Size = new System.Drawing.Size(648, 408);
			this.trackPanel.TabIndex = 6;
			// 
			// trackLeadingZeroesChk
			// 
			this.trackLeadingZeroesChk.Location = new System.Drawing.Point(456, 219);
			this.trackLeadingZeroesChk.Name = "trackLeadingZeroesChk";
			this.trackLeadingZeroesChk.Size = new System.Drawing.Size(184, 37);
			this.trackLeadingZeroesChk.TabIndex = 16;
			this.trackLeadingZeroesChk.Text = "Display leading zeroes on track numbers (\'1\' -> \'01\')";
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.SystemColors.ControlLight;
			this.panel3.Controls.Add(this.trackQueryClearBtn);
			this.panel3.Controls.Add(this.trackQueryLbl);
			this.panel3.Controls.Add(this.trackQueryBtn);
			this.panel3.Location = new System.Drawing.Point(8, EV_LAYOUT_IMAGES);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(208, 88);
			this.panel3.TabIndex = 15;
			// 
			// trackQueryClearBtn
			// 
			this.trackQueryClearBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.trackQueryClearBtn.Location = new System.Drawing.Point(EV_LAYOUT, 56);
			this.trackQueryClearBtn.Name = "trackQueryClearBtn";
			this.trackQueryClearBtn.Size = new System.Drawing.Size(84, 24);
			this.trackQueryClearBtn.TabIndex = 15;
			this.trackQueryClearBtn.Text = "Clear";
			this.trackQueryClearBtn.Click += new System.EventHandler(this.trackQueryClearBtn_Click);
			// 
			// trackQueryLbl
			// 
			this.trackQueryLbl.Location = new System.Drawing.Point(8, 16);
			this.trackQueryLbl.Name = "trackQueryLbl";
			this.trackQueryLbl.Size = new System.Drawing.Size(184, 23);
			this.trackQueryLbl.TabIndex = 0;
			this.trackQueryLbl.Text = "##";
			// 
			// trackQueryBtn
			// 
			this.trackQueryBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.trackQueryBtn.Location = new System.Drawing.Point(8, 56);
			this.trackQueryBtn.Name = "trackQueryBtn";
			this.trackQueryBtn.Size = new System.Drawing.Size(84, 24);
			this.trackQueryBtn.TabIndex = 14;
			this.trackQueryBtn.Text = "Query...";
			this.trackQueryBtn.Click += new System.EventHandler(this.trackQueryBtn_Click);
			// 
			// exportTracksChk
			// 
			this.exportTracksChk.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.exportTracksChk.Location = new System.Drawing.Point(8, 8);
			this.exportTracksChk.Name = "exportTracksChk";
			this.exportTracksChk.Size = new System.Drawing.Size(144, 24);
			this.exportTracksChk.TabIndex = 10;
			this.exportTracksChk.Text = "Export Tracks";
			this.exportTracksChk.Click += new System.EventHandler(this.exportTracksChk_Click);
			// 
			// trackSortByBox
			// 
			this.trackSortByBox.Controls.Add(this.label34);
			this.trackSortByBox.Controls.Add(this.trackInverse2SortChk);
			this.trackSortByBox.Controls.Add(this.trackSortBy2Cb);
			this.trackSortByBox.Controls.Add(this.label29);
			this.trackSortByBox.Controls.Add(this.trackInverse1SortChk);
			this.trackSortByBox.Controls.Add(this.trackSortBy1Cb);
			this.trackSortByBox.Enabled = false;
			this.trackSortByBox.Location = new System.Drawing.Point(448, EV_LAYOUT_IMAGES);
			this.trackSortByBox.Name = "trackSortByBox";
			this.trackSortByBox.Size = new System.Drawing.Size(192, 176);
			this.trackSortByBox.TabIndex = 9;
			this.trackSortByBox.TabStop = false;
			this.trackSortByBox.Text = "Sorting";
			// 
			// label34
			// 
			this.label34.Location = new System.Drawing.Point(8, 96);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(100, 23);
			this.label34.TabIndex = 5;
			this.label34.Text = "then by...";
			// 
			// trackInverse2SortChk
			// 
			this.trackInverse2SortChk.Location = new System.Drawing.Point(8, 144);
			this.trackInverse2SortChk.Name = "trackInverse2SortChk";
			this.trackInverse2SortChk.Size = new System.Drawing.Size(168, 24);
			this.trackInverse2SortChk.TabIndex = 4;
			this.trackInverse2SortChk.Text = "Inverse sorting";
			// 
			// trackSortBy2Cb
			// 
			this.trackSortBy2Cb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.trackSortBy2Cb.Location = new System.Drawing.Point(8, 120);
			this.trackSortBy2Cb.MaxDropDownItems = 20;
			this.trackSortBy2Cb.Name = "trackSortBy2Cb";
			this.trackSortBy2Cb.Size = new System.Drawing.Size(176, 21);
			this.trackSortBy2Cb.TabIndex = 3;
			// 
			// label29
			// 
			this.label29.Location = new System.Drawing.Point(8, 16);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(100, 23);
			this.label29.TabIndex = 2;
			this.label29.Text = "Sort by...";
			// 
			// trackInverse1SortChk
			// 
			this.trackInverse1SortChk.Location = new System.Drawing.Point(8, EV_LAYOUT_FONTCOLOR);
			this.trackInverse1SortChk.Name = "trackInverse1SortChk";
			this.trackInverse1SortChk.Size = new System.Drawing.Size(168, 24);
			this.trackInverse1SortChk.TabIndex = 1;
			this.trackInverse1SortChk.Text = "Inverse sorting";
			// 
			// trackSortBy1Cb
			// 
			this.trackSortBy1Cb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.trackSortBy1Cb.Location = new System.Drawing.Point(8, 40);
			this.trackSortBy1Cb.MaxDropDownItems = 20;
			this.trackSortBy1Cb.Name = "trackSortBy1Cb";
			this.trackSortBy1Cb.Size = new System.Drawing.Size(176, 21);
			this.trackSortBy1Cb.TabIndex = 0;
			// 
			// trackFieldsBox
			// 
			this.trackFieldsBox.Controls.Add(this.trackRemoveFieldBtn);
			this.trackFieldsBox.Controls.Add(this.trackFieldsList);
			this.trackFieldsBox.Controls.Add(this.trackFieldsCb);
			this.trackFieldsBox.Controls.Add(this.trackAddFieldBtn);
			this.trackFieldsBox.Controls.Add(this.trackFieldsUd);
			this.trackFieldsBox.Enabled = false;
			this.trackFieldsBox.Location = new System.Drawing.Point(224, EV_LAYOUT_IMAGES);
			this.trackFieldsBox.Name = "trackFieldsBox";
			this.trackFieldsBox.Size = new System.Drawing.Size(216, 320);
			this.trackFieldsBox.TabIndex = 8;
			this.trackFieldsBox.TabStop = false;
			this.trackFieldsBox.Text = "Fields";
			// 
			// trackRemoveFieldBtn
			// 
			this.trackRemoveFieldBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.trackRemoveFieldBtn.Location = new System.Drawing.Point(184, 16);
			this.trackRemoveFieldBtn.Name = "trackRemoveFieldBtn";
			this.trackRemoveFieldBtn.Size = new System.Drawing.Size(24, 23);
			this.trackRemoveFieldBtn.TabIndex = 8;
			this.trackRemoveFieldBtn.Text = "-";
			this.trackRemoveFieldBtn.Click += new System.EventHandler(this.trackRemoveFieldBtn_Click);
			// 
			// trackFieldsList
			// 
			this.trackFieldsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																											   this.columnHeader2});
			this.trackFieldsList.FullRowSelect = true;
			this.trackFieldsList.GridLines = true;
			this.trackFieldsList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.trackFieldsList.HideSelection = false;
			this.trackFieldsList.LabelEdit = true;
			this.trackFieldsList.Location = new System.Drawing.Point(8, 48);
			this.trackFieldsList.MultiSelect = false;
			this.trackFieldsList.Name = "trackFieldsList";
			this.trackFieldsList.Size = new System.Drawing.Size(200, 232);
			this.trackFieldsList.TabIndex = 4;
			this.trackFieldsList.UseCompatibleStateImageBehavior = false;
			this.trackFieldsList.View = System.Windows.Forms.View.Details;
			this.trackFieldsList.Click += new System.EventHandler(this.trackFieldsList_Click);
			this.trackFieldsList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.trackFieldsList_KeyDown);
			// 
			// columnHeader2
			// 
			this.columnHeader2.Width = 194;
			// 
			// trackFieldsCb
			// 
			this.trackFieldsCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.trackFieldsCb.Location = new System.Drawing.Point(8, 19);
			this.trackFieldsCb.MaxDropDownItems = 20;
			this.trackFieldsCb.Name = "trackFieldsCb";
			this.trackFieldsCb.Size = new System.Drawing.Size(144, 21);
			this.trackFieldsCb.TabIndex = 6;
			// 
			// trackAddFieldBtn
			// 
			this.trackAddFieldBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.trackAddFieldBtn.Location = new System.Drawing.Point(160, 16);
			this.trackAddFieldBtn.Name = "trackAddFieldBtn";
			this.trackAddFieldBtn.Size = new System.Drawing.Size(24, 23);
			this.trackAddFieldBtn.TabIndex = 7;
			this.trackAddFieldBtn.Text = "+";
			this.trackAddFieldBtn.Click += new System.EventHandler(this.trackAddFieldBtn_Click);
			// 
			// trackFieldsUd
			// 
			this.trackFieldsUd.Location = new System.Drawing.Point(8, 288);
			this.trackFieldsUd.Name = "trackFieldsUd";
			this.trackFieldsUd.Size = new System.Drawing.Size(200, 24);
			this.trackFieldsUd.TabIndex = 5;
			this.trackFieldsUd.Scroll += new System.Windows.Forms.ScrollEventHandler(this.albumFieldsUd_Scroll);
			// 
			// hfPanel
			// 
			this.hfPanel.Controls.Add(this.label8);
			this.hfPanel.Controls.Add(this.QuickKeywordsFooterBtn);
			this.hfPanel.Controls.Add(this.QuickKeywordsHeaderBtn);
			this.hfPanel.Controls.Add(this.FooterEdit);
			this.hfPanel.Controls.Add(this.HeaderEdit);
			this.hfPanel.Controls.Add(this.label9);
			this.hfPanel.Location = new System.Drawing.Point(176, 40);
			this.hfPanel.Name = "hfPanel";
			this.hfPanel.Size = new System.Drawing.Size(648, 408);
			this.hfPanel.TabIndex = 7;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 152);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(48, 23);
			this.label8.TabIndex = 18;
			this.label8.Text = "Footer :";
			// 
			// QuickKeywordsFooterBtn
			// 
			this.QuickKeywordsFooterBtn.Location = new System.Drawing.Point(400, 176);
			this.QuickKeywordsFooterBtn.Name = "QuickKeywordsFooterBtn";
			this.QuickKeywordsFooterBtn.Size = new System.Drawing.Size(152, 23);
			this.QuickKeywordsFooterBtn.TabIndex = 17;
			this.QuickKeywordsFooterBtn.Text = "Quick keywords";
			this.QuickKeywordsFooterBtn.Click += new System.EventHandler(this.QuickKeywordsFooterBtn_Click);
			// 
			// QuickKeywordsHeaderBtn
			// 
			this.QuickKeywordsHeaderBtn.Location = new System.Drawing.Point(400, EV_LAYOUT_IMAGES);
			this.QuickKeywordsHeaderBtn.Name = "QuickKeywordsHeaderBtn";
			this.QuickKeywordsHeaderBtn.Size = new System.Drawing.Size(152, 23);
			this.QuickKeywordsHeaderBtn.TabIndex = 16;
			this.QuickKeywordsHeaderBtn.Text = "Quick keywords";
			this.QuickKeywordsHeaderBtn.Click += new System.EventHandler(this.QuickKeywordsHeaderBtn_Click);
			// 
			// FooterEdit
			// 
			this.FooterEdit.Location = new System.Drawing.Point(8, 176);
			this.FooterEdit.Name = "FooterEdit";
			this.FooterEdit.Size = new System.Drawing.Size(384, EV_LAYOUT);
			this.FooterEdit.TabIndex = 15;
			this.FooterEdit.Text = "";
			this.FooterEdit.TextChanged += new System.EventHandler(this.HeaderEdit_TextChanged);
			// 
			// HeaderEdit
			// 
			this.HeaderEdit.Location = new System.Drawing.Point(8, EV_LAYOUT_IMAGES);
			this.HeaderEdit.Name = "HeaderEdit";
			this.HeaderEdit.Size = new System.Drawing.Size(384, EV_LAYOUT);
			this.HeaderEdit.TabIndex = 14;
			this.HeaderEdit.Text = "";
			this.HeaderEdit.TextChanged += new System.EventHandler(this.HeaderEdit_TextChanged);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 8);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(56, 23);
			this.label9.TabIndex = 13;
			this.label9.Text = "Header :";
			// 
			// formatPanel
			// 
			this.formatPanel.Controls.Add(this.pictureBox1);
			this.formatPanel.Controls.Add(this.groupBox4);
			this.formatPanel.Controls.Add(this.formatCb);
			this.formatPanel.Controls.Add(this.label2);
			this.formatPanel.Location = new System.Drawing.Point(176, 40);
			this.formatPanel.Name = "formatPanel";
			this.formatPanel.Size = new System.Drawing.Size(648, 408);
			this.formatPanel.TabIndex = 8;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(16, 40);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(EV_LAYOUT_IMAGES, EV_LAYOUT_IMAGES);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.CSVPanel);
			this.groupBox4.Controls.Add(this.PHPPanel);
			this.groupBox4.Controls.Add(this.TXTPanel);
			this.groupBox4.Location = new System.Drawing.Point(16, 40);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(624, 360);
			this.groupBox4.TabIndex = 2;
			this.groupBox4.TabStop = false;
			// 
			// CSVPanel
			// 
            this.CSVPanel.Controls.Add(CSVFieldDelimiterEdit);
            this.CSVPanel.Controls.Add(CSVFieldSeparatorEdit);
			this.CSVPanel.Controls.Add(this.label37);
			this.CSVPanel.Controls.Add(this.label36);
			this.CSVPanel.Location = new System.Drawing.Point(0, 0);
			this.CSVPanel.Name = "CSVPanel";
			this.CSVPanel.Size = new System.Drawing.Size(608, 336);
			this.CSVPanel.TabIndex = 18;
			this.CSVPanel.Visible = false;
			// 
			// label37
			// 
			this.label37.AutoSize = true;
			this.label37.Location = new System.Drawing.Point(14, 67);
			this.label37.Name = "label37";
			this.label37.Size = new System.Drawing.Size(70, 13);
			this.label37.TabIndex = 2;
			this.label37.Text = "Field delimiter";
			// 
			// label36
			// 
			this.label36.AutoSize = true;
			this.label36.Location = new System.Drawing.Point(14, 37);
			this.label36.Name = "label36";
			this.label36.Size = new System.Drawing.Size(76, 13);
			this.label36.TabIndex = 0;
			this.label36.Text = "Field separator";
			// 
			// PHPPanel
			// 
			this.PHPPanel.Controls.Add(this.groupBox6);
			this.PHPPanel.Controls.Add(this.groupBox5);
			this.PHPPanel.Controls.Add(this.label3);
			this.PHPPanel.Location = new System.Drawing.Point(8, 16);
			this.PHPPanel.Name = "PHPPanel";
			this.PHPPanel.Size = new System.Drawing.Size(608, 336);
			this.PHPPanel.TabIndex = 16;
			this.PHPPanel.Visible = false;
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.panel2);
			this.groupBox6.Controls.Add(this.appendRB);
			this.groupBox6.Controls.Add(this.eraseRB);
			this.groupBox6.Controls.Add(this.label7);
			this.groupBox6.Location = new System.Drawing.Point(296, 48);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(312, 152);
			this.groupBox6.TabIndex = 13;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Data";
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.SystemColors.ControlLight;
			this.panel2.Controls.Add(this.captionLbl);
			this.panel2.Location = new System.Drawing.Point(8, EV_LAYOUT_FONTCOLOR);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(296, 80);
			this.panel2.TabIndex = 14;
			// 
			// captionLbl
			// 
			this.captionLbl.Location = new System.Drawing.Point(8, 8);
			this.captionLbl.Name = "captionLbl";
			this.captionLbl.Size = new System.Drawing.Size(280, 72);
			this.captionLbl.TabIndex = 0;
			// 
			// appendRB
			// 
			this.appendRB.Location = new System.Drawing.Point(56, 40);
			this.appendRB.Name = "appendRB";
			this.appendRB.Size = new System.Drawing.Size(240, 24);
			this.appendRB.TabIndex = 13;
			this.appendRB.Text = "Append";
			this.appendRB.CheckedChanged += new System.EventHandler(this.eraseRB_CheckedChanged);
			// 
			// eraseRB
			// 
			this.eraseRB.Checked = true;
			this.eraseRB.Location = new System.Drawing.Point(56, 16);
			this.eraseRB.Name = "eraseRB";
			this.eraseRB.Size = new System.Drawing.Size(240, 24);
			this.eraseRB.TabIndex = 12;
			this.eraseRB.TabStop = true;
			this.eraseRB.Text = "Erase";
			this.eraseRB.CheckedChanged += new System.EventHandler(this.eraseRB_CheckedChanged);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 20);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(40, 23);
			this.label7.TabIndex = 11;
			this.label7.Text = "Mode";
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.dbLoginEdit);
			this.groupBox5.Controls.Add(this.label30);
			this.groupBox5.Controls.Add(this.dbHostEdit);
			this.groupBox5.Controls.Add(this.dbPassEdit);
			this.groupBox5.Controls.Add(this.label31);
			this.groupBox5.Controls.Add(this.dbNameEdit);
			this.groupBox5.Controls.Add(this.label33);
			this.groupBox5.Controls.Add(this.label32);
			this.groupBox5.Controls.Add(this.dbmsCb);
			this.groupBox5.Controls.Add(this.label6);
			this.groupBox5.Location = new System.Drawing.Point(8, 48);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(272, 152);
			this.groupBox5.TabIndex = 12;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "DBMS";
			// 
			// dbLoginEdit
			// 
			this.dbLoginEdit.Location = new System.Drawing.Point(EV_LAYOUT, 40);
			this.dbLoginEdit.Name = "dbLoginEdit";
			this.dbLoginEdit.Size = new System.Drawing.Size(144, 20);
			this.dbLoginEdit.TabIndex = 4;
			// 
			// label30
			// 
			this.label30.Location = new System.Drawing.Point(8, 16);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(100, 23);
			this.label30.TabIndex = 0;
			this.label30.Text = "Host address";
			// 
			// dbHostEdit
			// 
			this.dbHostEdit.Location = new System.Drawing.Point(EV_LAYOUT, 16);
			this.dbHostEdit.Name = "dbHostEdit";
			this.dbHostEdit.Size = new System.Drawing.Size(144, 20);
			this.dbHostEdit.TabIndex = 3;
			// 
			// dbPassEdit
			// 
			this.dbPassEdit.Location = new System.Drawing.Point(EV_LAYOUT, EV_LAYOUT_FONTCOLOR);
			this.dbPassEdit.Name = "dbPassEdit";
			this.dbPassEdit.PasswordChar = '*';
			this.dbPassEdit.Size = new System.Drawing.Size(144, 20);
			this.dbPassEdit.TabIndex = 5;
			// 
			// label31
			// 
			this.label31.Location = new System.Drawing.Point(8, 40);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(100, 23);
			this.label31.TabIndex = 1;
			this.label31.Text = "Login";
			// 
			// dbNameEdit
			// 
			this.dbNameEdit.Location = new System.Drawing.Point(EV_LAYOUT, 88);
			this.dbNameEdit.Name = "dbNameEdit";
			this.dbNameEdit.Size = new System.Drawing.Size(144, 20);
			this.dbNameEdit.TabIndex = 6;
			// 
			// label33
			// 
			this.label33.Location = new System.Drawing.Point(8, 88);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(100, 23);
			this.label33.TabIndex = 7;
			this.label33.Text = "Database name";
			// 
			// label32
			// 
			this.label32.Location = new System.Drawing.Point(8, EV_LAYOUT_FONTCOLOR);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(100, 23);
			this.label32.TabIndex = 2;
			this.label32.Text = "Password";
			// 
			// dbmsCb
			// 
			this.dbmsCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.dbmsCb.Items.AddRange(new object[] {
														"mySQL"});
			this.dbmsCb.Location = new System.Drawing.Point(EV_LAYOUT, 120);
			this.dbmsCb.Name = "dbmsCb";
			this.dbmsCb.Size = new System.Drawing.Size(144, 21);
			this.dbmsCb.TabIndex = 9;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 120);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(100, 23);
			this.label6.TabIndex = 10;
			this.label6.Text = "System";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(8, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(212, 23);
			this.label3.TabIndex = 8;
			this.label3.Text = "MySQL Configuration";
			// 
			// TXTPanel
			// 
			this.TXTPanel.Controls.Add(this.albumQuickKeywordBtn);
			this.TXTPanel.Controls.Add(this.albumBannerEdit);
			this.TXTPanel.Controls.Add(this.label5);
			this.TXTPanel.Location = new System.Drawing.Point(8, 16);
			this.TXTPanel.Name = "TXTPanel";
			this.TXTPanel.Size = new System.Drawing.Size(608, 336);
			this.TXTPanel.TabIndex = 17;
			// 
			// albumQuickKeywordBtn
			// 
			this.albumQuickKeywordBtn.Location = new System.Drawing.Point(480, 40);
			this.albumQuickKeywordBtn.Name = "albumQuickKeywordBtn";
			this.albumQuickKeywordBtn.Size = new System.Drawing.Size(120, 23);
			this.albumQuickKeywordBtn.TabIndex = 11;
			this.albumQuickKeywordBtn.Text = "Quick Keyword";
			this.albumQuickKeywordBtn.Click += new System.EventHandler(this.albumQuickKeywordBtn_Click);
			// 
			// albumBannerEdit
			// 
			this.albumBannerEdit.DetectUrls = false;
			this.albumBannerEdit.Location = new System.Drawing.Point(8, 40);
			this.albumBannerEdit.Name = "albumBannerEdit";
			this.albumBannerEdit.Size = new System.Drawing.Size(464, EV_LAYOUT);
			this.albumBannerEdit.TabIndex = 10;
			this.albumBannerEdit.Text = "";
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.Location = new System.Drawing.Point(8, 16);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(212, 23);
			this.label5.TabIndex = 9;
			this.label5.Text = "Album banner";
			// 
			// formatCb
			// 
			this.formatCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.formatCb.Items.AddRange(new object[] {
														  "TXT",
														  "HTML (one file for the Catalog)",
														  "HTML (index+one file per album)",
														  "SQL + PHP",
														  "XML",
														  "CSV"});
			this.formatCb.Location = new System.Drawing.Point(80, 8);
			this.formatCb.Name = "formatCb";
			this.formatCb.Size = new System.Drawing.Size(184, 21);
			this.formatCb.TabIndex = 1;
			this.formatCb.SelectedIndexChanged += new System.EventHandler(this.formatCb_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(8, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 23);
			this.label2.TabIndex = 0;
			this.label2.Text = "Format";
			// 
			// layoutPanel_Fonts
			// 
			this.layoutPanel_Fonts.Controls.Add(this.label35);
			this.layoutPanel_Fonts.Controls.Add(this.TracklistAlternateDataSample);
			this.layoutPanel_Fonts.Controls.Add(this.TracklistAlternateBGColorBox);
			this.layoutPanel_Fonts.Controls.Add(this.toDefaultLayoutFontBtn);
			this.layoutPanel_Fonts.Controls.Add(this.HeaderBGPicBox);
			this.layoutPanel_Fonts.Controls.Add(this.HeaderFontBtn);
			this.layoutPanel_Fonts.Controls.Add(this.HeaderBGColorBox);
			this.layoutPanel_Fonts.Controls.Add(this.label12);
			this.layoutPanel_Fonts.Controls.Add(this.HeaderSample);
			this.layoutPanel_Fonts.Controls.Add(this.label11);
			this.layoutPanel_Fonts.Controls.Add(this.IndexSample);
			this.layoutPanel_Fonts.Controls.Add(this.AlbumsDataSample);
			this.layoutPanel_Fonts.Controls.Add(this.BGColorBox);
			this.layoutPanel_Fonts.Controls.Add(this.FooterSample);
			this.layoutPanel_Fonts.Controls.Add(this.FooterBGColorBox);
			this.layoutPanel_Fonts.Controls.Add(this.IndexBGColorBox);
			this.layoutPanel_Fonts.Controls.Add(this.FooterFontBtn);
			this.layoutPanel_Fonts.Controls.Add(this.label14);
			this.layoutPanel_Fonts.Controls.Add(this.AlbumsDataFontBtn);
			this.layoutPanel_Fonts.Controls.Add(this.IndexFontBtn);
			this.layoutPanel_Fonts.Controls.Add(this.label13);
			this.layoutPanel_Fonts.Controls.Add(this.BodyBGPicBox);
			this.layoutPanel_Fonts.Controls.Add(this.label18);
			this.layoutPanel_Fonts.Controls.Add(this.TracklistDataFontBtn);
			this.layoutPanel_Fonts.Controls.Add(this.TracklistDataSample);
			this.layoutPanel_Fonts.Controls.Add(this.TracklistBGColorBox);
			this.layoutPanel_Fonts.Controls.Add(this.HTMLMultiPanelFonts);
			this.layoutPanel_Fonts.Location = new System.Drawing.Point(176, 40);
			this.layoutPanel_Fonts.Name = "layoutPanel_Fonts";
			this.layoutPanel_Fonts.Size = new System.Drawing.Size(648, 408);
			this.layoutPanel_Fonts.TabIndex = 9;
			// 
			// label35
			// 
			this.label35.Location = new System.Drawing.Point(EV_LAYOUT, 348);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(80, 16);
			this.label35.TabIndex = 42;
			this.label35.Text = "Alternate color";
			// 
			// TracklistAlternateDataSample
			// 
			this.TracklistAlternateDataSample.Location = new System.Drawing.Point(240, 344);
			this.TracklistAlternateDataSample.Name = "TracklistAlternateDataSample";
			this.TracklistAlternateDataSample.Size = new System.Drawing.Size(232, 23);
			this.TracklistAlternateDataSample.TabIndex = 41;
			this.TracklistAlternateDataSample.Text = "Sample font";
			// 
			// TracklistAlternateBGColorBox
			// 
			this.TracklistAlternateBGColorBox.BackColor = System.Drawing.Color.White;
			this.TracklistAlternateBGColorBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.TracklistAlternateBGColorBox.Location = new System.Drawing.Point(200, 344);
			this.TracklistAlternateBGColorBox.Name = "TracklistAlternateBGColorBox";
			this.TracklistAlternateBGColorBox.Size = new System.Drawing.Size(24, 24);
			this.TracklistAlternateBGColorBox.TabIndex = 40;
			this.TracklistAlternateBGColorBox.TabStop = false;
			this.TracklistAlternateBGColorBox.Click += new System.EventHandler(this.TracklistAlternateBGColorBox_Click);
			// 
			// toDefaultLayoutFontBtn
			// 
			this.toDefaultLayoutFontBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.toDefaultLayoutFontBtn.Location = new System.Drawing.Point(496, 376);
			this.toDefaultLayoutFontBtn.Name = "toDefaultLayoutFontBtn";
			this.toDefaultLayoutFontBtn.Size = new System.Drawing.Size(144, 23);
			this.toDefaultLayoutFontBtn.TabIndex = 38;
			this.toDefaultLayoutFontBtn.Text = "Reset layout to default";
			this.toDefaultLayoutFontBtn.Click += new System.EventHandler(this.toDefaultLayoutGenBtn_Click);
			// 
			// HeaderBGPicBox
			// 
			this.HeaderBGPicBox.Controls.Add(this.HeaderBgPicLayoutCb);
			this.HeaderBGPicBox.Controls.Add(this.HeaderPreviewPicBox);
			this.HeaderBGPicBox.Controls.Add(this.label27);
			this.HeaderBGPicBox.Controls.Add(this.label28);
			this.HeaderBGPicBox.Controls.Add(this.HeaderBgPicBtn);
			this.HeaderBGPicBox.Controls.Add(this.HeaderBgPicEdit);
			this.HeaderBGPicBox.Location = new System.Drawing.Point(EV_LAYOUT_IMAGES, 40);
			this.HeaderBGPicBox.Name = "HeaderBGPicBox";
			this.HeaderBGPicBox.Size = new System.Drawing.Size(440, 80);
			this.HeaderBGPicBox.TabIndex = 37;
			this.HeaderBGPicBox.TabStop = false;
			this.HeaderBGPicBox.Text = "Background Picture";
			// 
			// HeaderBgPicLayoutCb
			// 
			this.HeaderBgPicLayoutCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.HeaderBgPicLayoutCb.Items.AddRange(new object[] {
																	 "Tiled",
																	 "Centered",
																	 "Vertical tiling - left",
																	 "Vertical tiling - centered",
																	 "Vertical tiling - right"});
			this.HeaderBgPicLayoutCb.Location = new System.Drawing.Point(72, 48);
			this.HeaderBgPicLayoutCb.Name = "HeaderBgPicLayoutCb";
			this.HeaderBgPicLayoutCb.Size = new System.Drawing.Size(176, 21);
			this.HeaderBgPicLayoutCb.TabIndex = 40;
			this.HeaderBgPicLayoutCb.SelectedIndexChanged += new System.EventHandler(this.BodyBgPicLayoutCb_SelectedIndexChanged);
			// 
			// HeaderPreviewPicBox
			// 
			this.HeaderPreviewPicBox.BackColor = System.Drawing.Color.White;
			this.HeaderPreviewPicBox.Location = new System.Drawing.Point(384, 24);
			this.HeaderPreviewPicBox.Name = "HeaderPreviewPicBox";
			this.HeaderPreviewPicBox.Size = new System.Drawing.Size(48, 48);
			this.HeaderPreviewPicBox.TabIndex = 39;
			this.HeaderPreviewPicBox.TabStop = false;
			// 
			// label27
			// 
			this.label27.Location = new System.Drawing.Point(8, 52);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(56, 20);
			this.label27.TabIndex = 36;
			this.label27.Text = "Layout :";
			// 
			// label28
			// 
			this.label28.Location = new System.Drawing.Point(8, 28);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(56, 16);
			this.label28.TabIndex = 35;
			this.label28.Text = "Picture :";
			// 
			// HeaderBgPicBtn
			// 
			this.HeaderBgPicBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.HeaderBgPicBtn.Location = new System.Drawing.Point(328, 24);
			this.HeaderBgPicBtn.Name = "HeaderBgPicBtn";
			this.HeaderBgPicBtn.Size = new System.Drawing.Size(24, 20);
			this.HeaderBgPicBtn.TabIndex = 34;
			this.HeaderBgPicBtn.Text = "...";
			this.HeaderBgPicBtn.Click += new System.EventHandler(this.HeaderBgPicBtn_Click);
			// 
			// HeaderBgPicEdit
			// 
			this.HeaderBgPicEdit.Location = new System.Drawing.Point(72, 24);
			this.HeaderBgPicEdit.Name = "HeaderBgPicEdit";
			this.HeaderBgPicEdit.Size = new System.Drawing.Size(248, 20);
			this.HeaderBgPicEdit.TabIndex = 33;
			// 
			// HeaderFontBtn
			// 
			this.HeaderFontBtn.Location = new System.Drawing.Point(EV_LAYOUT, 8);
			this.HeaderFontBtn.Name = "HeaderFontBtn";
			this.HeaderFontBtn.Size = new System.Drawing.Size(75, 23);
			this.HeaderFontBtn.TabIndex = 14;
			this.HeaderFontBtn.Text = "Font...";
			this.HeaderFontBtn.Click += new System.EventHandler(this.HeaderFontBtn_Click);
			// 
			// HeaderBGColorBox
			// 
			this.HeaderBGColorBox.BackColor = System.Drawing.Color.White;
			this.HeaderBGColorBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.HeaderBGColorBox.Location = new System.Drawing.Point(200, 8);
			this.HeaderBGColorBox.Name = "HeaderBGColorBox";
			this.HeaderBGColorBox.Size = new System.Drawing.Size(24, 24);
			this.HeaderBGColorBox.TabIndex = 28;
			this.HeaderBGColorBox.TabStop = false;
			this.HeaderBGColorBox.Click += new System.EventHandler(this.HeaderBGColorBox_Click);
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(8, 8);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(104, 16);
			this.label12.TabIndex = 12;
			this.label12.Text = "Header";
			// 
			// HeaderSample
			// 
			this.HeaderSample.Location = new System.Drawing.Point(240, 8);
			this.HeaderSample.Name = "HeaderSample";
			this.HeaderSample.Size = new System.Drawing.Size(232, 23);
			this.HeaderSample.TabIndex = 19;
			this.HeaderSample.Text = "Sample font";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 160);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(80, 16);
			this.label11.TabIndex = 11;
			this.label11.Text = "Index marks";
			// 
			// IndexSample
			// 
			this.IndexSample.Location = new System.Drawing.Point(240, 160);
			this.IndexSample.Name = "IndexSample";
			this.IndexSample.Size = new System.Drawing.Size(232, 23);
			this.IndexSample.TabIndex = 21;
			this.IndexSample.Text = "Sample font";
			// 
			// AlbumsDataSample
			// 
			this.AlbumsDataSample.Location = new System.Drawing.Point(240, 192);
			this.AlbumsDataSample.Name = "AlbumsDataSample";
			this.AlbumsDataSample.Size = new System.Drawing.Size(232, 23);
			this.AlbumsDataSample.TabIndex = 22;
			this.AlbumsDataSample.Text = "Sample font";
			// 
			// BGColorBox
			// 
			this.BGColorBox.BackColor = System.Drawing.Color.White;
			this.BGColorBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.BGColorBox.Location = new System.Drawing.Point(200, 192);
			this.BGColorBox.Name = "BGColorBox";
			this.BGColorBox.Size = new System.Drawing.Size(24, 24);
			this.BGColorBox.TabIndex = 26;
			this.BGColorBox.TabStop = false;
			this.BGColorBox.Click += new System.EventHandler(this.BGColorBox_Click);
			// 
			// FooterSample
			// 
			this.FooterSample.Location = new System.Drawing.Point(240, 128);
			this.FooterSample.Name = "FooterSample";
			this.FooterSample.Size = new System.Drawing.Size(232, 23);
			this.FooterSample.TabIndex = 20;
			this.FooterSample.Text = "Sample font";
			// 
			// FooterBGColorBox
			// 
			this.FooterBGColorBox.BackColor = System.Drawing.Color.White;
			this.FooterBGColorBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.FooterBGColorBox.Location = new System.Drawing.Point(200, 128);
			this.FooterBGColorBox.Name = "FooterBGColorBox";
			this.FooterBGColorBox.Size = new System.Drawing.Size(24, 24);
			this.FooterBGColorBox.TabIndex = 29;
			this.FooterBGColorBox.TabStop = false;
			this.FooterBGColorBox.Click += new System.EventHandler(this.FooterBGColorBox_Click);
			// 
			// IndexBGColorBox
			// 
			this.IndexBGColorBox.BackColor = System.Drawing.Color.White;
			this.IndexBGColorBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.IndexBGColorBox.Location = new System.Drawing.Point(200, 160);
			this.IndexBGColorBox.Name = "IndexBGColorBox";
			this.IndexBGColorBox.Size = new System.Drawing.Size(24, 24);
			this.IndexBGColorBox.TabIndex = 30;
			this.IndexBGColorBox.TabStop = false;
			this.IndexBGColorBox.Click += new System.EventHandler(this.IndexBGColorBox_Click);
			// 
			// FooterFontBtn
			// 
			this.FooterFontBtn.Location = new System.Drawing.Point(EV_LAYOUT, 128);
			this.FooterFontBtn.Name = "FooterFontBtn";
			this.FooterFontBtn.Size = new System.Drawing.Size(75, 23);
			this.FooterFontBtn.TabIndex = 18;
			this.FooterFontBtn.Text = "Font...";
			this.FooterFontBtn.Click += new System.EventHandler(this.HeaderFontBtn_Click);
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(8, 128);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(104, 16);
			this.label14.TabIndex = 17;
			this.label14.Text = "Footer";
			// 
			// AlbumsDataFontBtn
			// 
			this.AlbumsDataFontBtn.Location = new System.Drawing.Point(EV_LAYOUT, 192);
			this.AlbumsDataFontBtn.Name = "AlbumsDataFontBtn";
			this.AlbumsDataFontBtn.Size = new System.Drawing.Size(75, 23);
			this.AlbumsDataFontBtn.TabIndex = 16;
			this.AlbumsDataFontBtn.Text = "Font...";
			this.AlbumsDataFontBtn.Click += new System.EventHandler(this.HeaderFontBtn_Click);
			// 
			// IndexFontBtn
			// 
			this.IndexFontBtn.Location = new System.Drawing.Point(EV_LAYOUT, 160);
			this.IndexFontBtn.Name = "IndexFontBtn";
			this.IndexFontBtn.Size = new System.Drawing.Size(75, 23);
			this.IndexFontBtn.TabIndex = 15;
			this.IndexFontBtn.Text = "Font...";
			this.IndexFontBtn.Click += new System.EventHandler(this.HeaderFontBtn_Click);
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(8, 192);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(100, 16);
			this.label13.TabIndex = 13;
			this.label13.Text = "Main body";
			// 
			// BodyBGPicBox
			// 
			this.BodyBGPicBox.Controls.Add(this.BodyBgPicLayoutCb);
			this.BodyBGPicBox.Controls.Add(this.BodyPreviewPicBox);
			this.BodyBGPicBox.Controls.Add(this.label26);
			this.BodyBGPicBox.Controls.Add(this.label24);
			this.BodyBGPicBox.Controls.Add(this.BodyBgPicBtn);
			this.BodyBGPicBox.Controls.Add(this.BodyBgPicEdit);
			this.BodyBGPicBox.Location = new System.Drawing.Point(EV_LAYOUT_IMAGES, 224);
			this.BodyBGPicBox.Name = "BodyBGPicBox";
			this.BodyBGPicBox.Size = new System.Drawing.Size(440, 80);
			this.BodyBGPicBox.TabIndex = 36;
			this.BodyBGPicBox.TabStop = false;
			this.BodyBGPicBox.Text = "Background Picture";
			// 
			// BodyBgPicLayoutCb
			// 
			this.BodyBgPicLayoutCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.BodyBgPicLayoutCb.Items.AddRange(new object[] {
																   "Tiled",
																   "Centered",
																   "Vertical tiling - left",
																   "Vertical tiling - centered",
																   "Vertical tiling - right"});
			this.BodyBgPicLayoutCb.Location = new System.Drawing.Point(72, 48);
			this.BodyBgPicLayoutCb.Name = "BodyBgPicLayoutCb";
			this.BodyBgPicLayoutCb.Size = new System.Drawing.Size(176, 21);
			this.BodyBgPicLayoutCb.TabIndex = 40;
			this.BodyBgPicLayoutCb.SelectedIndexChanged += new System.EventHandler(this.BodyBgPicLayoutCb_SelectedIndexChanged);
			// 
			// BodyPreviewPicBox
			// 
			this.BodyPreviewPicBox.BackColor = System.Drawing.Color.White;
			this.BodyPreviewPicBox.Location = new System.Drawing.Point(384, 24);
			this.BodyPreviewPicBox.Name = "BodyPreviewPicBox";
			this.BodyPreviewPicBox.Size = new System.Drawing.Size(48, 48);
			this.BodyPreviewPicBox.TabIndex = 39;
			this.BodyPreviewPicBox.TabStop = false;
			// 
			// label26
			// 
			this.label26.Location = new System.Drawing.Point(8, 52);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(56, 20);
			this.label26.TabIndex = 36;
			this.label26.Text = "Layout :";
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(8, 28);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(56, 16);
			this.label24.TabIndex = 35;
			this.label24.Text = "Picture :";
			// 
			// BodyBgPicBtn
			// 
			this.BodyBgPicBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.BodyBgPicBtn.Location = new System.Drawing.Point(328, 24);
			this.BodyBgPicBtn.Name = "BodyBgPicBtn";
			this.BodyBgPicBtn.Size = new System.Drawing.Size(24, 20);
			this.BodyBgPicBtn.TabIndex = 34;
			this.BodyBgPicBtn.Text = "...";
			this.BodyBgPicBtn.Click += new System.EventHandler(this.HeaderBgPicBtn_Click);
			// 
			// BodyBgPicEdit
			// 
			this.BodyBgPicEdit.Location = new System.Drawing.Point(72, 24);
			this.BodyBgPicEdit.Name = "BodyBgPicEdit";
			this.BodyBgPicEdit.Size = new System.Drawing.Size(248, 20);
			this.BodyBgPicEdit.TabIndex = 33;
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(8, 320);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(100, 16);
			this.label18.TabIndex = 23;
			this.label18.Text = "Tracklist data";
			// 
			// TracklistDataFontBtn
			// 
			this.TracklistDataFontBtn.Location = new System.Drawing.Point(EV_LAYOUT, 320);
			this.TracklistDataFontBtn.Name = "TracklistDataFontBtn";
			this.TracklistDataFontBtn.Size = new System.Drawing.Size(75, 23);
			this.TracklistDataFontBtn.TabIndex = 24;
			this.TracklistDataFontBtn.Text = "Font...";
			this.TracklistDataFontBtn.Click += new System.EventHandler(this.HeaderFontBtn_Click);
			// 
			// TracklistDataSample
			// 
			this.TracklistDataSample.Location = new System.Drawing.Point(240, 320);
			this.TracklistDataSample.Name = "TracklistDataSample";
			this.TracklistDataSample.Size = new System.Drawing.Size(232, 23);
			this.TracklistDataSample.TabIndex = 25;
			this.TracklistDataSample.Text = "Sample font";
			// 
			// TracklistBGColorBox
			// 
			this.TracklistBGColorBox.BackColor = System.Drawing.Color.White;
			this.TracklistBGColorBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.TracklistBGColorBox.Location = new System.Drawing.Point(200, 320);
			this.TracklistBGColorBox.Name = "TracklistBGColorBox";
			this.TracklistBGColorBox.Size = new System.Drawing.Size(24, 24);
			this.TracklistBGColorBox.TabIndex = 27;
			this.TracklistBGColorBox.TabStop = false;
			this.TracklistBGColorBox.Click += new System.EventHandler(this.TracklistBGColorBox_Click);
			// 
			// HTMLMultiPanelFonts
			// 
			this.HTMLMultiPanelFonts.Controls.Add(this.AlbumsDetailBGColorBox);
			this.HTMLMultiPanelFonts.Controls.Add(this.AlbumsDetailDataSample);
			this.HTMLMultiPanelFonts.Controls.Add(this.AlbumsDetailDataBtn);
			this.HTMLMultiPanelFonts.Controls.Add(this.label25);
			this.HTMLMultiPanelFonts.Location = new System.Drawing.Point(8, 368);
			this.HTMLMultiPanelFonts.Name = "HTMLMultiPanelFonts";
			this.HTMLMultiPanelFonts.Size = new System.Drawing.Size(464, EV_LAYOUT_IMAGES);
			this.HTMLMultiPanelFonts.TabIndex = 31;
			// 
			// AlbumsDetailBGColorBox
			// 
			this.AlbumsDetailBGColorBox.BackColor = System.Drawing.Color.White;
			this.AlbumsDetailBGColorBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.AlbumsDetailBGColorBox.Location = new System.Drawing.Point(192, 8);
			this.AlbumsDetailBGColorBox.Name = "AlbumsDetailBGColorBox";
			this.AlbumsDetailBGColorBox.Size = new System.Drawing.Size(24, 24);
			this.AlbumsDetailBGColorBox.TabIndex = EV_LAYOUT_IMAGES;
			this.AlbumsDetailBGColorBox.TabStop = false;
			this.AlbumsDetailBGColorBox.Click += new System.EventHandler(this.AlbumsDetailBGColorBox_Click);
			// 
			// AlbumsDetailDataSample
			// 
			this.AlbumsDetailDataSample.Location = new System.Drawing.Point(232, 8);
			this.AlbumsDetailDataSample.Name = "AlbumsDetailDataSample";
			this.AlbumsDetailDataSample.Size = new System.Drawing.Size(232, 23);
			this.AlbumsDetailDataSample.TabIndex = 31;
			this.AlbumsDetailDataSample.Text = "Sample font";
			// 
			// AlbumsDetailDataBtn
			// 
			this.AlbumsDetailDataBtn.Location = new System.Drawing.Point(104, 8);
			this.AlbumsDetailDataBtn.Name = "AlbumsDetailDataBtn";
			this.AlbumsDetailDataBtn.Size = new System.Drawing.Size(75, 23);
			this.AlbumsDetailDataBtn.TabIndex = 30;
			this.AlbumsDetailDataBtn.Text = "Font...";
			this.AlbumsDetailDataBtn.Click += new System.EventHandler(this.HeaderFontBtn_Click);
			// 
			// label25
			// 
			this.label25.Location = new System.Drawing.Point(0, 12);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(104, 16);
			this.label25.TabIndex = 29;
			this.label25.Text = "Album header";
			// 
			// layoutPanel_Images
			// 
			this.layoutPanel_Images.Controls.Add(this.toDefaultLayoutImgBtn);
			this.layoutPanel_Images.Controls.Add(this.PicPanel1);
			this.layoutPanel_Images.Controls.Add(this.withPicsChk);
			this.layoutPanel_Images.Location = new System.Drawing.Point(176, 40);
			this.layoutPanel_Images.Name = "layoutPanel_Images";
			this.layoutPanel_Images.Size = new System.Drawing.Size(648, 408);
			this.layoutPanel_Images.TabIndex = 10;
			// 
			// toDefaultLayoutImgBtn
			// 
			this.toDefaultLayoutImgBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.toDefaultLayoutImgBtn.Location = new System.Drawing.Point(496, 376);
			this.toDefaultLayoutImgBtn.Name = "toDefaultLayoutImgBtn";
			this.toDefaultLayoutImgBtn.Size = new System.Drawing.Size(144, 23);
			this.toDefaultLayoutImgBtn.TabIndex = 35;
			this.toDefaultLayoutImgBtn.Text = "Reset layout to default";
			this.toDefaultLayoutImgBtn.Click += new System.EventHandler(this.toDefaultLayoutGenBtn_Click);
			// 
			// PicPanel1
			// 
			this.PicPanel1.Controls.Add(this.PicsChk);
			this.PicPanel1.Controls.Add(this.PicPanel2);
			this.PicPanel1.Enabled = false;
			this.PicPanel1.Location = new System.Drawing.Point(8, EV_LAYOUT_IMAGES);
			this.PicPanel1.Name = "PicPanel1";
			this.PicPanel1.Size = new System.Drawing.Size(464, 200);
			this.PicPanel1.TabIndex = 22;
			// 
			// PicsChk
			// 
			this.PicsChk.Location = new System.Drawing.Point(8, 4);
			this.PicsChk.Name = "PicsChk";
			this.PicsChk.Size = new System.Drawing.Size(144, EV_LAYOUT_IMAGES);
			this.PicsChk.TabIndex = 19;
			this.PicsChk.Text = "Export albums pictures";
			this.PicsChk.CheckedChanged += new System.EventHandler(this.PicsChk_CheckedChanged);
			// 
			// PicPanel2
			// 
			this.PicPanel2.Controls.Add(this.BorderChk);
			this.PicPanel2.Controls.Add(this.button8);
			this.PicPanel2.Controls.Add(this.PicFormatLbl);
			this.PicPanel2.Controls.Add(this.label20);
			this.PicPanel2.Controls.Add(this.label16);
			this.PicPanel2.Controls.Add(this.PicHeightUd);
			this.PicPanel2.Controls.Add(this.PicWidthUd);
			this.PicPanel2.Controls.Add(this.label15);
			this.PicPanel2.Controls.Add(this.PicPicPanel);
			this.PicPanel2.Controls.Add(this.BorderPanel);
			this.PicPanel2.Enabled = false;
			this.PicPanel2.Location = new System.Drawing.Point(8, 0);
			this.PicPanel2.Name = "PicPanel2";
			this.PicPanel2.Size = new System.Drawing.Size(448, 192);
			this.PicPanel2.TabIndex = 20;
			// 
			// BorderChk
			// 
			this.BorderChk.Location = new System.Drawing.Point(8, 72);
			this.BorderChk.Name = "BorderChk";
			this.BorderChk.Size = new System.Drawing.Size(232, 24);
			this.BorderChk.TabIndex = 22;
			this.BorderChk.Text = "Draw a border";
			this.BorderChk.CheckedChanged += new System.EventHandler(this.BorderChk_CheckedChanged);
			// 
			// button8
			// 
			this.button8.Location = new System.Drawing.Point(264, 8);
			this.button8.Name = "button8";
			this.button8.Size = new System.Drawing.Size(16, 23);
			this.button8.TabIndex = 6;
			this.button8.Text = ">";
			this.button8.Click += new System.EventHandler(this.button8_Click);
			// 
			// PicFormatLbl
			// 
			this.PicFormatLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PicFormatLbl.Location = new System.Drawing.Point(208, 12);
			this.PicFormatLbl.Name = "PicFormatLbl";
			this.PicFormatLbl.Size = new System.Drawing.Size(56, 23);
			this.PicFormatLbl.TabIndex = 5;
			this.PicFormatLbl.Tag = "0";
			this.PicFormatLbl.Text = "JPEG";
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(144, 12);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(56, 16);
			this.label20.TabIndex = 4;
			this.label20.Text = "Format :";
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(168, 56);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(16, 16);
			this.label16.TabIndex = 3;
			this.label16.Text = "x";
			// 
			// PicHeightUd
			// 
			this.PicHeightUd.Location = new System.Drawing.Point(192, 48);
			this.PicHeightUd.Maximum = new System.Decimal(new int[] {
																		120,
																		0,
																		0,
																		0});
			this.PicHeightUd.Name = "PicHeightUd";
			this.PicHeightUd.Size = new System.Drawing.Size(EV_LAYOUT_FONTCOLOR, 20);
			this.PicHeightUd.TabIndex = 2;
			this.PicHeightUd.ValueChanged += new System.EventHandler(this.PicWidthUd_ValueChanged);
			// 
			// PicWidthUd
			// 
			this.PicWidthUd.Location = new System.Drawing.Point(96, 48);
			this.PicWidthUd.Maximum = new System.Decimal(new int[] {
																	   120,
																	   0,
																	   0,
																	   0});
			this.PicWidthUd.Name = "PicWidthUd";
			this.PicWidthUd.Size = new System.Drawing.Size(EV_LAYOUT_FONTCOLOR, 20);
			this.PicWidthUd.TabIndex = 1;
			this.PicWidthUd.ValueChanged += new System.EventHandler(this.PicWidthUd_ValueChanged);
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(0, 40);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(96, EV_LAYOUT_IMAGES);
			this.label15.TabIndex = 0;
			this.label15.Text = "Thumbnail size : (max = 120x120)";
			// 
			// PicPicPanel
			// 
			this.PicPicPanel.Controls.Add(this.PicPreviewImg);
			this.PicPicPanel.Location = new System.Drawing.Point(312, 48);
			this.PicPicPanel.Name = "PicPicPanel";
			this.PicPicPanel.Size = new System.Drawing.Size(120, 120);
			this.PicPicPanel.TabIndex = 21;
			// 
			// PicPreviewImg
			// 
			this.PicPreviewImg.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.PicPreviewImg.Location = new System.Drawing.Point(0, 0);
			this.PicPreviewImg.Name = "PicPreviewImg";
			this.PicPreviewImg.Size = new System.Drawing.Size(120, 120);
			this.PicPreviewImg.TabIndex = 1;
			this.PicPreviewImg.TabStop = false;
			// 
			// BorderPanel
			// 
			this.BorderPanel.Controls.Add(this.PicBorderStyleCB);
			this.BorderPanel.Controls.Add(this.PicBorderColorBox);
			this.BorderPanel.Controls.Add(this.label19);
			this.BorderPanel.Controls.Add(this.label4);
			this.BorderPanel.Controls.Add(this.label23);
			this.BorderPanel.Controls.Add(this.PicBorderWidthUd);
			this.BorderPanel.Controls.Add(this.label22);
			this.BorderPanel.Enabled = false;
			this.BorderPanel.Location = new System.Drawing.Point(56, 88);
			this.BorderPanel.Name = "BorderPanel";
			this.BorderPanel.Size = new System.Drawing.Size(216, 96);
			this.BorderPanel.TabIndex = 30;
			// 
			// PicBorderStyleCB
			// 
			this.PicBorderStyleCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PicBorderStyleCB.Location = new System.Drawing.Point(EV_LAYOUT_FONTCOLOR, 8);
			this.PicBorderStyleCB.Name = "PicBorderStyleCB";
			this.PicBorderStyleCB.Size = new System.Drawing.Size(136, 21);
			this.PicBorderStyleCB.TabIndex = 26;
			// 
			// PicBorderColorBox
			// 
			this.PicBorderColorBox.BackColor = System.Drawing.Color.White;
			this.PicBorderColorBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PicBorderColorBox.Location = new System.Drawing.Point(EV_LAYOUT_FONTCOLOR, 40);
			this.PicBorderColorBox.Name = "PicBorderColorBox";
			this.PicBorderColorBox.Size = new System.Drawing.Size(24, 24);
			this.PicBorderColorBox.TabIndex = 27;
			this.PicBorderColorBox.TabStop = false;
			this.PicBorderColorBox.Click += new System.EventHandler(this.PicBorderColorBox_Click);
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(8, 44);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(56, 23);
			this.label19.TabIndex = 24;
			this.label19.Text = "Color :";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 12);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 23);
			this.label4.TabIndex = 23;
			this.label4.Text = "Style :";
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(128, 76);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(40, 23);
			this.label23.TabIndex = 29;
			this.label23.Text = "pixels";
			// 
			// PicBorderWidthUd
			// 
			this.PicBorderWidthUd.Location = new System.Drawing.Point(EV_LAYOUT_FONTCOLOR, 72);
			this.PicBorderWidthUd.Maximum = new System.Decimal(new int[] {
																			 20,
																			 0,
																			 0,
																			 0});
			this.PicBorderWidthUd.Name = "PicBorderWidthUd";
			this.PicBorderWidthUd.Size = new System.Drawing.Size(56, 20);
			this.PicBorderWidthUd.TabIndex = 28;
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(8, 76);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(56, 23);
			this.label22.TabIndex = 25;
			this.label22.Text = "Width :";
			// 
			// withPicsChk
			// 
			this.withPicsChk.Location = new System.Drawing.Point(8, 8);
			this.withPicsChk.Name = "withPicsChk";
			this.withPicsChk.Size = new System.Drawing.Size(344, 24);
			this.withPicsChk.TabIndex = 21;
			this.withPicsChk.Text = "Use images for the interface";
			this.withPicsChk.CheckedChanged += new System.EventHandler(this.withPicsChk_CheckedChanged);
			// 
			// layoutPanel_General
			// 
			this.layoutPanel_General.Controls.Add(this.toDefaultLayoutGenBtn);
			this.layoutPanel_General.Controls.Add(this.SearchBarChk);
			this.layoutPanel_General.Controls.Add(this.CatPanel);
			this.layoutPanel_General.Controls.Add(this.IndexChk);
			this.layoutPanel_General.Controls.Add(this.HTMLMultiPanelSettings);
			this.layoutPanel_General.Location = new System.Drawing.Point(176, 40);
			this.layoutPanel_General.Name = "layoutPanel_General";
			this.layoutPanel_General.Size = new System.Drawing.Size(648, 408);
			this.layoutPanel_General.TabIndex = 11;
			// 
			// toDefaultLayoutGenBtn
			// 
			this.toDefaultLayoutGenBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.toDefaultLayoutGenBtn.Location = new System.Drawing.Point(496, 376);
			this.toDefaultLayoutGenBtn.Name = "toDefaultLayoutGenBtn";
			this.toDefaultLayoutGenBtn.Size = new System.Drawing.Size(144, 23);
			this.toDefaultLayoutGenBtn.TabIndex = 34;
			this.toDefaultLayoutGenBtn.Text = "Reset layout to default";
			this.toDefaultLayoutGenBtn.Click += new System.EventHandler(this.toDefaultLayoutGenBtn_Click);
			// 
			// SearchBarChk
			// 
			this.SearchBarChk.Location = new System.Drawing.Point(16, EV_LAYOUT_IMAGES);
			this.SearchBarChk.Name = "SearchBarChk";
			this.SearchBarChk.Size = new System.Drawing.Size(120, 16);
			this.SearchBarChk.TabIndex = 33;
			this.SearchBarChk.Text = "Display search bar";
			// 
			// CatPanel
			// 
			this.CatPanel.Controls.Add(this.CatRB1);
			this.CatPanel.Controls.Add(this.CatRB2);
			this.CatPanel.Controls.Add(this.CatColorCB);
			this.CatPanel.Controls.Add(this.label21);
			this.CatPanel.Location = new System.Drawing.Point(16, 104);
			this.CatPanel.Name = "CatPanel";
			this.CatPanel.Size = new System.Drawing.Size(320, 80);
			this.CatPanel.TabIndex = 31;
			// 
			// CatRB1
			// 
			this.CatRB1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CatRB1.Location = new System.Drawing.Point(16, EV_LAYOUT_IMAGES);
			this.CatRB1.Name = "CatRB1";
			this.CatRB1.Size = new System.Drawing.Size(128, 24);
			this.CatRB1.TabIndex = 8;
			this.CatRB1.Text = "Display color only";
			// 
			// CatRB2
			// 
			this.CatRB2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CatRB2.Location = new System.Drawing.Point(16, 56);
			this.CatRB2.Name = "CatRB2";
			this.CatRB2.Size = new System.Drawing.Size(176, 16);
			this.CatRB2.TabIndex = 7;
			this.CatRB2.Text = "Display color && category label";
			// 
			// CatColorCB
			// 
			this.CatColorCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CatColorCB.Items.AddRange(new object[] {
															"Apply to font",
															"Apply to background"});
			this.CatColorCB.Location = new System.Drawing.Point(136, 8);
			this.CatColorCB.Name = "CatColorCB";
			this.CatColorCB.Size = new System.Drawing.Size(176, 21);
			this.CatColorCB.TabIndex = 18;
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(8, 12);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(128, 20);
			this.label21.TabIndex = 19;
			this.label21.Text = "Categories color mode :";
			// 
			// IndexChk
			// 
			this.IndexChk.Location = new System.Drawing.Point(16, 8);
			this.IndexChk.Name = "IndexChk";
			this.IndexChk.Size = new System.Drawing.Size(416, 24);
			this.IndexChk.TabIndex = 29;
			this.IndexChk.Text = "Generate Index marks for albums (e.g. A,B,C / 1988,1989,1990...)";
			// 
			// HTMLMultiPanelSettings
			// 
			this.HTMLMultiPanelSettings.Controls.Add(this.IndexHeaderChk);
			this.HTMLMultiPanelSettings.Controls.Add(this.IndexFooterChk);
			this.HTMLMultiPanelSettings.Location = new System.Drawing.Point(16, 56);
			this.HTMLMultiPanelSettings.Name = "HTMLMultiPanelSettings";
			this.HTMLMultiPanelSettings.Size = new System.Drawing.Size(328, 40);
			this.HTMLMultiPanelSettings.TabIndex = EV_LAYOUT_IMAGES;
			// 
			// IndexHeaderChk
			// 
			this.IndexHeaderChk.Location = new System.Drawing.Point(0, 0);
			this.IndexHeaderChk.Name = "IndexHeaderChk";
			this.IndexHeaderChk.Size = new System.Drawing.Size(320, 18);
			this.IndexHeaderChk.TabIndex = 25;
			this.IndexHeaderChk.Text = "Write header on main page only";
			// 
			// IndexFooterChk
			// 
			this.IndexFooterChk.Location = new System.Drawing.Point(0, 24);
			this.IndexFooterChk.Name = "IndexFooterChk";
			this.IndexFooterChk.Size = new System.Drawing.Size(320, 16);
			this.IndexFooterChk.TabIndex = 26;
			this.IndexFooterChk.Text = "Write footer on main page only";
			// 
			// LoadPresetBtn
			// 
			this.LoadPresetBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.LoadPresetBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.LoadPresetBtn.Location = new System.Drawing.Point(8, 384);
			this.LoadPresetBtn.Name = "LoadPresetBtn";
			this.LoadPresetBtn.Size = new System.Drawing.Size(160, 23);
			this.LoadPresetBtn.TabIndex = 13;
			this.LoadPresetBtn.Text = "Load settings...";
			this.LoadPresetBtn.Click += new System.EventHandler(this.LoadPresetBtn_Click);
			// 
			// SavePresetBtn
			// 
			this.SavePresetBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.SavePresetBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.SavePresetBtn.Location = new System.Drawing.Point(8, 360);
			this.SavePresetBtn.Name = "SavePresetBtn";
			this.SavePresetBtn.Size = new System.Drawing.Size(160, 23);
			this.SavePresetBtn.TabIndex = 12;
			this.SavePresetBtn.Text = "Save settings...";
			this.SavePresetBtn.Click += new System.EventHandler(this.SavePresetBtn_Click);
			// 
			// SaveExportDLG
			// 
			this.SaveExportDLG.Title = "Exporting your catalog...";
			this.SaveExportDLG.FileOk += new System.ComponentModel.CancelEventHandler(this.SaveExportDLG_FileOk);
			// 
			// SaveDLG
			// 
			this.SaveDLG.DefaultExt = "*.xpp";
			this.SaveDLG.Filter = "Ethos export preset|*.xpp|All files|*.*";
			this.SaveDLG.Title = "Saving an export preset...";
			this.SaveDLG.FileOk += new System.ComponentModel.CancelEventHandler(this.SaveDLG_FileOk);
			// 
			// LoadDLG
			// 
			this.LoadDLG.DefaultExt = "*.xpp";
			this.LoadDLG.Filter = "Ethos export preset|*.xpp|All files|*.*";
			this.LoadDLG.Title = "Loading an export preset...";
			this.LoadDLG.FileOk += new System.ComponentModel.CancelEventHandler(this.LoadDLG_FileOk);
			// 
			// BgPopup
			// 
			this.BgPopup.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.menuItem1,
																					this.menuItem3});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.Text = "Background color...";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 1;
			this.menuItem3.Text = "Transparent background";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// ColorDLG
			// 
			this.ColorDLG.AnyColor = true;
			this.ColorDLG.Color = System.Drawing.Color.White;
			this.ColorDLG.FullOpen = true;
			// 
			// FontDLG
			// 
			this.FontDLG.AllowScriptChange = false;
			this.FontDLG.AllowVerticalFonts = false;
			this.FontDLG.Color = System.Drawing.SystemColors.ControlText;
			this.FontDLG.ShowColor = true;
			// 
			// LoadPicDLG
			// 
			this.LoadPicDLG.Filter = "Compressed Pictures|*.jpg; *.gif; *.png|All Files|*.*";
			this.LoadPicDLG.Title = "Choose a background picture";
			this.LoadPicDLG.FileOk += new System.ComponentModel.CancelEventHandler(this.LoadPicDLG_FileOk);
			// 
			// exportPopup
			// 
			this.exportPopup.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.exportMI,
																						this.exportViewMI});
			// 
			// exportMI
			// 
			this.exportMI.Index = 0;
			this.exportMI.Text = "Export";
			this.exportMI.Click += new System.EventHandler(this.exportMI_Click);
			// 
			// exportViewMI
			// 
			this.exportViewMI.Index = 1;
			this.exportViewMI.Text = "Export and View";
			this.exportViewMI.Click += new System.EventHandler(this.exportViewMI_Click);
			// 
			// CSVFieldSeparatorEdit
			// 
			this.CSVFieldSeparatorEdit.FormattingEnabled = true;
			this.CSVFieldSeparatorEdit.Items.AddRange(new object[] {
																	   ";",
																	   ",",
																	   "|",
																	   "<Tab>"});
			this.CSVFieldSeparatorEdit.Location = new System.Drawing.Point(104, EV_LAYOUT_IMAGES);
			this.CSVFieldSeparatorEdit.Name = "CSVFieldSeparatorEdit";
			this.CSVFieldSeparatorEdit.Size = new System.Drawing.Size(80, 21);
			this.CSVFieldSeparatorEdit.TabIndex = 4;
			// 
			// leftMenu
			// 
			this.leftMenu.ActiveBgColor = System.Drawing.SystemColors.Control;
			this.leftMenu.ActiveTextColor = System.Drawing.Color.Gainsboro;
			this.leftMenu.AutoScroll = true;
			this.leftMenu.BackColor = System.Drawing.SystemColors.ControlLight;
			this.leftMenu.currentItem = ((long)(-1));
			this.leftMenu.FirstLevelFont = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.leftMenu.IconList = this.menuIcons;
			this.leftMenu.InactiveBgColor = System.Drawing.SystemColors.ControlLight;
			this.leftMenu.InactiveTextColor = System.Drawing.Color.Black;
			this.leftMenu.Location = new System.Drawing.Point(0, 40);
			this.leftMenu.Name = "leftMenu";
			this.leftMenu.SecondLevelFont = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.leftMenu.SelectedBgColor = System.Drawing.SystemColors.Control;
			this.leftMenu.SelectedTextColor = System.Drawing.Color.DarkGray;
			this.leftMenu.Size = new System.Drawing.Size(176, 408);
			this.leftMenu.TabIndex = 0;
			this.leftMenu.XPadding = 4;
			this.leftMenu.YPadding = 8;
			this.leftMenu.OnItemClicked += new ZTreeView.ZTreeView.itemClicked(this.leftMenu_OnItemClicked);
			// 
			// CSVFieldDelimiterEdit
			// 
			this.CSVFieldDelimiterEdit.FormattingEnabled = true;
			this.CSVFieldDelimiterEdit.Items.AddRange(new object[] {
																	   "\"",
																	   "\'"});
			this.CSVFieldDelimiterEdit.Location = new System.Drawing.Point(104, EV_LAYOUT_FONTCOLOR);
			this.CSVFieldDelimiterEdit.Name = "CSVFieldDelimiterEdit";
			this.CSVFieldDelimiterEdit.Size = new System.Drawing.Size(80, 21);
			this.CSVFieldDelimiterEdit.TabIndex = 5;
			// 
			// ExportForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(824, 446);
			this.Controls.Add(this.formatPanel);
			this.Controls.Add(this.trackPanel);
			this.Controls.Add(this.layoutPanel_Fonts);
			this.Controls.Add(this.albumPanel);
			this.Controls.Add(this.layoutPanel_General);
			this.Controls.Add(this.hfPanel);
			this.Controls.Add(this.layoutPanel_Images);
			this.Controls.Add(this.LoadPresetBtn);
			this.Controls.Add(this.SavePresetBtn);
			this.Controls.Add(this.previewBtn);
			this.Controls.Add(this.exportBtn);
			this.Controls.Add(this.leftMenu);
			this.Controls.Add(this.panel1);
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExportForm";
			this.ShowInTaskbar = false;
			this.Text = "Exporting your catalog...";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ExportForm_Closing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ExportForm_KeyDown);
			this.panel1.ResumeLayout(false);
			this.albumPanel.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.trackPanel.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.trackSortByBox.ResumeLayout(false);
			this.trackFieldsBox.ResumeLayout(false);
			this.hfPanel.ResumeLayout(false);
			this.formatPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.groupBox4.ResumeLayout(false);
			this.CSVPanel.ResumeLayout(false);
			this.CSVPanel.PerformLayout();
			this.PHPPanel.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.TXTPanel.ResumeLayout(false);
			this.layoutPanel_Fonts.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.TracklistAlternateBGColorBox)).EndInit();
			this.HeaderBGPicBox.ResumeLayout(false);
			this.HeaderBGPicBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.HeaderPreviewPicBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.HeaderBGColorBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.BGColorBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.FooterBGColorBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.IndexBGColorBox)).EndInit();
			this.BodyBGPicBox.ResumeLayout(false);
			this.BodyBGPicBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.BodyPreviewPicBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TracklistBGColorBox)).EndInit();
			this.HTMLMultiPanelFonts.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.AlbumsDetailBGColorBox)).EndInit();
			this.layoutPanel_Images.ResumeLayout(false);
			this.PicPanel1.ResumeLayout(false);
			this.PicPanel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PicHeightUd)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PicWidthUd)).EndInit();
			this.PicPicPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PicPreviewImg)).EndInit();
			this.BorderPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PicBorderColorBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PicBorderWidthUd)).EndInit();
			this.layoutPanel_General.ResumeLayout(false);
			this.CatPanel.ResumeLayout(false);
			this.HTMLMultiPanelSettings.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
