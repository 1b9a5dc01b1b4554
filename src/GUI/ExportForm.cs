/*
 * Holds part of a Windows Forms window whose left tree menu offers Albums, Tracks, Header &
 * Footer, Format and Layout pages, with General, Images and Fonts & Colors under Layout. The
 * fields keep its controls, the handles returned for several menu items, two preview bitmaps and
 * two groups of integer constants. The constructor runs InitializeComponent first, then fills the
 * tree menu, three context menus and the border-style combo box, and then loads two bitmaps from
 * the executable's folder. Dispose releases those bitmaps and the components container before
 * handing over to the base form.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using Ethos.GUI.Dialogs;

namespace Ethos.GUI
{
	public partial class ExportForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ImageList menuIcons;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label helpLbl;
		/// <summary>
		/// Filled in the constructor with five top-level items and three sub-items under Layout,
		/// each tagged with one of the EV_ values declared below.
		/// </summary>
		private ZTreeView.ZTreeView leftMenu;
		private bool refresh;
		private int picLoad;
		private int currentBgPopup;
		/// <summary>
		/// Loaded with Image.FromFile in the constructor and disposed in Dispose, so this field and
		/// transparentPic hold their files open for as long as the form is alive.
		/// </summary>
		private Image samplePic;
		private Image transparentPic;
		/// <summary>
		/// Allocated in the constructor just before refreshHtmlSamplePics is called.
		/// </summary>
		private ArrayList htmlSamplePics;
		/// <summary>
		/// Field initializers run before the constructor body, so this dialog and theQueryDialog
		/// exist before InitializeComponent is called. One instance of each is kept for the form's
		/// whole lifetime rather than being created on each use.
		/// </summary>
		private WebFontDialog theWebDialog = new WebFontDialog();
		private QueryDialog theQueryDialog = new QueryDialog();
		private int trackFieldsSelectedItem;
		private int albumFieldsSelectedItem;
		/// <summary>
		/// These five fields keep the values returned by leftMenu.AddItem and AddSubItem in the
		/// constructor. Only the Albums and Layout top-level items and the three Layout sub-items
		/// are stored. The results for Tracks, Header &amp; Footer and Format are discarded.
		/// </summary>
		private long albumsMenuIndex;
		private long layoutMenuIndex;
		private long layoutGenMenuIndex;
		private long layoutImgMenuIndex;
		private long layoutFontMenuIndex;
		
		private bool modif;
		private System.Windows.Forms.ProgressBar progressBar;

		/// <summary>
		/// Item i of HFQuickKeywordsPopup is built from hfTags[i] in the constructor, so this array
		/// fixes the menu order. The order is not ascending (HF_EXP_ALBUMS comes before
		/// HF_EXP_TRACKS). Each value is a single bit, so tags can be combined without overlapping.
		/// </summary>
		private long[] hfTags = new long[] { MetaDataManager.HF_ALBUMS, MetaDataManager.HF_TRACKS, MetaDataManager.HF_DURATION,
                MetaDataManager.HF_MB_SIZE, MetaDataManager.HF_GB_SIZE, MetaDataManager.HF_TB_SIZE,
                MetaDataManager.HF_EXP_ALBUMS, MetaDataManager.HF_EXP_TRACKS, MetaDataManager.HF_EXP_DURATION,
                MetaDataManager.HF_EXP_MB_SIZE, MetaDataManager.HF_EXP_GB_SIZE, MetaDataManager.HF_EXP_TB_SIZE };
		private System.Collections.ArrayList selectedTracks;
		private bool considerTracks;
		private System.Windows.Forms.RichTextBox currentBox;
		private System.Windows.Forms.Panel albumPanel;
		private System.Windows.Forms.VScrollBar albumFieldsUd;
		private System.Windows.Forms.Button selInvertBtn;
		private System.Windows.Forms.Button selAllBtn;
		private System.Windows.Forms.CheckedListBox albumList;
		private System.Windows.Forms.Button selQueryBtn;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.SaveFileDialog SaveExportDLG;
		private System.Windows.Forms.SaveFileDialog SaveDLG;
		private System.Windows.Forms.OpenFileDialog LoadDLG;
		private System.Windows.Forms.ContextMenu BgPopup;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.ColorDialog ColorDLG;
		private System.Windows.Forms.FontDialog FontDLG;
		private System.Windows.Forms.ListView albumFieldsList;
		private System.Windows.Forms.ComboBox albumFieldsCb;
		private System.Windows.Forms.Button albumAddFieldBtn;
		private System.Windows.Forms.OpenFileDialog LoadPicDLG;
		private System.Windows.Forms.ContextMenu PicFmtPopup;
        private System.Windows.Forms.ComboBox trackFieldsCb;
        private System.Windows.Forms.ListView trackFieldsList;
        private System.Windows.Forms.Button trackAddFieldBtn;
        private System.Windows.Forms.VScrollBar trackFieldsUd;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ComboBox formatCb;
		private System.Windows.Forms.CheckBox exportTracksChk;
		private System.Windows.Forms.CheckBox withPicsChk;
        private System.Windows.Forms.Panel TXTPanel;
        private System.Windows.Forms.Label label5;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Panel trackPanel;
		private System.Windows.Forms.ContextMenu HFQuickKeywordsPopup;
		private System.Windows.Forms.ContextMenu AlbumQuickKeywordsPopup;
		private System.Windows.Forms.Panel hfPanel;
		private System.Windows.Forms.Button QuickKeywordsFooterBtn;
		private System.Windows.Forms.Button QuickKeywordsHeaderBtn;
		private System.Windows.Forms.RichTextBox FooterEdit;
		private System.Windows.Forms.RichTextBox HeaderEdit;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Panel formatPanel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.RichTextBox albumBannerEdit;
		private System.Windows.Forms.Button albumQuickKeywordBtn;
		private System.Windows.Forms.Button exportBtn;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.GroupBox HeaderBGPicBox;
		private System.Windows.Forms.ComboBox HeaderBgPicLayoutCb;
		private System.Windows.Forms.PictureBox HeaderPreviewPicBox;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.Button HeaderBgPicBtn;
		private System.Windows.Forms.TextBox HeaderBgPicEdit;
		private System.Windows.Forms.GroupBox BodyBGPicBox;
		private System.Windows.Forms.ComboBox BodyBgPicLayoutCb;
		private System.Windows.Forms.PictureBox BodyPreviewPicBox;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.Button BodyBgPicBtn;
		private System.Windows.Forms.TextBox BodyBgPicEdit;
		private System.Windows.Forms.Panel HTMLMultiPanelFonts;
		private System.Windows.Forms.PictureBox AlbumsDetailBGColorBox;
		private System.Windows.Forms.Label AlbumsDetailDataSample;
		private System.Windows.Forms.Button AlbumsDetailDataBtn;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.PictureBox IndexBGColorBox;
		private System.Windows.Forms.PictureBox FooterBGColorBox;
		private System.Windows.Forms.PictureBox HeaderBGColorBox;
		private System.Windows.Forms.PictureBox TracklistBGColorBox;
		private System.Windows.Forms.PictureBox BGColorBox;
		private System.Windows.Forms.Label TracklistDataSample;
		private System.Windows.Forms.Button TracklistDataFontBtn;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label AlbumsDataSample;
		private System.Windows.Forms.Label IndexSample;
		private System.Windows.Forms.Label FooterSample;
		private System.Windows.Forms.Label HeaderSample;
		private System.Windows.Forms.Button FooterFontBtn;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Button AlbumsDataFontBtn;
		private System.Windows.Forms.Button IndexFontBtn;
		private System.Windows.Forms.Button HeaderFontBtn;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Panel PHPPanel;
		private System.Windows.Forms.Label label33;
		private System.Windows.Forms.TextBox dbNameEdit;
		private System.Windows.Forms.TextBox dbPassEdit;
		private System.Windows.Forms.TextBox dbLoginEdit;
		private System.Windows.Forms.TextBox dbHostEdit;
		private System.Windows.Forms.Label label32;
		private System.Windows.Forms.Label label31;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Panel layoutPanel_Images;
		private System.Windows.Forms.Panel layoutPanel_General;
		private System.Windows.Forms.CheckBox SearchBarChk;
		private System.Windows.Forms.Panel CatPanel;
		private System.Windows.Forms.RadioButton CatRB1;
		private System.Windows.Forms.RadioButton CatRB2;
		private System.Windows.Forms.ComboBox CatColorCB;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.CheckBox IndexChk;
		private System.Windows.Forms.Panel HTMLMultiPanelSettings;
		private System.Windows.Forms.CheckBox IndexHeaderChk;
		private System.Windows.Forms.CheckBox IndexFooterChk;
		private System.Windows.Forms.Panel PicPanel1;
		private System.Windows.Forms.CheckBox PicsChk;
		private System.Windows.Forms.Panel PicPanel2;
		private System.Windows.Forms.CheckBox BorderChk;
		private System.Windows.Forms.Button button8;
		private System.Windows.Forms.Label PicFormatLbl;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.NumericUpDown PicHeightUd;
		private System.Windows.Forms.NumericUpDown PicWidthUd;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Panel PicPicPanel;
		private System.Windows.Forms.PictureBox PicPreviewImg;
		private System.Windows.Forms.Panel BorderPanel;
		private System.Windows.Forms.ComboBox PicBorderStyleCB;
		private System.Windows.Forms.PictureBox PicBorderColorBox;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.NumericUpDown PicBorderWidthUd;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Button LoadPresetBtn;
		private System.Windows.Forms.Button SavePresetBtn;
		private System.Windows.Forms.Button articleBusterBtn;
		private System.Windows.Forms.CheckBox articleBusterChk;
		private System.Windows.Forms.Button previewBtn;
		private System.Windows.Forms.Button albumRemoveFieldBtn;
		private System.Windows.Forms.GroupBox trackSortByBox;
		private System.Windows.Forms.GroupBox trackFieldsBox;
		private System.Windows.Forms.Button trackRemoveFieldBtn;
		private System.Windows.Forms.Button toDefaultLayoutGenBtn;
		private System.Windows.Forms.Button toDefaultLayoutFontBtn;
		private System.Windows.Forms.Button toDefaultLayoutImgBtn;
		private System.Windows.Forms.ContextMenu exportPopup;
		private System.Windows.Forms.MenuItem exportMI;
		private System.Windows.Forms.MenuItem exportViewMI;
		/// <summary>
		/// 0xFF is 255, which sets the low eight bits and therefore covers every EV_ flag below (1,
		/// 2, 4, 8, 16, 32 and 64), with bit 128 set but matching no named flag.
		/// </summary>
		public const int EV_ALL = 0xFF;
		private const int EV_ALBUMS = 1;
		private const int EV_TRACKS = 2;
		private const int EV_HF = 4;
		private const int EV_FORMAT = 8;
		/// <summary>
		/// 112 is 16 + 32 + 64, the union of EV_LAYOUT_GENERAL, EV_LAYOUT_IMAGES and
		/// EV_LAYOUT_FONTCOLOR. The Layout parent item's tag therefore overlaps all three of its
		/// sub-items. The other flags are single bits and do not overlap each other.
		/// </summary>
		private const int EV_LAYOUT = 112;
		private const int EV_LAYOUT_GENERAL = 16;
		private const int EV_LAYOUT_IMAGES = 32;
		private const int EV_LAYOUT_FONTCOLOR = 64;

		/// <summary>
		/// These are consecutive, distinct integers from 0 to 6, unlike the EV_ values, so they act
		/// as indices and not as combinable bits.
		/// </summary>
		public const int BG_MAINBODY = 0;
		public const int BG_HEADER = 1;
		public const int BG_FOOTER = 2;
		public const int BG_TRACKLIST = 3;
		public const int BG_ALBUM_HEADER = 4;
		public const int BG_PICBORDER = 5;
		public const int BG_ALTERNATETRACKLIST = 6;
		/// <summary>
		/// Both file names are joined to the directory of Application.ExecutablePath in the
		/// constructor. If either file is missing or cannot be read as an image, Image.FromFile
		/// throws and the form is never constructed.
		/// </summary>
		public const string SAMPLEPIC_FILENAME = "SamplePic.bmp";
		public const string TRANSPARENTPIC_FILENAME = "TransparentPic.bmp";
		private const string STR_QUERYLBL_DEFAULT = "No query active - all tracks selected";
		private System.Windows.Forms.ComboBox dbmsCb;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.RadioButton eraseRB;
		private System.Windows.Forms.RadioButton appendRB;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label captionLbl;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Button trackQueryBtn;
		private System.Windows.Forms.Label trackQueryLbl;
		private System.Windows.Forms.Button trackQueryClearBtn;
		private System.Windows.Forms.CheckBox albumInverse1SortChk;
		private System.Windows.Forms.ComboBox albumSortBy1Cb;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.CheckBox albumInverse2SortChk;
		private System.Windows.Forms.ComboBox albumSortBy2Cb;
		private System.Windows.Forms.CheckBox trackInverse1SortChk;
		private System.Windows.Forms.ComboBox trackSortBy1Cb;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.Label label34;
		private System.Windows.Forms.CheckBox trackInverse2SortChk;
		private System.Windows.Forms.ComboBox trackSortBy2Cb;
        private System.Windows.Forms.PictureBox TracklistAlternateBGColorBox;
        private System.Windows.Forms.Label TracklistAlternateDataSample;
        private System.Windows.Forms.Label label35;
		private System.Windows.Forms.CheckBox trackLeadingZeroesChk;
		private System.Windows.Forms.Panel CSVPanel;
		private System.Windows.Forms.Label label36;
		private System.Windows.Forms.Label label37;
		private System.Windows.Forms.ComboBox CSVFieldSeparatorEdit;
		private System.Windows.Forms.ComboBox CSVFieldDelimiterEdit;
		private System.Windows.Forms.Panel layoutPanel_Fonts;
		
		/// <summary>
		/// The menu, popup and combo box setup below dereferences leftMenu, PicFmtPopup,
		/// HFQuickKeywordsPopup, AlbumQuickKeywordsPopup and PicBorderStyleCB. None of these is
		/// initialized in its declaration, so all of that setup has to come after
		/// InitializeComponent.
		/// </summary>
		public ExportForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			// The track selection starts as an empty list rather than null.
			this.selectedTracks = new System.Collections.ArrayList();
			// The trailing numbers 0 to 4 on the five AddItem calls are icon indices, matching the
			// contrast drawn with NO_ICON for the sub-items. Layout is the only top-level item
			// added with false as its third argument.
			albumsMenuIndex = leftMenu.AddItem( "Albums", EV_ALBUMS, true, 0 );
			leftMenu.AddItem( "Tracks", EV_TRACKS, true, 1 );
			leftMenu.AddItem( "Header & Footer", EV_HF, true, 2 );
			leftMenu.AddItem( "Format", EV_FORMAT, true, 3 );			
			// The returned handle is the parent passed to the three AddSubItem calls that follow,
			// so this assignment must come before them.
			layoutMenuIndex = leftMenu.AddItem( "Layout", EV_LAYOUT, false, 4 );
			// Sub-items are added under layoutMenuIndex with NO_ICON as their last argument, unlike
			// the top-level items, which pass the icons 0 to 4.
			layoutGenMenuIndex = leftMenu.AddSubItem( layoutMenuIndex, "General", EV_LAYOUT_GENERAL, true, ZTreeView.ZTreeView.NO_ICON );			
			layoutImgMenuIndex = leftMenu.AddSubItem( layoutMenuIndex, "Images", EV_LAYOUT_IMAGES, true, ZTreeView.ZTreeView.NO_ICON );
			layoutFontMenuIndex = leftMenu.AddSubItem( layoutMenuIndex, "Fonts & Colors", EV_LAYOUT_FONTCOLOR, true, ZTreeView.ZTreeView.NO_ICON );
			
			// add export picture format choices in the popup menu
			for ( int i = 0; i < ImageFormatHelper.MaxFormats; i++ )
				PicFmtPopup.MenuItems.Add(ImageFormatHelper.GetExtensionFromID(i).ToUpper(),
                                          new System.EventHandler(this.fmtPopupClick));	
										
			// The loop bound is hfTags.Length, so adding a tag to that array adds a menu item
			// without changing this code. Every item shares the quickKeywordPopupClick handler.
			for ( int i = 0; i < hfTags.Length; i++ )
				HFQuickKeywordsPopup.MenuItems.Add(Ethos.Meta.GetHFLabel(hfTags[i]),
                                                   new System.EventHandler(this.quickKeywordPopupClick));
			// The album popup gets one item per AddAlbumsMetaCorresp entry, in array order,
			// labelled through Ethos.Meta.GetLabel. Every item shares the
			// albumQuickKeywordPopupClick handler.
			for ( int i = 0; i < AlbumsMetaCorresp.Length; i++ )
				AlbumQuickKeywordsPopup.MenuItems.Add(Ethos.Meta.GetLabel(AlbumsMetaCorresp[i]),new System.EventHandler(this.albumQuickKeywordPopupClick));
			
			// add border styles in combobox
			for ( int i = 0; i < 8; i++ )
				PicBorderStyleCB.Items.Add( CSSManager.borderCodes[i] );
				
			// load sample picture for preview purposes
			string sampleFile = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + Path.DirectorySeparatorChar + SAMPLEPIC_FILENAME;
            // The path is built by plain concatenation with Path.DirectorySeparatorChar. For
            // example, an executable at dir/app.exe gives dir/TransparentPic.bmp.
            string transPicFile = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + Path.DirectorySeparatorChar + TRANSPARENTPIC_FILENAME;
            // Image.FromFile keeps the source file locked until the Image is disposed. That lock
            // is released for both bitmaps in Dispose.
            samplePic = Image.FromFile( sampleFile );
            transparentPic = Image.FromFile( transPicFile );
			// The list is allocated immediately before refreshHtmlSamplePics is called, so it is
			// already non-null when that call runs.
			htmlSamplePics = new ArrayList();
			refreshHtmlSamplePics();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container and the sample pictures are released only on the explicit
			// disposing path. base.Dispose runs in both cases.
			if( disposing )
			{
				// The null check lets Dispose proceed even when no components container was ever
				// assigned.
				if(components != null)
				components.Dispose();
				// Both bitmaps are disposed without a null check. This relies on the constructor
				// having loaded them both, which it does before it returns.
				samplePic.Dispose();
				transparentPic.Dispose();
			}
			// The form's own resources are released first, and the base Form cleanup comes last.
			base.Dispose( disposing );
		}
	}
}
