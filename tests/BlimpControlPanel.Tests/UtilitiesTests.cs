/*
 * Checks that Utilities turns NMEA degrees-and-minutes text into signed decimal degree text, and
 * what it returns for text that does not parse.
 */
using System;
using Xunit;

namespace BlimpControlPanel.Tests
{
    public class UtilitiesTests
    {
        private readonly Utilities utilities = new Utilities();

        [Theory]
        [InlineData("4807.038", "N", 48.1173)]
        [InlineData("4807.038", "S", -48.1173)]
        public void ConvertLatitude_GivesSignedDecimalDegrees(string latitude, string northSouth, double expected)
        {
            // 4807.038 is 48 degrees and 7.038 minutes, so 48 + 7.038/60 = 48.1173, and S makes it
            // negative.
            Assert.Equal(expected, double.Parse(utilities.ConvertLatitude(latitude, northSouth)), 4);
        }

        [Theory]
        [InlineData("01131.000", "E", 11.516667)]
        [InlineData("01131.000", "W", -11.516667)]
        public void ConvertLongitude_GivesSignedDecimalDegrees(string longitude, string eastWest, double expected)
        {
            // 01131.000 gives 11 + 31/60 = 11.516667, and W makes it negative.
            Assert.Equal(expected, double.Parse(utilities.ConvertLongitude(longitude, eastWest)), 5);
        }

        [Fact]
        public void Conversions_GiveZeroForTextThatDoesNotParse()
        {
            Assert.Equal("0", utilities.ConvertLatitude("--", "N"));
            // Text with no digits gives "0" from both conversions.
            Assert.Equal("0", utilities.ConvertLongitude("", "W"));
        }
    }
}
