/*
 * Round-trips PersistData through Serialize and Deserialize, as Send to Timer and Read Settings
 * do. It checks that one 32-byte settings chunk survives a radio frame, and that a settings image
 * one byte short is rejected.
 */
using System;
using System.Linq;
using System.Text;
using Simplicity_Dashboard;
using TimerPersist;
using Xunit;

namespace SimplicityDashboard.Tests
{
    /// <summary>
    /// Read Settings, Send to Timer and the settings file, through PersistData
    /// filled and read as MainForm does.
    /// </summary>
    public class SettingsTests
    {
        [Fact]
        public void SettingsSentAndReadBackRestoreEveryValue()
        {
            ServoInfo[] servos = { new ServoInfo(0), new ServoInfo(1), new ServoInfo(2) };
            // Values with fractions check that GetPositions, GetTimes and UpdateValues convert
            // back to the same numbers.
            servos[0].Time2 = 6.5;
            servos[1].Pos3 = 45.5;
            servos[2].Time7 = 95.25;
            PersistData sent = new PersistData();
            for (int ii = 0; ii < 3; ii++)
            {
                sent.SetServoPositions(ii, servos[ii].GetPositions());
                sent.SetServoTimes(ii, servos[ii].GetTimes());
            }
            sent.EnableFlasher(true);
            sent.EnableRingBlink(false);
            sent.EnableSounds(true);
            sent.RadioCodeInt = TestData.DongleCode;
            // Servo 0 keeps the constructor's default of enabled, and servos 1 and 2 are set
            // opposite to each other, so a swapped flag byte would fail.
            sent.EnableServo(1, false);
            sent.EnableServo(2, true);
            sent.SetModelName(Encoding.UTF8.GetBytes("Falcon"));

            byte[] image = sent.Serialize();
            PersistData read = new PersistData();
            read.Deserialize(image);

            // Read Settings reads pages 0-8, and the file table starts at 0x137.
            Assert.Equal(PersistData.Size(), image.Length);
            // 174 bytes fit in nine 32-byte pages, which hold 288 bytes.
            Assert.True(PersistData.Size() <= 9 * 32);
            for (int ii = 0; ii < 3; ii++)
            {
                ServoInfo restored = new ServoInfo(ii);
                restored.UpdateValues(read.GetServoPositions(ii), read.GetServoTimes(ii));
                Assert.Equal(servos[ii].GetPositions().Take(10), restored.GetPositions().Take(10));
                Assert.Equal(servos[ii].GetTimes(), restored.GetTimes());
            }
            Assert.True(read.FlasherEnabled());
            Assert.False(read.RingBlinkEnabled());
            Assert.True(read.SoundsEnabled());
            Assert.True(read.ServoEnabled(0));
            Assert.False(read.ServoEnabled(1));
            Assert.True(read.ServoEnabled(2));
            Assert.Equal(TestData.DongleCode, read.RadioCodeInt);
            // Serializing the read copy gives the same bytes, so the round trip loses or reorders
            // no field.
            Assert.Equal(image, read.Serialize());
            // Bytes 4 to 11 are the model name: six letters and two zero pads.
            Assert.Equal("Falcon\0\0", Encoding.UTF8.GetString(image, 4, 8));
        }

        [Fact]
        public void SettingsChunkFramesWithItsPageAndEndsWithItsCrc()
        {
            byte[] chunk = new byte[32];
            // Bytes 32 to 63 of the settings form the second page, hence page number 1 below.
            Array.Copy(TestData.NewSettings().Serialize(), 32, chunk, 0, 32);
            RadioPackets.FlashData sent = new RadioPackets.FlashData(TestData.DongleCode, 1, 0, chunk);
            SerialPacketBase frame = null;
            SerialFramer framer = new SerialFramer();
            framer.OnPacketFramed += (sender, e) => frame = e.Packet;

            framer.Process(framer.WrapRfPacket(sent));
            RadioPackets.FlashData read = new RadioPackets.FlashData(frame.data);

            Assert.Equal(45, frame.data.Length);
            Assert.Equal(1, read.pageNum);
            Assert.Equal(chunk, read.pageData);
            // The check is computed over frame data bytes 2 to 43, leaving the first two bytes and
            // the stored value at byte 44 outside it.
            Assert.Equal(new CrcDow().Compute(frame.data.Skip(2).Take(42).ToArray(), 42), read.dowCrc);
        }

        [Fact]
        public void ShortSettingsFileThrows()
        {
            // One byte short is enough: the last time of servo 2 is the first read that no longer
            // fits, and the test accepts any ArgumentException subtype.
            Assert.ThrowsAny<ArgumentException>(() => new PersistData().Deserialize(new byte[PersistData.Size() - 1]));
        }
    }
}
