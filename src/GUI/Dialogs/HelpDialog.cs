/*
 * Shows a read-only help text and a checkbox that starts checked only when "general|helpActivated"
 * is 1. Whichever way the dialog closes, FormClosing writes the checkbox back as "1" or "0".
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ethos.GUI.Dialogs
{
	/// <summary>
	/// Start-up help on the main window's toolbar; its checkbox is the "general|helpActivated"
	/// setting.
	/// </summary>
	public class HelpDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox HelpText;
		private System.Windows.Forms.CheckBox ShowChk;
		private System.Windows.Forms.Button OKBtn;
		private System.ComponentModel.Container components = null;

		public HelpDialog()
		{
			InitializeComponent();

			ShowChk.Checked = (1 == Ethos.Settings.GetInt32("general|helpActivated"));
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
			this.HelpText = new System.Windows.Forms.TextBox();
			this.ShowChk = new System.Windows.Forms.CheckBox();
			this.OKBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// HelpText
			// 
			this.HelpText.Location = new System.Drawing.Point(8, 8);
			this.HelpText.Multiline = true;
			this.HelpText.Name = "HelpText";
			this.HelpText.ReadOnly = true;
			this.HelpText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.HelpText.Size = new System.Drawing.Size(464, 264);
			this.HelpText.TabIndex = 0;
			this.HelpText.TabStop = false;
			this.HelpText.Text = "Ethos Cataloger builds a catalog of your music files. The buttons of the main window :\r\n\r\n" +
				"Scan : scan music folders to fill the catalog\r\n" +
				"New : start a blank catalog (asks first when the current one is not saved)\r\n" +
				"Load : open a saved catalog; its drop-down lists the recent ones\r\n" +
				"Save : save the catalog; its drop-down offers Save As...\r\n" +
				"Rescan : compare the catalog with the disk and apply the changes\r\n" +
				"Export... : export the catalog as text, HTML, XML, CSV or PHP/SQL\r\n" +
				"Log : show or hide the log\r\n" +
				"Albums : show or hide the albums; right-click them to set their category\r\n" +
				"Tracks : show or hide the tracks of the selected albums and edit their tags\r\n" +
				"Catalog : edit the catalog name and its categories\r\n" +
				"Settings... : configure Ethos\r\n" +
				"Layout : stack the albums and tracks windows under the main window, or show them as tabs\r\n" +
				"About : version of Ethos";
			// 
			// ShowChk
			// 
			this.ShowChk.Location = new System.Drawing.Point(8, 282);
			this.ShowChk.Name = "ShowChk";
			this.ShowChk.Size = new System.Drawing.Size(200, 20);
			this.ShowChk.TabIndex = 1;
			this.ShowChk.Text = "Show at start";
			// 
			// OKBtn
			// 
			this.OKBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OKBtn.Location = new System.Drawing.Point(397, 280);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.Size = new System.Drawing.Size(75, 23);
			this.OKBtn.TabIndex = 2;
			this.OKBtn.Text = "OK";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// HelpDialog
			// 
			this.AcceptButton = this.OKBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.OKBtn;
			this.ClientSize = new System.Drawing.Size(480, 312);
			this.Controls.Add(this.OKBtn);
			this.Controls.Add(this.ShowChk);
			this.Controls.Add(this.HelpText);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HelpDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Ethos Cataloger help";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HelpDialog_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void HelpDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// No close reason is filtered, so OK, Escape and the title bar all store the checkbox
			// state.
			Ethos.Settings.SetParameter("general|helpActivated", ShowChk.Checked ? "1" : "0");
		}
	}
}
