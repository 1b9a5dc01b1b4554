/*
 * Lets the user choose which catalog source folders to check, detect how they differ from the
 * catalog, and apply the checked changes. performDetect and performScan set currentMode and start
 * BgWorker; bgWorker_DoWork branches on that mode, either building an Updater from the checked
 * folders or applying each queued UpdateInfo through it. bgWorker_ProgressChanged drives the two
 * progress bars, and bgWorker_RunWorkerCompleted restores the buttons, lists detected changes
 * through displayDetectResults, and returns currentMode to idle. The fields currentMode,
 * foldersToScan, updatesToPerform, theUpdater and hasChanged are shared between the UI thread and
 * the worker thread. A scan relies on theUpdater left by an earlier detect. The toolbar toggles
 * bits of the "general|updateOptions" setting, which doRefresh mirrors onto the buttons and the
 * form's layout.
 */
namespace Ethos.GUI {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;

    using global::Ethos.Acquisition;

    /// <summary>
    /// Modeless dialog that is hidden rather than closed, so one instance can be shown again with
    /// its state rebuilt by Show.
    /// </summary>
    public class RescanForm : System.Windows.Forms.Form {
        // MEMBERS
        private int currentMode;
        // current scanning mode (idle, detecting sources or performing scan)
        private bool hasChanged;
        // tells wheter a scan operation has changed the catalog or not
        private int heightDelta = 192;
        // delta to resize up and down the form when sources are displayed or not
        private long previousMode;
        // valued to work out changes in the option mode flags
        ArrayList foldersToScan;
        // contains the sources to detect
        List<UpdateInfo> updatesToPerform;
        // contains the updates to apply to the catalog

        // Update centre
        private Updater theUpdater;

        // CONSTANTS

        private const int MODE_IDLE = 0;
        /// <summary>
        /// currentMode values: a button click in one mode can only start its own operation from
        /// idle or cancel that same operation.
        /// </summary>
        private const int MODE_DETECT = 1;
        private const int MODE_SCAN = 2;

        /// <summary>
        /// Indices into DirIconList, chosen by the acquisition type of each folder row.
        /// </summary>
        private const int ICON_SIMPLE = 0;
        private const int ICON_RECUR = 1;

        /// <summary>
        /// Indices into ButtonsList, which also supplies the toolbar images; the toolbar buttons
        /// use the same indices 0 to 5 in the same order.
        /// </summary>
        private const int ICON_NEWALBUM = 0;
        private const int ICON_MISALBUM = 1;
        private const int ICON_UPDALBUM = 2;
        private const int ICON_NEWTRACK = 3;
        private const int ICON_MISTRACK = 4;
        private const int ICON_UPDTRACK = 5;

        /// <summary>
        /// Button captions written back when an operation completes; STOP_LABEL replaces them while
        /// the worker runs.
        /// </summary>
        private const string DETECT_DEFAULT_LABEL = "Detect changes";
        private const string SCAN_DEFAULT_LABEL = "Scan";
        private const string STOP_LABEL = "STOP";

        private System.Windows.Forms.Button DetectBtn;
        private System.Windows.Forms.ListView FoldersView;
        private System.Windows.Forms.ProgressBar DetectBar;
        private System.Windows.Forms.ListView ChangesView;
        private System.Windows.Forms.Button ScanBtn;
        private System.Windows.Forms.ColumnHeader PathCol;
        private System.Windows.Forms.ColumnHeader TypeCol;
        /// <summary>
        /// Owns the image lists, which Dispose releases through this container.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList DirIconList;
        private System.Windows.Forms.ToolBar ToolBar;
        private System.Windows.Forms.ImageList ButtonsList;
        private System.Windows.Forms.ToolBarButton NewAlbumABtn;
        private System.Windows.Forms.ToolBarButton UpdAlbumABtn;
        private System.Windows.Forms.ToolBarButton ToolBarSeparator;
        private System.Windows.Forms.Panel MainCtrlsPanel;
        private System.Windows.Forms.ToolBarButton MisAlbumABtn;
        private System.Windows.Forms.ToolBarButton NewTrackABtn;
        private System.Windows.Forms.ToolBarButton MisTrackABtn;
        private System.Windows.Forms.ToolBarButton UpdTrackABtn;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader AlbumCol;
        private System.Windows.Forms.ContextMenu folderPopup;
        private System.Windows.Forms.MenuItem detectFoldersMI;
        private System.Windows.Forms.MenuItem detectTagsMI;
        private System.Windows.Forms.MenuItem scanDirectMI;
        private System.Windows.Forms.MenuItem scanRecurMI;
        private System.Windows.Forms.MenuItem scanTypeMI;
        private System.Windows.Forms.MenuItem detectMI;
        private System.Windows.Forms.ProgressBar ScanBar;
        private System.Windows.Forms.Button cancelBtn;
        /// <summary>
        /// Runs both detect and scan, so only one of them can be in progress at a time.
        /// </summary>
        private System.ComponentModel.BackgroundWorker BgWorker;

        // INSTANCE METHODS

        public RescanForm() {
            // Matches the designer layout, where FoldersView is visible; if the stored options
            // lack the new-albums bit, the first doRefresh hides it and shrinks the form.
            InitializeComponent();
            previousMode = Ethos.OPTION_NEW_ALBUMS;
        }

        /// <summary>
        /// Standard designer disposal of the component container.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // internal method that process the request for a detect
        // "mechanics" of scan/detect UI is described below
        private void performDetect() {
            // While currentMode is MODE_DETECT, a second click on this button goes to CancelAsync
            // instead of starting another detect.
            DetectBtn.Text = STOP_LABEL;
            currentMode = MODE_DETECT;

            // Results of a previous detect are cleared and Scan is disabled, because the new
            // detect replaces theUpdater that those results would be applied through.
            ChangesView.BeginUpdate();
            ChangesView.Items.Clear();
            ChangesView.EndUpdate();
            ScanBtn.Enabled = false;

            // Only the value is reset here; the maximum arrives from the worker's first progress
            // report.
            DetectBar.Value = 0;
            DetectBar.Show();

            // fill in the sources
            foldersToScan = new ArrayList();
            // Only checked rows are queued, as their FolderAcquisitionInfo tags; the list is
            // complete before RunWorkerAsync, because the worker thread reads it.
            foreach (ListViewItem lvi in FoldersView.Items) {
                if (lvi.Checked) {
                    foldersToScan.Add(lvi.Tag);
                }
            }

            // run the suff
            BgWorker.RunWorkerAsync();
        }

        // internal method that processes the request for a scan
        private void performScan() {
            // While currentMode is MODE_SCAN, a second click on Scan requests cancellation.
            ScanBtn.Text = STOP_LABEL;
            currentMode = MODE_SCAN;
            // Reset so that only updates applied in this run can mark the catalog modified.
            hasChanged = false;

            // One bar step per checked change, since the scan progress handler advances by Step =
            // 1 on each report.
            ScanBar.Maximum = ChangesView.CheckedItems.Count;
            ScanBar.Value = 0;
            ScanBar.Show();

            updatesToPerform = new List<UpdateInfo>();
            // Tags were set by displayDetectResults as UpdateInfo objects; unchecked rows are left
            // out.
            foreach (ListViewItem lvi in ChangesView.Items) {
                if (lvi.Checked) {
                    updatesToPerform.Add((UpdateInfo)lvi.Tag);
                }
            }

            // run the suff
            BgWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Designer layout. FoldersView is 192 pixels high at y = 32 and MainCtrlsPanel starts at y
        /// = 224, which is 32 + 192; that is why heightDelta is 192 when the folder list is hidden
        /// or shown.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RescanForm));
            ListViewItem yLvi = new ListViewItem("yyy", 0);
            this.FoldersView = new System.Windows.Forms.ListView();
            this.PathCol = new System.Windows.Forms.ColumnHeader();
            this.TypeCol = new System.Windows.Forms.ColumnHeader();
            this.AlbumCol = new System.Windows.Forms.ColumnHeader();
            this.folderPopup = new System.Windows.Forms.ContextMenu();
            this.scanTypeMI = new System.Windows.Forms.MenuItem();
            this.scanDirectMI = new System.Windows.Forms.MenuItem();
            this.scanRecurMI = new System.Windows.Forms.MenuItem();
            this.detectMI = new System.Windows.Forms.MenuItem();
            this.detectFoldersMI = new System.Windows.Forms.MenuItem();
            this.detectTagsMI = new System.Windows.Forms.MenuItem();
            this.DirIconList = new System.Windows.Forms.ImageList(this.components);
            this.DetectBtn = new System.Windows.Forms.Button();
            this.DetectBar = new System.Windows.Forms.ProgressBar();
            this.ChangesView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.ButtonsList = new System.Windows.Forms.ImageList(this.components);
            this.ScanBtn = new System.Windows.Forms.Button();
            this.ToolBar = new System.Windows.Forms.ToolBar();
            this.NewAlbumABtn = new System.Windows.Forms.ToolBarButton();
            this.MisAlbumABtn = new System.Windows.Forms.ToolBarButton();
            this.UpdAlbumABtn = new System.Windows.Forms.ToolBarButton();
            this.ToolBarSeparator = new System.Windows.Forms.ToolBarButton();
            this.NewTrackABtn = new System.Windows.Forms.ToolBarButton();
            this.MisTrackABtn = new System.Windows.Forms.ToolBarButton();
            this.UpdTrackABtn = new System.Windows.Forms.ToolBarButton();
            this.MainCtrlsPanel = new System.Windows.Forms.Panel();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.ScanBar = new System.Windows.Forms.ProgressBar();
            this.BgWorker = new System.ComponentModel.BackgroundWorker();
            this.MainCtrlsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // FoldersView
            // 
            this.FoldersView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.FoldersView.CheckBoxes = true;
            this.FoldersView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.PathCol,
            this.TypeCol,
            this.AlbumCol});
            this.FoldersView.ContextMenu = this.folderPopup;
            this.FoldersView.FullRowSelect = true;
            this.FoldersView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.FoldersView.Location = new System.Drawing.Point(8, 32);
            this.FoldersView.Name = "FoldersView";
            this.FoldersView.Size = new System.Drawing.Size(520, 192);
            this.FoldersView.SmallImageList = this.DirIconList;
            this.FoldersView.TabIndex = 0;
            this.FoldersView.UseCompatibleStateImageBehavior = false;
            this.FoldersView.View = System.Windows.Forms.View.Details;
            // 
            // PathCol
            // 
            this.PathCol.Text = "Scanning root (path)";
            this.PathCol.Width = 300;
            // 
            // TypeCol
            // 
            this.TypeCol.Text = "Type";
            this.TypeCol.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.TypeCol.Width = 116;
            // 
            // AlbumCol
            // 
            this.AlbumCol.Text = "Method";
            this.AlbumCol.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.AlbumCol.Width = 100;
            // 
            // folderPopup
            // 
            this.folderPopup.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.scanTypeMI,
            this.detectMI});
            this.folderPopup.Popup += new System.EventHandler(this.folderPopup_Popup);
            // 
            // scanTypeMI
            // 
            this.scanTypeMI.Index = 0;
            this.scanTypeMI.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.scanDirectMI,
            this.scanRecurMI});
            this.scanTypeMI.Text = "Scan type";
            // 
            // scanDirectMI
            // 
            this.scanDirectMI.Index = 0;
            this.scanDirectMI.Text = "Direct";
            this.scanDirectMI.Click += new System.EventHandler(this.scanDirectMI_Click);
            // 
            // scanRecurMI
            // 
            this.scanRecurMI.Index = 1;
            this.scanRecurMI.Text = "Include subfolders";
            this.scanRecurMI.Click += new System.EventHandler(this.scanRecurMI_Click);
            // 
            // detectMI
            // 
            this.detectMI.Index = 1;
            this.detectMI.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.detectFoldersMI,
            this.detectTagsMI});
            this.detectMI.Text = "Album detection method";
            // 
            // detectFoldersMI
            // 
            this.detectFoldersMI.Index = 0;
            this.detectFoldersMI.Text = "From folder names";
            this.detectFoldersMI.Click += new System.EventHandler(this.detectFoldersMI_Click);
            // 
            // detectTagsMI
            // 
            this.detectTagsMI.Index = 1;
            this.detectTagsMI.Text = "From track tagging";
            this.detectTagsMI.Click += new System.EventHandler(this.detectTagsMI_Click);
            // 
            // DirIconList
            // 
            this.DirIconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("DirIconList.ImageStream")));
            this.DirIconList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // DetectBtn
            // 
            this.DetectBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.DetectBtn.Location = new System.Drawing.Point(0, 8);
            this.DetectBtn.Name = "DetectBtn";
            this.DetectBtn.Size = new System.Drawing.Size(96, 23);
            this.DetectBtn.TabIndex = 1;
            this.DetectBtn.Text = RescanForm.DETECT_DEFAULT_LABEL;
            this.DetectBtn.Click += new System.EventHandler(this.DetectBtn_Click);
            // 
            // DetectBar
            // 
            this.DetectBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DetectBar.Location = new System.Drawing.Point(104, 8);
            this.DetectBar.Name = "DetectBar";
            this.DetectBar.Size = new System.Drawing.Size(408, 23);
            this.DetectBar.Step = 1;
            this.DetectBar.TabIndex = 2;
            this.DetectBar.Visible = false;
            // 
            // ChangesView
            // 
            this.ChangesView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ChangesView.CheckBoxes = true;
            this.ChangesView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.ChangesView.FullRowSelect = true;
            this.ChangesView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            yLvi.StateImageIndex = 0;
            this.ChangesView.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            yLvi});
            this.ChangesView.Location = new System.Drawing.Point(0, 40);
            this.ChangesView.Name = "ChangesView";
            this.ChangesView.Size = new System.Drawing.Size(512, 120);
            this.ChangesView.SmallImageList = this.ButtonsList;
            this.ChangesView.TabIndex = 3;
            this.ChangesView.UseCompatibleStateImageBehavior = false;
            this.ChangesView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "";
            this.columnHeader1.Width = 452;
            // 
            // ButtonsList
            // 
            this.ButtonsList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ButtonsList.ImageStream")));
            this.ButtonsList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ScanBtn
            // 
            this.ScanBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ScanBtn.Enabled = false;
            this.ScanBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ScanBtn.Location = new System.Drawing.Point(288, 168);
            this.ScanBtn.Name = "ScanBtn";
            this.ScanBtn.Size = new System.Drawing.Size(144, 23);
            this.ScanBtn.TabIndex = 4;
            this.ScanBtn.Text = "Apply selected changes";
            this.ScanBtn.Click += new System.EventHandler(this.ScanBtn_Click);
            // 
            // ToolBar
            // 
            this.ToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.NewAlbumABtn,
            this.MisAlbumABtn,
            this.UpdAlbumABtn,
            this.ToolBarSeparator,
            this.NewTrackABtn,
            this.MisTrackABtn,
            this.UpdTrackABtn});
            this.ToolBar.ButtonSize = new System.Drawing.Size(24, 24);
            this.ToolBar.DropDownArrows = true;
            this.ToolBar.ImageList = this.ButtonsList;
            this.ToolBar.Location = new System.Drawing.Point(0, 0);
            this.ToolBar.Name = "ToolBar";
            this.ToolBar.ShowToolTips = true;
            this.ToolBar.Size = new System.Drawing.Size(536, 28);
            this.ToolBar.TabIndex = 6;
            this.ToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.ToolBar_ButtonClick);
            // 
            // NewAlbumABtn
            // 
            this.NewAlbumABtn.ImageIndex = 0;
            this.NewAlbumABtn.Name = "NewAlbumABtn";
            this.NewAlbumABtn.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.NewAlbumABtn.ToolTipText = "New albums";
            // 
            // MisAlbumABtn
            // 
            this.MisAlbumABtn.ImageIndex = 1;
            this.MisAlbumABtn.Name = "MisAlbumABtn";
            this.MisAlbumABtn.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.MisAlbumABtn.ToolTipText = "Missing albums";
            // 
            // UpdAlbumABtn
            // 
            this.UpdAlbumABtn.ImageIndex = 2;
            this.UpdAlbumABtn.Name = "UpdAlbumABtn";
            this.UpdAlbumABtn.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.UpdAlbumABtn.ToolTipText = "Updated albums";
            // 
            // ToolBarSeparator
            // 
            this.ToolBarSeparator.Name = "ToolBarSeparator";
            this.ToolBarSeparator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // NewTrackABtn
            // 
            this.NewTrackABtn.ImageIndex = 3;
            this.NewTrackABtn.Name = "NewTrackABtn";
            this.NewTrackABtn.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.NewTrackABtn.ToolTipText = "New tracks";
            // 
            // MisTrackABtn
            // 
            this.MisTrackABtn.ImageIndex = 4;
            this.MisTrackABtn.Name = "MisTrackABtn";
            this.MisTrackABtn.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.MisTrackABtn.ToolTipText = "Missing tracks";
            // 
            // UpdTrackABtn
            // 
            this.UpdTrackABtn.ImageIndex = 5;
            this.UpdTrackABtn.Name = "UpdTrackABtn";
            this.UpdTrackABtn.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.UpdTrackABtn.ToolTipText = "Updated tracks";
            // 
            // MainCtrlsPanel
            // 
            this.MainCtrlsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MainCtrlsPanel.Controls.Add(this.cancelBtn);
            this.MainCtrlsPanel.Controls.Add(this.DetectBar);
            this.MainCtrlsPanel.Controls.Add(this.ScanBar);
            this.MainCtrlsPanel.Controls.Add(this.ScanBtn);
            this.MainCtrlsPanel.Controls.Add(this.ChangesView);
            this.MainCtrlsPanel.Controls.Add(this.DetectBtn);
            this.MainCtrlsPanel.Location = new System.Drawing.Point(8, 224);
            this.MainCtrlsPanel.Name = "MainCtrlsPanel";
            this.MainCtrlsPanel.Size = new System.Drawing.Size(520, 192);
            this.MainCtrlsPanel.TabIndex = 7;
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelBtn.Location = new System.Drawing.Point(440, 168);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 23);
            this.cancelBtn.TabIndex = 6;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // ScanBar
            // 
            this.ScanBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ScanBar.Location = new System.Drawing.Point(0, 168);
            this.ScanBar.Name = "ScanBar";
            this.ScanBar.Size = new System.Drawing.Size(280, 23);
            this.ScanBar.Step = 1;
            this.ScanBar.TabIndex = 5;
            this.ScanBar.Visible = false;
            // 
            // BgWorker
            // 
            this.BgWorker.WorkerReportsProgress = true;
            this.BgWorker.WorkerSupportsCancellation = true;
            this.BgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorker_DoWork);
            this.BgWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgWorker_ProgressChanged);
            this.BgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorker_RunWorkerCompleted);
            // 
            // RescanForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(536, 422);
            this.Controls.Add(this.ToolBar);
            this.Controls.Add(this.FoldersView);
            this.Controls.Add(this.MainCtrlsPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RescanForm";
            this.ShowInTaskbar = false;
            this.Text = "Rescanning Catalog...";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.RescanForm_Closing);
            this.MainCtrlsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        // Updates the FoldersView component with entries from scanning folders
        private void updateFoldersView() {
            // Rebuilds the rows from the catalog's acquisition folders, so it discards any check
            // box changes not yet stored through SetAcquisitionUse.
            FoldersView.BeginUpdate();
            FoldersView.Items.Clear();
            ListViewItem lvi;
            foreach (FolderAcquisitionInfo fsi in Ethos.TheCatalog.AcquisitionFolders) {
                lvi = FoldersView.Items.Add(fsi.Path);
                lvi.SubItems.Add(FolderAcquisitionInfo.GetTypeCaption(fsi.AcquisitionType));
                lvi.SubItems.Add(FolderAcquisitionInfo.GetMethodCaption(fsi.AlbumDefMode));
                // The check box starts from the stored in-use flag; displayDetectResults writes it
                // back when new albums are being detected.
                lvi.Checked = fsi.IsUsed;
                // The FolderAcquisitionInfo tag is what performDetect, the context menu handlers
                // and displayDetectResults read back.
                lvi.Tag = fsi;
                // A type other than simple or recursive keeps the default color and image index.
                if (FolderAcquisitionInfo.ACQ_SIMPLE == fsi.AcquisitionType) {
                    lvi.ForeColor = AcquisitionForm.COL_ACQ_SIMPLE;
                    lvi.ImageIndex = RescanForm.ICON_SIMPLE;
                }
                if (FolderAcquisitionInfo.ACQ_RECUR == fsi.AcquisitionType) {
                    lvi.ForeColor = AcquisitionForm.COL_ACQ_RECUR;
                    lvi.ImageIndex = RescanForm.ICON_RECUR;
                }
            }
            FoldersView.EndUpdate();
        }

        // show and "refresh" the form
        public new void Show() {
            // Declared with new, so this only runs when called through a RescanForm reference; a
            // call through a Form reference skips the refresh below.
            base.Show();
            this.updateFoldersView();

            doRefresh();

            // Each showing starts with no listed changes and Scan disabled, so a detect is needed
            // before anything can be applied.
            ScanBtn.Enabled = false;
            ChangesView.BeginUpdate();
            ChangesView.Items.Clear();
            ChangesView.EndUpdate();
        }

        // this method applies the various option flags in the toolbar
        private void doRefresh() {
            // Option bits are reread from settings on every refresh, so ToolBar_ButtonClick must
            // store its change before calling this.
            long mode = Ethos.Settings.GetLong("general|updateOptions");

            // sets the toolbar buttons accordingly
            NewAlbumABtn.Pushed = (mode & Ethos.OPTION_NEW_ALBUMS) > 0;
            MisAlbumABtn.Pushed = (mode & Ethos.OPTION_MISSING_ALBUMS) > 0;
            UpdAlbumABtn.Pushed = (mode & Ethos.OPTION_UPDATED_ALBUMS) > 0;
            // The three track toggles are usable only while the updated-albums bit is set;
            // displayDetectResults also requires that bit for any track check.
            NewTrackABtn.Enabled = (mode & Ethos.OPTION_UPDATED_ALBUMS) > 0;
            MisTrackABtn.Enabled = (mode & Ethos.OPTION_UPDATED_ALBUMS) > 0;
            UpdTrackABtn.Enabled = (mode & Ethos.OPTION_UPDATED_ALBUMS) > 0;
            NewTrackABtn.Pushed = (mode & Ethos.OPTION_NEW_TRACKS) > 0;
            MisTrackABtn.Pushed = (mode & Ethos.OPTION_MISSING_TRACKS) > 0;
            UpdTrackABtn.Pushed = (mode & Ethos.OPTION_UPDATED_TRACKS) > 0;

            // performs form resizings according to the sources visibility mode
            if ((previousMode & Ethos.OPTION_NEW_ALBUMS)
                                   != (mode & Ethos.OPTION_NEW_ALBUMS)) {
                if ((mode & Ethos.OPTION_NEW_ALBUMS) > 0) {
                    // The rows are rebuilt before the list is shown again, so they reflect the
                    // catalog's current folders.
                    this.updateFoldersView();
                    MainCtrlsPanel.Top += heightDelta;
                    MainCtrlsPanel.Height -= heightDelta;
                    this.Height += heightDelta;
                    FoldersView.Show();
                } else {
                    FoldersView.Hide();
                    MainCtrlsPanel.Top -= heightDelta;
                    MainCtrlsPanel.Height += heightDelta;
                    this.Height -= heightDelta;
                }
                // Updated only when a resize happened, so it always records the layout currently
                // shown.
                previousMode = mode;
            }
        }

        // EVENT HANDLERS

        // handles the DetectBtn
        private void DetectBtn_Click(object sender, EventArgs e) {
            // A click during a scan matches no case and is ignored.
            switch (currentMode) {
                case MODE_IDLE:
                    performDetect();
                    break;

                case MODE_DETECT:
                    // Only requests cancellation; the buttons and mode are reset later in
                    // bgWorker_RunWorkerCompleted.
                    BgWorker.CancelAsync();
                    break;
            }
        }

        // handles the ScanBtn
        private void ScanBtn_Click(object sender, EventArgs e) {
            // A click during a detect matches no case and is ignored.
            switch (currentMode) {
                case MODE_IDLE:
                    performScan();
                    break;

                case MODE_SCAN:
                    BgWorker.CancelAsync();
                    break;
            }
        }

        // handles the RescanForm's closing
        private void RescanForm_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            // Closing is always cancelled, so the form is only hidden. While the worker runs, the
            // first close only requests cancellation and the form stays open, because a cancelled
            // operation does not hide it.
            if (BgWorker.IsBusy) {
                BgWorker.CancelAsync();
            } else {
                this.Hide();
            }
            e.Cancel = true;
        }

        // handles the toolbar
        private void ToolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e) {
            // Each toolbar button flips its own bit with XOR and leaves the others alone. A
            // separator click matches nothing and stores the value unchanged. Turning off updated
            // albums keeps the track bits stored; they are only ignored while it is off.
            long mode = Ethos.Settings.GetLong("general|updateOptions");

            if (e.Button.Equals(NewAlbumABtn)) {
                mode = mode ^ Ethos.OPTION_NEW_ALBUMS;
            }
            if (e.Button.Equals(MisAlbumABtn)) {
                mode = mode ^ Ethos.OPTION_MISSING_ALBUMS;
            }
            if (e.Button.Equals(UpdAlbumABtn)) {
                mode = mode ^ Ethos.OPTION_UPDATED_ALBUMS;
            }
            if (e.Button.Equals(NewTrackABtn)) {
                mode = mode ^ Ethos.OPTION_NEW_TRACKS;
            }
            if (e.Button.Equals(MisTrackABtn)) {
                mode = mode ^ Ethos.OPTION_MISSING_TRACKS;
            }
            if (e.Button.Equals(UpdTrackABtn)) {
                mode = mode ^ Ethos.OPTION_UPDATED_TRACKS;
            }

            // Stored before doRefresh, because doRefresh reads the options back from settings.
            Ethos.Settings.SetParameter("general|updateOptions", mode);
            doRefresh();
        }

        // handles the "right-click" menu
        private void folderPopup_Popup(object sender, System.EventArgs e) {
            // Without a selection both submenus are disabled, so the item handlers below, which
            // read SelectedItems[0], can only run with a row selected.
            scanTypeMI.Enabled = FoldersView.SelectedItems.Count > 0;
            detectMI.Enabled = FoldersView.SelectedItems.Count > 0;

            // With several rows selected, only the first one sets the check marks and is changed
            // by the menu items.
            if (FoldersView.SelectedItems.Count > 0) {
                scanDirectMI.Checked = (((FolderAcquisitionInfo)FoldersView.SelectedItems[0].Tag).AcquisitionType == FolderAcquisitionInfo.ACQ_SIMPLE);
                scanRecurMI.Checked = (((FolderAcquisitionInfo)FoldersView.SelectedItems[0].Tag).AcquisitionType == FolderAcquisitionInfo.ACQ_RECUR);
                detectFoldersMI.Checked = (((FolderAcquisitionInfo)FoldersView.SelectedItems[0].Tag).AlbumDefMode == FolderAcquisitionInfo.FOLDER_MODE);
                detectTagsMI.Checked = (((FolderAcquisitionInfo)FoldersView.SelectedItems[0].Tag).AlbumDefMode == FolderAcquisitionInfo.TAGS_MODE);
            }
        }

        // EVENT HANDLERS FOR CONTEXT MENUS

        // context menu: direct scan
        private void scanDirectMI_Click(object sender, System.EventArgs e) {
            // The change is stored in the catalog by path, and the list is then rebuilt so the
            // type caption, color and icon follow it; the rebuild also resets the check boxes to
            // the stored flags.
            Ethos.TheCatalog.SetAcquisitionType(((FolderAcquisitionInfo)FoldersView.SelectedItems[0].Tag).Path
                                            , FolderAcquisitionInfo.ACQ_SIMPLE);
            this.updateFoldersView();
        }

        // context menu: recursive scan
        private void scanRecurMI_Click(object sender, System.EventArgs e) {
            // Same as the direct case, with the recursive acquisition type.
            Ethos.TheCatalog.SetAcquisitionType(((FolderAcquisitionInfo)FoldersView.SelectedItems[0].Tag).Path
                                            , FolderAcquisitionInfo.ACQ_RECUR);
            this.updateFoldersView();
        }

        // context menu: detect folders (FOLDER_MODE)
        private void detectFoldersMI_Click(object sender, System.EventArgs e) {
            // Stores the album detection method for the selected folder's path and rebuilds the
            // list so the Method column shows it.
            Ethos.TheCatalog.SetAcquisitionMethod(((FolderAcquisitionInfo)FoldersView.SelectedItems[0].Tag).Path
                                            , FolderAcquisitionInfo.FOLDER_MODE);
            this.updateFoldersView();
        }

        // context menu: detect tags (TAGS_MODE)
        private void detectTagsMI_Click(object sender, System.EventArgs e) {
            // Same as the folder-name case, with the tagging method.
            Ethos.TheCatalog.SetAcquisitionMethod(((FolderAcquisitionInfo)FoldersView.SelectedItems[0].Tag).Path
                                            , FolderAcquisitionInfo.TAGS_MODE);
            this.updateFoldersView();
        }

        // cancel button
        private void cancelBtn_Click(object sender, EventArgs e) {
            // Behaves like closing the window: it cancels a running operation first, and only
            // hides the form once the worker is idle.
            if (BgWorker.IsBusy) {
                BgWorker.CancelAsync();
            } else {
                this.Hide();
            }
        }

        // BACKGROUND WORKER EVENT HANDLERS

        // background worker activity
        private void bgWorker_DoWork(object sender, DoWorkEventArgs e) {
            // Runs on a worker thread; controls are not touched here, and progress reaches the UI
            // only through the worker's reports.
            BackgroundWorker worker = sender as BackgroundWorker;

            // Paired with SwitchSync in bgWorker_RunWorkerCompleted; between the two calls,
            // bgWorker_ProgressChanged flushes the log queue on the UI thread.
            Ethos.Log.SwitchAsync();

            switch (currentMode) {
                case MODE_DETECT:
                    // The detect happens entirely within this constructor call, which is given the
                    // worker for progress reports. The Updater is kept for the Count calls in
                    // displayDetectResults and for a later scan.
                    theUpdater = new global::Ethos.Acquisition.Updater(foldersToScan, worker);
                    break;
                case MODE_SCAN:
                    // Cancellation is checked before each update, so a running update finishes and
                    // the remaining ones are skipped.
                    foreach (UpdateInfo uinfo in updatesToPerform) {
                        if (worker.CancellationPending) {
                            e.Cancel = true;
                            break;
                        }

                        // Only the types that displayDetectResults creates have cases; any other
                        // type is skipped, but it still sets hasChanged below.
                        switch (uinfo.UpdateType) {
                            case Ethos.OPTION_NEW_ALBUMS:
                                theUpdater.UpdateNewAlbums(Ethos.TheCatalog, (uinfo.Entity as FolderAcquisitionInfo).Path);
                                break;
                            case Ethos.OPTION_MISSING_ALBUMS:
                                theUpdater.UpdateMissingAlbum(uinfo.Entity as Album);
                                break;
                            case Ethos.OPTION_NEW_TRACKS:
                                theUpdater.UpdateNewTracks(uinfo.Entity as Album);
                                break;
                            case Ethos.OPTION_MISSING_TRACKS:
                                theUpdater.UpdateMissingTracks(uinfo.Entity as Album);
                                break;
                            case Ethos.OPTION_UPDATED_TRACKS:
                                theUpdater.UpdateUpdatedTracks(uinfo.Entity as Album);
                                break;
                        }

                        // New-album entries carry a FolderAcquisitionInfo instead of an Album, so
                        // only the album-based updates reach Cleanup.
                        if (uinfo.Entity is Album) {
                            (uinfo.Entity as Album).Cleanup();
                        }

                        // Set once per processed entry, whatever the Updater did with it.
                        hasChanged = true;
                    }
                    break;
            }

            // Also catches a cancel requested during the detect or after the last update, so the
            // completion handler treats the run as cancelled.
            if (worker.CancellationPending) {
                e.Cancel = true;
            }
        }

        // background workder incremented progress
        private void bgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            // Runs on the UI thread. In detect mode, any value other than -1 is taken as the new
            // bar maximum and -1 as one step; for example, a report of 40 followed by forty -1
            // reports fills the bar.
            switch (currentMode) {
                case MODE_DETECT:
                    if (e.ProgressPercentage != -1) {
                        DetectBar.Maximum = e.ProgressPercentage;
                    } else {
                        DetectBar.PerformStep();
                    }
                    break;
                case MODE_SCAN:
                    // Each scan report advances the bar by one and logs the message carried in
                    // UserState.
                    ScanBar.PerformStep();
                    Ethos.Log.Info((string)e.UserState);
                    break;
            }

            Ethos.Log.FlushQueue();
        }

        // background worker has completed
        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            switch (currentMode) {
                case MODE_DETECT:
                    DetectBar.Hide();
                    DetectBtn.Text = RescanForm.DETECT_DEFAULT_LABEL;
                    // After a cancelled or failed detect, the changes list stays empty and Scan
                    // stays disabled.
                    if (e.Error != null) {
                        // After a failed detect, the results are not displayed and Scan stays
                        // disabled.
                        Ethos.Log.Error("An error has occurred during detection : " + e.Error.Message);
                    } else if (!e.Cancelled) {
                        displayDetectResults();
                        ScanBtn.Enabled = true;
                    }
                    break;
                case MODE_SCAN:
                    // Catalog cleanup and Ethos.Refresh run even after a cancelled or failed
                    // scan. Only a completed scan marks the catalog modified and hides the form;
                    // a scan that changed nothing leaves the flag as it was.
                    Ethos.TheCatalog.Cleanup();
                    ScanBar.Hide();
                    ScanBtn.Text = RescanForm.SCAN_DEFAULT_LABEL;
                    if (e.Error != null) {
                        Ethos.Log.Error("An error has occurred during rescan : " + e.Error.Message);
                    } else if (!e.Cancelled) {
                        // OR-assignment, so a scan that changed nothing never clears an earlier
                        // modified flag.
                        Ethos.TheCatalog.HasBeenModified |= this.hasChanged;
                        this.Hide();
                    }

                    // Runs for every outcome of a scan, including cancelled and failed ones.
                    Ethos.Refresh(this);
                    break;
            }

            // Idle is restored last, so the button handlers can start a new operation only after
            // this cleanup.
            Ethos.Log.SwitchSync();
            this.currentMode = MODE_IDLE;
        }

        // fills the ChangesView with the results of a detect operation
        private void displayDetectResults() {
            // Builds the checked change list from theUpdater's counts, filtered by the option
            // bits.
            string albumLabel;
            List<string> lps = new List<String>();
            int number;
            ListViewItem lvi = null;
            // Read once, so every check in this pass uses the same option bits.
            long mode = Ethos.Settings.GetLong("general|updateOptions");

            // scan the sources first and report any new album

            if ((mode & Ethos.OPTION_NEW_ALBUMS) > 0) {
                // Stores each folder's check box as its in-use flag.
                foreach (ListViewItem item in FoldersView.Items) {
                    // set the new use/not use flag
                    Ethos.TheCatalog.SetAcquisitionUse(item.Text, item.Checked);
                    // Only checked folders are counted, and every checked folder path goes into
                    // lps even when it has no new albums.
                    if (item.Checked) {
                        number = theUpdater.CountNewAlbums(Ethos.TheCatalog, (item.Tag as FolderAcquisitionInfo).Path);
                        if (number > 0) {
                            albumLabel = number.ToString() + " new album";
                            // Pluralized by count: 1 gives "1 new album in X", 3 gives "3 new
                            // albums in X".
                            if (number > 1) {
                                albumLabel = albumLabel + "s";
                            }
                            albumLabel = albumLabel + " in " + (item.Tag as FolderAcquisitionInfo).Path;
                            lvi = ChangesView.Items.Add(albumLabel);
                            lvi.ImageIndex = RescanForm.ICON_NEWALBUM;
                            lvi.Checked = true;
                            // Pre-checked, so applying without changes performs it; the tag's type
                            // selects the branch in bgWorker_DoWork.
                            lvi.Tag = new UpdateInfo(item.Tag, Ethos.OPTION_NEW_ALBUMS);
                        }
                        lps.Add((item.Tag as FolderAcquisitionInfo).Path);
                    }
                }
            } else {
                // With new-album detection off, the hidden folder list still decides which albums
                // are examined, but the in-use flags are not stored.
                foreach (ListViewItem item in FoldersView.Items) {
                    if (item.Checked) {
                        lps.Add((item.Tag as FolderAcquisitionInfo).Path);
                    }
                }
            }

            // now check all albums against the potentially missings *or* changes

            bool next, used;
            string trackLabel = "";

            // Every catalog album is examined, one at a time, against the checked folders.
            foreach (Album album in Ethos.TheCatalog) {
                Console.WriteLine(album.Name);
                next = true;
                used = false;
                albumLabel = "";
                // With no checked folders, lps is empty and no album is examined further.
                foreach (string lp in lps) {
                    // Substring match on the path, not a prefix match. An album counts as in use
                    // if any checked source folder occurs in its path as a whole folder, so
                    // "C:\Rock 2\X" is not in use under "C:\Rock".
                    used = (album.Path + System.IO.Path.DirectorySeparatorChar).Contains(lp.TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar);
                    if (used) {
                        break;
                    }
                }
                next = used;

                // now skip or not with the next stage depending on album in-use status and
                // missing from all in-use catalog sources

                if (next) {
                    // An album with a missing count stops here: its track checks are skipped even
                    // when missing albums are not listed.
                    number = theUpdater.CountMissingAlbum(album);
                    if (number > 0) {
                        if ((mode & Ethos.OPTION_MISSING_ALBUMS) > 0) {
                            lvi = ChangesView.Items.Add("Album \"" + album.Name + "\" missing");
                            lvi.ImageIndex = RescanForm.ICON_MISALBUM;
                            lvi.Checked = true;
                            lvi.Tag = new UpdateInfo(album, Ethos.OPTION_MISSING_ALBUMS);
                        }
                        next = false;
                    }
                }
            
                if (next) {
                    // check new tracks
                    if ((mode & (Ethos.OPTION_NEW_TRACKS | Ethos.OPTION_UPDATED_ALBUMS)) == (Ethos.OPTION_NEW_TRACKS | Ethos.OPTION_UPDATED_ALBUMS)) {
                        number = theUpdater.CountNewTracks(album);
                        if (number > 0) {
                            trackLabel = number.ToString() + " new track";
                            if (number > 1) {
                                trackLabel = trackLabel + "s";
                            }
                            trackLabel = trackLabel + " in album \"" + album.Name + "\"";
                            lvi = ChangesView.Items.Add(trackLabel);
                            lvi.ImageIndex = RescanForm.ICON_NEWTRACK;
                            lvi.Checked = true;
                            lvi.Tag = new UpdateInfo(album, Ethos.OPTION_NEW_TRACKS);
                        }
                    }

                    // check missing tracks
                    if ((mode & (Ethos.OPTION_MISSING_TRACKS | Ethos.OPTION_UPDATED_ALBUMS)) == (Ethos.OPTION_MISSING_TRACKS | Ethos.OPTION_UPDATED_ALBUMS)) {
                        // Same pattern for missing tracks: the count, plural label and pre-checked
                        // UpdateInfo go to the missing-tracks branch of the scan.
                        number = theUpdater.CountMissingTracks(album);
                        if (number > 0) {
                            trackLabel = number.ToString() + " missing track";
                            if (number > 1) {
                                trackLabel = trackLabel + "s";
                            }
                            trackLabel = trackLabel + " in album \"" + album.Name + "\"";
                            lvi = ChangesView.Items.Add(trackLabel);
                            lvi.ImageIndex = RescanForm.ICON_MISTRACK;
                            lvi.Checked = true;
                            lvi.Tag = new UpdateInfo(album, Ethos.OPTION_MISSING_TRACKS);
                        }
                    }

                    // check updated tracks
                    if ((mode & (Ethos.OPTION_UPDATED_TRACKS | Ethos.OPTION_UPDATED_ALBUMS)) == (Ethos.OPTION_UPDATED_TRACKS | Ethos.OPTION_UPDATED_ALBUMS)) {
                        // Same pattern for updated tracks, applied by the scan's
                        // UpdateUpdatedTracks branch.
                        number = theUpdater.CountUpdatedTracks(album);
                        if (number > 0) {
                            trackLabel = number.ToString() + " updated track";
                            if (number > 1) {
                                trackLabel = trackLabel + "s";
                            }
                            trackLabel = trackLabel + " in album \"" + album.Name + "\"";
                            lvi = ChangesView.Items.Add(trackLabel);
                            lvi.ImageIndex = RescanForm.ICON_UPDTRACK;
                            lvi.Checked = true;
                            lvi.Tag = new UpdateInfo(album, Ethos.OPTION_UPDATED_TRACKS);
                        }
                    }
                }
            }
        }
    }
}
