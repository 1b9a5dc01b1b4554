/*
 * Shows a list of Commons.DataLabelPair items that the user can reorder, and hands the new order
 * back. ShowDialog(ArrayList) loads the list box. The Top, Up, Down and Bottom buttons each move
 * the selected item by inserting a copy at the target index and then removing the old entry. OK
 * copies the list box order into dataLabelList, which callers read through DataLabelList once the
 * dialog closes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Ethos.GUI.Dialogs
{
	public class ReorderColumnsDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button CancelBtn;
		private System.Windows.Forms.Button OKBtn;
		private System.Windows.Forms.ListBox ColumnList;
		private System.Windows.Forms.Button TopBtn;
		private System.Windows.Forms.Button UpBtn;
		private System.Windows.Forms.Button DownBtn;
		private System.Windows.Forms.Button BottomBtn;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Empty after construction and filled only when OK is clicked, so after Cancel it still
		/// holds the previous result.
		/// </summary>
		protected ArrayList	dataLabelList;

		public ReorderColumnsDialog()
		{
			InitializeComponent();

			dataLabelList = new ArrayList();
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// </summary>
		private void InitializeComponent()
		{
			this.CancelBtn = new System.Windows.Forms.Button();
			this.OKBtn = new System.Windows.Forms.Button();
			this.ColumnList = new System.Windows.Forms.ListBox();
			this.TopBtn = new System.Windows.Forms.Button();
			this.UpBtn = new System.Windows.Forms.Button();
			this.DownBtn = new System.Windows.Forms.Button();
			this.BottomBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CancelBtn.Location = new System.Drawing.Point(208, 40);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.TabIndex = 0;
			this.CancelBtn.Text = "Cancel";
			this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
			// 
			// OKBtn
			// 
			this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OKBtn.Location = new System.Drawing.Point(208, 8);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.TabIndex = 1;
			this.OKBtn.Text = "OK";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// ColumnList
			// 
			this.ColumnList.Location = new System.Drawing.Point(8, 8);
			this.ColumnList.Name = "ColumnList";
			this.ColumnList.Size = new System.Drawing.Size(192, 251);
			this.ColumnList.TabIndex = 2;
			// 
			// TopBtn
			// 
			this.TopBtn.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.TopBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.TopBtn.Location = new System.Drawing.Point(208, 136);
			this.TopBtn.Name = "TopBtn";
			this.TopBtn.TabIndex = 3;
			this.TopBtn.Text = "Top";
			this.TopBtn.Click += new System.EventHandler(this.TopBtn_Click);
			// 
			// UpBtn
			// 
			this.UpBtn.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.UpBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.UpBtn.Location = new System.Drawing.Point(208, 168);
			this.UpBtn.Name = "UpBtn";
			this.UpBtn.TabIndex = 4;
			this.UpBtn.Text = "Up";
			this.UpBtn.Click += new System.EventHandler(this.UpBtn_Click);
			// 
			// DownBtn
			// 
			this.DownBtn.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.DownBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.DownBtn.Location = new System.Drawing.Point(208, 200);
			this.DownBtn.Name = "DownBtn";
			this.DownBtn.TabIndex = 5;
			this.DownBtn.Text = "Down";
			this.DownBtn.Click += new System.EventHandler(this.DownBtn_Click);
			// 
			// BottomBtn
			// 
			this.BottomBtn.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.BottomBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.BottomBtn.Location = new System.Drawing.Point(208, 232);
			this.BottomBtn.Name = "BottomBtn";
			this.BottomBtn.TabIndex = 6;
			this.BottomBtn.Text = "Bottom";
			this.BottomBtn.Click += new System.EventHandler(this.BottomBtn_Click);
			// 
			// ReorderColumnsDialog
			// 
			this.AcceptButton = this.OKBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(296, 270);
			this.ControlBox = false;
			this.Controls.Add(this.BottomBtn);
			this.Controls.Add(this.DownBtn);
			this.Controls.Add(this.UpBtn);
			this.Controls.Add(this.TopBtn);
			this.Controls.Add(this.ColumnList);
			this.Controls.Add(this.OKBtn);
			this.Controls.Add(this.CancelBtn);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReorderColumnsDialog";
			this.ShowInTaskbar = false;
			this.Text = "Reordering columns...";
			this.ResumeLayout(false);

		}

		public ArrayList DataLabelList
		{
			get { return dataLabelList; }
		}

		/// <summary>
		/// The parameter hides the field, so only the list box is loaded and the caller's list is
		/// left untouched; the foreach cast throws InvalidCastException for any element that is not
		/// a DataLabelPair.
		/// </summary>
		public DialogResult ShowDialog(ArrayList dataLabelList)
		{
			ColumnList.BeginUpdate();
			ColumnList.Items.Clear();
			foreach(Commons.DataLabelPair dataLabelPair in dataLabelList)
				ColumnList.Items.Add(dataLabelPair);
			ColumnList.EndUpdate();

			return base.ShowDialog();
		}


		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			// Cleared first so that the list holds exactly the final order, not that order
			// appended to an earlier one.
			dataLabelList.Clear();

			foreach(Commons.DataLabelPair dataLabelPair in ColumnList.Items)
				dataLabelList.Add(dataLabelPair);

			Close();
		}

		private void CancelBtn_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void TopBtn_Click(object sender, System.EventArgs e)
		{
			if(ColumnList.SelectedIndex != -1)
			{
				// The original is one place further down once the copy is inserted at 0.
				int currentIndex = ColumnList.SelectedIndex;
				ColumnList.Items.Insert(0, ColumnList.Items[currentIndex]);
				ColumnList.Items.RemoveAt(currentIndex+1);
				ColumnList.SelectedIndex = 0;
			}
		}

		private void BottomBtn_Click(object sender, System.EventArgs e)
		{
			if(ColumnList.SelectedIndex != -1)
			{
				int itemCount = ColumnList.Items.Count;

				// Inserting at Count appends, which leaves the selected original at its index:
				// A,B,C with B selected becomes A,B,C,B, then A,C,B, and the selection moves to 2.
				ColumnList.Items.Insert(itemCount, ColumnList.Items[ColumnList.SelectedIndex]);
				ColumnList.Items.RemoveAt(ColumnList.SelectedIndex);
				ColumnList.SelectedIndex = itemCount - 1;
			}
		}

		private void UpBtn_Click(object sender, System.EventArgs e)
		{
			if(ColumnList.SelectedIndex != -1)
			{
				int currentIndex = ColumnList.SelectedIndex;

				if(currentIndex > 0)
				{
					// With A,B,C and C selected: the insert at 1 gives A,C,B,C, removing index 3
					// gives A,C,B, and the selection moves to 1.
					ColumnList.Items.Insert(currentIndex-1, ColumnList.Items[currentIndex]);
					ColumnList.Items.RemoveAt(currentIndex+1);
					ColumnList.SelectedIndex = currentIndex-1;
				}
			}

		}

		private void DownBtn_Click(object sender, System.EventArgs e)
		{
			if(ColumnList.SelectedIndex != -1)
			{
				int currentIndex = ColumnList.SelectedIndex;

				if(currentIndex < ColumnList.Items.Count-1)
				{
					// The copy goes to currentIndex+2 so that it lands after the next item: A,B,C
					// with A selected gives A,B,A,C, and removing index 0 leaves B,A,C.
					ColumnList.Items.Insert(currentIndex+2, ColumnList.Items[currentIndex]);
					ColumnList.Items.RemoveAt(currentIndex);
					ColumnList.SelectedIndex = currentIndex+1;
				}

			}
		}
	}

}
