/*
 * Displays and filters the application's log in a small tool window. It registers itself with Log
 * as a device. DoLog adds one list row per item whose level bit is in the "general|logLevel" mask,
 * which it reads from Settings on every call. The four toolbar toggles rebuild that mask, save it,
 * and replay the whole Log history through DoRefresh. The form can also write the visible messages
 * to a text file, clear the shared Log, and copy selected rows to the clipboard.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;
using ATL.Logging;

namespace Ethos.GUI
{
	using static global::Ethos.Ethos;
	/// <summary>
	/// Small window showing the Log and offering options about what to log is Ethos
	/// Ethos 1.0 to Ethos 1.1 modifications : show() got a x and y parameters
	/// </summary>
	public class LogForm : System.Windows.Forms.Form, ILogDevice
	{
		// Icons for log states
		private const int	II_DEBUG =		0;
		private const int	II_INFO =		1;
		private const int	II_WARNING =	2;
		private const int	II_ERROR =		3;

		private System.Windows.Forms.ToolBar LogToolBar;
		private System.Windows.Forms.ToolBarButton DebugBtn;
		private System.Windows.Forms.ToolBarButton InfoBtn;
		private System.Windows.Forms.ToolBarButton WarningBtn;
		private System.Windows.Forms.ToolBarButton ErrorBtn;
		private System.Windows.Forms.ListView LogView;
		private System.Windows.Forms.Button SaveBtn;
		private System.Windows.Forms.ColumnHeader TimeCol;
		private System.Windows.Forms.ColumnHeader MessageCol;
		private System.Windows.Forms.SaveFileDialog SaveDLG;
		private System.Windows.Forms.ImageList StateImgs;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.ContextMenuStrip LogPopup;
		private System.Windows.Forms.ToolStripMenuItem copyToClipboardToolStripMenuItem;

		public LogForm()
		{
			InitializeComponent();

			// Log levels : debug = 8, info = 4, warning = 2, error = 1
			int logLevel = Settings.GetInt32("general|logLevel");
			// A button starts pressed only if its bit is set in the mask; for example, logLevel 5
			// (info 4 + error 1) presses only Info and Error.
			DebugBtn.Pushed = (logLevel & Log.LV_DEBUG) > 0;
			InfoBtn.Pushed = (logLevel & Log.LV_INFO) > 0;
			WarningBtn.Pushed = (logLevel & Log.LV_WARNING) > 0;
			ErrorBtn.Pushed = (logLevel & Log.LV_ERROR) > 0;

			Log.Register(this);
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogForm));
			this.LogView = new System.Windows.Forms.ListView();
			this.TimeCol = new System.Windows.Forms.ColumnHeader();
			this.MessageCol = new System.Windows.Forms.ColumnHeader();
			this.StateImgs = new System.Windows.Forms.ImageList(this.components);
			this.LogToolBar = new System.Windows.Forms.ToolBar();
			this.DebugBtn = new System.Windows.Forms.ToolBarButton();
			this.InfoBtn = new System.Windows.Forms.ToolBarButton();
			this.WarningBtn = new System.Windows.Forms.ToolBarButton();
			this.ErrorBtn = new System.Windows.Forms.ToolBarButton();
			this.SaveBtn = new System.Windows.Forms.Button();
			this.SaveDLG = new System.Windows.Forms.SaveFileDialog();
			this.button1 = new System.Windows.Forms.Button();
			this.LogPopup = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.copyToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.LogPopup.SuspendLayout();
			this.SuspendLayout();
			// 
			// LogView
			// 
			this.LogView.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.LogView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LogView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.TimeCol,
																					  this.MessageCol});
			this.LogView.ContextMenuStrip = this.LogPopup;
			this.LogView.FullRowSelect = true;
			this.LogView.Location = new System.Drawing.Point(0, 40);
			this.LogView.Name = "LogView";
			this.LogView.Size = new System.Drawing.Size(608, 280);
			this.LogView.SmallImageList = this.StateImgs;
			this.LogView.TabIndex = 0;
			this.LogView.UseCompatibleStateImageBehavior = false;
			this.LogView.View = System.Windows.Forms.View.Details;
			// 
			// TimeCol
			// 
			this.TimeCol.Text = "Time";
			this.TimeCol.Width = 88;
			// 
			// MessageCol
			// 
			this.MessageCol.Text = "Message";
			this.MessageCol.Width = 518;
			// 
			// LogPopup
			// 
			this.LogPopup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																					  this.copyToClipboardToolStripMenuItem});
			this.LogPopup.Name = "LogPopup";
			this.LogPopup.ShowImageMargin = false;
			this.LogPopup.Size = new System.Drawing.Size(145, 26);
			this.copyToClipboardToolStripMenuItem.Name = "copyToClipboardToolStripMenuItem";
			this.copyToClipboardToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
			this.copyToClipboardToolStripMenuItem.Text = "Copy to clipboard";
			this.copyToClipboardToolStripMenuItem.Click += new System.EventHandler(this.copyToClipboardToolStripMenuItem_Click);
			// 
			// StateImgs
			// 
			this.StateImgs.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("StateImgs.ImageStream")));
			this.StateImgs.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// LogToolBar
			// 
			this.LogToolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.LogToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						  this.DebugBtn,
																						  this.InfoBtn,
																						  this.WarningBtn,
																						  this.ErrorBtn});
			this.LogToolBar.Divider = false;
			this.LogToolBar.DropDownArrows = true;
			this.LogToolBar.ImageList = this.StateImgs;
			this.LogToolBar.Location = new System.Drawing.Point(0, 0);
			this.LogToolBar.Name = "LogToolBar";
			this.LogToolBar.ShowToolTips = true;
			this.LogToolBar.Size = new System.Drawing.Size(608, 38);
			this.LogToolBar.TabIndex = 3;
			this.LogToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.LogToolBar_ButtonClick);
			// 
			// DebugBtn
			// 
			this.DebugBtn.ImageIndex = 0;
			this.DebugBtn.Name = "DebugBtn";
			this.DebugBtn.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.DebugBtn.Text = "Debug";
			// 
			// InfoBtn
			// 
			this.InfoBtn.ImageIndex = 1;
			this.InfoBtn.Name = "InfoBtn";
			this.InfoBtn.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.InfoBtn.Text = "Infos";
			// 
			// WarningBtn
			// 
			this.WarningBtn.ImageIndex = 2;
			this.WarningBtn.Name = "WarningBtn";
			this.WarningBtn.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.WarningBtn.Text = "Warnings";
			// 
			// ErrorBtn
			// 
			this.ErrorBtn.ImageIndex = 3;
			this.ErrorBtn.Name = "ErrorBtn";
			this.ErrorBtn.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.ErrorBtn.Text = "Errors";
			// 
			// SaveBtn
			// 
			this.SaveBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.SaveBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.SaveBtn.Location = new System.Drawing.Point(520, 328);
			this.SaveBtn.Name = "SaveBtn";
			this.SaveBtn.Size = new System.Drawing.Size(80, 23);
			this.SaveBtn.TabIndex = 1;
			this.SaveBtn.Text = "Save As...";
			this.SaveBtn.Click += new System.EventHandler(this.SaveBtn_Click);
			// 
			// SaveDLG
			// 
			this.SaveDLG.DefaultExt = "*.txt";
			this.SaveDLG.FileName = "log.txt";
			this.SaveDLG.Filter = "Text file|*.txt|All files|*.*";
			this.SaveDLG.FileOk += new System.ComponentModel.CancelEventHandler(this.SaveDLG_FileOk);
			// 
			// button1
			// 
			this.button1.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button1.Location = new System.Drawing.Point(8, 328);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 4;
			this.button1.Text = "Clear";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// LogForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(608, 384);
			this.ControlBox = false;
			this.Controls.Add(this.button1);
			this.Controls.Add(this.LogToolBar);
			this.Controls.Add(this.SaveBtn);
			this.Controls.Add(this.LogView);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(616, 392);
			this.Name = "LogForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Ethos Log";
			this.LogPopup.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Shows the form with coordinates, when called the first time
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		public void Show(int x, int y)
		{
			// The coordinates apply only on the first call, so later calls leave the window
			// wherever it was.
			if (!shown)
			{
				this.Left = x;
				this.Top = y;
				shown = true;
			}
			base.Show();
		}

		private String formatTime(DateTime aTime) 
		{
			return aTime.ToLongTimeString();
		}

		#region ILogDevice Members
		public void DoLog(Log.LogItem	anItem)
		{	
			int logLevel = Settings.GetInt32("general|logLevel");
			// Items are kept only when their level bit is in the current mask. For example, a
			// warning (2) checked against mask 13 gives 2 & 13 = 0, so it is dropped.
			if ((anItem.Level & logLevel) >0)
			{
				ListViewItem cur = LogView.Items.Add(formatTime(anItem.When));
				// A level other than the four known values leaves the row without an icon.
				switch (anItem.Level) 
				{
					case Log.LV_DEBUG:   cur.ImageIndex = II_DEBUG;
						break;
					case Log.LV_INFO:    cur.ImageIndex = II_INFO;
						break;
					case Log.LV_WARNING:
						cur.ImageIndex = II_WARNING;
						break;
					case Log.LV_ERROR:   
						cur.ImageIndex = II_ERROR;
						break;
				}
				// The message becomes sub-item 1 after the time text at index 0, and saveLog and
				// the clipboard copy both depend on this order.
				cur.SubItems.Add(anItem.Message);
			}
		}
		private delegate void logDelegate(Log.LogItem anItem);

		public void DoRefresh()
		{
			// Replaying the full history through DoLog applies the current filter to old items
			// too. BeginUpdate and EndUpdate stop the list from redrawing after each added row.
			LogView.BeginUpdate();
			LogView.Items.Clear();
			ArrayList allItems = Log.GetAllItems();
			foreach (Log.LogItem cur in allItems) DoLog(cur);
			LogView.EndUpdate();
		}
		#endregion

		private void SaveBtn_Click(object sender, System.EventArgs e)
		{
			SaveDLG.InitialDirectory = Settings.GetString("dirs|logFiles");
			SaveDLG.ShowDialog();
		}

		private void LogToolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// The mask is the sum of the pressed bits; for example, Debug and Warning pressed give
			// 8 + 2 = 10. It is saved before the refresh so that DoLog reads the new value.
			int logLevel = 0;
			
			if (DebugBtn.Pushed) logLevel += Log.LV_DEBUG;
			if (InfoBtn.Pushed) logLevel += Log.LV_INFO;
			if (WarningBtn.Pushed) logLevel += Log.LV_WARNING;
			if (ErrorBtn.Pushed) logLevel += Log.LV_ERROR;
			Settings.SetParameter("general|logLevel", logLevel);
			DoRefresh();
		}

		private void SaveDLG_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			string		logFile = SaveDLG.FileName;
			if (logFile.Length >0)
			{
                int		sepIndex = logFile.LastIndexOf (Path.DirectorySeparatorChar);
                // The text before the last separator is stored as the folder the dialog opens in
                // next time.
                Settings.SetParameter("dirs|logFiles", logFile.Substring(0, sepIndex));
				if (!saveLog(logFile))
				{
					MessageBox.Show(this, "SAVING INCOMPLETE ! An error has occured while saving !");
				}
			}
		}
		private bool saveLog(string iPath)
		{
			FileStream		stream= null;
			StreamWriter	writer = null;
			bool result = true;
			try
			{
				stream = new FileStream(iPath, FileMode.Create, FileAccess.Write);
				writer = new StreamWriter(stream);

				writer.WriteLine("== ETHOS v."+Ethos.VersionString+" LOG FILE ==");
				writer.WriteLine("");
				
				foreach (ListViewItem cur in LogView.Items) 
				{
					// Starting at 1 skips the time column, so each line holds only the later
					// columns joined by " - ".
					for (int i=1;i<cur.SubItems.Count;i++)
					{
						writer.Write(cur.SubItems[i].Text);
						if (i<cur.SubItems.Count-1) writer.Write(" - ");
					}
					writer.WriteLine("");
					writer.Flush();
				}		
				
			}
			catch(Exception e)
			{
				// An exception ends the write early and makes the method return false. The closes
				// come after the catch, so they run in both cases.
				System.Console.WriteLine(e.StackTrace);	
				result = false;
			} 
			if (writer != null)	writer.Close();
			if (stream != null) stream.Close();

			return result;
		}

		private bool shown = false;

		private void button1_Click(object sender, System.EventArgs e)
		{
			// This empties the shared Log and not just the view, so the refresh then shows an
			// empty history.
			Log.ClearAll();
			DoRefresh();
		}

		private void copyToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
		{
			StringBuilder result = new StringBuilder("");
			foreach (ListViewItem cur in this.LogView.SelectedItems)
			{
				// Each selected row is copied as time, a tab, then the message, one line per row.
				// With no selection the clipboard is left unchanged.
				result.Append(cur.SubItems[0].Text).Append("\t")
					  .Append(cur.SubItems[1].Text).Append("\n");;
			}
			if (result.Length > 0) Clipboard.SetText(result.ToString());
		}
	}
}
