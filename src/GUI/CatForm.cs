/*
 * Edits the current catalog's name, category label and category list, and writes each change
 * directly into Ethos.TheCatalog. Category buttons go through changed, which marks the catalog
 * modified, rebuilds the list with the affected row selected and calls Ethos.Refresh to update the
 * other windows. The text boxes are not applied on each keystroke: applyTexts copies them back
 * when a box loses focus, when the window is deactivated and on a user close. A user close hides
 * the form instead of disposing it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ethos.GUI
{
	/// <summary>
	/// Edits the catalog name, the label of its categories and the categories themselves.
	/// </summary>
	public class CatForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label NameLbl;
		private System.Windows.Forms.TextBox NameEdit;
		private System.Windows.Forms.Label CatLabelLbl;
		private System.Windows.Forms.TextBox CatLabelEdit;
		private System.Windows.Forms.ListView CatView;
		private System.Windows.Forms.ColumnHeader CatCol;
		private System.Windows.Forms.Button AddBtn;
		private System.Windows.Forms.Button RenameBtn;
		private System.Windows.Forms.Button ColorBtn;
		private System.Windows.Forms.Button DeleteBtn;
		private System.Windows.Forms.Button CloseBtn;
		private System.Windows.Forms.ColorDialog ColorDLG;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// One prompt dialog shared by Add and Rename, created once in the constructor.
		/// </summary>
		private global::Ethos.GUI.Dialogs.NewStringDialog theStringDialog;

		public CatForm()
		{
			InitializeComponent();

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
		private void InitializeComponent()
		{
			this.NameLbl = new System.Windows.Forms.Label();
			this.NameEdit = new System.Windows.Forms.TextBox();
			this.CatLabelLbl = new System.Windows.Forms.Label();
			this.CatLabelEdit = new System.Windows.Forms.TextBox();
			this.CatView = new System.Windows.Forms.ListView();
			this.CatCol = new System.Windows.Forms.ColumnHeader();
			this.AddBtn = new System.Windows.Forms.Button();
			this.RenameBtn = new System.Windows.Forms.Button();
			this.ColorBtn = new System.Windows.Forms.Button();
			this.DeleteBtn = new System.Windows.Forms.Button();
			this.CloseBtn = new System.Windows.Forms.Button();
			this.ColorDLG = new System.Windows.Forms.ColorDialog();
			this.SuspendLayout();
			// 
			// NameLbl
			// 
			this.NameLbl.Location = new System.Drawing.Point(8, 8);
			this.NameLbl.Name = "NameLbl";
			this.NameLbl.Size = new System.Drawing.Size(120, 16);
			this.NameLbl.TabIndex = 0;
			this.NameLbl.Text = "Catalog name :";
			// 
			// NameEdit
			// 
			this.NameEdit.Location = new System.Drawing.Point(8, 24);
			this.NameEdit.Name = "NameEdit";
			this.NameEdit.Size = new System.Drawing.Size(280, 20);
			this.NameEdit.TabIndex = 1;
			this.NameEdit.Leave += new System.EventHandler(this.Edit_Leave);
			// 
			// CatLabelLbl
			// 
			this.CatLabelLbl.Location = new System.Drawing.Point(8, 52);
			this.CatLabelLbl.Name = "CatLabelLbl";
			this.CatLabelLbl.Size = new System.Drawing.Size(120, 16);
			this.CatLabelLbl.TabIndex = 2;
			this.CatLabelLbl.Text = "Categories label :";
			// 
			// CatLabelEdit
			// 
			this.CatLabelEdit.Location = new System.Drawing.Point(8, 68);
			this.CatLabelEdit.Name = "CatLabelEdit";
			this.CatLabelEdit.Size = new System.Drawing.Size(280, 20);
			this.CatLabelEdit.TabIndex = 3;
			this.CatLabelEdit.Leave += new System.EventHandler(this.Edit_Leave);
			// 
			// CatView
			// 
			this.CatView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.CatCol});
			this.CatView.FullRowSelect = true;
			this.CatView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.CatView.HideSelection = false;
			this.CatView.Location = new System.Drawing.Point(8, 100);
			this.CatView.MultiSelect = false;
			this.CatView.Name = "CatView";
			this.CatView.Size = new System.Drawing.Size(192, 184);
			this.CatView.TabIndex = 4;
			this.CatView.UseCompatibleStateImageBehavior = false;
			this.CatView.View = System.Windows.Forms.View.Details;
			// 
			// CatCol
			// 
			this.CatCol.Text = "Categories";
			this.CatCol.Width = 170;
			// 
			// AddBtn
			// 
			this.AddBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AddBtn.Location = new System.Drawing.Point(208, 100);
			this.AddBtn.Name = "AddBtn";
			this.AddBtn.Size = new System.Drawing.Size(80, 23);
			this.AddBtn.TabIndex = 5;
			this.AddBtn.Text = "Add...";
			this.AddBtn.Click += new System.EventHandler(this.AddBtn_Click);
			// 
			// RenameBtn
			// 
			this.RenameBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.RenameBtn.Location = new System.Drawing.Point(208, 132);
			this.RenameBtn.Name = "RenameBtn";
			this.RenameBtn.Size = new System.Drawing.Size(80, 23);
			this.RenameBtn.TabIndex = 6;
			this.RenameBtn.Text = "Rename...";
			this.RenameBtn.Click += new System.EventHandler(this.RenameBtn_Click);
			// 
			// ColorBtn
			// 
			this.ColorBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ColorBtn.Location = new System.Drawing.Point(208, 164);
			this.ColorBtn.Name = "ColorBtn";
			this.ColorBtn.Size = new System.Drawing.Size(80, 23);
			this.ColorBtn.TabIndex = 7;
			this.ColorBtn.Text = "Colour...";
			this.ColorBtn.Click += new System.EventHandler(this.ColorBtn_Click);
			// 
			// DeleteBtn
			// 
			this.DeleteBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.DeleteBtn.Location = new System.Drawing.Point(208, 196);
			this.DeleteBtn.Name = "DeleteBtn";
			this.DeleteBtn.Size = new System.Drawing.Size(80, 23);
			this.DeleteBtn.TabIndex = 8;
			this.DeleteBtn.Text = "Delete";
			this.DeleteBtn.Click += new System.EventHandler(this.DeleteBtn_Click);
			// 
			// CloseBtn
			// 
			this.CloseBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CloseBtn.Location = new System.Drawing.Point(208, 261);
			this.CloseBtn.Name = "CloseBtn";
			this.CloseBtn.Size = new System.Drawing.Size(80, 23);
			this.CloseBtn.TabIndex = 9;
			this.CloseBtn.Text = "Close";
			this.CloseBtn.Click += new System.EventHandler(this.CloseBtn_Click);
			// 
			// CatForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(296, 292);
			this.Controls.Add(this.CloseBtn);
			this.Controls.Add(this.DeleteBtn);
			this.Controls.Add(this.ColorBtn);
			this.Controls.Add(this.RenameBtn);
			this.Controls.Add(this.AddBtn);
			this.Controls.Add(this.CatView);
			this.Controls.Add(this.CatLabelEdit);
			this.Controls.Add(this.CatLabelLbl);
			this.Controls.Add(this.NameEdit);
			this.Controls.Add(this.NameLbl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "CatForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Catalog";
			this.Deactivate += new System.EventHandler(this.Edit_Leave);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CatForm_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Rebuilds the category list and selects selectedIndex (-1 for none); reload also reads
		/// the name and label back from the catalog, discarding what was typed.
		/// </summary>
		public void DoRefresh(int selectedIndex, bool reload)
		{
			Catalog c = Ethos.TheCatalog;
			if (reload)
			{
				NameEdit.Text = c.Name;
				CatLabelEdit.Text = c.CatLabel;
			}

			// The same setting the albums list reads: 1 colours the row background, any other
			// value colours the text.
			int colorMethod = Ethos.Settings.GetInt32("layout|catColorMethod");
			CatView.BeginUpdate();
			CatView.Items.Clear();
			foreach (Category cat in c.Categories)
			{
				ListViewItem item = CatView.Items.Add(cat.Name);
				if (1 == colorMethod) item.BackColor = cat.Col;
				else item.ForeColor = cat.Col;
			}
			// An out-of-range index, such as -1 after a delete, leaves no row selected instead of
			// throwing.
			if (selectedIndex > -1 && selectedIndex < CatView.Items.Count) CatView.Items[selectedIndex].Selected = true;
			CatView.EndUpdate();
		}

		/// <summary>
		/// Removes category index from the catalog. Its albums get no category (-1) and the albums
		/// of the categories after it follow them down by one.
		/// </summary>
		public static void RemoveCategory(Catalog c, int index)
		{
			// Albums store category positions, so removing an entry shifts them. With categories
			// A, B, C and index 1, an album on B becomes -1 and an album on C goes from 2 to 1.
			c.Categories.RemoveAt(index);
			foreach (Album a in c)
			{
				if (a.Category == index) a.Category = -1;
				else if (a.Category > index) a.Category--;
			}
		}

		private int currentIndex
		{
			// MultiSelect is off, so at most one row is selected; -1 means there is none.
			get { return (CatView.SelectedIndices.Count > 0) ? CatView.SelectedIndices[0] : -1; }
		}

		private void changed(int index)
		{
			Ethos.TheCatalog.HasBeenModified = true;
			// reload is false so that the text boxes keep what the user has typed and not yet
			// applied.
			DoRefresh(index, false);
			Ethos.Refresh(this);
		}

		/// <summary>
		/// Name and label are written back when their box loses focus, when the window is left and
		/// when it closes, so a save from the main window sees what was typed.
		/// </summary>
		private void applyTexts()
		{
			Catalog c = Ethos.TheCatalog;
			// Comparing first means that leaving a box without editing it does not mark the
			// catalog modified.
			if (c.Name != NameEdit.Text || c.CatLabel != CatLabelEdit.Text)
			{
				c.Name = NameEdit.Text;
				c.CatLabel = CatLabelEdit.Text;
				// Keeps the selected category row through the rebuild.
				changed(currentIndex);
			}
		}

		private void Edit_Leave(object sender, System.EventArgs e)
		{
			applyTexts();
		}

		private void AddBtn_Click(object sender, System.EventArgs e)
		{
			if (DialogResult.OK == theStringDialog.ShowDialog("New category", "Type the name of the new category", ""))
			{
				Category cat = new Category();
				cat.Name = theStringDialog.ChosenString;
				// A new category starts black and is appended, so its row is the last one.
				cat.Col = Color.Black;
				Ethos.TheCatalog.Categories.Add(cat);
				changed(Ethos.TheCatalog.Categories.Count - 1);
			}
		}

		private void RenameBtn_Click(object sender, System.EventArgs e)
		{
			int index = currentIndex;
			// Rename, Colour and Delete do nothing when no category is selected.
			if (index < 0) return;
			Category cat = (Category)Ethos.TheCatalog.Categories[index];
			if (DialogResult.OK == theStringDialog.ShowDialog("Rename category", "Type the new name of the category", cat.Name))
			{
				cat.Name = theStringDialog.ChosenString;
				changed(index);
			}
		}

		private void ColorBtn_Click(object sender, System.EventArgs e)
		{
			int index = currentIndex;
			if (index < 0) return;
			Category cat = (Category)Ethos.TheCatalog.Categories[index];
			// Opens the colour dialog on the category's current colour.
			ColorDLG.Color = cat.Col;
			if (DialogResult.OK == ColorDLG.ShowDialog(this))
			{
				cat.Col = ColorDLG.Color;
				changed(index);
			}
		}

		private void DeleteBtn_Click(object sender, System.EventArgs e)
		{
			int index = currentIndex;
			if (index < 0) return;
			RemoveCategory(Ethos.TheCatalog, index);
			// Passes -1 because the removed row no longer exists and the rows after it are
			// renumbered.
			changed(-1);
		}

		private void CloseBtn_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void CatForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// The main window keeps this instance for the whole session, so a user close only hides
			// it.
			if (CloseReason.UserClosing == e.CloseReason)
			{
				applyTexts();
				e.Cancel = true;
				Hide();
			}
		}
	}
}
