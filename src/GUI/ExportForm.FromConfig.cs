/*
 * Loads the saved export settings into the export window's controls, saves them back when the
 * window is closed, and reopens the window on the albums page. Show calls fromConfig(EV_ALL),
 * selects the albums menu entry, checks every album and resets the track selection before showing
 * the form. Closing is cancelled: the form saves through toConfig, hides, and marks the catalogue
 * modified if modif is set, so Show can reuse the same form. fromConfig reads "export|type" to
 * choose the key prefix for per-format values, then fills only the sections whose EV_ bits are set
 * in idSection. It sets the refresh field to true while the controls are filled and back to false
 * afterwards.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using ZTreeView;

#endregion

namespace Ethos.GUI {
  public partial class ExportForm : Form {
    /// <summary>
    /// Declared without override, so it replaces Form.Show only for calls made through an
    /// ExportForm reference. fromConfig must run first because it clears and refills albumList,
    /// which the loop below then checks.
    /// </summary>
    public void Show() {
      fromConfig(EV_ALL);
      leftMenu.currentItem = albumsMenuIndex;
      leftMenu_OnItemClicked(EV_ALBUMS);
      // Cleared after the fill and the page switch, so anything set to true during those steps is
      // discarded and only later header or footer edits reach the catalogue at close.
      modif = false;
      // reset albums checkboxes
      for (int i = 0; i < albumList.Items.Count; i++)
        albumList.SetItemChecked(i, true);
      resetSelectedTracks();
      base.Show();
    }

    /// <summary>
    /// Method called when the window is closed
    /// </summary>
    private void ExportForm_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
      // Save settings
      e.Cancel = true;
      // Settings are written before the form hides; because e.Cancel is true the window is only
      // hidden, and the next Show refills it from these saved values.
      toConfig();
      this.Hide();
      // A header or footer edit marks the catalogue as modified; an earlier change stays marked.
      if (modif) Ethos.TheCatalog.HasBeenModified = true;
      Ethos.Refresh(this);
    }

    /// <summary>
    /// Retrieve the settings and fill the corresponding fields regarding the input value (constant)
    /// </summary>
    private void fromConfig(int idSection) {
      // Stays true for the whole fill and is reset to false as the last step of this method.
      refresh = true;
      Ethos.Meta.GetExportedTrackMetas(Ethos.Settings.GetInt32("export|type"));
      Ethos.Meta.GetExportedAlbumMetas(Ethos.Settings.GetInt32("export|type"));

      // type is needed for common parameters
      int i;
      // Maps the numeric export type to the key segment used in "export|<type>|albumMeta" and
      // "trackMeta". An unmatched type leaves "", which gives keys such as "export||albumMeta".
      string type = "";
      switch (Ethos.Settings.GetInt32("export|type")) {
        case ExportManager.TYPE_TEXT: type = "txt"; break;
        case ExportManager.TYPE_HTMLMONO: type = "htmlMono"; break;
        case ExportManager.TYPE_HTMLMULTI: type = "htmlMulti"; break;
        case ExportManager.TYPE_PHP: type = "php"; break;
        case ExportManager.TYPE_XML: type = "xml"; break;
        case ExportManager.TYPE_CSV: type = "csv"; break;
      }

      // format-independant options
      if ((EV_ALBUMS & idSection) > 0) {
        exportBtn.Enabled = false;
        albumList.BeginUpdate();
        albumList.Items.Clear();
        foreach (Album album in Ethos.TheCatalog)
          albumList.Items.Add(album.Name);
        albumList.EndUpdate();
        albumFieldsCb.Items.Clear();
        albumSortBy1Cb.Items.Clear();
        albumSortBy2Cb.Items.Clear();
        // Only the second sort box gets the "<nothing>" entry at index 0, so its indices are one
        // higher than the matching AlbumsMetaCorresp positions.
        albumSortBy2Cb.Items.Add("<nothing>");
        for (int j = 0; j < AlbumsMetaCorresp.Length; j++) {
          albumFieldsCb.Items.Add(Ethos.Meta.GetLabel(AlbumsMetaCorresp[j]));
          albumSortBy1Cb.Items.Add(Ethos.Meta.GetLabel(AlbumsMetaCorresp[j]));
          albumSortBy2Cb.Items.Add(Ethos.Meta.GetLabel(AlbumsMetaCorresp[j]));
        }
        albumFieldsCb.SelectedIndex = 0;
        // Linear search for the stored meta ID; the first match sets the index. With no match the
        // box keeps the -1 that Items.Clear left, so nothing is selected.
        for (int j = 0; j < AlbumsMetaCorresp.Length; j++) if (Ethos.Settings.GetLong("export|meta|albumsSortBy1") == AlbumsMetaCorresp[j]) { albumSortBy1Cb.SelectedIndex = j; break; }
        for (int j = 0; j < AlbumsMetaCorresp.Length; j++) if (Ethos.Settings.GetLong("export|meta|albumsSortBy2") == AlbumsMetaCorresp[j]) { albumSortBy2Cb.SelectedIndex = j; break; }
        // Turns the array position into a combo index past "<nothing>". A match at
        // AlbumsMetaCorresp[2] gives 2, then 3, which is that label's entry. With no match, -1
        // becomes 0, which selects "<nothing>".
        albumSortBy2Cb.SelectedIndex++;
        albumInverse1SortChk.Checked = Ethos.Settings.GetBool("export|meta|albumsInverse1");
        albumInverse2SortChk.Checked = Ethos.Settings.GetBool("export|meta|albumsInverse2");
        articleBusterChk.Checked = Ethos.Settings.GetBool("export|meta|useArticleBuster");
        albumFieldsList.BeginUpdate();
        albumFieldsList.Items.Clear();
        IList<string> fields = Ethos.Settings.GetStringsList("export|" + type + "|albumMeta");
        // The selected-item index is reset only when stored fields exist; an empty list leaves
        // albumFieldsSelectedItem at its earlier value.
        if (fields.Count > 0) {
          foreach (string field in fields)
            albumFieldsList.Items.Add(field);
          albumFieldsSelectedItem = -1;
        }
        albumFieldsList.EndUpdate();
      }

      // Read outside any section test, so every call updates the checkbox and enables or disables
      // both track boxes from it.
      exportTracksChk.Checked = Ethos.Settings.GetBool("export|exportTracks");
      trackFieldsBox.Enabled = exportTracksChk.Checked;
      trackSortByBox.Enabled = exportTracksChk.Checked;
      if ((EV_TRACKS & idSection) > 0) {
        trackFieldsCb.Items.Clear();
        trackSortBy1Cb.Items.Clear();
        trackSortBy2Cb.Items.Clear();
        // Same layout as the album boxes: "<nothing>" shifts the second track sort box by one, and
        // the increment on that box maps a missing match to "<nothing>".
        trackSortBy2Cb.Items.Add("<nothing>");
        for (int j = 0; j < TracksMetaCorresp.Length; j++) {
          trackFieldsCb.Items.Add(Ethos.Meta.GetLabel(TracksMetaCorresp[j]));
          trackSortBy1Cb.Items.Add(Ethos.Meta.GetLabel(TracksMetaCorresp[j]));
          trackSortBy2Cb.Items.Add(Ethos.Meta.GetLabel(TracksMetaCorresp[j]));
        }
        trackFieldsCb.SelectedIndex = 0;
        for (int j = 0; j < TracksMetaCorresp.Length; j++) if (Ethos.Settings.GetLong("export|meta|tracksSortBy1") == TracksMetaCorresp[j]) { trackSortBy1Cb.SelectedIndex = j; break; }
        for (int j = 0; j < TracksMetaCorresp.Length; j++) if (Ethos.Settings.GetLong("export|meta|tracksSortBy2") == TracksMetaCorresp[j]) { trackSortBy2Cb.SelectedIndex = j; break; }
        trackSortBy2Cb.SelectedIndex++;
        trackInverse1SortChk.Checked = Ethos.Settings.GetBool("export|meta|tracksInverse1");
        trackInverse2SortChk.Checked = Ethos.Settings.GetBool("export|meta|tracksInverse2");
        trackLeadingZeroesChk.Checked = Ethos.Settings.GetBool("export|meta|tracksNumLeadingZeroes");
        trackFieldsList.BeginUpdate();
        trackFieldsList.Items.Clear();
        // Uses the same format prefix as the album fields, so track fields are kept separately for
        // each export type.
        IList<string> fields = Ethos.Settings.GetStringsList("export|" + type + "|trackMeta");
        if (fields.Count > 0) {
          foreach (string field in fields)
            trackFieldsList.Items.Add(field);
          trackFieldsSelectedItem = -1;
        }
        trackFieldsList.EndUpdate();
      }

      // General
      if ((EV_HF & idSection) > 0) {
        // Header entries are joined with '\n' and no newline follows the last one: entries "A" and
        // "B" give "A\nB". An empty header leaves the box empty.
        HeaderEdit.Clear();
        for (int j = 0; j < Ethos.TheCatalog.Header.Count; j++) {
          HeaderEdit.AppendText(Ethos.TheCatalog.Header[j].ToString());
          if (j < Ethos.TheCatalog.Header.Count - 1) HeaderEdit.AppendText("" + '\n');
        }
        FooterEdit.Clear();
        for (int j = 0; j < Ethos.TheCatalog.Footer.Count; j++) {
          FooterEdit.AppendText(Ethos.TheCatalog.Footer[j].ToString());
          if (j < Ethos.TheCatalog.Footer.Count - 1) FooterEdit.AppendText("" + '\n');
        }
      }

      // Format-dependant options
      if ((EV_FORMAT & idSection) > 0) {
        // The combo order is text 0, htmlMono 1, htmlMulti 2, php 3, xml 4, csv 5. Only the three
        // HTML-based types load stylesheet settings and show the four layout menu entries. An
        // unmatched type leaves the combo and the menu unchanged.
        switch (Ethos.Settings.GetInt32("export|type")) {
          case ExportManager.TYPE_TEXT:
            formatCb.SelectedIndex = 0;
            leftMenu.HideItem(layoutMenuIndex);
            leftMenu.HideItem(layoutGenMenuIndex);
            leftMenu.HideItem(layoutFontMenuIndex);
            leftMenu.HideItem(layoutImgMenuIndex);
            break;
          case ExportManager.TYPE_HTMLMONO:
            formatCb.SelectedIndex = 1;
            Ethos.CSS.RetrieveConfig(ExportManager.TYPE_HTMLMONO);
            leftMenu.ShowItem(layoutMenuIndex);
            leftMenu.ShowItem(layoutGenMenuIndex);
            leftMenu.ShowItem(layoutFontMenuIndex);
            leftMenu.ShowItem(layoutImgMenuIndex);
            break;
          case ExportManager.TYPE_HTMLMULTI:
            formatCb.SelectedIndex = 2;
            Ethos.CSS.RetrieveConfig(ExportManager.TYPE_HTMLMULTI);
            leftMenu.ShowItem(layoutMenuIndex);
            leftMenu.ShowItem(layoutGenMenuIndex);
            leftMenu.ShowItem(layoutFontMenuIndex);
            leftMenu.ShowItem(layoutImgMenuIndex);
            break;
          case ExportManager.TYPE_PHP:
            formatCb.SelectedIndex = 3;
            Ethos.CSS.RetrieveConfig(ExportManager.TYPE_PHP);
            leftMenu.ShowItem(layoutMenuIndex);
            leftMenu.ShowItem(layoutGenMenuIndex);
            leftMenu.ShowItem(layoutFontMenuIndex);
            leftMenu.ShowItem(layoutImgMenuIndex);
            break;
          case ExportManager.TYPE_XML:
            formatCb.SelectedIndex = 4;
            leftMenu.HideItem(layoutMenuIndex);
            leftMenu.HideItem(layoutGenMenuIndex);
            leftMenu.HideItem(layoutFontMenuIndex);
            leftMenu.HideItem(layoutImgMenuIndex);
            break;
          case ExportManager.TYPE_CSV:
            formatCb.SelectedIndex = 5;
            leftMenu.HideItem(layoutMenuIndex);
            leftMenu.HideItem(layoutGenMenuIndex);
            leftMenu.HideItem(layoutFontMenuIndex);
            leftMenu.HideItem(layoutImgMenuIndex);
            break;
        }

        // These tests read the combo index set just above, so they depend on that order: 0 is
        // text, 3 is php, 5 is csv.
        CSVPanel.Visible    = (5 == formatCb.SelectedIndex);
        PHPPanel.Visible    = (3 == formatCb.SelectedIndex);
        TXTPanel.Visible    = (0 == formatCb.SelectedIndex);

        albumBannerEdit.Clear();
        // Example: a stored "ab\ncd" becomes "ab\ncd\n"; the first pass appends "ab", the second
        // appends '\n' and then "cd", so the box shows "ab\ncd". An empty string skips the loop.
        string msg = Ethos.Settings.GetString("export|txt|albumBanner");
        if (msg.Length > 0 && !msg.EndsWith("\n"))
          msg += "\n";
        // A newline goes before every line except the first, so the box never ends with an empty
        // line.
        bool firstLine = true;
        // Each pass copies the text up to the next '\n' and then removes it with that newline.
        // Every line, the last one included, ends with '\n', which the lines above make sure of.
        while (msg.Length > 0) {
          if (!firstLine)
            albumBannerEdit.AppendText("" + '\n');
          else
            firstLine = false;
          i = msg.IndexOf('\n', 0);
          albumBannerEdit.AppendText(msg.Substring(0, i));
          msg = msg.Remove(0, i + 1);
        }
        // The database and CSV fields are filled for every format, so their panels already hold
        // the stored values when the user switches format.
        dbHostEdit.Text = Ethos.Settings.GetString("export|php|dbHost");
        dbLoginEdit.Text = Ethos.Settings.GetString("export|php|dbLogin");
        dbPassEdit.Text = Ethos.Settings.GetString("export|php|dbPassword");
        dbNameEdit.Text = Ethos.Settings.GetString("export|php|dbName");
        // The stored value is used directly as the combo index.
        dbmsCb.SelectedIndex = Ethos.Settings.GetInt32("export|php|dbms");
        appendRB.Checked = ((int)PHPSQLMode.Append == Ethos.Settings.GetInt32("export|php|sqlMode"));

        CSVFieldSeparatorEdit.Text = Ethos.Settings.GetString("export|csv|fieldSeparator");
        CSVFieldDelimiterEdit.Text = Ethos.Settings.GetString("export|csv|fieldDelimiter");
      }

      // Layout parts need both the EV_LAYOUT bit and their own sub-bit.
      if ((EV_LAYOUT & idSection) > 0) {
        if ((EV_LAYOUT_GENERAL & idSection) > 0) {
          // There is no default case, so for text, XML and CSV the index checkbox keeps whatever
          // it held before.
          switch (Ethos.Settings.GetInt32("export|type")) {
            case ExportManager.TYPE_HTMLMONO:
              IndexChk.Checked = Ethos.Settings.GetBool("export|htmlMono|indexMarks");
              break;
            case ExportManager.TYPE_HTMLMULTI:
              IndexChk.Checked = Ethos.Settings.GetBool("export|htmlMulti|indexMarks");
              break;
            case ExportManager.TYPE_PHP:
              IndexChk.Checked = Ethos.Settings.GetBool("export|php|indexMarks");
              break;
          }
          HTMLMultiPanelFonts.Visible     = (ExportManager.TYPE_HTMLMULTI == Ethos.Settings.GetInt32("export|type"));
          HTMLMultiPanelSettings.Visible  = (ExportManager.TYPE_HTMLMULTI == Ethos.Settings.GetInt32("export|type"));
          // These two options are always read from the htmlMulti keys; their panel is visible only
          // for that type.
          IndexHeaderChk.Checked = Ethos.Settings.GetBool("export|htmlMulti|headerOnMainOnly");
          IndexFooterChk.Checked = Ethos.Settings.GetBool("export|htmlMulti|footerOnMainOnly");

          CatPanel.Visible = false;
          bool found = false;
          for (int j = 0; j < albumFieldsList.Items.Count; j++) {
            // The category panel below is shown only if some album field text contains the label
            // of meta ID_CAT. This reads albumFieldsList as it stands now, which is filled only when
            // EV_ALBUMS is part of idSection.
            if (albumFieldsList.Items[j].Text.IndexOf(Ethos.Meta.GetMeta(MetaDataManager.ID_CAT)) > -1) {
              found = true;
              break;
            }
          }
          // For non-HTML types the category panel stays hidden from the step above and CatRB2
          // keeps its previous state.
          switch (Ethos.Settings.GetInt32("export|type")) {
            case ExportManager.TYPE_HTMLMONO:
              CatPanel.Visible = found;
              CatRB2.Checked = Ethos.Settings.GetBool("export|htmlMono|displayCatNames");
              break;
            case ExportManager.TYPE_HTMLMULTI:
              CatPanel.Visible = found;
              CatRB2.Checked = Ethos.Settings.GetBool("export|htmlMulti|displayCatNames");
              break;
            case ExportManager.TYPE_PHP:
              CatPanel.Visible = found;
              CatRB2.Checked = Ethos.Settings.GetBool("export|php|displayCatNames");
              break;
          }
          // The two radio buttons are set as opposites of each other, from the stored
          // displayCatNames value.
          CatRB1.Checked = !CatRB2.Checked;
          CatColorCB.SelectedIndex = Ethos.CSS.CategoriesColorMode;
          // The search bar option is shown only for PHP, but its stored state is loaded for every
          // type.
          SearchBarChk.Visible = (ExportManager.TYPE_PHP == Ethos.Settings.GetInt32("export|type"));
          SearchBarChk.Checked = Ethos.Settings.GetBool("export|php|doSearchBar");
        }
        if ((EV_LAYOUT_FONTCOLOR & idSection) > 0) {
          // Colour swatches and sample labels are set from the stylesheet values; the transparency
          // checks below run afterwards on purpose.
          BGColorBox.BackColor                 = Ethos.CSS.BGColor;
          IndexBGColorBox.BackColor            = Ethos.CSS.IndexBGColor;
          HeaderBGColorBox.BackColor           = Ethos.CSS.HeaderBGColor;
          FooterBGColorBox.BackColor           = Ethos.CSS.FooterBGColor;
          TracklistBGColorBox.BackColor        = Ethos.CSS.TracklistBGColor;
          TracklistAlternateBGColorBox.BackColor = Ethos.CSS.TracklistAlternateBGColor;
          AlbumsDetailBGColorBox.BackColor     = Ethos.CSS.AlbumDetailBGColor;

          HeaderSample.Font                    = Ethos.CSS.HeaderFont;
          HeaderSample.ForeColor               = Ethos.CSS.HeaderColor;
          HeaderSample.BackColor               = Ethos.CSS.HeaderBGColor;
          FooterSample.Font                    = Ethos.CSS.FooterFont;
          FooterSample.ForeColor               = Ethos.CSS.FooterColor;
          FooterSample.BackColor               = Ethos.CSS.FooterBGColor;
          IndexSample.Font                     = Ethos.CSS.IndexFont;
          IndexSample.ForeColor                = Ethos.CSS.IndexColor;
          IndexSample.BackColor                = Ethos.CSS.IndexBGColor;
          AlbumsDataSample.Font                = Ethos.CSS.MainFont;
          AlbumsDataSample.ForeColor           = Ethos.CSS.MainColor;
          AlbumsDataSample.BackColor           = Ethos.CSS.BGColor;
          TracklistDataSample.Font             = Ethos.CSS.TracklistFont;
          TracklistDataSample.ForeColor        = Ethos.CSS.TracklistColor;
          TracklistDataSample.BackColor        = Ethos.CSS.TracklistBGColor;
          TracklistAlternateDataSample.Font    = Ethos.CSS.TracklistFont;
          TracklistAlternateDataSample.ForeColor = Ethos.CSS.TracklistColor;
          TracklistAlternateDataSample.BackColor = Ethos.CSS.TracklistAlternateBGColor;
          AlbumsDetailDataSample.Font          = Ethos.CSS.AlbumDetailFont;
          AlbumsDetailDataSample.ForeColor     = Ethos.CSS.AlbumDetailColor;
          AlbumsDetailDataSample.BackColor     = Ethos.CSS.AlbumDetailBGColor;

          BodyBgPicEdit.Text = Ethos.CSS.MainBGPic;
          BodyBgPicLayoutCb.SelectedIndex = Ethos.CSS.MainBGPicLayout;
          updatePreviewPic(BG_MAINBODY, Ethos.CSS.MainBGPicLayout);
          HeaderBgPicEdit.Text = Ethos.CSS.HeaderBGPic;
          HeaderBgPicLayoutCb.SelectedIndex = Ethos.CSS.HeaderBGPicLayout;
          updatePreviewPic(BG_HEADER, Ethos.CSS.HeaderBGPicLayout);

          // A transparent section shows transparentPic in its swatch and gives its sample the
          // panel's background. This replaces the colour set above, so these checks must stay
          // after those assignments.
          if (Ethos.CSS.HeaderTransparent) {
            HeaderBGColorBox.Image = transparentPic;
            HeaderSample.BackColor = layoutPanel_Fonts.BackColor;
          } else HeaderBGColorBox.Image = null;
          if (Ethos.CSS.FooterTransparent) {
            FooterBGColorBox.Image = transparentPic;
            FooterSample.BackColor = layoutPanel_Fonts.BackColor;
          } else FooterBGColorBox.Image = null;
          if (Ethos.CSS.TrackListTransparent) {
            TracklistBGColorBox.Image = transparentPic;
            TracklistDataSample.BackColor = layoutPanel_Fonts.BackColor;
          } else TracklistBGColorBox.Image = null;
          if (Ethos.CSS.TrackListAlternateTransparent) {
            TracklistAlternateBGColorBox.Image = transparentPic;
            TracklistAlternateDataSample.BackColor = layoutPanel_Fonts.BackColor;
          } else TracklistAlternateBGColorBox.Image = null;
          if (Ethos.CSS.AlbumDetailTransparent) {
            AlbumsDetailBGColorBox.Image = transparentPic;
            AlbumsDetailDataSample.BackColor = layoutPanel_Fonts.BackColor;
          } else AlbumsDetailBGColorBox.Image = null;
        }
        if ((EV_LAYOUT_IMAGES & idSection) > 0) {
          // Each HTML-based type has its own set of picture keys. The default case only sets the
          // tag, so the other picture controls keep their previous values.
          switch (Ethos.Settings.GetInt32("export|type")) {
            case ExportManager.TYPE_HTMLMONO:
              withPicsChk.Checked = !Ethos.Settings.GetBool("export|htmlMono|withoutPics");
              PicsChk.Checked = Ethos.Settings.GetBool("export|htmlMono|albumPics");
              // NumericUpDown.Value throws ArgumentOutOfRangeException if the stored size is
              // outside the control's Minimum..Maximum range.
              PicWidthUd.Value = Ethos.Settings.GetInt32("export|htmlMono|albumPicWidth");
              PicHeightUd.Value = Ethos.Settings.GetInt32("export|htmlMono|albumPicHeight");
              // Tag holds a boxed int, which the unboxing cast below needs; a value of any other
              // type would make that cast throw.
              PicFormatLbl.Tag = Ethos.Settings.GetInt32("export|htmlMono|albumPicFormat");
              BorderChk.Checked = Ethos.Settings.GetBool("export|htmlMono|picsBorder");
              break;
            case ExportManager.TYPE_HTMLMULTI:
              withPicsChk.Checked = !Ethos.Settings.GetBool("export|htmlMulti|withoutPics");
              PicsChk.Checked = Ethos.Settings.GetBool("export|htmlMulti|albumPics");
              PicWidthUd.Value = Ethos.Settings.GetInt32("export|htmlMulti|albumPicWidth");
              PicHeightUd.Value = Ethos.Settings.GetInt32("export|htmlMulti|albumPicHeight");
              PicFormatLbl.Tag = Ethos.Settings.GetInt32("export|htmlMulti|albumPicFormat");
              BorderChk.Checked = Ethos.Settings.GetBool("export|htmlMulti|picsBorder");
              break;
            case ExportManager.TYPE_PHP:
              withPicsChk.Checked = !Ethos.Settings.GetBool("export|php|withoutPics");
              PicsChk.Checked = Ethos.Settings.GetBool("export|php|albumPics");
              PicWidthUd.Value = Ethos.Settings.GetInt32("export|php|albumPicWidth");
              PicHeightUd.Value = Ethos.Settings.GetInt32("export|php|albumPicHeight");
              PicFormatLbl.Tag = Ethos.Settings.GetInt32("export|php|albumPicFormat");
              BorderChk.Checked = Ethos.Settings.GetBool("export|php|picsBorder");
              break;
            default:
              PicFormatLbl.Tag = 0;
              break;
          }
          // Each panel's Enabled state follows the checkbox it depends on, as loaded above.
          PicPanel1.Enabled = withPicsChk.Checked;
          PicPanel2.Enabled = PicsChk.Checked;
          BorderPanel.Enabled = BorderChk.Checked;
          PicPreviewImg.Width = (int)PicWidthUd.Value;
          PicPreviewImg.Height = (int)PicHeightUd.Value;
          // Centres the preview in a 120 by 120 area. A height of 90 gives Top 15. Math.Round
          // rounds halves to even: width 81 gives 19.5, so Left 20, and width 83 gives 18.5, so
          // Left 18. Sizes above 120 give negative offsets.
          PicPreviewImg.Top = (int) System.Math.Round((120 - PicPreviewImg.Height) / 2.0);
          PicPreviewImg.Left = (int) System.Math.Round((120 - PicPreviewImg.Width) / 2.0);
          // The format ID is turned into its file extension, shown in upper case.
          PicFormatLbl.Text = ImageFormatHelper.GetExtensionFromID((int)PicFormatLbl.Tag).ToUpper();
          PicBorderColorBox.BackColor = Ethos.CSS.PicBorderColor;
          PicBorderStyleCB.SelectedIndex = Ethos.CSS.PicBorderStyle;
          PicBorderWidthUd.Value = Ethos.CSS.PicBorderWidth;
        }
      }
      // Reset only after every selected section has been filled.
      refresh = false;
    }
  }
}
