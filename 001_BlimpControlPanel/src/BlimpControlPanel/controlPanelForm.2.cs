using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;

namespace BlimpControlPanel
{
    public class controlPanelForm : Form
    {
        #region Constants and Defaults

        /// <summary>
        /// Order of values in the comma-free telemetry stream, used as the position in
        /// HandleNonCommaSeperatedData.
        /// </summary>
        private const int DATA_VALID_INDEX = 0;
        private const int DATA_SATELLITES_INDEX = 1;
        private const int DATA_TIME_INDEX  =  2;
        private const int DATA_DATE_INDEX  = 3;
        private const int DATA_LATITUDE_INDEX = 4;
        private const int DATA_LONGITUDE_INDEX = 5;
        private const int DATA_ALTITUDE_INDEX = 6;
        private const int DATA_SPEED_INDEX = 7;
        private const int DATA_HEADING_INDEX = 8;
        #endregion

        private SerialPort serialPort1;
        private Thread serialPortThread = null;
        private Thread sendPortThread = null;
        private Thread readPortThread = null;

        protected Queue<String> messageQueue = null;
        private String lastCommandSent = "";
        private int lastReceivedIndex = -1;

        private EventWaitHandle ewh = null;
        private Queue<String> writeQueue = null;

        private ulong curTime = 0;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(controlPanelForm));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.lbData = new System.Windows.Forms.ListBox();
            this.gbGPSData = new System.Windows.Forms.GroupBox();
            this.pcEastWest = new BlimpControlPanel.ParameterControl();
            this.pcNorthSouth = new BlimpControlPanel.ParameterControl();
            this.pcLongitude = new BlimpControlPanel.ParameterControl();
            this.pcSpeed = new BlimpControlPanel.ParameterControl();
            this.pcLatitude = new BlimpControlPanel.ParameterControl();
            this.pcAltitude = new BlimpControlPanel.ParameterControl();
            this.pcHeading = new BlimpControlPanel.ParameterControl();
            this.gbGPSInfo = new System.Windows.Forms.GroupBox();
            this.pcDate = new BlimpControlPanel.ParameterControl();
            this.pcTime = new BlimpControlPanel.ParameterControl();
            this.pcSatellites = new BlimpControlPanel.ParameterControl();
            this.pcDataValid = new BlimpControlPanel.ParameterControl();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbtnConnect = new System.Windows.Forms.ToolStripButton();
            this.tsbtnSetup = new System.Windows.Forms.ToolStripButton();
            this.tsbtnSave = new System.Windows.Forms.ToolStripButton();
            this.tsbtnAbout = new System.Windows.Forms.ToolStripButton();
            this.tsbtnClear = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnLogGPSData = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tslConvertNEMA = new System.Windows.Forms.ToolStripLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panelGoogleEarth = new System.Windows.Forms.Panel();
            this.cbPauseData = new System.Windows.Forms.CheckBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpGoogleEarth = new System.Windows.Forms.TabPage();
            this.tpControls = new System.Windows.Forms.TabPage();
            this.ledHeading = new PolyMonControls.LED8Segment();
            this.ledSpeed = new PolyMonControls.LED8Segment();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.rgHeading = new PolyMonControls.RadialGauge();
            this.bgAltitude = new PolyMonControls.BarGauge();
            this.rgSpeed = new PolyMonControls.RadialGauge();
            this.motorControl1 = new BlimpControlPanel.MotorControl();
            this.statusStrip1.SuspendLayout();
            this.gbGPSData.SuspendLayout();
            this.gbGPSInfo.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpGoogleEarth.SuspendLayout();
            this.tpControls.SuspendLayout();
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
            this.tslConvertNEMA});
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
            // tslConvertNEMA
            // 
            this.tslConvertNEMA.Image = global::BlimpControlPanel.Properties.Resources.application_form_edit;
            this.tslConvertNEMA.Name = "tslConvertNEMA";
            this.tslConvertNEMA.Size = new System.Drawing.Size(102, 22);
            this.tslConvertNEMA.Text = "Convert NMEA";
            this.tslConvertNEMA.Click += new System.EventHandler(this.tslConvertNEMA_Click);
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
            // tpControls
            // 
            this.tpControls.BackColor = System.Drawing.Color.Transparent;
            this.tpControls.Controls.Add(this.ledHeading);
            this.tpControls.Controls.Add(this.ledSpeed);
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
            // ledHeading
            // 
            this.ledHeading.BackgroundImage = global::System.Drawing.Color.Empty;
            this.ledHeading.BackgroundImageLayout = global::System.Drawing.Color.Empty;
            this.ledHeading.Location = new System.Drawing.Point(292, 244);
            this.ledHeading.Name = "ledHeading";
            this.ledHeading.Padding = new System.Windows.Forms.Padding(3, 1, 1, 1);
            this.ledHeading.Size = new System.Drawing.Size(200, 30);
            this.ledHeading.TabIndex = 28;
            // 
            // ledSpeed
            // 
            this.ledSpeed.BackgroundImage = global::System.Drawing.Color.Empty;
            this.ledSpeed.BackgroundImageLayout = global::System.Drawing.Color.Empty;
            this.ledSpeed.LitColor = System.Drawing.Color.Ivory;
            this.ledSpeed.Location = new System.Drawing.Point(53, 244);
            this.ledSpeed.Name = "ledSpeed";
            this.ledSpeed.Padding = new System.Windows.Forms.Padding(3, 1, 1, 1);
            this.ledSpeed.Size = new System.Drawing.Size(200, 30);
            this.ledSpeed.TabIndex = 24;
            this.ledSpeed.UnlitColor = System.Drawing.Color.DeepSkyBlue;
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
            this.rgHeading.BackgroundImage = global::System.Drawing.Color.Empty;
            this.rgHeading.BackgroundImageLayout = global::System.Drawing.Color.Empty;
            this.rgHeading.Location = new System.Drawing.Point(292, 38);
            this.rgHeading.MajorTicks = new PolyMonControls.RadialGauge.MajorTicksType() {
            	NumTicks = 12,
            	TickSize = 15
            };
            this.rgHeading.Name = "rgHeading";
            this.rgHeading.Needle = new PolyMonControls.RadialGauge.NeedleType() {
            	CenterColor = System.Drawing.Color.Silver,
            	Color = System.Drawing.Color.Black
            };
            this.rgHeading.RangeEnd = 360;
            this.rgHeading.Size = new System.Drawing.Size(200, 200);
            this.rgHeading.StartAngle = 0F;
            this.rgHeading.Sweep = -360F;
            this.rgHeading.TabIndex = 24;
            this.rgHeading.Value = 50;
            // 
            // bgAltitude
            // 
            this.bgAltitude.BackgroundImage = global::System.Drawing.Color.Empty;
            this.bgAltitude.BackgroundImageLayout = global::System.Drawing.Color.Empty;
            this.bgAltitude.BarColor = System.Drawing.Color.LawnGreen;
            this.bgAltitude.HeatLevelStyle = ((PolyMonControls.BarGauge.HeatLevel.HeatLevelStyles)(1));
            this.bgAltitude.Location = new System.Drawing.Point(53, 310);
            this.bgAltitude.Name = "bgAltitude";
            this.bgAltitude.Padding = new System.Windows.Forms.Padding(5, 5, 10, 5);
            this.bgAltitude.Size = new System.Drawing.Size(439, 60);
            this.bgAltitude.TabIndex = 23;
            this.bgAltitude.Text = "barGauge1";
            this.bgAltitude.TextLabelPosition = ((PolyMonControls.BarGauge.TextLabelPositions)(3));
            this.bgAltitude.Value = 0;
            // 
            // rgSpeed
            // 
            this.rgSpeed.BackgroundImage = global::System.Drawing.Color.Empty;
            this.rgSpeed.BackgroundImageLayout = global::System.Drawing.Color.Empty;
            this.rgSpeed.Location = new System.Drawing.Point(53, 38);
            this.rgSpeed.Name = "rgSpeed";
            this.rgSpeed.Size = new System.Drawing.Size(200, 200);
            this.rgSpeed.TabIndex = 22;
            // 
            // motorControl1
            // 
            this.motorControl1.AutoSize = true;
            this.motorControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.motorControl1.Location = new System.Drawing.Point(268, 29);
            this.motorControl1.Name = "motorControl1";
            this.motorControl1.Size = new System.Drawing.Size(253, 84);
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
            this.tpGoogleEarth.ResumeLayout(false);
            this.tpControls.ResumeLayout(false);
            this.tpControls.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.StatusStrip statusStrip1;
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
        private System.Windows.Forms.ToolStripLabel tslConvertNEMA;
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
        private PolyMonControls.LED8Segment ledHeading;
        private PolyMonControls.LED8Segment ledSpeed;

        private void controlPanelForm_Load(object sender, EventArgs e)
        {
            toolStripStatusLabel1.Text = "Disconnected";

            //Remove the Blank Tab page
            tabControl1.TabPages.RemoveByKey(tpGoogleEarth.Name);
            // The Google Earth tab is removed at startup, so only the Controls tab is shown.
            tabControl1.Update();
        }

        /// <summary>
        /// The port is closed first so that both thread loops, which test IsOpen, can exit. Each
        /// thread is then aborted and given up to 3 s to end.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (serialPort1.IsOpen)
            {
                connectDisconnect();
            }
                        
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

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
        }

        #region Constructors

        public controlPanelForm()
        {
            InitializeComponent();

            // AutoReset, so one Set releases a single WaitOne in the writer and the handle then
            // returns to unsignaled.
            ewh = new EventWaitHandle(false, EventResetMode.AutoReset);
            writeQueue = new Queue<string>(100);
            motorControl1.writeCommand += new MotorControl.WriteCommandHandler(motorControl1_writeCommand);
            // Full scale of the altitude bar.
            bgAltitude.Axis.Max = 2000;
        }

        void motorControl1_writeCommand(string message)
        {
            this.writeQueue.Enqueue(message);
        }

        #endregion


        #region Connection Methods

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
        /// Toggles the port. Returns false only when there is no port or it fails to open.
        /// Exceptions are swallowed and still return true.
        /// </summary>
        private bool ConnectDisconnectPort()
        {

            try
            {
                if (serialPort1 == null)
                {
                    return false;
                }

                if (serialPort1.IsOpen == true)
                {
                    serialPort1.Close();
                    UpdateLabelsAndButtons(false);
                }
                else
                {
                    if (SetupAndOpenSerialPort(serialPort1) == false)
                    {
                        MessageBox.Show(this, "Failure to open Serial Port, Please check settings and try again", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    // Resets the altitude sample count for the new session.
                    curTime = 0;
                    UpdateLabelsAndButtons(true);

                    //Start a thread for reading the the serial port
                    StartReadThread();
                    StartSendThread();
                }
            }
            catch
            {
            }

            return true;
        }

        private void StartSendThread()
        {
            if (serialPort1.IsOpen)
            {
                sendPortThread = new Thread(sendPortWriteThread);
                sendPortThread.Start(serialPort1);
            }
        }

        private void StartReadThread()
        {
            if (serialPort1.IsOpen)
            {
                serialPortThread = new Thread(serialPortReadThread);
                serialPortThread.Start(serialPort1);
            }
        }

        private void UpdateLabelsAndButtons(bool Connect)
        {
            if (Connect)
            {
                toolStripStatusLabel1.Text = "Comm Port: " + serialPort1.PortName + " Connected: " + serialPort1.BaudRate + ", " + serialPort1.Parity + ", " + serialPort1.DataBits;

                tsbtnConnect.Text = "Disconnect";
                tsbtnConnect.Image = global::BlimpControlPanel.Properties.Resources.connect;
            }
            else
            {
                toolStripStatusLabel1.Text = "Disconnected";
                tsbtnConnect.Text = "Connect";
                tsbtnConnect.Image = global::BlimpControlPanel.Properties.Resources.disconnect;
            }

            // Connecting or disconnecting makes the positional parser wait for a new colon line
            // before it accepts values.
            lastReceivedIndex = -1;
            motorControl1.ResetCommandStatusLabel();
        }

        private bool SetupAndOpenSerialPort(SerialPort sp)
        {
            if (SetDefaultSerialPort(sp))
            {
                // Raises DataReceived for every byte. The read thread polls BytesToRead and does
                // not use this event.
                sp.ReceivedBytesThreshold = 1;
                sp.Open();
                return sp.IsOpen;
            }

            return false;
        }

        #endregion

        #region Update Methods

        /// <summary>
        /// Configures the port only if the saved port name is among the ports the system reports.
        /// Stop bits, parity and handshake are fixed. Baud rate and data bits come from settings.
        /// </summary>
        private bool SetDefaultSerialPort(SerialPort sp)
        {
            //Check to see if the current port is in the list
            foreach (string s in SerialPort.GetPortNames())
            {
                if (sp == serialPort1 && s == Properties.Settings.Default.ComPort)
                {
                    sp.StopBits = StopBits.One;
                    sp.BaudRate = Properties.Settings.Default.BaudRate;
                    sp.DataBits = Properties.Settings.Default.DataBits;

                    sp.PortName = Properties.Settings.Default.ComPort;

                    sp.Parity = Parity.None;
                    sp.Handshake = Handshake.None;
            
                    return true;
                }
            }

            if (sp == serialPort1)
                MessageBox.Show("Error: " + Properties.Settings.Default.ComPort + " not found.\nPlease choose another port and try again.\n", "Comm Port Not Found", MessageBoxButtons.OK, MessageBoxIcon.Error);  
       
            return false;      
        }

        private string LastCommand
        {
            get { return lastCommandSent; }
            set { lastCommandSent = value; }
        }

        private delegate void UpdateDataCallBack(String newline);

        private void UpdateDataBoxes(string newLine)
        {
            if (!cbPauseData.Checked)
            {
                // TrimEnd with an empty array strips trailing whitespace, including the line
                // ending.
                lbData.Items.Add(newLine.TrimEnd(new char[] { }));
                this.lbData.SelectedIndex = lbData.Items.Count - 1;
            }

            // Lines that fail the checksum are still shown in the log but are not parsed into the
            // panels.
            SaveFileDialogKLM sfd = new SaveFileDialogKLM();
            if (!sfd.CheckSumValid(new String[] {newLine}))
            {
                return;
            }

            String[] data = newLine.Split(new char[] { ',' });
            UpdateParameters(data);            

        }

        private void UpdateParameters(string[] parameterData)
        {
            // A line without commas splits into one element and goes to the positional parser.
            if (parameterData.Length == 1)
            {
                HandleNonCommaSeperatedData(parameterData);
                return;
            }

            HandleCommaSeperatedData(parameterData);
        }

        private void HandleCommaSeperatedData(string[] parameterData)
        {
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

        #region NEMAMessageParsers

        private void ParsePPSTimingMessageData(string[] parameterData)
        {
            
        }

        private void ParseCourseSpeedInformationToGroundData(string[] parameterData)
        {
            // VTG sentences with any other field count are ignored. Field 1 is the course and
            // field 7 the speed in km/h.
            if (parameterData.Length == 10)
            {
                pcHeading.ParameterValue = parameterData[1];
                pcSpeed.ParameterValue = GetMPHFromKMPH(parameterData[7]);

                double tempSpeed = 0;
                // The speed is parsed back from the converted text shown on the panel.
                if (double.TryParse(pcSpeed.ParameterValue, out tempSpeed))
                {
                    ledSpeed.Value = tempSpeed;
                    rgSpeed.Value = tempSpeed;
                }

                double tempHeading = 0;
                // Below 1 mph both heading displays read 0 instead of the reported course.
                if (tempSpeed >= 1.0 && double.TryParse(pcHeading.ParameterValue, out tempHeading))
                {
                    ledHeading.Value = tempHeading;
                    rgHeading.Value = tempHeading;
                    
                }
                else
                {             
                    rgHeading.Value = 0;
                    ledHeading.Value = 0;
                }

            }
        }

        /// <summary>
        /// Converts km/h text to mph text, for example "10" gives 6.21371192. Unparseable input
        /// gives "0".
        /// </summary>
        private static string GetMPHFromKMPH(string strSpeedInKM)
        {
            double tempSpeed = 0;
            double convertedSpeed = 0;
            if (double.TryParse(strSpeedInKM, out tempSpeed))
            {
                convertedSpeed = (tempSpeed) * 0.621371192;
            }
           
            return convertedSpeed.ToString();
        }

        private void ParseTimeDatePositionSpeedData(string[] parameterData)
        {
            // RMC sentences with any other field count are ignored. Field 2 is "A" when the fix is
            // valid.
            if (parameterData.Length == 13)
            {
                string orgText = pcDataValid.ParameterValue;
                pcDataValid.ParameterValue = parameterData[2] == "A" ? "Yes" : "No";

                // A line is written to the log only when the valid state changes.
                if (orgText != pcDataValid.ParameterValue)
                {
                    lbData.Items.Add("Data Valid: " + pcDataValid.ParameterValue);
                }
                ParseValidTimeDateData(parameterData);
            }
        }

        /// <summary>
        /// Time, date and position are updated only for a valid fix. Otherwise the last values stay
        /// on the panels. Latitude and longitude are shown as the raw field text, with no
        /// conversion.
        /// </summary>
        private void ParseValidTimeDateData(string[] parameterData)
        {
            if (parameterData[2] == "A")
            {
                Utilities util = new Utilities();
                pcTime.ParameterValue = util.FormatTime(parameterData[1]);
                pcDate.ParameterValue = util.FormatDate(parameterData[9]);
                pcLatitude.ParameterValue = parameterData[3];
                pcNorthSouth.ParameterValue = parameterData[4];
                pcLongitude.ParameterValue = parameterData[5];
                pcEastWest.ParameterValue = parameterData[6];
            }
        }

        private void ParseSignalToNoiseSignalStrengthData(string[] parameterData)
        {
        }

        private void ParseSatInViewEleAzSNRData(string[] parameterData)
        {
            int totalDataLength = parameterData.Length;
        }

        private void ParseOpModePosSolutionData(string[] parameterData)
        {
            int totalDataLength = parameterData.Length;
        }

        private void ParseLatLongTimeStatusData(string[] parameterData)
        {
        }

        private void ParseTimePostionFixData(string[] parameterData)
        {
            // GGA sentences with any other field count are ignored. Field 7 is the satellite count
            // and field 9 the altitude in meters.
            if (parameterData.Length == 15)
            {
                Utilities util = new Utilities();
                pcSatellites.ParameterValue = parameterData[7];
                pcAltitude.ParameterValue = util.ConvertMetersToFeet(parameterData[9]);

                
                double altitude = 0;
                if (double.TryParse(pcAltitude.ParameterValue, out altitude))
                {
                    // curTime counts the GGA altitudes that parsed since the last connect.
                    curTime++;
                }
            }
        }

        #endregion

        /// <summary>
        /// Positional parser for telemetry lines that have no commas. A line containing ':' is
        /// taken as the time value and resyncs the position to DATA_TIME_INDEX. Until the first
        /// such line arrives, lastReceivedIndex stays -1 and lines are ignored.
        /// </summary>
        private void HandleNonCommaSeperatedData(string[] parameterData)
        {
            string [] text = parameterData[0].Split(new char[] { ':' });
            if (text.Length > 1)
            {
                lastReceivedIndex = 2;
            }
            else if (lastReceivedIndex == -1)
            {
                return;
            }
     

            // Each line fills the field at the current position, then the position moves on. For
            // example, after a colon line (index 2) the next line is read as the date (3), then
            // latitude (4), and so on.
            switch (lastReceivedIndex)
            {
                case DATA_VALID_INDEX:
                    // Int32.Parse throws on text that is not an integer. Any non-zero value shows
                    // as "Yes".
                    pcDataValid.ParameterValue = (Int32.Parse(parameterData[0]) == 0 ? "No" : "Yes");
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

            // After heading (8) the sequence wraps to data valid (0), so the stream is read as
            // repeating blocks of 9 values.
            if (lastReceivedIndex < DATA_HEADING_INDEX)
            {
                lastReceivedIndex++;
            }
            else
            {
                lastReceivedIndex = DATA_VALID_INDEX;
            }  
       }

        #endregion

        #region Thread Methods

        /// <summary>
        /// Polls the write queue every 100 ms while the port stays open. Any exception ends the
        /// thread and resets the connection labels.
        /// </summary>
        private void sendPortWriteThread(Object sp)
        {
            if (sp == null)
                return;
            SerialPort myPort = (SerialPort)sp;
            try
            {
                while (myPort.IsOpen)
                {
                    Application.DoEvents();
                    while (myPort.IsOpen && writeQueue.Count > 0)
                    {
                        WriteSerialPort(myPort);
                    }
                    Thread.Sleep(100);
                }
            }
            catch
            {
                UpdateLabelsAndButtons(false);
            }
        }

        /// <summary>
        /// Sends every queued command and waits for its echo. Each command is written up to 3
        /// times, and each try waits up to 1000 ms for the read thread to signal. The read thread
        /// clears LastCommand when the echo arrives, which ends the retry loop early. The motor
        /// control is disabled while a command is in flight.
        /// </summary>
        private void WriteSerialPort(SerialPort spObject)
        {
            byte retryCount = 0;
            while (this.writeQueue.Count > 0)
            {
                motorControl1.Enabled = false;

                LastCommand = this.writeQueue.Dequeue();
                retryCount = 0;

                for (; retryCount < 3 && LastCommand != ""; retryCount++)
                {
                    // Reset before each write so a signal left over from an earlier echo is not
                    // taken as the acknowledgement of this try.
                    ewh.Reset();
                    this.serialPort1.WriteLine(LastCommand + "\n\r");
                    ewh.WaitOne(1000);
                }

                motorControl1.Enabled = true;
            }
            // Only the last command taken from the queue decides the failure label. A non-empty
            // LastCommand here means all 3 tries timed out without a matching echo.
            if (LastCommand != "")
            {
                motorControl1.SetCommandStatusLabel(false);
            }

            LastCommand = "";
        }

        /// <summary>
        /// Loops without sleeping while the port is open, reading whenever bytes are waiting.
        /// </summary>
        private void serialPortReadThread(Object sp)
        {
            if (sp == null)
                return;
            SerialPort myPort = (SerialPort)sp;
            try
            {
                while (myPort.IsOpen)
                {
                    Application.DoEvents();
                    while (myPort.IsOpen && myPort.BytesToRead > 0)
                    {
                        ReadSerialPort(myPort);
                    }
                }
            }
            catch
            {
                UpdateLabelsAndButtons(false);
            }
        }

        private void ReadSerialPort(SerialPort sp)
        {
            if (sp != null)
            {
                if (!sp.IsOpen || sp.BytesToRead == 0)
                    return;
            }

            try
            {

                int bytesToRead = sp.BytesToRead;

                if (sp.IsOpen)
                {
                    Application.DoEvents();
                    // ReadLine blocks until the port's NewLine arrives or ReadTimeout expires.
                    string line = sp.ReadLine();

                    if (line.Length == 0)
                        return;

                    // A line counts as an acknowledgement only if, once trimmed, it matches the
                    // last command exactly (ordinal, case-sensitive). Setting the event wakes the
                    // writer, and clearing LastCommand stops its retries.
                    if (LastCommand.Length > 0 && line.Length > 0 && String.Compare(LastCommand, line.Trim()) == 0)
                    {
                        ewh.Set();
                        LastCommand = "";
                        motorControl1.SetCommandStatusLabel(true);
                    }

                    // Echo lines are still passed on, so they show up in the log like any other
                    // line.
                    UpdateData(line);
                }
            }
            catch
            {
            }     
        }

        /// <summary>
        /// Lines from the read thread are marshaled to the UI thread. Invoke blocks the reader
        /// until the panels have been updated.
        /// </summary>
        private void UpdateData(String newline)
        {
            if (!this.IsDisposed && this.InvokeRequired)
            {
                UpdateDataCallBack updateDataBoxes = new UpdateDataCallBack(UpdateDataBoxes);
                this.Invoke(updateDataBoxes, new object[] { newline });
                return;
            }

            UpdateDataBoxes(newline);
        }

        #endregion 

        #region UI EVents

        /// <summary>
        /// Settings saved here are what SetDefaultSerialPort uses on the next connect.
        /// </summary>
        private void tsbtnSetup_Click(object sender, EventArgs e)
        {
            SetupForm sForm = new SetupForm(serialPort1);
            DialogResult dr = sForm.ShowDialog();
            if (dr == DialogResult.OK)
            {
                serialPort1 = sForm.GetUpdatedSerialPort();
                if (serialPort1 != null)
                {
                    Properties.Settings.Default.ComPort = serialPort1.PortName;
                    Properties.Settings.Default.BaudRate = serialPort1.BaudRate;
                    Properties.Settings.Default.DataBits = serialPort1.DataBits;
                    Properties.Settings.Default.Save();
                }
            }
        }

        private void tsbtnConnect_Click(object sender, EventArgs e)
        {
            // Setup stays disabled while connected. The button text reads "Connect" only after a
            // disconnect or a failed open.
            tsbtnSetup.Enabled = false;
            connectDisconnect();
            if (tsbtnConnect.Text == "Connect")
                tsbtnSetup.Enabled = true;
        }

        private void tsbtnSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Text (*.txt) | *.txt";
            sfd.DefaultExt = ".txt";

            if (sfd.ShowDialog() == DialogResult.OK)
            {
                // New lines are not added to the log while it is being written. The file is
                // overwritten, not appended.
                cbPauseData.Checked = true;
                string filename = sfd.FileName;
                System.IO.StreamWriter file = new System.IO.StreamWriter(filename, false);

                ListBox.ObjectCollection strData = lbData.Items;


                foreach (string data in strData)
                {
                    file.WriteLine(data);
                }
                file.Close();
                cbPauseData.Checked = false;
            }
        }
     
        private void tsbtnAbout_Click(object sender, EventArgs e)
        {
            AboutBox1 about = new AboutBox1();
            about.Show();
        }

        private void tsbtnClear_Click(object sender, EventArgs e)
        {
            lbData.Items.Clear();
        }

        private void tslConvertNEMA_Click(object sender, EventArgs e)
        {
            SaveFileDialogKLM konverter = new SaveFileDialogKLM();
            konverter.ShowDialog();
        }

        #endregion


        private void tpControls_Click(object sender, EventArgs e)
        {

        }
    }
}
