/*
 * Checks two timer commands: the erase packet carries the current Unix time plus a CRC-Dow check
 * byte, and a parsed model name packet keeps only eight characters.
 */
using System;
using Simplicity_Dashboard;
using Xunit;

namespace SimplicityDashboard.Tests
{
    /// <summary>
    /// Erase Log Data and the model name: the packets that the misc worker sends
    /// and the reply HandleSerialPacket reads.
    /// </summary>
    public class TimerCommandTests
    {
        [Fact]
        public void EraseCarriesTheTimeNowLowByteFirst()
        {
            DateTime now = DateTime.Now;
            RadioPackets.FlashEraseLog erase = new RadioPackets.FlashEraseLog(TestData.DongleCode);
            erase.unixTime = (uint)TimeUtils.ConvertToUnixTimestamp(now);

            byte[] pkt = erase.Serialize();

            Assert.Equal(BitConverter.GetBytes(erase.unixTime), new ArraySegment<byte>(pkt, 8, 4));
            // The check byte covers the ten bytes at offsets 2 through 11, time included.
            byte[] covered = new byte[10];
            Array.Copy(pkt, 2, covered, 0, 10);
            Assert.Equal(new CrcDow().Compute(covered, 10), pkt[12]);
            // The timestamp holds whole seconds, so the round trip returns now minus its
            // sub-second ticks.
            Assert.Equal(now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond)), TimeUtils.ConvertFromUnixTimestamp(erase.unixTime));
        }

        [Fact]
        public void ModelNameKeepsEightCharacters()
        {
            byte[] pkt = new RadioPackets.FlashModelName(TestData.DongleCode, "Sailplane1").Serialize();

            // "Sailplane1" has ten characters; two are dropped.
            Assert.Equal("Sailplan", new string(new RadioPackets.FlashModelName(pkt).modelName));
        }
    }
}
