using Simplicity_Dashboard;
using Xunit;

namespace SimplicityDashboard.Tests
{
    /// <summary>
    /// Graph and CSV altitudes: a flight's starting readings and decoded sample
    /// offsets through Altimeter, as UpdatePlots and ExportLogFileToCsv feed it.
    /// </summary>
    public class AltitudeTests
    {
        [Fact]
        public void SampleThirteenThousandCountsDownIsAbout47mAboveTheStart()
        {
            // By hand, MS5607 with the import table: D2 = C5 * 2^8 gives dT = 0 and 20.00 C;
            // OFF = C2 * 2^17 = 5,417,205,760 and SENS = C1 * 2^16 = 3,006,267,392, so
            // D1 = 6,094,600 gives (D1 * SENS / 2^21 - OFF) / 2^15 = 101,300 Pa. One count is
            // SENS / 2^36 = 0.04375 Pa, so -13,000 counts is 100,731 Pa. The standard atmosphere
            // puts those at 2.07 m and 49.52 m: the sample is 47.46 m above the start.
            AltFile.DataSample sample = new AltFile.DataSample();
            sample.Populate(TestData.Sample(8, -13000, 0));
            Altimeter altimeter = new Altimeter(Altimeter.AltimeterType.MS5607);
            altimeter.UpdateCalTable(TestData.Cal);

            altimeter.updateRawValues(TestData.StartPressure, TestData.StartTemp);
            Assert.Equal(Altimeter.AltimeterType.MS5607, altimeter.SetAltimeterTypeFromBaseAlt());
            double start = altimeter.getCorrectedAltitude();
            Assert.Equal(20.0, altimeter.getTemperature(), 2);
            altimeter.updateRawValues((uint)((int)TestData.StartPressure + sample.pressureOffset), (uint)((int)TestData.StartTemp + sample.temperatureOffset));
            double height = altimeter.getCorrectedAltitude() - start;

            Assert.Equal(2.07, start, 2);
            Assert.Equal(47.46, height, 2);
        }

        [Fact]
        public void ReadingsBelowMinus500mSwitchToMs5611()
        {
            // MS5611 halves OFF and SENS: D1 = 8,410,184 reads 1013.00 hPa there, but 2026 hPa
            // (about -6,250 m) with the MS5607 formulas.
            Altimeter altimeter = new Altimeter(Altimeter.AltimeterType.MS5607);
            altimeter.UpdateCalTable(TestData.Cal);
            altimeter.updateRawValues(8410184, TestData.StartTemp);

            Assert.Equal(Altimeter.AltimeterType.MS5611, altimeter.SetAltimeterTypeFromBaseAlt());
            Assert.Equal(2.09, altimeter.getCorrectedAltitude(), 2);
        }
    }
}
