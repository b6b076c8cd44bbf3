/*
 * Builds and parses the byte layouts of radio packets. Each class writes a header of length, sync
 * byte, four destination-code bytes and packet type, then its own payload, and ends with a
 * one-byte CrcDow check over everything after the length and sync bytes. Flash and bandwidth
 * packets share the PKT_FLASH or PKT_BW type and are told apart by an xid byte at index 7, taken
 * from FlashPktType or BwPktType. Every Serialize override except FlashData's first resets length.
 * Each then calls SerializeBase, writes its payload and computes the check last, so the check
 * covers the final bytes. The byte[] constructors run Deserialize, which reads the header through
 * DeserializeBase and then the payload fields.
 */
using System;
using System.Text;

namespace Simplicity_Dashboard
{
    public class RadioPackets
    {
        #region enum definitions

        /// <summary>
        /// Each BW_ACK value is the matching BW_SET value with bit 0x80 set. These values go in the
        /// xid byte of a PKT_BW packet.
        /// </summary>
        public enum BwPktType : int
        {
            BW_SET_LOW     = 0x00,
            BW_SET_HIGH    = 0x01,
            BW_ACK_LOW     = 0x80,
            BW_ACK_HIGH    = 0x81
        }

        /// <summary>
        /// Sub-types carried in the xid byte at index 7 of PKT_FLASH packets. Each response value
        /// is its request value plus 0x80: FLASH_LOG_ERASE 0x03 pairs with FLASH_LOG_ERASE_ACK
        /// 0x83. FLASH_PAGE_PGM has no paired value here.
        /// </summary>
        public enum FlashPktType : int
        {
            FLASH_INFO_REQ      = 0x00,
            FLASH_PAGE_READ     = 0x01,
            FLASH_PAGE_PGM      = 0x02,
            FLASH_LOG_ERASE     = 0x03,
            FLASH_NAME_REQ      = 0x04,
            FLASH_INFO_RESP     = 0x80,
            FLASH_PAGE_RESP     = 0x81,
            FLASH_LOG_ERASE_ACK = 0x83,
            FLASH_MODEL_NAME    = 0x84
        }

        /// <summary>
        /// Values written into pktId at index 6 of each radio packet. All flash sub-types share
        /// PKT_FLASH and differ only by xid.
        /// </summary>
        public enum PacketType : int
        {
            PKT_DT_NOW  = 1,
            PKT_DT_EXT  = 2,
            PKT_ALT_TEMP = 3,
            PKT_ALT_ALT  = 4,
            PKT_ALT_CAL_REQ = 5,
            PKT_ALT_CAL_RESP = 6,
            PKT_FLASH = 16,
            PKT_FREQ = 32,
            PKT_BW = 33,
            PKT_DT_CRC = 254,
            PKT_DT_NONE = 255
        }


        #endregion

        /// <summary>
        /// Written at index 1 of each serialized packet. DeserializeBase copies the received byte
        /// into sync as it stands.
        /// </summary>
        const byte SYNC_VAL = 0x33;

        // Actual comms packet structures
        #region packet structure definitions + methods

        public class RadioPacketBase
        {
            /// <summary>
            /// Counts every serialized byte except the trailing check byte, so Serialize builds an
            /// array of length + 1. The value 7 is the bare header.
            /// </summary>
            public byte length = 7;
            public byte sync = SYNC_VAL;
            public byte pktId;
            /// <summary>
            /// Destination code as four bytes, in the order BitConverter gives on the running
            /// machine. These bytes are copied unchanged to indices 2 through 5.
            /// </summary>
            public byte[] code = new byte[4];
            /// <summary>
            /// Holds the check byte from the last Serialize call, or the received byte where a
            /// Deserialize override reads it.
            /// </summary>
            public byte dowCrc;

            /// <summary>
            /// Sets only the header fields. Subclasses chain here and then set length, xid and
            /// payload in their own bodies.
            /// </summary>
            public RadioPacketBase(uint dest_code, byte id)
            {
                length = 7;
                sync = SYNC_VAL;
                pktId = id;
                code = BitConverter.GetBytes(dest_code);
            }

            /// <summary>
            /// The virtual Deserialize call dispatches to the subclass override before the subclass
            /// constructor body runs, so the override sees only fields that have initializers. b
            /// must hold at least 7 bytes, and more where a payload is read.
            /// </summary>
            public RadioPacketBase(byte[] b)
            {
                Deserialize(b);
            }

            /// <summary>
            /// For the bare header, length 7 gives an 8-byte array. SerializeBase fills indices 0
            /// to 6, and the check covers the 5 bytes at indices 2 to 6 and lands at index 7.
            /// </summary>
            public virtual byte[] Serialize()
            {
                length = 7;
                byte[] pkt = new byte[length + 1];

                // Must come before the check is computed, because the check covers the code and
                // pktId bytes this call writes.
                this.SerializeBase(ref pkt);

                CrcDow crc = new CrcDow();
                // length - 2 leaves out the length and sync bytes, so the check covers only the
                // code, packet type and payload.
                byte[] dataToCrc = new byte[length - 2];

                Array.Copy(pkt, 2, dataToCrc, 0, dataToCrc.Length);

                dowCrc = crc.Compute(dataToCrc, (byte)dataToCrc.Length);

                pkt[length] = dowCrc;

                return pkt;
            }

            public virtual void Deserialize(byte[] b)
            {
                this.DeserializeBase(b);
            }

            /// <summary>
            /// Uses the length already set by the caller, which is why Serialize overrides assign
            /// length first. b must hold at least 7 bytes.
            /// </summary>
            public void SerializeBase(ref byte[] b)
            {
                sync = SYNC_VAL;
                b[0] = length;
                b[1] = SYNC_VAL;
                Array.Copy(code, 0, b, 2, 4);
                b[6] = pktId;
            }

            /// <summary>
            /// Takes length from the incoming data rather than the class default. The payload and
            /// check byte are left to the overrides.
            /// </summary>
            public void DeserializeBase(byte[] b)
            {
                this.length = b[0];
                this.sync = b[1];
                Array.Copy(b, 2, code, 0, 4);
                this.pktId = b[6];
            }

        }

        public class CalRequest : RadioPacketBase
        {
            /// <summary>
            /// Has no payload, so the inherited Serialize gives the 7-byte header plus the check at
            /// index 7.
            /// </summary>
            public CalRequest(uint dest_code) : base(dest_code, (byte) PacketType.PKT_ALT_CAL_REQ)
            { 
                length = 7;
                sync = SYNC_VAL;
                pktId = (byte) PacketType.PKT_ALT_CAL_REQ;
                code = BitConverter.GetBytes(dest_code);
            }
        }

        public class CalResponse : RadioPacketBase
        {
            public ushort[] calTable;
            public byte crc;

            /// <summary>
            /// cal_table must have at least 8 entries. The first 8 are copied into a new array, so
            /// later changes to the caller's array do not reach the packet.
            /// </summary>
            public CalResponse(uint dest_code, ushort[] cal_table) : base(dest_code, (byte)PacketType.PKT_ALT_CAL_RESP)
            {
                // 7 header bytes plus 8 two-byte entries give 23, so Serialize builds 24 bytes.
                // The check sits at index 23 and covers 21 bytes.
                length = 7 + 2 * 8;
                sync = SYNC_VAL;
                pktId = (byte) PacketType.PKT_ALT_CAL_RESP;
                code = BitConverter.GetBytes(dest_code);
                calTable = new ushort[8];
                for (int i = 0; i < 8; i++)
                {
                    calTable[i] = cal_table[i];
                }
            }

            /// <summary>
            /// base(b) has already run the Deserialize override once, which allocated calTable
            /// through its null check. This body replaces the array and decodes again.
            /// </summary>
            public CalResponse(byte[] b) : base(b)
            {
                calTable = new ushort[8];
                Deserialize(b);
            }

            public override byte[] Serialize()
            {
                length = 7 + 2 * 8;
                byte[] pkt = new byte[length + 1];

                this.SerializeBase(ref pkt);

                // Entry i occupies indices 7 + 2i and 8 + 2i, Lower byte first, so entry 7 ends at
                // index 22.
                for (int i = 0; i < 8; i++)
                {
                    pkt[7 + 2 * i] = ByteUtils.Lower(calTable[i]);
                    pkt[8 + 2 * i] = ByteUtils.Upper(calTable[i]);
                }

                CrcDow crc = new CrcDow();
                byte[] dataToCrc = new byte[length - 2];

                Array.Copy(pkt, 2, dataToCrc, 0, dataToCrc.Length);


                dowCrc = crc.Compute(dataToCrc, (byte)dataToCrc.Length);
                pkt[length] = dowCrc;

                return pkt;
            }

            public override void Deserialize(byte[] b)
            {
                this.DeserializeBase(b);
                // Needed because the base constructor calls this override before the constructor
                // body allocates calTable, and calTable has no initializer.
                if (calTable == null)
                {
                    calTable = new ushort[8];
                }

                for (int i = 0; i < 8; i++)
                {
                    // b must hold at least 23 bytes. The trailing check byte is not read.
                    calTable[i] = ByteUtils.MakeU16(b, (7 + 2 * i));
                }
            }

        }

        public class FlashInfoRequest : RadioPacketBase
        {
            public byte xid = (byte)FlashPktType.FLASH_INFO_REQ;

            public FlashInfoRequest(uint dest_code) : base(dest_code, (byte)PacketType.PKT_FLASH)
            {
                // The xid at index 7 makes 8 bytes before the check, so the check lands at index 8
                // and covers 6 bytes.
                length = 8;
                sync = SYNC_VAL;
                pktId = (byte)PacketType.PKT_FLASH;
                xid = (byte)FlashPktType.FLASH_INFO_REQ;
                code = BitConverter.GetBytes(dest_code);
            }

            public FlashInfoRequest(byte[] b) : base(b)
            {
                this.Deserialize(b);
            }

            public override byte[] Serialize()
            {
                length = 8;
                byte[] pkt = new byte[length + 1];

                this.SerializeBase(ref pkt);

                pkt[7] = xid;

                CrcDow crc = new CrcDow();
                byte[] dataToCrc = new byte[length - 2];

                Array.Copy(pkt, 2, dataToCrc, 0, dataToCrc.Length);

                dowCrc = crc.Compute(dataToCrc, (byte)dataToCrc.Length);
                pkt[8] = dowCrc;

                return pkt;
            }

            public override void Deserialize(byte[] b)
            {
                this.DeserializeBase(b);
                xid = b[7];
            }
        }

        public class FlashPageRequest : RadioPacketBase
        {
            public byte xid;
            public UInt16 pageNum;
            public UInt16 pageOffset;
            public byte crc;

            public FlashPageRequest(uint dest_code) : base(dest_code, (byte)PacketType.PKT_FLASH)
            { 
                // The header, xid and two 16-bit fields give 7 + 1 + 4 = 12, so the check sits at
                // index 12 and covers 10 bytes.
                length = 12;
                sync = SYNC_VAL;
                pktId = (byte) PacketType.PKT_FLASH;
                xid = (byte) FlashPktType.FLASH_PAGE_READ;
                code = BitConverter.GetBytes(dest_code);
            }

            public FlashPageRequest(byte[] b) : base(b)
            {
                this.Deserialize(b);
            }

            public override byte[] Serialize()
            {
                length = 12;
                byte[] pkt = new byte[length + 1];

                this.SerializeBase(ref pkt);

                pkt[7] = xid;
                // pageNum fills indices 8 and 9, and pageOffset fills 10 and 11, each with the
                // Lower byte first.
                pkt[8] = ByteUtils.Lower(pageNum);
                pkt[9] = ByteUtils.Upper(pageNum);
                pkt[10] = ByteUtils.Lower(pageOffset);
                pkt[11] = ByteUtils.Upper(pageOffset);

                CrcDow crc = new CrcDow();
                byte[] dataToCrc = new byte[length - 2];

                Array.Copy(pkt, 2, dataToCrc, 0, dataToCrc.Length);

                dowCrc = crc.Compute(dataToCrc, (byte)dataToCrc.Length);
                pkt[12] = dowCrc;

                return pkt;
            }

            /// <summary>
            /// Restores the header and xid. pageNum and pageOffset are not read from b.
            /// </summary>
            public override void Deserialize(byte[] b)
            {
                this.DeserializeBase(b);
                xid = b[7];
            }

        }

        public class FlashInfo : RadioPacketBase
        {
            public byte xid = (byte)FlashPktType.FLASH_INFO_RESP;
            public UInt16 pageSize;
            public UInt16 numPages;
            public UInt32 logBaseAddr;

            public FlashInfo(uint dest_code) : base(dest_code, (byte)PacketType.PKT_FLASH)
            { 
                // 7 header bytes, xid, two 2-byte fields and a 4-byte logBaseAddr give 16.
                // Serialize builds 17 bytes, with the check at 16 covering 14 bytes.
                length = 16;
                sync = SYNC_VAL;
                pktId = (byte)PacketType.PKT_FLASH;
                xid = (byte)FlashPktType.FLASH_INFO_RESP;
                code = BitConverter.GetBytes(dest_code);
            }

            public FlashInfo(byte[] b) : base(b)
            {
                this.Deserialize(b);
            }

            public override byte[] Serialize()
            {
                length = 16;
                byte[] pkt = new byte[length + 1];

                this.SerializeBase(ref pkt);

                pkt[7] = xid;
                pkt[8] = ByteUtils.Lower(pageSize);
                pkt[9] = ByteUtils.Upper(pageSize);
                pkt[10] = ByteUtils.Lower(numPages);
                pkt[11] = ByteUtils.Upper(numPages);
                // logBaseAddr goes out as Llsb, Lmsb, Ulsb, Umsb at indices 12 to 15. Deserialize
                // passes these bytes to MakeU32 in the reverse index order.
                pkt[12] = ByteUtils.Llsb(logBaseAddr);
                pkt[13] = ByteUtils.Lmsb(logBaseAddr);
                pkt[14] = ByteUtils.Ulsb(logBaseAddr);
                pkt[15] = ByteUtils.Umsb(logBaseAddr);

                CrcDow crc = new CrcDow();
                byte[] dataToCrc = new byte[length - 2];

                Array.Copy(pkt, 2, dataToCrc, 0, dataToCrc.Length);

                dowCrc = crc.Compute(dataToCrc, (byte)dataToCrc.Length);
                pkt[16] = dowCrc;


                return pkt;
            }

            public override void Deserialize(byte[] b)
            {
                this.DeserializeBase(b);
                xid = b[7];
                // Arguments are passed from the higher index down, the reverse of the
                // Lower-then-Upper order Serialize writes. b must hold at least 17 bytes because
                // the check at index 16 is read.
                pageSize = ByteUtils.MakeU16(b[9], b[8]);
                numPages = ByteUtils.MakeU16(b[11], b[10]);
                logBaseAddr = ByteUtils.MakeU32(b[15], b[14], b[13], b[12]);
                dowCrc = b[16];
            }
        }

        public class FlashData : RadioPacketBase
        {
            public byte xid = (byte)FlashPktType.FLASH_PAGE_RESP;
            public UInt16 pageNum;
            public UInt16 pageOffset;
            public byte crc;
            /// <summary>
            /// Sized for the 32-byte read response. The initializer runs before the base
            /// constructor, so Deserialize called from base(b) finds the array already allocated.
            /// </summary>
            public byte[] pageData = new byte[32];

            public FlashData(uint dest_code) : base(dest_code, (byte)PacketType.PKT_FLASH)
            { 
                // 12 bytes of header, xid and page fields plus 32 data bytes give 44. The check
                // sits at index 44 and covers 42 bytes.
                length = 44;
                sync = SYNC_VAL;
                pktId = (byte)PacketType.PKT_FLASH;
                xid = (byte)FlashPktType.FLASH_PAGE_RESP;
                code = BitConverter.GetBytes(dest_code);
            }

            /// <summary>
            /// Program command. It keeps a reference to page_data rather than a copy, and narrowing
            /// page_num and offset_in_page to UInt16 drops any higher bits.
            /// </summary>
            public FlashData(uint dest_code, uint page_num, uint offset_in_page, byte[] page_data) : base(dest_code, (byte)PacketType.PKT_FLASH)
            {
                pageData = page_data;
                // page_data must stay at or below 243 bytes, since 12 + 244 = 256 wraps the byte
                // length to 0. For example, 16 data bytes give length 28 and a 29-byte packet.
                length = (byte) (12 + pageData.Length);
                sync = SYNC_VAL;
                pktId = (byte)PacketType.PKT_FLASH;
                xid = (byte)FlashPktType.FLASH_PAGE_PGM;
                pageNum = (UInt16) page_num;
                pageOffset = (UInt16) offset_in_page;
                code = BitConverter.GetBytes(dest_code);
            }

            public FlashData(byte[] b) : base(b)
            {
                this.Deserialize(b);
            }

            public override byte[] Serialize()
            {
                // length is not reset here, so the value last set by a constructor or by
                // Deserialize decides the size. pageData must fit within indices 12 to length - 1,
                // which both constructors arrange by making it length - 12 bytes long.
                byte[] pkt = new byte[length + 1];

                this.SerializeBase(ref pkt);

                pkt[7] = this.xid;

                // BitConverter writes these fields in the running machine's byte order, whereas
                // the other packet types use ByteUtils Lower and Upper.
                Array.Copy(BitConverter.GetBytes(pageNum), 0, pkt, 8, 2);
                Array.Copy(BitConverter.GetBytes(pageOffset), 0, pkt, 10, 2);

                Array.Copy(pageData, 0, pkt, 12, pageData.Length);

                CrcDow crc = new CrcDow();
                byte[] dataToCrc = new byte[length - 2];

                Array.Copy(pkt, 2, dataToCrc, 0, dataToCrc.Length);


                // The check goes only into the returned array. This override leaves dowCrc
                // unchanged.
                byte crcOut = crc.Compute(dataToCrc, (byte)dataToCrc.Length);

                pkt[this.length] = crcOut;

                return pkt;
            }

            public override void Deserialize(byte[] b)
            {
                this.DeserializeBase(b);
                this.xid = b[7];
                pageNum = ByteUtils.MakeU16(b[9], b[8]);
                pageOffset = ByteUtils.MakeU16(b[11], b[10]);
                // Reads a fixed 32 data bytes from indices 12 to 43 and the check at 44, so b must
                // be at least 45 bytes whatever its length byte says.
                for (int i = 12; i < 12 + 32; i++)
                {
                    pageData[i - 12] = b[i];
                }
                dowCrc = b[44];
            }

        }

        public class FlashEraseLog : RadioPacketBase
        {
            public byte xid;
            public UInt32 unixTime;
            public byte crc;

            public FlashEraseLog(uint dest_code) : base(dest_code, (byte)PacketType.PKT_FLASH)
            {
                // xid plus four time bytes after the header give 12, so the check sits at index 12
                // and covers 10 bytes.
                length = 12;
                sync = SYNC_VAL;
                pktId = (byte)PacketType.PKT_FLASH;
                xid = (byte) FlashPktType.FLASH_LOG_ERASE;
                code = BitConverter.GetBytes(dest_code);
            }

            public FlashEraseLog(byte[] b) : base(b)
            {
                this.Deserialize(b);
            }

            public override byte[] Serialize()
            {

                length = 12;
                byte[] pkt = new byte[length + 1];

                this.SerializeBase(ref pkt);

                pkt[7] = this.xid;
                // unixTime goes out as Llsb, Lmsb, Ulsb, Umsb at indices 8 to 11. Deserialize
                // reads it back with MakeU32 from offset 8.
                pkt[8] = ByteUtils.Llsb(unixTime);
                pkt[9] = ByteUtils.Lmsb(unixTime);
                pkt[10] = ByteUtils.Ulsb(unixTime);
                pkt[11] = ByteUtils.Umsb(unixTime);

                CrcDow crc = new CrcDow();
                byte[] dataToCrc = new byte[length - 2];

                Array.Copy(pkt, 2, dataToCrc, 0, dataToCrc.Length);

                dowCrc = crc.Compute(dataToCrc, (byte)dataToCrc.Length);

                pkt[12] = dowCrc;

                return pkt;
            }

            public override void Deserialize(byte[] b)
            {
                this.DeserializeBase(b);
                this.xid = b[7];
                unixTime = ByteUtils.MakeU32(b, 8);
            }

        }

        public class RadioBandwidth : RadioPacketBase
        {
            public byte xid;

            /// <summary>
            /// true selects BW_SET_HIGH and false selects BW_SET_LOW. sync and pktId come from the
            /// base constructor.
            /// </summary>
            public RadioBandwidth(uint dest_code, bool bandwidth) : base(dest_code, (byte)PacketType.PKT_BW)
            {
                length = 8;
                xid = (bandwidth) ? (byte)BwPktType.BW_SET_HIGH : (byte)BwPktType.BW_SET_LOW;
            }

            public RadioBandwidth(byte[] b) : base(b)
            {
                this.Deserialize(b);
            }

            public override byte[] Serialize()
            {
                length = 7+1;
                byte[] pkt = new byte[length + 1];

                this.SerializeBase(ref pkt);

                pkt[7] = xid;

                CrcDow crc = new CrcDow();
                byte[] dataToCrc = new byte[length - 2];

                Array.Copy(pkt, 2, dataToCrc, 0, dataToCrc.Length);

                dowCrc = crc.Compute(dataToCrc, (byte)dataToCrc.Length);

                pkt[8] = dowCrc;

                return pkt;
            }

            public override void Deserialize(byte[] b)
            {
                this.DeserializeBase(b);
                this.xid = b[7];
            }

        }

        public class FlashEraseAck : RadioPacketBase
        {
            public byte xid;
            public byte crc;

            public FlashEraseAck(uint dest_code) : base(dest_code, (byte)PacketType.PKT_FLASH)
            {
                // Uses the same layout as FlashInfoRequest: 8 bytes plus the check at index 8.
                // Only the xid value differs.
                length = 8;
                sync = SYNC_VAL;
                pktId = (byte)PacketType.PKT_FLASH;
                xid = (byte)FlashPktType.FLASH_LOG_ERASE_ACK;
                code = BitConverter.GetBytes(dest_code);
            }

            public FlashEraseAck(byte[] b) : base(b)
            {
                this.Deserialize(b);
            }

            public override byte[] Serialize()
            {
                length = 8;
                byte[] pkt = new byte[length + 1];

                this.SerializeBase(ref pkt);

                pkt[7] = xid;

                CrcDow crc = new CrcDow();
                byte[] dataToCrc = new byte[length - 2];

                Array.Copy(pkt, 2, dataToCrc, 0, dataToCrc.Length);

                dowCrc = crc.Compute(dataToCrc, (byte)dataToCrc.Length);

                pkt[8] = dowCrc;

                return pkt;

            }

            public override void Deserialize(byte[] b)
            {
                this.DeserializeBase(b);
                this.xid = b[7];
            }


        }


        public class FlashNameReq : RadioPacketBase
        {
            public byte xid;
            public byte crc;

            public FlashNameReq(uint dest_code) : base(dest_code, (byte)PacketType.PKT_FLASH)
            {
                // Uses the same 8-byte layout as FlashEraseAck, with FLASH_NAME_REQ as the xid.
                length = 8;
                sync = SYNC_VAL;
                pktId = (byte)PacketType.PKT_FLASH;
                xid = (byte)FlashPktType.FLASH_NAME_REQ;
                code = BitConverter.GetBytes(dest_code);
            }

            public FlashNameReq(byte[] b) : base(b)
            {
                this.Deserialize(b);
            }

            public override byte[] Serialize()
            {
                length = 8;
                byte[] pkt = new byte[length + 1];

                this.SerializeBase(ref pkt);

                pkt[7] = xid;

                CrcDow crc = new CrcDow();
                byte[] dataToCrc = new byte[length - 2];

                Array.Copy(pkt, 2, dataToCrc, 0, dataToCrc.Length);

                dowCrc = crc.Compute(dataToCrc, (byte)dataToCrc.Length);

                pkt[8] = dowCrc;

                return pkt;
            }

            public override void Deserialize(byte[] b)
            {
                this.DeserializeBase(b);
                this.xid = b[7];
            }

        }


        public class FlashModelName : RadioPacketBase
        {
            public byte xid;
            public byte crc;
            public char[] modelName = new char[8];

            public FlashModelName(uint dest_code, string model_name) : base(dest_code, (byte)PacketType.PKT_FLASH)
            {
                // 7 header bytes, the xid and 8 name bytes give 16, so the check sits at index 16
                // and covers 14 bytes.
                length = 16;
                sync = SYNC_VAL;
                pktId = (byte)PacketType.PKT_FLASH;
                xid = (byte)FlashPktType.FLASH_MODEL_NAME;
                code = BitConverter.GetBytes(dest_code);
                // Keeps at most 8 characters: a 12-character name is cut to its first 8, and a
                // 3-character name gives a 3-element array. model_name must not be null.
                int l = (model_name.Length < modelName.Length ? model_name.Length : modelName.Length);
                // Replaces the 8-element initializer array, so after this constructor modelName
                // can be shorter than 8.
                modelName = model_name.ToCharArray(0, l);
            }

            public FlashModelName(byte[] b) : base(b)
            {
                this.Deserialize(b);
            }

            public override byte[] Serialize()
            {

                length = 16;
                byte[] pkt = new byte[length + 1];

                this.SerializeBase(ref pkt);

                pkt[7] = xid;
                // Writes up to 8 characters at indices 8 to 15. Unused positions stay 0 because
                // pkt is freshly allocated; "ABC" fills 8 to 10 and leaves 11 to 15 zero.
                int nameLen = modelName.Length;
                if (nameLen > 8)
                {
                    nameLen = 8;
                }

                for (uint i = 0; i < nameLen; i++)
                {
                    // The cast keeps only the low 8 bits of each char.
                    pkt[i + 8] = (byte)modelName[i];
                }

                CrcDow crc = new CrcDow();
                byte[] dataToCrc = new byte[length - 2];

                Array.Copy(pkt, 2, dataToCrc, 0, dataToCrc.Length);

                dowCrc = crc.Compute(dataToCrc, (byte)dataToCrc.Length);

                pkt[16] = dowCrc;

                return pkt;
            }

            public override void Deserialize(byte[] b)
            {
                this.DeserializeBase(b);
                this.xid = b[7];
                // Reads all 8 bytes, including any zero padding, into modelName. When the packet
                // is built from bytes, modelName has 8 elements from its initializer.
                for (uint i = 0; i < 8; i++)
                {
                    modelName[i] = (char)b[i + 8];
                }
            }
        }

        #endregion

    }
}
