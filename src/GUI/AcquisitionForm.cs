/*
 * Lets the user pick folders to scan from a lazily built folder tree, then detects scannable
 * elements (folders, archives, playlists, catalog data) into a list and acquires them on a
 * background worker. Each tree node carries a FolderAcquisitionInfo tag holding its path and
 * acquisition mode, which the colour code, the context menu and the detection step all read. Root
 * nodes get file system watchers that keep the tree in step with folders being created, deleted or
 * renamed. A multi-selection of tree nodes is kept by hand in m_coll and painted manually, and
 * every mode button applies to that collection. Acquisition runs as detection ("Find files"), then
 * "Scan && Exit", which starts the worker; albums reported by the worker are only written to the
 * catalog once the worker completes without cancellation or error.
 */
namespace Ethos.GUI
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.IO;
	using System.Text;
	using System.Windows.Forms;
	using ATL.PlaylistReaders;
	using ATL.CatalogDataReaders;
	using Commons;
	using global::Ethos.Acquisition;
	using global::Ethos.ArchiveReaders;

	public class AcquisitionForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Shared by the mode buttons' text colour and by RefreshDisplay, which paints each tree
		/// node with the colour of its acquisition mode.
		/// </summary>
		public static Color COL_ACQ_NONE		= System.Drawing.Color.Black;
		public static Color COL_ACQ_SIMPLE		= System.Drawing.Color.Blue;
		public static Color COL_ACQ_RECUR		= System.Drawing.Color.SlateBlue;
        /// <summary>
        /// Matches the two-argument insertFolder overload so a folder insert can be queued with
        /// BeginInvoke from the watcher handler.
        /// </summary>
        public delegate void insertDelegate(TreeNode rootNode,String path);

		/// <summary>
		/// Indexes into TreeViewIcons; FOLDER_CLOSED and FOLDER_OPEN are the defaults for child
		/// nodes, DRIVE the default for root nodes.
		/// </summary>
		private const int	IMG_FLOPPY			= 0;
		private const int	IMG_DRIVE			= 1;
		private const int	IMG_CDROM			= 2;
		private const int	IMG_NETWORK			= 3;
		private const int	IMG_FOLDER_CLOSED	= 4;
		private const int	IMG_FOLDER_OPEN		= 5;
		private const int	IMG_FOLDER_ACQ_SIMPLE = 6;
		private const int	IMG_FOLDER_ACQ_RECUR= 7;
		private const int	IMG_DRIVE_WIN7		= 8;
		private const int	IMG_DRIVE_TUX		= 9;
		private const int	IMG_DRIVE_DATA		= 10;
		private const int	IMG_FOLDER_DESKTOP	= 11;
		private const int	IMG_FOLDER_PERSONAL	= 12;
		private const int	IMG_FOLDER_MYDOCS	= 13;
		private const int	IMG_FOLDER_MYMUSIC	= 14;

		/// <summary>
		/// Stored in SaveBtn.Tag so the same button either starts acquisition or cancels the
		/// running worker.
		/// </summary>
		private const int 	BTN_MODE_START	= 0;
		private const int 	BTN_MODE_STOP	= 1;

		/// <summary>
		/// Indexes into DetectedElementsIcons, chosen by addElement from the element's type.
		/// </summary>
		private const int 	II_FOLDER		= 0;
		private const int 	II_ARCHIVE		= 1;
		private const int 	II_PLAYLIST		= 2;
		private const int 	II_CATALOGDATA	= 3;

		private System.Windows.Forms.Button AcqSettingsBtn;
		/// <summary>
		/// FileSystemWatcher instances created for root nodes; disposed together with the form in
		/// Dispose.
		/// </summary>
		private ArrayList drivesWatchers				= new ArrayList();
		private System.Windows.Forms.ProgressBar ProgressBar;
		private System.Windows.Forms.Button RemoveBtn;
		private System.Windows.Forms.Button AcquireBtn;
		private System.Windows.Forms.ListView DetectedElementsView;
		private System.Windows.Forms.ColumnHeader NameCol;
		private System.Windows.Forms.ColumnHeader PathCol;
		private System.Windows.Forms.ColumnHeader FilesCol;
		private System.Windows.Forms.ColumnHeader SizeCol;
		private System.Windows.Forms.Button SaveBtn;
		private System.Windows.Forms.Button CancelBtn;
		private System.Windows.Forms.ImageList TreeViewIcons;
		private System.Windows.Forms.ImageList DetectedElementsIcons;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem AcquireRecurMI;
		private System.Windows.Forms.MenuItem AcquireDirectMI;
		private System.Windows.Forms.Button ToggleSelBtn;
		private System.Windows.Forms.Button SelAllBtn;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button SimpleAcqBtn;
		private System.Windows.Forms.Button RecurAcqBtn;
		private System.Windows.Forms.Button NoAcqBtn;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button ImportPlsButton;
		private System.Windows.Forms.OpenFileDialog playlistOpenDlg;
		private System.Windows.Forms.TreeView BrowseView;
        /// <summary>
        /// Enumerated as FolderAcquisitionInfo items by detection and by the start of acquisition
        /// to obtain the folders to scan.
        /// </summary>
        private BrowseViewWrapper browseViewWrapper;
		/// <summary>
		/// Filled on the UI thread from worker progress reports and only written to the catalog
		/// after a successful completion.
		/// </summary>
		private IList<Album> acquiredAlbums;
		/// <summary>
		/// True while controls are disabled by setControls(false); the Closing handler refuses to
		/// hide the form while it is set.
		/// </summary>
		private bool isWorking;
		/// <summary>
		/// Nodes currently in the hand-made multi-selection; every mode button and context menu
		/// entry acts on these, not on SelectedNode alone.
		/// </summary>
		protected ArrayList m_coll;
		protected TreeNode m_lastNode;
		/// <summary>
		/// Anchor of a Shift range; set on plain or Ctrl selection in BeforeSelect and moved to the
		/// clicked node after each Shift selection.
		/// </summary>
		protected TreeNode m_firstNode;
		private System.ComponentModel.BackgroundWorker BgWorker;
		private DateTime acqStart;
		/// <summary>
		/// Lower-case folder names hidden directly below root nodes; compared against the
		/// lower-cased last path segment.
		/// </summary>
		private ArrayList bannedFolderNames				= new ArrayList();
		/// <summary>
		/// Objects handed by reference to Acquirer.PerformAcquisition; rebuilt from the list view
		/// by "Find files" and edited by row removal.
		/// </summary>
		private ArrayList detectedElements				= new ArrayList();

		/// <summary>
		/// Controls must exist before the tree is populated, and BrowseView must be populated
		/// before the wrapper is built around it.
		/// </summary>
		public AcquisitionForm()
		{
			this.InitializeComponent();
			
			bannedFolderNames.Add("system volume information");
			bannedFolderNames.Add("recycler");

			isWorking				= false;
			SaveBtn.Tag				= BTN_MODE_START;
			// Replaces the designer's "/" so TreeNode.FullPath uses the platform directory
			// separator.
			BrowseView.PathSeparator = System.IO.Path.DirectorySeparatorChar.ToString();
			populateTreeView();
            browseViewWrapper = new BrowseViewWrapper(BrowseView);

			this.SimpleAcqBtn.ForeColor	= COL_ACQ_SIMPLE;
			this.RecurAcqBtn.ForeColor	= COL_ACQ_RECUR;
			this.NoAcqBtn.ForeColor		= COL_ACQ_NONE;

			m_coll						= new ArrayList();
		}

		/// <summary>
		/// Toggles each collected node: a node already in the requested mode falls back to
		/// ACQ_NONE, any other node takes the mode. With an empty collection nothing changes, but
		/// focus still returns to the tree.
		/// </summary>
		protected void setCurrentNodeTo(int mode)
		{
			if( m_coll.Count > 0) 
			{
				foreach(TreeNode theNode in m_coll) {
					// Example: a node in ACQ_SIMPLE clicked with "Scan folder only" becomes
					// ACQ_NONE, while an ACQ_RECUR node becomes ACQ_SIMPLE; asking for ACQ_NONE
					// leaves every node at ACQ_NONE.
					if( ((FolderAcquisitionInfo)theNode.Tag).AcquisitionType != mode )
						((FolderAcquisitionInfo)theNode.Tag).AcquisitionType = mode;
					else
						((FolderAcquisitionInfo)theNode.Tag).AcquisitionType = FolderAcquisitionInfo.ACQ_NONE;
				}
				this.RefreshDisplay();
			}
			this.BrowseView.Focus();
		}

		#region Tree building methods
		/// <summary>
		/// Returns the text after the last directory separator; when the path contains no
		/// separator, its last character is dropped instead.
		/// </summary>
		protected string extractFolderName(String path)
		{
			int i = path.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1;
			string theLabel = path;

			if(i!=0)
				theLabel = path.Substring(i,path.Length - i);
			else
				theLabel = path.Remove(path.Length-1,1);

			return theLabel;
		}

		/// <summary>
		/// Builds the root level: user special folders first, then on Windows the matching public
		/// folders, then one node for each drive that reports itself ready. Empty special folder
		/// paths and a null guessed public path are skipped.
		/// </summary>
		protected void populateTreeView()
		{
			String winDir = "";
			String folderPath;
			int vistaFolderImage = IMG_DRIVE_WIN7;
			
			// retrieving OS drive
			if(Commons.Utils.IsRunningUnix())
				vistaFolderImage = IMG_DRIVE_TUX;

			// inserting libraries paths
			string nameExtension = Environment.UserName;
			// Example: user name "alex" gives the suffix " (alex)", so the label reads "My Music
			// (alex)"; an empty user name adds no suffix.
			if(nameExtension.Length > 0)
				nameExtension = " ("+nameExtension+")";
			folderPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
			if(folderPath.Length > 0)
				this.insertFolder(null,folderPath,"Desktop",IMG_FOLDER_DESKTOP);
			folderPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			if(folderPath.Length > 0)
				this.insertFolder(null,folderPath,"My Documents"+nameExtension,IMG_FOLDER_MYDOCS);
			folderPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
			if(folderPath.Length > 0)
				this.insertFolder(null,folderPath,"My Music"+nameExtension,IMG_FOLDER_MYMUSIC);			

			// GuessPublicFolderPath derives the shared counterpart from the personal path; a null
			// result means no node is added.
			if(Commons.Utils.IsRunningWindows())
			{
				folderPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				if(folderPath.Length > 0)
				{
					folderPath = Commons.Utils.GuessPublicFolderPath(folderPath);
					if (folderPath != null) this.insertFolder(null,folderPath,"Public Documents",IMG_FOLDER_MYDOCS);
				}
				folderPath = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
				if(folderPath.Length > 0)
				{
					folderPath = Commons.Utils.GuessPublicFolderPath(folderPath);
					if (folderPath != null) this.insertFolder(null,folderPath,"Public Music",IMG_FOLDER_MYMUSIC);
				}
			}

			// inserting drives paths
			folderPath = Environment.GetFolderPath(Environment.SpecialFolder.System);
			if(folderPath.Length > 0)
				winDir = folderPath;

			// Drives that are not ready are only logged to the console and get no node.
			DriveInfo[] driveList = DriveInfo.GetDrives();
			
			int driveImage;
			foreach (DriveInfo driveInfo in driveList)
			{
				System.Console.WriteLine("Drive {0} Ready={1}", driveInfo.Name, driveInfo.IsReady);
				System.Console.WriteLine("  File type: {0}", driveInfo.DriveType);

				if (driveInfo.IsReady)
				{
					// The drive whose root starts the system folder path gets the OS icon (the Tux
					// one on Unix); CD-ROM and removable types then override either choice. An
					// empty system folder path matches no drive.
					if (winDir.StartsWith(driveInfo.Name))
						driveImage = vistaFolderImage;
					else
						driveImage = IMG_DRIVE_DATA;

					if (DriveType.CDRom == driveInfo.DriveType)
						driveImage = IMG_CDROM;

					if (DriveType.Removable == driveInfo.DriveType)
						driveImage = IMG_FLOPPY;

					// Example: a ready drive "D:\" labelled "Data" shows as "Data (D:\)".
					insertFolder(null, driveInfo.Name,driveInfo.VolumeLabel + " (" + driveInfo.Name + ")",driveImage);
				}
			}
		}

		protected void insertFolder(TreeNode baseNode, String path)
		{ 
			insertFolder(baseNode, path, null, -1);
		}

		/// <summary>
		/// With a null baseNode the folder becomes a root node with a watcher; otherwise it becomes
		/// a child of baseNode. Every inserted node gets a FolderAcquisitionInfo tag and, through
		/// resetNode, a dummy child if it has subfolders.
		/// </summary>
		protected void insertFolder(TreeNode baseNode, String path, String nodeLabel, int imageIndex)
		{ 
			// Banned names are only filtered for children of root nodes; roots themselves and
			// deeper levels are inserted regardless of name.
			if (baseNode == null || baseNode.Parent != null || !bannedFolderNames.Contains(System.IO.Path.GetFileName(path.ToLower())))
			{
				TreeNode theNode = null;

				if(nodeLabel == null)
					nodeLabel = extractFolderName(path);

				// Add to BrowseView's DB root node
				if(baseNode == null) {
					theNode = BrowseView.Nodes.Add(nodeLabel);
					theNode.ImageIndex			= (-1 == imageIndex) ? IMG_DRIVE : imageIndex;
					theNode.SelectedImageIndex	= (-1 == imageIndex) ? IMG_DRIVE : imageIndex;

                    try 
                    {
						// Watchers are not created under Mono; a directory that cannot be read
						// raises IOException, which is logged and leaves the node without a
						// watcher.
						if(Directory.Exists(path) && Directory.GetFileSystemEntries(path) != null)
						{
							if (!Commons.Utils.IsRunningMono())
							{
								FileSystemWatcher drive = new FileSystemWatcher(path);
								drive.NotifyFilter = NotifyFilters.DirectoryName | NotifyFilters.CreationTime;
								drive.IncludeSubdirectories = true;
								drive.EnableRaisingEvents = true;
								drive.Created 	+= new FileSystemEventHandler(OnChanged);
								drive.Deleted 	+= new FileSystemEventHandler(OnChanged);
								drive.Renamed 	+= new RenamedEventHandler(OnRenamed);
								// Raises the watcher events on the tree's UI thread, so the
								// handlers may touch nodes directly.
								drive.SynchronizingObject = BrowseView;
								
								drivesWatchers.Add(drive);
							}
						}
                    }	catch(IOException ioe) {
                        Console.WriteLine(ioe.StackTrace);
                    }
				} else {
                    // Add to the selected node
					theNode = baseNode.Nodes.Add(nodeLabel);
					theNode.ImageIndex			= (-1 == imageIndex) ? IMG_FOLDER_CLOSED : imageIndex;
					theNode.SelectedImageIndex	= (-1 == imageIndex) ? IMG_FOLDER_OPEN : imageIndex;
				}

				// New nodes take their album definition mode from the "scan|albumCreation"
				// setting.
				FolderAcquisitionInfo folderAcqInfo = new FolderAcquisitionInfo(path,Ethos.Settings.GetInt32("scan|albumCreation"));

				theNode.Tag					= folderAcqInfo;
				this.resetNode(theNode); 
			}			
		}

		#region Recursive Node seeking
		private TreeNode findNode(String path)
		{
			return findNode(null, path);
		}

		/// <summary>
		/// Walks the tree top-down, entering only the first node whose path prefixes the target, so
		/// the result is null if that branch has not been expanded down to the target. Comparisons
		/// are made on lower-cased full paths.
		/// </summary>
		private TreeNode findNode(TreeNode parentNode, String path)
		{
			TreeNode node = null;

			if(parentNode == null) 
			{
				// Search among root items
				for(int i=0;i<BrowseView.Nodes.Count;i++)
				{
					TreeNode folderNode = BrowseView.Nodes[i];

					// Root candidates are matched by a case-sensitive prefix test on the raw path
					// before the case-insensitive equality test.
					if(folderNode.Tag != null && path.IndexOf(((FolderAcquisitionInfo)folderNode.Tag).Path) == 0) 
					{
						if(Path.GetFullPath(((FolderAcquisitionInfo)folderNode.Tag).Path.ToLower()) == Path.GetFullPath(path.ToLower())) 
						{
							node = folderNode;
							break;
						} 
						else if (folderNode.Nodes.Count > 0) 
						{
							// The loop stops at the first prefix match, so a root whose path
							// merely prefixes the target ends the search even if another root
							// would match.
							node = findNode(folderNode, path);
							break;
						}
					}
				}
			} else {
				// Search somewhere in the tree
				for(int i=0;i<parentNode.Nodes.Count;i++)
				{
					TreeNode folderNode = parentNode.Nodes[i];

					// Below the root level the prefix test is case-insensitive and uses normalised
					// full paths.
					if(folderNode.Tag != null && Path.GetFullPath(path.ToLower()).IndexOf(Path.GetFullPath(((FolderAcquisitionInfo)folderNode.Tag).Path.ToLower())) == 0) 
					{
						if(Path.GetFullPath(((FolderAcquisitionInfo)folderNode.Tag).Path.ToLower()) == Path.GetFullPath(path.ToLower())) 
						{
							node = folderNode;
							break;
						} 
						else if (folderNode.Nodes.Count > 0) 
						{
							node = findNode(folderNode, path);
							break;
						}
					}
				}
			}
			
			return node;
		}
		#endregion
		#region FileSystemWatcher event handlers
		/// <summary>
		/// Only renames of folders already present in the tree are reflected: the node label and
		/// the tagged path both take the new name.
		/// </summary>
		private void OnRenamed(System.Object source, RenamedEventArgs e) 
		{
			WatcherChangeTypes type = e.ChangeType;

			switch(type) 
			{
				case WatcherChangeTypes.Renamed:
					TreeNode renamed = findNode(e.OldFullPath);
					if(renamed != null) 
					{
						renamed.Text = Path.GetFileName(e.FullPath);
						((FolderAcquisitionInfo)renamed.Tag).Path = e.FullPath;
					}
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Deletions remove the matching node; creations insert a child under the node of the
		/// parent folder when that parent is in the tree.
		/// </summary>
		private void OnChanged(System.Object source, FileSystemEventArgs e) 
		{
			switch(e.ChangeType) 
			{
				case WatcherChangeTypes.Deleted:
					String deletedPath = e.FullPath;
					// A trailing separator is stripped so the path compares equal to the stored
					// node paths.
					if(Path.DirectorySeparatorChar == deletedPath[deletedPath.Length-1])
						deletedPath = deletedPath.Remove(deletedPath.Length-1,1);

					TreeNode deleted = findNode(deletedPath);
					if(deleted != null)
						deleted.Remove();

					break;

				case WatcherChangeTypes.Created:
					String parentPath = Path.GetDirectoryName(e.FullPath);
					if(Path.DirectorySeparatorChar == parentPath[parentPath.Length-1])
						parentPath = parentPath.Remove(parentPath.Length - 1,1);

					TreeNode parent = findNode(parentPath);
					if(parent != null) 
					{
						insertDelegate d = new insertDelegate(insertFolder);
	                    // The insert is queued rather than run inside the watcher callback; the
	                    // new node is built later on the UI thread through insertFolder.
	                    this.BeginInvoke(d,new object[2]{parent,e.FullPath});
					}
					break;

				default:
					break;
			}
		}
		#endregion
		
		/// <summary>
		/// Prepares lazy loading: a node with subfolders gets one untagged "dummy" child that
		/// populateNode replaces on expansion. A missing or unreadable folder loses all its
		/// children.
		/// </summary>
		protected void resetNode(TreeNode node) 
		{			
			String folderPath = ((FolderAcquisitionInfo)node.Tag).Path;

            try 
            {
				if(Directory.Exists(folderPath) && Directory.GetFileSystemEntries(folderPath) != null)
				{
                    // Nodes that already hold real (tagged) children are left alone, so expanded
                    // branches survive a reset.
                    if (node.Nodes.Count == 0 || node.Nodes[0].Tag == null) 
                    {
                        node.Nodes.Clear();

                        // Looking for subfolders
                        String[] subFolders = System.IO.Directory.GetDirectories(folderPath);
					
                        if(subFolders.Length > 0) 
                        {
                            TreeNode dummyNode = new TreeNode("");
                            dummyNode.Text = "dummy";
                            node.Nodes.Add(dummyNode);
						}
                    }
				} else {
					node.Nodes.Clear();
				}
            } catch (IOException ioe) {
                Console.WriteLine(ioe.StackTrace);
                node.Nodes.Clear();
            }			
		}

		/// <summary>
		/// Runs only when the node's sole child is the dummy; failures for a single subfolder or
		/// for the whole listing are printed and skipped, leaving whatever was inserted.
		/// </summary>
		protected void populateNode(TreeNode theNode) 
		{
			if(theNode != null && theNode.Nodes.Count == 1 && "dummy" == theNode.Nodes[0].Text) {
				// Batches the insertions into one redraw; EndUpdate is reached even when listing
				// the folder fails, because both exceptions are caught.
				BrowseView.BeginUpdate();
				theNode.Nodes.Clear();

				try {
					String[] subFolders = System.IO.Directory.GetDirectories(((FolderAcquisitionInfo)theNode.Tag).Path);

					if (subFolders.Length>0)
					{
						foreach(String subFolderPath in subFolders) 
						{
							try {
								insertFolder(theNode,subFolderPath);
							}
							catch(Exception e) {
								Console.WriteLine(e.Message);
							}
						}
					}										
				}
				catch(Exception e) {
					Console.WriteLine(e.Message);
				}

				BrowseView.EndUpdate();
			}
		}

		#endregion

		/// <summary>
		/// Adds one row (name, path, file count, size in KB) for a detected element and returns
		/// false without adding when a row with the same path already exists. The type tests are
		/// independent ifs, so a later match overwrites the values of an earlier one.
		/// </summary>
		private bool addElement(object element)
		{

			FileInfo elementFile;
			String elementName	= "New Element";
			int elementType		= II_FOLDER;
			String Path			= "";
			long nbfiles		= 0;
			long totalsize		= 0;

			if(element is IPlaylistReader) 
			{
				elementType		= II_PLAYLIST;
				elementName		= System.IO.Path.GetFileNameWithoutExtension(((IPlaylistReader)element).Path);
				Path			= ((IPlaylistReader)element).Path;
				// Every playlist entry counts as a file, but only entries that exist and have an
				// audio extension add to the size.
				foreach(String file in ((IPlaylistReader)element).GetFiles())
				{
					nbfiles++;
					if(File.Exists(file) && Ethos.IsAudio(System.IO.Path.GetExtension(file)))
					{
						elementFile = new FileInfo(file);
						totalsize += elementFile.Length;
					}
				}
			}
			if(element is ICatalogDataReader) 
			{
				elementType		= II_CATALOGDATA;
				elementName		= ((ICatalogDataReader)element).Title;
				Path			= ((ICatalogDataReader)element).Path;
				nbfiles			= ((ICatalogDataReader)element).Tracks.Count;
				// For catalog data the file count comes from its track list while the size is the
				// size of the catalog file itself.
				elementFile = new FileInfo(((ICatalogDataReader)element).Path);
				totalsize		= elementFile.Length;
			}	
			if(element is FolderInfo) 
			{
				elementType		= II_FOLDER;
				elementName		= ((FolderInfo)element).Name;
				Path			= ((FolderInfo)element).Path;
				nbfiles			= ((FolderInfo)element).NbFiles;
				totalsize		= ((FolderInfo)element).TotalSize;
			}	
			if(element is Archive) 
			{
				elementType		= II_ARCHIVE;
				elementName		= ((Archive)element).Name;
				Path			= ((Archive)element).Path;
				// Only archive entries with an audio extension are counted and summed.
				IArchiveContentReader archiveReader = ArchiveContentReaderFactory.GetInstance().GetArchiveContentReader(Path);
				foreach(ArchiveContent contentDesc in archiveReader.ListContents())
				{
					if(Ethos.IsAudio(System.IO.Path.GetExtension(contentDesc.FileName)))
					{
						totalsize += contentDesc.FileSize;
						nbfiles++;
					}
				}
			}	

			// Duplicate detection compares the Path column text exactly, so paths differing only
			// in case are treated as distinct.
			for(int i=0;i<DetectedElementsView.Items.Count;i++)
			{
				if(DetectedElementsView.Items[i].SubItems[1].Text == Path)
					return false;
			}

			ListViewItem listElement = new ListViewItem(elementName,elementType);			
			listElement.SubItems.Add(Path);
			listElement.SubItems.Add(nbfiles.ToString());
			// Bytes are divided by 1024 and rounded: 1,500,000 bytes gives 1464.84, shown as 1465.
			listElement.SubItems.Add( ((int)Math.Round((totalsize/1024d))).ToString());
			listElement.Tag = element;
			DetectedElementsView.Items.Add(listElement);
			return true;
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Besides the designer components, each drive watcher is disposed here because none of
			// them is owned by the container.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				foreach(FileSystemWatcher watcher in drivesWatchers)
					watcher.Dispose();
			}
			base.Dispose( disposing );
		}

		public void ClearSelection()
		{
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AcquisitionForm));
			this.AcqSettingsBtn = new System.Windows.Forms.Button();
			this.ProgressBar = new System.Windows.Forms.ProgressBar();
			this.RemoveBtn = new System.Windows.Forms.Button();
			this.AcquireBtn = new System.Windows.Forms.Button();
			this.DetectedElementsView = new System.Windows.Forms.ListView();
			this.NameCol = new System.Windows.Forms.ColumnHeader();
			this.PathCol = new System.Windows.Forms.ColumnHeader();
			this.FilesCol = new System.Windows.Forms.ColumnHeader();
			this.SizeCol = new System.Windows.Forms.ColumnHeader();
			this.DetectedElementsIcons = new System.Windows.Forms.ImageList(this.components);
			this.SaveBtn = new System.Windows.Forms.Button();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.TreeViewIcons = new System.Windows.Forms.ImageList(this.components);
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.AcquireDirectMI = new System.Windows.Forms.MenuItem();
			this.AcquireRecurMI = new System.Windows.Forms.MenuItem();
			this.ToggleSelBtn = new System.Windows.Forms.Button();
			this.SelAllBtn = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.SimpleAcqBtn = new System.Windows.Forms.Button();
			this.RecurAcqBtn = new System.Windows.Forms.Button();
			this.NoAcqBtn = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.ImportPlsButton = new System.Windows.Forms.Button();
			this.playlistOpenDlg = new System.Windows.Forms.OpenFileDialog();
			this.BrowseView = new System.Windows.Forms.TreeView();
			this.BgWorker = new System.ComponentModel.BackgroundWorker();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// AcqSettingsBtn
			// 
			this.AcqSettingsBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.AcqSettingsBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AcqSettingsBtn.Location = new System.Drawing.Point(639, 7);
			this.AcqSettingsBtn.Name = "AcqSettingsBtn";
			this.AcqSettingsBtn.Size = new System.Drawing.Size(160, 23);
			this.AcqSettingsBtn.TabIndex = 17;
			this.AcqSettingsBtn.Text = "Scan Settings...";
			this.AcqSettingsBtn.Click += new System.EventHandler(this.AcqSettingsBtn_Click);
			// 
			// ProgressBar
			// 
			this.ProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ProgressBar.Location = new System.Drawing.Point(639, 428);
			this.ProgressBar.Name = "ProgressBar";
			this.ProgressBar.Size = new System.Drawing.Size(160, 16);
			this.ProgressBar.Step = 1;
			this.ProgressBar.TabIndex = 16;
			this.ProgressBar.Visible = false;
			// 
			// RemoveBtn
			// 
			this.RemoveBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.RemoveBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.RemoveBtn.Location = new System.Drawing.Point(633, 55);
			this.RemoveBtn.Name = "RemoveBtn";
			this.RemoveBtn.Size = new System.Drawing.Size(112, 24);
			this.RemoveBtn.TabIndex = 13;
			this.RemoveBtn.Text = "Remove selection";
			this.RemoveBtn.Click += new System.EventHandler(this.RemoveBtn_Click);
			// 
			// AcquireBtn
			// 
			this.AcquireBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.AcquireBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AcquireBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.AcquireBtn.Location = new System.Drawing.Point(640, 424);
			this.AcquireBtn.Name = "AcquireBtn";
			this.AcquireBtn.Size = new System.Drawing.Size(160, 24);
			this.AcquireBtn.TabIndex = 11;
			this.AcquireBtn.Text = "Find files";
			this.AcquireBtn.Click += new System.EventHandler(this.AcquireBtn_Click);
			// 
			// DetectedElementsView
			// 
			this.DetectedElementsView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.DetectedElementsView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								   this.NameCol,
																								   this.PathCol,
																								   this.FilesCol,
																								   this.SizeCol});
			this.DetectedElementsView.FullRowSelect = true;
			this.DetectedElementsView.HideSelection = false;
			this.DetectedElementsView.LabelEdit = true;
			this.DetectedElementsView.LabelWrap = false;
			this.DetectedElementsView.Location = new System.Drawing.Point(7, 335);
			this.DetectedElementsView.Name = "AlbumView";
			this.DetectedElementsView.Size = new System.Drawing.Size(624, 144);
			this.DetectedElementsView.SmallImageList = this.DetectedElementsIcons;
			this.DetectedElementsView.TabIndex = 12;
			this.DetectedElementsView.UseCompatibleStateImageBehavior = false;
			this.DetectedElementsView.View = System.Windows.Forms.View.Details;
			this.DetectedElementsView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AlbumView_KeyDown);
			// 
			// NameCol
			// 
			this.NameCol.Text = "Name";
			this.NameCol.Width = 220;
			// 
			// PathCol
			// 
			this.PathCol.Text = "Path";
			this.PathCol.Width = 250;
			// 
			// FilesCol
			// 
			this.FilesCol.Text = "# Files";
			this.FilesCol.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// SizeCol
			// 
			this.SizeCol.Text = "Total Size (KB)";
			this.SizeCol.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.SizeCol.Width = 90;
			// 
			// DetectedElementsIcons
			// 
			this.DetectedElementsIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("DetectedElementsIcons.ImageStream")));
			this.DetectedElementsIcons.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// SaveBtn
			// 
			this.SaveBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.SaveBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.SaveBtn.Location = new System.Drawing.Point(639, 455);
			this.SaveBtn.Name = "SaveBtn";
			this.SaveBtn.Size = new System.Drawing.Size(80, 24);
			this.SaveBtn.TabIndex = 15;
			this.SaveBtn.Text = "Scan && Exit";
			this.SaveBtn.Click += new System.EventHandler(this.SaveBtn_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CancelBtn.Location = new System.Drawing.Point(727, 455);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(75, 23);
			this.CancelBtn.TabIndex = 14;
			this.CancelBtn.Text = "Cancel";
			this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
			// 
			// TreeViewIcons
			// 
			this.TreeViewIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TreeViewIcons.ImageStream")));
			this.TreeViewIcons.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.AcquireDirectMI,
																						 this.AcquireRecurMI});
			this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
			// 
			// AcquireDirectMI
			// 
			this.AcquireDirectMI.Index = 0;
			this.AcquireDirectMI.RadioCheck = true;
			this.AcquireDirectMI.Text = "Scan folder only";
			this.AcquireDirectMI.Click += new System.EventHandler(this.AcquireDirectMI_Click);
			// 
			// AcquireRecurMI
			// 
			this.AcquireRecurMI.Index = 1;
			this.AcquireRecurMI.RadioCheck = true;
			this.AcquireRecurMI.Text = "Scan subfolders";
			this.AcquireRecurMI.Click += new System.EventHandler(this.AcquireRecurMI_Click);
			// 
			// ToggleSelBtn
			// 
			this.ToggleSelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ToggleSelBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.ToggleSelBtn.Location = new System.Drawing.Point(633, 31);
			this.ToggleSelBtn.Name = "ToggleSelBtn";
			this.ToggleSelBtn.Size = new System.Drawing.Size(112, 24);
			this.ToggleSelBtn.TabIndex = 19;
			this.ToggleSelBtn.Text = "Toggle selection";
			this.ToggleSelBtn.Click += new System.EventHandler(this.ToggleSelBtn_Click);
			// 
			// SelAllBtn
			// 
			this.SelAllBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.SelAllBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.SelAllBtn.Location = new System.Drawing.Point(633, 7);
			this.SelAllBtn.Name = "SelAllBtn";
			this.SelAllBtn.Size = new System.Drawing.Size(112, 24);
			this.SelAllBtn.TabIndex = 20;
			this.SelAllBtn.Text = "Select All";
			this.SelAllBtn.Click += new System.EventHandler(this.SelAllBtn_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.SelAllBtn,
																					this.RemoveBtn,
																					this.ToggleSelBtn});
			this.groupBox1.Location = new System.Drawing.Point(7, 328);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(753, 80);
			this.groupBox1.TabIndex = 21;
			this.groupBox1.TabStop = false;
			// 
			// SimpleAcqBtn
			// 
			this.SimpleAcqBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.SimpleAcqBtn.Image = ((System.Drawing.Image)(resources.GetObject("SimpleAcqBtn.Image")));
			this.SimpleAcqBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.SimpleAcqBtn.Location = new System.Drawing.Point(32, 7);
			this.SimpleAcqBtn.Name = "SimpleAcqBtn";
			this.SimpleAcqBtn.Size = new System.Drawing.Size(112, 24);
			this.SimpleAcqBtn.TabIndex = 22;
			this.SimpleAcqBtn.Text = "Scan folder only";
			this.SimpleAcqBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.SimpleAcqBtn.Click += new System.EventHandler(this.SimpleAcqBtn_Click);
			// 
			// RecurAcqBtn
			// 
			this.RecurAcqBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.RecurAcqBtn.Image = ((System.Drawing.Image)(resources.GetObject("RecurAcqBtn.Image")));
			this.RecurAcqBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.RecurAcqBtn.Location = new System.Drawing.Point(32, 31);
			this.RecurAcqBtn.Name = "RecurAcqBtn";
			this.RecurAcqBtn.Size = new System.Drawing.Size(112, 24);
			this.RecurAcqBtn.TabIndex = 23;
			this.RecurAcqBtn.Text = "Scan subfolders";
			this.RecurAcqBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.RecurAcqBtn.Click += new System.EventHandler(this.RecurAcqBtn_Click);
			// 
			// NoAcqBtn
			// 
			this.NoAcqBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.NoAcqBtn.Location = new System.Drawing.Point(32, 55);
			this.NoAcqBtn.Name = "NoAcqBtn";
			this.NoAcqBtn.Size = new System.Drawing.Size(112, 24);
			this.NoAcqBtn.TabIndex = 26;
			this.NoAcqBtn.Text = "Don\'t scan";
			this.NoAcqBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.NoAcqBtn.Click += new System.EventHandler(this.NoAcqBtn_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.NoAcqBtn,
																					this.SimpleAcqBtn,
																					this.RecurAcqBtn});
			this.groupBox2.Location = new System.Drawing.Point(608, 248);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(152, 80);
			this.groupBox2.TabIndex = 27;
			this.groupBox2.TabStop = false;
			// 
			// ImportPlsButton
			// 
			this.ImportPlsButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ImportPlsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ImportPlsButton.Location = new System.Drawing.Point(640, 216);
			this.ImportPlsButton.Name = "ImportPlsButton";
			this.ImportPlsButton.Size = new System.Drawing.Size(160, 23);
			this.ImportPlsButton.TabIndex = 28;
			this.ImportPlsButton.Text = "Import files from playlist...";
			this.ImportPlsButton.Click += new System.EventHandler(this.ImportPlsButton_Click);
			// 
			// playlistOpenDlg
			// 
			this.playlistOpenDlg.AddExtension = false;
			this.playlistOpenDlg.CheckFileExists = false;
			this.playlistOpenDlg.CheckPathExists = false;
			this.playlistOpenDlg.Filter = "Playlists|*.pls;*.m3u;*.m3u8|All files|*.*";
			this.playlistOpenDlg.Title = "Select a playlist to import from...";
			this.playlistOpenDlg.FileOk += new System.ComponentModel.CancelEventHandler(this.playlistOpenDlg_FileOk);
			// 
			// BrowseView
			// 
			this.BrowseView.ContextMenu = this.contextMenu1;
			this.BrowseView.FullRowSelect = true;
			this.BrowseView.HideSelection = false;
			this.BrowseView.ImageIndex = 4;
			this.BrowseView.ImageList = this.TreeViewIcons;
			this.BrowseView.Location = new System.Drawing.Point(8, 8);
			this.BrowseView.Name = "BrowseView";
			this.BrowseView.PathSeparator = "/";
			this.BrowseView.SelectedImageIndex = 5;
			this.BrowseView.Size = new System.Drawing.Size(624, 320);
			this.BrowseView.TabIndex = 18;
			this.BrowseView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.BrowseView_BeforeSelect);
			this.BrowseView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.BrowseView_AfterSelect);
			this.BrowseView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BrowseView_MouseDown);
			this.BrowseView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.BrowseView_AfterExpand);
			// 
			// BgWorker
			// 
			this.BgWorker.WorkerReportsProgress = true;
			this.BgWorker.WorkerSupportsCancellation = true;
			this.BgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BgWorker_DoWork);
			this.BgWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.BgWorker_ProgressChanged);
			this.BgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BgWorker_RunWorkerCompleted);
			// 
			// AcquisitionForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.ClientSize = new System.Drawing.Size(808, 486);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.BrowseView,
																		  this.AcquireBtn,
																		  this.ImportPlsButton,
																		  this.DetectedElementsView,
																		  this.groupBox1,
																		  this.AcqSettingsBtn,
																		  this.ProgressBar,
																		  this.SaveBtn,
																		  this.CancelBtn,
																		  this.groupBox2});
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(816, 520);
			this.Name = "AcquisitionForm";
			this.ShowInTaskbar = false;
			this.Text = "Choose the folders you want to scan...";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.AcquisitionForm_Closing);
			this.Resize += new System.EventHandler(this.AcquisitionForm_Resize);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// Hides Form.Show: resets each root node so its dummy child reflects the current disk, and
		/// enables "Scan &amp;&amp; Exit" only when elements are listed.
		/// </summary>
		public new void Show()
		{
			SaveBtn.Enabled = (DetectedElementsView.Items.Count > 0);
			for(int i=0;i<BrowseView.Nodes.Count;i++)
			{
				resetNode(BrowseView.Nodes[i]);
			}
			base.Show();
		}


		#region Color code
		private void RefreshDisplay() 
		{
			this.RefreshDisplay(null,false);
		}

		/// <summary>
		/// Colours the nodes of one level, then recurses into expanded children only. underAcq is
		/// true below any node in recursive mode, so descendants of such a node always show the
		/// recursive colour whatever their own mode.
		/// </summary>
		private void RefreshDisplay(TreeNode rootNode, bool underAcq) 
		{
			TreeNode currentNode;
			TreeNodeCollection Nodes;
 
			if(rootNode == null) {
				Nodes = this.BrowseView.Nodes;
			} else {
				Nodes = rootNode.Nodes;
			}
 
			for(int i=0;i<Nodes.Count;i++) 
			{
				currentNode = Nodes[i];
 
				// An ACQ_RECUR node or any node under one gets COL_ACQ_RECUR; otherwise only the
				// NONE and SIMPLE modes assign a colour.
				if(FolderAcquisitionInfo.ACQ_RECUR == ((FolderAcquisitionInfo)currentNode.Tag).AcquisitionType || underAcq) {
					currentNode.ForeColor = AcquisitionForm.COL_ACQ_RECUR;
				} else {
					if(((FolderAcquisitionInfo)currentNode.Tag).AcquisitionType == FolderAcquisitionInfo.ACQ_NONE)
					{
						currentNode.ForeColor = AcquisitionForm.COL_ACQ_NONE;
					}
					if(FolderAcquisitionInfo.ACQ_SIMPLE == ((FolderAcquisitionInfo)currentNode.Tag).AcquisitionType)
					{
						currentNode.ForeColor = AcquisitionForm.COL_ACQ_SIMPLE;
					}
				}
				
				// Collapsed branches are skipped; they are recoloured when expanded, since
				// AfterExpand calls RefreshDisplay.
				if(currentNode.IsExpanded) 
					this.RefreshDisplay(currentNode,(FolderAcquisitionInfo.ACQ_RECUR == ((FolderAcquisitionInfo)currentNode.Tag).AcquisitionType) || underAcq);
			}
		}
		#endregion

		#region UI actions handlers
		private void CancelBtn_Click(object sender, System.EventArgs e)
		{
			Hide();
		}

		private void AcqSettingsBtn_Click(object sender, EventArgs e)
		{
			Ethos.ShowSettings(SettingsForm.TI_ACQUISITION);
		}

		/// <summary>
		/// Runs detection on the UI thread: the current rows become the starting element list, then
		/// each folder from the wrapper is passed to Acquirer.DetectScannableElements with its
		/// recursive flag and album definition mode.
		/// </summary>
		private void AcquireBtn_Click(object sender, EventArgs e)
		{
			detectedElements.Clear();
			foreach(ListViewItem listItem in DetectedElementsView.Items)
			{
				detectedElements.Add(listItem.Tag);
			}

			ArrayList dependantTracks = new ArrayList();
			// When the playlist or catalog data setting equals 2, tracks referenced by such files
			// are gathered first over all folders, and the same list is handed to detection.
			if(Ethos.Settings.GetInt32("scan|playlist") == 2 || Ethos.Settings.GetInt32("scan|catalogData") == 2)
			{
				foreach(FolderAcquisitionInfo info in this.browseViewWrapper)
				{
					Acquirer.BuildDependentTracksCache(ref dependantTracks, info.Path, (info.AcquisitionType == FolderAcquisitionInfo.ACQ_RECUR));
				}
			}

			ArrayList foundElements = new ArrayList();
			foreach(FolderAcquisitionInfo info in this.browseViewWrapper)
			{
				Acquirer.DetectScannableElements(ref foundElements, ref dependantTracks, info.Path, (info.AcquisitionType == FolderAcquisitionInfo.ACQ_RECUR), info.AlbumDefMode, 0);
			}

			// Controls stay disabled while rows are added; addElements re-enables them at its end.
			setControls(false);
			addElements(foundElements);
		}

		/// <summary>
		/// Rows are added between BeginUpdate and EndUpdate so the list redraws once.
		/// </summary>
		private void addElements(ArrayList iElements)
		{
			DetectedElementsView.BeginUpdate();
			foreach(object element in iElements)
			{
				// If we want to continue only with accepted types
				if( (element is IPlaylistReader)
					|| (element is FolderInfo)
					|| (element is Archive)
					|| (element is ICatalogDataReader)
					)				
				{
					// Only elements that get a new row join detectedElements
					if(addElement(element)) detectedElements.Add(element);
				}
				else detectedElements.Add(element);
				
			}
			DetectedElementsView.EndUpdate();
			
			// The Path column is narrowed by 17 pixels when there are more rows than fit. Example:
			// height 144 and row height 17 give ceil(8.47) - 2 = 7, so an eighth row switches it
			// to 233.
			if(DetectedElementsView.Items.Count > 0)
				if(DetectedElementsView.Items.Count > (Math.Ceiling((double)(DetectedElementsView.Height) / DetectedElementsView.GetItemRect(0).Height)-2))
					PathCol.Width = 233;
				else
					PathCol.Width = 250;
			else
				PathCol.Width = 250;

			setControls(true);
			SaveBtn.Enabled = (DetectedElementsView.Items.Count > 0);
		}


		/// <summary>
		/// In start mode it disables the form except the button, which becomes STOP, registers the
		/// folders with the catalog and launches the worker; in stop mode it only requests
		/// cancellation, which the worker notices after PerformAcquisition returns.
		/// </summary>
		private void SaveBtn_Click(object sender, EventArgs e)
		{
			if ((int)SaveBtn.Tag == BTN_MODE_START)
			{			
				setControls(false);
		
				// Switching the Tag before launching the worker makes the next click take the
				// cancel branch.
				SaveBtn.Tag = BTN_MODE_STOP;
				SaveBtn.Text = "STOP";
				SaveBtn.Enabled = true;

				// Force AlbumDefMode for all FolderInfo_s
				int defMode = Ethos.Settings.GetInt32("scan|albumCreation");
				// The current "scan|albumCreation" setting overrides any per-folder mode carried
				// by detected folder elements.
				for(int i=0;i<detectedElements.Count;i++)
				{
					if(detectedElements[i] is FolderInfo)
						((FolderInfo)detectedElements[i]).AlbumDefMode = defMode;
				}

				// Each chosen folder is stored in the catalog with its mode and the same album
				// definition mode.
				foreach(FolderAcquisitionInfo info in this.browseViewWrapper)
				{
					Ethos.TheCatalog.AddAcquisitionFolder( new FolderAcquisitionInfo(info.Path, info.AcquisitionType, defMode, true) );
				}

				Ethos.Log.Info("Acquisition starting");
				acqStart = DateTime.Now;
				
				// The maximum is the element count, and the bar advances one step per progress
				// report.
				ProgressBar.Maximum = detectedElements.Count;
				ProgressBar.Value = 0;
				ProgressBar.Show();
				
				BgWorker.RunWorkerAsync();
			}
			else
				if ((int)SaveBtn.Tag == BTN_MODE_STOP)
			{
				BgWorker.CancelAsync();
			}

		}

		private void AcquireDirectMI_Click(object sender, EventArgs e)
		{
			setCurrentNodeTo(FolderAcquisitionInfo.ACQ_SIMPLE);
		}
 	
		private void AcquireRecurMI_Click(object sender, EventArgs e)
		{
			setCurrentNodeTo(FolderAcquisitionInfo.ACQ_RECUR);
		}

		/// <summary>
		/// Checks the menu entry that matches the selected node's mode; with no selected node both
		/// entries are unchecked.
		/// </summary>
		private void contextMenu1_Popup(object sender, EventArgs e)
		{
			TreeNode selectedNode = BrowseView.SelectedNode;
			if(null != selectedNode) {
				this.AcquireRecurMI.Checked		= ((FolderAcquisitionInfo)selectedNode.Tag).AcquisitionType == FolderAcquisitionInfo.ACQ_RECUR;
				this.AcquireDirectMI.Checked	= ((FolderAcquisitionInfo)selectedNode.Tag).AcquisitionType == FolderAcquisitionInfo.ACQ_SIMPLE;
			} else {
				this.AcquireDirectMI.Checked	= false;
				this.AcquireRecurMI.Checked		= false;
			}
		}

		/// <summary>
		/// Expanding replaces the dummy child with real folders, then the whole tree is recoloured
		/// so the new nodes take the right colour.
		/// </summary>
		void BrowseView_AfterExpand(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			populateNode(e.Node);
			RefreshDisplay();
		}
		
		/// <summary>
		/// One switch for every interactive control; isWorking is kept as the inverse so closing
		/// can be refused during work.
		/// </summary>
		private void setControls(bool enable)
		{
			AcqSettingsBtn.Enabled	= enable;
			AcquireBtn.Enabled		= enable;
			AcquireBtn.Visible		= enable;			
			RemoveBtn.Enabled		= enable;
			SelAllBtn.Enabled		= enable;
			ToggleSelBtn.Enabled	= enable;
			SaveBtn.Enabled			= enable;
			CancelBtn.Enabled		= enable;
			ImportPlsButton.Enabled	= enable;

			BrowseView.Enabled			= enable;
			DetectedElementsView.Enabled= enable;
			SimpleAcqBtn.Enabled		= enable;
			RecurAcqBtn.Enabled			= enable;
			NoAcqBtn.Enabled			= enable;

			isWorking				= !enable;
		}

		/// <summary>
		/// The form is never closed, only hidden, so it can be shown again with its tree and
		/// watchers; while working, even hiding is refused.
		/// </summary>
		private void AcquisitionForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = true;
			if(!isWorking) Hide();
		}
		
		/// <summary>
		/// Splits the form height about two thirds to one third. Example: height 520 gives a tree
		/// of 331, a list of 160, and a list top at 520 - 160 - 12 = 348.
		/// </summary>
		private void AcquisitionForm_Resize(object sender, System.EventArgs e)
		{
			BrowseView.Height		= (int)Math.Round(this.Height * 0.66 - 12);
			DetectedElementsView.Height= (int)Math.Round(this.Height * 0.33 - 12);
			DetectedElementsView.Top = this.Height - DetectedElementsView.Height - 12;
		}
		#endregion

		#region Scan-selected-folders UI handlers
		private void AlbumView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(Keys.Delete == e.KeyCode)
			{
				removeSelectedDetectedElements();
			}
		}
		
		private void RemoveBtn_Click(object sender, EventArgs e)
		{
			removeSelectedDetectedElements();
		}

		/// <summary>
		/// Each removed row also takes its element out of detectedElements so it is not acquired.
		/// </summary>
		private void removeSelectedDetectedElements()
		{
			foreach (ListViewItem listItem in DetectedElementsView.SelectedItems)
			{
				// The element is looked up by the row's Tag, which addElement set to the element
				// object.
				detectedElements.Remove(listItem.Tag);
				DetectedElementsView.Items.RemoveAt(listItem.Index);
			}
			DetectedElementsView.Focus();
			SaveBtn.Enabled = (DetectedElementsView.Items.Count > 0);
		}

		private void ToggleSelBtn_Click(object sender, EventArgs e)
		{
			for(int index=0;index<DetectedElementsView.Items.Count;index++)
			{
				DetectedElementsView.Items[index].Selected = !DetectedElementsView.Items[index].Selected;
			}
			DetectedElementsView.Focus();
		}
		
		private void SelAllBtn_Click(object sender, EventArgs e)
		{
			for(int index=0;index<DetectedElementsView.Items.Count;index++)
			{
				DetectedElementsView.Items[index].Selected = true;
			}
			DetectedElementsView.Focus();
		}

		private void SimpleAcqBtn_Click(object sender, EventArgs e)
		{
			setCurrentNodeTo(FolderAcquisitionInfo.ACQ_SIMPLE);
		}

		private void RecurAcqBtn_Click(object sender, EventArgs e)
		{
			setCurrentNodeTo(FolderAcquisitionInfo.ACQ_RECUR);
		}
		#endregion

		private void NoAcqBtn_Click(object sender, EventArgs e)
		{
			setCurrentNodeTo(FolderAcquisitionInfo.ACQ_NONE);
		}

		#region Playlist import handlers
		/// <summary>
		/// Rebuilds the dialog filter from readable playlist formats: each extension gets a "*"
		/// prefix and a ";" suffix, and the final ";" is trimmed before "All files" is appended.
		/// </summary>
		private void ImportPlsButton_Click(object sender, EventArgs e)
		{			
			StringBuilder filter = new StringBuilder("Playlists|");
			
			foreach(Format format in Ethos.playlistFormats)
				if(format.Readable)
				{										
					foreach(String extension in format)
					{
						filter.Append("*").Append(extension).Append(";");
					}
				}

			// Drops the separator left after the last extension.
			filter.Remove(filter.Length-1,1);
			filter.Append("|All files|*.*");
			playlistOpenDlg.Filter = filter.ToString();
			playlistOpenDlg.ShowDialog();
		}

		/// <summary>
		/// Playlists the factory cannot read (null reader) are ignored; a readable one goes through
		/// addElements, so duplicate paths are rejected there too.
		/// </summary>
		private void playlistOpenDlg_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(File.Exists(this.playlistOpenDlg.FileName))
			{
				IPlaylistReader reader = PlaylistReaderFactory.GetInstance().GetPlaylistReader(this.playlistOpenDlg.FileName, 0);
				if(null != reader)
				{		
					ArrayList readerList = new ArrayList();
					readerList.Add(reader);
					addElements(readerList);
				}
			}
		}
		#endregion
		
		#region Recursive selection handlers
		/// <summary>
		/// Emulates multi-selection on top of the single-selection tree. Ctrl toggles the node in
		/// m_coll, Shift adds a range from the anchor, and a plain click replaces the collection
		/// with the clicked node.
		/// </summary>
		private void BrowseView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Exact equality means Ctrl+Shift counts as neither and behaves like a plain click.
			bool ctrlPressed = (Keys.Control == Control.ModifierKeys);
			bool shiftPressed = (Keys.Shift == Control.ModifierKeys);

			if (ctrlPressed)
			{				
				if(!m_coll.Contains(e.Node))
				{
					m_coll.Add(e.Node);
				}
				else
				{
					removePaintFromNodes();
					m_coll.Remove(e.Node);				
				}
				paintSelectedNodes();
			}
			else if (shiftPressed)
			{
				// Range rules: when one node is an ancestor of the other, the chain between them
				// is added; when both are siblings or both are roots, the siblings between them
				// are added; otherwise only the two end nodes.
				Queue nodesToAdd = new Queue();
  				
  				TreeNode startNode = m_firstNode;
  				TreeNode endNode = e.Node;
  				// isParent is true for the same node, so Shift-clicking the anchor itself adds
  				// just that node.
  				bool backward = this.isParent(m_firstNode, e.Node);
  				if(!backward)
  				{
  					backward = this.isParent(endNode, startNode);
  					if(backward)
  					{
  						TreeNode swapUnit = startNode;
  						startNode = endNode;
  						endNode = swapUnit;
  					}
  				}
  				
  				if (backward)
  				{
  					// Walks up from the deeper node to the ancestor inclusive. Example: anchor C:\
  					// and click on C:\Music\Rock add Rock, Music and C:\.
  					for(TreeNode t = endNode; t != startNode.Parent; t = t.Parent)
  					{
  						if (!m_coll.Contains(t))
  							nodesToAdd.Enqueue(t);
  					}
  				}
  				else if((startNode.Parent == null && endNode.Parent == null) ||
  				        (startNode.Parent != null && startNode.Parent.Nodes.Contains(endNode)))
  				{
  					// Indices are swapped so the walk always moves forward with NextNode from the
  					// lower index to the higher one.
  					int startIndex = startNode.Index;
  					int endIndex = endNode.Index;
  					if(endIndex < startIndex)
  					{
  						TreeNode swapNode = startNode;
  						startNode = endNode;
  						endNode = swapNode;
  						startIndex = startNode.Index;
  						endIndex = endNode.Index;
  					}
  					for(TreeNode t = startNode; startIndex <= endIndex; startIndex++)
  					{
  						if (!m_coll.Contains(t))
  							nodesToAdd.Enqueue(t);
  						t = t.NextNode;
  					}
  				}
  				else
  				{
  					// Nodes in unrelated branches give no range, so only the two ends join.
  					if (!m_coll.Contains(startNode))
  						nodesToAdd.Enqueue(startNode);
  					if (!m_coll.Contains(endNode))
  						nodesToAdd.Enqueue(endNode);
  				}  				
  				m_coll.AddRange(nodesToAdd);
				paintSelectedNodes();
				// Each Shift selection moves the anchor to the clicked node, so consecutive Shift
				// clicks chain ranges.
				m_firstNode = e.Node;
			}
			else
			{
				// Clearing removes the painted highlight before the collection is emptied, because
				// painting is driven by m_coll.
				if(null != m_coll && m_coll.Count > 0)
				{
					removePaintFromNodes();
					m_coll.Clear();
				}
				m_coll.Add(e.Node);
			}
		}

		/// <summary>
		/// A Ctrl click on a node already collected cancels the native selection and removes it
		/// from m_coll instead; otherwise the node becomes m_lastNode and, without Shift, the new
		/// range anchor.
		/// </summary>
		private void BrowseView_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			bool ctrlPressed = (Keys.Control == Control.ModifierKeys);
			bool shiftPressed = (Keys.Shift == Control.ModifierKeys);

			if(ctrlPressed && m_coll.Contains(e.Node))
			{
				e.Cancel = true;
				removePaintFromNodes();
				m_coll.Remove(e.Node);
				paintSelectedNodes();
			}
			else
			{
				m_lastNode = e.Node;
				
				if(!shiftPressed)
					m_firstNode = e.Node;
			}
		}

		/// <summary>
		/// Returns true when parentNode is childNode or one of its ancestors, found by walking
		/// Parent links up to the root.
		/// </summary>
		protected bool isParent(TreeNode parentNode, TreeNode childNode)
		{
			if (parentNode == childNode)
					return true;
						
			TreeNode tempNode = childNode;
			bool found = false;
			
			while(!found && tempNode != null)
			{
				tempNode = tempNode.Parent;
				found = (tempNode == parentNode);
			}
			return found;
		}

		protected void paintSelectedNodes()
		{
			foreach(TreeNode theNode in m_coll)
			{
				theNode.BackColor = SystemColors.Highlight;
			}
		}
		/// <summary>
		/// Restores the tree's background colour on every collected node; the colour is read
		/// through the first node's TreeView.
		/// </summary>
		protected void removePaintFromNodes()
		{
			if(m_coll.Count == 0) return;

			TreeNode referenceNode = (TreeNode)m_coll[0];
					
			Color color	= referenceNode.TreeView.BackColor;
			
			foreach(TreeNode theNode in m_coll)
			{
				theNode.BackColor = color;
			}
		}

		/// <summary>
		/// A right click outside the current selection, without Ctrl, drops the multi-selection so
		/// the context menu acts on the clicked node only.
		/// </summary>
		private void BrowseView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
			{
				TreeNode curNode = BrowseView.GetNodeAt(e.X, e.Y);

				if( ! (Keys.Control == Control.ModifierKeys || (curNode != null && curNode.IsSelected)))
				{					
					removePaintFromNodes();
					m_coll.Clear();
				}

				// Assigning SelectedNode raises the select events above, which update m_coll
				// before the nodes are repainted.
				BrowseView.SelectedNode = curNode;
				paintSelectedNodes();
			}
		}
		#endregion

		#region Acquisition background thread
		/// <summary>
		/// Runs on the worker thread; the album list is created on first use and emptied on every
		/// run, so albums from a cancelled run are dropped here.
		/// </summary>
		private void BgWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			if(null == acquiredAlbums)
				acquiredAlbums = new System.Collections.Generic.List<Album>();
			acquiredAlbums.Clear();
			
			BackgroundWorker caller = sender as BackgroundWorker;
			// Logging is switched to asynchronous mode for the worker's duration and back to
			// synchronous in the completion handler.
			Ethos.Log.SwitchAsync();
			
			// Acquire
			Acquirer.PerformAcquisition(ref detectedElements, caller);								
			
			
			// On cancel detectedElements is kept, so the same elements remain queued for the next
			// run; only a normal finish clears them.
			if(caller.CancellationPending)
			{
				e.Cancel = true;
				return;
			}
			detectedElements.Clear();
		}
		
		/// <summary>
		/// Runs on the UI thread; a report's UserState, when set, is the list of albums acquired
		/// since the last report, which is collected and logged before the bar advances.
		/// </summary>
		private void BgWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
		{
			if(e.UserState != null)
			{
				IList<Album> albums = (IList<Album>)e.UserState;
				foreach(Album album in albums)
				{
                    acquiredAlbums.Add(album);
					Ethos.Log.Info("New album acquired : "+ album.Name);
					Ethos.Log.FlushQueue();
				}
			}

			ProgressBar.PerformStep();
		}
		
		/// <summary>
		/// Always restores the idle button state and controls; the albums are added to the catalog
		/// and the form hidden only when the run neither was cancelled nor failed.
		/// </summary>
		private void BgWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			long timeElapsed = (long)Math.Round((DateTime.Now - acqStart).TotalMilliseconds);

			ProgressBar.Hide();
			
			SaveBtn.Tag = BTN_MODE_START;
			SaveBtn.Text = "Scan && Exit";
			setControls(true);

			GC.Collect();
			Ethos.Log.SwitchSync();
			
			// On cancel or error the form stays open and collected albums are not added; they are
			// cleared at the next start.
			if(e.Cancelled)
			{
				Ethos.Log.Info("Acquisition cancelled");
			}
			else if(e.Error != null)
			{
				Ethos.Log.Error("An error has occurred during acquisition : " + e.Error.Message);
			}
			else
			{
				// We finish the job here and not in the doWork routine  
				// to have the main thread do the database update

                foreach (Album album in this.acquiredAlbums)
                {
                    // Albums are written from this handler, which runs on the UI thread, after the
                    // worker has finished.
                    Ethos.TheCatalog.AddAlbum(album);
                }
                acquiredAlbums.Clear();
				DetectedElementsView.Items.Clear();

				Ethos.Log.Info("Acquisition successfuly completed in "+Commons.Utils.FormatTime_ms(timeElapsed));
				Ethos.Refresh(this);
				Hide();
			}
		}
		#endregion
	}
}
