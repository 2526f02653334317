// The example host: plays the operator panel's part for RobotData. It loads the plug-in on the
// stand-in model of an installation folder, shows it in a window and carries out host events read
// from standard input, one a line (see README.md).
using System;
using System.Threading;
using System.Windows.Forms;
using BelneVel.KRCModel;
using BelneVel.PlugIn;
using BelneVel.RobotData;

namespace RobotDataHost
{
	static class Program
	{
		/// <summary>
		/// Windows Forms needs the UI thread in a single-threaded apartment; the window, the
		/// plug-in control and every Invoke below depend on it.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			// Exactly one argument is accepted. Any other count prints the usage line and ends the
			// process with exit code 2.
			if (args.Length != 1)
			{
				Console.Error.WriteLine("usage: RobotDataHost <installation folder>");
				Environment.Exit(2);
			}
			KRCModelStub model = new KRCModelStub(args[0]);
			// The plug-in is built with the display and command bar modes declared on its own
			// class attribute, as the panel would build it.
			PlugInPlacementAttribute placement = (PlugInPlacementAttribute)Attribute.GetCustomAttribute(
				typeof(RobotData), typeof(PlugInPlacementAttribute));
			RobotData plugIn = new RobotData(placement.DisplayMode, placement.CommandBarMode);
			// Connect hands the model over first, and NewLanguage follows; Panel.Connect uses the
			// same order.
			plugIn.Connect(model);
			plugIn.NewLanguage();

			Form window = new Form();
			// The title is read after NewLanguage, so it is the text loaded from the language
			// file.
			window.Text = plugIn.Text;
			window.ClientSize = new System.Drawing.Size(420, 420);
			plugIn.Dock = DockStyle.Fill;
			window.Controls.Add(plugIn);
			// Input starts only once the window is shown, because Invoke needs the window's handle
			// to exist.
			window.Shown += delegate
			{
				plugIn.Show(null);
				// Standard input is read on its own thread. Each command is passed to the UI
				// thread with the synchronous Invoke, so commands run one at a time and in order.
				// IsBackground lets the process end while ReadLine still blocks.
				Thread input = new Thread(delegate()
				{
					string line;
					while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
					{
						string command = line.Trim();
						window.Invoke((MethodInvoker)delegate { Execute(model, plugIn, command); });
					}
					// End of input or "quit" closes the window on the UI thread, which makes
					// Application.Run return.
					window.BeginInvoke((MethodInvoker)window.Close);
				});
				input.IsBackground = true;
				input.Start();
			};
			Application.Run(window);
		}

		static void Execute(KRCModelStub model, RobotData plugIn, string line)
		{
			Console.WriteLine("> " + line);
			// The line is split into at most three words, so a "set" value may hold spaces: "set
			// Name MY ROBOT" gives set, Name and "MY ROBOT".
			string[] words = line.Split(new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			bool done = false;
			try
			{
				if (words.Length == 2 && words[0] == "key")
					done = plugIn.PressSoftKey(words[1]);
				else if (words.Length == 2 && words[0] == "answer")
					done = model.Messages.Answer(words[1]);
				else if (words.Length == 2 && words[0] == "command")
					done = plugIn.ExecuteCommand(short.Parse(words[1]));
				else if (words.Length == 2 && words[0] == "user" && (words[1] == "operator" || words[1] == "expert"))
				{
					model.UserMode = (short)(words[1] == "expert" ? UserMode.Expert : UserMode.Operator);
					done = true;
				}
				else if (words.Length == 3 && words[0] == "set")
				{
					model.Robot.KRLVariables[words[1]].RawValue = words[2];
					done = true;
				}
			}
			catch (Exception e)
			{
				// A bad command id, or an unknown variable name, lands here. done stays false, so
				// the line is also reported as not carried out.
				Console.WriteLine(e.GetBaseException().Message);
			}
			// done is also false when a call finds nothing, such as a key missing from the shown
			// bar or no dialog with that button.
			if (!done)
				Console.WriteLine("not carried out: " + line);
		}
	}
}
