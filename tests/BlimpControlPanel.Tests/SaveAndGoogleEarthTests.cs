using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using EARTHLib;
using Xunit;

namespace BlimpControlPanel.Tests
{
    public class SaveAndGoogleEarthTests
    {
        public const string Gga = "$GPGGA,123510,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*4E";
        public const string Rmc = "$GPRMC,123510,A,4807.038,N,01131.000,E,022.4,084.4,230394,003.1,W,A*0E";
        private static readonly XNamespace Kml = "http://earth.google.com/kml/2.2";

        [Fact]
        public void ValidFix_MovesCamera_SaveYesWritesPathAndOpensIt_ClearLogShowsIt()
        {
            controlPanelForm form = Ui.StartForm();
            try
            {
                Ui.Call(form, "UpdateDataBoxes", Gga);
                Ui.Call(form, "UpdateDataBoxes", Rmc);
                ApplicationGEClass earth = Ui.Field<ApplicationGEClass>(form, "ageClass");
                Assert.Equal(48.1173, earth.CameraLatitude, 4);
                Assert.Equal(11.516667, earth.CameraLongitude, 5);
                Assert.Equal(545.4 * 3.2808399, earth.CameraAltitude, 3);
                Assert.Equal(AltitudeModeGE.AbsoluteAltitudeGE, earth.CameraAltitudeMode);

                Ui.Post(() => Ui.Field<ToolStripButton>(form, "tsbtnSave").PerformClick());
                Ui.Click(Ui.WaitForDialog("Save Question"), "Yes");
                Ui.Click(Ui.WaitForDialog("Save As"), "Cancel");
                string path = Ui.TempFile(".kml");
                Ui.Post(() => Ui.Field<ToolStripButton>(form, "tsbtnSave").PerformClick());
                Ui.Click(Ui.WaitForDialog("Save Question"), "Yes");
                Ui.AnswerFileDialog("Save As", path, "Save");
                Ui.WaitFor(() => earth.OpenedFiles.Contains(path), "Google Earth to open the saved file");
                Assert.Equal(new[] { path }, earth.OpenedFiles);
                XElement document = XDocument.Load(path).Root.Element(Kml + "Document");
                Assert.Equal("Path", document.Element(Kml + "name").Value);
                string[] point = document.Descendants(Kml + "LineString").First().Element(Kml + "coordinates").Value.Trim().Split(',');
                Assert.Equal(11.516667, double.Parse(point[0]), 5);
                Assert.Equal(48.1173, double.Parse(point[1]), 4);
                Assert.Equal(545.4 * 3.2808399, double.Parse(point[2]), 3);

                Ui.Run(() => Ui.Field<ToolStripButton>(form, "tsbtnClear").PerformClick());
                Assert.Equal("Path", earth.ViewedFeature.Name);
                Assert.Equal(0, Ui.Run(() => Ui.Field<ListBox>(form, "lbData").Items.Count));
            }
            finally
            {
                Ui.Run(() => form.Close());
            }
        }

        [Fact]
        public void SaveNo_WritesEachDataLogLine()
        {
            controlPanelForm form = Ui.StartForm();
            try
            {
                Ui.Call(form, "UpdateDataBoxes", Gga);
                Ui.Call(form, "UpdateDataBoxes", "not NMEA");
                Ui.Call(form, "UpdateDataBoxes", Rmc);
                string path = Ui.TempFile(".txt");
                Ui.Post(() => Ui.Field<ToolStripButton>(form, "tsbtnSave").PerformClick());
                Ui.Click(Ui.WaitForDialog("Save Question"), "No");
                Ui.AnswerFileDialog("Save As", path, "Save");
                Ui.WaitFor(() => File.Exists(path), "the data log file");
                Assert.Equal(new[] { Gga, "not NMEA", Rmc, "Data Valid: Yes" }, File.ReadAllLines(path));
            }
            finally
            {
                Ui.Run(() => form.Close());
            }
        }
    }
}
