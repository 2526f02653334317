/*
 * Moves per-serial-number data files between the hard-disk folder RobotData.IrSpecPath and the
 * RDC. Each outcome is reported as both an info message and a log entry through MessageHelper. The
 * base class builds file names from the serial number and a subclass-chosen extension and runs the
 * transfers. Subclasses supply the three controller calls by evaluating KRL expressions on
 * RobotData.robot. Import copies the chosen file into the HD folder, writes it to the RDC, and
 * only on success reads it back to the HD.
 */
using System;
using System.IO;

namespace BelneVel.RobotData
{
	public abstract class RDCFileHandlerBase
	{
		private RobotData robotData;
		/// <summary>
		/// Set by subclass constructors after the base constructor has run. Import compares it
		/// against a lower-cased path, so it must be lower case.
		/// </summary>
		protected string FileExtension;
		protected readonly string Successful = "#SUCCESS";

		public RDCFileHandlerBase(RobotData rd)
		{
			robotData = rd;
		}

		/// <summary>
		/// No separator is added, e.g. serial "123" with ".pid" gives "123.pid".
		/// </summary>
		public string RDCFileName(string serialNumber)
		{
			return serialNumber + FileExtension;
		}

		public string HDFileName(string serialNumber)
		{
			return Path.Combine(robotData.IrSpecPath, RDCFileName(serialNumber));
		}

		public bool IsFileOnHD(string serialNumber)
		{
			return File.Exists(HDFileName(serialNumber));
		}

		public void Import(string filePath)
		{
			// The lower-cased path must end with the extension.
			if (!filePath.ToLower().EndsWith(FileExtension))
			{
				MessageHelper.SendInfo(Messages.NoFileSelected);
				return;
			}

			// The file name without its extension is taken as the serial number.
			string serialNumber = Path.GetFileNameWithoutExtension(filePath);
			MessageHelper.WriteLog(Messages.CopyfromUsbStick, RDCFileName(serialNumber));

			// The case-insensitive compare skips the copy when the file already sits in the HD
			// folder, avoiding a copy onto itself. An existing HD file is otherwise overwritten.
			if (string.Compare(Path.GetDirectoryName(filePath), robotData.IrSpecPath, true) != 0)
			{
				File.Copy(filePath, HDFileName(serialNumber), true);
			}

			if (CopyFromHdToRDC(serialNumber))
				CopyFromRDCToHd(serialNumber);
		}

		public bool CopyFromHdToRDC(string serialNumber)
		{
			if (!IsFileOnHD(serialNumber))
			{
				MessageHelper.SendInfo(Messages.SourceFileNotFound, RDCFileName(serialNumber));
				MessageHelper.WriteLog(Messages.SourceFileNotFound, RDCFileName(serialNumber));
				return false;
			}

			string result = CallCopyFromHdToRDC(serialNumber);
			if (result == Successful)
			{
				MessageHelper.SendInfo(Messages.WriteProcessOutSuccessful, RDCFileName(serialNumber));
				MessageHelper.WriteLog(Messages.WriteProcessOutSuccessful, RDCFileName(serialNumber));
				return true;
			}
			else
			{
				MessageHelper.SendInfo(Messages.WriteProcessOutFailed, RDCFileName(serialNumber));
				MessageHelper.WriteLog(Messages.WriteProcessOutFailed, RDCFileName(serialNumber));
				return false;
			}
		}

		public bool CopyFromRDCToHd(string serialNumber)
		{
			// The RDC check takes no serial number; serialNumber only names the file in messages.
			if (!IsFileOnRDC())
			{		
				MessageHelper.SendInfo(Messages.WriteProcessInNotOnRdc, RDCFileName(serialNumber));
				MessageHelper.WriteLog(Messages.WriteProcessInNotOnRdc, RDCFileName(serialNumber));
				return false;
			}

			string result = CallCopyFromRDCToHd();
			// Success requires the subclass result to equal "#SUCCESS" exactly.
			if (result == Successful)
			{
				MessageHelper.SendInfo(Messages.WriteProcessInSuccessful, RDCFileName(serialNumber));
				MessageHelper.WriteLog(Messages.WriteProcessInSuccessful, RDCFileName(serialNumber));
				return true;
			}
			else
			{
				MessageHelper.SendInfo(Messages.WriteProcessInFailed, RDCFileName(serialNumber));
				MessageHelper.WriteLog(Messages.WriteProcessInFailed, RDCFileName(serialNumber));
				return false;
			}
		
		}

		public abstract bool IsFileOnRDC();
		
		public abstract string CallCopyFromRDCToHd();
		
		public abstract string CallCopyFromHdToRDC(string serialNumber);
	}

	public class PidFileHandler : RDCFileHandlerBase
	{
		public PidFileHandler(RobotData rd) : base(rd)
		{
			// IsXPid selects XML files; otherwise .pid files are used.
			if (rd.IsXPid)
			{
				FileExtension = ".xml";
			}
			else
			{
				FileExtension = ".pid";
			}
		}

		#region FileHandler Members

		public override bool IsFileOnRDC()
		{
			// The controller evaluates the expression to "1" when the file is present.
			string result = RobotData.robot.KRLVariables.ShowExpression("checkpidonrdc()");
			if (result == "1")
				return true;
			else 
				return false;
		}

		public override string CallCopyFromRDCToHd()
		{
			// Passes 1 for a precision robot and 0 otherwise.
			string ptpOnly = RobotData.robot.IsPrecisionRobot ? "1" : "0";
			string result = RobotData.robot.KRLVariables.ShowExpression("pidtohd(" + ptpOnly + ")");
			if (result == "1")
				return Successful;
			else
				return String.Empty;
		}
		public override string CallCopyFromHdToRDC(string serialNumber)
		{
			// The file name is quoted as a KRL string, e.g. pidtordc("123.pid").
			string result = RobotData.robot.KRLVariables.ShowExpression("pidtordc(\"" + RDCFileName(serialNumber) + "\")");
			if (result == "1")
				return Successful;
			else
				return String.Empty;
		}
 
		#endregion
	}


	public class MamFileHandler : RDCFileHandlerBase
	{
		public MamFileHandler(RobotData rd) : base(rd)
		{
			FileExtension = ".mam";
		}

		#region FileHandler Members

		public override bool IsFileOnRDC()
		{
			string result = RobotData.robot.KRLVariables.ShowExpression("CHECK_MAM_ON_RDC()");
			// Case-insensitive compare with "#SUCCESS", whereas the base class compares copy
			// results exactly.
			if (String.Compare(result, Successful, true) == 0)
				return true;
			else 
				return false;
		}

		public override string CallCopyFromRDCToHd()
		{
			// The controller's result is returned unchanged, so the controller itself must produce
			// exactly "#SUCCESS".
			return RobotData.robot.KRLVariables.ShowExpression("COPY_MAM_RDC_TO_HD()");
		}
		public override string CallCopyFromHdToRDC(string serialNumber)
		{
			return RobotData.robot.KRLVariables.ShowExpression("COPY_MAM_HD_TO_RDC()");
		}
 
		#endregion
	}

}
