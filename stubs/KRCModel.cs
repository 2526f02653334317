// Stand-in for the operator panel's model of the controller (BelneVel.KRCModel): the HMI and the
// robot controller behind it are not on these machines. KRCModelStub is what the panel hands a
// plug-in: the robot and the user level (robot.ini in the installation folder), the language texts,
// the message list and the log book.
using System;
using System.Collections.Generic;
using System.IO;
using BelneVel.KRCModel.LogBook;
using BelneVel.KRCModel.Messages;
using BelneVel.KRCModel.Robot;

namespace BelneVel.KRCModel
{
	public enum UserMode : short { Operator = 10, Expert = 20 }

	public interface IKRCModel
	{
		object GetService(Type serviceType);
		string SystemInstallationPath { get; }
		short UserMode { get; }
		event EventHandler UserModeChanged;
		Language Language { get; }
		MessageList Messages { get; }
		LogList LogBook { get; }
	}

	public class KRCException : Exception
	{
		public readonly MessageData MessageData;

		public KRCException(MessageData messageData) : base(messageData.Text)
		{
			MessageData = messageData;
		}
	}

	/// <summary>
	/// The language texts of the plug-ins: every *language.txt file beside the program, made of
	/// [section] headers and key=text lines. A missing text is its key.
	/// </summary>
	public class Language
	{
		readonly Dictionary<string, string> texts = new Dictionary<string, string>();

		public Language(string folder)
		{
			foreach (string file in Directory.GetFiles(folder, "*language.txt"))
			{
				string section = "";
				foreach (string line in File.ReadAllLines(file))
				{
					string text = line.Trim();
					int equals = text.IndexOf('=');
					if (text.StartsWith("[") && text.EndsWith("]"))
						section = text.Substring(1, text.Length - 2);
					else if (equals > 0)
						texts[section + "/" + text.Substring(0, equals).Trim()] = text.Substring(equals + 1).Trim();
				}
			}
		}

		public string GetLanguageString(string section, string key)
		{
			string text;
			return texts.TryGetValue(section + "/" + key, out text) ? text : key;
		}

		/// <summary>
		/// The text of a module's key with %1, %2 ... replaced by the parameters.
		/// </summary>
		public string Format(string module, string key, string[] parameter)
		{
			string text = GetLanguageString(module, key);
			for (int i = parameter.Length - 1; i >= 0; --i)
				text = text.Replace("%" + (i + 1), parameter[i]);
			return text;
		}
	}

	public class KRCModelStub : IKRCModel
	{
		readonly string installationPath;
		readonly RobotStub robot;

		public KRCModelStub(string installationPath)
		{
			this.installationPath = Path.GetFullPath(installationPath);
			Language = new Language(AppDomain.CurrentDomain.BaseDirectory);
			Messages = new MessageList(Language);
			LogBook = new LogList(Language);
			robot = new RobotStub(this.installationPath);
		}

		public event EventHandler UserModeChanged;
		public Language Language { get; private set; }
		public MessageList Messages { get; private set; }
		public LogList LogBook { get; private set; }

		public string SystemInstallationPath
		{
			get { return installationPath; }
		}

		public RobotStub Robot
		{
			get { return robot; }
		}

		/// <summary>
		/// The user level, kept as UserMode=Operator or Expert in robot.ini.
		/// </summary>
		public short UserMode
		{
			get { return (short)(KRCModel.UserMode)Enum.Parse(typeof(KRCModel.UserMode), (string)robot.KRLVariables["UserMode"].RawValue, true); }
			set
			{
				robot.KRLVariables["UserMode"].RawValue = (KRCModel.UserMode)value;
				Console.WriteLine("UserMode " + (KRCModel.UserMode)value);
				if (UserModeChanged != null)
					UserModeChanged(this, EventArgs.Empty);
			}
		}

		public object GetService(Type serviceType)
		{
			return serviceType == typeof(IRobot) ? robot : null;
		}
	}
}
