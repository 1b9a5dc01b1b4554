/*
 * Collects a format name and a comma-separated list of extensions. On OK it turns them into a
 * Format, which the caller reads from ChosenFormat. ShowDialog clears both fields and focuses the
 * name box. The OK click handler builds the Format before the button's OK DialogResult closes the
 * form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ethos.GUI.Dialogs
{
	/// <summary>
	/// Asks for the name and the extensions of a new format.
	/// </summary>
	public class NewFormatDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label NameLbl;
		private System.Windows.Forms.TextBox NameEdit;
		private System.Windows.Forms.Label ExtLbl;
		private System.Windows.Forms.TextBox ExtEdit;
		private System.Windows.Forms.Button OKBtn;
		private System.Windows.Forms.Button CancelBtn;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Null until OK is first pressed.
		/// </summary>
		private Format chosenFormat;

		public NewFormatDialog()
		{
			InitializeComponent();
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

		private void InitializeComponent()
		{
			this.NameLbl = new System.Windows.Forms.Label();
			this.NameEdit = new System.Windows.Forms.TextBox();
			this.ExtLbl = new System.Windows.Forms.Label();
			this.ExtEdit = new System.Windows.Forms.TextBox();
			this.OKBtn = new System.Windows.Forms.Button();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// NameLbl
			// 
			this.NameLbl.Location = new System.Drawing.Point(8, 8);
			this.NameLbl.Name = "NameLbl";
			this.NameLbl.Size = new System.Drawing.Size(280, 16);
			this.NameLbl.TabIndex = 0;
			this.NameLbl.Text = "Format name :";
			// 
			// NameEdit
			// 
			this.NameEdit.Location = new System.Drawing.Point(8, 24);
			this.NameEdit.Name = "NameEdit";
			this.NameEdit.Size = new System.Drawing.Size(280, 20);
			this.NameEdit.TabIndex = 1;
			// 
			// ExtLbl
			// 
			this.ExtLbl.Location = new System.Drawing.Point(8, 52);
			this.ExtLbl.Name = "ExtLbl";
			this.ExtLbl.Size = new System.Drawing.Size(280, 16);
			this.ExtLbl.TabIndex = 2;
			this.ExtLbl.Text = "Extensions, separated by commas (e.g. .mp3, .mp2) :";
			// 
			// ExtEdit
			// 
			this.ExtEdit.Location = new System.Drawing.Point(8, 68);
			this.ExtEdit.Name = "ExtEdit";
			this.ExtEdit.Size = new System.Drawing.Size(280, 20);
			this.ExtEdit.TabIndex = 3;
			// 
			// OKBtn
			// 
			this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OKBtn.Location = new System.Drawing.Point(132, 100);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.Size = new System.Drawing.Size(75, 23);
			this.OKBtn.TabIndex = 4;
			this.OKBtn.Text = "OK";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CancelBtn.Location = new System.Drawing.Point(213, 100);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(75, 23);
			this.CancelBtn.TabIndex = 5;
			this.CancelBtn.Text = "Cancel";
			// 
			// NewFormatDialog
			// 
			this.AcceptButton = this.OKBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(296, 132);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OKBtn);
			this.Controls.Add(this.ExtEdit);
			this.Controls.Add(this.ExtLbl);
			this.Controls.Add(this.NameEdit);
			this.Controls.Add(this.NameLbl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewFormatDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New format";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public Format ChosenFormat
		{
			get { return chosenFormat; }
		}

		/// <summary>
		/// Starts from empty fields each time; ChosenFormat is only set by OK.
		/// </summary>
		public new DialogResult ShowDialog()
		{
			NameEdit.Text = "";
			ExtEdit.Text = "";
			ActiveControl = NameEdit;
			return base.ShowDialog();
		}

		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			// Trimmed so that surrounding spaces do not become part of the name.
			chosenFormat = new Format(NameEdit.Text.Trim());
			// "MP3, .Mp2,,ogg" gives .mp3, .mp2 and .ogg; empty entries are skipped.
			foreach (string s in ExtEdit.Text.Split(','))
			{
				string ext = s.Trim().ToLower();
				if (0 == ext.Length) continue;
				if (!ext.StartsWith(".")) ext = "." + ext;
				chosenFormat.AddExtension(ext);
			}
		}
	}
}
