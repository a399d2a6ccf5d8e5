using System;
using System.Globalization;
using System.Text;

namespace BlimpControlPanel
{
    /// <summary>
    /// Stateless helpers for turning logged GPS and serial values into display strings; every
    /// method returns a fallback value rather than throwing on bad text, but a null argument is not
    /// guarded against.
    /// Numbers are read and written with a decimal point, as NMEA and KML have them, whatever the
    /// culture.
    /// </summary>
    class Utilities
    {
        /// <summary>
        /// Converts the string representation of meters to feet.
        /// </summary>
        /// <param name="strMeters">string meters</param>
        /// <returns>string feet</returns>
        public string ConvertMetersToFeet(string strMeters)
        {
            // 1 m = 3.2808399 feet
            double doubleFt = 0.0;
            double doubleMt;
            // Unparsable text yields "0" rather than an error, so "12.5" gives about 41.01 feet
            // and "abc" gives 0.
            if (Double.TryParse(strMeters, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out doubleMt))
            {
                doubleFt = doubleMt * 3.2808399;
            }
            return doubleFt.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts an NMEA latitude (ddmm.mmmm) and its hemisphere to decimal degrees, negative
        /// for "S"; "4807.038", "N" gives about 48.1173.
        /// </summary>
        public string ConvertLatitude(string strLatitude, string northSouth)
        {
            return ConvertDegreesMinutes(strLatitude, northSouth == "S");
        }

        /// <summary>
        /// Converts an NMEA longitude (dddmm.mmmm) and its hemisphere to decimal degrees, negative
        /// for "W".
        /// </summary>
        public string ConvertLongitude(string strLongitude, string eastWest)
        {
            return ConvertDegreesMinutes(strLongitude, eastWest == "W");
        }

        private string ConvertDegreesMinutes(string strDegreesMinutes, bool negative)
        {
            // Unparsable text yields "0", like the other conversions here.
            double degrees = 0.0;
            double degreesMinutes;
            if (Double.TryParse(strDegreesMinutes, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out degreesMinutes))
            {
                // The hundreds and up are whole degrees, the rest are minutes.
                degrees = Math.Floor(degreesMinutes / 100) + (degreesMinutes % 100) / 60;
                if (negative)
                    degrees = -degrees;
            }
            return degrees.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts the readBytes to a string and adds a new line to the end.
        /// </summary>
        /// <param name="readBytes">byte[] readBytes</param>
        /// <returns>string str</returns>
        /// 
        public string ConvertBytesToString(byte[] readBytes)
        {
            // The bytes are decoded as ASCII, the serial data's text.
            System.Text.ASCIIEncoding encodeASCII = new System.Text.ASCIIEncoding();
            string str = encodeASCII.GetString(readBytes);
            // add a new line after the converted string
            str = str + System.Environment.NewLine;
            return (str);
        }

        /// <summary>
        /// Formats the UtcTime string.
        /// </summary>
        /// <param name="strUTCTime">string strUtcTime</param>
        /// <returns>string time</returns>
        /// 
        public string FormatTime(string strUTCTime)
        {
            // format as "12:34:56"
            string time = "";
            // Only a six-character hhmmss value is split; any other length, including empty,
            // yields "00:00:00". Example: "123456" becomes "12:34:56".
            if (strUTCTime.ToCharArray().Length == 6)
            {
                time = strUTCTime.ToCharArray()[0].ToString() + strUTCTime.ToCharArray()[1].ToString() + ":";
                time += strUTCTime.ToCharArray()[2].ToString() + strUTCTime.ToCharArray()[3].ToString() + ":";
                time += strUTCTime.ToCharArray()[4].ToString() + strUTCTime.ToCharArray()[5].ToString();
            }
            else
            {
                time = "00:00:00";
            }
            return (time);
        }
        /// <summary>
        /// Formats a date string DDMMYY into DD/MM/YY
        /// </summary>
        /// <param name="date">string date</param>
        /// <returns></returns>
        /// 
        public string FormatDate(string date)
        {
            string day = "";
            // Only six characters are split, in the order they arrive; "120607" becomes "12/06/07"
            // and any other length gives "00/00/00".
            if (date.ToCharArray().Length == 6)
            {
                day = date.ToCharArray()[0].ToString() + date.ToCharArray()[1].ToString() + "/";
                day += date.ToCharArray()[2].ToString() + date.ToCharArray()[3].ToString() + "/";
                day += date.ToCharArray()[4].ToString() + date.ToCharArray()[5].ToString();
            }
            else
            {
                day = "00/00/00";
            }
            return (day);
        }
        /// <summary>
        /// Converts an array of strings to an array of doubles.
        /// Stops at the first string that is not a number.
        /// </summary>
        /// <param name="dataLine">string[] dataLine</param>
        /// <returns>double[] data</returns>
        internal double[] ConverStringsToData(string[] dataLine)
        {
            // The result always has one slot per input string, so entries after the first
            // unparsable string stay 0.0 and cannot be told apart from real zeros.
            double[] data = new double[dataLine.Length];
            int cnt = 0;
            double val;
            foreach (string str in dataLine)
            {
                if (Double.TryParse(str, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out val))
                {
                    data[cnt++] = val;
                }
                else
                {
                    break;
                }
            }
            return (data);
        }
    }
}
