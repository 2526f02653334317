// Stand-in for the operator panel's plug-in interface (BelneVel.PlugIn): the HMI program that
// loads RobotData is not on these machines. Only the members that RobotData calls, and those a
// host needs to connect, show and drive a plug-in, are here.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BelneVel.KRCModel;
using BelneVel.KRCModel.Commands;

namespace BelneVel.PlugIn
{
	public enum PlugInRole { None }
	public enum PlugInLoadingType { Boot }
	public enum DispPlacement { Nav_Service }
	[Flags]
	public enum DispMode { Normal = 1, LargeLayout = 2 }
	public enum CmdBarMode { Dynamic }
	public enum SoftKeyBarItem { Button1 = 1, Button2, Button3, Button4, Button5, Button6, Button7 }

	[AttributeUsage(AttributeTargets.Class)]
	public class PlugInQualityAttribute : Attribute
	{
		public PlugInLoadingType LoadingType;
		public bool CanUnLoad;

		public PlugInQualityAttribute(PlugInRole role) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class PlugInPlacementAttribute : Attribute
	{
		public DispMode DisplayMode;
		public CmdBarMode CommandBarMode;

		public PlugInPlacementAttribute(DispPlacement placement) { }
	}

	public interface IPlugIn
	{
		string ModuleName { get; }
	}

	/// <summary>
	/// One key of a soft key bar: its name (the language key of its text), the command it sends
	/// and the module that carries the command out ("HMI" for the panel's own keys).
	/// </summary>
	public class SoftKey
	{
		public string Name;
		public short Command;
		public string Target;
	}

	public class SoftKeyBar
	{
		static readonly Dictionary<string, SoftKeyBar> bars = new Dictionary<string, SoftKeyBar>();

		public readonly string Name;
		public readonly SortedDictionary<int, SoftKey> Keys = new SortedDictionary<int, SoftKey>();

		public SoftKeyBar(string module, string name)
		{
			Name = name;
			bars[module + "/" + name] = this;
		}

		public void SetButton(int index, string name, short command, string image, string target)
		{
			Keys[index] = new SoftKey { Name = name, Command = command, Target = target };
		}

		public static SoftKeyBar Find(string module, string name)
		{
			SoftKeyBar bar;
			bars.TryGetValue(module + "/" + name, out bar);
			return bar;
		}
	}

	/// <summary>
	/// The panel's side of a plug-in: connection to the model, the command map, the soft key bar
	/// shown now, and the panel's OK (5001), Cancel (5002) and Apply (5003) keys.
	/// </summary>
	public class PlugInBase : UserControl, IPlugIn
	{
		public const short HmiOK = 5001, HmiCancel = 5002, HmiApply = 5003;

		protected IKRCModel krcModel;
		CommandItem[] commandMap = new CommandItem[0];
		SoftKeyBar softKeyBar;

		public PlugInBase(DispMode dispMode, CmdBarMode commandBarMode) { }

		public string ModuleName
		{
			get { return GetType().Name; }
		}

		public SoftKeyBar CurrentSoftKeyBar
		{
			get { return softKeyBar; }
		}

		public void Connect(IKRCModel model)
		{
			krcModel = model;
			OnConnection();
		}

		public void NewLanguage()
		{
			OnNewLanguage();
		}

		protected virtual void OnConnection() { }
		protected virtual void OnDisconnection() { }
		protected virtual void OnNewLanguage() { }

		public virtual void Show(object[] parameter)
		{
			Visible = true;
		}

		protected void SetCommandMap(CommandItem[] items)
		{
			commandMap = items;
		}

		protected void SetSoftKeyBar(SoftKeyBar bar)
		{
			softKeyBar = bar;
			string text = "SoftKeyBar " + bar.Name + ":";
			foreach (KeyValuePair<int, SoftKey> key in bar.Keys)
				text += " [" + key.Key + "] " + krcModel.Language.GetLanguageString("SoftKeyBar", key.Value.Name);
			Console.WriteLine(text);
		}

		protected void SetSoftKeyBar(string name)
		{
			SetSoftKeyBar(SoftKeyBar.Find(ModuleName, name));
		}

		/// <summary>
		/// Runs a command of the plug-in's map; false when the map has no such id.
		/// </summary>
		public bool ExecuteCommand(short id)
		{
			foreach (CommandItem item in commandMap)
			{
				if (item.Id == id)
				{
					item.Command(new object[0]);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Presses the key of that name on the bar shown now; false when the bar has none.
		/// </summary>
		public bool PressSoftKey(string name)
		{
			if (softKeyBar == null)
				return false;
			foreach (SoftKey key in softKeyBar.Keys.Values)
			{
				if (key.Name != name)
					continue;
				if (key.Target == ModuleName)
					return ExecuteCommand(key.Command);
				switch (key.Command)
				{
					case HmiOK: OnAccept(); return true;
					case HmiCancel: OnCancel(); return true;
					case HmiApply: OnApply(); return true;
				}
			}
			return false;
		}

		protected virtual void OnAccept()
		{
			OnApply();
			ClosePlugIn();
		}

		protected virtual void OnApply() { }

		protected virtual void OnCancel()
		{
			ClosePlugIn();
		}

		void ClosePlugIn()
		{
			Visible = false;
			Console.WriteLine("PlugIn " + ModuleName + " closed");
		}
	}
}
