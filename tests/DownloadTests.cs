/*
 * Drives the download path end to end. Timer replies are wrapped in RECEIVE frames and fed to a
 * SerialFramer, and a handler modelled on HandleSerialPacket routes them by packet id and xid into
 * a calibration table, a page size and an 8192-byte buffer. AltFile then parses the rebuilt
 * buffer. The other tests feed AltFile hand-built images: one with a bad file-table check, one
 * with flights cut short by the next header, and one with a flight that runs past the end of the
 * image and continues at the data area.
 */
using System;
using System.Linq;
using Simplicity_Dashboard;
using Xunit;

namespace SimplicityDashboard.Tests
{
    /// <summary>
    /// Get Data: the timer's replies in RECEIVE frames, handled as HandleSerialPacket
    /// does, and the downloaded image split into flights by AltFile.
    /// </summary>
    public class DownloadTests
    {
        [Fact]
        public void PageRepliesRebuildTheImageAndItsFlights()
        {
            byte[] image = TestData.NewImage();
            byte[] flashRead = new byte[8192];
            Altimeter altimeter = new Altimeter();
            ushort pageSize = 0;
            SerialFramer framer = new SerialFramer();
            // Every packet is parsed as a base packet and as a FlashInfoRequest only to read its
            // id bytes; the calibration reply is told apart by packet id, the flash replies by
            // xid.
            framer.OnPacketFramed += (sender, e) =>
            {
                byte[] data = e.Packet.data;
                RadioPackets.PacketType type = (RadioPackets.PacketType)new RadioPackets.RadioPacketBase(data).pktId;
                byte xid = new RadioPackets.FlashInfoRequest(data).xid;
                if (type == RadioPackets.PacketType.PKT_ALT_CAL_RESP)
                {
                    altimeter.UpdateCalTable(new RadioPackets.CalResponse(data).calTable);
                }
                else if (xid == (byte)RadioPackets.FlashPktType.FLASH_INFO_RESP)
                {
                    // The page size must arrive before any page, since each page lands at pageNum
                    // * pageSize + pageOffset; with pageSize still 0, every page would be written
                    // over the start of the buffer.
                    pageSize = new RadioPackets.FlashInfo(data).pageSize;
                }
                else if (xid == (byte)RadioPackets.FlashPktType.FLASH_PAGE_RESP)
                {
                    RadioPackets.FlashData page = new RadioPackets.FlashData(data);
                    // For example, page 5 at offset 0 with 32-byte pages fills bytes 160 to 191.
                    Array.Copy(page.pageData, 0, flashRead, page.pageNum * pageSize + page.pageOffset, page.pageData.Length);
                }
            };

            // 256 pages of 32 bytes cover the whole 8192-byte buffer, which is the image size too,
            // as the byte comparison below requires.
            RadioPackets.FlashInfo info = new RadioPackets.FlashInfo(TestData.DongleCode) { pageSize = 32, numPages = 256 };
            framer.Process(TestData.Frame(SerialFramer.SerialPacketIds.RECEIVE, info.Serialize()));
            framer.Process(TestData.Frame(SerialFramer.SerialPacketIds.RECEIVE, new RadioPackets.CalResponse(TestData.DongleCode, TestData.Cal).Serialize()));
            // Each reply carries the next 32-byte slice of the image, in page order.
            for (ushort pageNum = 0; pageNum < 256; pageNum++)
            {
                RadioPackets.FlashData reply = new RadioPackets.FlashData(TestData.DongleCode) { pageNum = pageNum };
                Array.Copy(image, pageNum * 32, reply.pageData, 0, 32);
                framer.Process(TestData.Frame(SerialFramer.SerialPacketIds.RECEIVE, reply.Serialize()));
            }
            AltFile altFile = new AltFile();
            // Parsing the rebuilt buffer rather than the image means a misplaced page shows up
            // both in the byte comparison and in the flights.
            altFile.Populate(flashRead);

            Assert.Equal(TestData.Cal, altimeter.GetCalTable());
            Assert.Equal(image, flashRead);
            Assert.True(altFile.fTab.fileTableOk);
            Assert.Equal(TestData.EraseTime, altFile.fTab.eraseTime);
            Assert.Equal(8, altFile.fTab.nextFlightNum);
            Assert.Equal(new byte[] { 7, 8 }, altFile.allFlights.Select(f => f.fInfo.flightNum));
            Assert.Equal(new[] { 3, 2 }, altFile.allFlights.Select(f => f.dataSamples.Count));
            AltFile.Flight flight = altFile.allFlights[0];
            Assert.Equal(TestData.StartPressure, flight.fInfo.startingPressure);
            Assert.Equal(3.7, flight.fInfo.Voltage(), 3);
            Assert.Equal(new[] { 4, 8, 12 }, flight.dataSamples.Select(s => s.flightTime));
            Assert.Equal(new[] { 0, -13000, 260 }, flight.dataSamples.Select(s => s.pressureOffset));
            Assert.Equal(new[] { 0, -8, 12 }, flight.dataSamples.Select(s => s.temperatureOffset));
        }

        [Fact]
        public void PageRequestCarriesItsPageNumberThroughTheFrame()
        {
            RadioPackets.FlashPageRequest request = new RadioPackets.FlashPageRequest(TestData.DongleCode) { pageNum = 300 };
            // WrapRfPacket builds a SEND frame, and feeding it through a second framer checks the
            // request from the receiving side.
            byte[] frame = new SerialFramer().WrapRfPacket(request);
            SerialPacketBase sent = null;
            SerialFramer framer = new SerialFramer();
            framer.OnPacketFramed += (sender, e) => sent = e.Packet;

            framer.Process(frame);

            Assert.Equal((byte)SerialFramer.SerialPacketIds.SEND, sent.id);
            Assert.Equal((byte)RadioPackets.FlashPktType.FLASH_PAGE_READ, new RadioPackets.FlashPageRequest(sent.data).xid);
            // 300 is above 255, so both bytes of the page number are checked; they sit at offset 8
            // of the frame data.
            Assert.Equal(300, ByteUtils.MakeU16(sent.data, 8));
        }

        [Fact]
        public void FileTableWithWrongCrcIsNotOk()
        {
            byte[] image = TestData.NewImage();
            // 0x137 is where the file table starts; flipping one bit there must make its check
            // fail.
            image[0x137] ^= 0x01;
            AltFile altFile = new AltFile();

            altFile.Populate(image);

            Assert.False(altFile.fTab.fileTableOk);
        }

        [Fact]
        public void HeaderBeforeTheStatedSampleCountStartsTheNextFlight()
        {
            // Flight 7 holds two of the four samples its size states; flight 8 one of three and
            // two bytes of the next. The AltFile held another image before.
            byte[] image = TestData.Blank(9);
            // Take(16 + 2 * 6) keeps flight 7's 16-byte header and two 6-byte samples, so flight
            // 8's header sits where flight 7's third sample was expected.
            byte[] flights = TestData.Flight(7, TestData.Sample(1, -1, 0), TestData.Sample(2, -2, 0), TestData.Sample(3, -3, 0), TestData.Sample(4, -4, 0)).Take(16 + 2 * 6)
                .Concat(TestData.Flight(8, TestData.Sample(5, -5, 0), TestData.Sample(6, -6, 0), TestData.Sample(7, -7, 0)).Take(16 + 6 + 2))
                .Concat(TestData.Flight(9, TestData.Sample(8, -8, 0))).ToArray();
            Array.Copy(flights, 0, image, TestData.DataBase, flights.Length);
            AltFile altFile = new AltFile();
            // Populating with another image first checks that a second Populate replaces the
            // earlier flights rather than adding to them.
            altFile.Populate(TestData.NewImage());

            altFile.Populate(image);

            Assert.Equal(new byte[] { 7, 8, 9 }, altFile.allFlights.Select(f => f.fInfo.flightNum));
            // The two stray bytes after flight 8's one sample form no sample, so flight 8 keeps
            // only time 5.
            Assert.Equal(new[] { 1, 2, 5, 8 }, altFile.allFlights.SelectMany(f => f.dataSamples).Select(s => s.flightTime));
        }

        [Fact]
        public void FlightPastTheEndIsJoinedWithItsRestFromTheDataArea()
        {
            byte[] image = TestData.Blank(9);
            byte[] wrapped = TestData.Flight(8, TestData.Sample(1, -1, 0), TestData.Sample(2, -2, 0),
                TestData.Sample(3, -3, 0), TestData.Sample(4, -4, 0), TestData.Sample(5, -5, 0));
            // The first 28 bytes, the header and two samples, sit at the very end of the image,
            // and the remaining three samples (18 bytes) continue at the data base.
            int split = 16 + 2 * 6;
            Array.Copy(wrapped, 0, image, image.Length - split, split);
            Array.Copy(wrapped, split, image, TestData.DataBase, wrapped.Length - split);
            byte[] after = TestData.Flight(9, TestData.Sample(1, 0, 0));
            Array.Copy(after, 0, image, TestData.DataBase + wrapped.Length - split, after.Length);
            AltFile altFile = new AltFile();

            altFile.Populate(image);

            Assert.Equal(new byte[] { 9, 8 }, altFile.allFlights.Select(f => f.fInfo.flightNum));
            // All five samples come back in order, so the two pieces were joined at the split.
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, altFile.allFlights[1].dataSamples.Select(s => s.flightTime));
            Assert.Equal(new[] { -1, -2, -3, -4, -5 }, altFile.allFlights[1].dataSamples.Select(s => s.pressureOffset));
        }
    }
}
