/*
 * Lets the user pick a font family, size, style effects and colour, with a live preview.
 * ShowDialog fills the list from the installed font families, limited to a fixed set of common web
 * font names when WebChk is checked. Changes to the family, size, effects or colour rebuild the
 * preview label's font through updatePreview. The preview label is the single store of the result:
 * ChosenFont and ChosenColor read it and write it.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.ComponentModel;
using System.Windows.Forms;

namespace Ethos.GUI.Dialogs
{
	/// <summary>
	/// Summary description for WebFontDialog.
	/// </summary>
	public class WebFontDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox StrikeoutChk;
		private System.Windows.Forms.CheckBox UnderlineChk;
		private System.Windows.Forms.CheckBox BoldChk;
		private System.Windows.Forms.CheckBox ItalicChk;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button OKBtn;
		private System.Windows.Forms.Button CancelBtn;
		private System.Windows.Forms.TextBox FontEdit;
		private System.Windows.Forms.ListView FontListbox;
		private System.Windows.Forms.TextBox SizeEdit;
		private System.Windows.Forms.ListBox SizeListbox;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label PreviewLbl;
		private System.Windows.Forms.Label ColorLbl;
		private System.Windows.Forms.PictureBox BGColorBox;
		private System.Windows.Forms.ColorDialog ColorDLG;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ImageList IconsList;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox WebChk;

		public WebFontDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WebFontDialog));
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.OKBtn = new System.Windows.Forms.Button();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.FontEdit = new System.Windows.Forms.TextBox();
			this.SizeEdit = new System.Windows.Forms.TextBox();
			this.SizeListbox = new System.Windows.Forms.ListBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.BGColorBox = new System.Windows.Forms.PictureBox();
			this.ColorLbl = new System.Windows.Forms.Label();
			this.BoldChk = new System.Windows.Forms.CheckBox();
			this.ItalicChk = new System.Windows.Forms.CheckBox();
			this.UnderlineChk = new System.Windows.Forms.CheckBox();
			this.StrikeoutChk = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.PreviewLbl = new System.Windows.Forms.Label();
			this.WebChk = new System.Windows.Forms.CheckBox();
			this.FontListbox = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.IconsList = new System.Windows.Forms.ImageList(this.components);
			this.ColorDLG = new System.Windows.Forms.ColorDialog();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Font :";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(192, 8);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(40, 23);
			this.label3.TabIndex = 2;
			this.label3.Text = "Size :";
			// 
			// OKBtn
			// 
			this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OKBtn.Location = new System.Drawing.Point(384, 8);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.Size = new System.Drawing.Size(64, 23);
			this.OKBtn.TabIndex = 3;
			this.OKBtn.Text = "OK";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CancelBtn.Location = new System.Drawing.Point(384, 40);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(64, 24);
			this.CancelBtn.TabIndex = 4;
			this.CancelBtn.Text = "Cancel";
			this.CancelBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// FontEdit
			// 
			this.FontEdit.Location = new System.Drawing.Point(8, 24);
			this.FontEdit.Name = "FontEdit";
			this.FontEdit.Size = new System.Drawing.Size(176, 20);
			this.FontEdit.TabIndex = 5;
			this.FontEdit.Text = "";
			this.FontEdit.TextChanged += new System.EventHandler(this.FontEdit_TextChanged);
			// 
			// SizeEdit
			// 
			this.SizeEdit.Location = new System.Drawing.Point(192, 24);
			this.SizeEdit.Name = "SizeEdit";
			this.SizeEdit.Size = new System.Drawing.Size(56, 20);
			this.SizeEdit.TabIndex = 7;
			this.SizeEdit.Text = "";
			// 
			// SizeListbox
			// 
			this.SizeListbox.Items.AddRange(new object[] {
															 "8",
															 "9",
															 "10",
															 "11",
															 "12",
															 "14",
															 "16",
															 "18",
															 "20",
															 "22",
															 "24",
															 "26",
															 "28",
															 "36",
															 "48",
															 "72"});
			this.SizeListbox.Location = new System.Drawing.Point(192, 48);
			this.SizeListbox.Name = "SizeListbox";
			this.SizeListbox.Size = new System.Drawing.Size(56, 108);
			this.SizeListbox.TabIndex = 10;
			this.SizeListbox.SelectedIndexChanged += new System.EventHandler(this.SizeListbox_SelectedIndexChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.BGColorBox,
																					this.ColorLbl,
																					this.BoldChk,
																					this.ItalicChk,
																					this.UnderlineChk,
																					this.StrikeoutChk});
			this.groupBox1.Location = new System.Drawing.Point(256, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(120, 148);
			this.groupBox1.TabIndex = 11;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Effects";
			// 
			// BGColorBox
			// 
			this.BGColorBox.BackColor = System.Drawing.Color.Black;
			this.BGColorBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.BGColorBox.Location = new System.Drawing.Point(48, 116);
			this.BGColorBox.Name = "BGColorBox";
			this.BGColorBox.Size = new System.Drawing.Size(56, 24);
			this.BGColorBox.TabIndex = 30;
			this.BGColorBox.TabStop = false;
			this.BGColorBox.Click += new System.EventHandler(this.BGColorBox_Click);
			// 
			// ColorLbl
			// 
			this.ColorLbl.Location = new System.Drawing.Point(8, 120);
			this.ColorLbl.Name = "ColorLbl";
			this.ColorLbl.Size = new System.Drawing.Size(100, 16);
			this.ColorLbl.TabIndex = 4;
			this.ColorLbl.Text = "Color :";
			// 
			// BoldChk
			// 
			this.BoldChk.Location = new System.Drawing.Point(8, 88);
			this.BoldChk.Name = "BoldChk";
			this.BoldChk.TabIndex = 3;
			this.BoldChk.Text = "Bold";
			this.BoldChk.CheckedChanged += new System.EventHandler(this.EffectChk_CheckedChanged);
			// 
			// ItalicChk
			// 
			this.ItalicChk.Location = new System.Drawing.Point(8, 64);
			this.ItalicChk.Name = "ItalicChk";
			this.ItalicChk.TabIndex = 2;
			this.ItalicChk.Text = "Italic";
			this.ItalicChk.CheckedChanged += new System.EventHandler(this.EffectChk_CheckedChanged);
			// 
			// UnderlineChk
			// 
			this.UnderlineChk.Location = new System.Drawing.Point(8, 40);
			this.UnderlineChk.Name = "UnderlineChk";
			this.UnderlineChk.TabIndex = 1;
			this.UnderlineChk.Text = "Underlined";
			this.UnderlineChk.CheckedChanged += new System.EventHandler(this.EffectChk_CheckedChanged);
			// 
			// StrikeoutChk
			// 
			this.StrikeoutChk.Location = new System.Drawing.Point(8, 16);
			this.StrikeoutChk.Name = "StrikeoutChk";
			this.StrikeoutChk.TabIndex = 0;
			this.StrikeoutChk.Text = "Strikeout";
			this.StrikeoutChk.CheckedChanged += new System.EventHandler(this.EffectChk_CheckedChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.PreviewLbl});
			this.groupBox2.Location = new System.Drawing.Point(200, 160);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(176, 56);
			this.groupBox2.TabIndex = 12;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Preview";
			// 
			// PreviewLbl
			// 
			this.PreviewLbl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PreviewLbl.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.PreviewLbl.Location = new System.Drawing.Point(8, 16);
			this.PreviewLbl.Name = "PreviewLbl";
			this.PreviewLbl.Size = new System.Drawing.Size(160, 32);
			this.PreviewLbl.TabIndex = 0;
			this.PreviewLbl.Text = "AaBbYyZz";
			this.PreviewLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// WebChk
			// 
			this.WebChk.Location = new System.Drawing.Point(8, 160);
			this.WebChk.Name = "WebChk";
			this.WebChk.Size = new System.Drawing.Size(184, 24);
			this.WebChk.TabIndex = 13;
			this.WebChk.Text = "Only show common web fonts";
			this.WebChk.CheckedChanged += new System.EventHandler(this.WebChk_CheckedChanged);
			// 
			// FontListbox
			// 
			this.FontListbox.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.columnHeader1});
			this.FontListbox.FullRowSelect = true;
			this.FontListbox.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.FontListbox.HideSelection = false;
			this.FontListbox.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
																						new System.Windows.Forms.ListViewItem("A", 0),
																						new System.Windows.Forms.ListViewItem("B", 1)});
			this.FontListbox.Location = new System.Drawing.Point(8, 48);
			this.FontListbox.MultiSelect = false;
			this.FontListbox.Name = "FontListbox";
			this.FontListbox.Size = new System.Drawing.Size(176, 108);
			this.FontListbox.SmallImageList = this.IconsList;
			this.FontListbox.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.FontListbox.TabIndex = 14;
			this.FontListbox.View = System.Windows.Forms.View.Details;
			this.FontListbox.SelectedIndexChanged += new System.EventHandler(this.FontListbox_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Width = 155;
			// 
			// IconsList
			// 
			this.IconsList.ImageSize = new System.Drawing.Size(16, 16);
			this.IconsList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("IconsList.ImageStream")));
			this.IconsList.TransparentColor = System.Drawing.Color.Fuchsia;
			// 
			// ColorDLG
			// 
			this.ColorDLG.AnyColor = true;
			// 
			// WebFontDialog
			// 
			this.AcceptButton = this.OKBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(458, 224);
			this.Controls.Add(this.FontListbox);
			this.Controls.Add(this.WebChk);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.SizeListbox);
			this.Controls.Add(this.SizeEdit);
			this.Controls.Add(this.FontEdit);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OKBtn);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.groupBox2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WebFontDialog";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Fonts";
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Declared with new, so it hides Form.ShowDialog, and a call made through a Form reference
		/// skips the font list refresh.
		/// </summary>
		public new System.Windows.Forms.DialogResult ShowDialog()
		{
			updateFontList(!WebChk.Checked);

			return base.ShowDialog();
		}

		public System.Drawing.Font ChosenFont
		{
			get 
			{
				return PreviewLbl.Font ;
			}
			set
			{
				this.BoldChk.Checked = value.Bold;
				this.ItalicChk.Checked = value.Italic;
				this.StrikeoutChk.Checked = value.Strikeout;
				this.UnderlineChk.Checked = value.Underline;
				this.FontEdit.Text = value.FontFamily.Name;
				// A fractional size such as 9.75 gives text that int.Parse in updatePreview
				// rejects, so the fallback keeps the preview's current size.
				this.SizeEdit.Text = value.SizeInPoints.ToString();
				PreviewLbl.Font = value;
			}
		}

		public System.Drawing.Color ChosenColor
		{
			get 
			{
				return PreviewLbl.ForeColor;
			}
			set
			{
				// BGColorBox doubles as the stored colour, since updatePreview copies its
				// BackColor onto the preview.
				this.BGColorBox.BackColor = value;
				PreviewLbl.ForeColor = value;
			}
		}

		/// <summary>
		/// Matches whole names only, case-insensitively, against 14 names, so a name like "Arial
		/// Narrow" counts as a non-web font.
		/// </summary>
		private bool isWebFont(string fontName)
		{
			string fontNameUp = fontName.ToUpper();

			return (fontNameUp == "COURIER") ||
				(fontNameUp == "COURIER NEW") ||
				(fontNameUp == "MONO") ||
				(fontNameUp == "ARIAL") ||
				(fontNameUp == "HELVETICA") ||
				(fontNameUp == "SANS SERIF") ||
				(fontNameUp == "TIMES NEW ROMAN") ||
				(fontNameUp == "TIMES") ||
				(fontNameUp == "SERIF") ||
				(fontNameUp == "VERDANA") ||
				(fontNameUp == "ARIAL BLACK") ||
				(fontNameUp == "TAHOMA") ||
				(fontNameUp == "GENEVA") ||
				(fontNameUp == "GEORGIA");

		}

		private void updatePreview()
		{
			// Size is mandatory
			float emSize = PreviewLbl.Size.Height ;
			try
			{
				// Only whole numbers parse: "12" gives 12, while "" or "10.5" falls back to the
				// preview's current size and rewrites SizeEdit. SizeEdit has no TextChanged
				// handler, so this does not recurse.
				emSize = int.Parse(this.SizeEdit.Text);
			}
			catch
			{
				emSize = ChosenFont.SizeInPoints ;
				this.SizeEdit.Text = emSize.ToString( );
			}

			FontStyle fontStyle = FontStyle.Regular;

			if(ItalicChk.Checked)
				fontStyle |= FontStyle.Italic;
			if(BoldChk.Checked)
				fontStyle |= FontStyle.Bold;
			if(UnderlineChk.Checked)
				fontStyle |= FontStyle.Underline;
			if(StrikeoutChk.Checked)
				fontStyle |= FontStyle.Strikeout;

			string fontName;
			// With no list selection the preview keeps its current family, so text typed into
			// FontEdit does not change the family by itself.
			if(FontListbox.SelectedItems.Count == 0)
				fontName = ChosenFont.FontFamily.Name;
			else
				fontName = FontListbox.SelectedItems[0].Text ;

			Font newFont;
			// A size of zero, or a style the family lacks, makes no font: the preview then keeps
			// its font.
			try
			{
				newFont= new Font(fontName, emSize, fontStyle);
			}
			catch(ArgumentException)
			{
				return;
			}

			PreviewLbl.Font = newFont;
			PreviewLbl.ForeColor = BGColorBox.BackColor ;

		}

		/// <summary>
		/// Clearing the list also removes the designer's placeholder items and any selection. Web
		/// fonts get image 1 and the others image 0.
		/// </summary>
		private void updateFontList(bool displayAll)
		{
			FontListbox.BeginUpdate();
			FontListbox.Items.Clear();
			InstalledFontCollection fonts = new InstalledFontCollection();

			foreach(FontFamily fontFamily in fonts.Families)
			{		
				bool doAdd = true ;
				
				// If we don't want all the fonts, only include web fonts
				if(isWebFont(fontFamily.Name) == false)
					doAdd = displayAll ;

				if(doAdd == true)
				{
					ListViewItem item = FontListbox.Items.Add(fontFamily.Name) ;
					if(isWebFont(fontFamily.Name)) 
						item.ImageIndex = 1;
					else
						item.ImageIndex = 0;
				}
			}

			fonts.Dispose();
			FontListbox.EndUpdate();
		}

		private void Sizelistbox_Update(bool focusEdit)
		{
		}

		private void FontListbox_SelectedIndexChanged( object sender, System.EventArgs e)
		{
			
			if(FontListbox.SelectedItems.Count > 0)
			{
				FontEdit.Text = FontListbox.SelectedItems[0].Text ;
				updatePreview();
			}
		}

		private void BGColorBox_Click(object sender, System.EventArgs e)
		{
			// Cancelling the colour picker leaves both the preview and the swatch unchanged.
			if(DialogResult.OK == ColorDLG.ShowDialog())
			{
				PreviewLbl.ForeColor = ColorDLG.Color ;
				BGColorBox.BackColor = ColorDLG.Color;
			}
		}

		private void EffectChk_CheckedChanged(object sender, System.EventArgs e)
		{
			updatePreview();
		}

		private void WebChk_CheckedChanged(object sender, System.EventArgs e)
		{
			updateFontList(!WebChk.Checked);
		}

		private void FontEdit_TextChanged(object sender, System.EventArgs e)
		{
			// Text that sorts before the first item or after the last matches nothing, so the list
			// does not scroll: "A" against Arial, Courier scrolls nowhere.
			ListViewItem previousItem = null ;
			foreach(ListViewItem item in FontListbox.Items)
			{
				// Scrolls, without selecting, to the first item equal to the text, or to the first
				// item that sorts after the text while its predecessor sorts before it. Example:
				// Arial, Courier, Tahoma with "B" scrolls to Courier.
				if(item.Text.CompareTo(FontEdit.Text)==0
					|| (previousItem != null 
					&& item.Text.CompareTo(FontEdit.Text)>0
					&& previousItem.Text.CompareTo(FontEdit.Text)<0))
				{
					FontListbox.EnsureVisible(FontListbox.Items.IndexOf(item));
					// The preview is built from the list selection, not from the typed text.
					updatePreview(); 
					break;
				}
				previousItem = item ;
			}
		}

		/// <summary>
		/// Both OK and Cancel use this handler; what ShowDialog returns comes from each button's
		/// DialogResult property.
		/// </summary>
		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void SizeListbox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The size items are all whole numbers, so updatePreview's int.Parse succeeds for
			// them.
			SizeEdit.Text = SizeListbox.SelectedItem.ToString();
			updatePreview();
		}

		private void SizeEdit_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
		}

	}
}
