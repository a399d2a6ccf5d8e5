/*
 * Runs the form against a real serial port. The Vehicle helper starts an external process on a
 * fixed port, and the tests connect to it through the toolbar. They check setup, failure on a
 * missing port, live sentence handling and motor command round trips. Closing the form in finally
 * is what stops the serial and send threads, which ThreadsEnded reads through the form's private
 * Thread fields.
 */
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BlimpControlPanel.Properties;
using PolyMonControls;
using Xunit;

namespace BlimpControlPanel.Tests
{
    public class SerialTests
    {
        /// <summary>
        /// Settings.Default is shared across tests, so each connecting test sets all three port
        /// values before starting the form. The Connect click is posted because a failed open
        /// raises modal boxes.
        /// </summary>
        private static controlPanelForm ConnectedForm(string port)
        {
            Settings.Default.ComPort = port;
            Settings.Default.BaudRate = 4800;
            Settings.Default.DataBits = 8;
            controlPanelForm form = Ui.StartForm();
            Ui.Post(() => Ui.Field<ToolStripButton>(form, "tsbtnConnect").PerformClick());
            return form;
        }

        private static string Status(controlPanelForm form)
        {
            // The first status strip item carries the connection text, such as Disconnected.
            return Ui.Run(() => Ui.Field<StatusStrip>(form, "statusStrip1").Items[0].Text);
        }

        private static bool ThreadsEnded(controlPanelForm form)
        {
            // Read straight from the test thread, not through Run; it is true only when both
            // threads have stopped.
            return !Ui.Field<Thread>(form, "serialPortThread").IsAlive && !Ui.Field<Thread>(form, "sendPortThread").IsAlive;
        }

        [Fact]
        public void Setup_SavesChosenPortAsDefaults_ConnectOpensItAndDisconnectEndsThreads()
        {
            using (new Vehicle())
            {
                controlPanelForm form = Ui.StartForm();
                try
                {
                    // Posted because Setup opens as a modal dialog.
                    Ui.Post(() => Ui.Field<ToolStripButton>(form, "tsbtnSetup").PerformClick());
                    Form setup = Ui.WaitForDialog("Setup");
                    Ui.Run(() =>
                    {
                        Ui.Field<ComboBox>(setup, "cbPortName").SelectedItem = Vehicle.Port;
                        Ui.Field<ComboBox>(setup, "cbBaudRate").SelectedItem = "9600";
                        Ui.Field<ComboBox>(setup, "cbDataBits").SelectedItem = "7";
                    });
                    Ui.Click(setup, "OK");
                    // OK is posted, so the test waits until the chosen baud rate has reached the
                    // settings.
                    Ui.WaitFor(() => Settings.Default.BaudRate == 9600, "the settings to be saved");
                    Assert.Equal(Vehicle.Port, Settings.Default.ComPort);
                    Assert.Equal(7, Settings.Default.DataBits);
                    // Reload discards in-memory values and rereads the stored ones, and the
                    // vehicle type still reads Blimp afterwards.
                    Settings.Default.Reload();
                    Assert.Equal("Blimp", Settings.Default.VehicleType);

                    // A successful open shows no dialog, so this click can run synchronously. The
                    // status then lists baud rate, parity and data bits from the setup just saved,
                    // and Setup stays disabled while connected.
                    Ui.Run(() => Ui.Field<ToolStripButton>(form, "tsbtnConnect").PerformClick());
                    Assert.Equal("Comm Port: " + Vehicle.Port + " Connected: 9600, None, 7", Status(form));
                    Assert.False(Ui.Run(() => Ui.Field<ToolStripButton>(form, "tsbtnSetup").Enabled));

                    // A second Connect click disconnects. The threads may take a moment to end,
                    // hence the wait.
                    Ui.Run(() => Ui.Field<ToolStripButton>(form, "tsbtnConnect").PerformClick());
                    Assert.Equal("Disconnected", Status(form));
                    Ui.WaitFor(() => ThreadsEnded(form), "both threads to end");
                }
                finally
                {
                    Ui.Run(() => form.Close());
                }
            }
        }

        [Fact]
        public void Connect_SavedPortMissing_SaysCommPortNotFound()
        {
            // No port exists at this path, so the connect attempt shows two modal boxes in turn,
            // each answered with OK.
            controlPanelForm form = ConnectedForm("/dev/ttyUSB_missing");
            try
            {
                Ui.Click(Ui.WaitForDialog("Comm Port Not Found"), "OK");
                Ui.Click(Ui.WaitForDialog("Error"), "OK");
                Ui.WaitFor(() => Ui.Field<ToolStripButton>(form, "tsbtnSetup").Enabled, "Setup to be enabled again");
                Assert.Equal("Disconnected", Status(form));
            }
            finally
            {
                Ui.Run(() => form.Close());
            }
        }

        [Fact]
        public void LiveData_FillsPanelsGaugesAndLogFile_ChecksumFailuresOnlyShown()
        {
            using (new Vehicle())
            {
                controlPanelForm form = ConnectedForm(Vehicle.Port);
                // The log file name is read before the form closes, and the file is read back
                // after it closes.
                string logFile = Ui.Field<string>(form, "currentFilename");
                try
                {
                    // This GGA line carries a checksum that does not match, yet it still appears
                    // in the data list.
                    Ui.WaitFor(() => Ui.Field<ListBox>(form, "lbData").Items.Contains("$GPGGA,123600,4808.000,N,01132.000,E,1,08,0.9,999.9,M,46.9,M,,*00"), "the line with a bad checksum");
                    Assert.Equal("Yes", Ui.Value(form, "pcDataValid"));
                    Assert.Equal("08", Ui.Value(form, "pcSatellites"));
                    Assert.Equal("23/03/94", Ui.Value(form, "pcDate"));
                    Assert.Equal("N", Ui.Value(form, "pcNorthSouth"));
                    Assert.Equal("E", Ui.Value(form, "pcEastWest"));
                    // 549.4 m gives 549.4 × 3.2808399 ≈ 1802.5 ft, which also puts the altitude
                    // bar above 1700.
                    Assert.Equal(549.4 * 3.2808399, double.Parse(Ui.Value(form, "pcAltitude")), 3);
                    Assert.Equal(41.5 * 0.621371192, Ui.Run(() => Ui.Field<RadialGauge>(form, "rgSpeed").Value), 3);
                    Assert.Equal(84.4, Ui.Run(() => Ui.Field<RadialGauge>(form, "rgHeading").Value), 3);
                    Assert.Equal("84.4", Ui.Run(() => Ui.Field<Label>(form, "lblHeading").Text));
                    Assert.True(Ui.Run(() => Ui.Field<BarGauge>(form, "bgAltitude").Value) > 1700);
                }
                finally
                {
                    Ui.Run(() => form.Close());
                }
                // Both threads must have ended by the time Close returns.
                Assert.True(ThreadsEnded(form));
                string[] logged = File.ReadAllLines(logFile);
                Assert.Contains(logged, line => line.StartsWith("$GPRMC,"));
                // Good sentences reach the log file, but the line ending *00, with its failed
                // checksum, does not.
                Assert.DoesNotContain(logged, line => line.EndsWith("*00"));
            }
        }

        [Theory]
        [InlineData(false, "Successful")]
        [InlineData(true, "Failed")]
        public void MotorCommand_ReachesVehicle_StatusFollowsItsEcho(bool silent, string status)
        {
            // A silent vehicle process sends no echo, so the status reads Failed; otherwise it
            // reads Successful.
            using (Vehicle vehicle = new Vehicle(silent))
            {
                // The threads may touch the motor controls only through the UI thread.
                Control.CheckForIllegalCrossThreadCalls = true;
                controlPanelForm form = ConnectedForm(Vehicle.Port);
                try
                {
                    MotorControl motor = Ui.Field<MotorControl>(form, "motorControl1");
                    // The test waits for the motor controls to be enabled after connecting before
                    // pressing Turn Left.
                    Ui.WaitFor(() => motor.Enabled, "the motor controls");
                    Ui.Run(() => Ui.Field<Button>(motor, "btnTurnLeft").PerformClick());
                    Ui.WaitFor(() => Ui.Field<Label>(motor, "lblCmdStatus").Text == status, status);
                    // The vehicle process prints each command it receives, so LEFT must appear
                    // whatever the status.
                    Assert.Contains("received: LEFT", vehicle.Output);
                }
                finally
                {
                    Ui.Run(() => form.Close());
                    // The flag is static, so it is reset for the tests that follow.
                    Control.CheckForIllegalCrossThreadCalls = false;
                }
            }
        }
    }
}
