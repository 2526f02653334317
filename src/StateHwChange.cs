/*
 * State for robot and calibration data that disagree. Its constructor reports the inconsistency
 * and stops runtime tracking. On show it fills the rows with both sides and, for experts or when
 * IsCustomerVW holds, asks which side should win. The choice passes a confirmation before
 * DoChangeKRC or DoChangeRDC copies the data. Cancelling the confirmation brings back the
 * selection, and cancelling the selection closes the plug-in.
 */
using System;
using BelneVel.KRCModel.Robot;
using BelneVel.KRCModel.Robot.Variables;
using BelneVel.KRCModel.Messages;
using System.Windows.Forms;


namespace BelneVel.RobotData
{
	public class StateHwChange : StateBase
	{
		// indices of the dialog buttons given as answer
		const int AnswerRdc = 4;
		/// <summary>
		/// Each index is the argument's position after the message: the selection dialog puts RDC,
		/// KRC and Cancel at 4, 5 and 6, and the confirmation puts OK and Cancel at 5 and 6.
		/// </summary>
		const int AnswerKrc = 5;
		const int AnswerOK = 5;
		const int AnswerCancel = 6;

		/// <summary>
		/// Each field lives only until its answer arrives, and the handlers clear it in finally.
		/// </summary>
		DialogData dialogDataDeviceSelection;
		DialogData dialogDataAreYouSure;

		public StateHwChange(RobotData rd) : base(rd)
		{
			// Every construction reports and logs again, and the runtime backup stays frozen while
			// this state is active.
			MessageHelper.ReportDataInconsistency();
			MessageHelper.WriteLogEx(Messages.InconsistentData);
			robotData.StopSetInfo();
		}

		#region Overrides

		public override void RefillEditFields()
		{
			robotData.SuspendLayout();
			try
			{
				double rtRobot		= robot.Runtime;
				double rtDefault	= robotData.RunTime;
				// Stored values are shown divided by 60 with two decimals, so 9000 shows as
				// 150.00. Any negative value shows as -1.00.
				rtRobot		/= 60;
				rtDefault	/= 60;
				if (rtRobot < 0)
					rtRobot = -1;
				if (rtDefault < 0)
					rtDefault = -1;
				robotData.ucRobotName.SetEditFields(robot.Name, robot.Name);
				robotData.ucSerial.SetEditFields(robot.SerialNumber, robotData.SerialNumberCalFile);
				robotData.ucRuntime.SetEditFields(rtRobot.ToString("0.00"), rtDefault.ToString("0.00"));
				robotData.ucMada.SetEditFields(robot.TransformationName, robot.TransformationNameMADA);
				// Cleared so that any edit counts as a change in DoApply.
				oldRobName = "";
				oldSerialNo = "";
			}
			catch(BelneVel.KRCModel.KRCException e)
			{
				MessageHelper.krcModel.Messages.Add(e.MessageData);
			}
			catch(Exception)
			{
				throw;
			}
			finally
			{
				robotData.ResumeLayout();
			}
		}


		public override void SetPlugInAppearance()
		{
			if(robotData.IsExpertUser || robotData.IsCustomerVW)
				robotData.SetSoftKeyBarMainImport();
			else
				robotData.SetSoftKeyBarMain();
        
			// Opens the dialog only for the same users who get the import keys.
			DisplayDialogDeviceSelection();
		}

		/// <summary>
		/// Does nothing, so the runtime passed on disconnection is not stored in this state.
		/// </summary>
		public override void SetRegistryRunTime(int runtime)
		{
		}

		#endregion

		
		void DisplayDialogDeviceSelection()
		{
			string RDC = MessageHelper.GetLanguage("RDC");
			string KRC = MessageHelper.GetLanguage("KRC");
			string Cancel = MessageHelper.GetLanguage("Cancel");
			robotData.ucRobotName.Editable = false;
			robotData.ucSerial.Editable = false;
			if(robotData.IsExpertUser || robotData.IsCustomerVW)
			{
				dialogDataDeviceSelection = MessageHelper.ShowDialog(Messages.HardwareChangeDialog, "", "", "", "", RDC, KRC, Cancel);
				dialogDataDeviceSelection.Answered += new MessageEventHandler(OnAnswerHardwareChangeDialog);
			}
			else
			{
				// Users who get no dialog may still edit the name, but never the serial number.
				robotData.ucRobotName.Editable = true;
				robotData.ucSerial.Editable = false;
			}
		}

		protected void OnAnswerHardwareChangeDialog(object sender, MessageEventArgs ea)
		{
			try
			{
				// Answers other than 4, 5 and 6 do nothing, and errors are swallowed.
				switch(dialogDataDeviceSelection.Answer)
				{
					case AnswerRdc:
						DisplayDialogAreYouSureRdc();
						break;
					case AnswerKrc:
						DisplayDialogAreYouSureKrc();
						break;
					case AnswerCancel:
						robotData.DoCancel();
						break;
				}
			}
			catch(Exception)
			{}
			finally
			{
				dialogDataDeviceSelection = null;
			}
		}

		void DisplayDialogAreYouSureRdc()
		{
			string OK = MessageHelper.GetLanguage("OK");
			string Cancel = MessageHelper.GetLanguage("Cancel");
			dialogDataAreYouSure = MessageHelper.ShowDialog(Messages.ReallySureWinOverRdc, "", "", "", "", "", OK, Cancel);
			dialogDataAreYouSure.Answered += new MessageEventHandler(OnAreYouSureRdcDialog);

		}

		protected void OnAreYouSureRdcDialog(object sender, MessageEventArgs ea)
		{
			try
			{
				switch(dialogDataAreYouSure.Answer)
				{
					case AnswerOK:
						// The calibration side takes the robot's values.
						DoChangeKRC();
						break;
					case AnswerCancel:
						DisplayDialogDeviceSelection();
						break;
					default:
						break;
				}
			}
			catch(Exception)
			{
				// A write that broke off partway is reported as a failed write to the hard disk.
				MessageHelper.ReportHdWriteFailure();
				MessageHelper.WriteLog(Messages.HdWriteFailure);
			}
			finally
			{
				dialogDataAreYouSure = null;
			}
		}

		void DisplayDialogAreYouSureKrc()
		{
			string OK = MessageHelper.GetLanguage("OK");
			string Cancel = MessageHelper.GetLanguage("Cancel");
			dialogDataAreYouSure = MessageHelper.ShowDialog(Messages.ReallySureWinOverKrc, "", "", "", "", "", OK, Cancel);
			dialogDataAreYouSure.Answered += new MessageEventHandler(OnAreYouSureKrcDialog);
		}

		protected void OnAreYouSureKrcDialog(object sender, MessageEventArgs ea)
		{
			try
			{
				switch(dialogDataAreYouSure.Answer)
				{
					case AnswerOK:
						// The robot takes the calibration-side values.
						DoChangeRDC();
						break;
					case AnswerCancel:
						DisplayDialogDeviceSelection();
						break;
				}
			}
			catch(Exception)
			{
				// A write that broke off partway is reported as a failed write to the RDC.
				MessageHelper.ReportRdcWriteFailure();
				MessageHelper.WriteLog(Messages.RdcWriteFailure);
			}
			finally
			{
				dialogDataAreYouSure = null;
			}
		}
	}
}
