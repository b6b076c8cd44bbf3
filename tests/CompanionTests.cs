/*
 * Checks the serial framer against dongle frames: frames split at arbitrary chunk boundaries, a
 * frame with a corrupted last byte, and the ping that CodePacket builds. Each test feeds bytes
 * through Feed and inspects the packets raised, in order.
 */
using System.Collections.Generic;
using System.Linq;
using Simplicity_Dashboard;
using Xunit;

namespace SimplicityDashboard.Tests
{
    /// <summary>
    /// Detect the companion: the dongle's frames as SerialFramer and MainForm read them.
    /// </summary>
    public class CompanionTests
    {
        /// <summary>
        /// Collects every packet the framer raises while the chunks are processed in order; a
        /// rejected frame adds nothing.
        /// </summary>
        private static List<SerialPacketBase> Feed(params byte[][] chunks)
        {
            List<SerialPacketBase> packets = new List<SerialPacketBase>();
            SerialFramer framer = new SerialFramer();
            framer.OnPacketFramed += (sender, e) => packets.Add(e.Packet);
            foreach (byte[] chunk in chunks)
            {
                framer.Process(chunk);
            }
            return packets;
        }

        [Fact]
        public void CodeAndVoltageFramesInPiecesFillTheStatus()
        {
            byte[] code = TestData.Frame(SerialFramer.SerialPacketIds.DONGLE_CODE, new byte[] { 2, 0x31, 0x32, 0x33, 0x34 });
            byte[] volt = TestData.Frame(SerialFramer.SerialPacketIds.BATTERY_VOLT, new byte[] { 0xE4, 0x0C, 1, 7 });
            // The stray leading 0x00 must yield no packet, and the chunk cuts at 5 and 14 bytes
            // fall at arbitrary points, so framing has to carry its state across Process calls.
            byte[] stream = new byte[] { 0x00 }.Concat(code).Concat(volt).ToArray();

            List<SerialPacketBase> packets = Feed(stream.Take(5).ToArray(), stream.Skip(5).Take(9).ToArray(), stream.Skip(14).ToArray());

            Assert.Equal(2, packets.Count);
            Assert.Equal((byte)SerialFramer.SerialPacketIds.DONGLE_CODE, packets[0].id);
            Assert.Equal(TestData.DongleCode, new CodePacket(packets[0].data).code);
            Assert.Equal((byte)SerialFramer.SerialPacketIds.BATTERY_VOLT, packets[1].id);
            VoltagePacket voltage = new VoltagePacket(packets[1].data);
            // The bytes 0xE4 and 0x0C, read low byte first, give 0x0CE4, which is 3300.
            Assert.Equal(3300, voltage.voltage);
            Assert.Equal(1, voltage.SwVerMaj);
            Assert.Equal(7, voltage.SwVerMin);
        }

        [Fact]
        public void FrameWithBadCrcRaisesNothingAndTheNextOneStillFrames()
        {
            byte[] bad = TestData.Frame(SerialFramer.SerialPacketIds.DONGLE_CODE, new byte[] { 2, 0x31, 0x32, 0x33, 0x34 });
            // Flipping every bit of the last byte spoils the frame's check; the framer must drop
            // it silently and still frame the next one.
            bad[bad.Length - 1] ^= 0xFF;
            byte[] good = TestData.Frame(SerialFramer.SerialPacketIds.BATTERY_VOLT, new byte[] { 0xE4, 0x0C, 1, 7 });

            List<SerialPacketBase> packets = Feed(bad, good);

            Assert.Single(packets);
            Assert.Equal((byte)SerialFramer.SerialPacketIds.BATTERY_VOLT, packets[0].id);
        }

        [Fact]
        public void PingFramesAsOneCodeRequest()
        {
            // The payload asserted below is one zero byte, so the request carries none of the 11
            // zero bytes it was built from.
            byte[] ping = new CodePacket(new byte[11]).Serialize(0);

            List<SerialPacketBase> packets = Feed(ping);

            Assert.Single(packets);
            Assert.Equal((byte)SerialFramer.SerialPacketIds.DONGLE_CODE, packets[0].id);
            Assert.Equal(new byte[] { 0 }, packets[0].data);
        }
    }
}
