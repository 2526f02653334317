namespace BelneVel.RobotData
{
  /// <summary>
  ///  messages are separated for log file and messageBox
  /// </summary>
  public enum Messages : int
  {
    /// <summary>
    /// The trailing comment tells where each value is shown: message box, log, or both. Groups
    /// start at 1, 20 and 50.
    /// </summary>
    InconsistentData = 1,             // mesg. wrning
    UserCannotSolveInconsistency =2,    // mesg
    HardwareChangeDialog = 3,        // mesg
    ReallySureWinOverRdc = 4,           // mesg
    ReallySureWinOverKrc = 5,           // mesg
    RdcWriteFailure = 6,              // mesg
    HdWriteFailure = 7,               // mesg
    InconsistentDataFixed = 8,        // mesg
    PlugInLoaded = 9,                 // log
    OfficePcDetected = 10,            // log
    PlugInOpened = 11,                // log
    CopyfromUsbStick = 12,                  // mesg/log
    RdcDataSelected = 13,             // mesg
    HdDataSelected = 14,              // mesg
    SerialNoEqualsZero = 15,          // mesg

    WriteProcessOutSuccessful = 20,   // log
    WriteProcessOutFailed = 21,      // log
    WriteProcessInSuccessful = 22,   // log
    WriteProcessInFailed = 23,      // log
    WriteProcessInNotOnRdc = 24,                  // log
    SourceFileNotFound = 25,                   // log
    CopyCorrectMadaToHd = 26,               // log
    NoFileSelected = 27,                    // log
    
    /// <summary>
    /// Values from 50 up are marked "addon", separate from the message and log groups.
    /// </summary>
    RobotNameChanged = 50,              // addon
    SerialNoChanged = 51,             // addon
    WrongKernel = 52,                 // addon
    SerialNoNotChanged = 53           // addon
  }
  /// <summary>
  /// Ids of the plug-in's own commands (command map and soft keys); they stay clear of the HMI's
  /// keys 5001-5003.
  /// </summary>
  public enum Commands : short
  {
    ChangeRDC = 1,
    ChangeKRC = 2,
    ImportPid = 3,
    ImportMam = 4,
    OK = 5,
    Cancel = 6
  }
  /// <summary>
  /// Stored as short in TreeNodeDir.ExpLevel. None means the folder is not listed yet, Level1 means
  /// children exist but have no placeholders, and Level2 means fully listed.
  /// </summary>
  public enum ExpandationLevel : short
  {
    None = 0,
    Level1 = 1,
    Level2 = 2
  }

} // namespace BelneVel.RobotData
