/*
 * Office-PC state: on entry it takes over the controller values, logs the office-PC detection and
 * clears the inconsistency message. Display and soft keys behave as in the normal state. Nothing
 * is written to the RDC, the registry runtime is not stored, and apply does only the base work.
 */
using System;
using System.Windows.Forms;

using BelneVel.KRCModel;
using BelneVel.RobotData;

namespace BelneVel.RobotData
{
  /// <summary>
  /// UML: Typ State
  /// </summary>
  public class StateOfficePC : StateBase
  {
    public StateOfficePC(RobotData rd) : base(rd)
    {
      this.OvertakeKrcValues();
      MessageHelper.WriteLog(Messages.OfficePcDetected); // log file
      MessageHelper.DataInconsistencyFixed();
    }

    /// <summary>
    /// state: office pc
    /// </summary>
    public override void RefillEditFields()
    {
      robotData.SuspendLayout();
      try 
      {
        double numberForDisplay = robotData.RunTime / 60.0;
        if (numberForDisplay < 0.0)
          numberForDisplay = -1.0;
        robotData.ucRobotName.SetEditFields(robot.Name, robot.Name);
        robotData.ucSerial.SetEditFields(robotData.SerialNumberCalFile, robotData.SerialNumberCalFile);
        robotData.ucRuntime.SetEditFields(numberForDisplay.ToString("0.00"), numberForDisplay.ToString("0.00"));
        robotData.ucMada.SetEditFields(robot.TransformationNameMADA, robot.TransformationNameMADA);
        oldRobName = robot.Name;
        oldSerialNo = robot.SerialNumber;
      }
      catch (BelneVel.KRCModel.KRCException e) 
      {
        // A model exception is added to the model's message list instead of being thrown. Any
        // other exception propagates after ResumeLayout has run in the finally block.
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
    /// state: office pc
    ///  objectaccess: SoftKeyController
    /// </summary>
    public override void SetPlugInAppearance()
    {
			// Expert and VW users get the import soft-key bar and an editable serial number. The
			// robot name is editable for every user.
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
    /// state: OfficePC
    /// </summary>
    public override void SetRegistryRunTime(int runtime)
    {}

    /// <summary>
    /// called by timer/ ApplyButton
    /// state: OfficePC
    /// </summary>
    public override void DoApply()
    {
      base.DoApply();
    }

  } // class StateOfficePC
} // namespace BelneVel.RobotData
