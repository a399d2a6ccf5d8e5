/*
 * Covers what a valid fix does beyond the panels: it moves the Google Earth camera, saves either a
 * KML path or the raw data log, and keeps decimal points under a comma-decimal culture. Saving
 * goes through the Save button's question box and file dialog. The tests feed sentences through
 * the form's private UpdateDataBoxes and read results from its ApplicationGEClass field and from
 * the written files. Gga and Rmc also serve the other test classes as a matching valid fix.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using EARTHLib;
using PolyMonControls;
using Xunit;

namespace BlimpControlPanel.Tests
{
    public class SaveAndGoogleEarthTests
    {
        /// <summary>
        /// 4807.038,N gives 48 + 7.038/60 = 48.1173 degrees and 01131.000,E gives 11 + 31/60 =
        /// 11.516667 degrees. The altitude of 545.4 m becomes 545.4 × 3.2808399 ≈ 1789.4 ft.
        /// </summary>
        public const string Gga = "$GPGGA,123510,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*4E";
        public const string Rmc = "$GPRMC,123510,A,4807.038,N,01131.000,E,022.4,084.4,230394,003.1,W,A*0E";
        /// <summary>
        /// Namespace of the saved path file. The network link file further down is read with a
        /// different KML namespace.
        /// </summary>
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
                // The camera altitude is in feet and, as the next line checks, absolute rather
                // than relative to the ground.
                Assert.Equal(545.4 * 3.2808399, earth.CameraAltitude, 3);
                Assert.Equal(AltitudeModeGE.AbsoluteAltitudeGE, earth.CameraAltitudeMode);

                // Posted because the click opens a modal question box. This first round is
                // cancelled in Save As, and the single-entry check below shows it opened nothing
                // in Google Earth.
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
                // KML coordinates run longitude, latitude, altitude, so index 0 holds the
                // 11.516667 longitude.
                string[] point = document.Descendants(Kml + "LineString").First().Element(Kml + "coordinates").Value.Trim().Split(',');
                Assert.Equal(11.516667, double.Parse(point[0]), 5);
                Assert.Equal(48.1173, double.Parse(point[1]), 4);
                Assert.Equal(545.4 * 3.2808399, double.Parse(point[2]), 3);

                // Clear leaves Google Earth viewing the feature named Path and empties the data
                // log list.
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
        public void CommaDecimalCulture_FixAndNetworkLinkKeepDecimalPoints()
        {
            controlPanelForm form = Ui.StartForm();
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // The calls below run on the UI thread with this thread's culture.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                Ui.Call(form, "UpdateDataBoxes", Gga);
                Ui.Call(form, "UpdateDataBoxes", Rmc);
                ApplicationGEClass earth = Ui.Field<ApplicationGEClass>(form, "ageClass");
                Assert.Equal(48.1173, earth.CameraLatitude, 4);
                Assert.Equal(545.4 * 3.2808399, earth.CameraAltitude, 3);
                // Here 41.5 km/h gives 41.5 × 0.621371192 ≈ 25.79 mph on the speed gauge.
                Ui.Call(form, "UpdateDataBoxes", "$GPVTG,084.4,T,081.3,M,022.4,N,041.5,K,A*25");
                Assert.Equal(41.5 * 0.621371192, Ui.Run(() => Ui.Field<RadialGauge>(form, "rgSpeed").Value), 3);
                Assert.Equal(84.4, Ui.Run(() => Ui.Field<RadialGauge>(form, "rgHeading").Value), 3);

                // The network link writer is used on its own, and its output file name is read
                // from its private field.
                xmlParsing networkLink = new xmlParsing();
                Ui.Run(() => networkLink.saveKMLNetworkLinkCoordinates(48.5, 11.25, 545.5));
                XNamespace kml = "http://www.opengis.net/kml/2.2";
                Assert.Equal("11.25,48.5,545.5", XDocument.Load(Ui.Field<string>(networkLink, "nwlUpdateFilename")).Descendants(kml + "coordinates").Single().Value);
            }
            finally
            {
                // The culture is restored before the form closes, so the remaining tests run under
                // the original culture.
                Thread.CurrentThread.CurrentCulture = culture;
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
                // A line that is not NMEA is still kept in the log and written out.
                Ui.Call(form, "UpdateDataBoxes", "not NMEA");
                Ui.Call(form, "UpdateDataBoxes", Rmc);
                string path = Ui.TempFile(".txt");
                Ui.Post(() => Ui.Field<ToolStripButton>(form, "tsbtnSave").PerformClick());
                // Answering No saves the data log as text instead of the KML path.
                Ui.Click(Ui.WaitForDialog("Save Question"), "No");
                Ui.AnswerFileDialog("Save As", path, "Save");
                Ui.WaitFor(() => File.Exists(path), "the data log file");
                // The file holds each logged line in arrival order, followed by one more line
                // giving the data-valid state.
                Assert.Equal(new[] { Gga, "not NMEA", Rmc, "Data Valid: Yes" }, File.ReadAllLines(path));
            }
            finally
            {
                Ui.Run(() => form.Close());
            }
        }
    }
}
