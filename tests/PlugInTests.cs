// What a user does with RobotData, driven through the stand-in panel as the example host does.
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BelneVel.KRCModel;
using BelneVel.RobotData;
using Xunit;

namespace RobotDataTests
{
	public class PlugInTests
	{
		// The RDC holds another robot's serial and files than the disk.
		static readonly string[] HardwareChange = { "SerialNumber=654321", "$RobRunTime=9000", "TransformationName=TRAFO_B" };

		/// <summary>
		/// The disk keeps the sample's 123456 robot, while robot.ini's RDC values and the RDC's
		/// files belong to 654321.
		/// </summary>
		static Panel Changed(params string[] ini)
		{
			Panel panel = new Panel(HardwareChange.Concat(ini).ToArray());
			panel.PutOnRdc("654321.pid", "654321.mam");
			return panel;
		}

		[Fact]
		public void ShowsConsistentRobotAndWritesItsFilesToTheRdcOnce()
		{
			using (Panel panel = new Panel().Show())
			{
				// Showing a second time logs PlugInOpened again but writes no more files; the log
				// holds only two WriteProcessOutSuccessful entries.
				panel.Plugin.Show(null);
				Assert.Equal(new[] { "PlugInLoaded", "WriteProcessOutSuccessful", "WriteProcessOutSuccessful", "PlugInOpened", "PlugInOpened" }, panel.Log);
				Assert.Equal(new[] { "123456.mam", "123456.pid" }, panel.RdcFiles);
				Assert.Equal(panel.Disk("123456.pid"), panel.Rdc("123456.pid"));
				// Runtime is shown in hours: 6000 / 60 gives 100.00, and 9000 / 60 gives the
				// 150.00 asserted further down.
				Assert.Equal("100.00", panel.Plugin.ucRuntime.TextRDC);
				Assert.Equal("123456", panel.Plugin.ucSerial.TextRDC);
				Assert.Equal("TRAFO_A", panel.Plugin.ucMada.TextRDC);
				Assert.Equal("ROBOT1", panel.Plugin.ucRobotName.TextRDC);
				Assert.True(panel.Plugin.ucSerial.EqualData && panel.Plugin.ucRuntime.EqualData && panel.Plugin.ucMada.EqualData && panel.Plugin.ucRobotName.EqualData);
				// At operator level the bar holds only these three keys. Expert level adds the two
				// import keys.
				Assert.Equal(new[] { "OK", "Apply", "Cancel" }, panel.Keys);
			}
		}

		[Fact]
		public void NewInstallationIsSeededFromTheRuntime()
		{
			// RuntimeBackUp=-1 marks a new installation. Connecting alone seeds the backup with
			// the live runtime, 7200, and settles in the normal state.
			using (Panel panel = new Panel("RuntimeBackUp=-1", "$RobRunTime=7200").Connect())
			{
				Assert.Equal("7200", panel.Ini("RuntimeBackUp"));
				Assert.IsType<StateNormal>(panel.Plugin.State);
			}
		}

		[Fact]
		public void HardwareChangeAsOperatorShowsBothSidesWithoutDialog()
		{
			using (Panel panel = Changed().Show())
			{
				// An operator gets only the InconsistentData message, with no dialog, and no
				// 123456 file is written to the RDC.
				Assert.Equal(new[] { "InconsistentData" }, panel.Messages);
				Assert.False(panel.Plugin.ucSerial.EqualData);
				Assert.Equal("123456", panel.Plugin.ucSerial.TextKRC);
				Assert.Equal("654321", panel.Plugin.ucSerial.TextRDC);
				Assert.True(panel.Plugin.ucRobotName.Editable);
				Assert.False(panel.Plugin.ucSerial.Editable);
				Assert.DoesNotContain(panel.RdcFiles, f => f.StartsWith("123456"));
			}
		}

		[Fact]
		public void ExpertTakesTheRdcData()
		{
			using (Panel panel = Changed("UserMode=Expert").Show())
			{
				// The expert picks RDC in the first dialog and confirms with OK in the next.
				panel.Answer("RDC", "OK");
				Assert.Equal("654321", panel.Ini("$KR_SERIALNO_CAL"));
				Assert.Equal("9000", panel.Ini("RuntimeBackUp"));
				// The disk's files are now the RDC's copies, as their "rdc" content shows.
				Assert.Equal("rdc 654321.pid", panel.Disk("654321.pid"));
				Assert.Equal("rdc 654321.mam", panel.Disk("654321.mam"));
				Assert.DoesNotContain("InconsistentData", panel.Messages);
				Assert.IsType<StateNormal>(panel.Plugin.State);
				Assert.Equal("150.00", panel.Plugin.ucRuntime.TextRDC);
			}
		}

		[Fact]
		public void ChangeKrcCommandOnTheClosedPlugInReportsDifferingMachineData()
		{
			using (Panel panel = Changed().Show())
			{
				// Cancel closes the plug-in first. The ChangeKRC command still runs and reports
				// that TRAFO_B and TRAFO_A differ.
				panel.Plugin.PressSoftKey("Cancel");
				panel.Plugin.ExecuteCommand((short)Commands.ChangeKRC);
				Assert.Contains("CopyCorrectMadaToHd", panel.Messages);
			}
		}

		[Fact]
		public void ChangeRdcCommandWritesTheDiskDataOrNothingWhenItsFilesAreMissing()
		{
			using (Panel panel = Changed("UserMode=Expert").Show())
			{
				// ChangeRDC writes the disk's side to the RDC: serial, runtime 6000, machine data
				// and both files.
				Assert.True(panel.Plugin.ExecuteCommand((short)Commands.ChangeRDC));
				Assert.Equal("123456", panel.Ini("SerialNumber"));
				Assert.Equal("6000", panel.Ini("$RobRunTime"));
				Assert.Equal("TRAFO_A", panel.Ini("TransformationName"));
				Assert.Equal(new[] { "123456.mam", "123456.pid" }, panel.RdcFiles);
				Assert.Equal(panel.Disk("123456.mam"), panel.Rdc("123456.mam"));
				Assert.IsType<StateNormal>(panel.Plugin.State);
			}
			using (Panel panel = Changed("UserMode=Expert").Show())
			{
				File.Delete(Path.Combine(panel.Folder, "Roboter", "IR_Spec", "123456.mam"));
				panel.Plugin.ExecuteCommand((short)Commands.ChangeRDC);
				// Skip(2) passes over the two messages present after showing. With the disk's MAM
				// file gone, nothing on the RDC changes.
				Assert.Equal(new[] { "SourceFileNotFound", "SerialNoNotChanged" }, panel.Messages.Skip(2));
				Assert.Equal("654321", panel.Ini("SerialNumber"));
				Assert.Equal("9000", panel.Ini("$RobRunTime"));
				Assert.Equal(new[] { "654321.mam", "654321.pid" }, panel.RdcFiles);
			}
		}

		[Fact]
		public void DialogCancelClosesThePlugInOrReturnsToTheChoice()
		{
			using (Panel panel = Changed("UserMode=Expert").Show())
			{
				// Cancel in the step after KRC goes back to the choice dialog and leaves the
				// plug-in open. A second Cancel closes it without writing.
				panel.Answer("KRC", "Cancel");
				Assert.Equal(new[] { "InconsistentData", "HardwareChangeDialog" }, panel.Messages);
				Assert.True(panel.Plugin.Visible);
				panel.Answer("Cancel");
				Assert.False(panel.Plugin.Visible);
				Assert.Equal("654321", panel.Ini("SerialNumber"));
			}
		}

		[Fact]
		public void OfficePcTakesTheDiskValuesAndLeavesTheRdc()
		{
			// OFFICE in $RCV_INFO[] switches to the office state. The disk's values go into
			// robot.ini, but the RDC's files are left alone.
			using (Panel panel = Changed("$RCV_INFO[]=CONTROLLER OFFICE").Show())
			{
				Assert.Contains("OfficePcDetected", panel.Log);
				Assert.IsType<StateOfficePC>(panel.Plugin.State);
				Assert.Equal("123456", panel.Ini("SerialNumber"));
				Assert.Equal("TRAFO_A", panel.Ini("TransformationName"));
				Assert.Equal(new[] { "654321.mam", "654321.pid" }, panel.RdcFiles);
			}
		}

		[Fact]
		public void ApplyWritesANewName()
		{
			using (Panel panel = new Panel().Show())
			{
				panel.Plugin.ucRobotName.TextRDC = "WELDER";
				panel.Plugin.PressSoftKey("Apply");
				Assert.Equal("WELDER", panel.Ini("Name"));
				// The log entry carries the old and the new name as its parameters.
				Assert.Equal(new[] { "ROBOT1", "WELDER" }, panel.Model.LogBook.Entries.Single(l => l.Key == "RobotNameChanged").Parameter);
			}
		}

		[Fact]
		public void ExpertAppliesASerialOnlyWithItsFiles()
		{
			using (Panel panel = new Panel("UserMode=Expert").Show())
			{
				// A new serial is applied only when both of its files are on the disk. 888888 has
				// none, so it is refused and 777777 stays.
				panel.PutOnDisk("777777.pid", "777777.mam");
				panel.Plugin.ucSerial.TextRDC = "777777";
				panel.Plugin.PressSoftKey("Apply");
				Assert.Equal("777777", panel.Ini("SerialNumber"));
				Assert.Equal("777777", panel.Ini("$KR_SERIALNO_CAL"));
				Assert.Equal(new[] { "777777.mam", "777777.pid" }, panel.RdcFiles);
				Assert.Equal("disk 777777.pid", panel.Rdc("777777.pid"));
				Assert.Equal(new[] { "123456", "777777" }, panel.Model.LogBook.Entries.Single(l => l.Key == "SerialNoChanged").Parameter);

				panel.Plugin.ucSerial.TextRDC = "888888";
				panel.Plugin.PressSoftKey("Apply");
				Assert.Equal("SerialNoNotChanged", panel.Messages.Last());
				Assert.Equal("777777", panel.Ini("SerialNumber"));
			}
		}

		[Fact]
		public void ImportThroughTheDialog()
		{
			// Stick mounts a drive, so this test needs root.
			using (Panel panel = new Panel("UserMode=Expert").Show())
			using (Stick stick = new Stick())
			{
				File.WriteAllText(Path.Combine(stick.Folder, "123456.mam"), "stick mam");
				panel.Plugin.PressSoftKey("ImportMAM");
				Assert.Equal(new[] { "OK", "Cancel" }, panel.Keys);
				panel.Plugin.PressSoftKey("OK");
				// OK with no file selected leaves a NoFileSelected message.
				Assert.Equal("NoFileSelected", panel.Messages.Last());

				panel.Plugin.PressSoftKey("ImportMAM");
				TreeViewDir tree = panel.Plugin.ucSelectFile.Controls.OfType<TreeViewDir>().Single();
				// The drive node's text is the mount folder's full path.
				TreeNode drive = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == stick.Folder);
				drive.Expand();
				tree.SelectedNode = (TreeNodeDir)drive.Nodes.Cast<TreeNode>().Single(n => n.Text == "123456.mam");
				panel.Plugin.PressSoftKey("OK");
				Assert.Equal("stick mam", panel.Disk("123456.mam"));
				Assert.Equal("stick mam", panel.Rdc("123456.mam"));
				// The selected file reaches both the disk and the RDC, the file dialog is gone and
				// the main bar is back.
				Assert.Equal(new[] { "CopyfromUsbStick", "WriteProcessOutSuccessful", "WriteProcessInSuccessful" }, panel.Log.Skip(panel.Log.Length - 3));
				Assert.Null(panel.Plugin.ucSelectFile);
				Assert.Contains("ImportPID", panel.Keys);
			}
		}

		[Fact]
		public void UserLevelSwitchesSerialEditingAndImportKeys()
		{
			using (Panel panel = new Panel().Show())
			{
				// Changing the user level through the model updates serial editing and the keys
				// while the plug-in stays open.
				panel.User(UserMode.Expert);
				Assert.True(panel.Plugin.ucSerial.Editable);
				Assert.Equal(new[] { "ImportPID", "ImportMAM", "OK", "Apply", "Cancel" }, panel.Keys);
				panel.User(UserMode.Operator);
				Assert.False(panel.Plugin.ucSerial.Editable);
				Assert.Equal(new[] { "OK", "Apply", "Cancel" }, panel.Keys);
			}
		}

		[Fact]
		public void RuntimeIsBackedUpInStepsOf60AndOnDisposalInTheNormalState()
		{
			// No using block here, because the plug-in is disposed separately before the panel.
			Panel panel = new Panel().Show();
			panel.Model.Robot.KRLVariables["$RobRunTime"].RawValue = "6059";
			// 6059 is less than 60 past the backup of 6000, so the backup stays. 6060 reaches the
			// next step and is stored.
			Assert.Equal("6000", panel.Ini("RuntimeBackUp"));
			panel.Model.Robot.KRLVariables["$RobRunTime"].RawValue = "6060";
			Assert.Equal("6060", panel.Ini("RuntimeBackUp"));
			panel.Model.Robot.RuntimeBackUp = 0;
			// Disposing in the normal state writes the runtime 6060 over the zeroed backup. In the
			// hardware-change state below, disposal leaves 0.
			panel.Plugin.Dispose();
			Assert.Equal("6060", panel.Ini("RuntimeBackUp"));
			panel.Dispose();

			using (panel = Changed().Show())
			{
				panel.Model.Robot.RuntimeBackUp = 0;
				panel.Plugin.Dispose();
				Assert.Equal("0", panel.Ini("RuntimeBackUp"));
			}
		}

		[Fact]
		public void SerialZeroWithoutRdcIsReportedUntilASerialIsSet()
		{
			// A disk-side robot that is not a precision robot, with serial 0, is reported as
			// SerialNoEqualsZero until a serial is applied.
			using (Panel panel = new Panel("$INDIVIDUAL_MAMES=#HD", "IsPrecisionRobot=FALSE", "$KR_SERIALNO_CAL=0", "SerialNumber=0", "UserMode=Expert").Show())
			{
				Assert.Equal(new[] { "SerialNoEqualsZero" }, panel.Messages);
				panel.Plugin.ucSerial.TextRDC = "555555";
				panel.Plugin.PressSoftKey("Apply");
				Assert.Equal("555555", panel.Ini("$KR_SERIALNO_CAL"));
				Assert.DoesNotContain("SerialNoEqualsZero", panel.Messages);
			}
		}

		[Fact]
		public void UpAndDownMoveBetweenNameAndSerial()
		{
			using (Panel panel = new Panel().Show())
			{
				MyTextBox name = panel.Plugin.ucRobotName.textRDC;
				// Down is handled at both levels. At operator level the serial is not editable, so
				// focus stays on the name. At expert level it moves to the serial.
				Assert.True(Press(name, Keys.Down));
				Assert.True(panel.Plugin.ucRobotName.ContainsFocus);
				panel.User(UserMode.Expert);
				Assert.True(Press(name, Keys.Down));
				Assert.True(panel.Plugin.ucSerial.ContainsFocus);
				Assert.True(Press(panel.Plugin.ucSerial.textRDC, Keys.Up));
				Assert.True(panel.Plugin.ucRobotName.ContainsFocus);
			}
		}

		static bool Press(MyTextBox box, Keys key)
		{
			// ProcessDialogKey is protected, so it is called through reflection. DoEvents then
			// lets the focus change take effect.
			bool handled = (bool)typeof(MyTextBox).GetMethod("ProcessDialogKey", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
				.Invoke(box, new object[] { key });
			Application.DoEvents();
			return handled;
		}

		[Fact]
		public void LabelsComeFromTheLanguageFile()
		{
			// Connect alone, without a window, is enough for the language texts to be in place.
			using (Panel panel = new Panel().Connect())
			{
				Assert.Equal("Robot data (RobotData)", panel.Plugin.Text);
				Assert.Equal(new[] { "Serial number", "Operating hours", "Machine data", "Robot name" },
					new[] { panel.Plugin.ucSerial, panel.Plugin.ucRuntime, panel.Plugin.ucMada, panel.Plugin.ucRobotName }.Select(u => u.Controls[0].Text));
				Assert.Equal("RDC", panel.Plugin.ucSerial.Controls[0].Controls.OfType<Label>().Single(l => l.Name == "labelRDC").Text);
			}
		}
	}
}
