// Stand-in for Google Earth's EARTHLib automation (a host program that is not rebuilt here; see
// README). It keeps what it is told and writes one line to the console for each call, so a run
// shows what the UAV Control Panel asks of Google Earth. It has no render window.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace EARTHLib
{
    public enum AltitudeModeGE
    {
        RelativeToGroundAltitudeGE = 1,
        AbsoluteAltitudeGE = 2
    }

    public class FeatureGE
    {
        public string Name;
        public string FileName;
    }

    public class ApplicationGEClass
    {
        public double CameraLatitude, CameraLongitude, CameraAltitude, CameraRange;
        public AltitudeModeGE CameraAltitudeMode;
        public FeatureGE ViewedFeature;
        public readonly List<string> OpenedFiles = new List<string>();

        public void SetCameraParams(double lat, double lon, double alt, AltitudeModeGE altMode, double range, double tilt, double azimuth, double speed)
        {
            Console.WriteLine("Google Earth stand-in: SetCameraParams({0}, {1}, {2}, {3}, {4})", lat, lon, alt, altMode, range);
            CameraLatitude = lat;
            CameraLongitude = lon;
            CameraAltitude = alt;
            CameraAltitudeMode = altMode;
            CameraRange = range;
        }

        public void OpenKmlFile(string fileName, int suppressMessages)
        {
            Console.WriteLine("Google Earth stand-in: OpenKmlFile({0})", fileName);
            OpenedFiles.Add(fileName);
        }

        // Looks for a KML element whose <name> is the given name in the files opened so far.
        public FeatureGE GetFeatureByName(string name)
        {
            Console.WriteLine("Google Earth stand-in: GetFeatureByName({0})", name);
            foreach (string fileName in OpenedFiles)
            {
                if (!File.Exists(fileName)) continue;
                XmlDocument kml = new XmlDocument();
                kml.Load(fileName);
                foreach (XmlNode node in kml.GetElementsByTagName("name"))
                    if (node.InnerText == name)
                        return new FeatureGE { Name = name, FileName = fileName };
            }
            return null;
        }

        public void SetFeatureView(FeatureGE feature, double speed)
        {
            Console.WriteLine("Google Earth stand-in: SetFeatureView({0})", feature.Name);
            ViewedFeature = feature;
        }

        public int GetRenderHwnd()
        {
            Console.WriteLine("Google Earth stand-in: GetRenderHwnd() gives no window");
            return 0;
        }
    }
}
