/*
 * Shows and edits the application settings in one hidden-and-reshown window split into three
 * sections: General, Scan and Export. Each section has a panel and a toggle-style radio button.
 * Show and the section buttons set currentSection and call DoRefresh, which shows the matching
 * panel and fills that section's controls from Settings, Meta, Articles and the format tables the
 * first time it is visited. The list buttons edit only the controls. OK writes back just the
 * visited sections to Settings and to the live objects, then hides the form. Cancel and closing
 * hide it without writing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

using Ethos.Properties;
using ATL;
using ATL.AudioReaders;
using static Ethos.Ethos;

namespace Ethos.GUI
{
	/// <summary>
	/// Application configuration form
	/// </summary>
	public class SettingsForm : Form
	{
		#region Constants
		/// <summary>
		/// Section numbers: they are the values Show accepts, the values currentSection holds and
		/// the indexes into sectionVisited.
		/// </summary>
		public const int TI_GENERAL=0, TI_ACQUISITION=1, TI_EXPORT=2;
		/// <summary>
		/// These two labels are both the cell text shown in the format lists and the values OK
		/// compares against to rebuild each format's Readable and Scan flags.
		/// </summary>
		protected const string LABEL_NO="no";
		protected const string LABEL_YES="yes";
		#endregion

		#region Components
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button OKBtn;
		private System.Windows.Forms.Button CancelBtn;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox CatColorCb;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox JSPCSSCb;
		private System.Windows.Forms.RadioButton ExportRB;
		private System.Windows.Forms.RadioButton AcqRB;
		private System.Windows.Forms.RadioButton GeneralRB;
		private System.Windows.Forms.Panel GeneralPanel;
		private System.Windows.Forms.Panel ExportPanel;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.Label label12;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set while DoRefresh runs, so the CheckedChanged events it raises by setting the section
		/// buttons do not re-enter DoRefresh through SectionRB_CheckedChanged.
		/// </summary>
		private bool refreshing;
		/// <summary>
		/// Starts at 0, which is TI_GENERAL, matching GeneralRB being checked in the designer.
		/// </summary>
		private int currentSection;
		private System.Windows.Forms.Panel AcqPanel;
		private System.Windows.Forms.TabControl GeneralTabs;
		private System.Windows.Forms.TabPage TrackInfoTab;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TabPage AudioFormatsTab;
		private System.Windows.Forms.TabPage ArchiveFormatsTab;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Button DelAudioFmtBtn;
		private System.Windows.Forms.Button AddAudioFmtBtn;
		private System.Windows.Forms.Button ToggleAudioFmtBtn;
		private System.Windows.Forms.ListView AudioFmtView;
		private System.Windows.Forms.Button DelArchiveFmtBtn;
		private System.Windows.Forms.Button AddArchiveFmtBtn;
		private System.Windows.Forms.Button ToggleArchiveFormatBtn;
		private System.Windows.Forms.ListView ArchiveFmtView;
		/// <summary>
		/// Created once in the constructor and reused for both the audio and the archive list.
		/// </summary>
		private global::Ethos.GUI.Dialogs.NewFormatDialog theFormatDialog;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.NumericUpDown RecentUd;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ColumnHeader columnHeader11;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		private System.Windows.Forms.NumericUpDown trimUd;
		private System.Windows.Forms.Label trimLbl;
		private System.Windows.Forms.Button trimOKBtn;
		private System.Windows.Forms.ListView trimView;
		private System.Windows.Forms.TabPage MediaDetectTab;
		private System.Windows.Forms.Panel PicDetectPanel;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.CheckBox PicDetectChk;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.ComboBox playlistScanCb;
		private System.Windows.Forms.ComboBox cueScanCb;
		private System.Windows.Forms.ComboBox albumCreationCb;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.Label label31;
		private System.Windows.Forms.RadioButton TaggingsRB1;
		private System.Windows.Forms.RadioButton TaggingsRB2;
		private System.Windows.Forms.VScrollBar TaggingsUd;
		private System.Windows.Forms.ListView TaggingsList;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.Windows.Forms.ListBox PicList;
		private System.Windows.Forms.Button PicRemoveBtn;
		private System.Windows.Forms.Button PicAddBtn;
		private System.Windows.Forms.Label label33;
		private System.Windows.Forms.Label label34;
		private System.Windows.Forms.TabPage AlbumInfoTab;
		private Panel panel3;
		private Label label21;
		private Label label20;
		private Panel albumArtistPanel;
		private TextBox albumArtistEdit;
		private Label label13;
		private Label label25;
		private NumericUpDown albumArtistUd;
		private Label label24;
		private ListBox ArticleList;
		private Button DelArticleBtn;
		private Button AddArticleBtn;
		private ComboBox AlbumArtistCb;
		private Label label16;
		private ComboBox AlbumTitleCb;
		private Label label17;
		private Label label22;
		private Label label35;
		private Panel albumComposerPanel;
		private TextBox albumComposerEdit;
		private Label label36;
		private Label label37;
		private NumericUpDown albumComposerUd;
		private Label label38;
		private ComboBox AlbumComposerCb;
		private Label label39;
		private Label label32;
		private LinkLabel linkLabel2;
		private LinkLabel linkLabel1;
		private ToolTip albumArtistTT;
		/// <summary>
		/// Each section's controls are filled from Settings only on its first visit. The form is
		/// hidden, never closed; Cancel and closing clear this, so the next showing fills the
		/// sections again, while after OK later visits keep whatever the controls hold.
		/// </summary>
		private bool[] sectionVisited = new bool[3];
		/// <summary>
		/// Shared by the article list and the picture pattern list; each caller passes its own
		/// title and prompt.
		/// </summary>
		private global::Ethos.GUI.Dialogs.NewStringDialog theStringDialog;
		#endregion

		public SettingsForm()
		{
			this.InitializeComponent();

			theFormatDialog = new global::Ethos.GUI.Dialogs.NewFormatDialog();
			theStringDialog = new global::Ethos.GUI.Dialogs.NewStringDialog();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
			this.CatColorCb = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label8 = new System.Windows.Forms.Label();
			this.JSPCSSCb = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.OKBtn = new System.Windows.Forms.Button();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.ExportRB = new System.Windows.Forms.RadioButton();
			this.AcqRB = new System.Windows.Forms.RadioButton();
			this.GeneralRB = new System.Windows.Forms.RadioButton();
			this.GeneralPanel = new System.Windows.Forms.Panel();
			this.RecentUd = new System.Windows.Forms.NumericUpDown();
			this.label23 = new System.Windows.Forms.Label();
			this.ExportPanel = new System.Windows.Forms.Panel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.trimOKBtn = new System.Windows.Forms.Button();
			this.trimUd = new System.Windows.Forms.NumericUpDown();
			this.trimLbl = new System.Windows.Forms.Label();
			this.trimView = new System.Windows.Forms.ListView();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.AcqPanel = new System.Windows.Forms.Panel();
			this.label18 = new System.Windows.Forms.Label();
			this.GeneralTabs = new System.Windows.Forms.TabControl();
			this.MediaDetectTab = new System.Windows.Forms.TabPage();
			this.label29 = new System.Windows.Forms.Label();
			this.albumCreationCb = new System.Windows.Forms.ComboBox();
			this.cueScanCb = new System.Windows.Forms.ComboBox();
			this.label28 = new System.Windows.Forms.Label();
			this.playlistScanCb = new System.Windows.Forms.ComboBox();
			this.label27 = new System.Windows.Forms.Label();
			this.label26 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.PicDetectPanel = new System.Windows.Forms.Panel();
			this.label33 = new System.Windows.Forms.Label();
			this.PicList = new System.Windows.Forms.ListBox();
			this.PicRemoveBtn = new System.Windows.Forms.Button();
			this.PicAddBtn = new System.Windows.Forms.Button();
			this.label15 = new System.Windows.Forms.Label();
			this.PicDetectChk = new System.Windows.Forms.CheckBox();
			this.TrackInfoTab = new System.Windows.Forms.TabPage();
			this.label34 = new System.Windows.Forms.Label();
			this.label32 = new System.Windows.Forms.Label();
			this.TaggingsList = new System.Windows.Forms.ListView();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.TaggingsUd = new System.Windows.Forms.VScrollBar();
			this.TaggingsRB2 = new System.Windows.Forms.RadioButton();
			this.TaggingsRB1 = new System.Windows.Forms.RadioButton();
			this.label31 = new System.Windows.Forms.Label();
			this.label30 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.AlbumInfoTab = new System.Windows.Forms.TabPage();
			this.albumComposerPanel = new System.Windows.Forms.Panel();
			this.albumComposerEdit = new System.Windows.Forms.TextBox();
			this.albumComposerUd = new System.Windows.Forms.NumericUpDown();
			this.linkLabel2 = new System.Windows.Forms.LinkLabel();
			this.label36 = new System.Windows.Forms.Label();
			this.label37 = new System.Windows.Forms.Label();
			this.label38 = new System.Windows.Forms.Label();
			this.AlbumComposerCb = new System.Windows.Forms.ComboBox();
			this.label39 = new System.Windows.Forms.Label();
			this.label35 = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.label21 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.albumArtistPanel = new System.Windows.Forms.Panel();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.albumArtistEdit = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.label25 = new System.Windows.Forms.Label();
			this.albumArtistUd = new System.Windows.Forms.NumericUpDown();
			this.label24 = new System.Windows.Forms.Label();
			this.ArticleList = new System.Windows.Forms.ListBox();
			this.DelArticleBtn = new System.Windows.Forms.Button();
			this.AddArticleBtn = new System.Windows.Forms.Button();
			this.AlbumArtistCb = new System.Windows.Forms.ComboBox();
			this.label16 = new System.Windows.Forms.Label();
			this.AlbumTitleCb = new System.Windows.Forms.ComboBox();
			this.label17 = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this.AudioFormatsTab = new System.Windows.Forms.TabPage();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label7 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.DelAudioFmtBtn = new System.Windows.Forms.Button();
			this.AddAudioFmtBtn = new System.Windows.Forms.Button();
			this.ToggleAudioFmtBtn = new System.Windows.Forms.Button();
			this.AudioFmtView = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.label12 = new System.Windows.Forms.Label();
			this.ArchiveFormatsTab = new System.Windows.Forms.TabPage();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.DelArchiveFmtBtn = new System.Windows.Forms.Button();
			this.AddArchiveFmtBtn = new System.Windows.Forms.Button();
			this.ToggleArchiveFormatBtn = new System.Windows.Forms.Button();
			this.ArchiveFmtView = new System.Windows.Forms.ListView();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.label19 = new System.Windows.Forms.Label();
			this.albumArtistTT = new System.Windows.Forms.ToolTip(this.components);
			this.groupBox1.SuspendLayout();
			this.GeneralPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.RecentUd)).BeginInit();
			this.ExportPanel.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trimUd)).BeginInit();
			this.AcqPanel.SuspendLayout();
			this.GeneralTabs.SuspendLayout();
			this.MediaDetectTab.SuspendLayout();
			this.PicDetectPanel.SuspendLayout();
			this.TrackInfoTab.SuspendLayout();
			this.AlbumInfoTab.SuspendLayout();
			this.albumComposerPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.albumComposerUd)).BeginInit();
			this.panel3.SuspendLayout();
			this.albumArtistPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.albumArtistUd)).BeginInit();
			this.AudioFormatsTab.SuspendLayout();
			this.panel1.SuspendLayout();
			this.ArchiveFormatsTab.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// CatColorCb
			// 
			this.CatColorCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CatColorCb.Items.AddRange(new object[] {
            "Apply to font",
            "Apply to background"});
			this.CatColorCb.Location = new System.Drawing.Point(112, 48);
			this.CatColorCb.Name = "CatColorCb";
			this.CatColorCb.Size = new System.Drawing.Size(176, 21);
			this.CatColorCb.TabIndex = 19;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 52);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(100, 16);
			this.label6.TabIndex = 3;
			this.label6.Text = "Categories colors";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(160, 24);
			this.label1.TabIndex = 2;
			this.label1.Text = "General Settings";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.JSPCSSCb);
			this.groupBox1.Location = new System.Drawing.Point(16, 40);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(512, 56);
			this.groupBox1.TabIndex = 22;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "HTML File Content";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 28);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(136, 12);
			this.label8.TabIndex = 20;
			this.label8.Text = "Javascript and CSS data";
			// 
			// JSPCSSCb
			// 
			this.JSPCSSCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.JSPCSSCb.Items.AddRange(new object[] {
            "Write everything in the HTML file",
            "Create separate JS and CSS files"});
			this.JSPCSSCb.Location = new System.Drawing.Point(144, 24);
			this.JSPCSSCb.Name = "JSPCSSCb";
			this.JSPCSSCb.Size = new System.Drawing.Size(240, 21);
			this.JSPCSSCb.TabIndex = 21;
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label3.Location = new System.Drawing.Point(8, 8);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(144, 24);
			this.label3.TabIndex = 2;
			this.label3.Text = "Export Settings";
			// 
			// OKBtn
			// 
			this.OKBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OKBtn.Location = new System.Drawing.Point(512, 544);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.Size = new System.Drawing.Size(75, 23);
			this.OKBtn.TabIndex = 3;
			this.OKBtn.Text = "OK";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CancelBtn.Location = new System.Drawing.Point(592, 544);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(75, 23);
			this.CancelBtn.TabIndex = 4;
			this.CancelBtn.Text = "Cancel";
			this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
			// 
			// ExportRB
			// 
			this.ExportRB.Appearance = System.Windows.Forms.Appearance.Button;
			this.ExportRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ExportRB.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ExportRB.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ExportRB.Location = new System.Drawing.Point(8, 104);
			this.ExportRB.Name = "ExportRB";
			this.ExportRB.Size = new System.Drawing.Size(112, 48);
			this.ExportRB.TabIndex = 22;
			this.ExportRB.Text = "Export  ";
			this.ExportRB.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.ExportRB.CheckedChanged += new System.EventHandler(this.SectionRB_CheckedChanged);
			// 
			// AcqRB
			// 
			this.AcqRB.Appearance = System.Windows.Forms.Appearance.Button;
			this.AcqRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AcqRB.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.AcqRB.Location = new System.Drawing.Point(8, 56);
			this.AcqRB.Name = "AcqRB";
			this.AcqRB.Size = new System.Drawing.Size(112, 48);
			this.AcqRB.TabIndex = 21;
			this.AcqRB.Text = "Scan  ";
			this.AcqRB.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.AcqRB.CheckedChanged += new System.EventHandler(this.SectionRB_CheckedChanged);
			// 
			// GeneralRB
			// 
			this.GeneralRB.Appearance = System.Windows.Forms.Appearance.Button;
			this.GeneralRB.Checked = true;
			this.GeneralRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.GeneralRB.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.GeneralRB.Location = new System.Drawing.Point(8, 8);
			this.GeneralRB.Name = "GeneralRB";
			this.GeneralRB.Size = new System.Drawing.Size(112, 48);
			this.GeneralRB.TabIndex = 20;
			this.GeneralRB.TabStop = true;
			this.GeneralRB.Text = "General  ";
			this.GeneralRB.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.GeneralRB.CheckedChanged += new System.EventHandler(this.SectionRB_CheckedChanged);
			// 
			// GeneralPanel
			// 
			this.GeneralPanel.Controls.Add(this.RecentUd);
			this.GeneralPanel.Controls.Add(this.label23);
			this.GeneralPanel.Controls.Add(this.label1);
			this.GeneralPanel.Controls.Add(this.CatColorCb);
			this.GeneralPanel.Controls.Add(this.label6);
			this.GeneralPanel.Location = new System.Drawing.Point(128, 8);
			this.GeneralPanel.Name = "GeneralPanel";
			this.GeneralPanel.Size = new System.Drawing.Size(536, 520);
			this.GeneralPanel.TabIndex = 23;
			// 
			// RecentUd
			// 
			this.RecentUd.Location = new System.Drawing.Point(272, 88);
			this.RecentUd.Name = "RecentUd";
			this.RecentUd.Size = new System.Drawing.Size(48, 20);
			this.RecentUd.TabIndex = 21;
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(16, 92);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(256, 16);
			this.label23.TabIndex = 20;
			this.label23.Text = "Number of recent files to display in the Load menu";
			// 
			// ExportPanel
			// 
			this.ExportPanel.Controls.Add(this.groupBox2);
			this.ExportPanel.Controls.Add(this.label3);
			this.ExportPanel.Controls.Add(this.groupBox1);
			this.ExportPanel.Location = new System.Drawing.Point(128, 8);
			this.ExportPanel.Name = "ExportPanel";
			this.ExportPanel.Size = new System.Drawing.Size(536, 520);
			this.ExportPanel.TabIndex = 24;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.trimOKBtn);
			this.groupBox2.Controls.Add(this.trimUd);
			this.groupBox2.Controls.Add(this.trimLbl);
			this.groupBox2.Controls.Add(this.trimView);
			this.groupBox2.Location = new System.Drawing.Point(16, 104);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(512, 232);
			this.groupBox2.TabIndex = 23;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "TXT && SQL Data";
			// 
			// trimOKBtn
			// 
			this.trimOKBtn.Location = new System.Drawing.Point(328, 56);
			this.trimOKBtn.Name = "trimOKBtn";
			this.trimOKBtn.Size = new System.Drawing.Size(160, 23);
			this.trimOKBtn.TabIndex = 29;
			this.trimOKBtn.Text = "OK";
			this.trimOKBtn.Click += new System.EventHandler(this.trimOKBtn_Click);
			// 
			// trimUd
			// 
			this.trimUd.Location = new System.Drawing.Point(432, 24);
			this.trimUd.Maximum = new decimal(new int[] {
            256,
            0,
            0,
            0});
			this.trimUd.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.trimUd.Name = "trimUd";
			this.trimUd.Size = new System.Drawing.Size(56, 20);
			this.trimUd.TabIndex = 27;
			this.trimUd.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// trimLbl
			// 
			this.trimLbl.Location = new System.Drawing.Point(328, 24);
			this.trimLbl.Name = "trimLbl";
			this.trimLbl.Size = new System.Drawing.Size(112, 23);
			this.trimLbl.TabIndex = 28;
			this.trimLbl.Text = "New trimmed length";
			// 
			// trimView
			// 
			this.trimView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.trimView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader11,
            this.columnHeader12});
			this.trimView.FullRowSelect = true;
			this.trimView.GridLines = true;
			this.trimView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.trimView.HideSelection = false;
			this.trimView.Location = new System.Drawing.Point(8, 24);
			this.trimView.MultiSelect = false;
			this.trimView.Name = "trimView";
			this.trimView.Size = new System.Drawing.Size(300, 202);
			this.trimView.TabIndex = 26;
			this.trimView.UseCompatibleStateImageBehavior = false;
			this.trimView.View = System.Windows.Forms.View.Details;
			this.trimView.SelectedIndexChanged += new System.EventHandler(this.trimView_SelectedIndexChanged);
			// 
			// columnHeader11
			// 
			this.columnHeader11.Text = "Field name";
			this.columnHeader11.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader11.Width = 182;
			// 
			// columnHeader12
			// 
			this.columnHeader12.Text = "Trimmed length";
			this.columnHeader12.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader12.Width = 100;
			// 
			// AcqPanel
			// 
			this.AcqPanel.Controls.Add(this.label18);
			this.AcqPanel.Controls.Add(this.GeneralTabs);
			this.AcqPanel.Location = new System.Drawing.Point(128, 8);
			this.AcqPanel.Name = "AcqPanel";
			this.AcqPanel.Size = new System.Drawing.Size(536, 520);
			this.AcqPanel.TabIndex = 25;
			// 
			// label18
			// 
			this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label18.Location = new System.Drawing.Point(8, 8);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(176, 24);
			this.label18.TabIndex = 27;
			this.label18.Text = "Scan Settings";
			// 
			// GeneralTabs
			// 
			this.GeneralTabs.Controls.Add(this.MediaDetectTab);
			this.GeneralTabs.Controls.Add(this.TrackInfoTab);
			this.GeneralTabs.Controls.Add(this.AlbumInfoTab);
			this.GeneralTabs.Controls.Add(this.AudioFormatsTab);
			this.GeneralTabs.Controls.Add(this.ArchiveFormatsTab);
			this.GeneralTabs.Location = new System.Drawing.Point(8, 32);
			this.GeneralTabs.Name = "GeneralTabs";
			this.GeneralTabs.SelectedIndex = 0;
			this.GeneralTabs.Size = new System.Drawing.Size(520, 480);
			this.GeneralTabs.TabIndex = 26;
			// 
			// MediaDetectTab
			// 
			this.MediaDetectTab.Controls.Add(this.label29);
			this.MediaDetectTab.Controls.Add(this.albumCreationCb);
			this.MediaDetectTab.Controls.Add(this.cueScanCb);
			this.MediaDetectTab.Controls.Add(this.label28);
			this.MediaDetectTab.Controls.Add(this.playlistScanCb);
			this.MediaDetectTab.Controls.Add(this.label27);
			this.MediaDetectTab.Controls.Add(this.label26);
			this.MediaDetectTab.Controls.Add(this.label14);
			this.MediaDetectTab.Controls.Add(this.PicDetectPanel);
			this.MediaDetectTab.Controls.Add(this.PicDetectChk);
			this.MediaDetectTab.Location = new System.Drawing.Point(4, 22);
			this.MediaDetectTab.Name = "MediaDetectTab";
			this.MediaDetectTab.Size = new System.Drawing.Size(512, 454);
			this.MediaDetectTab.TabIndex = 3;
			this.MediaDetectTab.Text = "Media Detection";
			// 
			// label29
			// 
			this.label29.Location = new System.Drawing.Point(8, 44);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(100, 16);
			this.label29.TabIndex = 33;
			this.label29.Text = "Albums";
			// 
			// albumCreationCb
			// 
			this.albumCreationCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.albumCreationCb.Items.AddRange(new object[] {
            "Created from folders (1 folder = 1 album)",
            "Created from tracks\' tagging"});
			this.albumCreationCb.Location = new System.Drawing.Point(128, 40);
			this.albumCreationCb.Name = "albumCreationCb";
			this.albumCreationCb.Size = new System.Drawing.Size(368, 21);
			this.albumCreationCb.TabIndex = 32;
			// 
			// cueScanCb
			// 
			this.cueScanCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cueScanCb.Items.AddRange(new object[] {
            "Don\'t scan CUE sheets",
            "Scan CUE sheets as albums"});
			this.cueScanCb.Location = new System.Drawing.Point(128, 104);
			this.cueScanCb.Name = "cueScanCb";
			this.cueScanCb.Size = new System.Drawing.Size(368, 21);
			this.cueScanCb.TabIndex = 31;
			// 
			// label28
			// 
			this.label28.Location = new System.Drawing.Point(8, 108);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(100, 16);
			this.label28.TabIndex = 30;
			this.label28.Text = "CUE Sheets";
			// 
			// playlistScanCb
			// 
			this.playlistScanCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.playlistScanCb.Items.AddRange(new object[] {
            "Don\'t scan playlists",
            "Scan playlists as albums (rescan their tracks if found elsewhere)",
            "Scan playlists as albums (exclusive mode : don\'t rescan their tracks)"});
			this.playlistScanCb.Location = new System.Drawing.Point(128, 72);
			this.playlistScanCb.Name = "playlistScanCb";
			this.playlistScanCb.Size = new System.Drawing.Size(368, 21);
			this.playlistScanCb.TabIndex = 29;
			// 
			// label27
			// 
			this.label27.Location = new System.Drawing.Point(8, 76);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(100, 16);
			this.label27.TabIndex = 28;
			this.label27.Text = "Playlists";
			// 
			// label26
			// 
			this.label26.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label26.Location = new System.Drawing.Point(8, 168);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(200, 23);
			this.label26.TabIndex = 27;
			this.label26.Text = "Pictures";
			// 
			// label14
			// 
			this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label14.Location = new System.Drawing.Point(8, 8);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(200, 23);
			this.label14.TabIndex = 26;
			this.label14.Text = "Audio";
			// 
			// PicDetectPanel
			// 
			this.PicDetectPanel.Controls.Add(this.label33);
			this.PicDetectPanel.Controls.Add(this.PicList);
			this.PicDetectPanel.Controls.Add(this.PicRemoveBtn);
			this.PicDetectPanel.Controls.Add(this.PicAddBtn);
			this.PicDetectPanel.Controls.Add(this.label15);
			this.PicDetectPanel.Location = new System.Drawing.Point(8, 223);
			this.PicDetectPanel.Name = "PicDetectPanel";
			this.PicDetectPanel.Size = new System.Drawing.Size(496, 180);
			this.PicDetectPanel.TabIndex = 24;
			// 
			// label33
			// 
			this.label33.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label33.Location = new System.Drawing.Point(183, 62);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(305, 104);
			this.label33.TabIndex = 36;
			this.label33.Text = resources.GetString("label33.Text");
			// 
			// PicList
			// 
			this.PicList.Location = new System.Drawing.Point(11, 31);
			this.PicList.Name = "PicList";
			this.PicList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.PicList.Size = new System.Drawing.Size(166, 134);
			this.PicList.TabIndex = 44;
			// 
			// PicRemoveBtn
			// 
			this.PicRemoveBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PicRemoveBtn.Location = new System.Drawing.Point(288, 30);
			this.PicRemoveBtn.Name = "PicRemoveBtn";
			this.PicRemoveBtn.Size = new System.Drawing.Size(96, 24);
			this.PicRemoveBtn.TabIndex = 43;
			this.PicRemoveBtn.Text = "Remove";
			this.PicRemoveBtn.Click += new System.EventHandler(this.PicRemoveBtn_Click);
			// 
			// PicAddBtn
			// 
			this.PicAddBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PicAddBtn.Location = new System.Drawing.Point(186, 31);
			this.PicAddBtn.Name = "PicAddBtn";
			this.PicAddBtn.Size = new System.Drawing.Size(96, 23);
			this.PicAddBtn.TabIndex = 42;
			this.PicAddBtn.Text = "Add New...";
			this.PicAddBtn.Click += new System.EventHandler(this.PicAddBtn_Click);
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(8, 12);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(192, 16);
			this.label15.TabIndex = 0;
			this.label15.Text = "Look for pictures with filename patterns :";
			// 
			// PicDetectChk
			// 
			this.PicDetectChk.Location = new System.Drawing.Point(16, 199);
			this.PicDetectChk.Name = "PicDetectChk";
			this.PicDetectChk.Size = new System.Drawing.Size(392, 24);
			this.PicDetectChk.TabIndex = 23;
			this.PicDetectChk.Text = "Album cover art auto-detection  (may slow down the scan process)";
			this.PicDetectChk.CheckedChanged += new System.EventHandler(this.PicDetectChk_CheckedChanged);
			// 
			// TrackInfoTab
			// 
			this.TrackInfoTab.Controls.Add(this.label34);
			this.TrackInfoTab.Controls.Add(this.label32);
			this.TrackInfoTab.Controls.Add(this.TaggingsList);
			this.TrackInfoTab.Controls.Add(this.TaggingsUd);
			this.TrackInfoTab.Controls.Add(this.TaggingsRB2);
			this.TrackInfoTab.Controls.Add(this.TaggingsRB1);
			this.TrackInfoTab.Controls.Add(this.label31);
			this.TrackInfoTab.Controls.Add(this.label30);
			this.TrackInfoTab.Controls.Add(this.label5);
			this.TrackInfoTab.Location = new System.Drawing.Point(4, 22);
			this.TrackInfoTab.Name = "TrackInfoTab";
			this.TrackInfoTab.Size = new System.Drawing.Size(512, 454);
			this.TrackInfoTab.TabIndex = 0;
			this.TrackInfoTab.Text = "Track information";
			// 
			// label34
			// 
			this.label34.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label34.Location = new System.Drawing.Point(244, 139);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(260, 73);
			this.label34.TabIndex = 52;
			this.label34.Text = "One tagging = Once a tagging is detected, all the track information is read from " +
				"it\r\n\r\nCross-taggings = When a field is missing in a tagging, Ethos will loo" +
				"k for a value in the other taggings";
			this.label34.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label32
			// 
			this.label32.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label32.Location = new System.Drawing.Point(319, 44);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(185, 56);
			this.label32.TabIndex = 37;
			this.label32.Text = "Indicates which tagging standard to read first (for files with multiple taggings " +
				": e.g. ID3v1 and ID3v2)";
			this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TaggingsList
			// 
			this.TaggingsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader9});
			this.TaggingsList.FullRowSelect = true;
			this.TaggingsList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.TaggingsList.Location = new System.Drawing.Point(128, 44);
			this.TaggingsList.MultiSelect = false;
			this.TaggingsList.Name = "TaggingsList";
			this.TaggingsList.Size = new System.Drawing.Size(160, 56);
			this.TaggingsList.TabIndex = 50;
			this.TaggingsList.UseCompatibleStateImageBehavior = false;
			this.TaggingsList.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader9
			// 
			this.columnHeader9.Width = 156;
			// 
			// TaggingsUd
			// 
			this.TaggingsUd.LargeChange = 1;
			this.TaggingsUd.Location = new System.Drawing.Point(296, 44);
			this.TaggingsUd.Maximum = 8000;
			this.TaggingsUd.Minimum = -8000;
			this.TaggingsUd.Name = "TaggingsUd";
			this.TaggingsUd.Size = new System.Drawing.Size(17, 32);
			this.TaggingsUd.TabIndex = 48;
			this.TaggingsUd.Scroll += new System.Windows.Forms.ScrollEventHandler(this.TaggingsUd_Scroll);
			// 
			// TaggingsRB2
			// 
			this.TaggingsRB2.Location = new System.Drawing.Point(136, 160);
			this.TaggingsRB2.Name = "TaggingsRB2";
			this.TaggingsRB2.Size = new System.Drawing.Size(152, 24);
			this.TaggingsRB2.TabIndex = 43;
			this.TaggingsRB2.Text = "Cross-taggings";
			// 
			// TaggingsRB1
			// 
			this.TaggingsRB1.Location = new System.Drawing.Point(136, 140);
			this.TaggingsRB1.Name = "TaggingsRB1";
			this.TaggingsRB1.Size = new System.Drawing.Size(152, 24);
			this.TaggingsRB1.TabIndex = 42;
			this.TaggingsRB1.Text = "One tagging";
			// 
			// label31
			// 
			this.label31.Location = new System.Drawing.Point(16, 144);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(112, 16);
			this.label31.TabIndex = 41;
			this.label31.Text = "Tags reading method";
			// 
			// label30
			// 
			this.label30.Location = new System.Drawing.Point(16, 44);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(112, 32);
			this.label30.TabIndex = 40;
			this.label30.Text = "Tagging standard priority for reading";
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label5.Location = new System.Drawing.Point(8, 8);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(406, 23);
			this.label5.TabIndex = 25;
			this.label5.Text = "Files with multiple taggings";
			// 
			// AlbumInfoTab
			// 
			this.AlbumInfoTab.BackColor = System.Drawing.SystemColors.Control;
			this.AlbumInfoTab.Controls.Add(this.albumComposerPanel);
			this.AlbumInfoTab.Controls.Add(this.AlbumComposerCb);
			this.AlbumInfoTab.Controls.Add(this.label39);
			this.AlbumInfoTab.Controls.Add(this.label35);
			this.AlbumInfoTab.Controls.Add(this.panel3);
			this.AlbumInfoTab.Controls.Add(this.albumArtistPanel);
			this.AlbumInfoTab.Controls.Add(this.ArticleList);
			this.AlbumInfoTab.Controls.Add(this.DelArticleBtn);
			this.AlbumInfoTab.Controls.Add(this.AddArticleBtn);
			this.AlbumInfoTab.Controls.Add(this.AlbumArtistCb);
			this.AlbumInfoTab.Controls.Add(this.label16);
			this.AlbumInfoTab.Controls.Add(this.AlbumTitleCb);
			this.AlbumInfoTab.Controls.Add(this.label17);
			this.AlbumInfoTab.Controls.Add(this.label22);
			this.AlbumInfoTab.Location = new System.Drawing.Point(4, 22);
			this.AlbumInfoTab.Name = "AlbumInfoTab";
			this.AlbumInfoTab.Size = new System.Drawing.Size(512, 454);
			this.AlbumInfoTab.TabIndex = 4;
			this.AlbumInfoTab.Text = "Album information";
			// 
			// albumComposerPanel
			// 
			this.albumComposerPanel.Controls.Add(this.albumComposerEdit);
			this.albumComposerPanel.Controls.Add(this.albumComposerUd);
			this.albumComposerPanel.Controls.Add(this.linkLabel2);
			this.albumComposerPanel.Controls.Add(this.label36);
			this.albumComposerPanel.Controls.Add(this.label37);
			this.albumComposerPanel.Controls.Add(this.label38);
			this.albumComposerPanel.Location = new System.Drawing.Point(140, 221);
			this.albumComposerPanel.Name = "albumComposerPanel";
			this.albumComposerPanel.Size = new System.Drawing.Size(368, 64);
			this.albumComposerPanel.TabIndex = 55;
			// 
			// albumComposerEdit
			// 
			this.albumComposerEdit.Location = new System.Drawing.Point(167, 37);
			this.albumComposerEdit.Name = "albumComposerEdit";
			this.albumComposerEdit.Size = new System.Drawing.Size(183, 20);
			this.albumComposerEdit.TabIndex = 45;
			// 
			// albumComposerUd
			// 
			this.albumComposerUd.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.albumComposerUd.Location = new System.Drawing.Point(167, 10);
			this.albumComposerUd.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.albumComposerUd.Name = "albumComposerUd";
			this.albumComposerUd.Size = new System.Drawing.Size(41, 20);
			this.albumComposerUd.TabIndex = 42;
			this.albumComposerUd.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
			// 
			// linkLabel2
			// 
			this.linkLabel2.AutoSize = true;
			this.linkLabel2.Location = new System.Drawing.Point(235, 12);
			this.linkLabel2.Name = "linkLabel2";
			this.linkLabel2.Size = new System.Drawing.Size(13, 13);
			this.linkLabel2.TabIndex = 47;
			this.linkLabel2.TabStop = true;
			this.linkLabel2.Text = "?";
			this.albumArtistTT.SetToolTip(this.linkLabel2, resources.GetString("linkLabel2.ToolTip"));
			// 
			// label36
			// 
			this.label36.Location = new System.Drawing.Point(8, 40);
			this.label36.Name = "label36";
			this.label36.Size = new System.Drawing.Size(160, 23);
			this.label36.TabIndex = 44;
			this.label36.Text = "Various Composers label";
			// 
			// label37
			// 
			this.label37.Location = new System.Drawing.Point(8, 12);
			this.label37.Name = "label37";
			this.label37.Size = new System.Drawing.Size(160, 23);
			this.label37.TabIndex = 43;
			this.label37.Text = "Various Composers threshold";
			// 
			// label38
			// 
			this.label38.Location = new System.Drawing.Point(214, 12);
			this.label38.Name = "label38";
			this.label38.Size = new System.Drawing.Size(16, 23);
			this.label38.TabIndex = 41;
			this.label38.Text = "%";
			// 
			// AlbumComposerCb
			// 
			this.AlbumComposerCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.AlbumComposerCb.Items.AddRange(new object[] {
            "Use the composer with most tracks",
            "Put all the composers of the albums",
            "Try to guess \"various composers\" or use the composer with most tracks"});
			this.AlbumComposerCb.Location = new System.Drawing.Point(140, 189);
			this.AlbumComposerCb.Name = "AlbumComposerCb";
			this.AlbumComposerCb.Size = new System.Drawing.Size(368, 21);
			this.AlbumComposerCb.TabIndex = 54;
			this.AlbumComposerCb.SelectedIndexChanged += new System.EventHandler(this.AlbumComposerCb_SelectedIndexChanged);
			// 
			// label39
			// 
			this.label39.Location = new System.Drawing.Point(20, 193);
			this.label39.Name = "label39";
			this.label39.Size = new System.Drawing.Size(104, 20);
			this.label39.TabIndex = 53;
			this.label39.Text = "Album composer";
			// 
			// label35
			// 
			this.label35.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label35.Location = new System.Drawing.Point(9, 10);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(415, 23);
			this.label35.TabIndex = 52;
			this.label35.Text = "Album information";
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.SystemColors.ControlLight;
			this.panel3.Controls.Add(this.label21);
			this.panel3.Controls.Add(this.label20);
			this.panel3.Location = new System.Drawing.Point(220, 355);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(288, 89);
			this.panel3.TabIndex = 51;
			// 
			// label21
			// 
			this.label21.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label21.Location = new System.Drawing.Point(0, 33);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(288, 56);
			this.label21.TabIndex = 51;
			this.label21.Text = "e.g. : if \"the\" is defined as an article, and the catalog is sorted by artists, " +
				"\"The Water Buffaloes\" will be written \"Water Buffaloes (The)\", and therefore" +
				" placed on the \'W\' index instead of \'T\'";
			// 
			// label20
			// 
			this.label20.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label20.Location = new System.Drawing.Point(0, 0);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(288, 32);
			this.label20.TabIndex = 50;
			this.label20.Text = "These words will be ignored when encountered in the beginning of the field on wh" +
				"ich the catalog is sorted.";
			// 
			// albumArtistPanel
			// 
			this.albumArtistPanel.Controls.Add(this.linkLabel1);
			this.albumArtistPanel.Controls.Add(this.albumArtistEdit);
			this.albumArtistPanel.Controls.Add(this.label13);
			this.albumArtistPanel.Controls.Add(this.label25);
			this.albumArtistPanel.Controls.Add(this.albumArtistUd);
			this.albumArtistPanel.Controls.Add(this.label24);
			this.albumArtistPanel.Location = new System.Drawing.Point(140, 112);
			this.albumArtistPanel.Name = "albumArtistPanel";
			this.albumArtistPanel.Size = new System.Drawing.Size(368, 65);
			this.albumArtistPanel.TabIndex = 50;
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
			this.linkLabel1.Location = new System.Drawing.Point(235, 12);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(13, 13);
			this.linkLabel1.TabIndex = 46;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "?";
			this.albumArtistTT.SetToolTip(this.linkLabel1, resources.GetString("linkLabel1.ToolTip"));
			// 
			// albumArtistEdit
			// 
			this.albumArtistEdit.Location = new System.Drawing.Point(167, 38);
			this.albumArtistEdit.Name = "albumArtistEdit";
			this.albumArtistEdit.Size = new System.Drawing.Size(192, 20);
			this.albumArtistEdit.TabIndex = 45;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(8, 40);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(160, 16);
			this.label13.TabIndex = 44;
			this.label13.Text = "Various Artists label";
			// 
			// label25
			// 
			this.label25.Location = new System.Drawing.Point(8, 12);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(147, 23);
			this.label25.TabIndex = 43;
			this.label25.Text = "Various Artists threshold";
			// 
			// albumArtistUd
			// 
			this.albumArtistUd.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.albumArtistUd.Location = new System.Drawing.Point(167, 10);
			this.albumArtistUd.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.albumArtistUd.Name = "albumArtistUd";
			this.albumArtistUd.Size = new System.Drawing.Size(41, 20);
			this.albumArtistUd.TabIndex = 42;
			this.albumArtistUd.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(214, 12);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(16, 23);
			this.label24.TabIndex = 41;
			this.label24.Text = "%";
			// 
			// ArticleList
			// 
			this.ArticleList.Location = new System.Drawing.Point(12, 323);
			this.ArticleList.Name = "ArticleList";
			this.ArticleList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.ArticleList.Size = new System.Drawing.Size(200, 121);
			this.ArticleList.TabIndex = 47;
			// 
			// DelArticleBtn
			// 
			this.DelArticleBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.DelArticleBtn.Location = new System.Drawing.Point(322, 322);
			this.DelArticleBtn.Name = "DelArticleBtn";
			this.DelArticleBtn.Size = new System.Drawing.Size(96, 24);
			this.DelArticleBtn.TabIndex = 46;
			this.DelArticleBtn.Text = "Remove";
			this.DelArticleBtn.Click += new System.EventHandler(this.DelArticleBtn_Click);
			// 
			// AddArticleBtn
			// 
			this.AddArticleBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AddArticleBtn.Location = new System.Drawing.Point(220, 323);
			this.AddArticleBtn.Name = "AddArticleBtn";
			this.AddArticleBtn.Size = new System.Drawing.Size(96, 23);
			this.AddArticleBtn.TabIndex = 45;
			this.AddArticleBtn.Text = "Add New...";
			this.AddArticleBtn.Click += new System.EventHandler(this.AddArticleBtn_Click);
			// 
			// AlbumArtistCb
			// 
			this.AlbumArtistCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.AlbumArtistCb.Items.AddRange(new object[] {
            "Use the artist with most tracks",
            "Put all the artists of the albums",
            "Try to guess \"various artists\" or use the artist with most tracks"});
			this.AlbumArtistCb.Location = new System.Drawing.Point(140, 79);
			this.AlbumArtistCb.Name = "AlbumArtistCb";
			this.AlbumArtistCb.Size = new System.Drawing.Size(368, 21);
			this.AlbumArtistCb.TabIndex = 43;
			this.AlbumArtistCb.SelectedIndexChanged += new System.EventHandler(this.AlbumArtistCb_SelectedIndexChanged);
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(20, 83);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(104, 20);
			this.label16.TabIndex = 42;
			this.label16.Text = "Album artist";
			// 
			// AlbumTitleCb
			// 
			this.AlbumTitleCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.AlbumTitleCb.Items.AddRange(new object[] {
            "Named after the folder",
            "Named after the \'Album\' tag of its tracks; if no info, named after the folder"});
			this.AlbumTitleCb.Location = new System.Drawing.Point(140, 46);
			this.AlbumTitleCb.Name = "AlbumTitleCb";
			this.AlbumTitleCb.Size = new System.Drawing.Size(368, 21);
			this.AlbumTitleCb.TabIndex = 41;
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(20, 50);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(100, 16);
			this.label17.TabIndex = 40;
			this.label17.Text = "Album name";
			// 
			// label22
			// 
			this.label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label22.Location = new System.Drawing.Point(12, 299);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(200, 23);
			this.label22.TabIndex = 44;
			this.label22.Text = "Article buster";
			// 
			// AudioFormatsTab
			// 
			this.AudioFormatsTab.Controls.Add(this.panel1);
			this.AudioFormatsTab.Controls.Add(this.DelAudioFmtBtn);
			this.AudioFormatsTab.Controls.Add(this.AddAudioFmtBtn);
			this.AudioFormatsTab.Controls.Add(this.ToggleAudioFmtBtn);
			this.AudioFormatsTab.Controls.Add(this.AudioFmtView);
			this.AudioFormatsTab.Controls.Add(this.label12);
			this.AudioFormatsTab.Location = new System.Drawing.Point(4, 22);
			this.AudioFormatsTab.Name = "AudioFormatsTab";
			this.AudioFormatsTab.Size = new System.Drawing.Size(512, 454);
			this.AudioFormatsTab.TabIndex = 1;
			this.AudioFormatsTab.Text = "Audio Formats";
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.ControlLight;
			this.panel1.Controls.Add(this.label7);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Location = new System.Drawing.Point(16, 240);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(488, 64);
			this.panel1.TabIndex = 36;
			// 
			// label7
			// 
			this.label7.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label7.Location = new System.Drawing.Point(24, 48);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(488, 16);
			this.label7.TabIndex = 35;
			this.label7.Text = "Files which formats has an Scan field set to \'no\' will be ignored during scan";
			// 
			// label4
			// 
			this.label4.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label4.Location = new System.Drawing.Point(24, 16);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(488, 16);
			this.label4.TabIndex = 34;
			this.label4.Text = "They will be added to the tracklist as \"dummy\" tracks.";
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label2.Location = new System.Drawing.Point(0, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(488, 16);
			this.label2.TabIndex = 33;
			this.label2.Text = "NB : Files which formats are user-defined won\'t be analyzed during scan";
			// 
			// DelAudioFmtBtn
			// 
			this.DelAudioFmtBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.DelAudioFmtBtn.Location = new System.Drawing.Point(224, 200);
			this.DelAudioFmtBtn.Name = "DelAudioFmtBtn";
			this.DelAudioFmtBtn.Size = new System.Drawing.Size(96, 24);
			this.DelAudioFmtBtn.TabIndex = 32;
			this.DelAudioFmtBtn.Text = "Remove";
			this.DelAudioFmtBtn.Click += new System.EventHandler(this.DelFmtBtn_Click);
			// 
			// AddAudioFmtBtn
			// 
			this.AddAudioFmtBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AddAudioFmtBtn.Location = new System.Drawing.Point(120, 200);
			this.AddAudioFmtBtn.Name = "AddAudioFmtBtn";
			this.AddAudioFmtBtn.Size = new System.Drawing.Size(96, 23);
			this.AddAudioFmtBtn.TabIndex = 27;
			this.AddAudioFmtBtn.Text = "Add New...";
			this.AddAudioFmtBtn.Click += new System.EventHandler(this.AddFmtBtn_Click);
			// 
			// ToggleAudioFmtBtn
			// 
			this.ToggleAudioFmtBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ToggleAudioFmtBtn.Location = new System.Drawing.Point(16, 200);
			this.ToggleAudioFmtBtn.Name = "ToggleAudioFmtBtn";
			this.ToggleAudioFmtBtn.Size = new System.Drawing.Size(96, 24);
			this.ToggleAudioFmtBtn.TabIndex = 26;
			this.ToggleAudioFmtBtn.Text = "Toggle Scan";
			this.ToggleAudioFmtBtn.Click += new System.EventHandler(this.ToggleFmtBtn_Click);
			// 
			// AudioFmtView
			// 
			this.AudioFmtView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.AudioFmtView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
			this.AudioFmtView.FullRowSelect = true;
			this.AudioFmtView.GridLines = true;
			this.AudioFmtView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.AudioFmtView.HideSelection = false;
			this.AudioFmtView.Location = new System.Drawing.Point(16, 40);
			this.AudioFmtView.Name = "AudioFmtView";
			this.AudioFmtView.Size = new System.Drawing.Size(483, 148);
			this.AudioFmtView.TabIndex = 25;
			this.AudioFmtView.UseCompatibleStateImageBehavior = false;
			this.AudioFmtView.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Type";
			this.columnHeader1.Width = 158;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Extensions";
			this.columnHeader2.Width = 170;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Supported ?";
			this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader3.Width = 75;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Scan ?";
			this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// label12
			// 
			this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label12.Location = new System.Drawing.Point(8, 8);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(200, 23);
			this.label12.TabIndex = 24;
			this.label12.Text = "Audio Formats to scan";
			// 
			// ArchiveFormatsTab
			// 
			this.ArchiveFormatsTab.Controls.Add(this.panel2);
			this.ArchiveFormatsTab.Controls.Add(this.DelArchiveFmtBtn);
			this.ArchiveFormatsTab.Controls.Add(this.AddArchiveFmtBtn);
			this.ArchiveFormatsTab.Controls.Add(this.ToggleArchiveFormatBtn);
			this.ArchiveFormatsTab.Controls.Add(this.ArchiveFmtView);
			this.ArchiveFormatsTab.Controls.Add(this.label19);
			this.ArchiveFormatsTab.Location = new System.Drawing.Point(4, 22);
			this.ArchiveFormatsTab.Name = "ArchiveFormatsTab";
			this.ArchiveFormatsTab.Size = new System.Drawing.Size(512, 454);
			this.ArchiveFormatsTab.TabIndex = 2;
			this.ArchiveFormatsTab.Text = "Archive Formats";
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.SystemColors.ControlLight;
			this.panel2.Controls.Add(this.label9);
			this.panel2.Controls.Add(this.label10);
			this.panel2.Controls.Add(this.label11);
			this.panel2.Location = new System.Drawing.Point(16, 240);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(488, 64);
			this.panel2.TabIndex = 42;
			// 
			// label9
			// 
			this.label9.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label9.Location = new System.Drawing.Point(24, 48);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(488, 16);
			this.label9.TabIndex = 35;
			this.label9.Text = "Files which formats has an Scan field set to \'no\' will be ignored during scan";
			// 
			// label10
			// 
			this.label10.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label10.Location = new System.Drawing.Point(24, 16);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(488, 16);
			this.label10.TabIndex = 34;
			this.label10.Text = "They will be added to the catalog as \"dummy\" albums.";
			// 
			// label11
			// 
			this.label11.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label11.Location = new System.Drawing.Point(0, 0);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(488, 16);
			this.label11.TabIndex = 33;
			this.label11.Text = "NB : Files which formats are user-defined won\'t be analyzed during scan";
			// 
			// DelArchiveFmtBtn
			// 
			this.DelArchiveFmtBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.DelArchiveFmtBtn.Location = new System.Drawing.Point(224, 200);
			this.DelArchiveFmtBtn.Name = "DelArchiveFmtBtn";
			this.DelArchiveFmtBtn.Size = new System.Drawing.Size(96, 24);
			this.DelArchiveFmtBtn.TabIndex = 41;
			this.DelArchiveFmtBtn.Text = "Remove";
			this.DelArchiveFmtBtn.Click += new System.EventHandler(this.DelFmtBtn_Click);
			// 
			// AddArchiveFmtBtn
			// 
			this.AddArchiveFmtBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AddArchiveFmtBtn.Location = new System.Drawing.Point(120, 200);
			this.AddArchiveFmtBtn.Name = "AddArchiveFmtBtn";
			this.AddArchiveFmtBtn.Size = new System.Drawing.Size(96, 23);
			this.AddArchiveFmtBtn.TabIndex = 40;
			this.AddArchiveFmtBtn.Text = "Add New...";
			this.AddArchiveFmtBtn.Click += new System.EventHandler(this.AddFmtBtn_Click);
			// 
			// ToggleArchiveFormatBtn
			// 
			this.ToggleArchiveFormatBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ToggleArchiveFormatBtn.Location = new System.Drawing.Point(16, 200);
			this.ToggleArchiveFormatBtn.Name = "ToggleArchiveFormatBtn";
			this.ToggleArchiveFormatBtn.Size = new System.Drawing.Size(96, 24);
			this.ToggleArchiveFormatBtn.TabIndex = 39;
			this.ToggleArchiveFormatBtn.Text = "Toggle Scan";
			this.ToggleArchiveFormatBtn.Click += new System.EventHandler(this.ToggleFmtBtn_Click);
			// 
			// ArchiveFmtView
			// 
			this.ArchiveFmtView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ArchiveFmtView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8});
			this.ArchiveFmtView.FullRowSelect = true;
			this.ArchiveFmtView.GridLines = true;
			this.ArchiveFmtView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.ArchiveFmtView.HideSelection = false;
			this.ArchiveFmtView.Location = new System.Drawing.Point(16, 40);
			this.ArchiveFmtView.Name = "ArchiveFmtView";
			this.ArchiveFmtView.Size = new System.Drawing.Size(483, 148);
			this.ArchiveFmtView.TabIndex = 38;
			this.ArchiveFmtView.UseCompatibleStateImageBehavior = false;
			this.ArchiveFmtView.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Type";
			this.columnHeader5.Width = 158;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Extensions";
			this.columnHeader6.Width = 170;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Supported ?";
			this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader7.Width = 75;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "Scan ?";
			this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// label19
			// 
			this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label19.Location = new System.Drawing.Point(8, 8);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(200, 23);
			this.label19.TabIndex = 37;
			this.label19.Text = "Archive Formats to scan";
			// 
			// albumArtistTT
			// 
			this.albumArtistTT.AutoPopDelay = 10000;
			this.albumArtistTT.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
			this.albumArtistTT.InitialDelay = 500;
			this.albumArtistTT.ReshowDelay = 100;
			this.albumArtistTT.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			// 
			// SettingsForm
			// 
			this.AcceptButton = this.OKBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(672, 574);
			this.Controls.Add(this.ExportPanel);
			this.Controls.Add(this.AcqPanel);
			this.Controls.Add(this.GeneralPanel);
			this.Controls.Add(this.ExportRB);
			this.Controls.Add(this.AcqRB);
			this.Controls.Add(this.GeneralRB);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OKBtn);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SettingsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Ethos settings";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ConfigForm_Closing);
			this.groupBox1.ResumeLayout(false);
			this.GeneralPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.RecentUd)).EndInit();
			this.ExportPanel.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.trimUd)).EndInit();
			this.AcqPanel.ResumeLayout(false);
			this.GeneralTabs.ResumeLayout(false);
			this.MediaDetectTab.ResumeLayout(false);
			this.PicDetectPanel.ResumeLayout(false);
			this.TrackInfoTab.ResumeLayout(false);
			this.AlbumInfoTab.ResumeLayout(false);
			this.albumComposerPanel.ResumeLayout(false);
			this.albumComposerPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.albumComposerUd)).EndInit();
			this.panel3.ResumeLayout(false);
			this.albumArtistPanel.ResumeLayout(false);
			this.albumArtistPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.albumArtistUd)).EndInit();
			this.AudioFormatsTab.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ArchiveFormatsTab.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The caller picks the section to open, for example SettingsForm.TI_EXPORT. It is filled
		/// before the window is shown.
		/// </summary>
		public void Show(int setID)
		{
			currentSection = setID;
			DoRefresh();

			Show();
		}

		/// <summary>
		/// Always syncs the buttons and panels to currentSection, but fills a section's controls
		/// only while its sectionVisited flag is false. It sets the flag so later visits keep the
		/// user's unsaved edits.
		/// </summary>
		public void DoRefresh() {
			refreshing = true;

			// -------- Select the current displayed section -------- //
			GeneralRB.Checked=(TI_GENERAL==currentSection);
			ExportRB.Checked=(TI_EXPORT==currentSection);
			AcqRB.Checked=(TI_ACQUISITION==currentSection);

			GeneralPanel.Visible=(TI_GENERAL==currentSection);
			ExportPanel.Visible=(TI_EXPORT==currentSection);
			AcqPanel.Visible=(TI_ACQUISITION==currentSection);

			if (TI_GENERAL==currentSection && sectionVisited[TI_GENERAL] == false) {
				// Categories colors
				CatColorCb.SelectedIndex = Settings.GetInt32( "layout|catColorMethod" );
				sectionVisited[TI_GENERAL]=true;
				// RecentUd keeps the NumericUpDown default range of 0 to 100, so a stored count
				// outside it makes this assignment throw.
				RecentUd.Value=Settings.GetLong("general|numberRecentFiles");
			}

			if (TI_ACQUISITION==currentSection && sectionVisited[TI_ACQUISITION] == false) {
				// Scan
				albumCreationCb.SelectedIndex=Settings.GetInt32("scan|albumCreation");
				playlistScanCb.SelectedIndex=Settings.GetInt32("scan|playlist");
				// Any nonzero stored value selects the second entry; OK then writes the index, so
				// the value is stored back as 0 or 1.
				if (0 != Settings.GetInt32("scan|catalogData")) cueScanCb.SelectedIndex=1;
				else cueScanCb.SelectedIndex=0;
				// PicList is cleared before it is filled, so a refill after Cancel does not
				// duplicate the patterns.
				IList<string> detectPicsFileNames=Settings.GetStringsList("scan|detectPicsFileNames");
				PicList.Items.Clear();
				PicList.BeginUpdate();
				foreach( string picPattern in detectPicsFileNames ) PicList.Items.Add(picPattern);
				PicList.EndUpdate();
				PicDetectChk.Checked=Settings.GetBool("scan|detectPics");
				// Set explicitly as well as in PicDetectChk_CheckedChanged, because that event
				// does not fire when the stored value equals the box's current state.
				PicDetectPanel.Visible=PicDetectChk.Checked;

				// Catalog
				AlbumTitleCb.SelectedIndex=Settings.GetInt32("scan|albumNaming");
				// Setting the index raises AlbumArtistCb_SelectedIndexChanged, which shows the
				// threshold panel only for the third entry; the composer box below works the same
				// way.
				AlbumArtistCb.SelectedIndex=Settings.GetInt32("scan|albumArtistMethod");
				albumArtistEdit.Text=Settings.GetString( "scan|albumArtistLabel" );
				// albumArtistUd and albumComposerUd have a minimum of 5 and the default maximum of
				// 100, so a stored threshold outside 5 to 100 makes this assignment throw.
				albumArtistUd.Value=Settings.GetInt32("scan|albumArtistThreshold");
				AlbumComposerCb.SelectedIndex=Settings.GetInt32("scan|albumComposerMethod");
				albumComposerEdit.Text=Settings.GetString( "scan|albumComposerLabel" );
				albumComposerUd.Value=Settings.GetInt32("scan|albumComposerThreshold");

				// Song
				TaggingsList.Items.Clear();
				IList<string> taggingPriorities=Settings.GetStringsList("scan|taggingPriorities");
				foreach (string s in taggingPriorities)
				{
					// Each stored priority entry must be a whole number, or Int32.Parse throws.
					// The list order is the reading priority, and OK reads the boxed int back from
					// Tag.
					int id=Int32.Parse(s);
					ListViewItem item=TaggingsList.Items.Add( new ListViewItem(Meta.GetTaggingNameFromID(id)) );
					item.Tag=id;
				}
				TaggingsRB1.Checked=!Settings.GetBool("scan|crossReading");
				TaggingsRB2.Checked=!TaggingsRB1.Checked;

				// Article buster
				ArticleList.Items.Clear();
				ArticleList.BeginUpdate();
				// Copies the current article words; they are replaced only when OK is pressed with
				// this section visited.
				foreach (string article in Articles.Articles)
				ArticleList.Items.Add(article);
				ArticleList.EndUpdate();

				// List : audio format
				AudioFmtView.BeginUpdate();
				AudioFmtView.Items.Clear();
				foreach (Format audioFormat in Ethos.audioFormats.Values)
				{
					ListViewItem item=AudioFmtView.Items.Add(audioFormat.Name);
					item.SubItems.Add(audioFormat.GetExtensionList());
					if (audioFormat.Readable==false) item.SubItems.Add(LABEL_NO);
					else item.SubItems.Add(LABEL_YES);
					if (audioFormat.Scan==false) item.SubItems.Add(LABEL_NO);
					else item.SubItems.Add(LABEL_YES);
					// The format ID is kept in Tag because OK rebuilds Ethos.audioFormats keyed by
					// it.
					item.Tag=audioFormat.ID;
				}
				AudioFmtView.EndUpdate();
				// List : archive format
				ArchiveFmtView.BeginUpdate();
				ArchiveFmtView.Items.Clear();
				// Archive formats are an ordered list, unlike the audio table, so the rows keep
				// list order and OK appends them back in row order.
				for (int i=0;i<Ethos.archiveFormats.Count;i++)
				{
					Format audioFormat=Ethos.archiveFormats[i];
					ListViewItem item=ArchiveFmtView.Items.Add(audioFormat.Name);
					item.SubItems.Add(audioFormat.GetExtensionList());
					if (audioFormat.Readable==false) item.SubItems.Add(LABEL_NO);
					else item.SubItems.Add(LABEL_YES);
					if (audioFormat.Scan==false) item.SubItems.Add(LABEL_NO);
					else item.SubItems.Add(LABEL_YES);
					item.Tag=audioFormat.ID;
				}
				ArchiveFmtView.EndUpdate();
				sectionVisited[TI_ACQUISITION]=true;
			}

			if (TI_EXPORT==currentSection && sectionVisited[TI_EXPORT]==false) {

				// HTML File content
				JSPCSSCb.SelectedIndex=Settings.GetInt32( "export|innerData" );

				// TXT & SQL data trimming
				IList<string> trims=Settings.GetStringsList("export|meta|trims");
				// Each stored entry is a meta key followed by a length. The first meta whose key
				// occurs in the entry wins, and the key's length is cut off the front to leave the
				// number.
				trimView.Items.Clear();
				foreach (string s in trims)
				{
					foreach (long id in Meta)
					{
						string MetaID=Meta.GetMeta(id);
						if (s.IndexOf( MetaID )>-1) {
							ListViewItem anItem=trimView.Items.Add(Meta.GetLabel(id));
							// For a key of five characters stored as that key followed by "40",
							// Substring(5) leaves "40", which becomes the Trimmed length cell.
							anItem.SubItems.Add(s.Substring(MetaID.Length));
							// The meta id is kept in Tag; OK uses it to rebuild the stored entry
							// and to set the trim length.
							anItem.Tag=id;
							break;
						}
					}
				}

				sectionVisited[TI_EXPORT]=true;
			}
			refreshing=false;
		}

		#region Event Accessors
		/// <summary>
		/// What happens when the form is closing ?
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ConfigForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Closing is turned into hiding so the same instance, with its dialogs, is shown again
			// next time. Its edits are dropped as by Cancel.
			e.Cancel=true; // Cancel closing of the form
			Array.Clear(sectionVisited, 0, sectionVisited.Length);
			this.Hide();
		}

		/// <summary>
		/// Cancel Button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CancelBtn_Click(object sender, System.EventArgs e)
		{
			// The sections are filled again from Settings on the next showing.
			Array.Clear(sectionVisited, 0, sectionVisited.Length);
			this.Hide();
		}

		/// <summary>
		/// OK Button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			// deb and pos are the start of the current extension and the position of the next
			// comma while splitting an Extensions cell.
			int deb, pos;
			// Reused: it first collects the picture patterns, then is cleared and refilled with
			// the tagging priorities.
			List<string> s=new List<string>();

			#region General settings
			// A section never opened since the last Cancel or close has unfilled controls, so it
			// is skipped entirely to avoid overwriting Settings with blank values.
			if (sectionVisited[TI_GENERAL])
			{
				Settings.SetParameter("layout|catColorMethod", CatColorCb.SelectedIndex);
				Settings.SetParameter("general|numberRecentFiles", RecentUd.Value);
			
				// Shorten list of lastLoadedEthFiles if needed
				IList<string> lastLoadedEthFiles = Settings.GetStringsList("dirs|lastLoadedEthFiles");
				// Drops the oldest entries from the front. With 7 stored files and RecentUd at 5,
				// the first two entries are removed and the shortened list is stored again.
				if ( lastLoadedEthFiles.Count > RecentUd.Value ){
					while ( lastLoadedEthFiles.Count > RecentUd.Value ) lastLoadedEthFiles.RemoveAt(0);
					Settings.SetParameter( "dirs|lastLoadedEthFiles", lastLoadedEthFiles );
				}
			}
			#endregion

			#region Acquisition settings
			if (sectionVisited[TI_ACQUISITION])
			{
				// Scan
				Settings.SetParameter("scan|albumCreation", albumCreationCb.SelectedIndex);
				Settings.SetParameter("scan|playlist", playlistScanCb.SelectedIndex);
				Settings.SetParameter("scan|catalogData",cueScanCb.SelectedIndex);
				for (int i=0; i<PicList.Items.Count;i++)
					s.Add((string)PicList.Items[i]);
				Settings.SetParameter("scan|detectPicsFileNames", s);
				Settings.SetParameter("scan|detectPics", PicDetectChk.Checked);

				// Catalog
				Settings.SetParameter("scan|albumNaming", AlbumTitleCb.SelectedIndex);
				Settings.SetParameter("scan|albumArtistMethod", AlbumArtistCb.SelectedIndex);
				Settings.SetParameter("scan|albumArtistLabel", albumArtistEdit.Text);
				Settings.SetParameter("scan|albumArtistThreshold", (int)albumArtistUd.Value);
				Settings.SetParameter("scan|albumComposerMethod", AlbumComposerCb.SelectedIndex);
				Settings.SetParameter("scan|albumComposerLabel", albumComposerEdit.Text);
				Settings.SetParameter("scan|albumComposerThreshold", (int)albumComposerUd.Value);

				// Song
				for (int i=0; i<TaggingsList.Items.Count;i++)
				{
					// The row position is the priority. After moving rows with the scroll arrows,
					// the top row gets priority 0. It is applied to the reader factory at once as
					// well as saved below.
					int id=(int)TaggingsList.Items[i].Tag;
					MetaReaderFactory.GetInstance().SetTagPriority(id, i);
				}
				s.Clear();
				// Saved as the ids' text in row order, which is the form DoRefresh parses back
				// with Int32.Parse.
				foreach( ListViewItem item in TaggingsList.Items ) s.Add(item.Tag.ToString());
				Settings.SetParameter("scan|taggingPriorities", s);
				
				// The second radio button means cross-reading; the live factory and the stored
				// setting are updated together.
				MetaReaderFactory.GetInstance().CrossReading=TaggingsRB2.Checked;
				Settings.SetParameter("scan|crossReading", TaggingsRB2.Checked);

				// Article buster
				Articles.Clear();
				// Articles was emptied just above, so it ends up holding exactly the list's words
				// in list order.
				for (int i=0;i<ArticleList.Items.Count;i++)
					Articles.AddArticle((string)ArticleList.Items[i]);

				// List : audio format
				Ethos.audioFormats.Clear();
				for (int i=0;i<AudioFmtView.Items.Count;i++)
				{
					// The table is rebuilt from the rows. A row removed from the view is dropped
					// from Ethos.audioFormats here, and kept rows regain their IDs from Tag.
					Format audioFormat=new Format( AudioFmtView.Items[i].Text );

					string s2=AudioFmtView.Items[i].SubItems[1].Text;

					// Splits the Extensions cell on commas and trims each piece: "mp3, mp2" gives
					// "mp3" after the first comma and "mp2" from the tail. A cell without a comma
					// yields a single extension, the whole trimmed text.
					deb=0; pos=s2.IndexOf(",",deb);
					while( pos != -1 )
					{
						audioFormat.AddExtension( s2.Substring(deb, pos-deb).Trim() );
						deb=pos+1;
						pos=s2.IndexOf(",",deb);
					}
					audioFormat.AddExtension( s2.Substring(deb, s2.Length-deb).Trim() );

					audioFormat.ID=(int)AudioFmtView.Items[i].Tag;
					audioFormat.Readable=(LABEL_YES==AudioFmtView.Items[i].SubItems[2].Text);
					audioFormat.Scan=(LABEL_YES==AudioFmtView.Items[i].SubItems[3].Text);

					// The table is keyed by ID, so a repeated ID would make Add throw;
					// AddFmtBtn_Click picks IDs above every existing row for that reason.
					Ethos.audioFormats.Add(audioFormat.ID, audioFormat);
				}
				// Construction du cache des extensions audio
				Ethos.BuildAudioExtensionsCache();

				// List : archive format
				Ethos.archiveFormats.Clear();
				for (int i=0;i<ArchiveFmtView.Items.Count;i++)
				{
					Format audioFormat=new Format( ArchiveFmtView.Items[i].Text );

					string s2=ArchiveFmtView.Items[i].SubItems[1].Text;

					deb=0; pos=s2.IndexOf(",",deb);
					while( pos != -1 )
					{
						audioFormat.AddExtension( s2.Substring(deb, pos-deb).Trim() );
						deb=pos+1;
						pos=s2.IndexOf(",",deb);
					}
					audioFormat.AddExtension( s2.Substring(deb, s2.Length-deb).Trim() );

					audioFormat.ID=(int)ArchiveFmtView.Items[i].Tag;
					audioFormat.Readable=(LABEL_YES==ArchiveFmtView.Items[i].SubItems[2].Text);
					audioFormat.Scan=(LABEL_YES==ArchiveFmtView.Items[i].SubItems[3].Text);

					// Appended in row order, which keeps the order shown in the view.
					Ethos.archiveFormats.Add(audioFormat);
				}
			}
			#endregion

			#region Export Settings
			if (sectionVisited[TI_EXPORT])
			{
				// HTML File content
				Settings.SetParameter("export|innerData", JSPCSSCb.SelectedIndex);

				// TXT & SQL data trimming
				ArrayList trims=new ArrayList();
				foreach (ListViewItem anItem in trimView.Items)
				{
					// Rebuilds each entry as meta key plus length text, the same shape DoRefresh
					// parses, and pushes the parsed length to Meta right away.
					trims.Add(Meta.GetMeta((long)anItem.Tag)+anItem.SubItems[1].Text);
					Meta.SetTrimLength((long)anItem.Tag, Int32.Parse(anItem.SubItems[1].Text));
				}
				Settings.SetParameter("export|meta|trims", trims);
			}
			#endregion

			// Hidden, not closed, so the visited flags stay set and later showings keep the
			// current control values.
			this.Hide();
		}

		private void PicDetectChk_CheckedChanged(object sender, System.EventArgs e)
		{
			PicDetectPanel.Visible=PicDetectChk.Checked;
		}

		private void SectionRB_CheckedChanged(object sender, System.EventArgs e)
		{
			// Ignores events raised by DoRefresh itself. Of the pair fired by a user switch, only
			// the newly checked button acts.
			if (!refreshing)
			{			
				if ( ((RadioButton)sender).Checked )
				{		
					if(sender.Equals(GeneralRB)) currentSection=TI_GENERAL;
					if(sender.Equals(ExportRB)) currentSection=TI_EXPORT;
					if(sender.Equals(AcqRB)) currentSection=TI_ACQUISITION;

					DoRefresh();
				}
			}
		}

		private void ToggleFmtBtn_Click(object sender, System.EventArgs e)
		{
			ListView localList=null;

			// One handler serves both tabs; the sender picks the list, and an unknown sender does
			// nothing.
			if (sender.Equals(ToggleAudioFmtBtn)) localList=AudioFmtView;
			if (sender.Equals(ToggleArchiveFormatBtn)) localList=ArchiveFmtView;

			if (localList!=null)
			{
				foreach (ListViewItem item in localList.SelectedItems)
				{
					// Column 3 is the Scan cell; it flips between the two labels for every
					// selected row, and OK turns it back into the Scan flag.
					if (LABEL_YES==item.SubItems[3].Text)
						item.SubItems[3].Text=LABEL_NO;
					else
						item.SubItems[3].Text=LABEL_YES;
				}
			}
		}

		private void DelFmtBtn_Click(object sender, System.EventArgs e)
		{
			ListView localList=null;

			if (sender.Equals(DelAudioFmtBtn)) localList=AudioFmtView;
			if (sender.Equals(DelArchiveFmtBtn)) localList=ArchiveFmtView;

			if (localList!=null)
			{
				int i=0;
				// The index advances only when nothing is removed, because RemoveAt shifts the
				// next row into the current slot.
				while (i<localList.Items.Count)
				{
					// Rows whose Tag id is 20 or less stay even when selected; only rows above 20
					// are removed.
					if ( localList.Items[i].Selected && 20 < (int)localList.Items[i].Tag ) localList.Items.RemoveAt(i);
					else i++;
				}
			}
		}

		private void AddFmtBtn_Click(object sender, System.EventArgs e)
		{
			ListView localList=null;

			if (sender.Equals(AddAudioFmtBtn)) localList=AudioFmtView;
			if (sender.Equals(AddArchiveFmtBtn)) localList=ArchiveFmtView;

			if (null!=localList)
			{
				if ( DialogResult.OK == theFormatDialog.ShowDialog() )
				{
					// GetNewAudioId only knows the formats stored by OK, so the IDs of rows added since are passed over too.
					int id=Ethos.GetNewAudioId();
					// Example: GetNewAudioId returns 25 and the rows hold ids 3, 21 and 30, so the
					// new id is 31. Only the list being added to is scanned.
					foreach (ListViewItem row in localList.Items) id=Math.Max(id, (int)row.Tag+1);
					ListViewItem item=localList.Items.Add( theFormatDialog.ChosenFormat.Name );
					item.SubItems.Add( theFormatDialog.ChosenFormat.GetExtensionList() );
					item.SubItems.Add(LABEL_NO);
					item.SubItems.Add(LABEL_YES);
					// Rows added to either list are shown as not supported but scanned.
					item.Tag=id;
				}
			}
		}

		private void DelArticleBtn_Click(object sender, System.EventArgs e)
		{
			int i=0;
			// Same removal pattern as DelFmtBtn_Click: a removed item shifts the next one into
			// index i, so i is not advanced.
			while (i<ArticleList.Items.Count)
			{
				if ( ArticleList.SelectedIndices.Contains(i) ) ArticleList.Items.RemoveAt(i);
				else i++;
			}
		}

		private void AddArticleBtn_Click(object sender, System.EventArgs e)
		{
			if (DialogResult.OK == theStringDialog.ShowDialog("New article", "Type a new article", ""))
				ArticleList.Items.Add( theStringDialog.ChosenString );
		}

		private void AlbumArtistCb_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Only the third choice, guessing "various artists", uses the threshold and label, so
			// the panel is shown only for index 2.
			albumArtistPanel.Visible=(AlbumArtistCb.SelectedIndex==2);
		}

		private void AlbumComposerCb_SelectedIndexChanged(object sender, EventArgs e)
		{
			albumComposerPanel.Visible=(AlbumComposerCb.SelectedIndex==2);
		}

		private void trimView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (trimView.SelectedItems.Count>0)
			{
				// trimUd accepts 1 to 256, so a length cell outside that range makes this
				// assignment throw.
				trimUd.Value=Int32.Parse(trimView.SelectedItems[0].SubItems[1].Text);
			}
		}

		private void trimOKBtn_Click(object sender, System.EventArgs e)
		{
			if (trimView.SelectedItems.Count>0)
			{
				// Changes only the displayed cell; OK turns it into the stored setting and Meta's
				// trim length.
				trimView.SelectedItems[0].SubItems[1].Text=trimUd.Value.ToString();
			}
		}

		/// <summary>
		/// The scroll bar works as a pair of up and down arrows for the selected tagging. Its value
		/// is never read; only the small increment and decrement events move the row.
		/// </summary>
		private void TaggingsUd_Scroll(object sender, ScrollEventArgs e)
		{
			if (TaggingsList.SelectedItems.Count>0)
			{
				ListViewItem s=TaggingsList.SelectedItems[0];
				ListViewItem n=null;
				if (e.Type==ScrollEventType.SmallDecrement && s.Index>0)
					n=TaggingsList.Items.Insert(s.Index-1, s.Text);
				if (e.Type==ScrollEventType.SmallIncrement && s.Index<(TaggingsList.Items.Count-1))
					n=TaggingsList.Items.Insert(s.Index+2, s.Text);
			
				if (null!=n)
				{
					// The copy takes the original's id and selection, so repeated clicks keep
					// moving the same tagging.
					n.Tag=s.Tag;
					s.Remove();
					n.Selected=true;
				}
			}
		}

		private void PicRemoveBtn_Click(object sender, System.EventArgs e)
		{
			int i=0;
			// Same shifting-removal loop as for the articles, driven by the list's selected
			// indices.
			while (i<PicList.Items.Count)
			{
				if ( PicList.SelectedIndices.Contains(i) ) PicList.Items.RemoveAt(i);
				else i++;
			}
		}

		private void PicAddBtn_Click(object sender, System.EventArgs e)
		{
			// The pattern text is added as typed; OK stores the list under
			// scan|detectPicsFileNames.
			if (DialogResult.OK == theStringDialog.ShowDialog("New filename pattern", "Type a new file name pattern", ""))
				PicList.Items.Add( theStringDialog.ChosenString );
		}
		#endregion
	}
}
