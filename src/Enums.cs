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
    WhatDataShouldBeTaken = 3,        // mesg
    RdcDataWillBeTaken = 4,           // mesg
    KrcDataWillBeTaken = 5,           // mesg
    RdcWriteFailure = 6,              // mesg
    HdWriteFailure = 7,               // mesg
    InconsistentDataFixed = 8,        // mesg
    PlugInLoaded = 9,                 // log
    OfficePcDetected = 10,            // log
    PlugInOpened = 11,                // log
    ImportFile = 12,                  // mesg/log
    RdcDataSelected = 13,             // mesg
    HdDataSelected = 14,              // mesg
    SerialNoEqualsZero = 15,          // mesg

    WritingFileFromHdToRdcSucceeded = 20,   // log
    WritingFileFromHdToRdcFailed = 21,      // log
    WritingFileFromRdcToHdSucceeded = 22,   // log
    WritingFileFromRdcToHdFailed = 23,      // log
    FileOnRdcMissing = 24,                  // log
    FileOnHdMissing = 25,                   // log
    CopyCorrectMadaToHd = 26,               // log
    NoFileSelected = 27,                    // log
    
    /// <summary>
    /// Values from 50 up are marked "addon", separate from the message and log groups.
    /// </summary>
    RobNameChanged = 50,              // addon
    SerialNoChanged = 51,             // addon
    WrongKernel = 52,                 // addon
    SerialNoNotChanged = 53           // addon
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
