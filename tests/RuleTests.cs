// The rules that the plug-in rests on, where a slip would go unseen in PlugInTests.
using System.IO;
using System.Linq;
using BelneVel.KRCModel.Robot.Variables;
using BelneVel.RobotData;
using Xunit;

namespace RobotDataTests
{
	public class RuleTests
	{
		[Theory]
		[InlineData("6060", false)]
		[InlineData("6061", true)]
		[InlineData("5939", true)]
		public void HardwareChangeNeedsARuntimeDriftOfMoreThan60(string runtime, bool changed)
		{
			using (Panel panel = new Panel("$RobRunTime=" + runtime).Connect())
				Assert.Equal(changed, panel.Plugin.IsHardwareChange);
		}

		/// <summary>
		/// A leading space breaks IsMamOnRDC but not IsWithRDC, and letter case changes neither
		/// flag.
		/// </summary>
		[Theory]
		[InlineData("#RDC", true, true)]
		[InlineData(" #Rdc", true, false)]
		[InlineData("#rdc", true, true)]
		[InlineData(" #hd ", false, false)]
		[InlineData("#HDX", true, false)]
		public void WithRdcIsTrimmedAndMamOnRdcIsExact(string mames, bool withRdc, bool mamOnRdc)
		{
			using (Panel panel = new Panel("$INDIVIDUAL_MAMES=" + mames).Connect())
			{
				Assert.Equal(withRdc, panel.Plugin.IsWithRDC);
				Assert.Equal(mamOnRdc, panel.Plugin.IsMamOnRDC);
			}
		}

		/// <summary>
		/// The last slot alone varies, so 13579.001 against 13579 shows that all four slots must
		/// match exactly, with no rounding.
		/// </summary>
		[Theory]
		[InlineData("TRUE", "13579", true)]
		[InlineData("FALSE", "13579", false)]
		[InlineData("TRUE", "13579.001", false)]
		public void XPidNeedsTheCustomModelAndAllFourSlots(string custom, string last, bool xpid)
		{
			using (Panel panel = new Panel("$USE_CUSTOM_MODEL=" + custom, "$DYN_DAT[344]=13579", "$DYN_DAT[345]=13579",
				"$DYN_DAT[346]=13579", "$DYN_DAT[347]=" + last).Connect())
			{
				Assert.Equal(xpid, panel.Plugin.IsXPid);
				// IsXPid also picks the RDC file extension, .xml when set and .pid otherwise.
				Assert.Equal(xpid ? "123456.xml" : "123456.pid", panel.Plugin.pid.RDCFileName("123456"));
			}
		}

		/// <summary>
		/// A controller that answers in lower case.
		/// </summary>
		class LowerCaseController : KRLVariables
		{
			/// <summary>
			/// Lower-cases every answer from the base controller, so the tests below can check
			/// which replies depend on exact case.
			/// </summary>
			public LowerCaseController(string folder) : base(folder) { }

			public override string ShowExpression(string expression)
			{
				return base.ShowExpression(expression).ToLower();
			}
		}

		[Fact]
		public void PidAnswersOneWhileMamAnswersSuccessInAnyCase()
		{
			using (Panel panel = new Panel("IsPrecisionRobot=FALSE"))
			{
				panel.PutOnRdc("123456.pid", "123456.mam");
				panel.Connect();
				// Swapped in only after Connect, so connecting still sees the unchanged answers.
				panel.Model.Robot.KRLVariables = new LowerCaseController(panel.Folder);
				Assert.True(panel.Plugin.pid.IsFileOnRDC());
				Assert.True(panel.Plugin.mam.IsFileOnRDC());
				// Copies count only with the exact success text.
				Assert.False(panel.Plugin.mam.CopyFromHdToRDC("123456"));
				// The pid copy is expected to succeed even with lower-cased answers, unlike the
				// mam copy above.
				Assert.True(panel.Plugin.pid.CopyFromHdToRDC("123456"));
				File.Delete(Path.Combine(panel.Folder, "RDC", "123456.pid"));
				Assert.False(panel.Plugin.pid.IsFileOnRDC());
				// Once the RDC copy is deleted, copying back to disk is expected to fail and to
				// log WriteProcessInNotOnRdc as the last message.
				Assert.False(panel.Plugin.pid.CopyFromRDCToHd("123456"));
				Assert.Equal("WriteProcessInNotOnRdc", panel.Messages.Last());
			}
		}

		[Fact]
		public void ImportTakesOnlyFilesWithTheExtension()
		{
			using (Panel panel = new Panel().Connect())
			{
				string stick = Path.Combine(panel.Folder, "stick");
				Directory.CreateDirectory(stick);
				File.WriteAllText(Path.Combine(stick, "777777.txt"), "text");
				File.WriteAllText(Path.Combine(stick, "777777.PID"), "upper case pid");
				// A .txt file is refused with NoFileSelected and nothing lands on disk.
				panel.Plugin.pid.Import(Path.Combine(stick, "777777.txt"));
				Assert.Equal("NoFileSelected", panel.Messages.Last());
				Assert.Null(panel.Disk("777777.pid"));
				// The upper-case .PID is accepted, and the file is expected under a lower-case
				// .pid name on both disk and RDC.
				panel.Plugin.pid.Import(Path.Combine(stick, "777777.PID"));
				Assert.Equal("upper case pid", panel.Disk("777777.pid"));
				Assert.Equal("upper case pid", panel.Rdc("777777.pid"));
			}
		}
	}
}
