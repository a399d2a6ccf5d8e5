/*
 * Converts a text log of NMEA sentences into a KML file of the vehicle's path. Convert skips lines
 * until a GSA sentence reports a 2D or 3D fix, then feeds every later line to ParseDataLine.
 * There, checksummed RMC sentences update the current date and checksummed GGA sentences add one
 * comma-separated record of date, time, longitude, latitude and altitude in feet. The collected
 * records and the KML file and path names from the text boxes are then passed to
 * xmlParsing.saveKMLData.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.IO;

namespace BlimpControlPanel
{
    public partial class SaveFileDialogKML : Form
    {
        /// <summary>
        /// Holds one string record per accepted GGA sentence; this class never clears it, so
        /// records accumulate for the life of the dialog.
        /// </summary>
        private ArrayList latLongAltArray;
        /// <summary>
        /// The date of the last valid RMC sentence, as GGA sentences carry none.
        /// </summary>
        private String date = "";

        public SaveFileDialogKML()
        {
            InitializeComponent();

          
            latLongAltArray = new ArrayList();
        }

        private void btnBrowseNMEAData_Click(object sender, EventArgs e)
        {
            //Open the Dialog
          OpenFileDialog openNMEAFile=new OpenFileDialog();
          openNMEAFile.DefaultExt = "*.txt";
          openNMEAFile.Filter = "Text (*.txt)|*.txt|All Files (*.*)|*.*";
          openNMEAFile.AddExtension = true;

          DialogResult result = openNMEAFile.ShowDialog();
          if (result == DialogResult.OK)
              this.tbNMEAFilename.Text = openNMEAFile.FileName;
        }

        private void btnBrowseKmlFile_Click(object sender, EventArgs e)
        {
            SaveFileDialog savekmlfile = new SaveFileDialog();
            savekmlfile.Filter = "KML File(*.kml)|*.kml|All Files (*.*)|*.*";
            savekmlfile.FileName = "test.kml";
            if (savekmlfile.ShowDialog(this) == DialogResult.OK)

                this.tbKMLFilename.Text = savekmlfile.FileName;
        }

        private void btnConvert_Click(object sender, EventArgs e)
        {
            // A missing or empty NMEA file name ends the conversion without any message.
            if (!File.Exists(tbNMEAFilename.Text))
                return;

            StreamReader nmeaFile = new StreamReader(new FileStream(tbNMEAFilename.Text, FileMode.Open));
            String line = "";
            Boolean dataValid = false;

            while (!nmeaFile.EndOfStream)
            {
                line = nmeaFile.ReadLine();
                // Once a fix is seen, dataValid stays true for the rest of the file; later GSA
                // lines go to ParseDataLine, which ignores them.
                if (dataValid)
                {
                    ParseDataLine(line.Split(new char[] { ',' }));
                }
                else
                {
                    if (line.StartsWith("$GPGSA"))
                        dataValid = ParseGPGSAMessage(line, dataValid);
                }
            }
            nmeaFile.Close();
            xmlParsing xmlFile = new xmlParsing();
            // The completion message appears only when saveKMLData returns true; the progress bar
            // passed in is a new one never added to this form.
            if (xmlFile.saveKMLData(tbKMLFilename.Text, this.tbPathname.Text, latLongAltArray , new ProgressBar() , false))
                MessageBox.Show(this, "Conversion Complete", "Complete", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

        }

        private bool ParseGPGSAMessage(String dataLine, Boolean dataValid)
        {
            String[] nmeaLine = dataLine.Split(new char[] { ',' });

            // A GSA sentence with its 12 satellite slots splits into 18 fields, and field 2 is the
            // fix mode, where 2 and 3 mean a 2D or 3D fix. A line of any other length keeps the
            // previous state.
            if (nmeaLine.Length == 18)
            {
                if (nmeaLine[2] == "2" || nmeaLine[2] == "3")
                return true;
                else
                    return false;
            }
            
            return dataValid;
        }

        private void ParseDataLine(String[] dataLine)
        {
            // A GGA sentence splits into 15 fields, with field 1 the time, 2 and 3 the latitude,
            // and 4 and 5 the longitude.
            // A valid RMC sentence (13 fields) gives the date in field 9.
            Utilities utilities = new Utilities();
            // Field 2 of RMC must be A, the active status. GGA records taken before the first such
            // sentence carry an empty date.
            if ((dataLine[0] == "$GPRMC") && (dataLine.Length == 13) && (dataLine[2] == "A") && CheckSumValid(dataLine))
                date = utilities.FormatDate(dataLine[9]);
            if ((dataLine[0] == "$GPGGA") && (dataLine.Length == 15) && CheckSumValid(dataLine))
            {
                // Longitude is written before latitude, and GGA field 9 is the antenna altitude.
                latLongAltArray.Add(date + ", " + utilities.FormatTime(dataLine[1]) + ", "
                    + utilities.ConvertLongitude(dataLine[4], dataLine[5]) + ", " + utilities.ConvertLatitude(dataLine[2], dataLine[3])
                    + ", " + utilities.ConvertMetersToFeet(dataLine[9]));
            }
        }

        /// <summary>
        /// Rebuilds the NMEA checksum by XORing every character between $ and * and compares it
        /// with the hex digits after *. Commas removed by Split are left out, but the 15- and
        /// 13-field sentences checked here hold 14 and 12 commas, and an even count XORs to zero,
        /// so the result equals a sum over the whole sentence.
        /// </summary>
        public bool CheckSumValid(String[] dataLine)
        {
            Byte checkSum = 0;
            String receivedCheckSum = "";

            // Calculate the checkSum.
            foreach (String data in dataLine)
            {
                for (int x = 0; x < data.ToCharArray().Length; x++)
                {

                    if (data.ToCharArray()[x] == '$')
                        continue;
                    if (data.ToCharArray()[x] == '*')
                    {
                        // Characters after * are the received checksum, collected as text and kept
                        // out of the XOR; for example *4A parses to 74.
                        x++;
                        for (; x < data.Length; x++)
                            receivedCheckSum += data.ToCharArray()[x].ToString();
                        break;
                    }
                    checkSum ^= (byte)(data.ToCharArray()[x]);
                }
            }

            int checkSumConvertedFromHex;
            bool checkSumConversionValid = int.TryParse(receivedCheckSum, System.Globalization.NumberStyles.HexNumber, null, out checkSumConvertedFromHex);

            // A failed parse, including a sentence with no *, leaves the out value 0, so the
            // second test is needed when the computed sum is also 0.
            if (checkSum != checkSumConvertedFromHex)
                return false;

            if (!checkSumConversionValid)
                return false;

            return true;
        }
    }
}
