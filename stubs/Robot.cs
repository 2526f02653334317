// Stand-in for the robot controller and its RDC (BelneVel.KRCModel.Robot and .Variables), devices
// these machines lack. The controller's variables and the robot's values live in robot.ini
// (key=value lines) in the installation folder, and every change is written back there. The
// controller functions that move the per-robot files run for real between RDC/ (the RDC's store:
// at most one PID or XML file and one MAM file) and Roboter/IR_Spec/ (the hard disk).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using BelneVel.KRCModel.Messages;
using BelneVel.KRCModel.Robot.Variables;

namespace BelneVel.KRCModel.Robot.Variables
{
	public class VariableInfo
	{
		readonly KRLVariables owner;
		string value;
		public event EventHandler Changed;

		internal VariableInfo(KRLVariables owner, string value)
		{
			this.owner = owner;
			this.value = value;
		}

		/// <summary>
		/// The value as the controller shows it; setting it stores it and raises Changed.
		/// </summary>
		public object RawValue
		{
			get { return value; }
			set
			{
				this.value = value.ToString();
				owner.Save();
				if (Changed != null)
					Changed(this, EventArgs.Empty);
			}
		}

		public bool ConvertToBoolean(bool checkType)
		{
			return value.Trim().ToUpper() == "TRUE" || value.Trim() == "1";
		}

		public double ConvertToDouble(bool checkType)
		{
			return double.Parse(value, CultureInfo.InvariantCulture);
		}
	}

	public class KRLVariables
	{
		readonly string iniFile, rdcFolder, diskFolder;
		readonly List<string> lines;
		readonly Dictionary<string, VariableInfo> variables = new Dictionary<string, VariableInfo>();

		public KRLVariables(string installationPath)
		{
			iniFile = Path.Combine(installationPath, "robot.ini");
			rdcFolder = Path.Combine(installationPath, "RDC");
			diskFolder = Path.Combine(installationPath, Path.Combine("Roboter", "IR_Spec"));
			Directory.CreateDirectory(rdcFolder);
			Directory.CreateDirectory(diskFolder);
			lines = File.ReadAllLines(iniFile).ToList();
			foreach (string line in lines)
			{
				int equals = line.IndexOf('=');
				if (equals > 0)
				{
					string name = line.Substring(0, equals).Trim();
					variables[name] = new VariableInfo(this, line.Substring(equals + 1));
				}
			}
		}

		/// <summary>
		/// An unknown name throws KRCException, as the controller does.
		/// </summary>
		public VariableInfo this[string name]
		{
			get
			{
				VariableInfo variable;
				if (!variables.TryGetValue(name, out variable))
					throw new KRCException(new MessageData(MessageData.MessageTypes.Quitt, "KRC", 1, "UnknownVariable",
						"Unknown variable " + name));
				return variable;
			}
		}

		internal void Save()
		{
			for (int i = 0; i < lines.Count; ++i)
			{
				int equals = lines[i].IndexOf('=');
				if (equals > 0)
					lines[i] = lines[i].Substring(0, equals).Trim() + "=" + variables[lines[i].Substring(0, equals).Trim()].RawValue;
			}
			File.WriteAllLines(iniFile, lines);
		}

		/// <summary>
		/// Carries out the controller functions that move the PID/XML and MAM files. The PID
		/// functions answer "1" or "0", the MAM functions "#SUCCESS" or an error text.
		/// </summary>
		public virtual string ShowExpression(string expression)
		{
			string mamOnDisk = Path.Combine(diskFolder, this["$KR_SERIALNO_CAL"].RawValue + ".mam");
			if (expression == "checkpidonrdc()")
				return RdcFile(".pid", ".xml") != null ? "1" : "0";
			if (expression.StartsWith("pidtohd("))
				return CopyFromRdc(diskFolder, ".pid", ".xml") ? "1" : "0";
			if (expression.StartsWith("pidtordc(\""))
				return CopyToRdc(Path.Combine(diskFolder, expression.Substring(10, expression.Length - 12)), ".pid", ".xml") ? "1" : "0";
			if (expression == "CHECK_MAM_ON_RDC()")
				return RdcFile(".mam") != null ? "#SUCCESS" : "#NOT_ON_RDC";
			if (expression == "COPY_MAM_RDC_TO_HD()")
				return CopyFromRdc(mamOnDisk, ".mam") ? "#SUCCESS" : "#NOT_ON_RDC";
			if (expression == "COPY_MAM_HD_TO_RDC()")
				return CopyToRdc(mamOnDisk, ".mam") ? "#SUCCESS" : "#NOT_ON_HD";
			throw new KRCException(new MessageData(MessageData.MessageTypes.Quitt, "KRC", 2, "UnknownFunction",
				"Unknown function " + expression));
		}

		string RdcFile(params string[] extensions)
		{
			return Directory.GetFiles(rdcFolder).FirstOrDefault(f => extensions.Contains(Path.GetExtension(f).ToLower()));
		}

		/// <summary>
		/// Copies the RDC's file of that kind to a file, or into a folder under its own name.
		/// </summary>
		bool CopyFromRdc(string target, params string[] extensions)
		{
			string file = RdcFile(extensions);
			if (file == null)
				return false;
			if (Directory.Exists(target))
				target = Path.Combine(target, Path.GetFileName(file));
			File.Copy(file, target, true);
			Console.WriteLine("RDC: " + Path.GetFileName(file) + " copied to " + target);
			return true;
		}

		/// <summary>
		/// Writes a file of the disk to the RDC in place of the RDC's file of that kind.
		/// </summary>
		bool CopyToRdc(string source, params string[] extensions)
		{
			if (!File.Exists(source))
				return false;
			string old;
			while ((old = RdcFile(extensions)) != null)
				File.Delete(old);
			File.Copy(source, Path.Combine(rdcFolder, Path.GetFileName(source)));
			Console.WriteLine("RDC: " + Path.GetFileName(source) + " written from " + source);
			return true;
		}
	}
}

namespace BelneVel.KRCModel.Robot
{
	public interface IRobot
	{
		string Name { get; set; }
		string SerialNumber { get; set; }
		int Runtime { get; set; }
		int RuntimeBackUp { get; set; }
		bool IsPrecisionRobot { get; }
		string TransformationName { get; set; }
		string TransformationNameMADA { get; }
		KRLVariables KRLVariables { get; }
	}

	/// <summary>
	/// The robot's values in robot.ini: SerialNumber and TransformationName are the RDC's,
	/// $KR_SERIALNO_CAL and TransformationNameMADA the hard disk's, Runtime is the live counter
	/// $RobRunTime.
	/// </summary>
	public class RobotStub : IRobot
	{
		public KRLVariables KRLVariables { get; set; }

		public RobotStub(string installationPath)
		{
			KRLVariables = new KRLVariables(installationPath);
		}

		string Get(string name)
		{
			return (string)KRLVariables[name].RawValue;
		}

		public string Name
		{
			get { return Get("Name"); }
			set { KRLVariables["Name"].RawValue = value; }
		}

		/// <summary>
		/// Setting the serial writes the RDC's and the disk's ($KR_SERIALNO_CAL).
		/// </summary>
		public string SerialNumber
		{
			get { return Get("SerialNumber"); }
			set
			{
				KRLVariables["SerialNumber"].RawValue = value;
				KRLVariables["$KR_SERIALNO_CAL"].RawValue = value;
			}
		}

		public int Runtime
		{
			get { return int.Parse(Get("$RobRunTime")); }
			set { KRLVariables["$RobRunTime"].RawValue = value; }
		}

		public int RuntimeBackUp
		{
			get { return int.Parse(Get("RuntimeBackUp")); }
			set { KRLVariables["RuntimeBackUp"].RawValue = value; }
		}

		public bool IsPrecisionRobot
		{
			get { return KRLVariables["IsPrecisionRobot"].ConvertToBoolean(false); }
		}

		public string TransformationName
		{
			get { return Get("TransformationName"); }
			set { KRLVariables["TransformationName"].RawValue = value; }
		}

		public string TransformationNameMADA
		{
			get { return Get("TransformationNameMADA"); }
		}
	}
}
