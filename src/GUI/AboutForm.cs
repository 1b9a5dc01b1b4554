/*
 * Shows a fixed-size dialog with the program title and a version line built from
 * Ethos.VersionString. OK, Enter and Escape all close it, because the OK button is both the accept
 * and the cancel button. A user close is turned into a hide, so the same instance can be shown
 * again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ethos.GUI
{
	/// <summary>
	/// About box: program name and version.
	/// </summary>
	public class AboutForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label TitleLbl;
		private System.Windows.Forms.Label VersionLbl;
		private System.Windows.Forms.Button OKBtn;
		private System.ComponentModel.Container components = null;

		public AboutForm()
		{
			InitializeComponent();

			// Set after InitializeComponent, because the label does not exist until that call
			// creates it.
			VersionLbl.Text = "Version " + Ethos.VersionString;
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
		private void InitializeComponent()
		{
			this.TitleLbl = new System.Windows.Forms.Label();
			this.VersionLbl = new System.Windows.Forms.Label();
			this.OKBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// TitleLbl
			// 
			this.TitleLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.TitleLbl.Location = new System.Drawing.Point(8, 16);
			this.TitleLbl.Name = "TitleLbl";
			this.TitleLbl.Size = new System.Drawing.Size(264, 28);
			this.TitleLbl.TabIndex = 0;
			this.TitleLbl.Text = "Ethos Cataloger";
			this.TitleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// VersionLbl
			// 
			this.VersionLbl.Location = new System.Drawing.Point(8, 52);
			this.VersionLbl.Name = "VersionLbl";
			this.VersionLbl.Size = new System.Drawing.Size(264, 16);
			this.VersionLbl.TabIndex = 1;
			this.VersionLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// OKBtn
			// 
			this.OKBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OKBtn.Location = new System.Drawing.Point(102, 84);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.Size = new System.Drawing.Size(75, 23);
			this.OKBtn.TabIndex = 2;
			this.OKBtn.Text = "OK";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// AboutForm
			// 
			this.AcceptButton = this.OKBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.OKBtn;
			this.ClientSize = new System.Drawing.Size(280, 120);
			this.Controls.Add(this.OKBtn);
			this.Controls.Add(this.VersionLbl);
			this.Controls.Add(this.TitleLbl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "About Ethos Cataloger";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AboutForm_FormClosing);
			this.ResumeLayout(false);

		}
		#endregion

		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			// Close raises FormClosing, where a user close is cancelled and the form is only
			// hidden.
			Close();
		}

		private void AboutForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// The main window shows this same instance again, so a user close only hides it.
			if (CloseReason.UserClosing == e.CloseReason)
			{
				e.Cancel = true;
				Hide();
			}
		}
	}
}
