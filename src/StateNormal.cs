/*
 * Normal state of the robot data plug-in. On entry it writes the hard-disk precision and MAM data
 * to the RDC once, reports the serial number when no RDC is fitted, and starts the info display.
 * Afterwards it fills the four edit fields with identical values, so each shows a single field.
 * Expert or VW users can import and edit the serial number. The runtime backup is kept on the
 * robot, and the serial report is repeated after each apply.
 */
using System;
using System.Windows.Forms;

using BelneVel.KRCModel;
using BelneVel.RobotData;


namespace BelneVel.RobotData
{
  /// <summary>
  /// UML: state
  /// </summary>
  public class StateNormal : StateBase 
  {
    public StateNormal(RobotData rd) : base(rd)
    {
      MessageHelper.DataInconsistencyFixed();

      // DataWrittenToRdc is set after the copies, so a later entry into this state does not write
      // again. The suppress flag skips the whole block.
      if (!robotData.DataWrittenToRdc && !robotData.IsSuppressWriteToRdc)
      {
        if (RobotData.robot.IsPrecisionRobot)
          robotData.pid.CopyFromHdToRDC(robot.SerialNumber);
        if (robotData.IsMamOnRDC)
          robotData.mam.CopyFromHdToRDC(robot.SerialNumber);
        robotData.DataWrittenToRdc = true;
      }

      if (!robotData.IsWithRDC)
      {
        // Only the exact string "0" counts as unset; "00" takes the SerialNoSet path.
        if (robotData.SerialNumberCalFile == "0")
          MessageHelper.ReportSerialNoEqualsZero();
        else
          MessageHelper.SerialNoSet();
      }
      robotData.StartSetInfo();
    }
		/// <summary>
    /// state: normal
    /// </summary>
    public override void RefillEditFields()
    {
      robotData.SuspendLayout();
      try 
      {
        // RunTime is divided by 60 and shown with two decimals, so 150 gives "2.50". Any negative
        // value is shown as "-1.00".
        double numberForDisplay = robotData.RunTime / 60.0;
        if (numberForDisplay < 0.0)
          numberForDisplay = -1.0;

        robotData.ucRobotName.SetEditFields(robot.Name, robot.Name);
        robotData.ucSerial.SetEditFields(robotData.SerialNumberCalFile, robotData.SerialNumberCalFile);
        robotData.ucRuntime.SetEditFields(numberForDisplay.ToString("0.00"), numberForDisplay.ToString("0.00"));
        robotData.ucMada.SetEditFields(robot.TransformationNameMADA,robot.TransformationNameMADA); 
        oldRobName = robot.Name;
        oldSerialNo = robot.SerialNumber;

      }
      catch (BelneVel.KRCModel.KRCException e) 
      {
					
        MessageHelper.krcModel.Messages.Add(e.MessageData);
      }
      catch (Exception) 
      {
        throw;
      }
      finally 
      {
        robotData.ResumeLayout();
      }
    }

    /// <summary>
    ///  state: normal
    ///  objectaccess: SoftKeyController
    /// </summary>
    public override void SetPlugInAppearance()
    {
			if (robotData.IsExpertUser || robotData.IsCustomerVW)
				robotData.SetSoftKeyBarMainImport(); 
			else
				robotData.SetSoftKeyBarMain();

      robotData.ucRobotName.Editable = true;

			if (robotData.IsExpertUser || robotData.IsCustomerVW)
				robotData.ucSerial.Editable = true;
			else
				robotData.ucSerial.Editable = false;
    }

    /// <summary>
    /// state: normal
    /// </summary>
    public override void SetRegistryRunTime(int runtime)
    {
      robot.RuntimeBackUp = runtime;
    }

    /// <summary>
    /// called by timer/ ApplyButton
		/// state: normal
    /// </summary>
		public override void DoApply()
		{
			base.DoApply();
			if (!robotData.IsWithRDC)
			{
				if (robotData.SerialNumberCalFile == "0")
					MessageHelper.ReportSerialNoEqualsZero();
				else
					MessageHelper.SerialNoSet();
			}
		}

  } // class StateNormal
} // namespace BelneVel.RobotData
