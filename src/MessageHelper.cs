/*
 * Raises, withdraws and logs controller messages through the shared static IKRCModel under source
 * "RDT" and module "RobotData". Each message uses the Messages value's number as its message
 * number and its name as its text key. Four state messages are held in static fields. A Report
 * method adds its message only while the field is null, and the matching removal method removes it
 * and nulls the field, so at most one instance per condition is live. krcModel must be assigned
 * before any call. The Report and removal methods swallow every exception, while the create, send,
 * log and language helpers let exceptions propagate.
 */
using System;
using BelneVel.KRCModel;
using BelneVel.KRCModel.LogBook;
using BelneVel.KRCModel.Messages;
using BelneVel.RobotData;

#pragma warning disable 1591

namespace BelneVel.RobotData
{
	/// <summary>
	/// Summary description for MessageHelper.
	/// </summary>
	internal sealed class MessageHelper
	{
		/// <summary>
		/// Reached by every method. While it is null, the Report methods quietly do nothing and the
		/// other helpers throw a NullReferenceException.
		/// </summary>
		internal static IKRCModel krcModel;
		/// <summary>
		/// Live inconsistency message; null means none is currently shown.
		/// </summary>
		internal static MessageData msgInconsistentData;

		/// <summary>
		/// The two write-failure messages have no removal method of their own;
		/// DataInconsistencyFixed clears them.
		/// </summary>
		internal static MessageData msgRdcWriteFailure;
		internal static MessageData msgHdWriteFailure;
		internal static MessageData msgSerialNoEqualsZero;

		#region messages methods

		/// <summary>
		/// Send a state message 'BB106: RDT -> XY field(s) inconsistent. Initialize method will be executed.'
		/// </summary>
		internal static void ReportDataInconsistency()
		{
			try
			{
				// Repeated reports add only one message. The field is set before Add, so if Add
				// throws, the field stays non-null and later calls do not retry.
				if (msgInconsistentData == null)
				{
					msgInconsistentData = CreateState(Messages.InconsistentData);
					krcModel.Messages.Add(msgInconsistentData);
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// remove message 'BB106: RDT -> XY field(s) inconsistent. Initialize method will be executed.'
		/// </summary>
		internal static void DataInconsistencyFixed()
		{
			try
			{
				// The "fixed" log entry is written only when an inconsistency message was actually
				// shown.
				if (msgInconsistentData != null)
				{
					msgInconsistentData.Remove();
					msgInconsistentData = null;

					WriteLog(Messages.InconsistentDataFixed);
				}
			}
			catch
			{ }

			// Each removal has its own try block, so an exception while clearing one message still
			// lets the next one be cleared.
			try
			{
				if (msgRdcWriteFailure != null)
				{
					msgRdcWriteFailure.Remove();
					msgRdcWriteFailure = null;
				}
			}
			catch
			{ }

			try
			{
				if (msgHdWriteFailure != null)
				{
					msgHdWriteFailure.Remove();
					msgHdWriteFailure = null;
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// Send a state message 'BB107: RDT -> value of serial no. equals ZERO. Data conversion in m-file.'
		/// </summary>
		internal static void ReportSerialNoEqualsZero()
		{
			try
			{
				if (msgSerialNoEqualsZero == null)
				{
					msgSerialNoEqualsZero = CreateState(Messages.SerialNoEqualsZero);
					krcModel.Messages.Add(msgSerialNoEqualsZero);
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// remove message 'BB107: RDT -> value of serial no. equals ZERO. Data conversion in m-file.'
		/// </summary>
		internal static void SerialNoSet()
		{
			try
			{
				if (msgSerialNoEqualsZero != null)
				{
					msgSerialNoEqualsZero.Remove();
					msgSerialNoEqualsZero = null;
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// Send a state message 'BB108: RDT -> writing data on RDC failed ... write on HD instead.'
		/// </summary>
		internal static void ReportRdcWriteFailure()
		{
			try
			{
				if (msgRdcWriteFailure == null)
				{
					msgRdcWriteFailure = CreateState(Messages.RdcWriteFailure);
					krcModel.Messages.Add(msgRdcWriteFailure);
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// Send a state message 'BB109: RDT -> writing data on HD failed ... write on RDC instead.'
		/// </summary>
		internal static void ReportHdWriteFailure()
		{
			try
			{
				if (msgHdWriteFailure == null)
				{
					msgHdWriteFailure = CreateState(Messages.HdWriteFailure);
					krcModel.Messages.Add(msgHdWriteFailure);
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// The Create methods only build a message; it appears only once passed to
		/// krcModel.Messages.Add, as SendInfo does. Info, State and Quitt differ only in message
		/// type.
		/// </summary>
		internal static MessageData CreateInfo(Messages id, params string[] parameter)
		{
			return krcModel.Messages.CreateMessage(MessageData.MessageTypes.Info, "RDT",
				(int)id, "RobotData", id.ToString(), parameter);
		}

		internal static MessageData CreateState(Messages id, params string[] parameter)
		{
			return krcModel.Messages.CreateMessage(MessageData.MessageTypes.State, "RDT",
				(int)id, "RobotData", id.ToString(), parameter);
		}

		internal static MessageData CreateQuitt(Messages id, params string[] parameter)
		{
			return krcModel.Messages.CreateMessage(MessageData.MessageTypes.Quitt, "RDT",
				(int)id, "RobotData", id.ToString(), parameter);
		}

		internal static DialogData CreateDialog(Messages id, params string[] answers)
		{
			return krcModel.Messages.CreateDialog("RDT",
				(int)id, "RobotData", id.ToString(), answers);
		}

		/// <summary>
		/// An answer gets a true flag when it is not the empty string, e.g. answers {"Yes","","No"}
		/// give {true,false,true}. Every parameter flag stays false.
		/// </summary>
		internal static DialogData CreateDialog(Messages id, string[] answers, params string[] parameter)
		{
			bool[] booleans = new bool[parameter.Length];
			bool[] userData = new bool[answers.Length];
			for (int i = 0; i < userData.Length; ++i)
			{
				if (answers[i] != String.Empty) userData[i] = true;
			}
			return krcModel.Messages.CreateDialog(MessageData.MessageTypes.Request, "RDT",
				(int)id, "RobotData", id.ToString(), answers, userData, parameter, booleans, System.DateTime.Now);
		}

		internal static MessageData SendInfo(Messages id, params string[] parameter)
		{
			return krcModel.Messages.Add(CreateInfo(id, parameter));
		}

		/// <summary>
		/// The result of Add is cast to DialogData, so Add must return the dialog object it was
		/// given or another DialogData.
		/// </summary>
		internal static DialogData ShowDialog(Messages id, params string[] answers)
		{
			return (DialogData)krcModel.Messages.Add(CreateDialog(id, answers));
		}

		#endregion

		#region log methods

		/// <summary>
		/// Short-class message entry that passes only the enum name as text, unlike WriteLogEx.
		/// </summary>
		internal static LogData CreateLog(Messages id, params string[] parameter)
		{
			return krcModel.LogBook.CreateLog(LogData.LogClasses.Short, LogData.LogTypes.Message, "RDT",
				(uint)id, "RobotData", id.ToString(), parameter);
		}

		internal static void WriteLogEx(Messages id, params string[] parameter)
		{
			bool[] booleans = new bool[parameter.Length];
			for (int i = 0; i < parameter.Length; ++i) booleans[i] = false;

			// The long text is the name plus "Short", e.g. CopyfromUsbStick gives
			// "CopyfromUsbStickShort".
			string shortText = id.ToString();
			string longText = shortText + "Short";

			LogData log =
				krcModel.LogBook.CreateLog(LogData.LogClasses.Short, LogData.LogTypes.Message, "RDT",
				(uint)id, "RobotData", shortText, longText, parameter, booleans, "", "",
				System.DateTime.Now);

			krcModel.LogBook.Add(log);
		}

		internal static void WriteLog(Messages id, params string[] parameter)
		{
			krcModel.LogBook.Add(CreateLog(id, parameter));
		}

		#endregion

		/// <summary>
		/// Looks the key up in the "SoftKeyBar" section of the language texts.
		/// </summary>
		internal static string GetLanguage(string key)
		{
			return krcModel.Language.GetLanguageString("SoftKeyBar", key);
		}
	}
}
