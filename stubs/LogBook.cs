// Stand-in for the operator panel's log book (BelneVel.KRCModel.LogBook): it keeps the entries
// that a plug-in adds and prints each on standard output.
using System;
using System.Collections.Generic;

namespace BelneVel.KRCModel.LogBook
{
	public class LogData
	{
		public enum LogClasses { Short }
		public enum LogTypes { Message }

		public readonly uint Id;
		public readonly string Key;
		public readonly string[] Parameter;
		public readonly string Text;

		public LogData(uint id, string key, string[] parameter, string text)
		{
			Id = id;
			Key = key;
			Parameter = parameter;
			Text = text;
		}

		public override string ToString()
		{
			return "LOG " + Id + " " + Key + ": " + Text;
		}
	}

	public class LogList
	{
		readonly Language language;
		public readonly List<LogData> Entries = new List<LogData>();

		public LogList(Language language)
		{
			this.language = language;
		}

		public LogData CreateLog(LogData.LogClasses logClass, LogData.LogTypes type, string source, uint id,
			string module, string key, string[] parameter)
		{
			return new LogData(id, key, parameter, language.Format(module, key, parameter));
		}

		public LogData CreateLog(LogData.LogClasses logClass, LogData.LogTypes type, string source, uint id,
			string module, string shortText, string longText, string[] parameter, bool[] booleans,
			string file, string function, DateTime time)
		{
			return new LogData(id, shortText, parameter, language.Format(module, shortText, parameter));
		}

		public void Add(LogData log)
		{
			Entries.Add(log);
			Console.WriteLine(log);
		}
	}
}
