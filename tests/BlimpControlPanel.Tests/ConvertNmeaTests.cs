/*
 * Drives the NMEA-to-KML conversion through the control panel's own UI and checks its result. Each
 * test starts the form, posts a click on the Convert NMEA toolbar label, fills the Save File
 * dialog's NMEA and KML file boxes, clicks Convert, and then either reads the written KML or
 * follows the error box. The form is closed in a finally block, so a failed assertion still closes
 * it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace BlimpControlPanel.Tests
{
    public class ConvertNmeaTests
    {
        /// <summary>Converts the sample; the result completes when the toolbar click has returned.</summary>
        private static IAsyncResult Convert(controlPanelForm form, string kmlPath)
        {
            // The click is posted rather than run and waited on, so the test can go on to find and
            // fill the Save File dialog while the click is still pending.
            IAsyncResult click = Ui.Post(() => Ui.Field<ToolStripLabel>(form, "tslConvertNMEA").PerformClick());
            Form dialog = Ui.WaitForDialog("Save File");
            Ui.Run(() =>
            {
                Ui.Field<TextBox>(dialog, "tbNMEAFilename").Text = Ui.RepositoryFile("stubs/vehicle/sample.txt");
                Ui.Field<TextBox>(dialog, "tbKMLFilename").Text = kmlPath;
            });
            Ui.Click(dialog, "Convert");
            return click;
        }

        [Fact]
        public void Convert_WritesPlacemarksWithNameAndLookAtForEachValidGga()
        {
            controlPanelForm form = Ui.StartForm();
            try
            {
                string path = Ui.TempFile(".kml");
                Convert(form, path);
                Ui.Click(Ui.WaitForDialog("Complete"), "OK");

                XNamespace kml = "http://earth.google.com/kml/2.2";
                // Only placemarks that hold a Point are counted; other placemarks in the file are
                // left out of every check below.
                XElement[] placemarks = XDocument.Load(path).Descendants(kml + "Placemark").Where(p => p.Element(kml + "Point") != null).ToArray();
                // Five GGA sentences in the sample pass their checksum; the sixth does not.
                Assert.Equal(5, placemarks.Length);
                Assert.Equal(new[] { "-0", "-1", "-2", "-3", "-4" }, placemarks.Select(p => p.Element(kml + "name").Value));
                XElement lookAt = placemarks[0].Element(kml + "LookAt");
                // The third argument is xUnit's decimal-place precision, so the coordinates are
                // compared to 5 and 4 places rather than exactly.
                Assert.Equal(11.516667, double.Parse(lookAt.Element(kml + "longitude").Value), 5);
                Assert.Equal(48.1173, double.Parse(lookAt.Element(kml + "latitude").Value), 4);
                // The first GGA comes before any RMC sentence, so its time has no date yet.
                Assert.Equal(new[] { "2000-01-01T00:01:00", "2094-03-23T12:35:12Z", "2094-03-23T12:35:14Z" },
                    placemarks.Take(3).Select(p => p.Element(kml + "TimeStamp").Element(kml + "when").Value));
            }
            finally
            {
                Ui.Run(() => form.Close());
            }
        }

        [Fact]
        public void Convert_KmlFileNotWritten_ShowsTheErrorAndNoCompletion()
        {
            controlPanelForm form = Ui.StartForm();
            try
            {
                // The folder does not exist, so writing the KML file fails.
                IAsyncResult click = Convert(form, "/no such folder/path.kml");
                // The writer's error box has no caption.
                Ui.Click(Ui.WaitForDialog(""), "OK");
                // Either the click returns or a Complete box appears, whichever comes first. If
                // Complete is shown first, the click has not yet returned, so the assertion below
                // fails with that message.
                Ui.WaitFor(() => click.IsCompleted || Application.OpenForms.Cast<Form>().Any(f => f.Text == "Complete"), "the conversion to end");
                Assert.True(click.IsCompleted, "Conversion Complete was shown");
            }
            finally
            {
                Ui.Run(() => form.Close());
            }
        }
    }
}
