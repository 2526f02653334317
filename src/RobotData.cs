/*
 * Shows a panel that compares the serial number, runtime and transformation name the robot reports
 * with the calibration-side values, and lets the user choose which side wins. OnConnection stores
 * the robot service, builds the PID and MAM file handlers and the soft-key bars, and then SetState
 * picks StateOfficePC, StateHwChange or StateNormal. Commands, Show and Apply are passed on to
 * whatever object sits in State, and the states may replace it themselves. The static robot field
 * must be set before any state is built, because StateBase copies it. While set-info runs, a
 * handler on $RobRunTime copies runtime changes of 60 or more into RunTime and the robot's backup.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using BelneVel.KRCModel; 
using BelneVel.KRCModel.Commands;
using BelneVel.KRCModel.Robot;
using BelneVel.KRCModel.Robot.Variables;
using BelneVel.KRCModel.Messages;
using BelneVel.KRCModel.LogBook;
using BelneVel.PlugIn;
using Microsoft.Win32;
using System.IO;

namespace BelneVel.RobotData
{
	/// <summary>
	/// Plug-in that shows and reconciles the robot data of the controller and the RDC.
	/// </summary>
	[PlugInQuality(PlugInRole.None, LoadingType=PlugInLoadingType.Boot, CanUnLoad=false)]
	[PlugInPlacement(DispPlacement.Nav_Service, DisplayMode=DispMode.Normal|DispMode.LargeLayout, CommandBarMode=CmdBarMode.Dynamic)]
	public class RobotData : PlugInBase, IPlugIn
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Fields

		/// <summary>
		/// Button ids that the main bars send to the "HMI" target, unlike the Commands values that
		/// go to "RobotData" and are mapped in the constructor.
		/// </summary>
		const short HmiCommandOK = 5001;
		const short HmiCommandCancel = 5002;
		const short HmiCommandApply = 5003;

		public UCData ucRobotName;
		public UCData ucSerial;
		public UCData ucRuntime;
		public UCData ucMada;
		public UCSelectFile ucSelectFile;

		/// <summary>
		/// Built in OnConnection. curFileHandler points at one of them only while an import dialog
		/// is open, and OnAccept and OnApply test it to tell import mode apart.
		/// </summary>
		public PidFileHandler pid;
		public MamFileHandler mam;
		RDCFileHandlerBase curFileHandler;

		public bool DataWrittenToRdc;
		/// <summary>
		/// Replaced by SetState and by the state classes themselves, so read it again after calling
		/// into it.
		/// </summary>
		public StateBase State;

		/// <summary>
		/// Kept only while set-info runs, so that StopSetInfo unsubscribes from the same variable
		/// instance.
		/// </summary>
		VariableInfo viRobotRunTime;
		/// <summary>
		/// Static so that each StateBase constructor can copy it. Set in OnConnection from the
		/// model's IRobot service.
		/// </summary>
		static internal IRobot robot;
		int runTime;
		bool isSetInfoRunning;

		SoftKeyBar skbImport;
		SoftKeyBar skbMain;
		SoftKeyBar skbMainImport;
		#endregion

		public RobotData(DispMode DispMode, CmdBarMode CommandBarMode) : base(DispMode, CommandBarMode)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Routes the plug-in's own command ids, which soft keys send with the "RobotData"
			// target, to their handlers.
			SetCommandMap(
				new CommandItem[]
				{
					new CommandItem((short)Commands.ChangeRDC, new CommandItem.CommandDelegate(OnChangeRDC)),
					new CommandItem((short)Commands.ChangeKRC, new CommandItem.CommandDelegate(OnChangeKRC)),
					new CommandItem((short)Commands.ImportPid, new CommandItem.CommandDelegate(OnImportPID)),
					new CommandItem((short)Commands.ImportMam, new CommandItem.CommandDelegate(OnImportMAM)),
					new CommandItem((short)Commands.OK, new CommandItem.CommandDelegate(OnImportOk)),
					new CommandItem((short)Commands.Cancel, new CommandItem.CommandDelegate(OnImportCancel))
				});

			this.viRobotRunTime = null;
			this.RunTime = 0;
		}

		protected override void OnConnection()
		{
			base.OnConnection ();

			MessageHelper.krcModel = krcModel;
			MessageHelper.WriteLog(Messages.PlugInLoaded);
			// Must come before the handlers, bars and states are built, since their creation reads
			// robot.
			robot = (IRobot)krcModel.GetService(typeof(IRobot));

			pid = new PidFileHandler(this);
			mam = new MamFileHandler(this);
			DataWrittenToRdc = false;

			CreateSoftKeyBarMain();
			// Whether this bar has import buttons is decided from IsWithRDC and IsMamOnRDC at this
			// moment only.
			CreateSoftKeyBarMainImport();
			CreateSoftKeyBarImport();

			// Runs before SetState, so an unset backup is seeded from the runtime and a fresh
			// installation does not show up as a runtime mismatch.
			CheckNewInstallation();
			SetState();
		}

		/// <summary>
		/// Experts may edit the serial number and get the import keys, other users get neither.
		/// Subscribed in Show and removed on accept, cancel and disconnection.
		/// </summary>
		void OnUserModeChanged(object sender, EventArgs e)
		{
			if (IsExpertUser)
			{
				ucSerial.Editable = true;
				SetSoftKeyBarMainImport();
			}
			else
			{
				ucSerial.Editable = false;
				SetSoftKeyBarMain();
			}
		}

		protected override void OnDisconnection()
		{
			krcModel.UserModeChanged -= new EventHandler(this.OnUserModeChanged);

			// Each step has its own try, so a failure does not skip the runtime write or
			// base.OnDisconnection.
			try
			{
				this.StopSetInfo();
			}
			catch
			{
				// nothing to do
			}
			try
			{
				// StateHwChange ignores this call, so a mismatch state persists nothing.
				State.SetRegistryRunTime(this.RunTime);
			}
			catch
			{}
			base.OnDisconnection();
		}


		void CheckNewInstallation()
		{
			// A negative backup counts as unset. A failing write is ignored so that connection
			// goes on.
			if (robot.RuntimeBackUp < 0)
			{
				try
				{
					robot.RuntimeBackUp = robot.Runtime;
				}
				catch
				{}
			}
		}

		public void SetState()
		{
			// An office PC wins over a hardware change. Building StateHwChange reports the
			// inconsistency again on every call with mismatching data.
			if(this.IsOfficePC)
				State = new StateOfficePC(this);
			else if(this.IsHardwareChange)
				State = new StateHwChange(this);
			else
				State = new StateNormal(this);
		}
	
		#region Is...
		public bool IsCustomerVW
		{
			get
			{
				try
				{
					// Any missing key or value throws and yields false. Only an exact match of the
					// Customer value gives true.
					RegistryKey rk = Registry.LocalMachine.OpenSubKey("SOFTWARE").OpenSubKey("LANDALIA Roboter GmbH", true).CreateSubKey("Version");

					String customer = rk.GetValue("Customer").ToString();
					if(customer=="MELLETOR")
						return true;
					else
						return false;
				}
				catch
				{
					return false;
				}
			}
		}

		public bool IsWrongKernelSystem
		{
			get
			{
				try
				{
					// If the lookup throws, the kernel is taken to lack this function.
					VariableInfo test = robot.KRLVariables["checkpidonrdc()"];
					return false;
				}
				catch
				{
					return true;
				}
			}
		}

		public bool IsOfficePC
		{
			get
			{
				// Case-insensitive substring test. Nothing here catches, so a failed read reaches
				// the caller.
				string rcvInfo = robot.KRLVariables["$RCV_INFO[]"].RawValue.ToString();
				if (rcvInfo.ToUpper().IndexOf("OFFICE") >= 0)
					return true;
				else
					return false;
			}
		}

		public bool IsHardwareChange
		{
			get
			{
				// Side effect: RunTime is reloaded from the backup first. Example: runtime 1000
				// against a backup of 930 differs by 70 and counts as a change, while 1060 against
				// 1000 does not.
				this.RunTime = robot.RuntimeBackUp;
				if (IsWithRDC && (robot.SerialNumber != SerialNumberCalFile 
					|| robot.TransformationName.ToUpper() != robot.TransformationNameMADA.ToUpper()
					|| Math.Abs(robot.Runtime - this.RunTime) > 60))
						return true;
				else
					return false;
			}
		}

		public string IrSpecPath
		{
			get {return Path.Combine(krcModel.SystemInstallationPath, "Roboter\\IR_Spec");}
		}

		public string SoftKeyBar
		{
			set { SetSoftKeyBar(value);}
		}

		public bool IsExpertUser
		{
			get
			{
				// Compared by numeric order, so any level from Expert up counts.
				if (krcModel.UserMode >= (short)UserMode.Expert) 
					return true;
				else
					return false;
			}
		}

		public int RunTime
		{
			get {return this.runTime; }
			set {this.runTime = value;}
		}

		public bool IsSetInfoRunning
		{
			get {return this.isSetInfoRunning;}
		}

		public bool IsSuppressWritePidToHD
		{
			get
			{
				// An optional DWORD switch: a missing key or value means false, and only 1 means
				// true. The unboxing cast throws if the value has another type.
				RegistryKey rk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\LANDALIA Roboter GmbH\\RobotData");
				if (rk == null)
					return false;
				Object res = rk.GetValue("SuppressWritePidToHD");
				if (res == null)
					return false;
				if ((int)res == 1)
					return true;
				return false;
			}
		}

		public bool IsSuppressWriteToRdc
		{
			get
			{
				// Same lookup as IsSuppressWritePidToHD, for SuppressWriteToRdc.
				RegistryKey rk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\LANDALIA Roboter GmbH\\RobotData");
				if (rk == null)
					return false;
				Object res = rk.GetValue("SuppressWriteToRdc");
				if (res == null)
					return false;
				if ((int)res == 1)
					return true;
				return false;
			}
		}

		public string SerialNumberCalFile
		{
			get
			{
				return robot.KRLVariables["$KR_SERIALNO_CAL"].RawValue.ToString();
			}
			set
			{
				robot.KRLVariables["$KR_SERIALNO_CAL"].RawValue = value;
			}
		}

		public bool IsWithRDC
		{
			get
			{
				string mamIntern = robot.KRLVariables["$INDIVIDUAL_MAMES"].RawValue.ToString();

				// Any value other than "#hd" (trimmed, any case) counts as having an RDC,
				// including "#rdc".
				if (mamIntern.Trim().ToLower() != "#hd")
					return true;
				
				else
					return false;
			}
		}

		public bool IsXPid
		{
			get
			{
				// True only if the custom model is on and all four $DYN_DAT entries match the
				// marker within 1e-10. The first mismatch returns false. This picks xml over pid
				// files in the import dialog.
				bool useCustomModel = robot.KRLVariables["$USE_CUSTOM_MODEL"].ConvertToBoolean(false);
				if (!useCustomModel)
					return false;

				double trigger = 13579;
				double precision = Math.Pow(10, -10);

				double val = robot.KRLVariables["$DYN_DAT[344]"].ConvertToDouble(false);
				if (Math.Abs(val - trigger) > precision)
					return false;

				val = robot.KRLVariables["$DYN_DAT[345]"].ConvertToDouble(false);
				if (Math.Abs(val - trigger) > precision)
					return false;

				val = robot.KRLVariables["$DYN_DAT[346]"].ConvertToDouble(false);
				if (Math.Abs(val - trigger) > precision)
					return false;

				val = robot.KRLVariables["$DYN_DAT[347]"].ConvertToDouble(false);
				if (Math.Abs(val - trigger) > precision)
					return false;

				return true;
			}
		}

		public bool IsMamOnRDC
		{
			get
			{
				string mamIntern = robot.KRLVariables["$INDIVIDUAL_MAMES"].RawValue.ToString();

				// Unlike IsWithRDC this does not trim, so "#rdc" with spaces around it gives
				// false.
				if (mamIntern.ToLower() == "#rdc")
					return true;
				
				else
					return false;
			}
		}

		#endregion


		protected override void OnNewLanguage()
		{
			base.OnNewLanguage ();

			this.Text = krcModel.Language.GetLanguageString(((IPlugIn)this).ModuleName, "keyRobotData") + " (" + ((IPlugIn)this).ModuleName + ")";
			ucRobotName.OnNewLanguage(krcModel, "keyRobotName");
			ucSerial.OnNewLanguage(krcModel, "keySerialNumber");
			ucRuntime.OnNewLanguage(krcModel, "keyRuntime");
			ucMada.OnNewLanguage(krcModel, "keyMada");
		}

		/// <summary>
		/// Subscribes on every show, and each accept, cancel or disconnect removes one
		/// subscription. State is worked out again because the data may have changed while the
		/// panel was hidden.
		/// </summary>
		public override void Show(object[] parameter)
		{
			base.Show (parameter);
			MessageHelper.WriteLog(Messages.PlugInOpened);
			krcModel.UserModeChanged += new EventHandler(this.OnUserModeChanged);
			this.SetState();
			State.DoShow();
			ucRobotName.textRDC.Focus();
		}

		void ShowImportPidDialog()
		{
			// The dialog lists files for the calibration serial number. It covers the panel until
			// CleanUCSelect disposes it.
			if (IsXPid)
				ucSelectFile = new UCSelectFile(this.SerialNumberCalFile, "xml");
			else
				ucSelectFile = new UCSelectFile(this.SerialNumberCalFile, "pid");
			ucSelectFile.Dock = System.Windows.Forms.DockStyle.Fill;
			ucSelectFile.Name = "SelectPIDFile";
			ucSelectFile.Visible = true;
			ucSelectFile.FileSysWatcherActive = true;
			ucSelectFile.RefreshAll();
			this.Controls.Add(ucSelectFile);
			this.SetSoftKeyBarImport();
			ucSelectFile.BringToFront();
			ucSelectFile.Select();
			ucSelectFile.Focus();
		}

		void ShowImportMamDialog()
		{
			// Same as the PID dialog, but always for mam files.
			ucSelectFile = new UCSelectFile(this.SerialNumberCalFile, "mam");
			ucSelectFile.Dock = System.Windows.Forms.DockStyle.Fill;
			ucSelectFile.Name = "SelectMAMFile";
			ucSelectFile.Visible = true;
			ucSelectFile.FileSysWatcherActive = true;
			ucSelectFile.RefreshAll();
			this.Controls.Add(ucSelectFile);
			this.SetSoftKeyBarImport();
			ucSelectFile.BringToFront();
			ucSelectFile.Select();
			ucSelectFile.Focus();
		}

		void CleanUCSelect()
		{
			if(ucSelectFile != null)
			{
				ucSelectFile.Hide();
				ucSelectFile.Dispose();
				ucSelectFile = null;
			}
			// Clearing curFileHandler ends import mode. The plain main bar comes back even for
			// experts, until the next SetPlugInAppearance or mode change.
			curFileHandler = null;
			this.SetSoftKeyBarMain();
			this.Focus();
		}


		public void MoveUserControls()
		{
			this.SuspendLayout();
			try
			{
				// Stacks the rows in order serial, runtime, MADA, name. With the designer height
				// of 64 they land at y 16, 80, 144 and 208.
				ucSerial.Location = new Point(0, 16);
				ucRuntime.Location = new Point(0, ucSerial.Location.Y + ucSerial.Height);
				ucMada.Location = new Point(0, ucRuntime.Location.Y + ucRuntime.Height);
				ucRobotName.Location = new Point(0, ucMada.Location.Y + ucMada.Height);
			}
			finally
			{
				this.ResumeLayout();
			}
		}

		#region SetInfo
		public void StartSetInfo()
		{	// subscribe to changed event
			// The flag stops a second handler from being added.
			if (!this.IsSetInfoRunning)
			{
				viRobotRunTime = robot.KRLVariables["$RobRunTime"];
				viRobotRunTime.Changed += new EventHandler(RobRunTimeChanged);
				this.isSetInfoRunning = true;
			}
		}

		public void StopSetInfo()
		{	// call only, if set info is running
			if (this.IsSetInfoRunning && viRobotRunTime != null)
			{
				// A new delegate for the same method matches the one added in StartSetInfo, so the
				// handler is removed.
				viRobotRunTime.Changed -= new EventHandler(RobRunTimeChanged);
				this.viRobotRunTime = null;
				this.isSetInfoRunning = false;
			}
		}

		public void RobRunTimeChanged(Object sender, EventArgs e)
		{
			try
			{
				VariableInfo vi = (VariableInfo) sender;
				int newRuntime = int.Parse ((string) vi.RawValue);

				// Small ticks do not write the backup. With RunTime 1000, a value of 1059 is
				// ignored and 1060 is stored. Values that fail to parse are swallowed.
				if (Math.Abs(newRuntime - this.RunTime) >= 60)
				{
					this.RunTime = newRuntime;
					robot.RuntimeBackUp = newRuntime;
				}
			}
			catch
			{
			}
		}
		#endregion

		#region SoftKeyBar

		private void CreateSoftKeyBarImport()
		{
			skbImport = new SoftKeyBar("RobotData", "skImport");
			// Sends OK and Cancel to OnImportOk and OnImportCancel, which close the file dialog.
			skbImport.SetButton((int)SoftKeyBarItem.Button6, "OK", (short)Commands.OK, "", "RobotData");
			skbImport.SetButton((int)SoftKeyBarItem.Button7, "Cancel", (short)Commands.Cancel, "", "RobotData");
		}

		internal void SetSoftKeyBarImport()
		{
			this.SetSoftKeyBar(this.skbImport);
		}

		internal void CreateSoftKeyBarMain()
		{
			skbMain = new SoftKeyBar("RobotData", "skMain");
			skbMain.SetButton((int)SoftKeyBarItem.Button5, "OK", HmiCommandOK, "", "HMI");
			skbMain.SetButton((int)SoftKeyBarItem.Button6, "Apply", HmiCommandApply, "", "HMI");
			skbMain.SetButton((int)SoftKeyBarItem.Button7, "Cancel", HmiCommandCancel, "", "HMI");
		}
		internal void SetSoftKeyBarMain()
		{
			this.SetSoftKeyBar(this.skbMain);
		}

		internal void CreateSoftKeyBarMainImport()
		{
			skbMainImport = new SoftKeyBar("RobotData", "skMainImport");
			// PID import needs an RDC, and MAM import needs the MAM to be on the RDC.
			if (IsWithRDC)
				skbMainImport.SetButton((int)SoftKeyBarItem.Button1, "ImportPID", (short)Commands.ImportPid, "", "RobotData");
			if (IsMamOnRDC)
				skbMainImport.SetButton((int)SoftKeyBarItem.Button2, "ImportMAM", (short)Commands.ImportMam, "", "RobotData");
			skbMainImport.SetButton((int)SoftKeyBarItem.Button5, "OK", HmiCommandOK, "", "HMI");
			skbMainImport.SetButton((int)SoftKeyBarItem.Button6, "Apply", HmiCommandApply, "", "HMI");
			skbMainImport.SetButton((int)SoftKeyBarItem.Button7, "Cancel", HmiCommandCancel, "", "HMI");
		}
		internal void SetSoftKeyBarMainImport()
		{
			this.SetSoftKeyBar(this.skbMainImport);
		}
		#endregion

		#region Events
		void OnChangeRDC(object[] args)
		{
			// The state may replace State during this call.
			State.DoChangeRDC();
		}

		void OnChangeKRC(object[] args)
		{
			State.DoChangeKRC();
		}

		void OnImportPID(object[] args)
		{
			// Set before the dialog opens, so that OnImportOk knows which file type to import.
			curFileHandler = pid;
			ShowImportPidDialog();
		}

		void OnImportMAM(object[] args)
		{
			curFileHandler = mam;
			ShowImportMamDialog();
		}

		void OnImportOk(object[] args)
		{
			// With no handler set, OK only closes the dialog. Afterwards the state is worked out
			// again because the import may create or resolve a mismatch.
			if(curFileHandler != null)
				curFileHandler.Import(ucSelectFile.filePath);
			CleanUCSelect();
			SetState();
			State.DoShow();
		}

		void OnImportCancel(object[] args)
		{
			CleanUCSelect();
			SetState();
			State.DoShow();
		}
		
		#endregion

		#region OnXyz

		protected override void OnAccept()
		{
			// During an import the host's OK finishes the import and keeps the panel open.
			// Otherwise the subscription is dropped and the base accept runs.
			if (curFileHandler != null)
				this.OnApply();
			else
			{
				krcModel.UserModeChanged -= new EventHandler(OnUserModeChanged);
				base.OnAccept ();
			}
		}

		protected override void OnApply()
		{
			// An import takes precedence over applying name and serial edits.
			if (curFileHandler != null)
				this.OnImportOk(null);
			else
				State.DoApply();
			base.OnApply ();
		}

		protected override void OnCancel()
		{
			// Cancel also discards any open import dialog.
			this.CleanUCSelect();
			krcModel.UserModeChanged -= new EventHandler(OnUserModeChanged);
			base.OnCancel ();
		}

		public void DoCancel()
		{
			// Public so that states can close the plug-in from a dialog answer.
			this.OnCancel();
		}
		#endregion

		#region Component Designer generated code
	
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				// trigger on disconnect to make this available even in debug mode
				this.OnDisconnection();

				if(components != null)
				{
					components.Dispose();
				}

			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ucRuntime = new UCData(this);
			this.ucMada = new UCData(this);
			this.ucSerial = new UCData(this);
			this.ucRobotName = new UCData(this);
			this.SuspendLayout();
			// 
			// ucRuntime
			// 
			this.ucRuntime.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.ucRuntime.Editable = false;
			this.ucRuntime.EqualData = false;
			this.ucRuntime.Location = new System.Drawing.Point(0, 80);
			this.ucRuntime.Name = "ucRuntime";
			this.ucRuntime.Size = new System.Drawing.Size(192, 64);
			this.ucRuntime.TabIndex = 2;
			this.ucRuntime.TextKRC = "";
			this.ucRuntime.TextRDC = "";
			// 
			// ucMada
			// 
			this.ucMada.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.ucMada.Editable = false;
			this.ucMada.EqualData = false;
			this.ucMada.Location = new System.Drawing.Point(0, 144);
			this.ucMada.Name = "ucMada";
			this.ucMada.Size = new System.Drawing.Size(192, 64);
			this.ucMada.TabIndex = 3;
			this.ucMada.TextKRC = "";
			this.ucMada.TextRDC = "";
			// 
			// ucSerial
			// 
			this.ucSerial.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.ucSerial.Editable = false;
			this.ucSerial.EqualData = false;
			this.ucSerial.Location = new System.Drawing.Point(0, 16);
			this.ucSerial.Name = "ucSerial";
			this.ucSerial.Size = new System.Drawing.Size(192, 64);
			this.ucSerial.TabIndex = 1;
			this.ucSerial.TextKRC = "";
			this.ucSerial.TextRDC = "";
			// 
			// ucRobotName
			// 
			this.ucRobotName.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.ucRobotName.Editable = false;
			this.ucRobotName.EqualData = false;
			this.ucRobotName.Location = new System.Drawing.Point(0, 208);
			this.ucRobotName.Name = "ucRobotName";
			this.ucRobotName.Size = new System.Drawing.Size(192, 64);
			this.ucRobotName.TabIndex = 0;
			this.ucRobotName.TextKRC = "";
			this.ucRobotName.TextRDC = "";
			// 
			// RobotData
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																																this.ucRobotName,
																																this.ucSerial,
																																this.ucMada,
																																this.ucRuntime});
			this.Name = "RobotData";
			this.Size = new System.Drawing.Size(208, 336);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
