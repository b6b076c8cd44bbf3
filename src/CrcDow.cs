/*
 * Computes an 8-bit CRC with polynomial 0x31 and a zero start value, taking each data byte least
 * significant bit first and bit-reversing the final value.
 */
namespace Simplicity_Dashboard
{
    class CrcDow
    {
        /// <summary>
        /// Reverses bit order: 0x31 becomes 0x8C.
        /// </summary>
        private byte reflect(byte inb)
        {
            byte resb = 0;
            byte keepBit = 0x01;
            for (byte mask = 0x80; mask != 0; mask >>= 1)
            {
                if ((inb & mask) != 0)
                    resb |= keepBit;

                keepBit <<= 1;
            }
            return resb;
        }
        /// <summary>
        /// len is a byte, so at most 255 bytes are covered; a len of 0 returns 0.
        /// </summary>
        public byte Compute(byte[] buf, byte len)
        {
            byte accum = 0;
            for (byte cnt = 0; cnt < len; cnt++)
            {
                accum = dowCRC_iter(buf[cnt], accum);
            }
            return reflect(accum);
        }
        private byte dowCRC_iter(byte data, byte accum)
        {
            byte test = 0;
            for (byte bits = 0x01; bits != 0; bits <<= 1)
            {
                test = (byte)(accum & 0x80);
                accum <<= 1;
                if ((bits & data) != 0)
                    test ^= 0x80;
                if (test != 0)
                    accum ^= 0x31;
            }
            return accum;
        }
    }
}
