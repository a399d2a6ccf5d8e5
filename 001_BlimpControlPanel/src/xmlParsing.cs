using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Xml;


#pragma warning disable 0219

class xmlParsing
{
    String nwlUpdateFilename = "C:\\test.kml";
    int pointNumber = 0;

    int lastMin = 0;
    int lastHour = 0;

    public void saveKMLNetworkLinkCoordinates(double latitude, double longitude, double altitude)
    {
        //This function is designed to save network link data to a KML file.  It has undergone
        //some massive fiddling, experimentation, and massaging, to get things working just right
        //and to coma up with this final solution and design.

        XmlTextWriter xmlWriter = null;
        try
        {
            //create the nwlUpdateFilename if it doesn't exist yet, creating it is necessary before I can check whether
            //it's writable.  If it's there then I always want to start writting it fresh again, deleting it in the process
            if (File.Exists(nwlUpdateFilename))
            {
                FileAttributes attributes;
                attributes = File.GetAttributes(nwlUpdateFilename);
                // A read-only file is left in place. The XmlTextWriter constructor then throws,
                // the catch shows the message, and the finally block skips because xmlWriter is
                // still null.
                if ((attributes & FileAttributes.ReadOnly) != FileAttributes.ReadOnly)
                    File.Delete(nwlUpdateFilename);
            }
            else
            {
                Stream void1 = File.Create(nwlUpdateFilename);
                void1.Close();
            }

            // This overwrites any existing content. The earlier File.Create only guarantees that
            // the file exists.
            xmlWriter = new XmlTextWriter(nwlUpdateFilename, System.Text.Encoding.UTF8);

            xmlWriter.Indentation = 4;
            xmlWriter.IndentChar = ' ';
            xmlWriter.Formatting = Formatting.Indented;

            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement("kml");
            xmlWriter.WriteAttributeString("xmlns", "http://www.opengis.net/kml/2.2");

            xmlWriter.WriteStartElement("Placemark");

            WriteXmlElement("name", "Current Location", xmlWriter);

            xmlWriter.WriteStartElement("Point");
            // KML orders a coordinate as longitude,latitude,altitude, even though the parameters
            // arrive as latitude, longitude.
            string latLongAltStr = 
                longitude.ToString() + "," +
                latitude.ToString() + "," +
                altitude.ToString();
            WriteXmlElement("coordinates", latLongAltStr, xmlWriter);
            xmlWriter.WriteEndElement();	//need one end-element for "Point"
            xmlWriter.WriteEndElement();	//need one end-element for "Placemark"

            xmlWriter.WriteEndElement();	//need one end-element for "kml"
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
        }
        finally
        {
            // WriteEndDocument closes any elements still open. A failure after the writer was
            // created therefore still leaves a closed document.
            if (xmlWriter != null)
            {
                xmlWriter.WriteEndDocument();
                xmlWriter.Close();
            }
        }
    }

    public void saveKMLData(String fileName, String pathName, ArrayList latLongAltArray, ProgressBar p, bool savePathFile)
    {
        DialogResult didOverwrite = DialogResult.Retry;
        XmlTextWriter xmlWriter = null;
        try
        {
            if (System.IO.File.Exists(fileName))
            {
                FileAttributes attributes;
                attributes = System.IO.File.GetAttributes(fileName);
                // The attributes are re-read after each prompt, so the user can clear the
                // read-only flag and then press Retry. If the flag is already clear, the loop is
                // skipped and didOverwrite stays Retry.
                while (((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) &&
                    (didOverwrite == DialogResult.Retry))
                {
                    didOverwrite = MessageBox.Show(fileName + " Read-Only.  " + Environment.NewLine + "Retry or Cancel?", 
                        "File Read-Only", MessageBoxButtons.RetryCancel, MessageBoxIcon.Question);
                    attributes = File.GetAttributes(fileName);
                }

                if (didOverwrite == DialogResult.Cancel)
                {
                    // No writer exists yet, so the finally block has nothing to close.
                    return;	//return from this function without writing any kml
                }
            }
            else	//file doesn't exist, so create it
            {
                Stream void1 = File.Create(fileName);
                void1.Close();
            }

            xmlWriter = new XmlTextWriter(fileName, System.Text.Encoding.UTF8);

            // The setter throws if the result exceeds p.Maximum, and the catch below then reports
            // it.
            p.Value += 5;

            xmlWriter.Indentation = 4;
            xmlWriter.IndentChar = ' ';
            xmlWriter.Formatting = Formatting.Indented;

            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement("kml");
            xmlWriter.WriteAttributeString("xmlns", "http://earth.google.com/kml/2.2");

            xmlWriter.WriteStartElement("Document");

            WriteXmlElement("name", pathName, xmlWriter);
            WriteXmlElement("description", "Path of the blimp.", xmlWriter);

            if (!savePathFile)
            {
                // The two size strings end up as the hotSpot x and y in pixels.
                WriteIconElement(xmlWriter, "paddle-a", "http://maps.google.com/mapfiles/kml/paddle/A.png", "32", "1"); //last 2 args are size of icon
                WriteStyleElement(xmlWriter);	//for the path
            }

            WritePathElements(xmlWriter, latLongAltArray, "paddle-a", savePathFile);	//last argument is the icon name

            //write to the XML file TWICE so it will for sure work like I want it to, displaying and exiting on relaunch instead of nothing in, nothing out
            //with the google earth plugin!  Nice and easy solution to a nasty problem.
            WritePathElements(xmlWriter, latLongAltArray, "paddle-a", true);	//last argument is the icon name
            
            xmlWriter.WriteEndElement();	//need one end-element for "Document"
            xmlWriter.WriteEndElement();	//need one end-element for "kml"
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
        }
        finally
        {
            if ((xmlWriter != null) && (didOverwrite != DialogResult.Cancel))
            {
                xmlWriter.WriteEndDocument();
                xmlWriter.Close();
            }
        }
    }


    private void WriteIconElement(XmlTextWriter xmlWriter, string iconName, string href,
        string xSize, string ySize)
    {
        //Write (KML Writer function)
        xmlWriter.WriteStartElement("Style");
        xmlWriter.WriteAttributeString("id", iconName);
        xmlWriter.WriteStartElement("IconStyle");

        //Write Icon (KML Writer function)
        xmlWriter.WriteStartElement("Icon");
        xmlWriter.WriteStartElement("href");
        xmlWriter.WriteString(href);
        xmlWriter.WriteEndElement();
        xmlWriter.WriteEndElement();

        //Write Hot Spot (KML Writer Function)
        xmlWriter.WriteStartElement("hotSpot");
        // xSize and ySize are written as the hotSpot position, not the icon dimensions.
        xmlWriter.WriteAttributeString("x", xSize);
        xmlWriter.WriteAttributeString("y", ySize);
        xmlWriter.WriteAttributeString("xunits", "pixels");
        xmlWriter.WriteAttributeString("yunits", "pixels");
        xmlWriter.WriteEndElement();

        xmlWriter.WriteEndElement();	//end IconStyle
        xmlWriter.WriteEndElement();	//end Style
    }


    private void WritePathElements(XmlTextWriter xmlWriter, ArrayList latLongAltArray, string iconName, bool savePathFile)
    {
        if (savePathFile)
        {
            //Extruded path Placemark
            xmlWriter.WriteStartElement("Placemark");
            WriteXmlElement("name", "Extruded Path", xmlWriter);
            WriteStyleURL(xmlWriter, "yellowLineGreenPoly");
            WriteXmlElement("description", "Extruded path of the blimp.", xmlWriter);
            xmlWriter.WriteStartElement("LineString");
            WriteXmlElement("tessellate", "1", xmlWriter);       //tesselate (puts the line following the terrain boundaries for balloons, etc.)
        }
        else
        {
            // In marker mode this element sits directly under Document, ahead of the point
            // Placemarks.
            WriteXmlElement("altitudeMode", "absolute", xmlWriter);
        }

        //Coordinates (the path)
        writeCoordinates(xmlWriter, latLongAltArray, iconName, savePathFile);

        if (savePathFile)
        {
            xmlWriter.WriteEndElement();	//end LineString
            xmlWriter.WriteEndElement();	//end Placemark (for extruded path)
        }
    }


    private static void WriteStyleURL(XmlTextWriter xmlWriter, string styleURL)
    {
        xmlWriter.WriteStartElement("styleUrl");
        // The "#" prefix makes the URL refer to a Style id inside this same document.
        xmlWriter.WriteString("#" + styleURL);
        xmlWriter.WriteEndElement();
    }

    private void writeCoordinates(XmlTextWriter xmlWriter, ArrayList latLongAltArray, string iconName, bool savePathFile)
    {
        if (savePathFile)
            xmlWriter.WriteStartElement("coordinates");
        // Every item must be a string, or the foreach cast throws InvalidCastException.
        foreach (string str in latLongAltArray)
        {
            WriteTimePlaceMarker(xmlWriter, str, iconName, savePathFile);
        }
        if (savePathFile)
            xmlWriter.WriteEndElement(); //end coordinates
    }

    private void WriteTimePlaceMarker(XmlTextWriter xmlWriter, string str, string iconName, bool savePathFile)
    {
        if (savePathFile)
        {
            // In path mode all points share one coordinates element. KML separates tuples by
            // whitespace, so each one gets its own line.
            xmlWriter.WriteString(
                GetCoordinatesFromGPSData(str));
            xmlWriter.WriteString(Environment.NewLine);
        }
        else
        {
            //TimeStamp and Placemark for individual blimp measurements
            xmlWriter.WriteStartElement("Placemark");
            // pointNumber is per instance and never reset, so marker names keep counting across
            // saves, for example Point0, Point1 and so on.
            WritePointDescription(
                xmlWriter, 
                "Point" + (pointNumber++).ToString());	//post increment
            WriteTimeStamp(xmlWriter, str);
            WriteStyleURL(xmlWriter, iconName);
            WritePoint(xmlWriter, str);
            xmlWriter.WriteEndElement();	//end Placemark for each set of blimp measurements
        }
    }

    private void WritePointDescription(XmlTextWriter xmlWriter, string pointDescription)
    {
        xmlWriter.WriteStartElement("description");
        xmlWriter.WriteString(pointDescription);
        xmlWriter.WriteEndElement();	//end description
    }

    private static void WritePoint(XmlTextWriter xmlWriter, string str)
    {
        xmlWriter.WriteStartElement("Point");
        WriteCoordinates(xmlWriter, str);
        xmlWriter.WriteEndElement();	//end Point
    }

    private static void WriteCoordinates(XmlTextWriter xmlWriter, string str)
    {
        xmlWriter.WriteStartElement("coordinates");
        xmlWriter.WriteString(
            GetCoordinatesFromGPSData(str));
        xmlWriter.WriteEndElement();	//end coordinates
    }

    /// <summary>
    /// Fields 2, 3 and 4 of the comma-separated GPS line are copied in that order, because KML
    /// expects longitude,latitude,altitude. For example, "x,y,-81.2, 28.5 ,120" gives
    /// "-81.2,28.5,120". A line with fewer than five fields throws IndexOutOfRangeException, which
    /// saveKMLData catches and shows.
    /// </summary>
    private static string GetCoordinatesFromGPSData(string str)
    {
        string[] singleLineOfGPSData = str.Split(new char[] { ',' });

        //output going to XmlTextWriter is longitude,latitude,altitude

        return singleLineOfGPSData[2].Trim() + "," +
                singleLineOfGPSData[3].Trim() + "," +
                singleLineOfGPSData[4].Trim();
    }

    private void WriteTimeStamp(XmlTextWriter xmlWriter, string str)
    {
        xmlWriter.WriteStartElement("TimeStamp");
        xmlWriter.WriteStartElement("when");
        xmlWriter.WriteString(
            GetDateTimeStringFromGPSData(str));
        xmlWriter.WriteEndElement();	//end when
        xmlWriter.WriteEndElement();	//end TimeStamp
    }

    /// <summary>
    /// Each call advances the per-instance minute counter and builds the timestamp from lastHour
    /// and lastMin only. The first call gives "2000-00-00T00:01:00". On the 60th call the minute
    /// wraps to 0 and the hour becomes 1, giving "01:00:00". The counters are never reset, so later
    /// saves on the same instance continue from there.
    /// </summary>
    private string GetDateTimeStringFromGPSData(string str)
    {
        string[] singleLineOfGPSData = str.Split(new char[] { ',' });
        string lastTime = "";
        string lastDate = "";
        foreach (string subStr in singleLineOfGPSData)
        {
            if (subStr.Contains(":"))
            {
                lastTime = subStr.Trim();
            }
            else if (subStr.Contains("/"))
            {
                string[] lastDateArray = subStr.Split(new char[] { '/' });
                lastDate = ("20" + lastDateArray[2].Trim() + "-" + lastDateArray[0].Trim() + "-" + lastDateArray[1].Trim());
            }
        }
        lastMin++;
        if (lastMin >= 60)
        {
            lastHour++;
            lastMin = 0;
        }
        return
            "2000-00-00T" +
            lastHour.ToString("00") + ":" +
            lastMin.ToString("00") + ":00";
    }

    private static void WriteStyleElement(XmlTextWriter xmlWriter)
    {
        xmlWriter.WriteStartElement("Style");
        xmlWriter.WriteAttributeString("id", "yellowLineGreenPoly");

        WriteLineStyle(xmlWriter);
        WritePolyStyle(xmlWriter);

        xmlWriter.WriteEndElement();	//end Style
    }

    private static void WritePolyStyle(XmlTextWriter xmlWriter)
    {
        xmlWriter.WriteStartElement("PolyStyle");
        // KML colours are aabbggrr, so the leading 7f is the alpha byte: 127 of 255, about half
        // opaque.
        WriteXmlElement("color", "7fFFFF00", xmlWriter);
        xmlWriter.WriteEndElement();	//end PolyStyle
    }

    private static void WriteLineStyle(XmlTextWriter xmlWriter)
    {
        xmlWriter.WriteStartElement("LineStyle");
        WriteXmlElement("color", "7fFFFF00", xmlWriter);
        WriteXmlElement("width", "4", xmlWriter);
        xmlWriter.WriteEndElement();	//end LineStyle
    }

    private static void WriteXmlElement(string elementName, string value, XmlTextWriter xmlWriter)
    {
        xmlWriter.WriteStartElement(elementName);
        xmlWriter.WriteString(value);
        xmlWriter.WriteEndElement();	//end <elementName>
    }
}
