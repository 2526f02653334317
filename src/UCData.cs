/*
 * Group box that compares one RDC value with one KRC value. When both agree it shows only the RDC
 * text box at height 48. When they differ it shows both boxes with labels side by side at height
 * 64. Every change of EqualData resizes the control and asks robotData to rearrange its user
 * controls. The copy methods make either side match the other.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using BelneVel.KRCModel;
using BelneVel.RobotData;
using BelneVel.PlugIn;

namespace BelneVel.RobotData
{
  /// <summary>
  /// user control with two text fields (label, textbox)
  /// </summary>
  public class UCData : System.Windows.Forms.UserControl
  {
    private System.ComponentModel.Container components;
    private System.Windows.Forms.GroupBox groupBox;
    private System.Windows.Forms.Label labelRDC;
    private System.Windows.Forms.Label labelKRC;
    public MyTextBox textRDC;
    public MyTextBox textKRC;
    private RobotData robotData;
    private bool equalData;

    public UCData()
    {
      InitializeComponent();
    }
    public UCData(RobotData rd)
    {
      InitializeComponent();
      robotData = rd;
    }

    /// <summary>
    /// editable: enter new data
    /// </summary>
    public bool Editable
    {
      // Only the RDC box becomes editable; the KRC box stays read-only from the designer settings.
      // The getter reads TabStop, which the setter keeps equal to the inverse of ReadOnly.
      get { return textRDC.TabStop; } 
      set 
      {
        textRDC.ReadOnly = !value; 
        textRDC.TabStop = value;
      }
    }

    /// <summary>
    /// return content of text field KRC
    /// </summary>
    public string TextKRC
    {
      get { return textKRC.Text; } 
      set {textKRC.Text = value; }
    }

    /// <summary>
    /// return content of text field RDC
    /// </summary>
    public string TextRDC
    {
      get { return textRDC.Text; } 
      set { textRDC.Text = value; }
		}

		/// <summary>
		/// Equality is the value last set, not a comparison of texts, and holds while the control
		/// is hidden. Setting it needs robotData, so with the parameterless constructor the setter
		/// throws NullReferenceException.
		/// </summary>
		public bool EqualData
    {
      get { return equalData; } 
      set 
      {
        equalData = value;
        labelRDC.Visible = !value;
        labelKRC.Visible = !value;
        textKRC.Visible = !value;
        ResizeControl();
        robotData.MoveUserControls();
      }
    }

    /// <summary>
    /// Resizing re-runs the layout. ResizeControl sets Height, which raises this event once more,
    /// and that second pass sets the same height.
    /// </summary>
    protected override void OnSizeChanged(EventArgs e)
    {
      base.OnSizeChanged(e);
      ResizeControl();
    }

		/// <summary>
		/// supplements RDClanguage.txt definitions at runtime, due to 'cultural' language definitions
		/// </summary>
		public void OnNewLanguage(BelneVel.KRCModel.IKRCModel m, string key)
		{
			// The texts come from the module named by the parent, so the control must sit directly
			// in an IPlugIn; otherwise the cast throws InvalidCastException.
			groupBox.Text  = m.Language.GetLanguageString(((IPlugIn) this.Parent).ModuleName, key);  
			labelRDC.Text = m.Language.GetLanguageString(((IPlugIn) this.Parent).ModuleName, "keyRDC");  
			labelKRC.Text = m.Language.GetLanguageString(((IPlugIn) this.Parent).ModuleName, "keyKRC");  
		}

    public void OnRDCChanged()
    {
      // Copies the KRC value into the RDC box, so both agree and the single-field layout is shown.
      TextRDC = TextKRC;
      EqualData = true;
    }

    public void OnKRCChanged()
    {
      TextKRC = TextRDC;
      EqualData = true;
    }

    /// <summary>
    /// ucData: content from outside
    /// </summary>
    public void SetEditFields(String textRDC, String textKRC)
    {
      TextRDC = textRDC;
      TextKRC = textKRC;
      // The comparison is ordinal, so "R1" and "r1" count as different and both fields are shown.
      EqualData = TextKRC == TextRDC;
    }

    /// <summary>
    /// adjust size of user control
    /// </summary>
    private void ResizeControl()
    {
      if (EqualData)
      {
        this.Height = 48;
        textRDC.Width = this.Size.Width - 16;  // groupbox margin: 8
        textRDC.Location = new Point(8, 16);      
      }
      else
      {
        this.Height = 64;
        // With the designer width 216, each column is (216 - 24) / 2 = 96 wide. The left column
        // sits at x 8 and the right one at 216 / 2 + 4 = 112, which matches the designer
        // positions. When the values are equal, the single box is 216 - 16 = 200 wide.
        labelRDC.Width = (this.Size.Width - 24) / 2; // groupbox margin: 8; linemargin: 8   
        labelRDC.Location = new Point(8, 16);      

        textRDC.Width = ((this.Size.Width - 24) / 2); 
        textRDC.Location = new Point(8, 32);

        labelKRC.Width = (this.Size.Width - 24) / 2; // groupbox margin: 8; linemargin: 8   
        labelKRC.Location = new Point(this.Size.Width /2 + 4, 16);      

        textKRC.Width = ((this.Size.Width - 24) / 2); 
        textKRC.Location = new Point(this.Size.Width /2 + 4, 32);
      }
    }

    /// <summary>
    /// clean up
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.groupBox = new System.Windows.Forms.GroupBox();
      this.labelKRC = new System.Windows.Forms.Label();
      this.labelRDC = new System.Windows.Forms.Label();
      this.textKRC = new BelneVel.RobotData.MyTextBox();
      this.textRDC = new BelneVel.RobotData.MyTextBox();
      this.groupBox.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBox
      // 
      this.groupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                            this.labelKRC,
                                                                            this.labelRDC,
                                                                            this.textKRC,
                                                                            this.textRDC});
      this.groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.groupBox.Name = "groupBox";
      this.groupBox.Size = new System.Drawing.Size(216, 64);
      this.groupBox.TabIndex = 1;
      this.groupBox.TabStop = false;
      this.groupBox.Text = "GroupText";
      // 
      // labelKRC
      // 
      this.labelKRC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.labelKRC.Location = new System.Drawing.Point(112, 16);
      this.labelKRC.Name = "labelKRC";
      this.labelKRC.Size = new System.Drawing.Size(96, 16);
      this.labelKRC.TabIndex = 102;
      this.labelKRC.Text = "labelKRC";
      // 
      // labelRDC
      // 
      this.labelRDC.Location = new System.Drawing.Point(8, 16);
      this.labelRDC.Name = "labelRDC";
      this.labelRDC.Size = new System.Drawing.Size(96, 16);
      this.labelRDC.TabIndex = 101;
      this.labelRDC.Text = "labelRDC";
      // 
      // textKRC
      // 
      this.textKRC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.textKRC.ForeColor = System.Drawing.SystemColors.WindowText;
      this.textKRC.Location = new System.Drawing.Point(112, 32);
      this.textKRC.Name = "textKRC";
      this.textKRC.ReadOnly = true;
      this.textKRC.Size = new System.Drawing.Size(96, 20);
      this.textKRC.TabIndex = 100;
      this.textKRC.TabStop = false;
      this.textKRC.Text = "";
      // 
      // textRDC
      // 
      this.textRDC.ForeColor = System.Drawing.SystemColors.WindowText;
      this.textRDC.Location = new System.Drawing.Point(8, 32);
      this.textRDC.Name = "textRDC";
      this.textRDC.ReadOnly = true;
      this.textRDC.Size = new System.Drawing.Size(96, 20);
      this.textRDC.TabIndex = 1;
      this.textRDC.TabStop = false;
      this.textRDC.Text = "";
      // 
      // UCData
      // 
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                  this.groupBox});
      this.Name = "UCData";
      this.Size = new System.Drawing.Size(216, 64);
      this.groupBox.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    #endregion
  } // class UCData
} // namespace BelneVel.RobotData
