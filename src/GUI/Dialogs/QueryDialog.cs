/*
 * Provides a modal Windows Forms dialog in which the user builds a formula of criteria over album
 * or track metadata and runs it against a caller-supplied list of albums. The caller sets the mode
 * and the album list, calls ShowDialog, and reads GetSelectedEntities after an OK result. Picking
 * a field calls ViewItem, which shows the input panel and operators for that field's data type.
 * Add and Update build a FormulaMember from the visible controls into theFormula. DoRefresh then
 * rebuilds FormulaView from theFormula, so list item i always stands for formula member i.
 */
namespace Ethos.GUI.Dialogs
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Runtime;
	using Entities.Query;
	using static global::Ethos.Ethos;

	public class QueryDialog : System.Windows.Forms.Form
	{
		public const int QM_ALBUMS = 0;
		public const int QM_TRACKS = 1;

		/// <summary>
		/// Order matters: MetaCb item i maps to entry i of this array in album mode, and each
		/// handler looks the field up again by index, so reordering changes what every combo
		/// position means.
		/// </summary>
		private static long[] AlbumsMetas = new long[]{
														  MetaDataManager.ID_ALBUM,
														  MetaDataManager.ID_ARTIST,
														  MetaDataManager.ID_YEAR,
														  MetaDataManager.ID_GENRE,
														  MetaDataManager.ID_CAT,
														  MetaDataManager.ID_COMMENT,
														  MetaDataManager.ID_BITRATE,
														  MetaDataManager.ID_DURATION,
														  MetaDataManager.ID_RATING,
														  MetaDataManager.ID_B_SIZE,
														  MetaDataManager.ID_KB_SIZE,
														  MetaDataManager.ID_MB_SIZE,
														  MetaDataManager.ID_CATALOG,
														  MetaDataManager.ID_NUM_CDS,
													  };

		/// <summary>
		/// Track-mode counterpart of AlbumsMetas; MetaCb item i maps to entry i here.
		/// </summary>
		private static long[] TracksMetas = new long[]{
														  MetaDataManager.ID_TITLE,
														  MetaDataManager.ID_ARTIST,
														  MetaDataManager.ID_YEAR,
														  MetaDataManager.ID_GENRE,
														  MetaDataManager.ID_COMMENT,
														  MetaDataManager.ID_BITRATE,
														  MetaDataManager.ID_DURATION,
														  MetaDataManager.ID_RATING,
														  MetaDataManager.ID_B_SIZE,
														  MetaDataManager.ID_KB_SIZE,
														  MetaDataManager.ID_MB_SIZE,
														  MetaDataManager.ID_CODEC_FAMILY,
														  MetaDataManager.ID_CODEC,
													  };

		private System.Windows.Forms.Button CancelBtn;
		private System.Windows.Forms.Button OKBtn;
		private System.Windows.Forms.ComboBox MetaCb;
		private System.Windows.Forms.Button AddBtn;
		private System.Windows.Forms.Button LeftBracketBtn;
		private System.Windows.Forms.Button RightBracketBtn;
		private System.Windows.Forms.Button AndBtn;
		private System.Windows.Forms.Button OrBtn;
		private System.Windows.Forms.Panel AlphaPanel;
		private System.Windows.Forms.TextBox AlphaEdit;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Panel NumPanel;
		private System.Windows.Forms.Panel CatPanel;
		private System.Windows.Forms.ComboBox CatCb;
		private System.Windows.Forms.NumericUpDown NumUd;
		private System.Windows.Forms.GroupBox QueryBox;
		private System.Windows.Forms.ListView FormulaView;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ComboBox OperatorCb;
		/// <summary>
		/// Operator codes offered for the current field; OperatorCb item i maps to entry i, and
		/// lists differ in length by data type and field.
		/// </summary>
		private System.Collections.ArrayList currentOperators;
		/// <summary>
		/// Albums supplied by SetAlbumsList; must be set before Run Query, since both modes iterate
		/// it as albums.
		/// </summary>
		private System.Collections.ArrayList targetList;
		/// <summary>
		/// Filled by Run Query and handed out as the same instance by GetSelectedEntities, holding
		/// albums or tracks depending on mode.
		/// </summary>
		private System.Collections.ArrayList resultList;
		private System.Windows.Forms.ImageList OpList;
		private System.Windows.Forms.ColumnHeader Query;
		private System.Windows.Forms.Button RemoveBracketBtn;
		private System.Windows.Forms.Button RemoveBtn;
		/// <summary>
		/// Created once in the constructor and not reset by ShowDialog, so a formula built earlier
		/// is still shown when the dialog is reopened.
		/// </summary>
		private Formula theFormula;
		/// <summary>
		/// Operator index remembered across field changes so the user's choice survives switching
		/// between fields of the same data type.
		/// </summary>
		private int currentOperator;
		private System.Windows.Forms.Button UpdateBtn;
		private int currentDataType;
		/// <summary>
		/// QM_ALBUMS or QM_TRACKS; picks the field array, the title and how Run Query walks
		/// targetList.
		/// </summary>
		private int mode;

		public QueryDialog()
		{
			InitializeComponent();
			
			currentOperators=new ArrayList();
			resultList=new ArrayList();
			theFormula=new Formula();
		}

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
		/// Returns the live list, not a copy; it is cleared and refilled on the next Run Query.
		/// </summary>
		public ArrayList GetSelectedEntities()
		{
			return resultList;
		}

		public void SetAlbumsList(ArrayList theList)
		{
			targetList=theList;
		}

		public void SetMode(int theMode)
		{
			mode=theMode;
		}

		/// <summary>
		/// Resets the remembered operator and rebuilds the field combo for the current mode;
		/// setting SelectedIndex to 0 raises MetaCb_SelectedIndexChanged, which shows the first
		/// field's panel and operators through ViewItem.
		/// </summary>
		public DialogResult ShowDialog()
		{
			currentOperator=0;
			currentDataType=0;
			UpdateBtn.Visible=false;

			FormulaView.SelectedItems.Clear();

			long[] localMetas=new long[0];
			string windowTitle="Criterions for ";
			
			switch(mode)
			{
				case QM_ALBUMS:
					localMetas=AlbumsMetas;
					windowTitle+="albums";
					break;

				case QM_TRACKS:
					localMetas=TracksMetas;
					windowTitle+="track";
					break;

			}

			MetaCb.Items.Clear();
			for(int i=0;i<localMetas.Length;i++)
				MetaCb.Items.Add(Meta.GetLabel(localMetas[i]));
			MetaCb.SelectedIndex=0;


			this.QueryBox.Text=windowTitle;

			// Redraws any formula kept from an earlier showing and sets whether Run Query is
			// enabled.
			DoRefresh();
			return base.ShowDialog(); 
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne pas modifier
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(QueryDialog));
			this.MetaCb = new System.Windows.Forms.ComboBox();
			this.AddBtn = new System.Windows.Forms.Button();
			this.QueryBox = new System.Windows.Forms.GroupBox();
			this.OperatorCb = new System.Windows.Forms.ComboBox();
			this.NumPanel = new System.Windows.Forms.Panel();
			this.NumUd = new System.Windows.Forms.NumericUpDown();
			this.CatPanel = new System.Windows.Forms.Panel();
			this.CatCb = new System.Windows.Forms.ComboBox();
			this.AlphaPanel = new System.Windows.Forms.Panel();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.AlphaEdit = new System.Windows.Forms.TextBox();
			this.FormulaView = new System.Windows.Forms.ListView();
			this.Query = new System.Windows.Forms.ColumnHeader();
			this.OpList = new System.Windows.Forms.ImageList(this.components);
			this.LeftBracketBtn = new System.Windows.Forms.Button();
			this.RightBracketBtn = new System.Windows.Forms.Button();
			this.RemoveBracketBtn = new System.Windows.Forms.Button();
			this.AndBtn = new System.Windows.Forms.Button();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.OKBtn = new System.Windows.Forms.Button();
			this.OrBtn = new System.Windows.Forms.Button();
			this.RemoveBtn = new System.Windows.Forms.Button();
			this.UpdateBtn = new System.Windows.Forms.Button();
			this.QueryBox.SuspendLayout();
			this.NumPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.NumUd)).BeginInit();
			this.CatPanel.SuspendLayout();
			this.AlphaPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// MetaCb
			// 
			this.MetaCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.MetaCb.Location = new System.Drawing.Point(8, 24);
			this.MetaCb.MaxDropDownItems = 16;
			this.MetaCb.Name = "MetaCb";
			this.MetaCb.Size = new System.Drawing.Size(136, 21);
			this.MetaCb.TabIndex = 0;
			this.MetaCb.SelectedIndexChanged += new System.EventHandler(this.MetaCb_SelectedIndexChanged);
			// 
			// AddBtn
			// 
			this.AddBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AddBtn.Location = new System.Drawing.Point(408, 80);
			this.AddBtn.Name = "AddBtn";
			this.AddBtn.TabIndex = 1;
			this.AddBtn.Text = "Add";
			this.AddBtn.Click += new System.EventHandler(this.AddBtn_Click);
			// 
			// QueryBox
			// 
			this.QueryBox.Controls.Add(this.OperatorCb);
			this.QueryBox.Controls.Add(this.MetaCb);
			this.QueryBox.Controls.Add(this.NumPanel);
			this.QueryBox.Controls.Add(this.CatPanel);
			this.QueryBox.Controls.Add(this.AlphaPanel);
			this.QueryBox.Location = new System.Drawing.Point(8, 8);
			this.QueryBox.Name = "QueryBox";
			this.QueryBox.Size = new System.Drawing.Size(472, 100);
			this.QueryBox.TabIndex = 2;
			this.QueryBox.TabStop = false;
			this.QueryBox.Text = "Criterions";
			// 
			// OperatorCb
			// 
			this.OperatorCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.OperatorCb.Location = new System.Drawing.Point(152, 24);
			this.OperatorCb.Name = "OperatorCb";
			this.OperatorCb.Size = new System.Drawing.Size(104, 21);
			this.OperatorCb.TabIndex = 0;
			// 
			// NumPanel
			// 
			this.NumPanel.Controls.Add(this.NumUd);
			this.NumPanel.Location = new System.Drawing.Point(8, 16);
			this.NumPanel.Name = "NumPanel";
			this.NumPanel.Size = new System.Drawing.Size(456, 80);
			this.NumPanel.TabIndex = 3;
			// 
			// NumUd
			// 
			this.NumUd.Location = new System.Drawing.Point(256, 8);
			this.NumUd.Maximum = new System.Decimal(new int[] {
																  100000,
																  0,
																  0,
																  0});
			this.NumUd.Name = "NumUd";
			this.NumUd.Size = new System.Drawing.Size(96, 20);
			this.NumUd.TabIndex = 0;
			// 
			// CatPanel
			// 
			this.CatPanel.Controls.Add(this.CatCb);
			this.CatPanel.Location = new System.Drawing.Point(8, 16);
			this.CatPanel.Name = "CatPanel";
			this.CatPanel.Size = new System.Drawing.Size(456, 80);
			this.CatPanel.TabIndex = 4;
			// 
			// CatCb
			// 
			this.CatCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CatCb.Location = new System.Drawing.Point(256, 8);
			this.CatCb.Name = "CatCb";
			this.CatCb.Size = new System.Drawing.Size(192, 21);
			this.CatCb.TabIndex = 0;
			// 
			// AlphaPanel
			// 
			this.AlphaPanel.Controls.Add(this.label4);
			this.AlphaPanel.Controls.Add(this.label3);
			this.AlphaPanel.Controls.Add(this.label2);
			this.AlphaPanel.Controls.Add(this.AlphaEdit);
			this.AlphaPanel.Location = new System.Drawing.Point(8, 16);
			this.AlphaPanel.Name = "AlphaPanel";
			this.AlphaPanel.Size = new System.Drawing.Size(456, 80);
			this.AlphaPanel.TabIndex = 2;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(32, 64);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(248, 16);
			this.label4.TabIndex = 3;
			this.label4.Text = "? = any character or no character";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(32, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 16);
			this.label3.TabIndex = 2;
			this.label3.Text = "* = any text";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(240, 16);
			this.label2.TabIndex = 1;
			this.label2.Text = "NB : You may use the following jokers :";
			// 
			// AlphaEdit
			// 
			this.AlphaEdit.Location = new System.Drawing.Point(256, 8);
			this.AlphaEdit.Name = "AlphaEdit";
			this.AlphaEdit.Size = new System.Drawing.Size(192, 20);
			this.AlphaEdit.TabIndex = 0;
			this.AlphaEdit.Text = "";
			this.AlphaEdit.TextChanged += new System.EventHandler(this.AlphaEdit_TextChanged);
			// 
			// FormulaView
			// 
			this.FormulaView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.Query});
			this.FormulaView.FullRowSelect = true;
			this.FormulaView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.FormulaView.HideSelection = false;
			this.FormulaView.Location = new System.Drawing.Point(8, 112);
			this.FormulaView.Name = "FormulaView";
			this.FormulaView.Size = new System.Drawing.Size(392, 208);
			this.FormulaView.SmallImageList = this.OpList;
			this.FormulaView.TabIndex = 3;
			this.FormulaView.View = System.Windows.Forms.View.Details;
			this.FormulaView.SelectedIndexChanged += new System.EventHandler(this.FormulaView_SelectedIndexChanged);
			// 
			// Query
			// 
			this.Query.Width = 388;
			// 
			// OpList
			// 
			this.OpList.ImageSize = new System.Drawing.Size(16, 16);
			this.OpList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("OpList.ImageStream")));
			this.OpList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// LeftBracketBtn
			// 
			this.LeftBracketBtn.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.LeftBracketBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.LeftBracketBtn.Location = new System.Drawing.Point(408, 232);
			this.LeftBracketBtn.Name = "LeftBracketBtn";
			this.LeftBracketBtn.TabIndex = 4;
			this.LeftBracketBtn.Text = "(";
			this.LeftBracketBtn.Click += new System.EventHandler(this.LeftBracketBtn_Click);
			// 
			// RightBracketBtn
			// 
			this.RightBracketBtn.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.RightBracketBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.RightBracketBtn.Location = new System.Drawing.Point(408, 264);
			this.RightBracketBtn.Name = "RightBracketBtn";
			this.RightBracketBtn.TabIndex = 5;
			this.RightBracketBtn.Text = ")";
			this.RightBracketBtn.Click += new System.EventHandler(this.RightBracketBtn_Click);
			// 
			// RemoveBracketBtn
			// 
			this.RemoveBracketBtn.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.RemoveBracketBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.RemoveBracketBtn.Location = new System.Drawing.Point(408, 296);
			this.RemoveBracketBtn.Name = "RemoveBracketBtn";
			this.RemoveBracketBtn.TabIndex = 6;
			this.RemoveBracketBtn.Click += new System.EventHandler(this.RemoveBracketBtn_Click);
			// 
			// AndBtn
			// 
			this.AndBtn.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.AndBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.AndBtn.Location = new System.Drawing.Point(408, 152);
			this.AndBtn.Name = "AndBtn";
			this.AndBtn.TabIndex = 7;
			this.AndBtn.Text = "AND";
			this.AndBtn.Click += new System.EventHandler(this.AndBtn_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CancelBtn.Location = new System.Drawing.Point(408, 328);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.TabIndex = 9;
			this.CancelBtn.Text = "Cancel";
			// 
			// OKBtn
			// 
			this.OKBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OKBtn.Location = new System.Drawing.Point(304, 328);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.Size = new System.Drawing.Size(96, 23);
			this.OKBtn.TabIndex = 10;
			this.OKBtn.Text = "Run Query";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// OrBtn
			// 
			this.OrBtn.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.OrBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.OrBtn.Location = new System.Drawing.Point(408, 184);
			this.OrBtn.Name = "OrBtn";
			this.OrBtn.TabIndex = 11;
			this.OrBtn.Text = "OR";
			this.OrBtn.Click += new System.EventHandler(this.OrBtn_Click);
			// 
			// RemoveBtn
			// 
			this.RemoveBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.RemoveBtn.Location = new System.Drawing.Point(408, 112);
			this.RemoveBtn.Name = "RemoveBtn";
			this.RemoveBtn.TabIndex = 12;
			this.RemoveBtn.Text = "Remove";
			this.RemoveBtn.Click += new System.EventHandler(this.RemoveBtn_Click);
			// 
			// UpdateBtn
			// 
			this.UpdateBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.UpdateBtn.Location = new System.Drawing.Point(408, 56);
			this.UpdateBtn.Name = "UpdateBtn";
			this.UpdateBtn.TabIndex = 13;
			this.UpdateBtn.Text = "Update";
			this.UpdateBtn.Visible = false;
			this.UpdateBtn.Click += new System.EventHandler(this.UpdateBtn_Click);
			// 
			// QueryDialog
			// 
			this.AcceptButton = this.OKBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(488, 358);
			this.ControlBox = false;
			this.Controls.Add(this.UpdateBtn);
			this.Controls.Add(this.AddBtn);
			this.Controls.Add(this.RemoveBtn);
			this.Controls.Add(this.OrBtn);
			this.Controls.Add(this.OKBtn);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.AndBtn);
			this.Controls.Add(this.RemoveBracketBtn);
			this.Controls.Add(this.RightBracketBtn);
			this.Controls.Add(this.LeftBracketBtn);
			this.Controls.Add(this.FormulaView);
			this.Controls.Add(this.QueryBox);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "QueryDialog";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Query Editor";
			this.QueryBox.ResumeLayout(false);
			this.NumPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.NumUd)).EndInit();
			this.CatPanel.ResumeLayout(false);
			this.AlphaPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Rebuilds the list from theFormula, one item per member, each labelled with the field
		/// label, the short operator label and the member's text, then wrapped by
		/// Operator.AddBracket according to its bracket mark; each item's Tag holds its member.
		/// </summary>
		private void DoRefresh()
		{

			FormulaView.BeginUpdate();
			FormulaView.Items.Clear();

			ListViewItem lvi;
			string label;


			foreach(FormulaMember theMember in theFormula)
			{
				label=Meta.GetLabel(theMember.Meta);
				label+=" "+Operator.GetShortLabel(theMember.Op);
				label+=" "+theMember.Text;
				label=Operator.AddBracket(label,theMember.Bracket);

				lvi=FormulaView.Items.Add(label);
				// The first member has nothing before it to join to, so its connector icon is left
				// blank; later items show their Preop through the image list.
				if(lvi.Index>0)
					lvi.ImageIndex=theMember.Preop;
				lvi.Tag=theMember;
			}
			FormulaView.EndUpdate();

			// Clearing the items drops the selection, so Update is disabled until a single item is
			// selected again.
			if(UpdateBtn.Visible)
				UpdateBtn.Enabled=false;

			// A query needs at least one criterion before it can be run.
			OKBtn.Enabled=(FormulaView.Items.Count>0);

		}

		/// <summary>
		/// Shows the newly picked field with empty text and value 0 as defaults.
		/// </summary>
		private void MetaCb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			long[] localMetas=new long[0];
			switch(mode)
			{
				case QM_ALBUMS:
					localMetas=AlbumsMetas;
					break;

				case QM_TRACKS:
					localMetas=TracksMetas;
					break;
			}
			ViewItem(localMetas[MetaCb.SelectedIndex],"",0);
		}

		/// <summary>
		/// Sets up the panel, operator list and input value for a field; iText fills string fields
		/// and iValue, read through ToString and int.Parse, fills numeric and category fields.
		/// </summary>
		private void ViewItem(long iMeta, string iText, object iValue)
		{
			int type=Meta.GetDataType(iMeta);
			currentOperators.Clear();

			switch(type)
			{
				case MetaInfo.DT_STRING:
					currentOperators.Add(Operator.OP_EQUALS);
					currentOperators.Add(Operator.OP_NOT_EQUALS);
					AlphaEdit.Text=iText;
					AddBtn.Enabled=false;
					break;

				case MetaInfo.DT_NUMERIC:
					currentOperators.Add(Operator.OP_EQUALS);
					currentOperators.Add(Operator.OP_NOT_EQUALS);
					currentOperators.Add(Operator.OP_AFTER);
					currentOperators.Add(Operator.OP_BEFORE);
					// The value must lie within NumUd's range of 0 to 100000, or the NumericUpDown
					// setter throws.
					NumUd.Value=int.Parse(iValue.ToString());
					AddBtn.Enabled=true;
					break;

				case MetaInfo.DT_CATEGORY:
					CatCb.Items.Clear();

					currentOperators.Add(Operator.OP_EQUALS);
					currentOperators.Add(Operator.OP_NOT_EQUALS);

					switch(iMeta)
					{
						// album/track genre
						case MetaDataManager.ID_CAT:
							// Category names from the catalog; the combo index is what Add stores
							// as the value.
							foreach(Category cat in Ethos.TheCatalog.Categories)
								CatCb.Items.Add(cat.Name);

							if(CatCb.Items.Count>0)
								AddBtn.Enabled=true;
							else
							{
								// The placeholder keeps the combo non-empty so that selecting
								// index 0 below is still valid.
								CatCb.Items.Add("<no categories to choose from>");
								CatCb.Enabled=false;
								AddBtn.Enabled=false;
							}

							break;

						case MetaDataManager.ID_RATING:
							currentOperators.Add(Operator.OP_AFTER);
							currentOperators.Add(Operator.OP_BEFORE);
							// Shows ratings 1 to MAX_RATING, so combo index i stands for rating
							// i+1.
							for (int i=0;i<MetaDataManager.MAX_RATING;i++)
								CatCb.Items.Add(MetaDataManager.BuildRatingString(i+1));
							AddBtn.Enabled=true;
							CatCb.Enabled=true;
							break;

						case MetaDataManager.ID_CODEC_FAMILY:
							for (int i=0;i<4;i++)
								CatCb.Items.Add(Meta.GetCodecFamilyNameFromID(i));
							AddBtn.Enabled=true;
							CatCb.Enabled=true;
							break;

						case MetaDataManager.ID_CODEC:
							for(int i=0;i<21;i++)
								CatCb.Items.Add(Ethos.audioFormats[i].Name);
							AddBtn.Enabled=true;
							CatCb.Enabled=true;
							break;
					}
					// Ratings are stored 1-based, so a stored rating of 3 selects combo index 2; a
					// default value of 0 is left at index 0.
					int selectedIndex=int.Parse(iValue.ToString());
					if(iMeta==MetaDataManager.ID_RATING && selectedIndex>0)
						selectedIndex--;
					CatCb.SelectedIndex=selectedIndex;
					break;
			}

			// Operator lists differ in length between data types, and between the fields of the
			// category type, so the remembered operator index is only kept while it is in the list.
			if(type!=currentDataType || currentOperator>=currentOperators.Count)
			{
				currentDataType=type;
				currentOperator=0;
			}

			// The three panels share one location, so only the panel for the field's type may be
			// visible.
			AlphaPanel.Visible=(type==MetaInfo.DT_STRING);
			NumPanel.Visible=(type==MetaInfo.DT_NUMERIC);
			CatPanel.Visible=(type==MetaInfo.DT_CATEGORY);

			OperatorCb.Items.Clear();
			for(int i=0;i<currentOperators.Count;i++)
				OperatorCb.Items.Add(Operator.GetLabel((int)currentOperators[i]));
			// Restores the remembered operator, which the check above has kept inside the new
			// list.
			OperatorCb.SelectedIndex=currentOperator;

			return;
		}

		/// <summary>
		/// Reads the input control for the field's type and appends a new member; numeric values
		/// are stored as long, string values as the raw text, and category values as the combo
		/// index, plus one for ratings.
		/// </summary>
		private void AddBtn_Click(object sender, System.EventArgs e)
		{
			object localValue=0;
			string localText="";
			long[] localMetas=new long[0];

			switch(mode)
			{
				case QM_ALBUMS:
					localMetas=AlbumsMetas;
					break;

				case QM_TRACKS:
					localMetas=TracksMetas;
					break;
			}

			long localMeta=localMetas[MetaCb.SelectedIndex];

			// Remembered so the next ViewItem call keeps the same operator selected.
			currentOperator=OperatorCb.SelectedIndex;

			int localDatatype=Meta.GetDataType(localMeta);
			switch(localDatatype)
			{
				case MetaInfo.DT_STRING:
					localValue=AlphaEdit.Text;
					localText=AlphaEdit.Text;
					break;

				case MetaInfo.DT_NUMERIC:
					localValue=(long)NumUd.Value;
					localText=NumUd.Value.ToString();
					break;

				case MetaInfo.DT_CATEGORY:
					localText=CatCb.Text;					
					if(localMeta==MetaDataManager.ID_RATING)
						localValue=(long)(CatCb.SelectedIndex+1);
					else
						localValue=(long)(CatCb.SelectedIndex);
					break;
	
			}

			// The member stores the operator code looked up in currentOperators, not the combo
			// position.
			FormulaMember theMember=new FormulaMember(
				localMetas[MetaCb.SelectedIndex],
				(int)currentOperators[currentOperator],
				localValue,
				localText);

			theFormula.AddMember(theMember);

			DoRefresh();
		}

		/// <summary>
		/// Changes the connector on the selected members and updates their icons in place; the
		/// first item's Preop is set, but its icon stays blank as in DoRefresh.
		/// </summary>
		private void AndBtn_Click(object sender, System.EventArgs e)
		{
			foreach(ListViewItem lvi in FormulaView.SelectedItems)
			{
				FormulaMember theMember=(FormulaMember)lvi.Tag;
				theMember.Preop=Operator.PREOP_AND;
				if(lvi.Index>0)
					lvi.ImageIndex=0;
			}
		}

		private void OrBtn_Click(object sender, System.EventArgs e)
		{
			foreach(ListViewItem lvi in FormulaView.SelectedItems)
			{
				FormulaMember theMember=(FormulaMember)lvi.Tag;
				theMember.Preop=Operator.PREOP_OR;
				if(lvi.Index>0)
					lvi.ImageIndex=1;
			}
		}

		/// <summary>
		/// Marks the selected member as opening a bracket; DoRefresh redraws the labels with it.
		/// </summary>
		private void LeftBracketBtn_Click(object sender, System.EventArgs e)
		{
			foreach(ListViewItem lvi in FormulaView.SelectedItems)
			{
				FormulaMember theMember=(FormulaMember)lvi.Tag;
				theMember.Bracket=Operator.BRACKET_LEFT;
				DoRefresh();
			}
		}

		/// <summary>
		/// Marks the selected member as closing a bracket, then redraws the labels.
		/// </summary>
		private void RightBracketBtn_Click(object sender, System.EventArgs e)
		{
			foreach(ListViewItem lvi in FormulaView.SelectedItems)
			{
				FormulaMember theMember=(FormulaMember)lvi.Tag;
				theMember.Bracket=Operator.BRACKET_RIGHT;
				DoRefresh();
			}
		}

		/// <summary>
		/// Clears the bracket marks on the selected members.
		/// </summary>
		private void RemoveBracketBtn_Click(object sender, System.EventArgs e)
		{
			foreach(ListViewItem lvi in FormulaView.SelectedItems)
			{
				FormulaMember theMember=(FormulaMember)lvi.Tag;
				theMember.Bracket=Operator.BRACKET_NONE;
				DoRefresh();
			}
		}

		/// <summary>
		/// Walks by index and only advances past unselected items, because removal shifts later
		/// items down; theFormula loses the same index so both stay aligned. With items 0 to 3 and
		/// 1 and 2 selected, index 1 is removed twice, and the loop then stops after old item 3.
		/// </summary>
		private void RemoveBtn_Click(object sender, System.EventArgs e)
		{
			int i=0;
			while(i<FormulaView.Items.Count)
			{
				if(FormulaView.Items[i].Selected)
				{
					FormulaView.Items.RemoveAt(i);
					theFormula.RemoveMemberAt(i);
				}
				else
				{
					i++;
				}
			}

			// The new first item must show no connector, matching DoRefresh.
			if(FormulaView.Items.Count>0)
				FormulaView.Items[0].ImageIndex=-1;
		}

		/// <summary>
		/// An empty string cannot be added as a criterion.
		/// </summary>
		private void AlphaEdit_TextChanged(object sender, System.EventArgs e)
		{
			AddBtn.Enabled=(AlphaEdit.Text!="");
		}

		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			// Unbalanced brackets keep the dialog open without touching resultList.
			if(!theFormula.CheckBrackets())
			{
				MessageBox.Show("The syntax of your query is not coherent. Please check the brackets");
				return;
			}

			resultList.Clear();

			switch(mode)
			{
				case QM_ALBUMS:

					foreach(Album theAlbum in targetList)
					{
						if(theFormula.Evaluate(theAlbum))
						{
							resultList.Add(theAlbum);
						}
					}
					break;

				// In track mode targetList still holds albums, and every track of every album is
				// tested.
				case QM_TRACKS:
					foreach(Album theAlbum in targetList)
					{
						foreach(Track theTrack in theAlbum)
						{
							if(theFormula.Evaluate(theTrack))
							{
								resultList.Add(theTrack);
							}
						}
					}
					break;
			}
			// Set here rather than on the button, so that a query with unbalanced brackets keeps the dialog open
			DialogResult=DialogResult.OK;
		}

		/// <summary>
		/// With exactly one item selected, loads that member back into the editing controls so it
		/// can be changed and saved with Update.
		/// </summary>
		private void FormulaView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			long[] localMetas=new long[0];
			switch(mode)
			{
				case QM_ALBUMS:
					localMetas=AlbumsMetas;
					break;

				case QM_TRACKS:
					localMetas=TracksMetas;
					break;
			}

			if(1==FormulaView.SelectedIndices.Count)
			{
				FormulaMember theMember=theFormula.GetMember(FormulaView.SelectedIndices[0]);

				for(int i=0;i<localMetas.Length;i++)
					if(theMember.Meta==localMetas[i])
					{
						// This may raise MetaCb_SelectedIndexChanged with default values, so
						// ViewItem is called again below with the member's own text and value.
						MetaCb.SelectedIndex=i;
						break;
					}

				ViewItem(theMember.Meta,theMember.Text,theMember.Value);
				OperatorCb.SelectedIndex=theMember.Op;
				UpdateBtn.Visible=true;
				UpdateBtn.Enabled=true;
			}
			else
			{
				// With zero or several items selected, Update is hidden, since it replaces a
				// single member.
				UpdateBtn.Visible=false;
			}

		}

		/// <summary>
		/// Builds a member from the controls exactly as Add does, but replaces the selected member
		/// instead of appending.
		/// </summary>
		private void UpdateBtn_Click(object sender, System.EventArgs e)
		{
			object localValue=0;
			string localText="";
			long[] localMetas=new long[0];

			switch(mode)
			{
				case QM_ALBUMS:
					localMetas=AlbumsMetas;
					break;

				case QM_TRACKS:
					localMetas=TracksMetas;
					break;
			}

			long localMeta=localMetas[MetaCb.SelectedIndex];

			currentOperator=OperatorCb.SelectedIndex;

			int localDatatype=Meta.GetDataType(localMeta);
			switch(localDatatype)
			{
				case MetaInfo.DT_STRING:
					localValue=AlphaEdit.Text;
					localText=AlphaEdit.Text;
					break;

				case MetaInfo.DT_NUMERIC:
					localValue=(long)NumUd.Value;
					localText=NumUd.Value.ToString();
					break;

				case MetaInfo.DT_CATEGORY:
					localText=CatCb.Text;					
					if(localMeta==MetaDataManager.ID_RATING)
						localValue=(long)(CatCb.SelectedIndex+1);
					else
						localValue=(long)(CatCb.SelectedIndex);
					break;
	
			}

			FormulaMember theMember=new FormulaMember(
				localMetas[MetaCb.SelectedIndex],
				(int)currentOperators[currentOperator],
				localValue,
				localText);

			// Valid because Update is only visible while exactly one item is selected.
			theFormula.UpdateMemberAt(FormulaView.SelectedIndices[0],theMember);

			DoRefresh();
		}

	}
}
