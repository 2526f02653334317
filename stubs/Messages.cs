// Stand-in for the operator panel's message list (BelneVel.KRCModel.Messages): infos, state
// messages and dialogs that a plug-in adds and removes, and the answer the user gives a dialog.
// Each change of the list is printed on standard output.
using System;
using System.Collections.Generic;

namespace BelneVel.KRCModel.Messages
{
	public delegate void MessageEventHandler(object sender, MessageEventArgs ea);

	public class MessageEventArgs : EventArgs
	{
		public readonly MessageData Message;

		public MessageEventArgs(MessageData message)
		{
			Message = message;
		}
	}

	public class MessageData
	{
		public enum MessageTypes { Info, State, Quitt, Request }

		public readonly MessageTypes Type;
		public readonly string Source;
		public readonly int Id;
		public readonly string Key;
		public readonly string Text;
		internal MessageList List;

		public MessageData(MessageTypes type, string source, int id, string key, string text)
		{
			Type = type;
			Source = source;
			Id = id;
			Key = key;
			Text = text;
		}

		public void Remove()
		{
			if (List != null)
				List.Remove(this);
		}

		public override string ToString()
		{
			return Type + " " + Source + " " + Id + " " + Key + ": " + Text;
		}
	}

	/// <summary>
	/// A message with answer buttons, kept by index ("" is no button).
	/// </summary>
	public class DialogData : MessageData
	{
		public readonly string[] Answers;
		public int Answer = -1;
		public event MessageEventHandler Answered;

		public DialogData(MessageTypes type, string source, int id, string key, string text, string[] answers)
			: base(type, source, id, key, text)
		{
			Answers = answers;
		}

		/// <summary>
		/// The user's answer: the dialog leaves the list, then Answered is raised.
		/// </summary>
		public void Reply(int index)
		{
			Answer = index;
			Remove();
			if (Answered != null)
				Answered(this, new MessageEventArgs(this));
		}

		public override string ToString()
		{
			string text = base.ToString();
			for (int i = 0; i < Answers.Length; ++i)
				if (Answers[i] != "")
					text += " [" + i + "] " + Answers[i];
			return text;
		}
	}

	public class MessageList
	{
		readonly Language language;
		public readonly List<MessageData> Items = new List<MessageData>();

		public MessageList(Language language)
		{
			this.language = language;
		}

		public MessageData CreateMessage(MessageData.MessageTypes type, string source, int id, string module, string key, string[] parameter)
		{
			return new MessageData(type, source, id, key, language.Format(module, key, parameter));
		}

		public DialogData CreateDialog(string source, int id, string module, string key, string[] answers)
		{
			return new DialogData(MessageData.MessageTypes.Request, source, id, key, language.GetLanguageString(module, key), answers);
		}

		public DialogData CreateDialog(MessageData.MessageTypes type, string source, int id, string module, string key,
			string[] answers, bool[] userData, string[] parameter, bool[] booleans, DateTime time)
		{
			return new DialogData(type, source, id, key, language.Format(module, key, parameter), answers);
		}

		public MessageData Add(MessageData message)
		{
			message.List = this;
			Items.Add(message);
			Console.WriteLine("+ " + message);
			return message;
		}

		public void Remove(MessageData message)
		{
			if (Items.Remove(message))
				Console.WriteLine("- " + message);
		}

		/// <summary>
		/// Answers the newest open dialog that has a button with this text (any case); false when
		/// there is none.
		/// </summary>
		public bool Answer(string buttonText)
		{
			for (int i = Items.Count - 1; i >= 0; --i)
			{
				DialogData dialog = Items[i] as DialogData;
				if (dialog == null)
					continue;
				int index = Array.FindIndex(dialog.Answers, a => a != "" && string.Compare(a, buttonText, true) == 0);
				if (index >= 0)
				{
					dialog.Reply(index);
					return true;
				}
			}
			return false;
		}
	}
}
