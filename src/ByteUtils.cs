/*
 * Splits 16- and 32-bit values into bytes and builds them back from bytes. Overloads taking
 * separate bytes expect the most significant byte first. The array overloads treat index 0 as
 * least significant, the order AltFile relies on for its multi-byte fields. Each startIndex
 * overload copies two or four bytes into a new array and defers to the exact-length version, which
 * throws ArgumentException on any other length.
 */
using System;
using System.Text;

namespace Simplicity_Dashboard
{
    class ByteUtils
    {
        /// <summary>
        /// BitConverter follows host byte order, so these names hold on little-endian machines:
        /// Lower and Upper return a word's low and high bytes, and Llsb, Lmsb, Ulsb and Umsb a
        /// double word's bytes from the least significant up.
        /// </summary>
        public static byte Lower(ushort word)
        {
            byte[] b = BitConverter.GetBytes(word);
            return (b[0]);
        }

        public static byte Upper(ushort word)
        {
            byte[] b = BitConverter.GetBytes(word);
            return (b[1]);
        }

        public static byte Llsb(uint word)
        {
            byte[] b = BitConverter.GetBytes(word);
            return (b[0]);
        }

        public static byte Lmsb(uint word)
        {
            byte[] b = BitConverter.GetBytes(word);
            return (b[1]);
        }

        public static byte Ulsb(uint word)
        {
            byte[] b = BitConverter.GetBytes(word);
            return (b[2]);
        }

        public static byte Umsb(uint word)
        {
            byte[] b = BitConverter.GetBytes(word);
            return (b[3]);
        }

        /// <summary>
        /// Arguments run from most to least significant: (0x12, 0x34, 0x56, 0x78) gives 0x12345678.
        /// </summary>
        public static uint MakeU32(byte umsb, byte ulsb, byte lmsb, byte llsb)
        {
            uint rval = 0;
            rval += ((uint)umsb) << 24;
            rval += ((uint)ulsb) << 16;
            rval += ((uint)lmsb) << 8;
            rval += (uint)llsb;
            return rval;
        }

        public static uint MakeU32(byte[] bytes)
        {
            uint rval = 0;
            if (bytes.Length != 4)
            {
                throw new ArgumentException("Array needs 4 bytes, yours has " + bytes.Length + ".");
            }
            // bytes[0] is least significant: {0x78, 0x56, 0x34, 0x12} gives 0x12345678.
            rval += ((uint)bytes[3]) << 24;
            rval += ((uint)bytes[2]) << 16;
            rval += ((uint)bytes[1]) << 8;
            rval += (uint)bytes[0];
            return rval;
        }

        public static uint MakeU32(byte[] bytes, int startIndex)
        {
            byte[] tempBytes = new byte[4];
            // Array.Copy throws if fewer than four bytes remain after startIndex.
            Array.Copy(bytes, startIndex, tempBytes, 0, 4);
            return MakeU32(tempBytes);
        }

        /// <summary>
        /// Shifting into bit 31 in the default unchecked context wraps to a negative int, so 0xFF
        /// in every byte gives -1.
        /// </summary>
        public static int Make32(byte umsb, byte ulsb, byte lmsb, byte llsb)
        {
            int rval = 0;
            rval += umsb << 24;
            rval += ulsb << 16;
            rval += lmsb << 8;
            rval += (int)llsb;
            return rval;
        }

        public static int Make32(byte[] bytes)
        {
            int rval = 0;
            if (bytes.Length != 4)
            {
                throw new ArgumentException("Array needs 4 bytes, yours has " + bytes.Length + ".");
            }
            rval += bytes[3] << 24;
            rval += bytes[2] << 16;
            rval += bytes[1] << 8;
            rval += (int)bytes[0];
            return rval;
        }

        public static int Make32(byte[] bytes, int startIndex)
        {
            byte[] tempBytes = new byte[4];
            Array.Copy(bytes, startIndex, tempBytes, 0, 4);
            return Make32(tempBytes);
        }

        public static ushort MakeU16(byte msb, byte lsb)
        {
            ushort rval = 0;
            rval += (ushort)(msb << 8);
            rval += (ushort)lsb;
            return rval;
        }

        /// <summary>
        /// Accumulates in a uint and casts once at the end; bytes[1] is the high byte, so {0x34,
        /// 0x12} gives 0x1234.
        /// </summary>
        public static ushort MakeU16(byte[] bytes)
        {
            uint rval = 0;
            if (bytes.Length != 2)
            {
                throw new ArgumentException("Array needs 2 bytes, yours has " + bytes.Length + ".");
            }
            rval += ((uint)bytes[1]) << 8;
            rval += (uint)bytes[0];
            return (ushort)rval;
        }

        public static ushort MakeU16(byte[] bytes, int startIndex)
        {
            byte[] tempBytes = new byte[2];
            Array.Copy(bytes, startIndex, tempBytes, 0, 2);
            return MakeU16(tempBytes);
        }

        /// <summary>
        /// Casting msb &lt;&lt; 8 to short sets the sign: 0xFF and 0xFF give -256 + 255 = -1.
        /// </summary>
        public static short Make16(byte msb, byte lsb)
        {
            short rval = 0;
            rval += (short)(msb << 8);
            rval += (short)lsb;
            return rval;
        }

        public static short Make16(byte[] bytes)
        {
            short rval = 0;
            if (bytes.Length != 2)
            {
                throw new ArgumentException("Array needs 2 bytes, yours has " + bytes.Length + ".");
            }
            // bytes[1] supplies the sign byte, so {0x00, 0x80} gives -32768.
            rval += (short)(bytes[1] << 8);
            rval += (short)bytes[0];
            return rval;
        }

        public static short Make16(byte[] bytes, int startIndex)
        {
            byte[] tempBytes = new byte[2];
            Array.Copy(bytes, startIndex, tempBytes, 0, 2);
            return Make16(tempBytes);
        }
    }
}
