/*
 * Checks smaller rules of the control panel one at a time. NMEA sentences go straight into the
 * form's private UpdateDataBoxes on the UI thread, and the motor control and About box are driven
 * through their own buttons and boxes. Each form test closes its window in finally, so a failed
 * assertion does not leave it open for the tests that follow.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EARTHLib;
using PolyMonControls;
using Xunit;

namespace BlimpControlPanel.Tests
{
    public class RulesTests
    {
        [Fact]
        public void Vtg_UnderOneMph_ReadsHeadingZero()
        {
            controlPanelForm form = Ui.StartForm();
            try
            {
                // The ground speed is 1.0 km/h, which becomes 1.0 × 0.621371192 ≈ 0.62 mph. Below
                // one mph the heading gauge and label read 0, while the heading panel still shows
                // the sentence's 084.4.
                Ui.Call(form, "UpdateDataBoxes", "$GPVTG,084.4,T,081.3,M,000.5,N,001.0,K,A*25");
                Assert.Equal("084.4", Ui.Value(form, "pcHeading"));
                Assert.Equal(0.621371192, Ui.Run(() => Ui.Field<RadialGauge>(form, "rgSpeed").Value), 6);
                Assert.Equal(0, Ui.Run(() => Ui.Field<RadialGauge>(form, "rgHeading").Value));
                Assert.Equal("0", Ui.Run(() => Ui.Field<Label>(form, "lblHeading").Text));
            }
            finally
            {
                Ui.Run(() => form.Close());
            }
        }

        [Fact]
        public void Rmc_NotValid_LeavesPositionAndViewAlone()
        {
            controlPanelForm form = Ui.StartForm();
            try
            {
                Ui.Call(form, "UpdateDataBoxes", SaveAndGoogleEarthTests.Gga);
                // The V in the status field marks this fix as not valid. The expected "--" and
                // zero camera latitude show that neither this sentence nor the earlier GGA put a
                // position on screen or moved the camera.
                Ui.Call(form, "UpdateDataBoxes", "$GPRMC,123520,V,4807.038,N,01131.000,E,022.4,084.4,230394,003.1,W,A*1A");
                Assert.Equal("No", Ui.Value(form, "pcDataValid"));
                Assert.Equal("--", Ui.Value(form, "pcLatitude"));
                Assert.Equal(0, Ui.Field<ApplicationGEClass>(form, "ageClass").CameraLatitude);
            }
            finally
            {
                Ui.Run(() => form.Close());
            }
        }

        [Fact]
        public void MotorControl_VehicleTypeSwitchesCommands()
        {
            List<string> sent = new List<string>();
            MotorControl motor = Ui.Run(() => new MotorControl());
            // The handler collects every command word the control raises, in the order they are
            // raised.
            motor.writeCommand += sent.Add;
            Ui.Run(() =>
            {
                Ui.Field<ComboBox>(motor, "cbControlType").SelectedItem = "Blimp";
                Ui.Field<Button>(motor, "btnMotorsOn").PerformClick();
                Ui.Field<Button>(motor, "btnGoUp").PerformClick();
                Ui.Field<ComboBox>(motor, "cbControlType").SelectedItem = "Ground Vehicle";
                Ui.Field<Button>(motor, "btnMotorsOn").PerformClick();
                Ui.Field<Button>(motor, "btnGoUp").PerformClick();
                Ui.Field<Button>(motor, "btnGoDown").PerformClick();
                Ui.Field<CheckBox>(motor, "cbLightsOn").Checked = true;
            });
            // The expected list fixes both the words sent under each vehicle type and their order.
            // Any change to which control sends what under either type fails here.
            Assert.Equal(new[] { "ON", "UP", "FORWARD", "ON", "BACK", "LIGHTS" }, sent);
        }

        [Fact]
        public void About_ShowsProductAndVersion_OkClosesIt()
        {
            controlPanelForm form = Ui.StartForm();
            try
            {
                Ui.Run(() => Ui.Field<ToolStripButton>(form, "tsbtnAbout").PerformClick());
                // Run returns after the click, so the About box cannot be holding the UI thread in
                // a modal loop. The box is then found by its title.
                Form about = Ui.WaitForDialog("About BlimpControlPanel");
                Assert.Equal("Version 1.0.0.0", Ui.Run(() => Ui.Field<Label>(about, "labelVersion").Text));
                Ui.Click(about, "OK");
                // Clicking OK is posted, so the test polls until the box is disposed instead of
                // checking at once.
                Ui.WaitFor(() => about.IsDisposed, "About to close");
            }
            finally
            {
                Ui.Run(() => form.Close());
            }
        }
    }
}
