using System;
using System.Text;
using System.Collections;
using System.IO;
using System.Xml;
using System.Windows.Forms;


/// <summary>
/// Creates a kml file and data to plot on google earth.
/// </summary>
partial class xmlParsing
{
    /// <summary>
    /// These counters persist across calls on the same instance, so point names and timestamps
    /// continue from the previous file instead of restarting at zero.
    /// </summary>
    int pointNumber = 0;
    int lastMin = 0;
    int lastHour = 0;

    /// <summary>
    /// Each entry in latLongAltArray must be a comma-separated line with longitude, latitude and
    /// altitude at indexes 2, 3 and 4; a shorter line throws and the error is shown in a message
    /// box.
    /// Returns false when the file was not written.
    /// </summary>
    public bool saveKMLData(string fileName, string pathName, ArrayList latLongAltArray, ProgressBar p,bool savePathFile)
    {
        DialogResult dlgResult = DialogResult.Retry;
        XmlTextWriter xmlWriter = null;

        try
        {
            // ask to retry while the existing file is read-only
            if (System.IO.File.Exists(fileName))
            {
                // The prompt repeats until the file is writable or the user cancels, and Cancel
                // leaves the existing file untouched.
                while ((System.IO.File.GetAttributes(fileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly && dlgResult == DialogResult.Retry)
                {
                    dlgResult = MessageBox.Show(fileName + " Read-Only.  " + Environment.NewLine + "Retry or Cancel?", "File Read-Only", MessageBoxButtons.RetryCancel, MessageBoxIcon.Question);
                }
                if (dlgResult == DialogResult.Cancel) return false;
            }
            else
            {
                // Creating and closing the file first means the writer below always opens an
                // existing file.
                System.IO.File.Create(fileName).Close();
            }

            xmlWriter = new XmlTextWriter(fileName, System.Text.Encoding.UTF8);

            // The progress bar is advanced by a fixed step, so its Maximum must leave room for
            // this increment.
            p.Value += 5;

            xmlWriter.Indentation = 4;
            xmlWriter.IndentChar = ' ';
            xmlWriter.Formatting = Formatting.Indented;

            //Start the document
            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement("kml");
            xmlWriter.WriteAttributeString("xmlns", "http://earth.google.com/kml/2.2");
            xmlWriter.WriteStartElement("Document");

            WriteXmlElement("name", pathName, xmlWriter);
            WriteXmlElement("description", "Path of the blimp.", xmlWriter);

            // The icon style is written only for the placemark file, whose points refer to it by
            // id; the path in either file refers to the line style.
            if (!savePathFile)
                WriteIconElement(xmlWriter, "paddle-a", "http://maps.google.com/mapfiles/kml/paddle/A.png", "32", "1");
            // write line and polygon colors
            WriteStyleElement(xmlWriter);
            // write path coordinates
            WritePathElements(xmlWriter, latLongAltArray, "paddle-a",savePathFile);

            // The placemark file also ends with the extruded path; the path file holds it once.
            if (!savePathFile)
                WritePathElements(xmlWriter, latLongAltArray, "paddle-a", true);

            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            return true;
        }
        catch (Exception e)
        {
            MessageBox.Show(e.Message);
            return false;
        }
        finally
        {
            // After Cancel the writer was never created; this guard also skips closing the
            // document when the user gave up.
            if (xmlWriter != null && dlgResult != DialogResult.Cancel)
            {
                xmlWriter.WriteEndDocument();
                xmlWriter.Close();
            }
        }
    }

    /// <summary>
    /// Writes the icon element for placemarkers.
    /// </summary>
    /// <param name="xmlWriter">XmlTextWriter xmlWriter</param>
    /// <param name="iconName">string iconName</param>
    /// <param name="href">string href</param>
    /// <param name="hotSpotX">string hotSpotX</param>
    /// <param name="hotSpotY">string hotSpotY</param>
    private void WriteIconElement(XmlTextWriter xmlWriter, string iconName, string href, string hotSpotX, string hotSpotY)
    {
        // default placemarker point
        //         <Style id="paddle-a">
        //      <IconStyle>
        //        <Icon>
        //          <href>http://maps.google.com/mapfiles/kml/paddle/A.png</href>
        //        </Icon>
        //        <hotSpot x="32" y="1" xunits="pixels" yunits="pixels"/>
        //      </IconStyle>
        //    </Style>
        
        xmlWriter.WriteStartElement("Style");
        xmlWriter.WriteAttributeString("id", iconName);
        xmlWriter.WriteStartElement("IconStyle");
        xmlWriter.WriteStartElement("Icon");
        xmlWriter.WriteStartElement("href");
        xmlWriter.WriteString(href);
        xmlWriter.WriteEndElement();
        xmlWriter.WriteEndElement();
        xmlWriter.WriteStartElement("hotSpot");
        xmlWriter.WriteAttributeString("x", hotSpotX);
        xmlWriter.WriteAttributeString("y", hotSpotY);
        xmlWriter.WriteAttributeString("xunits", "pixels");
        xmlWriter.WriteAttributeString("yunits", "pixels");
        xmlWriter.WriteEndElement();
        xmlWriter.WriteEndElement();
        xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Writes the path elements to the kml document.
    /// If saving a path file the path line is drawn, otherwise the points are written as placemarks.
    /// </summary>
    /// <param name="xmlWriter">XmlTextWriter xmlWriter</param>
    /// <param name="latLongAltArray">ArratList containing the gps data</param>
    /// <param name="iconName">string iconName</param>
    private void WritePathElements(XmlTextWriter xmlWriter, ArrayList latLongAltArray, string iconName,bool savePathFile)
    {

        // In path mode the coordinates go inside a single LineString, so the two elements opened
        // here are closed after WriteCoordinates.
        if (savePathFile)
        {
            // placemark containing line path
            xmlWriter.WriteStartElement("Placemark");
            // name of the line
            WriteXmlElement("name", "Extruded Path", xmlWriter);
            // url of the style element
            WriteStyleURL(xmlWriter, "yellowLineGreenPoly");

            WriteXmlElement("description", "Extruded path of the blimp.", xmlWriter);
            xmlWriter.WriteStartElement("LineString");
            WriteXmlElement("tessellate", "1", xmlWriter);
            // print list of coordinates to the kml file
        }
        else
        {
            // Without a path, altitudeMode is written straight under Document rather than inside a
            // geometry element.
            WriteXmlElement("altitudeMode", "absolute", xmlWriter);
        }
        WriteCoordinates(xmlWriter, latLongAltArray, iconName, savePathFile);

        if (savePathFile)
        {
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
        }
    }

    private static void WriteStyleURL(XmlTextWriter xmlWriter, string styleURL)
    {
        xmlWriter.WriteStartElement("styleUrl");
        xmlWriter.WriteString("#" + styleURL);
        xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Writes the GPS data to the file.
    /// </summary>
    /// <param name="xmlWriter">XmlTextWriter xmlWriter</param>
    /// <param name="latLongAltArray">ArrayList latLongAltArray</param>
    /// <param name="iconName">string iconName</param>
    private void WriteCoordinates(XmlTextWriter xmlWriter, ArrayList latLongAltArray,string iconName,bool savePathFile)
    {
        if(savePathFile)
            xmlWriter.WriteStartElement("coordinates");

        // Every entry is cast to string, so a non-string item in the ArrayList throws an
        // InvalidCastException.
        foreach (string str in latLongAltArray)
        {
            WriteTimePlaceMarker(xmlWriter, str, iconName, savePathFile);
        }

        if (savePathFile)
            xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Writes the data for a placemarker.
    /// </summary>
    /// <param name="xmlWriter">XmlTextWriter xmlWriter</param>
    /// <param name="str">string str</param>
    /// <param name="iconName">string iconName</param>
    private void WriteTimePlaceMarker(XmlTextWriter xmlWriter, string str, string iconName,bool savePathFile)
    {

        if (savePathFile)
        {
            // Each point is written as "lon,lat,alt" followed by a newline, which separates tuples
            // in the coordinates text.
            xmlWriter.WriteString(GetCoordinatesFromGPSData(str));
            xmlWriter.WriteString(Environment.NewLine);
        }
        else
        {
            xmlWriter.WriteStartElement("Placemark");
            // The name shows the current number with a leading dash; the increment in the next
            // call makes the following point one higher.
            WriteName(xmlWriter, "-" + pointNumber.ToString());
            // add a label/description to the point
            WritePointDescription(xmlWriter, "Point" + pointNumber++.ToString());
            WriteLookAt(xmlWriter, str);
            WriteTimeStamp(xmlWriter, str);
            WriteStyleURL(xmlWriter, iconName);
            WritePoint(xmlWriter, str);

            xmlWriter.WriteEndElement();
        }
    }

    /// <summary>
    /// Writes the Lookat xml element to the document.
    /// </summary>
    /// <param name="xmlWriter">XmlTextWriter xmlWriter</param>
    /// <param name="str">string str</param>
    private void WriteLookAt(XmlTextWriter xmlWriter, string str)
    {
        // <LookAt>
        //      <longitude>123.456</longitude>
        //      <latitude>78.987</latitude>
        //      <tilt>66</tilt>
        // </LookAt>
        xmlWriter.WriteStartElement("LookAt");
        WritePlacemarkLatLongElement(xmlWriter, str);
        WriteTiltElement(xmlWriter);
        xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Writes the tilt element.
    /// </summary>
    /// <param name="xmlWriter">XmlTextWriter xmlWriter</param>
    private static void WriteTiltElement(XmlTextWriter xmlWriter)
    {
        // <tilt>66</tilt>
        xmlWriter.WriteStartElement("tilt");
        xmlWriter.WriteString("66");
        xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Writes the longitude and latitude elements.
    /// </summary>
    /// <param name="xmlWriter">XmlTextWriter xmlWriter</param>
    /// <param name="str">string str</param>
    private static void WritePlacemarkLatLongElement(XmlTextWriter xmlWriter, string str)
    {
        // <longitude>29.315</longitude> <latitude>-95.989</latitude>
        // seperate the gps coordinates
        // format of the array  [0]time [1]time [2]longitude [3]latitude [4]altitude
        string[] tmpArray = str.Split(',');

        xmlWriter.WriteStartElement("longitude");
        xmlWriter.WriteString(tmpArray[2].Trim());
        xmlWriter.WriteEndElement();

        xmlWriter.WriteStartElement("latitude");
        xmlWriter.WriteString(tmpArray[3].Trim());
        xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Writes the name element.
    /// </summary>
    /// <param name="xmlWriter">XmlTextWriter xmlWriter</param>
    /// <param name="name">string name</param>
    private void WriteName(XmlTextWriter xmlWriter, string name)
    {
        // <name>---</name>
        xmlWriter.WriteStartElement("name");
        xmlWriter.WriteString(name);
        xmlWriter.WriteEndElement();

    }

    /// <summary>
    /// Writes a description element. 
    /// </summary>
    /// <param name="xmlWriter">XmlTextWriter xmlWriter</param>
    /// <param name="pointDescription">string pointDescription</param>
    /// 
    private void WritePointDescription(XmlTextWriter xmlWriter, string pointDescription)
    {
        // <description>---</description>
        xmlWriter.WriteStartElement("description");
        xmlWriter.WriteString(pointDescription);
        xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Write point element.
    /// </summary>
    /// <param name="xmlWriter">XmlTextWriter xmlWriter</param>
    /// <param name="str">string str</param>
    private static void WritePoint(XmlTextWriter xmlWriter, string str)
    {
        // <Point><coordinates>123.456,78.987,0.0</coordinates></Point>
        xmlWriter.WriteStartElement("Point");
        WriteCoordinates(xmlWriter, str);
        xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Writes the lat,long,alt elements with coordinates as text.
    /// </summary>
    /// <param name="xmlWriter">XmlTextWriter xmlWriter</param>
    /// <param name="str">string str</param>
    private static void WriteCoordinates(XmlTextWriter xmlWriter, string str)
    {
        // <coordinates>123.456,78.987,0.0 </coordinates>
        xmlWriter.WriteStartElement("coordinates");
        xmlWriter.WriteString(GetCoordinatesFromGPSData(str));
        xmlWriter.WriteEndElement();
    }

    private static string GetCoordinatesFromGPSData(string str)
    {
        // seperate the gps coordinates
        // format of the array  [0]--time [1]--time [2]--longitude [3]--latitude [4]--altitude
        string[] tmpArray = str.Split(',');

        // The fields are emitted in longitude, latitude, altitude order, which is the tuple order
        // the coordinates element uses.
        return (tmpArray[2].Trim() + "," + tmpArray[3].Trim() + "," + tmpArray[4].Trim());
    }

    /// <summary>
    /// Writes the timestamp element.
    /// </summary>
    /// <param name="xmlWriter">XmlTextWriter xmlWriter</param>
    /// <param name="str">string str</param>
    private void WriteTimeStamp(XmlTextWriter xmlWriter, string str)
    {
        // <TimeStamp><when>2007-06-12T03:11:17Z</when></TimeStamp>
        xmlWriter.WriteStartElement("TimeStamp");
        xmlWriter.WriteStartElement("when");
        xmlWriter.WriteString(GetDateTimeStringFromGPSData(str));
        xmlWriter.WriteEndElement();
        xmlWriter.WriteEndElement();
    }


    /// <summary>
    /// Gets a date/time string from the GPS data.
    /// </summary>
    /// <param name="str">string str</param>
    /// <returns>string timeString</returns>
    private string GetDateTimeStringFromGPSData(string str)
    {
        // 2007-06-12T03:11:17Z
        string[] tmpArray = str.Split(',');
        string time = "";
        string date = "";

        // get the strings
        foreach (string s in tmpArray)
        {
            // Fields with ':' or '/' are parsed as time or date.
            if (s.Contains(":"))
            {
                time = s.Trim();
            }
            else if (s.Contains("/"))
            {
                string[] dateArray = s.Split('/');
                // under DMY format
                date = "20" + dateArray[2].Trim() + "-" + dateArray[1].Trim() + "-" + dateArray[0].Trim();
            }
        }
        // GPS time is UTC.
        if (date != "" && time != "")
            return (date + "T" + time + "Z");

        // A row without a date or time gets a counted timestamp on a fixed day instead.
        // Each call moves the timestamp forward one minute, so points are one minute apart in file
        // order; after 59 minutes the hour rolls over, e.g. 00:59 becomes 01:00.
        lastMin++;
        if (lastMin >= 60)
        {
            lastHour++;
            lastMin = 0;
        }
        // The hour starts again at 00 after 23.
        return ("2000-01-01" + "T" + (lastHour % 24).ToString("00") + ":" + lastMin.ToString("00") + ":00");
    }

    /// <summary>
    /// Writes a set of strings for line and polygon drawing.
    /// </summary>
    /// <param name="xmlWriter">XmlTextWriter xmlWriter</param>
    private static void WriteStyleElement(XmlTextWriter xmlWriter)
    {
        xmlWriter.WriteStartElement("Style");
        xmlWriter.WriteAttributeString("id", "yellowLineGreenPoly");
        WriteLineStyle(xmlWriter);
        WritePolyStyle(xmlWriter);
        xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Writes the poly style element of to the xml document.
    /// </summary>
    /// <param name="xmlWriter">XmlTextWriter xmlWriter</param>
    private static void WritePolyStyle(XmlTextWriter xmlWriter)
    {
        xmlWriter.WriteStartElement("PolyStyle");
        // Color is written as an eight-digit hex string of alpha then color channels; "7f" gives
        // about half opacity.
        WriteXmlElement("color", "7fFFFF00", xmlWriter);
        xmlWriter.WriteEndElement();

    }

    /// <summary>
    /// Writes the line style element to the xml document.
    /// </summary>
    /// <param name="xmlWriter">XmlTextWriter xmlWriter</param>
    private static void WriteLineStyle(XmlTextWriter xmlWriter)
    {
        xmlWriter.WriteStartElement("LineStyle");
        WriteXmlElement("color", "7fFFFF00", xmlWriter);
        // Line width is in pixels.
        WriteXmlElement("width", "4", xmlWriter);
        xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Writes a string to the xml file
    /// </summary>
    /// <param name="elementName">string elementName</param>
    /// <param name="value">string text</param>
    /// <param name="xmlWriter">XmlTextWriter xmlWriter</param>
    private static void WriteXmlElement(string elementName, string value, XmlTextWriter xmlWriter)
    {
        xmlWriter.WriteStartElement(elementName);
        xmlWriter.WriteString(value);
        xmlWriter.WriteEndElement();
    }
}
