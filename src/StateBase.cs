/*
 * Base of the plug-in's states. It holds the owning RobotData and the last applied name and serial
 * number, and carries out the shared reconcile actions. DoShow lets the concrete state set its
 * appearance and then fill the rows. DoChangeRDC and DoChangeKRC copy one side's values over the
 * other, copy the PID and MAM files the same way, and set the next state on RobotData. DoApply
 * writes the edited name and serial number.
 */
using System;
using BelneVel.KRCModel.Robot;
using BelneVel.KRCModel.Messages;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;

namespace BelneVel.RobotData
{
	public abstract class StateBase
	{
		#region Fields

		/// <summary>
		/// DoApply compares the edited text with these values to decide what to write and log.
		/// </summary>
		protected RobotData robotData;
		protected string oldRobName;
		protected string oldSerialNo;

		#endregion

		static internal IRobot robot;
		#region Abstracts
		public abstract void RefillEditFields();
		public abstract void SetPlugInAppearance();
		public abstract void SetRegistryRunTime(int runtime);
		#endregion

		public StateBase(RobotData rd)
		{
			robotData = rd;
			// Each new state picks up the robot that is connected at that moment.
			robot = RobotData.robot;
		}

		#region Virtuals
		public void DoShow()
		{
			try
			{
				// Appearance comes before the rows. Model errors become messages, and any other
				// exception goes to Trace.Fail.
				this.SetPlugInAppearance();
				this.RefillEditFields();
			}
			catch(BelneVel.KRCModel.KRCException e)
			{
				MessageHelper.krcModel.Messages.Add(e.MessageData);
			}
			catch(Exception e)
			{
				Trace.Fail(e.Message);
			}
		}

		public void DoChangeRDC()
		{
			MessageHelper.WriteLog(Messages.HdDataSelected);
			// Stops with an info if a needed source file is missing on disk.
			if (!CheckIfFilesExist(robotData.SerialNumberCalFile))
			{
				MessageHelper.SendInfo(Messages.SerialNoNotChanged);
				return;
			}

			OvertakeKrcValues();
			// Repeats the IsHardwareChange test after the write. If a mismatch remains, the state
			// only refreshes. Otherwise files go to the RDC and StateNormal takes over.
			if (robot.SerialNumber != robotData.SerialNumberCalFile
				|| robot.TransformationName.ToUpper() != robot.TransformationNameMADA.ToUpper()
				|| Math.Abs(robot.Runtime - robotData.RunTime) > 60)
			{
				MessageHelper.ReportRdcWriteFailure();
				MessageHelper.WriteLog(Messages.RdcWriteFailure);
				robotData.State.RefillEditFields();
			}
			else
			{
				if (robot.IsPrecisionRobot && robotData.IsWithRDC)
					robotData.pid.CopyFromHdToRDC(robotData.SerialNumberCalFile);
				if (robotData.IsMamOnRDC)
					robotData.mam.CopyFromHdToRDC(robotData.SerialNumberCalFile);

				robotData.State = new StateNormal(robotData);
				robotData.State.RefillEditFields();
			}
		}

		public void DoChangeKRC()
		{
			MessageHelper.WriteLog(Messages.RdcDataSelected);
			OvertakeRdcValues();

			if (robot.IsPrecisionRobot && robotData.IsWithRDC)
				robotData.pid.CopyFromRDCToHd(robot.SerialNumber);
			if (robotData.IsMamOnRDC)
				robotData.mam.CopyFromRDCToHd(robot.SerialNumber);

			// A MADA mismatch is only reported, since it is not copied in this direction.
			if (!robotData.ucMada.EqualData)
				MessageHelper.SendInfo(Messages.CopyCorrectMadaToHd);

			// Any serial or runtime mismatch left over creates a new StateHwChange, which reports
			// the inconsistency again.
			if (robot.SerialNumber != robotData.SerialNumberCalFile
				|| Math.Abs(robot.Runtime - robotData.RunTime) > 60)
			{
				MessageHelper.ReportHdWriteFailure();
				MessageHelper.WriteLog(Messages.HdWriteFailure);
				robotData.State = new StateHwChange(robotData);
			}
			else
				robotData.State = new StateNormal(robotData);
			robotData.State.RefillEditFields();
		}

		public virtual void DoApply()
		{
			try
			{
				// Name and serial are applied in separate try blocks, and a failure resets only
				// that row to the robot's value.
				robot.Name = robotData.ucRobotName.TextRDC;
				if (oldRobName != robotData.ucRobotName.TextRDC)
					MessageHelper.WriteLogEx(Messages.RobotNameChanged, oldRobName, robotData.ucRobotName.TextRDC);
			}
			catch
			{
				robotData.ucRobotName.SetEditFields(robot.Name, robot.Name);
			}

			try
			{
				if (oldSerialNo != robotData.ucSerial.TextRDC && robotData.ucSerial.Editable)
				{
					if (!CheckIfFilesExist(robotData.ucSerial.TextRDC))
					{
						MessageHelper.SendInfo(Messages.SerialNoNotChanged);
						return;
					}

					robot.SerialNumber = robotData.ucSerial.TextRDC;
					// On a real controller the write gets three seconds to settle before it is
					// read back.
					if (!robotData.IsOfficePC)
						Thread.Sleep(3000);

					// Files are copied and the change reported only if the robot took the new
					// serial number.
					if (robot.SerialNumber == robotData.ucSerial.TextRDC)
					{
						if (robot.IsPrecisionRobot && robotData.IsWithRDC)
							robotData.pid.CopyFromHdToRDC(robotData.ucSerial.TextRDC);
						if (robotData.IsMamOnRDC)
							robotData.mam.CopyFromHdToRDC(robotData.ucSerial.TextRDC);

						MessageHelper.SendInfo(Messages.SerialNoChanged, oldSerialNo, robotData.ucSerial.TextRDC);
						MessageHelper.WriteLogEx(Messages.SerialNoChanged, oldSerialNo, robotData.ucSerial.TextRDC);
						oldSerialNo = robotData.ucSerial.TextRDC;
					}
					else
					{
						MessageHelper.SendInfo(Messages.SerialNoNotChanged);
					}
				}
			}
			catch
			{
				robotData.ucSerial.SetEditFields(robot.SerialNumber, robot.SerialNumber);
			}
		}
		#endregion

		protected bool CheckIfFilesExist(string serialNumber)
		{
			// PID files are needed only for a precision robot with an RDC, MAM files only when the
			// MAM is on the RDC. The first missing file is reported and ends the check.
			if (robot.IsPrecisionRobot && robotData.IsWithRDC && !robotData.pid.IsFileOnHD(serialNumber))
			{
				MessageHelper.SendInfo(Messages.SourceFileNotFound, robotData.pid.RDCFileName(serialNumber));
				MessageHelper.WriteLog(Messages.SourceFileNotFound, robotData.pid.RDCFileName(serialNumber));
				return false;
			}
			if (robotData.IsMamOnRDC && !robotData.mam.IsFileOnHD(serialNumber))
			{
				MessageHelper.SendInfo(Messages.SourceFileNotFound, robotData.mam.RDCFileName(serialNumber));
				MessageHelper.WriteLog(Messages.SourceFileNotFound, robotData.mam.RDCFileName(serialNumber));
				return false;
			}
			return true;
		}

		protected void OvertakeKrcValues()
		{
			// Failures are swallowed, and the recheck in DoChangeRDC then catches them.
			try
			{
				robot.SerialNumber = robotData.SerialNumberCalFile;
				robot.Runtime = robotData.RunTime;
				robot.TransformationName = robot.TransformationNameMADA;
				oldSerialNo = robot.SerialNumber;
				if (!robotData.IsOfficePC)
					Thread.Sleep(3000);
			}
			catch
			{}
		}

		protected void OvertakeRdcValues()
		{
			// Unlike OvertakeKrcValues this does not catch, so failures reach the caller.
			robotData.SerialNumberCalFile = robot.SerialNumber;
			robot.RuntimeBackUp = robot.Runtime;
			robotData.RunTime   = robot.Runtime;
			oldSerialNo = robot.SerialNumber;
			if (!robotData.IsOfficePC)
				Thread.Sleep(3000);
		}
	}
}
