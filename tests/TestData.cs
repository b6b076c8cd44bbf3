using System;
using Simplicity_Dashboard;
using TimerPersist;

namespace SimplicityDashboard.Tests
{
    /// <summary>
    /// Builds what the timer and the dongle send: an 8192-byte flash image, its flights and the
    /// dongle's serial frames.
    /// </summary>
    internal static class TestData
    {
        public const uint DongleCode = 0x34333231;
        public const uint EraseTime = 1400000000;
        public const int DataBase = 0x140;

        /// <summary>The calibration that Import Flash Image loads.</summary>
        public static readonly ushort[] Cal = { 0, 45872, 41330, 29510, 26872, 31498, 28925, 0 };

        /// <summary>Raw readings that the MS5607 formulas put at 1013.00 hPa and 20.00 C.</summary>
        public const uint StartPressure = 6094600;
        public const uint StartTemp = 8063488;

        /// <summary>
        /// Settings at 0, the file table, and flights 7 (three samples, one 13,000 counts lower)
        /// and 8 (two samples) from the data area on; the rest is erased (0xFF).
        /// </summary>
        public static byte[] NewImage()
        {
            byte[] image = Blank(8);
            Array.Copy(NewSettings().Serialize(), image, PersistData.Size());
            byte[] flight7 = Flight(7, Sample(4, 0, 0), Sample(8, -13000, -2), Sample(12, 260, 3));
            Array.Copy(flight7, 0, image, DataBase, flight7.Length);
            byte[] flight8 = Flight(8, Sample(4, -40, 1), Sample(8, -80, 1));
            Array.Copy(flight8, 0, image, DataBase + flight7.Length, flight8.Length);
            return image;
        }

        public static PersistData NewSettings()
        {
            PersistData persist = new PersistData();
            persist.RadioCodeInt = DongleCode;
            persist.EnableFlasher(true);
            persist.SetServoTimes(0, new ServoInfo(0).GetTimes());
            return persist;
        }

        /// <summary>An erased image with a file table whose CRC matches.</summary>
        public static byte[] Blank(byte nextFlightNum)
        {
            byte[] image = new byte[8192];
            for (int i = 0; i < image.Length; i++)
            {
                image[i] = 0xFF;
            }
            byte[] table = new byte[9];
            Array.Copy(BitConverter.GetBytes(EraseTime), table, 4);
            table[4] = nextFlightNum;
            Array.Copy(BitConverter.GetBytes((ushort)0x200), 0, table, 5, 2);
            ushort crc = new CrcCcitt().Compute(table, 7u);
            Array.Copy(BitConverter.GetBytes(crc), 0, table, 7, 2);
            Array.Copy(table, 0, image, 0x137, table.Length);
            return image;
        }

        /// <summary>"ZZZZ", size, number, volts, starting readings, then the samples.</summary>
        public static byte[] Flight(byte number, params byte[][] samples)
        {
            byte[] flight = new byte[16 + 6 * samples.Length];
            flight[0] = flight[1] = flight[2] = flight[3] = (byte)'Z';
            Array.Copy(BitConverter.GetBytes((ushort)flight.Length), 0, flight, 4, 2);
            flight[6] = number;
            flight[7] = 185;
            Array.Copy(BitConverter.GetBytes(StartPressure), 0, flight, 8, 4);
            Array.Copy(BitConverter.GetBytes(StartTemp), 0, flight, 12, 4);
            for (int i = 0; i < samples.Length; i++)
            {
                Array.Copy(samples[i], 0, flight, 16 + 6 * i, 6);
            }
            return flight;
        }

        /// <summary>Time in bits 36-47, pressure in 18-35, temperature in 0-17, low byte first.</summary>
        public static byte[] Sample(int quarterSeconds, int pressureOffset, int temperatureOffset)
        {
            ulong packed = ((ulong)(uint)(quarterSeconds & 0xFFF) << 36)
                         | ((ulong)(uint)(pressureOffset & 0x3FFFF) << 18)
                         | (ulong)(uint)(temperatureOffset & 0x3FFFF);
            byte[] sample = new byte[6];
            Array.Copy(BitConverter.GetBytes(packed), sample, 6);
            return sample;
        }

        /// <summary>2A 2A len id data.. crcHi crcLo, CRC-CCITT over len..data.</summary>
        public static byte[] Frame(SerialFramer.SerialPacketIds id, byte[] data)
        {
            byte[] frame = new byte[data.Length + 6];
            frame[0] = frame[1] = 0x2A;
            frame[2] = (byte)frame.Length;
            frame[3] = (byte)id;
            Array.Copy(data, 0, frame, 4, data.Length);
            ushort crc = new CrcCcitt().Compute(frame, 2, frame.Length - 4);
            frame[frame.Length - 2] = (byte)(crc >> 8);
            frame[frame.Length - 1] = (byte)crc;
            return frame;
        }
    }
}
