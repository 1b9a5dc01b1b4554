/*
 * Reusable one-line text prompt. ShowDialog sets the caption, the prompt and the starting text,
 * and selects that text so typing replaces it. The OK click handler copies the box into
 * chosenString before the button's OK DialogResult closes the form, so callers read ChosenString
 * after an OK result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ethos.GUI.Dialogs
{
	/// <summary>
	/// Asks for one line of text.
	/// </summary>
	public class NewStringDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label PromptLbl;
		private System.Windows.Forms.TextBox ValueEdit;
		private System.Windows.Forms.Button OKBtn;
		private System.Windows.Forms.Button CancelBtn;
		private System.ComponentModel.Container components = null;
		private string chosenString = "";

		public NewStringDialog()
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
			this.PromptLbl = new System.Windows.Forms.Label();
			this.ValueEdit = new System.Windows.Forms.TextBox();
			this.OKBtn = new System.Windows.Forms.Button();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// PromptLbl
			// 
			this.PromptLbl.Location = new System.Drawing.Point(8, 8);
			this.PromptLbl.Name = "PromptLbl";
			this.PromptLbl.Size = new System.Drawing.Size(280, 16);
			this.PromptLbl.TabIndex = 0;
			// 
			// ValueEdit
			// 
			this.ValueEdit.Location = new System.Drawing.Point(8, 28);
			this.ValueEdit.Name = "ValueEdit";
			this.ValueEdit.Size = new System.Drawing.Size(280, 20);
			this.ValueEdit.TabIndex = 1;
			// 
			// OKBtn
			// 
			this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OKBtn.Location = new System.Drawing.Point(132, 60);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.Size = new System.Drawing.Size(75, 23);
			this.OKBtn.TabIndex = 2;
			this.OKBtn.Text = "OK";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CancelBtn.Location = new System.Drawing.Point(213, 60);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(75, 23);
			this.CancelBtn.TabIndex = 3;
			this.CancelBtn.Text = "Cancel";
			// 
			// NewStringDialog
			// 
			this.AcceptButton = this.OKBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(296, 92);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OKBtn);
			this.Controls.Add(this.ValueEdit);
			this.Controls.Add(this.PromptLbl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewStringDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public string ChosenString
		{
			get { return chosenString; }
		}

		/// <summary>
		/// ChosenString is only set by OK; Cancel leaves the previous value.
		/// </summary>
		public DialogResult ShowDialog(string title, string prompt, string initialValue)
		{
			this.Text = title;
			PromptLbl.Text = prompt;
			ValueEdit.Text = initialValue;
			// Selecting all the text lets a rename overwrite the old name by typing, or keep it
			// with Enter.
			ValueEdit.SelectAll();
			ActiveControl = ValueEdit;
			return base.ShowDialog();
		}

		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			// Enter also reaches this handler, because OK is the AcceptButton.
			chosenString = ValueEdit.Text;
		}
	}
}
