using System.Windows.Forms;


namespace BelneVel.RobotData
{
  /// <summary>
  /// UCSelectFile - specialized TreeNode
  /// </summary>
  public class TreeNodeDir : TreeNode
  {
    /// <summary>
    /// Must match DRIVE_IGNORE in UCSelectFile and the ignore image in TreeViewDir's image list.
    /// </summary>
    const int DRIVE_IGNORE = 7;

    /// <summary>
    /// Starts unlisted, so the first expand makes BeforeExpandTodo read the folder.
    /// </summary>
    private short expLevel = (short) ExpandationLevel.None;
    private bool isValid;                 // false if creator e.g. IOException

    /// <summary>
    /// Private, so every node must be created with a validity flag.
    /// </summary>
    private TreeNodeDir() : base()
    {
    }

    public short ExpLevel 
    { 
      get { return expLevel; }
      set { expLevel = value; }
    }

    public bool IsValid 
    { 
      get { return isValid; }
    }

    public TreeNodeDir(bool isValid, string text)
    {
      this.isValid = isValid;
      this.Text = text;
      // Valid nodes keep whatever image index the caller sets later.
      if (!this.isValid) 
      { 
        // with invalid folder: no valid content (no expandation) -> symbol
        this.ImageIndex = DRIVE_IGNORE;
        this.SelectedImageIndex = DRIVE_IGNORE;
      }
    } // constructor

  } // class TreeNodeDir
} // namespace BelneVel.RobotData
