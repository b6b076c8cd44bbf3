/*
 * Round-trips an AltFile, with user edits, through XmlSerializer. It also reads a flash image from
 * a temporary file as the import does and feeds the same bytes to AltFile and PersistData. The
 * second test shows that one image yields both the flights and the settings, since PersistData
 * reads only the image's leading bytes.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Simplicity_Dashboard;
using TimerPersist;
using Xunit;

namespace SimplicityDashboard.Tests
{
    /// <summary>
    /// Save and Open Log File and Import Flash Image.
    /// </summary>
    public class LogFileTests
    {
        [Fact]
        public void LogFileKeepsFlightsCommentsAndHiddenFlights()
        {
            AltFile altFile = new AltFile();
            altFile.Populate(TestData.NewImage());
            // Comments and visibility are set after Populate, so the test checks that user edits
            // survive serialization, not just the parsed data.
            altFile.allFlights[0].fComments = "Thermal at 20 s";
            altFile.allFlights[1].isVisible = false;
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(AltFile));
            StringWriter writer = new StringWriter();

            xmlSerializer.Serialize(writer, altFile);
            AltFile loaded = (AltFile)xmlSerializer.Deserialize(new StringReader(writer.ToString()));

            Assert.Equal(TestData.EraseTime, loaded.fTab.eraseTime);
            Assert.Equal(new byte[] { 7, 8 }, loaded.allFlights.Select(f => f.fInfo.flightNum));
            Assert.Equal("Thermal at 20 s", loaded.allFlights[0].fComments);
            Assert.Equal(new[] { true, false }, loaded.allFlights.Select(f => f.isVisible));
            Assert.Equal(new[] { 0, -13000, 260 }, loaded.allFlights[0].dataSamples.Select(s => s.pressureOffset));
        }

        [Fact]
        public void ImportedImageGivesTheFlightsAndTheSettings()
        {
            // A real file is written and read back, so the BinaryReader path of the import is run;
            // the file is deleted once it has been read.
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, TestData.NewImage());
            byte[] flash = new byte[8192];
            using (BinaryReader binReader = new BinaryReader(new FileStream(path, FileMode.Open, FileAccess.Read)))
            {
                binReader.Read(flash, 0, flash.Length);
            }
            File.Delete(path);
            AltFile altFile = new AltFile();
            PersistData persist = new PersistData();

            altFile.Populate(flash);
            // The same 8192 bytes go to both parsers; PersistData reads only its first 174.
            persist.Deserialize(flash);

            Assert.Equal(new[] { 3, 2 }, altFile.allFlights.Select(f => f.dataSamples.Count));
            Assert.Equal(TestData.DongleCode, persist.RadioCodeInt);
            Assert.True(persist.FlasherEnabled());
            // Equality with a fresh ServoInfo(0) ties the image's stored servo times to that
            // default.
            Assert.Equal(new ServoInfo(0).GetTimes(), persist.GetServoTimes(0));
        }
    }
}
