using System;
using System.Linq;

namespace Simplicity_Dashboard
{
    /// <summary>
    /// CRC-16 with polynomial 0x1021, processed most significant bit first, with no reflection and
    /// no final XOR.
    /// </summary>
    internal class CrcCcitt
    {
        // Selectable CCITT CRCs

        /// CRC CCITT compatible with PIC USB bootloader
        private UInt16 crc;

        public CrcCcitt()
        {
            this.crc = 0;
        }

        /// <summary>
        /// Constructor where initial CRC value can be set to anything
        /// </summary>
        public CrcCcitt(ushort c)
        {
            this.crc = c;
        }

        /// <summary>
        /// Reset value is zero
        /// </summary>
        public void Reset()
        {
            this.crc = 0;
        }

        /// <summary>
        /// Reset value set by user, could be anything though
        /// </summary>
        public void Reset(ushort c)
        {
            this.crc = c;
        }

        /// <summary>
        /// CCITT Computation method
        /// </summary>
        /// <param name="local_crc">Accumulating value</param>
        /// <param name="data">Byte to transmit?</param>
        /// <returns></returns>
        public UInt16 CCITT(UInt16 local_crc, UInt16 data)
        {
            // byte ordering
            data <<= 8;

            // The shift above lines up data bit 7 with CRC bit 15. data is 16 bits, so anything
            // above its low byte is shifted out and ignored. Each of the 8 rounds XORs in 0x1021
            // when the top bits of data and CRC differ.
            for (ushort i = 8; i > 0; i--)
            {
                if (((data ^ local_crc) & 0x8000) != 0)
                {
                    local_crc = (UInt16) ((local_crc << 1) ^ 0x1021);
                }
                else
                {
                    local_crc <<= 1;
                }
                data <<= 1;
            }
            return local_crc;
        }

        /// <summary>
        /// CRC Computation
        /// </summary>
        /// <param name="buffer">Byte array to compute CRC across</param>
        /// <param name="SizeofBuffer">sizeof byte array</param>
        /// <returns>The computed 'running' CRC</returns>
        public UInt16 Compute(byte[] buffer, UInt32 SizeofBuffer)
        {
            // Both array overloads restart from 0 and ignore any seed given to the constructor or
            // to Reset(ushort). Only Compute(byte) continues from the current value.
            crc = 0x0000;
            for (uint i = 0; i < SizeofBuffer; i++)
            {
                crc = CCITT(crc, buffer[i]);
            }
            return crc;
        }

        public UInt16 Compute(byte b)
        {
            // This accumulates onto the running value, so a new byte-by-byte computation must
            // start with Reset.
            this.crc = this.CCITT(this.crc, b);
            return this.crc;
        }


        public UInt16 Compute(byte[] sourceArray, int offset, int size)
        {
            this.crc = 0;
            // This covers sourceArray[offset .. offset+size-1], and that range must lie inside the
            // array.
            for (int i = offset; i < (size + offset); i++)
            {
                this.crc = this.CCITT(this.crc, sourceArray[i]);
            }
            return this.crc;
        }


    } // CrcCcitt

    /// <summary>
    /// SerialPacketBase class provides basic packet structure support
    /// </summary>
    public class SerialPacketBase
    {
        /// <summary>
        /// As framed by SerialFramer, this is the whole frame size including both 0x2A header
        /// bytes: 4 header bytes + data + 2 CRC bytes.
        /// </summary>
        public byte length;     // includes length,id,data, and crc
        public byte id;         // packet id
        public byte[] data;     // comms data
        public ushort crc;
        public ushort header = 0x2A2A;      // MSByte first ordering, this is always the case


        public SerialPacketBase(byte loc_id, byte loc_length)
        {
            this.id = loc_id;
            this.length = loc_length;
        }

        public SerialPacketBase(byte loc_id, byte loc_length, byte[] d)
        {
            this.id = loc_id;
            this.length = loc_length;
            this.data = new byte[d.Length];
            // d is copied, so the caller may reuse its buffer.
            Array.Copy(d, data, d.Length);
        }

        public byte[] SerializeBase(ref byte[] b)
        {
            // Size b to length bytes and set length before calling. Data and CRC are filled in by
            // the subclass.
            b[0] = 0x2A;
            b[1] = 0x2A;
            b[2] = this.length;
            b[3] = this.id;
            return b;
        }

        public byte[] DeserializeBase(ref byte[] b)
        {
            this.length = b[2];
            this.id = b[3];
            // The CRC is read high byte first from the last two of length bytes, so b must hold at
            // least length bytes.
            this.crc = (ushort) (256 * b[length - 2]);
            this.crc = (ushort) (this.crc + (ushort) b[length - 1]);
            return b;
        }               

    } // SerialPacketBase

    public class RegisterPacket : SerialPacketBase
    {
        public UInt16 address;
        public UInt16 value;
        public SerialFramer.SerialPacketIds pkt_id;

        /// <summary>
        /// A length of 9 is 4 header bytes, 3 data bytes and 2 CRC bytes.
        /// </summary>
        public RegisterPacket(SerialFramer.SerialPacketIds id, byte[] d) : base((byte)id, 9, d)
        { 
        }

    } // RegisterPacket

    public class BwPacket : SerialPacketBase
    {
        public byte high_bw;

        public BwPacket(SerialFramer.SerialPacketIds id, byte[] d) : base((byte)id, 7, d)
        {
            this.high_bw = d[0];
        }

        public byte[] Serialize(byte high_bw)
        {
            // The frame is 2A 2A 07 id bw crcHi crcLo. The CRC covers the three bytes length, id
            // and bw. The argument is sent, not the high_bw field.
            byte[] p = new byte[7];
            this.SerializeBase(ref p);

            p[4] = high_bw;

            CrcCcitt crc = new CrcCcitt();
            UInt16 checksum = crc.Compute(p, 2, p.Length - 4);
            p[p.Length - 2] = (byte) ((checksum >> 8) & 0xFF);
            p[p.Length - 1] = (byte) ((checksum) & 0xFF);
            return p;
        }

    } // BwPacket


    /// <summary>
    /// Implements CodePacket functionality
    /// </summary>
    public class CodePacket : SerialPacketBase
    {
        public byte command;
        public UInt32 code;


        public CodePacket(byte[] d) : base((byte)SerialFramer.SerialPacketIds.DONGLE_CODE, 11, d)
        {
            // d needs at least one byte for the command. When only the command byte is present,
            // code stays 0.
            this.command = d[0];
            if(d.Length > 1) code = ByteUtils.MakeU32(d, 1);
        }

        /// <summary>
        /// Creates a byte array in proper serial format for: command = 2
        /// command = 2, request code from radio
        /// </summary>
        /// <param name="cmd">command byte</param>
        /// <returns></returns>
        public byte[] Serialize(byte cmd)
        {
            // The frame is 2A 2A 07 id cmd crcHi crcLo. length is set before SerializeBase so that
            // byte 2 matches the array size.
            length = 7;
            byte[] pkt = new byte[length];
            
            this.SerializeBase(ref pkt);

            pkt[4] = cmd;

            length = 7;
            CrcCcitt crc = new CrcCcitt();

            UInt16 checksum = crc.Compute(pkt, 2, pkt.Length - 4);
            pkt[pkt.Length - 2] = (byte)((checksum >> 8) & 0xFF);
            pkt[pkt.Length - 1] = (byte)((checksum) & 0xFF);

            return pkt;
        }

        /// <summary>
        /// Creates a byte array in proper serial format for: command = 1, i.e. set the code to
        /// a given radio code
        /// command = 1, write code to the radio
        /// </summary>
        /// <param name="cmd">command byte</param>
        /// <param name="radio_code">radio code</param>
        /// <returns></returns>
        public byte[] Serialize(byte cmd, UInt32 radio_code)
        {
            length = 11;
            this.code = radio_code;
            byte[] pkt = new byte[length];
            
            this.SerializeBase(ref pkt);

            pkt[4] = cmd;

            // The code bytes go out in the order Umsb, Ulsb, Lmsb, Llsb, the reverse of the order
            // FlashInfo uses for logBaseAddr.
            pkt[5] = ByteUtils.Umsb(this.code);
            pkt[6] = ByteUtils.Ulsb(this.code);
            pkt[7] = ByteUtils.Lmsb(this.code);
            pkt[8] = ByteUtils.Llsb(this.code);


            CrcCcitt crc = new CrcCcitt();
            UInt16 checksum = crc.Compute(pkt, 2, pkt.Length - 4);
            pkt[pkt.Length - 2] = (byte)((checksum >> 8) & 0xFF);
            pkt[pkt.Length - 1] = (byte)((checksum) & 0xFF);

            return pkt;
        }
    } // CodePacket

    /// <summary>
    /// VoltagePacket class
    /// </summary>
    public class VoltagePacket : SerialPacketBase
    {
        public UInt16 voltage;
        public byte SwVerMaj;
        public byte SwVerMin;

        public VoltagePacket(byte[] d) : base((byte)SerialFramer.SerialPacketIds.BATTERY_VOLT, 10, d)
        {
            // d needs at least 4 bytes: two voltage bytes, then the two version bytes.
            this.voltage = ByteUtils.MakeU16(d, 0);
            this.SwVerMaj = d[2];
            this.SwVerMin = d[3];
        }

        public byte[] Serialize(byte cmd)
        {
            length = 10;
            byte[] pkt = new byte[length];

            this.SerializeBase(ref pkt);

            pkt[4] = ByteUtils.Upper(this.voltage);
            pkt[5] = ByteUtils.Lower(this.voltage);
            // Only the voltage is sent; bytes 6 and 7 are zero and the version fields are not
            // echoed.
            pkt[6] = 0;
            pkt[7] = 0;

            CrcCcitt crc = new CrcCcitt();
            
            UInt16 checksum = crc.Compute(pkt, 2, pkt.Length - 4);
            pkt[pkt.Length - 2] = (byte)((checksum >> 8) & 0xFF);
            pkt[pkt.Length - 1] = (byte)((checksum) & 0xFF);
            
            return pkt;
        }

    } // VoltagePacket

    public class SerialFramer
    {
        /// <summary>
        /// These frame ids should mirror the firmware packet ids
        /// </summary>
        public enum SerialPacketIds : int
        {
            RECEIVE = 0x1,
            SEND = 0x10,
            SET_FREQ = 0x11,
            SET_BW = 0x12,
            DONGLE_CODE = 0x1F,
            RADIO_CONFIG = 0x20,
            REG_WRITE = 0x30,
            REG_READ= 0x31,
            REG_VAL = 0x32,
            REG_WRITE_MULTI=0x33,
            BATTERY_VOLT = 0x40
        }

        public class PacketFramedEventArgs : System.EventArgs
        {
            private SerialPacketBase packet;

            public PacketFramedEventArgs(SerialPacketBase p)
            {
                this.packet = p;
            }

            public SerialPacketBase Packet
            {
                get { return this.packet; }
            }
        }

        // Events
        public delegate void PacketFramed(object sender, PacketFramedEventArgs e);
        public event PacketFramed OnPacketFramed;

        // internal stuff
        private const byte HEADER1 = 0x2A;
        private const byte HEADER2 = 0x2A;

        /// <summary>
        /// Framer States
        /// </summary>
        private enum State : int
        {
            FIND_HEADER1        = 0,
            FIND_HEADER2        = 1,
            GET_FRAME_LEN       = 2,
            GET_FRAME_ID        = 3,
            GET_DATA            = 4,
            GET_CRC_1           = 5,
            CHECK_CRC           = 6
        }

        // Serial interface:
        // receive buffer
        private const uint SERIAL_FRAMER_BUF_LEN = 256;
        /// <summary>
        /// fLen comes from a single byte, so a frame never declares more than 255 bytes.
        /// </summary>
        private byte[] fBuf = new byte[SERIAL_FRAMER_BUF_LEN];
        /// <summary>
        /// State, index and buffer persist between Process calls, so a frame may arrive split
        /// across several calls.
        /// </summary>
        private State fState;
        private uint fIdx;
        private uint fLen;
        private CrcCcitt aCrc = new CrcCcitt();
        private ushort fCrc;
        private int crcErrors = 0;
        public SerialFramer()
        {
        }

        /// <summary>
        /// This is a type of event handler, it can be thought of as a function that is called
        /// by the system when certain framer conditions are met.
        /// </summary>
        /// <param name="e"></param>
        protected void OnOnPacketFramed(PacketFramedEventArgs e)
        {
            if (OnPacketFramed != null)
            {
                OnPacketFramed(this, e);
            }
        }

        /// <summary>
        /// This function processes serial packets from the radio device until the complete packet has
        /// been extracted and framed.  A CRC check is completed and the packet is reported via an event
        /// to higher-level radio handlers.
        /// </summary>
        /// <param name="arr">"Dirty" array of data bytes</param>
        public void Process(byte[] arr)
        {
            ushort localCrc = 0;

            foreach (byte byteVal in arr)
            {
                switch (this.fState)
                {
                    case State.FIND_HEADER1:
                        this.fIdx = 0;
                        // Bytes outside a frame are dropped until a header byte appears. fIdx
                        // restarts here for each frame.
                        if (byteVal != HEADER1) continue;
                        this.fState = State.FIND_HEADER2;
                        this.fBuf[0] = byteVal;
                        break;
                    case State.FIND_HEADER2:
                        if (byteVal == HEADER2)
                        {
                            this.fState = State.GET_FRAME_LEN;
                        }
                        else
                        {
                            // Both header bytes are 0x2A, so a mismatching byte cannot start a new
                            // frame and dropping it loses nothing. In a run of 2A 2A 2A, the third
                            // 0x2A is taken as the length.
                            this.fState = State.FIND_HEADER1;
                        }
                        this.fBuf[++this.fIdx] = byteVal;
                        break;
                    case State.GET_FRAME_LEN:
                        this.fState = State.GET_FRAME_ID;
                        this.fBuf[++this.fIdx] = byteVal;
                        // fLen is the total frame size including headers and CRC, so the last byte
                        // lands at index fLen-1.
                        this.fLen = byteVal;
                        break;
                    case State.GET_FRAME_ID:
                        this.fState = State.GET_DATA;
                        this.fBuf[++this.fIdx] = byteVal;
                        break;
                    case State.GET_DATA:
                        // Protection on buffer
                        if (this.fIdx > this.fLen)
                        {
                            // At least one data byte is always taken, so with a declared length
                            // below 7 the end test below never matches. This drops the frame once
                            // fIdx passes fLen.
                            this.fState = State.FIND_HEADER1;
                            break;
                        }

                        // Gather the data
                        this.fBuf[++this.fIdx] = byteVal;

                        // Data ends when fIdx reaches fLen-3, leaving fLen-2 and fLen-1 for the
                        // CRC. For fLen 7 the data byte lands at 4 and the CRC at 5 and 6.
                        if ((this.fIdx + 3) == this.fLen)
                        {
                            this.fState = State.GET_CRC_1;
                        }
                        break;
                    case State.GET_CRC_1:
                        this.fBuf[++this.fIdx] = byteVal;
                        this.fState = State.CHECK_CRC;
                        break;
                    case State.CHECK_CRC:
                        this.fBuf[++this.fIdx] = byteVal;

                        // The CRC travels high byte first.
                        this.fCrc = (ushort) (this.fBuf[this.fIdx] + (this.fBuf[this.fIdx - 1] << 8));
                        // Reaching this state implies fLen >= 7, so the sizes below are positive.
                        // The CRC covers indices 2..fLen-3 (length, id and data) and not the
                        // headers.
                        byte[] dataToCrc = new byte[this.fLen - 4];
                        Array.Copy(this.fBuf, 2, dataToCrc, 0, this.fLen - 4);
                        aCrc.Reset();
                        localCrc = aCrc.Compute(dataToCrc, (ushort) dataToCrc.Length);
                        if (localCrc == this.fCrc)
                        {
                            // The event data excludes headers, length, id and CRC, which leaves
                            // fLen-6 bytes.
                            byte[] d = new byte[this.fLen - 6];
                            Array.Copy(this.fBuf, 4, d, 0, this.fLen - 6);
                            SerialPacketBase packet = new SerialPacketBase(this.fBuf[3], this.fBuf[2], d);
                            // Handlers run synchronously inside this loop, before the rest of arr
                            // is parsed.
                            OnOnPacketFramed(new PacketFramedEventArgs(packet));
                        }
                        else
                        {
                            // A frame with a bad CRC is counted and dropped, and no event is
                            // raised.
                            crcErrors++;
                        }
                        this.fState = State.FIND_HEADER1;
                        break;

                    default:
                        this.fState = State.FIND_HEADER1;
                        break;
                }
            }
        }


        /// <summary>
        /// Marshalling of RF packet data (all types) to serial protocol packet
        /// </summary>
        /// <param name="radio_pkt"></param>
        /// <returns></returns>
        public byte[] WrapRfPacket(RadioPackets.RadioPacketBase radio_pkt)
        {
            // The serial frame is 4 header bytes + the radio packet (length+1 bytes, including its
            // own CRC) + 2 CRC bytes. A radio length of 7 gives a 15-byte frame. The total must
            // fit in a byte, so the radio length can be at most 248.
            byte[] pkt = new byte[radio_pkt.length + 1 + 6];
            pkt[0] = HEADER1;
            pkt[1] = HEADER2;
            pkt[2] = (byte)pkt.Length;
            pkt[3] = (byte)SerialPacketIds.SEND;

            // Serialize may reassign length. The array above and the copy below assume it ends
            // equal to the value read before the call.
            byte[] radio_pkt_raw = radio_pkt.Serialize();

            Array.Copy(radio_pkt_raw, 0, pkt, 4, radio_pkt.length + 1);

            CrcCcitt crc = new CrcCcitt();
            // The CRC covers the serial length byte through the last radio byte and is stored high
            // byte first at the end.
            UInt16 checksum = crc.Compute(pkt, 2, pkt.Length - 4);
            pkt[pkt.Length - 2] = (byte)((checksum >> 8) & 0xFF);
            pkt[pkt.Length - 1] = (byte)((checksum) & 0xFF);
            
            return pkt;
        }

    } // SerialFramer
}
