// Test helper: plays the operator panel as the example host does, on a fresh installation folder.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BelneVel.KRCModel;
using BelneVel.KRCModel.Messages;
using BelneVel.PlugIn;
using BelneVel.RobotData;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace RobotDataTests
{
	/// <summary>
	/// Each test builds one Panel in its own temporary installation folder and disposes it to
	/// remove that folder. Tests run one at a time, as the assembly attribute sets.
	/// </summary>
	sealed class Panel : IDisposable
	{
		public readonly string Folder = Path.Combine(Path.GetTempPath(), "rdt-" + Guid.NewGuid().ToString("N"));
		public KRCModelStub Model;
		public RobotData Plugin;
		Form window;

		/// <summary>
		/// A copy of the sample installation stubs/krc; each "key=value" given replaces or adds a
		/// robot.ini line.
		/// </summary>
		public Panel(params string[] ini)
		{
			string sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "krc");
			foreach (string file in Directory.GetFiles(sample, "*", SearchOption.AllDirectories))
			{
				// The leading separator is kept, so the sample's relative layout is copied:
				// krc/Roboter/IR_Spec/123456.pid becomes Folder/Roboter/IR_Spec/123456.pid.
				string copy = Folder + file.Substring(sample.Length);
				Directory.CreateDirectory(Path.GetDirectoryName(copy));
				File.Copy(file, copy);
			}
			Directory.CreateDirectory(Path.Combine(Folder, "RDC"));
			List<string> lines = File.ReadAllLines(Path.Combine(Folder, "robot.ini")).ToList();
			foreach (string line in ini)
			{
				// A line is matched by its key and the '=' together, so "SerialNumber=654321"
				// replaces the line starting "SerialNumber=". Later arguments with the same key
				// override earlier ones.
				int index = lines.FindIndex(l => l.StartsWith(line.Substring(0, line.IndexOf('=') + 1)));
				if (index < 0)
					lines.Add(line);
				else
					lines[index] = line;
			}
			File.WriteAllLines(Path.Combine(Folder, "robot.ini"), lines);
			// One plug-in per panel process: a fresh panel starts without its state messages.
			foreach (FieldInfo field in typeof(RobotData).Assembly.GetType("BelneVel.RobotData.MessageHelper")
				.GetFields(BindingFlags.Static | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(MessageData)))
				field.SetValue(null, null);
		}

		/// <summary>
		/// Each file's content names its side and its name, so a test can tell where a copy came
		/// from, such as "rdc 654321.pid" found on the disk.
		/// </summary>
		public void PutOnDisk(params string[] files)
		{
			foreach (string file in files)
				File.WriteAllText(Path.Combine(Folder, "Roboter", "IR_Spec", file), "disk " + file);
		}

		public void PutOnRdc(params string[] files)
		{
			foreach (string file in files)
				File.WriteAllText(Path.Combine(Folder, "RDC", file), "rdc " + file);
		}

		/// <summary>
		/// Connect builds the model and plug-in without a window. The model reads robot.ini here,
		/// so every ini edit must come before this call.
		/// </summary>
		public Panel Connect()
		{
			Model = new KRCModelStub(Folder);
			Plugin = new RobotData(DispMode.Normal, CmdBarMode.Dynamic);
			Plugin.Connect(Model);
			Plugin.NewLanguage();
			return this;
		}

		public Panel Show()
		{
			if (Model == null)
				Connect();
			// The window is built once. A second Show only shows the plug-in again.
			if (window == null)
			{
				window = new Form();
				Plugin.Dock = DockStyle.Fill;
				window.Controls.Add(Plugin);
				window.Show();
			}
			Plugin.Show(null);
			// Pending window messages are handled before the test goes on.
			Application.DoEvents();
			return this;
		}

		public string Ini(string key)
		{
			// First throws when the key is missing. The value is everything after "key=".
			return File.ReadAllLines(Path.Combine(Folder, "robot.ini")).First(l => l.StartsWith(key + "=")).Substring(key.Length + 1);
		}

		public string[] RdcFiles
		{
			// Sorted by name, so tests can compare whole arrays.
			get { return Directory.GetFiles(Path.Combine(Folder, "RDC")).Select(f => Path.GetFileName(f)).OrderBy(f => f).ToArray(); }
		}

		public string Rdc(string file)
		{
			return File.ReadAllText(Path.Combine(Folder, "RDC", file));
		}

		public string Disk(string file)
		{
			string path = Path.Combine(Folder, "Roboter", "IR_Spec", file);
			// A missing disk file gives null, while Rdc throws.
			return File.Exists(path) ? File.ReadAllText(path) : null;
		}

		public string[] Keys
		{
			// Key names come in index order of the shown bar. This throws if no bar has been set.
			get { return Plugin.CurrentSoftKeyBar.Keys.Values.Select(k => k.Name).ToArray(); }
		}

		public string[] Messages
		{
			get { return Model.Messages.Items.Select(m => m.Key).ToArray(); }
		}

		public string[] Log
		{
			get { return Model.LogBook.Entries.Select(l => l.Key).ToArray(); }
		}

		/// <summary>
		/// Buttons are answered in the order given, each one by the newest open dialog that has it.
		/// A test fails at the first button that no dialog offers.
		/// </summary>
		public void Answer(params string[] buttons)
		{
			foreach (string button in buttons)
				if (!Model.Messages.Answer(button))
					throw new InvalidOperationException("no dialog with " + button);
		}

		public void User(UserMode mode)
		{
			// This goes through the model's setter, so robot.ini changes and UserModeChanged is
			// raised.
			Model.UserMode = (short)mode;
		}

		/// <summary>
		/// Disposing the window also disposes the plug-in inside it. Otherwise the plug-in is
		/// disposed on its own, and then the folder is deleted with its contents.
		/// </summary>
		public void Dispose()
		{
			if (window != null)
				window.Dispose();
			else if (Plugin != null)
				Plugin.Dispose();
			Directory.Delete(Folder, true);
		}
	}

	/// <summary>
	/// A USB stick: a folder mounted as its own drive (needs root), so the import tree lists it.
	/// </summary>
	sealed class Stick : IDisposable
	{
		public readonly string Folder = Path.Combine(Path.GetTempPath(), "rdt-stick-" + Guid.NewGuid().ToString("N"));

		public Stick()
		{
			Directory.CreateDirectory(Folder);
			// A tmpfs mount turns the folder into its own drive. Run throws on any non-zero exit
			// code, for example without root.
			Run("mount", "-t tmpfs /dev/rdt-stick " + Folder);
		}

		static void Run(string command, string arguments)
		{
			Process process = Process.Start(new ProcessStartInfo(command, arguments) { UseShellExecute = false });
			process.WaitForExit();
			if (process.ExitCode != 0)
				throw new InvalidOperationException(command + " " + arguments + " failed");
		}

		public void Dispose()
		{
			// Unmounting first empties the folder, so the non-recursive delete can remove it.
			Run("umount", Folder);
			Directory.Delete(Folder);
		}
	}
}
