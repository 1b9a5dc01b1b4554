using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Ethos.GUI
{
	/// <summary>
	/// Lists the albums of the current catalog, coloured by category; its selection drives the
	/// tracks window.
	/// </summary>
	public class AlbumsForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView AlbumsView;
		private System.Windows.Forms.ColumnHeader NameCol;
		private System.Windows.Forms.ColumnHeader ArtistCol;
		private System.Windows.Forms.ColumnHeader YearCol;
		private System.Windows.Forms.ColumnHeader TracksCol;
		private System.Windows.Forms.ContextMenu CatPopup;
		private System.ComponentModel.Container components = null;

		private bool shown = false;
		private bool refreshing = false;
		private bool selectionPending = false;

		public AlbumsForm()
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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.AlbumsView = new System.Windows.Forms.ListView();
			this.NameCol = new System.Windows.Forms.ColumnHeader();
			this.ArtistCol = new System.Windows.Forms.ColumnHeader();
			this.YearCol = new System.Windows.Forms.ColumnHeader();
			this.TracksCol = new System.Windows.Forms.ColumnHeader();
			this.CatPopup = new System.Windows.Forms.ContextMenu();
			this.SuspendLayout();
			// 
			// AlbumsView
			// 
			this.AlbumsView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.NameCol,
																						  this.ArtistCol,
																						  this.YearCol,
																						  this.TracksCol});
			this.AlbumsView.ContextMenu = this.CatPopup;
			this.AlbumsView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.AlbumsView.FullRowSelect = true;
			this.AlbumsView.HideSelection = false;
			this.AlbumsView.Location = new System.Drawing.Point(0, 0);
			this.AlbumsView.Name = "AlbumsView";
			this.AlbumsView.Size = new System.Drawing.Size(560, 300);
			this.AlbumsView.TabIndex = 0;
			this.AlbumsView.UseCompatibleStateImageBehavior = false;
			this.AlbumsView.View = System.Windows.Forms.View.Details;
			this.AlbumsView.SelectedIndexChanged += new System.EventHandler(this.AlbumsView_SelectedIndexChanged);
			// 
			// NameCol
			// 
			this.NameCol.Text = "Name";
			this.NameCol.Width = 250;
			// 
			// ArtistCol
			// 
			this.ArtistCol.Text = "Artist";
			this.ArtistCol.Width = 180;
			// 
			// YearCol
			// 
			this.YearCol.Text = "Year";
			this.YearCol.Width = 50;
			// 
			// TracksCol
			// 
			this.TracksCol.Text = "Tracks";
			this.TracksCol.Width = 50;
			// 
			// CatPopup
			// 
			this.CatPopup.Popup += new System.EventHandler(this.CatPopup_Popup);
			// 
			// AlbumsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(560, 300);
			this.ControlBox = false;
			this.Controls.Add(this.AlbumsView);
			this.Name = "AlbumsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Albums explorer";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AlbumsForm_FormClosing);
			this.ResumeLayout(false);

		}
		#endregion

		public void Show(int x, int y)
		{
			// The position is applied only on first display; later calls keep wherever the window
			// was moved.
			if (!shown)
			{
				this.Left = x;
				this.Top = y;
				shown = true;
			}
			base.Show();
		}

		public IList<Album> SelectedAlbums
		{
			get
			{
				List<Album> result = new List<Album>();
				foreach (ListViewItem item in AlbumsView.SelectedItems) result.Add((Album)item.Tag);
				return result;
			}
		}

		/// <summary>
		/// Rebuilds the list from the catalog; albums selected before stay selected if they are
		/// still in it.
		/// </summary>
		public void DoRefresh()
		{
			IList<Album> selected = SelectedAlbums;
			// 0 colours the text, 1 the background, as chosen in the settings.
			int colorMethod = Ethos.Settings.GetInt32("layout|catColorMethod");

			refreshing = true;
			AlbumsView.BeginUpdate();
			AlbumsView.Items.Clear();
			foreach (Album a in Ethos.TheCatalog)
			{
				ListViewItem item = new ListViewItem(a.Name);
				item.SubItems.Add(a.Artist);
				item.SubItems.Add(a.Year);
				item.SubItems.Add(a.NbTracks.ToString());
				item.Tag = a;
				if (a.Category > -1)
				{
					Color col = ((Category)Ethos.TheCatalog.Categories[a.Category]).Col;
					if (1 == colorMethod) item.BackColor = col;
					else item.ForeColor = col;
				}
				AlbumsView.Items.Add(item);
				if (selected.Contains(a)) item.Selected = true;
			}
			AlbumsView.EndUpdate();
			refreshing = false;
		}

		private void AlbumsView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// One click may raise the event once per item whose state changes; the other windows
			// are refreshed once, after all of them.
			if (refreshing || selectionPending) return;
			selectionPending = true;
			BeginInvoke(new MethodInvoker(notifySelection));
		}

		private void notifySelection()
		{
			selectionPending = false;
			Ethos.Refresh(this);
		}

		private void CatPopup_Popup(object sender, System.EventArgs e)
		{
			// Item i stands for category i-1, so "None" (item 0) gives -1.
			System.EventHandler eh = new System.EventHandler(this.CatMI_Click);
			CatPopup.MenuItems.Clear();
			CatPopup.MenuItems.Add("None", eh);
			foreach (Category c in Ethos.TheCatalog.Categories) CatPopup.MenuItems.Add(c.Name, eh);
		}

		private void CatMI_Click(object sender, System.EventArgs e)
		{
			int cat = ((System.Windows.Forms.MenuItem)sender).Index - 1;
			foreach (Album a in SelectedAlbums) a.Category = cat;
			Ethos.TheCatalog.HasBeenModified = true;
			// Ethos.Refresh skips the sender, so the colours of this list are redrawn here.
			DoRefresh();
			Ethos.Refresh(this);
		}

		private void AlbumsForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// The main window keeps this instance for the whole session, so a user close only hides
			// it; closes from the application itself go through.
			if (CloseReason.UserClosing == e.CloseReason)
			{
				e.Cancel = true;
				Hide();
			}
		}
	}
}
