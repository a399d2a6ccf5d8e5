using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;


#pragma warning disable 0219

partial class xmlParsing
{
    String nwlUpdateFilename = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "test.kml");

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
                File.Create(nwlUpdateFilename).Close();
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
            // KML numbers take a decimal point in any culture.
            string longLatAltStr = 
                longitude.ToString(CultureInfo.InvariantCulture) + "," +
                latitude.ToString(CultureInfo.InvariantCulture) + "," +
                altitude.ToString(CultureInfo.InvariantCulture);
            WriteXmlElement("coordinates", longLatAltStr, xmlWriter);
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
}
