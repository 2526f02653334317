/*
 * Directory tree view that fills its parent and shows 16x16 icons from a resource image list. It
 * hands out its selection as TreeNodeDir.
 */
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;


namespace BelneVel.RobotData
{
  /// <summary>
  /// Summary description for TreeViewDir.
  /// </summary>
  public class TreeViewDir : System.Windows.Forms.TreeView
  {
    private System.Windows.Forms.ImageList DirIcons;
    private System.ComponentModel.IContainer components;

    public TreeViewDir()
    {
      InitializeComponent();
    }

    /// <summary>
    /// specialized accessors for SelectedNode
    /// </summary>
    public new TreeNodeDir SelectedNode
    {
      // The cast throws InvalidCastException if a plain TreeNode is selected; with no selection it
      // returns null.
      get { return (TreeNodeDir) base.SelectedNode; }
      set { base.SelectedNode = value; }
    }

    #region Vom Komponenten-Designer generierter Code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TreeViewDir));
      this.DirIcons = new System.Windows.Forms.ImageList(this.components);
      // 
      // DirIcons
      // 
      this.DirIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
      this.DirIcons.ImageSize = new System.Drawing.Size(16, 16);
      this.DirIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("DirIcons.ImageStream")));
      this.DirIcons.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // TreeViewDir
      // 
      this.BackColor = System.Drawing.Color.White;
      this.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ImageIndex = 0;
      this.ImageList = this.DirIcons;
      this.Location = new System.Drawing.Point(3, 3);
      this.SelectedImageIndex = 0;
      this.Size = new System.Drawing.Size(234, 354);
    }
    #endregion
  }
}
