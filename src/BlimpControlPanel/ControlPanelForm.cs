/*
 * Connects to a serial device that sends GPS lines and echoes motor commands, then shows what it
 * reads and sends what the motor panel asks for. On connect, a read thread and a send thread each
 * take the open port and loop until it closes. The read thread reads one line at a time. It
 * matches an echo of the pending command, which wakes the send thread through ewh. It then hands
 * every line to the UI thread, which lists it, checks its checksum, parses NMEA sentences or bare
 * values into the display, moves the map view and may log the line. The send thread drains
 * writeQueue, which motorControl1's writeCommand event fills under a lock, and it retries each
 * command until its echo arrives. Load must run before the first line arrives, because it creates
 * latLongAltArray and the log writer, and OnFormClosed closes that writer after OnClosing has shut
 * the port.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.IO.Ports;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using EARTHLib;

namespace BlimpControlPanel
{
	public class controlPanelForm : Form
	{
		#region Designer controls
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.IO.Ports.SerialPort serialPort1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.ListBox lbData;
		private ParameterControl pcLongitude;
		private ParameterControl pcLatitude;
		private ParameterControl pcHeading;
		private ParameterControl pcAltitude;
		private ParameterControl pcSpeed;
		private System.Windows.Forms.GroupBox gbGPSData;
		private System.Windows.Forms.GroupBox gbGPSInfo;
		private ParameterControl pcSatellites;
		private ParameterControl pcDataValid;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton tsbtnConnect;
		private System.Windows.Forms.ToolStripButton tsbtnSetup;
		private System.Windows.Forms.ToolStripButton tsbtnSave;
		private System.Windows.Forms.ToolStripButton tsbtnAbout;
		private System.Windows.Forms.ToolStripButton tsbtnClear;
		private System.Windows.Forms.ToolTip toolTip1;
		private ParameterControl pcDate;
		private ParameterControl pcTime;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton tsbtnLogGPSData;
		private System.Windows.Forms.Panel panelGoogleEarth;
		private ParameterControl pcNorthSouth;
		private ParameterControl pcEastWest;
		private System.Windows.Forms.CheckBox cbPauseData;
		private System.Windows.Forms.ToolStripLabel tslConvertNMEA;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tpGoogleEarth;
		private System.Windows.Forms.TabPage tpControls;
		private MotorControl motorControl1;
		private PolyMonControls.RadialGauge rgSpeed;
		private PolyMonControls.BarGauge bgAltitude;
		private PolyMonControls.RadialGauge rgHeading;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Label lblSpeed;
		private System.Windows.Forms.Label lblHeading;
		#endregion

		#region Data, queues and Google Earth objects
		/// <summary>
		/// Rows of "date, time, longitude, latitude, altitude" text added by LogGPSData and written
		/// out by SaveKMLData; created in the Load handler.
		/// </summary>
		private ArrayList latLongAltArray;
		/// <summary>
		/// Created in the constructor from the form's handle and the panel size, then hosted inside
		/// panelGoogleEarth.
		/// </summary>
		private googleEarthControl geCntrl;
		protected Queue<string> messageQueue;
		private ApplicationGEClass ageClass;
		/// <summary>
		/// Auto-reset signal between the threads: the read thread sets it when a line equals the
		/// pending command, and WriteSerialPort waits on it after each write.
		/// </summary>
		private EventWaitHandle ewh;
		/// <summary>
		/// Commands raised by motorControl1, enqueued on the UI thread and dequeued on the send
		/// thread, each under a lock on the queue itself.
		/// </summary>
		private Queue<string> writeQueue;
		#endregion

		#region Threading, traffic control and controls    
		/// <summary>
		/// Runs serialPortReadThread; sendPortThread runs sendPortWriteThread, and OnClosing aborts
		/// and joins both.
		/// </summary>
		Thread serialPortThread = null;
		Thread sendPortThread = null;
		Thread readPortThread = null;
		#endregion
		
		#region Serial Port variables and delegates
		/// <summary>
		/// Order in which bare (comma-free) values arrive; HandleNonCommaSeperatedData steps
		/// lastReceivedIndex through 0 to 8 and back to 0.
		/// </summary>
		private const int DATA_VALID_INDEX = 0;
		private const int DATA_SATELLITES_INDEX = 1;
		private const int DATA_TIME_INDEX = 2;
		private const int DATA_DATE_INDEX = 3;
		private const int DATA_LATITUDE_INDEX = 4;
		private const int DATA_LONGITUDE_INDEX = 5;
		private const int DATA_ALTITUDE_INDEX = 6;
		private const int DATA_SPEED_INDEX = 7;
		private const int DATA_HEADING_INDEX = 8;
		/// <summary>
		/// Text of the command awaiting its echo; an empty string means nothing is pending. The
		/// send thread writes it and the read thread reads and clears it.
		/// </summary>
		private string lastCommandSent = "";
		/// <summary>
		/// -1 means no time value has been seen since the last connect or disconnect, and bare
		/// values are ignored until one arrives.
		/// </summary>
		private int lastReceivedIndex = -1;
		/// <summary>
		/// Log files are created in the user's Documents folder with names that begin with gpsLog.
		/// </summary>
		private string filenamebase = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "gpsLog");
		private string currentFilename = "";
		/// <summary>
		/// Log writer opened by OpenLogFile in the Load handler and closed by CloseLogFile in
		/// OnFormClosed; null when closed.
		/// </summary>
		private StreamWriter sw = null;
		/// <summary>
		/// Signature used to marshal a received line onto the UI thread through Invoke.
		/// </summary>
		private delegate void UpdateDataCallBack(String newline);
		#endregion

		#region Google Earth Variables
		IContainer components = null;
		readonly IntPtr HWND_TOP = new IntPtr(0);
		static readonly uint SWP_SHOWWINDOW = 0x0040;
		/// <summary>
		/// Number of GGA fixes with a numeric altitude since the current connection opened.
		/// </summary>
		private ulong fixCount = 0;
		/// <summary>
		/// Starting values that timer1_tick writes out and then shifts on each later tick.
		/// </summary>
		private double tickerLat = -83.1523233333333;
		private double tickerLong = 42.679185;
		private double tickerAlt = 788.71391196;
		/// <summary>
		/// Together with firstLoad, this is the two-tick startup state used by timer1_tick.
		/// </summary>
		private bool loaded = false;
		private bool firstLoad = true;
		#endregion // Google Earth Variables

		/// <summary>
		/// Win32 imports that take window handles as int.
		/// </summary>
		[DllImport("user32.dll")]
		static extern int SetParent(int hWndChild, int hWndParent);

		[DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		public static extern bool SetWindowPos(
		int hWnd,           // window handle
		IntPtr hWndInsertAfter,    // placement-order handle
		int X,              // horizontal position
		int Y,              // vertical position
		int cx,             // width
		int cy,             // height
		uint uFlags);       // window positioning flags

		#region Overloaded Virtual functions...
		/// <summary>
		/// components owns the container-created parts (serialPort1, toolTip1, timer1), so
		/// disposing it disposes them along with the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds and lays out the controls and wires the toolbar clicks, the Load handler and the
		/// timer tick. timer1 is given a 1000 ms interval here but is not started.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(controlPanelForm));
			PolyMonControls.RadialGauge.MajorTicksType majorTicksType1 = new PolyMonControls.RadialGauge.MajorTicksType();
			PolyMonControls.RadialGauge.NeedleType needleType1 = new PolyMonControls.RadialGauge.NeedleType();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
			this.lbData = new System.Windows.Forms.ListBox();
			this.gbGPSData = new System.Windows.Forms.GroupBox();
			this.pcEastWest = new ParameterControl();
			this.pcNorthSouth = new ParameterControl();
			this.pcLongitude = new ParameterControl();
			this.pcSpeed = new ParameterControl();
			this.pcLatitude = new ParameterControl();
			this.pcAltitude = new ParameterControl();
			this.pcHeading = new ParameterControl();
			this.gbGPSInfo = new System.Windows.Forms.GroupBox();
			this.pcDate = new ParameterControl();
			this.pcTime = new ParameterControl();
			this.pcSatellites = new ParameterControl();
			this.pcDataValid = new ParameterControl();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.tsbtnConnect = new System.Windows.Forms.ToolStripButton();
			this.tsbtnSetup = new System.Windows.Forms.ToolStripButton();
			this.tsbtnSave = new System.Windows.Forms.ToolStripButton();
			this.tsbtnAbout = new System.Windows.Forms.ToolStripButton();
			this.tsbtnClear = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbtnLogGPSData = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.tslConvertNMEA = new System.Windows.Forms.ToolStripLabel();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.panelGoogleEarth = new System.Windows.Forms.Panel();
			this.cbPauseData = new System.Windows.Forms.CheckBox();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tpControls = new System.Windows.Forms.TabPage();
			this.lblHeading = new System.Windows.Forms.Label();
			this.lblSpeed = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.rgHeading = new PolyMonControls.RadialGauge();
			this.bgAltitude = new PolyMonControls.BarGauge();
			this.rgSpeed = new PolyMonControls.RadialGauge();
			this.tpGoogleEarth = new System.Windows.Forms.TabPage();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.motorControl1 = new BlimpControlPanel.MotorControl();
			this.statusStrip1.SuspendLayout();
			this.gbGPSData.SuspendLayout();
			this.gbGPSInfo.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tpControls.SuspendLayout();
			this.tpGoogleEarth.SuspendLayout();
			this.SuspendLayout();
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
			this.statusStrip1.Location = new System.Drawing.Point(0, 635);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(1085, 22);
			this.statusStrip1.TabIndex = 1;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(118, 17);
			this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
			// 
			// lbData
			// 
			this.lbData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lbData.FormattingEnabled = true;
			this.lbData.IntegralHeight = false;
			this.lbData.Location = new System.Drawing.Point(12, 461);
			this.lbData.Name = "lbData";
			this.lbData.Size = new System.Drawing.Size(1061, 148);
			this.lbData.TabIndex = 3;
			// 
			// gbGPSData
			// 
			this.gbGPSData.BackColor = System.Drawing.SystemColors.Control;
			this.gbGPSData.Controls.Add(this.pcEastWest);
			this.gbGPSData.Controls.Add(this.pcNorthSouth);
			this.gbGPSData.Controls.Add(this.pcLongitude);
			this.gbGPSData.Controls.Add(this.pcSpeed);
			this.gbGPSData.Controls.Add(this.pcLatitude);
			this.gbGPSData.Controls.Add(this.pcAltitude);
			this.gbGPSData.Controls.Add(this.pcHeading);
			this.gbGPSData.Location = new System.Drawing.Point(12, 161);
			this.gbGPSData.Name = "gbGPSData";
			this.gbGPSData.Size = new System.Drawing.Size(502, 233);
			this.gbGPSData.TabIndex = 18;
			this.gbGPSData.TabStop = false;
			this.gbGPSData.Text = "GPS Data";
			// 
			// pcEastWest
			// 
			this.pcEastWest.BackColor = System.Drawing.Color.LightGray;
			this.pcEastWest.EvenBackgroundColor = true;
			this.pcEastWest.Location = new System.Drawing.Point(6, 181);
			this.pcEastWest.Name = "pcEastWest";
			this.pcEastWest.ParameterName = "East/West";
			this.pcEastWest.ParameterValue = "--";
			this.pcEastWest.Size = new System.Drawing.Size(487, 27);
			this.pcEastWest.TabIndex = 19;
			this.pcEastWest.UnitsLabel = "";
			// 
			// pcNorthSouth
			// 
			this.pcNorthSouth.BackColor = System.Drawing.Color.DarkGray;
			this.pcNorthSouth.EvenBackgroundColor = false;
			this.pcNorthSouth.Location = new System.Drawing.Point(6, 154);
			this.pcNorthSouth.Name = "pcNorthSouth";
			this.pcNorthSouth.ParameterName = "North/South";
			this.pcNorthSouth.ParameterValue = "--";
			this.pcNorthSouth.Size = new System.Drawing.Size(487, 27);
			this.pcNorthSouth.TabIndex = 18;
			this.pcNorthSouth.UnitsLabel = "";
			// 
			// pcLongitude
			// 
			this.pcLongitude.BackColor = System.Drawing.Color.LightGray;
			this.pcLongitude.EvenBackgroundColor = true;
			this.pcLongitude.Location = new System.Drawing.Point(6, 19);
			this.pcLongitude.Name = "pcLongitude";
			this.pcLongitude.ParameterName = "Longitude";
			this.pcLongitude.ParameterValue = "--";
			this.pcLongitude.Size = new System.Drawing.Size(487, 27);
			this.pcLongitude.TabIndex = 13;
			this.pcLongitude.UnitsLabel = "degrees";
			// 
			// pcSpeed
			// 
			this.pcSpeed.BackColor = System.Drawing.Color.LightGray;
			this.pcSpeed.EvenBackgroundColor = true;
			this.pcSpeed.Location = new System.Drawing.Point(6, 127);
			this.pcSpeed.Name = "pcSpeed";
			this.pcSpeed.ParameterName = "Speed";
			this.pcSpeed.ParameterValue = "--";
			this.pcSpeed.Size = new System.Drawing.Size(487, 27);
			this.pcSpeed.TabIndex = 17;
			this.pcSpeed.UnitsLabel = "MPH";
			// 
			// pcLatitude
			// 
			this.pcLatitude.BackColor = System.Drawing.Color.DarkGray;
			this.pcLatitude.EvenBackgroundColor = false;
			this.pcLatitude.Location = new System.Drawing.Point(6, 46);
			this.pcLatitude.Name = "pcLatitude";
			this.pcLatitude.ParameterName = "Latitude";
			this.pcLatitude.ParameterValue = "--";
			this.pcLatitude.Size = new System.Drawing.Size(487, 27);
			this.pcLatitude.TabIndex = 14;
			this.pcLatitude.UnitsLabel = "degrees";
			// 
			// pcAltitude
			// 
			this.pcAltitude.BackColor = System.Drawing.Color.DarkGray;
			this.pcAltitude.EvenBackgroundColor = false;
			this.pcAltitude.Location = new System.Drawing.Point(6, 100);
			this.pcAltitude.Name = "pcAltitude";
			this.pcAltitude.ParameterName = "Altitude";
			this.pcAltitude.ParameterValue = "--";
			this.pcAltitude.Size = new System.Drawing.Size(487, 27);
			this.pcAltitude.TabIndex = 16;
			this.pcAltitude.UnitsLabel = "feet";
			// 
			// pcHeading
			// 
			this.pcHeading.BackColor = System.Drawing.Color.LightGray;
			this.pcHeading.EvenBackgroundColor = true;
			this.pcHeading.Location = new System.Drawing.Point(6, 73);
			this.pcHeading.Name = "pcHeading";
			this.pcHeading.ParameterName = "Heading";
			this.pcHeading.ParameterValue = "--";
			this.pcHeading.Size = new System.Drawing.Size(487, 27);
			this.pcHeading.TabIndex = 15;
			this.pcHeading.UnitsLabel = "degrees";
			// 
			// gbGPSInfo
			// 
			this.gbGPSInfo.Controls.Add(this.pcDate);
			this.gbGPSInfo.Controls.Add(this.pcTime);
			this.gbGPSInfo.Controls.Add(this.pcSatellites);
			this.gbGPSInfo.Controls.Add(this.pcDataValid);
			this.gbGPSInfo.Location = new System.Drawing.Point(12, 28);
			this.gbGPSInfo.Name = "gbGPSInfo";
			this.gbGPSInfo.Size = new System.Drawing.Size(249, 132);
			this.gbGPSInfo.TabIndex = 19;
			this.gbGPSInfo.TabStop = false;
			this.gbGPSInfo.Text = "GPS Information";
			// 
			// pcDate
			// 
			this.pcDate.BackColor = System.Drawing.Color.DarkGray;
			this.pcDate.EvenBackgroundColor = false;
			this.pcDate.Location = new System.Drawing.Point(9, 96);
			this.pcDate.Name = "pcDate";
			this.pcDate.ParameterName = "Date";
			this.pcDate.ParameterValue = "00/00/00";
			this.pcDate.Size = new System.Drawing.Size(229, 27);
			this.pcDate.TabIndex = 21;
			this.pcDate.UnitsLabel = "";
			// 
			// pcTime
			// 
			this.pcTime.BackColor = System.Drawing.Color.LightGray;
			this.pcTime.EvenBackgroundColor = true;
			this.pcTime.Location = new System.Drawing.Point(9, 69);
			this.pcTime.Name = "pcTime";
			this.pcTime.ParameterName = "Time";
			this.pcTime.ParameterValue = "00:00:00";
			this.pcTime.Size = new System.Drawing.Size(229, 27);
			this.pcTime.TabIndex = 20;
			this.pcTime.UnitsLabel = "";
			// 
			// pcSatellites
			// 
			this.pcSatellites.BackColor = System.Drawing.Color.DarkGray;
			this.pcSatellites.EvenBackgroundColor = false;
			this.pcSatellites.Location = new System.Drawing.Point(9, 42);
			this.pcSatellites.Name = "pcSatellites";
			this.pcSatellites.ParameterName = "Satellites";
			this.pcSatellites.ParameterValue = "--";
			this.pcSatellites.Size = new System.Drawing.Size(229, 27);
			this.pcSatellites.TabIndex = 19;
			this.pcSatellites.UnitsLabel = "";
			// 
			// pcDataValid
			// 
			this.pcDataValid.BackColor = System.Drawing.Color.LightGray;
			this.pcDataValid.EvenBackgroundColor = true;
			this.pcDataValid.Location = new System.Drawing.Point(9, 15);
			this.pcDataValid.Name = "pcDataValid";
			this.pcDataValid.ParameterName = "Data Valid";
			this.pcDataValid.ParameterValue = "No";
			this.pcDataValid.Size = new System.Drawing.Size(229, 27);
			this.pcDataValid.TabIndex = 18;
			this.pcDataValid.UnitsLabel = "";
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnConnect,
            this.tsbtnSetup,
            this.tsbtnSave,
            this.tsbtnAbout,
            this.tsbtnClear,
            this.toolStripSeparator1,
            this.tsbtnLogGPSData,
            this.toolStripSeparator2,
            this.tslConvertNMEA});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(1085, 25);
			this.toolStrip1.TabIndex = 20;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// tsbtnConnect
			// 
			this.tsbtnConnect.Image = global::BlimpControlPanel.Properties.Resources.disconnect;
			this.tsbtnConnect.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbtnConnect.Name = "tsbtnConnect";
			this.tsbtnConnect.Size = new System.Drawing.Size(72, 22);
			this.tsbtnConnect.Text = "Connect";
			this.tsbtnConnect.Click += new System.EventHandler(this.tsbtnConnect_Click);
			// 
			// tsbtnSetup
			// 
			this.tsbtnSetup.Image = global::BlimpControlPanel.Properties.Resources.setup;
			this.tsbtnSetup.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbtnSetup.Name = "tsbtnSetup";
			this.tsbtnSetup.Size = new System.Drawing.Size(57, 22);
			this.tsbtnSetup.Text = "Setup";
			this.tsbtnSetup.Click += new System.EventHandler(this.tsbtnSetup_Click);
			// 
			// tsbtnSave
			// 
			this.tsbtnSave.Image = global::BlimpControlPanel.Properties.Resources.disk;
			this.tsbtnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbtnSave.Name = "tsbtnSave";
			this.tsbtnSave.Size = new System.Drawing.Size(51, 22);
			this.tsbtnSave.Text = "Save";
			this.tsbtnSave.Click += new System.EventHandler(this.tsbtnSave_Click);
			// 
			// tsbtnAbout
			// 
			this.tsbtnAbout.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.tsbtnAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbtnAbout.Image = global::BlimpControlPanel.Properties.Resources.help;
			this.tsbtnAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbtnAbout.Name = "tsbtnAbout";
			this.tsbtnAbout.Size = new System.Drawing.Size(23, 22);
			this.tsbtnAbout.Text = "About";
			this.tsbtnAbout.Click += new System.EventHandler(this.tsbtnAbout_Click);
			// 
			// tsbtnClear
			// 
			this.tsbtnClear.Image = global::BlimpControlPanel.Properties.Resources.textfield_delete;
			this.tsbtnClear.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbtnClear.Name = "tsbtnClear";
			this.tsbtnClear.Size = new System.Drawing.Size(77, 22);
			this.tsbtnClear.Text = "Clear Log";
			this.tsbtnClear.Click += new System.EventHandler(this.tsbtnClear_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbtnLogGPSData
			// 
			this.tsbtnLogGPSData.Checked = true;
			this.tsbtnLogGPSData.CheckOnClick = true;
			this.tsbtnLogGPSData.CheckState = System.Windows.Forms.CheckState.Checked;
			this.tsbtnLogGPSData.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnLogGPSData.Image")));
			this.tsbtnLogGPSData.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbtnLogGPSData.Name = "tsbtnLogGPSData";
			this.tsbtnLogGPSData.Size = new System.Drawing.Size(98, 22);
			this.tsbtnLogGPSData.Text = "Log GPS Data";
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// tslConvertNMEA
			// 
			this.tslConvertNMEA.Image = global::BlimpControlPanel.Properties.Resources.application_form_edit;
			this.tslConvertNMEA.Name = "tslConvertNMEA";
			this.tslConvertNMEA.Size = new System.Drawing.Size(102, 22);
			this.tslConvertNMEA.Text = "Convert NMEA";
			this.tslConvertNMEA.Click += new System.EventHandler(this.tslConvertNMEA_Click);
			// 
			// panelGoogleEarth
			// 
			this.panelGoogleEarth.BackColor = System.Drawing.SystemColors.Control;
			this.panelGoogleEarth.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelGoogleEarth.Location = new System.Drawing.Point(3, 3);
			this.panelGoogleEarth.Name = "panelGoogleEarth";
			this.panelGoogleEarth.Size = new System.Drawing.Size(538, 395);
			this.panelGoogleEarth.TabIndex = 21;
			// 
			// cbPauseData
			// 
			this.cbPauseData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cbPauseData.Location = new System.Drawing.Point(12, 610);
			this.cbPauseData.Name = "cbPauseData";
			this.cbPauseData.Size = new System.Drawing.Size(104, 24);
			this.cbPauseData.TabIndex = 0;
			this.cbPauseData.Text = "Pause Data Log";
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tpControls);
			this.tabControl1.Controls.Add(this.tpGoogleEarth);
			this.tabControl1.Location = new System.Drawing.Point(533, 28);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(552, 427);
			this.tabControl1.TabIndex = 22;
			// 
			// tpControls
			// 
			this.tpControls.BackColor = System.Drawing.Color.Transparent;
			this.tpControls.Controls.Add(this.lblHeading);
			this.tpControls.Controls.Add(this.lblSpeed);
			this.tpControls.Controls.Add(this.label3);
			this.tpControls.Controls.Add(this.label2);
			this.tpControls.Controls.Add(this.label1);
			this.tpControls.Controls.Add(this.rgHeading);
			this.tpControls.Controls.Add(this.bgAltitude);
			this.tpControls.Controls.Add(this.rgSpeed);
			this.tpControls.Location = new System.Drawing.Point(4, 22);
			this.tpControls.Name = "tpControls";
			this.tpControls.Padding = new System.Windows.Forms.Padding(3);
			this.tpControls.Size = new System.Drawing.Size(544, 401);
			this.tpControls.TabIndex = 1;
			this.tpControls.Text = "Controls";
			this.tpControls.UseVisualStyleBackColor = true;
			this.tpControls.Click += new System.EventHandler(this.tpControls_Click);
			// 
			// lblHeading
			// 
			this.lblHeading.BackColor = System.Drawing.Color.LightSteelBlue;
			this.lblHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblHeading.Location = new System.Drawing.Point(292, 244);
			this.lblHeading.Margin = new System.Windows.Forms.Padding(3);
			this.lblHeading.Name = "lblHeading";
			this.lblHeading.Size = new System.Drawing.Size(200, 30);
			this.lblHeading.TabIndex = 30;
			this.lblHeading.Text = "0.00";
			this.lblHeading.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblSpeed
			// 
			this.lblSpeed.BackColor = System.Drawing.Color.LightSteelBlue;
			this.lblSpeed.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblSpeed.Location = new System.Drawing.Point(53, 244);
			this.lblSpeed.Margin = new System.Windows.Forms.Padding(3);
			this.lblSpeed.Name = "lblSpeed";
			this.lblSpeed.Size = new System.Drawing.Size(200, 30);
			this.lblSpeed.TabIndex = 29;
			this.lblSpeed.Text = "0.00";
			this.lblSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label3.Location = new System.Drawing.Point(232, 287);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(71, 20);
			this.label3.TabIndex = 27;
			this.label3.Text = "Altitude";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(358, 15);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(76, 20);
			this.label2.TabIndex = 26;
			this.label2.Text = "Heading";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(124, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(61, 20);
			this.label1.TabIndex = 25;
			this.label1.Text = "Speed";
			// 
			// rgHeading
			// 
			this.rgHeading.AxisColor = System.Drawing.Color.MidnightBlue;
			this.rgHeading.BackgroundImage = System.Drawing.Color.Empty;
			this.rgHeading.BackgroundImageLayout = System.Drawing.Color.Empty;
			this.rgHeading.Location = new System.Drawing.Point(292, 38);
			majorTicksType1.NumTicks = 12;
			majorTicksType1.TickSize = 15F;
			this.rgHeading.MajorTicks = majorTicksType1;
			this.rgHeading.Name = "rgHeading";
			needleType1.CenterColor = System.Drawing.Color.Silver;
			needleType1.Color = System.Drawing.Color.Black;
			this.rgHeading.Needle = needleType1;
			this.rgHeading.RangeEnd = 360;
			this.rgHeading.Size = new System.Drawing.Size(200, 200);
			this.rgHeading.StartAngle = 0F;
			this.rgHeading.Sweep = -360F;
			this.rgHeading.TabIndex = 24;
			this.rgHeading.Value = 50;
			// 
			// bgAltitude
			// 
			this.bgAltitude.BackgroundImage = System.Drawing.Color.Empty;
			this.bgAltitude.BackgroundImageLayout = System.Drawing.Color.Empty;
			this.bgAltitude.BarColor = System.Drawing.Color.LawnGreen;
			this.bgAltitude.HeatLevelStyle = PolyMonControls.BarGauge.HeatLevel.HeatLevelStyles.None;
			this.bgAltitude.Location = new System.Drawing.Point(53, 310);
			this.bgAltitude.Name = "bgAltitude";
			this.bgAltitude.Padding = new System.Windows.Forms.Padding(5, 5, 10, 5);
			this.bgAltitude.Size = new System.Drawing.Size(439, 60);
			this.bgAltitude.TabIndex = 23;
			this.bgAltitude.Text = "barGauge1";
			this.bgAltitude.TextLabelPosition = PolyMonControls.BarGauge.TextLabelPositions.Inside;
			this.bgAltitude.Value = 0;
			// 
			// rgSpeed
			// 
			this.rgSpeed.BackgroundImage = System.Drawing.Color.Empty;
			this.rgSpeed.BackgroundImageLayout = System.Drawing.Color.Empty;
			this.rgSpeed.Location = new System.Drawing.Point(53, 38);
			this.rgSpeed.Name = "rgSpeed";
			this.rgSpeed.Size = new System.Drawing.Size(200, 200);
			this.rgSpeed.TabIndex = 22;
			// 
			// tpGoogleEarth
			// 
			this.tpGoogleEarth.Controls.Add(this.panelGoogleEarth);
			this.tpGoogleEarth.Location = new System.Drawing.Point(4, 22);
			this.tpGoogleEarth.Name = "tpGoogleEarth";
			this.tpGoogleEarth.Padding = new System.Windows.Forms.Padding(3);
			this.tpGoogleEarth.Size = new System.Drawing.Size(544, 401);
			this.tpGoogleEarth.TabIndex = 0;
			this.tpGoogleEarth.Text = "Google Earth";
			this.tpGoogleEarth.UseVisualStyleBackColor = true;
			// 
			// timer1
			// 
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler(this.timer1_tick);
			// 
			// motorControl1
			// 
			this.motorControl1.AutoSize = true;
			this.motorControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.motorControl1.Enabled = false;
			this.motorControl1.Location = new System.Drawing.Point(268, 29);
			this.motorControl1.Name = "motorControl1";
			this.motorControl1.Size = new System.Drawing.Size(253, 109);
			this.motorControl1.TabIndex = 23;
			// 
			// controlPanelForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1085, 657);
			this.Controls.Add(this.motorControl1);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.cbPauseData);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.gbGPSInfo);
			this.Controls.Add(this.gbGPSData);
			this.Controls.Add(this.lbData);
			this.Controls.Add(this.statusStrip1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(1093, 684);
			this.Name = "controlPanelForm";
			this.Text = "UAV Control Panel";
			this.Load += new System.EventHandler(this.controlPanelForm_Load);
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.gbGPSData.ResumeLayout(false);
			this.gbGPSInfo.ResumeLayout(false);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tpControls.ResumeLayout(false);
			this.tpControls.PerformLayout();
			this.tpGoogleEarth.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Runs once before the form is shown. The array and log file exist before the user can
		/// press Connect, so the first parsed line can be stored.
		/// </summary>
		private void controlPanelForm_Load(object sender, EventArgs e)
		{

			toolStripStatusLabel1.Text = "Disconnected";
			latLongAltArray = new ArrayList();
			// Also called by the Clear Log button.
			geCntrl.TestGetFeature();
			OpenLogFile();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Closing the port first ends the IsOpen loops in both threads. Abort and a join of up
			// to 3 s each follow in case a thread is blocked.
			if (serialPort1.IsOpen) connectDisconnect();
			if (serialPortThread != null)
			{
				serialPortThread.Abort();
				serialPortThread.Join(3000);
			}
			if (sendPortThread != null)
			{
				sendPortThread.Abort();
				sendPortThread.Join(3000);
			}
			base.OnClosing(e);
		}

		/// <summary>
		/// Runs after OnClosing, so the port is closed and the threads have been stopped before the
		/// log writer is closed.
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			geCntrl.googleEarthControlClose();
			CloseLogFile();
			base.OnFormClosed(e);
		}
		#endregion  // Overloaded Virtual functions...


		#region Constructor
		/// <summary>
		/// The event handler is attached only after ewh and writeQueue exist, so a command can
		/// never be queued into a null queue.
		/// </summary>
		public controlPanelForm()
		{
			InitializeComponent();
			ewh = new EventWaitHandle(false, EventResetMode.AutoReset);
			writeQueue = new Queue<string>(100);
			motorControl1.writeCommand += new MotorControl.WriteCommandHandler(motorControl1_writeCommand);
			// Altitude is displayed in feet, so the bar covers 0 to 2000 feet.
			bgAltitude.Axis.Max = 2000;
			ageClass = new ApplicationGEClass();
			// Reading Handle creates the form's window handle here, before the form is shown.
			geCntrl = new googleEarthControl(ageClass, this.Handle, panelGoogleEarth.Width, panelGoogleEarth.Height);
			panelGoogleEarth.Controls.Add(geCntrl);
		}
		#endregion // Constructor
		/// <summary>
		/// Runs on the UI thread. The send thread sees the new entry within about 100 ms, the
		/// length of its poll sleep.
		/// </summary>
		private void motorControl1_writeCommand(string message)
		{
			lock (writeQueue) writeQueue.Enqueue(message);
		}

		/// <summary>
		/// Swallows any exception. Callers learn the outcome from the UI state that
		/// UpdateLabelsAndButtons sets, such as the Connect button's text.
		/// </summary>
		private void connectDisconnect()
		{
			try
			{
				ConnectDisconnectPort();
			}
			catch 
			{
			}
		}
		/// <summary>
		/// Toggles the port. It returns true after a close or a successful open, and false when the
		/// port is null, cannot be opened, or throws; the message box reports the last two cases.
		/// Closing ends both thread loops, because they test IsOpen.
		/// </summary>
		private bool ConnectDisconnectPort()
		{
			try
			{
				if (serialPort1 == null) return false;
				if (serialPort1.IsOpen)
				{
					serialPort1.Close();
					UpdateLabelsAndButtons(false);
				}
				else
				{
					if (!SetupAndOpenSerialPort(serialPort1))
					{
						MessageBox.Show(this, "Failure to open Serial Port, Please check settings and try again", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}
					else
					{
						// Reset before the threads start so the count covers only this connection.
						fixCount = 0;
						UpdateLabelsAndButtons(true);
						StartReadThread();
						StartSendThread();
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Started only after a successful open. The thread gets the port object as its argument
		/// and stops when that port closes.
		/// </summary>
		private void StartSendThread()
		{
			if (serialPort1.IsOpen)
			{
				sendPortThread = new Thread(new ParameterizedThreadStart(sendPortWriteThread));
				sendPortThread.Start(serialPort1);
			}
		}
		private void StartReadThread()
		{
			if (serialPort1.IsOpen)
			{
				serialPortThread = new Thread(new ParameterizedThreadStart(serialPortReadThread));
				serialPortThread.Start(serialPort1);
			}
		}
		/// <summary>
		/// true shows the port settings and enables the motor panel; false restores the Connect
		/// state. Resetting lastReceivedIndex makes bare values wait for the next time line on
		/// either transition.
		/// </summary>
		private void UpdateLabelsAndButtons(Boolean Connect)
		{
			if (Connect)
			{
				motorControl1.Enabled = true;
				toolStripStatusLabel1.Text = "Comm Port: " + serialPort1.PortName + " Connected: " + serialPort1.BaudRate.ToString() + ", " + serialPort1.Parity + ", " + serialPort1.DataBits.ToString();
				tsbtnConnect.Text = "Disconnect";
				tsbtnConnect.Image = global::BlimpControlPanel.Properties.Resources.connect;
			}
			else
			{
				motorControl1.Enabled = false;
				toolStripStatusLabel1.Text = "Disconnected";
				tsbtnConnect.Text = "Connect";
				tsbtnConnect.Image = global::BlimpControlPanel.Properties.Resources.disconnect;
			}
			// Reset some values
			lastReceivedIndex = -1;
			motorControl1.ResetCommandStatusLabel();
		}
		/// <summary>
		/// Open can throw, for example when another program holds the port; ConnectDisconnectPort
		/// catches that and shows the message.
		/// </summary>
		private bool SetupAndOpenSerialPort(SerialPort sp)
		{
			if (SetDefaultSerialPort(sp))
			{
				sp.Open();
				return sp.IsOpen;
			}
			return false;
		}
		/// <summary>
		/// Configures the port from the saved settings if the saved port is present.
		/// </summary>
		/// <returns></returns>
		private bool SetDefaultSerialPort(SerialPort sp)
		{
			// Names of the ports present right now; an empty list falls through to the "not found"
			// message.
			String[] ArrayComPortsNames = SerialPort.GetPortNames();

			foreach (string strPortName in ArrayComPortsNames)
			{
				// The port is configured only if the saved port name is currently present. Stop
				// bits, parity and handshake are fixed; only baud rate, data bits and port name
				// come from settings.
				if (sp == serialPort1 && strPortName == BlimpControlPanel.Properties.Settings.Default.ComPort)
				{
					sp.StopBits = StopBits.One;
					sp.BaudRate = BlimpControlPanel.Properties.Settings.Default.BaudRate;
					sp.DataBits = BlimpControlPanel.Properties.Settings.Default.DataBits;
					sp.PortName = BlimpControlPanel.Properties.Settings.Default.ComPort;
					sp.Parity = Parity.None;
					sp.Handshake = Handshake.None;
					return true;
				}
			}
			if (sp == serialPort1)
				MessageBox.Show("Error: " + BlimpControlPanel.Properties.Settings.Default.ComPort + " not found.\nPlease choose another port and try again.\n", "Comm Port Not Found", MessageBoxButtons.OK, MessageBoxIcon.Error);
			return false;
		}
		/// <summary>
		/// An exception from a write or an Invoke ends the thread and sets the labels and buttons
		/// to the disconnected state.
		/// </summary>
		private void sendPortWriteThread(object sp)
		{
			if (sp == null) return;
			SerialPort spObject = (SerialPort)sp;
			try
			{
				// Polls the command queue every 100 ms while the port is open.
				while (spObject.IsOpen)
				{
					while (spObject.IsOpen && writeQueue.Count > 0) WriteSerialPort(spObject);
					Thread.Sleep(100);
				}
			}
			catch
			{
				UpdateLabelsAndButtons(false);
			}
		}
		/// <summary>
		/// Drains the whole queue. Example: "F50" is dequeued and written as "F50\n\r"; when the
		/// read thread sees "F50", it sets ewh and clears LastCommand, so the retry loop stops
		/// after one pass.
		/// </summary>
		private void WriteSerialPort(SerialPort spObject)
		{
			byte numRetries = 0;
			// motorControl1 is disabled for the duration of each command so the user cannot queue
			// another one until this one is echoed or has used up its retries.
			while (writeQueue.Count > 0)
			{
				// The motor controls belong to the UI thread; this runs on the send thread.
				Invoke((MethodInvoker)delegate { motorControl1.Enabled = false; });
				// Only the dequeue is locked; the Count checks read the queue without the lock.
				lock (writeQueue) LastCommand = writeQueue.Dequeue();
				numRetries = 0;
				// Each command is sent at most 3 times and waits up to 1000 ms for its echo, so an
				// unanswered command holds the queue for about 3 s. An empty dequeued string is
				// never sent.
				while (numRetries < 3 && LastCommand != "")
				{
					// The handle is auto-reset, so a Set left over from an earlier echo is cleared
					// here. Without this the wait could return before the echo for this write
					// arrives.
					ewh.Reset();
					serialPort1.WriteLine(LastCommand + "\n\r");
					// Returns as soon as the read thread sets ewh, or after 1000 ms with no echo.
					ewh.WaitOne(1000, false);
					// Incremented even after a matched echo; the loop then ends because the read
					// thread has set LastCommand to "".
					numRetries++;
				}
				Invoke((MethodInvoker)delegate { motorControl1.Enabled = true; });
			}
			// LastCommand is still non-empty only if the last command dequeued was never echoed. A
			// successful echo sets the label to true from the read thread instead.
			if (LastCommand != "") Invoke((MethodInvoker)delegate { motorControl1.SetCommandStatusLabel(false); });
			LastCommand = "";
		}
		/// <summary>
		/// Spins while the port is open, reading only when bytes are waiting. An exception sets the
		/// disconnected state as the send thread does.
		/// </summary>
		private void serialPortReadThread(object sp)
		{
			if (sp == null) return;
			SerialPort spObject = (SerialPort)sp;
			try
			{
				while (spObject.IsOpen)
				{
					while (spObject.IsOpen && spObject.BytesToRead > 0) ReadSerialPort(spObject);
				}
			}
			catch
			{
				UpdateLabelsAndButtons(false);
			}
		}       
		/// <summary>
		/// Shared by both threads through lastCommandSent.
		/// </summary>
		private string LastCommand
		{
			get
			{
				return lastCommandSent;
			}
			set
			{
				lastCommandSent = value;
			}
		}

		/// <summary>
		/// ReadLine blocks until a full line arrives. Any exception, including one rethrown from
		/// the UI-thread work done through Invoke, is swallowed, so one bad line does not stop the
		/// read loop.
		/// </summary>
		private void ReadSerialPort(object sp)
		{
			if (sp == null || ((SerialPort)sp).IsOpen == false || ((SerialPort)sp).BytesToRead == 0) return;
			try
			{
				SerialPort spObject = (SerialPort)sp;
				if (spObject.IsOpen)
				{
					String line = spObject.ReadLine();
					if (line.Length == 0)
						return;
					if (LastCommand.Length > 0)
					{
						// The line is trimmed before comparing, so an echo "F50\r" matches a
						// pending "F50". Only an exact match counts.
						if (LastCommand.Length > 0 && LastCommand.CompareTo(line.Trim()) == 0)
						{
							ewh.Set();
							LastCommand = "";
							Invoke((MethodInvoker)delegate { motorControl1.SetCommandStatusLabel(true); });
						}
					}
					// Echo lines are passed on too, so they also appear in the list box.
					UpdateData(line);
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// The InvokeRequired branch covers calls from the read thread; a call from the UI thread
		/// runs directly.
		/// </summary>
		private void UpdateData(String newline)
		{
			if (!(IsDisposed) && (InvokeRequired))
			{
				/*ListBox is on the Parent when it is created it is created here [not in the thread],
				 * so when you access it in the thread you need to make your thread thread safe
				 * using the Control's InvokeRequired and BeginInvoke, passing a method that can do work
				 * on that object through a delegate...*/

				UpdateDataCallBack uicallback = new UpdateDataCallBack(UpdateDataBoxes);
				// Invoke is synchronous, so the read thread waits until the UI thread has handled
				// this line before it reads the next one.
				Invoke(uicallback, new object[] { newline });
			}
			else
				UpdateDataBoxes(newline);
		}
		/// <summary>
		/// Runs on the UI thread. While Pause Data Log is checked, lines skip the list box but are
		/// still parsed and logged.
		/// </summary>
		private void UpdateDataBoxes(String newLine)
		{
			if (cbPauseData.Checked == false)
			{
				this.lbData.Items.Add(newLine.TrimEnd());
				// Selecting the newest item keeps the list scrolled to the bottom.
				this.lbData.SelectedIndex = this.lbData.Items.Count - 1;
			}
			SaveFileDialogKML sfdKML = new SaveFileDialogKML();
			// The list box shows every line, but only lines that pass the checksum update the
			// gauges or reach the log file.
			if (sfdKML.CheckSumValid(new string[] { newLine }) == false) return;
			UpdateParameters(newLine.Split(','));

			/// Only add to log file if data is valid
			if (tsbtnLogGPSData.Checked && pcDataValid.ParameterValue == "Yes")
				AddLineToLogFile(newLine);
		}
		/// <summary>
		/// Does nothing if a writer is already open. Example name: gpsLog-638000000000000000.txt in
		/// Documents.
		/// </summary>
		private void OpenLogFile()
		{
			if (sw == null)
			{
				// Ticks in the name give each run its own file. FileMode.Create would overwrite a
				// file of the same name.
				currentFilename = filenamebase + "-" + DateTime.Now.Ticks + ".txt";
				sw = new StreamWriter(new FileStream(currentFilename, FileMode.Create));
			}
		}
		/// <summary>
		/// Setting sw to null lets AddLineToLogFile skip writes after the form closes.
		/// </summary>
		private void CloseLogFile()
		{
			if (sw != null) sw.Close();
			sw = null;
		}
		/// <summary>
		/// Writes nothing while the log file is closed.
		/// </summary>
		private void AddLineToLogFile(string newLine)
		{
			if (sw != null) sw.WriteLine(newLine);
		}


		/// <summary>
		/// Split always yields at least one element, so the index 0 used further down is always
		/// present.
		/// </summary>
		private void UpdateParameters(string[] parameterData)
		{
			// A split length of 1 means the line had no commas.
			if (parameterData.Length == 1)
				HandleNonCommaSeperatedData(parameterData);
			else
				HandleCommaSeperatedData(parameterData);
		}

		/// <summary>
		/// The match is exact and case-sensitive on the first field, for example "$GPRMC".
		/// </summary>
		private void HandleCommaSeperatedData(string[] parameterData)
		{
			// Sentence types not listed here are ignored.
			switch (parameterData[0])
			{
				case "$GPGGA":
					ParseTimePostionFixData(parameterData);
					break;
				case "$GPGLL":
					ParseLatLongTimeStatusData(parameterData);
					break;
				case "$GPGSA":
					ParseOpModePosSolutionData(parameterData);
					break;
				case "$GPGSV":
					ParseSatInViewEleAzSNRData(parameterData);
					break;
				case "$GPMSS":
					ParseSignalToNoiseSignalStrengthData(parameterData);
					break;
				case "$GPRMC":
					ParseTimeDatePositionSpeedData(parameterData);
					break;
				case "$GPVTG":
					ParseCourseSpeedInformationToGroundData(parameterData);
					break;
				case "$GPZDA":
					ParsePPSTimingMessageData(parameterData);
					break;
			}
		}

		private void ParsePPSTimingMessageData(string[] parameterData)
		{
		}

		private void ParseCourseSpeedInformationToGroundData(string[] parameterData)
		{
			// VTG with 10 fields: field 1 is heading and field 7 is speed in km/h.
			if (parameterData.Length == 10)
			{
				pcHeading.ParameterValue = parameterData[1];
				// The converted text comes back from GetMPHFromKMPH; unparseable input reads "0".
				pcSpeed.ParameterValue = GetMPHFromKMPH(parameterData[7]);

				double speed = 0;
				// The MPH string is formatted with the current culture, and this parse uses the
				// current culture too, so the two agree. If the parse fails, speed stays 0, which
				// also zeroes the heading below.
				if (double.TryParse(pcSpeed.ParameterValue, out speed))
				{
					lblSpeed.Text = speed.ToString();
					rgSpeed.Value = speed;
				}

				double heading = 0;
				// Heading is shown only at 1 MPH or more; below that both the needle and the label
				// read 0.
				if (speed >= 1 && double.TryParse(pcHeading.ParameterValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out heading))
				{
					lblHeading.Text = heading.ToString();
					rgHeading.Value = heading;
				}
				else
				{
					rgHeading.Value = 0;
					lblHeading.Text = "0";
				}
			}
		}
		/// <summary>
		/// Example: "10" km/h gives 6.21371192 MPH. Text that does not parse returns "0".
		/// </summary>
		private static string GetMPHFromKMPH(string strSpeedInKM)
		{
			// The km/h value is read with the invariant culture, so "10.5" parses the same in any
			// locale.
			double speedKM = 0;
			double speedMPH = 0.0;
			if (double.TryParse(strSpeedInKM, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out speedKM))
				speedMPH = speedKM * 0.621371192;
			return speedMPH.ToString();
		}

		private void ParseTimeDatePositionSpeedData(string[] parameterData)
		{
			// RMC with 13 fields: field 2 is the status, "A" meaning valid. Position, time and
			// date are copied only when it is "A".
			if (parameterData.Length == 13)
			{
				string prevpcDataValid = pcDataValid.ParameterValue;
				pcDataValid.ParameterValue = (parameterData[2] == "A") ? "Yes" : "No";
				// Only a change in validity is written to the list box, not every sentence.
				if (prevpcDataValid != pcDataValid.ParameterValue)
					lbData.Items.Add("Data Valid: " + pcDataValid.ParameterValue);
				// Called for every 13-field RMC; the method itself copies fields only when the
				// status is "A".
				ParseValidTimeDateData(parameterData);
			}
		}

		/// <summary>
		/// Copies the time from field 1, the date from field 9, and the raw latitude, N/S,
		/// longitude and E/W text from fields 3 to 6. Conversion to numbers happens later, in
		/// GoogleEarthGotoPoint.
		/// </summary>
		private void ParseValidTimeDateData(string[] parameterData)
		{
			if (parameterData[2] == "A")
			{
				Utilities utils = new Utilities();
				pcTime.ParameterValue = utils.FormatTime(parameterData[1]);
				pcDate.ParameterValue = utils.FormatDate(parameterData[9]);
				pcLatitude.ParameterValue = parameterData[3];
				pcNorthSouth.ParameterValue = parameterData[4];
				pcLongitude.ParameterValue = parameterData[5];
				pcEastWest.ParameterValue = parameterData[6];

				GoogleEarthGotoPoint(utils);
			}
		}

		/// <summary>
		/// Converts the stored position through Utilities, then updates the altitude bar, moves
		/// geCntrl's view and appends a row to latLongAltArray. All three happen only if latitude,
		/// longitude and altitude all parse.
		/// </summary>
		private void GoogleEarthGotoPoint(Utilities utils)
		{
			string latitude = utils.ConvertLatitude(pcLatitude.ParameterValue, pcNorthSouth.ParameterValue);
			string longitude = utils.ConvertLongitude(pcLongitude.ParameterValue, pcEastWest.ParameterValue);
			double _latitude = 0;
			double _longitude = 0;
			double _altitude = 0;
			// Altitude comes from the last GGA sentence. Until one has been parsed, pcAltitude
			// still reads "--", so the view does not move.
			// The three hold a decimal point in any culture.
			NumberStyles number = NumberStyles.Float | NumberStyles.AllowThousands;
			if (double.TryParse(latitude, number, CultureInfo.InvariantCulture, out _latitude) && double.TryParse(longitude, number, CultureInfo.InvariantCulture, out _longitude) && double.TryParse(pcAltitude.ParameterValue, number, CultureInfo.InvariantCulture, out _altitude))
			{
				bgAltitude.Value = _altitude;
				geCntrl.GotoPoint(_longitude, _latitude, _altitude);
				// The row stores longitude before latitude, in the order LogGPSData receives them.
				LogGPSData(pcDate.ParameterValue, pcTime.ParameterValue, longitude, latitude, pcAltitude.ParameterValue);
			}
		}
		private void ParseSignalToNoiseSignalStrengthData(string[] parameterData)
		{
			/// Not Used...
			return;
		}

		private void ParseSatInViewEleAzSNRData(string[] parameterData)
		{
			// GSV with 20 fields is recognised but nothing is read from it.
			if (parameterData.Length == 20)
			{
				/// Currently not Used...
			}
		}

		private void ParseOpModePosSolutionData(string[] parameterData)
		{
			// GSA with 18 fields is recognised but nothing is read from it.
			if (parameterData.Length == 18)
			{
				/// Currently not Used...

			}
		}

		private void ParseLatLongTimeStatusData(string[] parameterData)
		{
			/// Not used...
			return;
		}

		private void ParseTimePostionFixData(string[] parameterData)
		{
			// GGA with 15 fields: field 7 is the satellite count, and field 9 is altitude in
			// meters, shown in feet.
			if (parameterData.Length == 15)
			{
				Utilities utils = new Utilities();
				pcSatellites.ParameterValue = parameterData[7];
				// GotoPoint uses this value when RMC sentences arrive, so an RMC fix moves the
				// view only after a GGA has supplied an altitude.
				pcAltitude.ParameterValue = utils.ConvertMetersToFeet(parameterData[9]);
				double alt = 0;
				// The feet string is parsed with the current culture here, not the invariant
				// culture.
				if (double.TryParse(pcAltitude.ParameterValue, out alt))
				{
					// Counts GGA fixes that have a numeric altitude. It is reset to 0 on each
					// connect.
					fixCount++;
				}
			}
		}
		/// <summary>
		/// Produces one comma-separated row; the date and time are the text shown in pcDate and
		/// pcTime.
		/// </summary>
		private void LogGPSData(string date, string time, string longitude, string latitude, string altitude)
		{
			latLongAltArray.Add(date + ", " + time + ", " + longitude + ", " + latitude + ", " + altitude);
		}
		private void HandleNonCommaSeperatedData(string[] parameterData)
		{
			// Lines without commas arrive as a fixed sequence of values. A line containing ':' is
			// taken as the time and fixes the position at DATA_TIME_INDEX. Later lines then fill
			// date, latitude, longitude and so on, and wrap from heading back to data-valid.
			// Example: "12:34:56", then a date line, then a latitude line.
			if (parameterData[0].Split(':').Length > 1)
				lastReceivedIndex = DATA_TIME_INDEX;
			else if (lastReceivedIndex == -1)
				return;
			switch (lastReceivedIndex)
			{
				case DATA_VALID_INDEX:
					// "0" gives "No" and any other integer gives "Yes". If the text is not an
					// integer, Parse throws before the index advances, so the next value lands in
					// the same slot.
					pcDataValid.ParameterValue = (int.Parse(parameterData[0]) == 0) ? "No" : "Yes";
					break;
				case DATA_SATELLITES_INDEX:
					pcSatellites.ParameterValue = parameterData[0];
					break;
				case DATA_TIME_INDEX:
					pcTime.ParameterValue = parameterData[0];
					break;
				case DATA_DATE_INDEX:
					pcDate.ParameterValue = parameterData[0];
					break;
				case DATA_LATITUDE_INDEX:
					pcLatitude.ParameterValue = parameterData[0];
					break;
				case DATA_LONGITUDE_INDEX:
					pcLongitude.ParameterValue = parameterData[0];
					break;
				case DATA_ALTITUDE_INDEX:
					pcAltitude.ParameterValue = parameterData[0];
					break;
				case DATA_SPEED_INDEX:
					pcSpeed.ParameterValue = parameterData[0];
					break;
				case DATA_HEADING_INDEX:
					pcHeading.ParameterValue = parameterData[0];
					break;
			}
			// Example: after heading (index 8), the index wraps to 0, so the next bare value is
			// taken as the data-valid flag.
			if (lastReceivedIndex < DATA_HEADING_INDEX)
				lastReceivedIndex++;
			else
				lastReceivedIndex = 0;
		}
		#region Button Click events...
		/// <summary>
		/// Reachable only while disconnected, since tsbtnConnect_Click keeps this button disabled
		/// while the port is open.
		/// </summary>
		private void tsbtnSetup_Click(object sender, EventArgs e)
		{

			SetupForm form = new SetupForm(serialPort1);
			DialogResult result = form.ShowDialog();
			if (result == DialogResult.OK)
			{
				// The setup dialog may return a different port object. Its port, baud rate and
				// data bits are saved as the new defaults.
				serialPort1 = form.GetUpdatedSerialPort();
				if (serialPort1 != null)
				{
					BlimpControlPanel.Properties.Settings.Default.ComPort = serialPort1.PortName;
					BlimpControlPanel.Properties.Settings.Default.BaudRate = serialPort1.BaudRate;
					BlimpControlPanel.Properties.Settings.Default.DataBits = serialPort1.DataBits;
					BlimpControlPanel.Properties.Settings.Default.Save();
				}
			}
		}
		/// <summary>
		/// Setup is disabled before the toggle so it cannot be clicked while the port is being
		/// opened.
		/// </summary>
		private void tsbtnConnect_Click(object sender, EventArgs e)
		{
			tsbtnSetup.Enabled = false;
			connectDisconnect();
			// Setup stays disabled while connected. The button text is back to "Connect" only when
			// the connect failed or the port was closed.
			if (tsbtnConnect.Text == "Connect")
				tsbtnSetup.Enabled = true;
		}
		/// <summary>
		/// Yes saves latLongAltArray as KML and opens it in the EARTHLib application; No writes the
		/// list box lines to a text file; Cancel does nothing.
		/// </summary>
		private void tsbtnSave_Click(object sender, EventArgs e)
		{
			DialogResult result = MessageBox.Show(this, "Save In KML Format?\nPress 'No' to save as Excel.", "Save Question", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if (result == DialogResult.No)
			{
				SaveFileDialog sfd = new SaveFileDialog();
				sfd.Filter = "Text (*.txt) | *.txt";
				sfd.DefaultExt = ".txt";

				if (sfd.ShowDialog() == DialogResult.OK)
				{
					// New lines are not added to the log while it is being written. The file is
					// overwritten, not appended.
					cbPauseData.Checked = true;
					System.IO.StreamWriter file = new System.IO.StreamWriter(sfd.FileName, false);
					try
					{
						foreach (string data in lbData.Items)
						{
							file.WriteLine(data);
						}
					}
					finally
					{
						file.Close();
						// The finally block unpauses the log and closes the file even if a write
						// throws.
						cbPauseData.Checked = false;
					}
				}
			}
			else if (result == DialogResult.Yes)
			{
				string path = SaveKMLData();
				// Open in Google Earth
				if (path != "") ageClass.OpenKmlFile(path, 0);
			}
		}
		/// <summary>
		/// Returns the saved path, or "" when the user cancels or xmlParsing reports failure, so
		/// the caller opens nothing.
		/// </summary>
		private string SaveKMLData()
		{
			string path = AskForSaveFile();
			// An empty string means the dialog was cancelled.
			if (path == "") return "";
			xmlParsing xmlp = new xmlParsing();
			// A new, unshown ProgressBar is passed only to satisfy the parameter.
			if (!xmlp.saveKMLData(path, "Path", latLongAltArray, new ProgressBar(), true)) return "";

			return path;
		}

		/// <summary>
		/// Offers "test.kml" as the default name and returns "" on cancel.
		/// </summary>
		private string AskForSaveFile()
		{
			SaveFileDialog sfdlg = new SaveFileDialog();
			sfdlg.Filter = "KML File(*.kml)|*.kml|All Files (*.*)|*.*";
			sfdlg.FileName = "test.kml";
			if (sfdlg.ShowDialog(this) == DialogResult.OK)
				return sfdlg.FileName;
			else
				return "";
		}

		/// <summary>
		/// Opens a new, non-modal about box on each click.
		/// </summary>
		private void tsbtnAbout_Click(object sender, EventArgs e)
		{
			AboutBox1 ab = new AboutBox1();
			ab.Show();
		}
		/// <summary>
		/// Clears only the on-screen list; latLongAltArray and the log file keep their contents.
		/// </summary>
		private void tsbtnClear_Click(object sender, EventArgs e)
		{
			geCntrl.TestGetFeature();
			lbData.Items.Clear();
		}

		#endregion // Button Click events...

		/// <summary>
		/// Opens SaveFileDialogKML as its own dialog; the form does not read its result.
		/// </summary>
		private void tslConvertNMEA_Click(object sender, EventArgs e)
		{
			SaveFileDialogKML sfkml = new SaveFileDialogKML();
			sfkml.ShowDialog();
		}
		private void tpControls_Click(object sender, EventArgs e)
		{

		}

		private void timer1_tick(object sender, EventArgs e)
		{
			// The first tick only marks startup and the second sets loaded. From the third tick
			// on, each tick writes coordinates and moves tickerLat by 0.001, which is 0.001 per
			// second at the 1000 ms interval.
			if (firstLoad)
			{
				// The interval is already 1000 from InitializeComponent, so the tick rate does not
				// change.
				timer1.Interval = 1000;
				firstLoad = false;
			}
			else
			{
				if (!loaded)
				{
					loaded = true;
				}
				else
				{
					xmlParsing xmlp = new xmlParsing();
					// Each tick writes the current ticker position through xmlParsing before
					// stepping the latitude.
					xmlp.saveKMLNetworkLinkCoordinates(tickerLat, tickerLong, tickerAlt);
					tickerLat -= 0.001;
				}
			}
		}

		private void ledSpeed_Click(object sender, EventArgs e)
		{

		}

	}
}
