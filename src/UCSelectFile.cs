using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Runtime.InteropServices;  // for dll import


namespace BelneVel.RobotData
{
  /// <summary>
  /// user control with a tree view of the filesystem with expand only in one folder and all subfolders
  /// </summary>
  public class UCSelectFile : UserControl
  {
    #region Implementation: Delegates and ...

    //public delegates
    public delegate void SendInfoDelegate(int id, params string[] parameter);   // pass info to robotData for writing log

    #endregion

    #region Implementation: object attributes
    // drive types (image indices): values of GetDriveType, followed by own symbols
    private const int DRIVE_UNKNOWN = 0;
    /// <summary>
    /// Values 0 to 6 are GetDriveType results and are used directly as image indices, so the image
    /// list order must follow them.
    /// </summary>
    private const int DRIVE_NO_ROOT_DIR = 1;
    private const int DRIVE_REMOVABLE = 2;
    private const int DRIVE_FIXED = 3;
    private const int DRIVE_REMOTE = 4;
    private const int DRIVE_CDROM = 5;
    private const int DRIVE_RAMDISK = 6;
    /// <summary>
    /// Must equal TreeNodeDir.DRIVE_IGNORE. Selecting a node with this index switches the watcher
    /// off.
    /// </summary>
    private const int DRIVE_IGNORE = 7;
    private const int DRIVE_RDCFILE = 8;

    //attributes
    TreeViewDir tree;
    FileSystemWatcher FileSysWatcher;

    //local attributes
    private static readonly String IGNORE = "*";            // shown name of invalid folder

    /// <summary>
    /// Must equal DEFAULT_SELECT.Length. Entries are compared with upper-cased node text, so they
    /// must be upper case, and the first must match a GetLogicalDrives entry.
    /// </summary>
    private static readonly int DEFAULT_SEL_COUNT = 4;
    private static readonly String[] DEFAULT_SELECT = {"C:\\", "KRC", "ROBOTER", "IR_SPEC"}; // C:\KRC\ROBOTER\IR_SPEC

    /// <summary>
    /// Set when a file node is selected and set to "" for any other selection.
    /// </summary>
    internal string filePath; // file path of *xml file
    String searchFile;  // xml by file extensions in data folder of robot
    String extension;   // file extension
    bool propFileSysWatcherActive;
    SendInfoDelegate SendInfoHandler;   // for write log
    #endregion

    #region Implementation: DLL import
    // declaration of function from KERNEL32.DLL
    // returns type of disk drive
    [DllImport("Kernel32.dll",EntryPoint="GetDriveType")]
    static extern int GetDriveType(string path);
    #endregion

    #region Implementation: Properties  
    /// <summary>
    /// file system watcher: if active
    /// </summary>
    public bool FileSysWatcherActive
    {
      // Setting false stops events at once. Setting true only takes effect at the next selection
      // of a valid node.
      get{return propFileSysWatcherActive;}
      set
      {
        propFileSysWatcherActive = value;
        if (!value) // if not active: first: deactivate watcher
          FileSysWatcher.EnableRaisingEvents = false;
        // refresh in OnDirChanged always:
        // if refreshing now: write access violation
      }
    }

    /// <summary>
    /// public accessor for SendInfoHandler
    /// </summary>
    public SendInfoDelegate SendInfo
    {
      set{ SendInfoHandler = value;}
    }

    /// <summary>
    ///  called when file watcher found a directory change
    /// </summary>
    protected void CallSendInfo(int id, params string[] parameter)
    {
      // Without a handler, watcher events are dropped.
      if (SendInfoHandler != null)
        SendInfoHandler(id, parameter);
    }

    #endregion
  
    #region Implementation: Constructor

    /// <summary>
    /// constructor of class used by this user control: precision data id and specified extension
    /// </summary>
    /// <param name="serialno">e.g. "237685" for R1000</param>
    /// <param name="ext">extension of file: "pid"</param>
    public UCSelectFile(string serialno, string ext)
    {
      InitializeComponent();
      InitializeTree(); // tree component

      // ext is passed without a dot: "pid" becomes ".pid".
      extension = "." + ext;
      searchFile = serialno + extension; // "237685.pid"

      // Attached after InitializeTree, which creates the tree.
      tree.BeforeExpand += new TreeViewCancelEventHandler(this.BeforeExpandHandler); 
      tree.BeforeSelect += new TreeViewCancelEventHandler(this.BeforeSelectHandler);
    }
    /// <summary>
    /// initialize tree control
    /// </summary>
    private void InitializeTree()
    {
      tree = new TreeViewDir();
      this.Controls.Add(tree);
    }

    /// <summary>
    /// remove tree from newRoot to root; old nodes must be collapsed
    /// </summary>
    protected void RemoveRootTree(TreeNodeDir node, string newRoot)
    { // precondition: node != null
      // Walks up from node to its drive root. If that root differs from newRoot, or newRoot is
      // null, the root is collapsed, marked unlisted and given one placeholder, so it keeps its
      // expand glyph and is listed again on the next expand. Example: node under C:\ with newRoot
      // "D:\" resets C:\, while newRoot "C:\" changes nothing.
      if (node != null && node.IsValid) 
      {
        string path = node.FullPath;
        try
        {
          // GetPathRoot throws ArgumentException for invalid path characters. It is caught below
          // and nothing is removed.
          path = Path.GetPathRoot(path);
          // only if current node is in different tree
          if ((path != null) && ((newRoot == null) || (newRoot != path)))
          {
            // while: go up to the root node of the current tree
            while (node != null && !node.FullPath.Equals(path))  
              node = (TreeNodeDir) node.Parent;
          
            // delete all child nodes
            if (node != null) 
            {
              node.Collapse();
              if (node.IsValid)
                node.ExpLevel = (short) ExpandationLevel.None;
              node.Nodes.Clear();
              node.Nodes.Add(new TreeNodeDir(false, IGNORE));
            }
          }
        } 
        catch (ArgumentException) 
        {}
      } // if
    } // RemoveRootTree

    #endregion

    #region Implementation: event handler

    /// <summary>
    /// initialize tree with drives only
    /// </summary>
    public void RefreshAll()
    {
      // Rebuilds the tree from the drives, then opens C:\KRC\ROBOTER\IR_SPEC as deep as it exists
      // and selects the deepest level found.
      try
      {		// show all devices in first level
        tree.Nodes.Clear();					// 1. clear
        string[] rootDrives = Directory.GetLogicalDrives();
        int iconIndex;
        TreeNodeDir defNode = null;
        foreach (string driveName in rootDrives) 
        {	
          // The drive type from GetDriveType doubles as the image index.
          iconIndex = GetDriveType(driveName);
          TreeNodeDir disc = new TreeNodeDir(true, driveName);
          disc.ImageIndex = iconIndex;          
          disc.SelectedImageIndex = iconIndex;
          // Each drive gets a placeholder child, so it shows an expand glyph without reading the
          // drive.
          disc.Nodes.Add(new TreeNodeDir(false, IGNORE));	// 2. another generation only with first expand
          tree.Nodes.Add(disc);									// 3. now beginning here
          if (driveName.ToUpper().Equals(DEFAULT_SELECT[0]))
            defNode = disc;
        } // foreach

        // show all directories in second level
        if (defNode != null)
        {
          // Listing before Expand sets ExpLevel to Level2, so the BeforeExpand raised by Expand
          // finds nothing left to do.
          BeforeExpandTodo(defNode);
          defNode.Expand();
          for (int i = 1; ((i < DEFAULT_SEL_COUNT) && (defNode != null)); i++)
          {
            bool found = false;
            foreach(TreeNodeDir subNode in defNode.Nodes)
              if (subNode.Text.ToUpper().Equals(DEFAULT_SELECT[i])) 
              {
                defNode = subNode;        
                BeforeExpandTodo(defNode);
                defNode.Expand();
                found = true;
                break;
              }
            // Stops at the first missing level; defNode stays on the deepest level found.
            if (!found)
              break;
          }
        }
        // Selecting raises BeforeSelect, which points the watcher at this drive's root.
        if (defNode != null)
          tree.SelectedNode = defNode;
      }			
      catch (IOException e)
      {	// I/O::stream exception occurs
        // Drives added before the failure stay in the tree, followed by the error text as an
        // invalid node.
        tree.Nodes.Add(new TreeNodeDir(false, "(" + e.Message + ")"));
      }
      catch (System.Security.SecurityException e)
      {	// missing permission exception occures
        tree.Nodes.Add(new TreeNodeDir(false, "(" + e.Message + ")"));
      }
    } // RefreshAll

    /// <summary>
    /// check for corrupt and temporary unaccessible folder
    /// </summary>
    protected bool CheckPlausibility(TreeNodeDir folder, TreeNodeDir parent)
    {
      // Always returns false. A valid folder gets a placeholder so it can be expanded without
      // reading it now.
      if (!folder.IsValid) 
      {
        return false;													// if folder is invalid: no expansion possible
      }
      folder.Nodes.Add(new TreeNodeDir(false, IGNORE));
      return false;
    }

    /// <summary>
    /// expanse node and subnodes
    /// </summary>
    public void BeforeExpandTodo(TreeNodeDir node)
    {
      // check if current folder is valid
      if (!node.IsValid) 
      {
        return;									// ignore node (no cancel)
      }
      // The level is set to Level2 before reading, so an Expand that follows this call does not
      // list the folder twice.
      if (node.ExpLevel == (short) ExpandationLevel.None)
      {
        // from root directory: generate all sub directories
        node.Nodes.Clear();
        node.ExpLevel = (short) ExpandationLevel.Level2;
        try 
        {
          string[] directories = Directory.GetDirectories(node.FullPath);
          foreach (string directory in directories)
          {
          // Hidden folders are skipped.
          if ((File.GetAttributes(directory) & FileAttributes.Hidden) == 0)
          {
            TreeNodeDir folder = new TreeNodeDir(true, Path.GetFileName(directory));
            // Folders use images 1 (normal) and 0 (selected). Both are at most DRIVE_RAMDISK, so
            // selecting a folder sets the watcher.
            folder.ImageIndex = 1;
            folder.SelectedImageIndex = 0;
            CheckPlausibility(folder, node);
            node.Nodes.Add(folder);
          }
          } // foreach
          
          // now search and add relevant files
          string[] files = Directory.GetFiles(node.FullPath, "*" + extension);
          foreach (string file in files)
          {
            // The node text is the file name, as for the folders above.
            TreeNodeDir fileNode = new TreeNodeDir(true, Path.GetFileName(file));
            fileNode.ImageIndex = DRIVE_RDCFILE;
            fileNode.SelectedImageIndex = DRIVE_RDCFILE;
            node.Nodes.Add(fileNode);
          }

        } 
        catch (IOException e) 
        { // I/O::stream exception occurs
          // An IOException resets the level to None so the next expand tries again. Security and
          // access errors keep Level2, so their error node stays until RemoveRootTree or
          // RefreshAll.
          node.ExpLevel = (short) ExpandationLevel.None;
          node.Nodes.Clear();
          node.Nodes.Add(new TreeNodeDir(false, "(" + e.Message + ")"));										 
        } 
        catch (System.Security.SecurityException e) 
        { // missing permission exception occures
          node.Nodes.Clear();
          node.Nodes.Add(new TreeNodeDir(false, "(" + e.Message + ")"));
        }
        catch (UnauthorizedAccessException e) 
        { // missing permission exception occures
          node.Nodes.Clear();
          node.Nodes.Add(new TreeNodeDir(false, "(" + e.Message + ")"));
        }
      }
      else if (node.ExpLevel == (short) ExpandationLevel.Level1)
      {
        // Children already exist at Level1; each valid one only gets a placeholder.
        node.ExpLevel = (short) ExpandationLevel.Level2;
        try 
        {	// check all child nodes if they are plausible
          foreach (TreeNodeDir child in node.Nodes)
          {
            CheckPlausibility(child, node);
          }
        } 
        catch (IOException e) 
        { // I/O::stream exception occurs
          node.ExpLevel = (short) ExpandationLevel.None;
          node.Nodes.Clear();
          node.Nodes.Add(new TreeNodeDir(false, "(" + e.Message + ")"));										 
        } 
        catch (System.Security.SecurityException e) 
        { // missing permission exception occures
          node.Nodes.Clear();
          node.Nodes.Add(new TreeNodeDir(false, "(" + e.Message + ")"));
        }
      }
    } // BeforeExpandTodo

    /// <summary>
    /// special handler to expand a node:
    /// if invalid: cancel node
    /// if file: filepath
    /// if directory: refresh
    /// </summary>
    public void BeforeExpandHandler(Object sender, TreeViewCancelEventArgs ea)
    {	// called, when an expand command is executed on a node
      TreeNodeDir node = (TreeNodeDir) ea.Node;

      // Placeholders and error nodes cannot be expanded.
      if (!node.IsValid) 
      {
        ea.Cancel = true;					    // if current node is invalid: cancel expand		
        return;
      }

      BeforeExpandTodo(node);
    } // BeforeExpandHandler

    /// <summary>
    /// if xml file selected: directory search with filewatcher
    /// </summary>
    public void BeforeSelectHandler(Object sender, TreeViewCancelEventArgs ea)
    {
      // No dirs examined!!
      TreeNodeDir node = (TreeNodeDir) ea.Node;
      // Files are recognised by the end of the node text, compared in lower case, so extension
      // must be lower case. The watcher and the tree stay untouched.
      if (node.Text.ToLower().EndsWith(extension))
      {
        filePath = node.FullPath;
        return;
      }
      filePath = "";
      // if invalid: collapse node and cancel selection
      if (!node.IsValid) 
      {                                             // if is not a "root"
        // Collapsing the parent hides the placeholder or error node the user clicked.
        if (node.Parent != null)
          node.Parent.Collapse();
        ea.Cancel = true;									// if invalid: leave
        return;
      }

      // store path in watcher
      string watchpath = Path.GetPathRoot(node.FullPath);
      // The saved path is restored if the new one is rejected. RemoveRootTree below gets the
      // previous selection, because SelectedNode changes only after BeforeSelect.
      string savepath = FileSysWatcher.Path;
      
      // Only index DRIVE_IGNORE turns the watcher off. Drive types, folder icons and file icons
      // all move it to the drive root.
      try 
      {
        // when node is not marked as ignored
        if ((node.ImageIndex <= DRIVE_RAMDISK) || (node.ImageIndex > DRIVE_IGNORE))
          {
            FileSysWatcher.Path = watchpath;
            if (propFileSysWatcherActive) 
              FileSysWatcher.EnableRaisingEvents = true; 
            // i.e.: if extract then don't set watcher
            // but not immediately: first after copy 
          }
        else
          FileSysWatcher.EnableRaisingEvents = false;
      } 
      catch (ArgumentException) 
      {
        // Setting Path to a directory that cannot be watched throws ArgumentException. The
        // selection is cancelled only for unknown or no-root drives and for indices from
        // DRIVE_IGNORE up.
        if ((node.ImageIndex < DRIVE_REMOVABLE) || (ea.Node.ImageIndex >= DRIVE_IGNORE)) 
          //if root dir is not valid: cancel selection
          ea.Cancel = true;
      } 
      catch (FileNotFoundException) 
      {
        // Keeps the previous path but stops events.
        FileSysWatcher.Path = savepath;
        FileSysWatcher.EnableRaisingEvents = false;
      } 

      // if the selected node is already valid (expanded before): 
      //    remove all dirs which are not in the same root dir as the selected node
      // old selected node becomes TreeNodeDir.ImageIndex back to unknown
      // i.e. in case or previously selected paths on different trees
      // A cancelled selection keeps the current tree.
      if (!ea.Cancel)
        RemoveRootTree(tree.SelectedNode, watchpath);
    } // BeforeSelectHandler

    // file watcher -> refresh ucSelect
    void OnDirChanged(Object sender, FileSystemEventArgs ea)
    {
      // The watcher reports only directory names and raises these handlers on the UI thread
      // through SynchronizingObject. Changed and Created are only passed on, with ids 2 and 3.
      CallSendInfo(2, ea.FullPath);
    }
    void OnDirCreated(Object sender, FileSystemEventArgs ea)
    {
      CallSendInfo(3, ea.FullPath);
    }
    void OnDirDeleted(Object sender, FileSystemEventArgs ea)
    {
      TreeNodeDir node = tree.SelectedNode;

      if (tree.SelectedNode != null) 
      {
        // Case-insensitive test whether the deleted path is the selection or one of its folders,
        // by whole names. On a match the selection's drive tree is reset and id 4 is sent;
        // otherwise id 5.
        if ((node.FullPath + "\\").ToUpper().IndexOf((ea.FullPath + "\\").ToUpper()) >= 0)
        {
          RemoveRootTree(node, null);
          CallSendInfo(4, ea.FullPath); 
        }
        else
          CallSendInfo(5, ea.FullPath);
      }
      else
        CallSendInfo(5, ea.FullPath);
    }
    void OnDirRenamed(Object sender, RenamedEventArgs ea)
    {
      TreeNodeDir node = tree.SelectedNode;
      if (node != null) 
      {
        // Same test with the old path. ea.Name may be relative, so only its last segment is sent.
        if ((node.FullPath + "\\").ToUpper().IndexOf((ea.OldFullPath + "\\").ToUpper()) >= 0)
        {
          RemoveRootTree(node, null);
          CallSendInfo(6, ea.OldFullPath, Path.GetFileName(ea.Name)); 
        }
        else
          CallSendInfo(7, ea.OldFullPath, Path.GetFileName(ea.Name));
      }
      else
        CallSendInfo(7, ea.OldFullPath, Path.GetFileName(ea.Name));
    }
    #endregion

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.FileSysWatcher = new System.IO.FileSystemWatcher();
      ((System.ComponentModel.ISupportInitialize)(this.FileSysWatcher)).BeginInit();
      // 
      // FileSysWatcher
      // 
      this.FileSysWatcher.EnableRaisingEvents = true;
      this.FileSysWatcher.IncludeSubdirectories = true;
      this.FileSysWatcher.NotifyFilter = System.IO.NotifyFilters.DirectoryName;
      this.FileSysWatcher.SynchronizingObject = this;
      this.FileSysWatcher.Deleted += new System.IO.FileSystemEventHandler(this.OnDirDeleted);
      this.FileSysWatcher.Renamed += new System.IO.RenamedEventHandler(this.OnDirRenamed);
      this.FileSysWatcher.Changed += new System.IO.FileSystemEventHandler(this.OnDirChanged);
      this.FileSysWatcher.Created += new System.IO.FileSystemEventHandler(this.OnDirCreated);
      // 
      // UCSelect
      // 
      this.DockPadding.All = 3;
      this.Name = "UCSelect";
      this.Size = new System.Drawing.Size(240, 360);
      ((System.ComponentModel.ISupportInitialize)(this.FileSysWatcher)).EndInit();
    

    }
    #endregion

  } // class UCSelectFile
} // namespace BelneVel.RobotData
