/*
 * Copies the export page controls into Settings, the catalog header and footer, and the shared CSS
 * object, and handles the page's click and selection events. toConfig reads the stored export type
 * to pick the key prefix for the field lists, then stores the type chosen in formatCb, and its
 * later per-format switches use that new type. formatCb_SelectedIndexChanged pairs toConfig with
 * fromConfig, so a format switch saves the page before loading the new format. DrawBGPic paints
 * background previews, refreshHtmlSamplePics caches one per layout in htmlSamplePics, and
 * updatePreviewPic shows one by index. Buttons set currentBox, currentBgPopup or picLoad before
 * showing the popup or dialog whose handler reads them.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using Ethos;
using Ethos.Config;
using Ethos.GUI.Dialogs;
using static Ethos.Ethos;

namespace Ethos.GUI
{
  public partial class ExportForm : System.Windows.Forms.Form {

    /// <summary>
    /// Writes every page setting in a fixed order. The first switch reads the type stored before
    /// this call, so both field lists are saved under the format the page was showing. The second
    /// switch overwrites the type from formatCb, and every later read of export|type sees the new
    /// value.
    /// </summary>
    private void toConfig() {
      // If the stored type matches none of the six cases, pfx stays empty and the lists go to keys
      // such as "export||albumMeta".
      string pfx = "";
      switch ( Settings.GetInt32("export|type") ) {
        case ExportManager.TYPE_TEXT:
          pfx = "txt";
          break;
        case ExportManager.TYPE_HTMLMONO:
          pfx = "htmlMono";
          break;
        case ExportManager.TYPE_HTMLMULTI:
          pfx = "htmlMulti";
          break;
        case ExportManager.TYPE_PHP:
          pfx = "php";
          break;
        case ExportManager.TYPE_XML:
          pfx = "xml";
          break;
        case ExportManager.TYPE_CSV:
          pfx = "csv";
          break;
      }

      // formatCb indexes map one-to-one to export types in this order: txt, htmlMono, htmlMulti,
      // php, xml, csv. Reordering the combo items without changing this switch stores the
      // wrong type.
      switch ( formatCb.SelectedIndex ) {
        case 0:
          Settings.SetParameter( "export|type", ExportManager.TYPE_TEXT );
          break;
        case 1:
          Settings.SetParameter( "export|type", ExportManager.TYPE_HTMLMONO );
          break;
        case 2:
          Settings.SetParameter( "export|type", ExportManager.TYPE_HTMLMULTI );
          break;
        case 3:
          Settings.SetParameter( "export|type", ExportManager.TYPE_PHP );
          break;
        case 4:
          Settings.SetParameter( "export|type", ExportManager.TYPE_XML );
          break;
        case 5:
          Settings.SetParameter( "export|type", ExportManager.TYPE_CSV );
          break;
      }

      // Builds a bit mask of the album fields. For each list item, every meta ID whose name occurs
      // anywhere in the item text is ORed in. For example, items naming the metas with IDs 2 and 8
      // give attr = 10. Because it is a substring test, one item can set several bits.
      long attr = 0L;
      for ( int i = 0; i < albumFieldsList.Items.Count; i++ )
        foreach ( long num in Ethos.Meta )
          if ( albumFieldsList.Items[i].Text.IndexOf( Ethos.Meta.GetMeta(num) ) > -1 )
            attr |= num;

      // The item texts are saved in list order exactly as shown, including any label edits made
      // after BeginEdit.
      ArrayList fields = new ArrayList();
      foreach ( System.Windows.Forms.ListViewItem item in albumFieldsList.Items )
        fields.Add(item.Text);

      Settings.SetParameter( "export|" + pfx + "|albumMeta", fields );
      Settings.SetParameter( "export|meta|albumsAttributes", attr );

      // The first sort combo has no blank entry, so its index maps straight into
      // AlbumsMetaCorresp.
      Settings.SetParameter( "export|meta|albumsSortBy1", AlbumsMetaCorresp[albumSortBy1Cb.SelectedIndex] );
      // Index 0 of the second sort combo means no second key and is stored as -1. Other entries
      // sit one slot later than in AlbumsMetaCorresp, so index 3 maps to AlbumsMetaCorresp[2].
      if ( albumSortBy2Cb.SelectedIndex > 0 )
        Settings.SetParameter( "export|meta|albumsSortBy2", AlbumsMetaCorresp[albumSortBy2Cb.SelectedIndex - 1] );
      else
        Settings.SetParameter( "export|meta|albumsSortBy2", -1 );
      Settings.SetParameter( "export|meta|albumsInverse1", albumInverse1SortChk.Checked );
      Settings.SetParameter( "export|meta|albumsInverse2", albumInverse2SortChk.Checked );
      Settings.SetParameter( "export|meta|useArticleBuster", articleBusterChk.Checked );

      Settings.SetParameter( "export|exportTracks", exportTracksChk.Checked );
      
      // The mask is reset before the track fields are scanned, so album bits do not carry into
      // tracksAttributes.
      attr = 0L;
      for ( int i = 0; i < trackFieldsList.Items.Count; i++ )
        foreach ( long num in Ethos.Meta )
          if ( trackFieldsList.Items[i].Text.IndexOf( Ethos.Meta.GetMeta(num) ) > -1 )
            attr |= num;
      fields = new ArrayList();
      foreach ( System.Windows.Forms.ListViewItem item in trackFieldsList.Items )
        fields.Add(item.Text);

      Settings.SetParameter( "export|" + pfx + "|trackMeta", fields );
      Settings.SetParameter( "export|meta|tracksAttributes", attr );

      // The track sort combos use the same layout as the album ones: a direct index for key 1, and
      // for key 2 a blank entry at 0 stored as -1.
      Settings.SetParameter( "export|meta|tracksSortBy1", TracksMetaCorresp[trackSortBy1Cb.SelectedIndex] );
      if ( trackSortBy2Cb.SelectedIndex > 0 )
        Settings.SetParameter( "export|meta|tracksSortBy2", TracksMetaCorresp[trackSortBy2Cb.SelectedIndex - 1] );
      else
        Settings.SetParameter( "export|meta|tracksSortBy2", -1 );
      Settings.SetParameter( "export|meta|tracksInverse1", trackInverse1SortChk.Checked );
      Settings.SetParameter( "export|meta|tracksInverse2", trackInverse2SortChk.Checked );
      Settings.SetParameter( "export|meta|tracksNumLeadingZeroes", trackLeadingZeroesChk.Checked );


      // The header and footer are kept on the catalog, not in Settings. The old contents are
      // cleared first, then each text box line becomes one entry.
      Ethos.TheCatalog.Header.Clear();
      foreach ( string line in HeaderEdit.Lines )
        Ethos.TheCatalog.Header.Add(line);

      Ethos.TheCatalog.Footer.Clear();
      foreach ( string line in FooterEdit.Lines )
        Ethos.TheCatalog.Footer.Add(line);

      // A '\n' is appended after every line, so the lines "a" and "b" become "a\nb\n", and an
      // empty box gives "".
      string banner = "";
      foreach ( string line in albumBannerEdit.Lines )
        banner += line + '\n';

      Settings.SetParameter( "export|txt|albumBanner", banner );
      // The database and CSV values are stored on every call, whatever format is selected. The
      // text is saved as typed, without trimming.
      Settings.SetParameter( "export|php|dbHost", dbHostEdit.Text );
      Settings.SetParameter( "export|php|dbLogin", dbLoginEdit.Text );
      Settings.SetParameter( "export|php|dbPassword", dbPassEdit.Text );
      Settings.SetParameter( "export|php|dbName", dbNameEdit.Text );
      Settings.SetParameter( "export|php|dbms", dbmsCb.SelectedIndex );

      // Any state other than appendRB checked is saved as Replace.
      if ( appendRB.Checked )
        Settings.SetParameter( "export|php|sqlMode", (int) PHPSQLMode.Append );
      else
        Settings.SetParameter( "export|php|sqlMode", (int) PHPSQLMode.Replace );

      Settings.SetParameter( "export|csv|fieldSeparator", CSVFieldSeparatorEdit.Text );
      Settings.SetParameter( "export|csv|fieldDelimiter", CSVFieldDelimiterEdit.Text );

      // CSS is updated in place, not through Settings. Each CSS assignment below takes effect
      // immediately on that object.
      CSS.CategoriesColorMode = CatColorCB.SelectedIndex;

      // Index marks and the category-name flag are stored only for the two HTML types and PHP,
      // under the newly selected type. For other types those keys are left as they were. The flag
      // is true when CatRB2 is the checked option.
      switch ( Settings.GetInt32("export|type") ) {
        case ExportManager.TYPE_HTMLMONO:
          Settings.SetParameter( "export|htmlMono|indexMarks", IndexChk.Checked );
          Settings.SetParameter( "export|htmlMono|displayCatNames", CatRB2.Checked );
          break;
        case ExportManager.TYPE_HTMLMULTI:
          Settings.SetParameter( "export|htmlMulti|indexMarks", IndexChk.Checked );
          Settings.SetParameter( "export|htmlMulti|displayCatNames", CatRB2.Checked );
          break;
        case ExportManager.TYPE_PHP:
          Settings.SetParameter( "export|php|indexMarks", IndexChk.Checked );
          Settings.SetParameter( "export|php|displayCatNames", CatRB2.Checked );
          break;
      }

      // These keys are written for htmlMulti and php on every call, even when another format is
      // selected.
      Ethos.Settings.SetParameter("export|htmlMulti|headerOnMainOnly", IndexHeaderChk.Checked);
      Ethos.Settings.SetParameter("export|htmlMulti|footerOnMainOnly", IndexFooterChk.Checked);
      Ethos.Settings.SetParameter("export|php|headerOnMainOnly", IndexHeaderChk.Checked);
      Ethos.Settings.SetParameter("export|php|footerOnMainOnly", IndexFooterChk.Checked);
      Ethos.Settings.SetParameter("export|php|doSearchBar", SearchBarChk.Checked);

      // albumPics is true only when both PicsChk and withPicsChk are checked.
      switch ( Settings.GetInt32("export|type") ) {
        case ExportManager.TYPE_HTMLMONO:
          Settings.SetParameter( "export|htmlMono|albumPics", PicsChk.Checked && withPicsChk.Checked );
          break;
        case ExportManager.TYPE_HTMLMULTI:
          Settings.SetParameter( "export|htmlMulti|albumPics", PicsChk.Checked && withPicsChk.Checked );
          break;
        case ExportManager.TYPE_PHP:
          Settings.SetParameter( "export|php|albumPics", PicsChk.Checked && withPicsChk.Checked );
          break;
      }

      // Size, format and border are saved only while PicsChk is checked. Otherwise the earlier
      // stored values remain.
      if ( PicsChk.Checked == true ) {
        switch ( Settings.GetInt32("export|type") ) {
          case ExportManager.TYPE_HTMLMONO:
            Settings.SetParameter( "export|htmlMono|albumPicWidth", PicWidthUd.Value );
            Settings.SetParameter( "export|htmlMono|albumPicHeight", PicHeightUd.Value );
            // The Tag holds the position of the chosen format menu item, as set by fmtPopupClick.
            Settings.SetParameter( "export|htmlMono|albumPicFormat", PicFormatLbl.Tag );
            Settings.SetParameter( "export|htmlMono|picsBorder", BorderChk.Checked );
            break;
          case ExportManager.TYPE_HTMLMULTI:
            Settings.SetParameter( "export|htmlMulti|albumPicWidth", PicWidthUd.Value );
            Settings.SetParameter( "export|htmlMulti|albumPicHeight", PicHeightUd.Value );
            Settings.SetParameter( "export|htmlMulti|albumPicFormat", PicFormatLbl.Tag );
            Settings.SetParameter( "export|htmlMulti|picsBorder", BorderChk.Checked );
            break;
          case ExportManager.TYPE_PHP:
            Settings.SetParameter( "export|php|albumPicWidth", PicWidthUd.Value );
            Settings.SetParameter( "export|php|albumPicHeight", PicHeightUd.Value );
            Settings.SetParameter( "export|php|albumPicFormat", PicFormatLbl.Tag );
            Settings.SetParameter( "export|php|picsBorder", BorderChk.Checked );
            break;
        }
        // The border style goes into CSS only when both PicsChk and BorderChk are checked.
        if ( BorderChk.Checked == true ) {
          CSS.PicBorderColor = PicBorderColorBox.BackColor;
          // The decimal up-down value is floored to whole pixels, so 2.7 becomes 2.
          CSS.PicBorderWidth = (int)Math.Floor((double)PicBorderWidthUd.Value);
          CSS.PicBorderStyle = PicBorderStyleCB.SelectedIndex;
        }
      }

      // withoutPics is the inverse of withPicsChk and is stored whatever the state of PicsChk.
      switch ( Settings.GetInt32("export|type") ) {
        case ExportManager.TYPE_HTMLMONO:
          Settings.SetParameter( "export|htmlMono|withoutPics", !withPicsChk.Checked );
          break;
        case ExportManager.TYPE_HTMLMULTI:
          Settings.SetParameter( "export|htmlMulti|withoutPics", !withPicsChk.Checked );
          break;
        case ExportManager.TYPE_PHP:
          Settings.SetParameter( "export|php|withoutPics", !withPicsChk.Checked );
          break;
      }

      // Background colours are read from the swatch boxes' BackColor, which the colour popups and
      // dialogs set.
      CSS.BGColor               = BGColorBox.BackColor;
      CSS.IndexBGColor          = IndexBGColorBox.BackColor;
      CSS.TracklistBGColor      = TracklistBGColorBox.BackColor;
      CSS.TracklistAlternateBGColor = TracklistAlternateBGColorBox.BackColor;
      CSS.HeaderBGColor         = HeaderBGColorBox.BackColor;
      CSS.FooterBGColor         = FooterBGColorBox.BackColor;

      // Fonts and colours are taken from the sample labels, which HeaderFontBtn_Click updates
      // after the font dialog.
      CSS.MainColor             = AlbumsDataSample.ForeColor;
      CSS.MainFont              = AlbumsDataSample.Font;
      CSS.HeaderColor           = HeaderSample.ForeColor;
      CSS.HeaderFont            = HeaderSample.Font;
      CSS.FooterColor           = FooterSample.ForeColor;
      CSS.FooterFont            = FooterSample.Font;
      CSS.IndexColor            = IndexSample.ForeColor;
      CSS.IndexFont             = IndexSample.Font;
      CSS.TracklistColor        = TracklistDataSample.ForeColor;
      CSS.TracklistFont         = TracklistDataSample.Font;
      CSS.AlbumDetailColor      = AlbumsDetailDataSample.ForeColor;
      CSS.AlbumDetailFont       = AlbumsDetailDataSample.Font;

      CSS.MainBGPic             = BodyBgPicEdit.Text.Trim();
      CSS.MainBGPicLayout       = BodyBgPicLayoutCb.SelectedIndex;
      CSS.HeaderBGPic           = HeaderBgPicEdit.Text.Trim();
      CSS.HeaderBGPicLayout     = HeaderBgPicLayoutCb.SelectedIndex;
      // An area counts as transparent when its swatch box holds any Image. The image is only a
      // marker here and its content is not used.
      CSS.HeaderTransparent     = HeaderBGColorBox.Image != null;
      CSS.FooterTransparent     = FooterBGColorBox.Image != null;
      CSS.TrackListTransparent  = TracklistBGColorBox.Image != null;
      CSS.TrackListAlternateTransparent = TracklistAlternateBGColorBox.Image != null;
      CSS.AlbumDetailTransparent= AlbumsDetailBGColorBox.Image != null;
      
      // This reload runs last, after every Settings value above has been written, using the type
      // just chosen.
      Ethos.Meta.RetrieveConfig( Settings.GetInt32("export|type"), MetaDataManager.EN_ALL );
    }

    /// <summary>
    /// Finds which menu item raised the click by comparing it with each item. The label shows the
    /// item text, and Tag keeps its position, which toConfig saves as albumPicFormat. Reordering
    /// the menu therefore changes what the saved numbers mean.
    /// </summary>
    private void fmtPopupClick(object sender, System.EventArgs e) {
      foreach ( System.Windows.Forms.MenuItem item in PicFmtPopup.MenuItems )
        if ( sender.Equals(item) ) {
          PicFormatLbl.Text = item.Text;
          PicFormatLbl.Tag = item.Index;
          break;
        }
    }

    /// <summary>
    /// Paints a square whose side is BodyPreviewPicBox.Height, filled with the main background
    /// colour. It then draws samplePic at half that size according to layoutType. Values outside 0
    /// to 4 leave only the fill.
    /// </summary>
    private void DrawBGPic(int layoutType, Graphics g) {
      Rectangle rect;
      int size = BodyPreviewPicBox.Height;

      using ( Brush bgBrush = new SolidBrush(BGColorBox.BackColor) )
        g.FillRectangle( bgBrush, 0, 0, size, size );
      switch ( layoutType ) {
        case 1: //center
          // With size 64 the centred copy is the 32x32 square at (16,16).
          rect = new Rectangle( size/4, size/4, size/2, size/2 );
          g.DrawImage( samplePic, rect );
          break;
        case 0: //tile
          // Four copies walk clockwise from the top-left corner. With size 64 they land at (0,0),
          // (32,0), (32,32) and (0,32).
          rect = new Rectangle( 0, 0, size/2, size/2 );
          g.DrawImage( samplePic, rect );
          rect.Offset( size/2, 0 );
          g.DrawImage( samplePic, rect );
          rect.Offset( 0, size/2 );
          g.DrawImage( samplePic, rect );
          rect.Offset( -size/2, 0 );
          g.DrawImage( samplePic, rect );
          break;
        case 2: //top left
          // Layouts 2 to 4 draw two stacked copies in one column, at the left edge, in the middle
          // and at the right edge respectively.
          rect = new Rectangle( 0, 0, size/2, size/2 );
          g.DrawImage( samplePic, rect );
          rect.Offset( 0, size/2 );
          g.DrawImage( samplePic, rect );
          break;
        case 3: //center top
          rect = new Rectangle( size/4, 0, size/2, size/2 );
          g.DrawImage( samplePic, rect );
          rect.Offset( 0, size/2 );
          g.DrawImage( samplePic, rect );
          break;
        case 4: //top right
          rect = new Rectangle( size/2, 0, size/2, size/2 );
          g.DrawImage( samplePic, rect );
          rect.Offset( 0, size/2 );
          g.DrawImage( samplePic, rect );
          break;
      }
    }

    /// <summary>
    /// Rebuilds the preview cache. Each entry is a clone of samplePic used as a canvas and drawn
    /// over with DrawBGPic. Entries are added in layout order 0 to 4, so position in htmlSamplePics
    /// equals the layout code that updatePreviewPic receives.
    /// </summary>
    private void refreshHtmlSamplePics() {
      htmlSamplePics.Clear();

      Image img;

      img = (Image)samplePic.Clone();
      using ( Graphics g = Graphics.FromImage(img) )
        DrawBGPic( 0, g );
      htmlSamplePics.Add(img);
      
      img = (Image)samplePic.Clone();
      using ( Graphics g = Graphics.FromImage(img) )
        DrawBGPic( 1, g );
      htmlSamplePics.Add(img);
      
      img = (Image)samplePic.Clone();
      using ( Graphics g = Graphics.FromImage(img) )
        DrawBGPic( 2, g );
      htmlSamplePics.Add(img);

      img = (Image)samplePic.Clone();
      using ( Graphics g = Graphics.FromImage(img) )
        DrawBGPic( 3, g );
      htmlSamplePics.Add(img);

      img = (Image)samplePic.Clone();
      using ( Graphics g = Graphics.FromImage(img) )
        DrawBGPic( 4, g );
      htmlSamplePics.Add(img);
    }

    /// <summary>
    /// Only the main body and header previews exist. Other area types are ignored. index must be 0
    /// to 4, otherwise the ArrayList indexer throws.
    /// </summary>
    private void updatePreviewPic( int type, int index ) {
      switch ( type ) {
        case BG_MAINBODY:
          BodyPreviewPicBox.Image = (Image)htmlSamplePics[index];
          break;
        case BG_HEADER:
          HeaderPreviewPicBox.Image = (Image)htmlSamplePics[index];
          break;
      }
    }

    /// <summary>
    /// Shows the one panel whose event ID matches and hides the others. An ID of -1 is ignored, and
    /// any unmatched ID hides all seven panels.
    /// </summary>
    private void leftMenu_OnItemClicked( int ID ) {
      if ( ID != -1 ) {
        albumPanel.Visible = ID == EV_ALBUMS;
        trackPanel.Visible = ID == EV_TRACKS;
        hfPanel.Visible = ID == EV_HF;
        formatPanel.Visible = ID == EV_FORMAT;
        layoutPanel_Fonts.Visible = ID == EV_LAYOUT_FONTCOLOR;
        layoutPanel_General.Visible = ID == EV_LAYOUT_GENERAL;
        layoutPanel_Images.Visible = ID == EV_LAYOUT_IMAGES;
        // The category panel on the general layout page is shown only for HTML and PHP, and only
        // when an album field contains the name of meta ID_CAT. For txt and xml it stays hidden
        // because of the reset just below.
        if ( ID == EV_LAYOUT_GENERAL ) {
          CatPanel.Visible = false;
          bool groupingCat = false;
          // This uses the same substring test as toConfig, looking for the category meta name
          // inside any album field text.
          for ( int i = 0; i < albumFieldsList.Items.Count; i++ )
            if ( albumFieldsList.Items[i].Text.IndexOf( Ethos.Meta.GetMeta(MetaDataManager.ID_CAT) ) > -1 ) {
              groupingCat = true;
              break;
            }
          switch ( Ethos.Settings.GetInt32("export|type") ) {
            case ExportManager.TYPE_CSV: CatPanel.Visible = false; break;
            case ExportManager.TYPE_HTMLMONO: CatPanel.Visible = groupingCat; break;
            case ExportManager.TYPE_HTMLMULTI: CatPanel.Visible = groupingCat; break;
            case ExportManager.TYPE_PHP: CatPanel.Visible = groupingCat; break;
          }
        }
        // The format page re-runs refreshDataMode every time it is shown.
        if ( ID == EV_FORMAT ) {
          refreshDataMode();
        }
      }
    }

    /// <summary>
    /// Starts a label edit on the first click of a row and records its index. Further clicks on
    /// that same row do nothing until another row has been clicked.
    /// </summary>
    private void trackFieldsList_Click(object sender, System.EventArgs e)
    {
      if ( trackFieldsList.SelectedItems.Count > 0 )
        if ( trackFieldsSelectedItem != trackFieldsList.SelectedIndices[0] ) {
          trackFieldsList.SelectedItems[0].BeginEdit();
          trackFieldsSelectedItem = trackFieldsList.SelectedIndices[0];
        }
    }

    /// <summary>
    /// Works the same way for the album field list, with its own stored index.
    /// </summary>
    private void albumFieldsList_Click(object sender, System.EventArgs e)
    {
      if ( albumFieldsList.SelectedItems.Count > 0 )
        if ( albumFieldsSelectedItem != albumFieldsList.SelectedIndices[0] ) {
          albumFieldsList.SelectedItems[0].BeginEdit();
          albumFieldsSelectedItem = albumFieldsList.SelectedIndices[0];
        }
    }

    /// <summary>
    /// The menu position selects the tag in hfTags. Its header/footer keyword text, followed by a
    /// space, is appended to whichever box currentBox points at, and that box regains focus.
    /// </summary>
    private void quickKeywordPopupClick(object sender, System.EventArgs e) {
      foreach ( MenuItem item in HFQuickKeywordsPopup.MenuItems )
        if ( sender.Equals(item) ) {
          currentBox.AppendText( Ethos.Meta.GetHFMeta(hfTags[item.Index]) + " " );
          currentBox.Focus();
          break;
        }
    }

    /// <summary>
    /// Each quick-keyword button sets currentBox before showing its popup just below itself, so the
    /// popup handler writes into the matching box.
    /// </summary>
    private void QuickKeywordsHeaderBtn_Click(object sender, EventArgs e) {
      currentBox = HeaderEdit;
      HFQuickKeywordsPopup.Show( QuickKeywordsHeaderBtn, new Point(0, QuickKeywordsHeaderBtn.Height) );
    }
    private void QuickKeywordsFooterBtn_Click(object sender, EventArgs e) {
      currentBox = FooterEdit;
      HFQuickKeywordsPopup.Show( QuickKeywordsFooterBtn, new Point(0, QuickKeywordsFooterBtn.Height) );
    }

    private void albumQuickKeywordBtn_Click(object sender, EventArgs e) {
      currentBox = albumBannerEdit;
      AlbumQuickKeywordsPopup.Show( albumQuickKeywordBtn, new Point(0, albumQuickKeywordBtn.Height) );
    }

    /// <summary>
    /// Album keyword items map by position into AlbumsMetaCorresp. They insert plain meta names
    /// (GetMeta, not GetHFMeta) into the album banner.
    /// </summary>
    private void albumQuickKeywordPopupClick(object sender, System.EventArgs e) {
      foreach ( MenuItem item in AlbumQuickKeywordsPopup.MenuItems )
        if ( sender.Equals(item) ) {
          currentBox.AppendText( Ethos.Meta.GetMeta(AlbumsMetaCorresp[item.Index]) + " " );
          currentBox.Focus();
          break;
        }
    }

    private void formatCb_SelectedIndexChanged(object sender, System.EventArgs e) {
      // While refresh is true the selection change is ignored.
      if ( !refresh ) {
        // toConfig writes the page back under the old format and stores the new one, whose field
        // lists are then loaded; the album checks are kept across the reload.
        ArrayList checkedAlbums = new ArrayList( albumList.CheckedIndices );
        toConfig();
        fromConfig( EV_ALBUMS | EV_TRACKS | EV_FORMAT | EV_LAYOUT );
        foreach ( int i in checkedAlbums )
          albumList.SetItemChecked( i, true );
      }
    }
    /// <summary>
    /// Export stays enabled only while at least one album is checked and at least one album field
    /// is listed.
    /// </summary>
    private void selAllBtn_Click(object sender, System.EventArgs e) {
      for ( int i = 0; i < albumList.Items.Count; i++ )
        albumList.SetItemChecked( i, true );
      exportBtn.Enabled = albumList.CheckedIndices.Count > 0 && albumFieldsList.Items.Count > 0;
    }

    private void selInvertBtn_Click(object sender, System.EventArgs e) {
      for ( int i = 0; i < albumList.Items.Count; i++ ) {
        bool chk = albumList.GetItemChecked(i);
        albumList.SetItemChecked( i, !chk );
      }
      exportBtn.Enabled = albumList.CheckedIndices.Count > 0 && albumFieldsList.Items.Count > 0;
    }

    /// <summary>
    /// Offers every catalog album to the query dialog. On OK it clears the selected tracks and sets
    /// each albumList row to checked or unchecked by matching IDs against the result.
    /// </summary>
    private void selQueryBtn_Click(object sender, System.EventArgs e) {

      ArrayList albums = new ArrayList();
      foreach ( Album album in Ethos.TheCatalog )
        albums.Add(album);
      theQueryDialog.SetAlbumsList(albums);
      theQueryDialog.SetMode(QueryDialog.QM_ALBUMS);
      if ( DialogResult.OK == theQueryDialog.ShowDialog() ) {
        // Rows are addressed by a counter that follows catalog enumeration, so albumList must list
        // albums in that same order. For example, with three albums and only the second selected,
        // the rows become unchecked, checked, unchecked.
        int i = 0;
        resetSelectedTracks();
        ArrayList selected = theQueryDialog.GetSelectedEntities();
        foreach ( Album album in Ethos.TheCatalog ) {
          bool match = false;
          foreach ( Album alb in selected )
            if ( album.ID == alb.ID ) {
              match = true;
              break;
            }
          albumList.SetItemChecked( i, match );
          i++;
        }
        // This test uses the size of the query result, not the count of checked rows.
        exportBtn.Enabled = selected.Count > 0 && albumFieldsList.Items.Count > 0;
      }
    }


    private void articleBusterBtn_Click(object sender, EventArgs e) {
      // Opens the settings window on its acquisition page.
      Ethos.ShowSettings( SettingsForm.TI_ACQUISITION );
    }

    private void albumAddFieldBtn_Click(object sender, System.EventArgs e) {
      // Appends the display name of the chosen meta. The same field can be added more than once.
      albumFieldsList.Items.Add( Ethos.Meta.GetMeta( AlbumsMetaCorresp[albumFieldsCb.SelectedIndex] ) );
      exportBtn.Enabled = albumList.CheckedIndices.Count > 0 && albumFieldsList.Items.Count > 0;
    }

    private void albumRemoveFieldBtn_Click(object sender, System.EventArgs e) {
      // Only the first selected item is removed. The export button is re-checked either way.
      if ( albumFieldsList.SelectedItems.Count > 0 )
        albumFieldsList.Items.Remove( albumFieldsList.SelectedItems[0] );
      exportBtn.Enabled = albumList.CheckedIndices.Count > 0 && albumFieldsList.Items.Count > 0;
    }
    
    /// <summary>
    /// Shared by both field up-down controls, with the sender choosing the list. A move inserts a
    /// copy of the text at the new place, removes the original and selects the copy. Only the text
    /// is carried over.
    /// </summary>
    private void albumFieldsUd_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e) {
      ListView list = null;
      if ( sender.Equals(albumFieldsUd) )
        list = albumFieldsList;
      if ( sender.Equals(trackFieldsUd) )
        list = trackFieldsList;
      if ( list != null )
        if ( list.SelectedItems.Count > 0 ) {
          ListViewItem item = list.SelectedItems[0];
          ListViewItem clon = null;
          // Moving up inserts at Index-1, ahead of the original, and the original is then removed
          // by reference.
          if ( ScrollEventType.SmallDecrement == e.Type ) //UP
            if ( item.Index > 0 )
              clon = list.Items.Insert( item.Index - 1, item.Text );
          // Moving down inserts at Index+2 because the original still occupies its slot. For
          // [a,X,c,d], the copy goes to 3, giving [a,X,c,X',d], and removing X leaves [a,c,X',d].
          // The last item cannot move down and the first cannot move up.
          if ( ScrollEventType.SmallIncrement == e.Type ) //DOWN
            if ( item.Index < list.Items.Count - 1 )
              clon = list.Items.Insert( item.Index + 2, item.Text );
          if ( clon != null ) {
            item.Remove();
            clon.Selected = true;
          }
        }
    }

    /// <summary>
    /// Enables the track field and sort boxes only while tracks are to be exported. toConfig stores
    /// the check itself.
    /// </summary>
    private void exportTracksChk_Click(object sender, System.EventArgs e) {
      trackFieldsBox.Enabled = exportTracksChk.Checked;
      trackSortByBox.Enabled = exportTracksChk.Checked;
    }

    /// <summary>
    /// Adding or removing track fields leaves the export button alone, since its state depends only
    /// on albums and album fields.
    /// </summary>
    private void trackAddFieldBtn_Click(object sender, System.EventArgs e) {
      trackFieldsList.Items.Add( Ethos.Meta.GetMeta( TracksMetaCorresp[trackFieldsCb.SelectedIndex] ) );
    }

    private void trackRemoveFieldBtn_Click(object sender, System.EventArgs e) {
      if ( trackFieldsList.SelectedItems.Count > 0 )
        trackFieldsList.Items.Remove( trackFieldsList.SelectedItems[0] );
    }

    /// <summary>
    /// Resets layout settings for the format chosen in formatCb and stores that type. For the HTML
    /// types and PHP, the css branch is reset and CSS is reloaded from it. Then the whole branch
    /// for that format is reset and only the layout controls are reloaded. If no format is
    /// selected, pfx stays "export|".
    /// </summary>
    private void toDefaultLayoutGenBtn_Click(object sender, EventArgs e) {
      string pfx = "export|";
      switch ( formatCb.SelectedIndex ) {
        case 0:
          Settings.SetParameter( "export|type", ExportManager.TYPE_TEXT );
          pfx += "txt";
          break;
        case 1:
          Settings.SetParameter( "export|type", ExportManager.TYPE_HTMLMONO );
          pfx += "htmlMono";
          Settings.SetToDefault( "export|htmlMono|css", SettingsManager.DEF_RECURSIVE );
          CSS.RetrieveConfig( ExportManager.TYPE_HTMLMONO );
          break;
        case 2:
          Settings.SetParameter( "export|type", ExportManager.TYPE_HTMLMULTI );
          pfx += "htmlMulti";
          Settings.SetToDefault( "export|htmlMulti|css", SettingsManager.DEF_RECURSIVE );
          CSS.RetrieveConfig( ExportManager.TYPE_HTMLMULTI );
          break;
        case 3:
          Settings.SetParameter( "export|type", ExportManager.TYPE_PHP );
          pfx += "php";
          Settings.SetToDefault( "export|php|css", SettingsManager.DEF_RECURSIVE );
          CSS.RetrieveConfig( ExportManager.TYPE_PHP );
          break;
        case 4:
          Settings.SetParameter( "export|type", ExportManager.TYPE_XML );
          pfx += "xml";
          break;
        case 5:
          Settings.SetParameter( "export|type", ExportManager.TYPE_CSV );
          pfx += "csv";
          break;
      }
      Settings.SetToDefault( pfx, SettingsManager.DEF_RECURSIVE );
      fromConfig( EV_LAYOUT );
    }

    /// <summary>
    /// Shared by the six font buttons. The dialog is preloaded with the matching sample's font and
    /// colour, and on OK they are written back. Cancel changes nothing. toConfig later copies the
    /// samples into CSS.
    /// </summary>
    private void HeaderFontBtn_Click(object sender, System.EventArgs e) {
      
      if ( sender.Equals(HeaderFontBtn) ) {
        theWebDialog.ChosenFont = HeaderSample.Font;
        theWebDialog.ChosenColor = HeaderSample.ForeColor;
      }

      if ( sender.Equals(FooterFontBtn) ) {
        theWebDialog.ChosenFont = FooterSample.Font;
        theWebDialog.ChosenColor = FooterSample.ForeColor;
      }

      if ( sender.Equals(IndexFontBtn) ) {
        theWebDialog.ChosenFont = IndexSample.Font;
        theWebDialog.ChosenColor = IndexSample.ForeColor;
      }

      if ( sender.Equals(AlbumsDataFontBtn) ) {
        theWebDialog.ChosenFont = AlbumsDataSample.Font;
        theWebDialog.ChosenColor = AlbumsDataSample.ForeColor;
      }

      if ( sender.Equals(TracklistDataFontBtn) ) {
        theWebDialog.ChosenFont = TracklistDataSample.Font;
        theWebDialog.ChosenColor = TracklistDataSample.ForeColor;
      }

      if ( sender.Equals(AlbumsDetailDataBtn) ) {
        theWebDialog.ChosenFont = AlbumsDetailDataSample.Font;
        theWebDialog.ChosenColor = AlbumsDetailDataSample.ForeColor;
      }

      if ( DialogResult.OK == theWebDialog.ShowDialog() ) {

        if ( sender.Equals(HeaderFontBtn) ) {
          HeaderSample.Font = theWebDialog.ChosenFont;
          HeaderSample.ForeColor = theWebDialog.ChosenColor;
        }

        if ( sender.Equals(FooterFontBtn) ) {
          FooterSample.Font = theWebDialog.ChosenFont;
          FooterSample.ForeColor = theWebDialog.ChosenColor;
        }

        if ( sender.Equals(IndexFontBtn) ) {
          IndexSample.Font = theWebDialog.ChosenFont;
          IndexSample.ForeColor = theWebDialog.ChosenColor;
        }

        if ( sender.Equals(AlbumsDataFontBtn) ) {
          AlbumsDataSample.Font = theWebDialog.ChosenFont;
          AlbumsDataSample.ForeColor = theWebDialog.ChosenColor;
        }

        // The alternate track-row sample takes the same font and colour, so both track rows always
        // match.
        if ( sender.Equals(TracklistDataFontBtn) ) {
          TracklistDataSample.Font = theWebDialog.ChosenFont;
          TracklistDataSample.ForeColor = theWebDialog.ChosenColor;
          TracklistAlternateDataSample.Font = theWebDialog.ChosenFont;
          TracklistAlternateDataSample.ForeColor = theWebDialog.ChosenColor;
        }

        if ( sender.Equals(AlbumsDetailDataBtn) ) {
          AlbumsDetailDataSample.Font = theWebDialog.ChosenFont;
          AlbumsDetailDataSample.ForeColor = theWebDialog.ChosenColor;
        }
      }
    }

    /// <summary>
    /// Every background swatch except the index one opens BgPopup beside itself. currentBgPopup
    /// records which area the popup's choice applies to.
    /// </summary>
    private void HeaderBGColorBox_Click(object sender, System.EventArgs e) {
      currentBgPopup = BG_HEADER;
      BgPopup.Show( HeaderBGColorBox, new Point(HeaderBGColorBox.Width, 0) );
    }
    private void FooterBGColorBox_Click(object sender, System.EventArgs e) {
      currentBgPopup = BG_FOOTER;
      BgPopup.Show( FooterBGColorBox, new Point(FooterBGColorBox.Width, 0) );
    }
    /// <summary>
    /// The index background has no popup and so no transparent option. The colour dialog sets both
    /// the swatch and the index sample.
    /// </summary>
    private void IndexBGColorBox_Click(object sender, System.EventArgs e) {
      
      ColorDLG.Color = IndexBGColorBox.BackColor;
      if ( DialogResult.OK == ColorDLG.ShowDialog() ) {
        IndexBGColorBox.BackColor = ColorDLG.Color;
        IndexSample.BackColor = ColorDLG.Color;
      }
    }
    private void BGColorBox_Click(object sender, System.EventArgs e) {
      currentBgPopup = BG_MAINBODY;
      BgPopup.Show( BGColorBox, new Point(BGColorBox.Width, 0) );
    }
    private void TracklistBGColorBox_Click(object sender, System.EventArgs e) {
      currentBgPopup = BG_TRACKLIST;
      BgPopup.Show( TracklistBGColorBox, new Point(TracklistBGColorBox.Width, 0) );
    }
    private void TracklistAlternateBGColorBox_Click(object sender, System.EventArgs e) {
      currentBgPopup = BG_ALTERNATETRACKLIST;
      BgPopup.Show( TracklistAlternateBGColorBox, new Point(TracklistAlternateBGColorBox.Width, 0) );
    }
    private void AlbumsDetailBGColorBox_Click(object sender, System.EventArgs e) {
      currentBgPopup = BG_ALBUM_HEADER; // album detail
      BgPopup.Show( AlbumsDetailBGColorBox, new Point(AlbumsDetailBGColorBox.Width, 0) );
    }

    /// <summary>
    /// Shared by the body and header picture buttons. picLoad records which area the loaded picture
    /// is for, and it is set before the file dialog opens. The dialog result is not checked here.
    /// </summary>
    private void HeaderBgPicBtn_Click(object sender, System.EventArgs e) {
      if ( sender.Equals(BodyBgPicBtn) )
        picLoad = BG_MAINBODY;
      if ( sender.Equals(HeaderBgPicBtn) )
        picLoad = BG_HEADER;
      // Any other sender leaves picLoad unchanged.
      LoadPicDLG.ShowDialog();
    }
  }
}
