/*
 * Packs the timer's settings into a fixed-size byte image and reads them back, field by field, in
 * one fixed order. Serialize and Deserialize walk the same layout with a running byte index. Any
 * field that is added, removed or resized must change both methods and Size() together, or every
 * later field shifts. The accessors between them only hold values in arrays sized by the
 * constants. The servo array getters hand out the held arrays themselves, so changes made through
 * them reach the next Serialize.
 */
using System;
using Simplicity_Dashboard;

namespace TimerPersist
{
    /// <summary>
    /// The timer's persisted settings, kept as the first Size() bytes of its flash. Multi-byte
    /// values are little-endian. Layout: radio code, 8-byte model name, flasher, ring blink and
    /// sounds flags, one enable flag per servo, then each servo's 12 positions and 7 times.
    /// </summary>
    [Serializable]
    public class PersistData
    {
        /// <summary>
        /// These counts fix both the array sizes and the packed layout; changing one changes Size()
        /// and the offset of every field after it.
        /// </summary>
        private const int NUM_SERVOS = 3;
        private const int NUM_POSITIONS = 12;
        private const int NUM_TIMES = 7;
        private const int MODEL_NAME_LEN = 8;

        private uint radioCode;
        /// <summary>
        /// Always exactly 8 bytes, since SetModelName copies into it and never replaces it;
        /// Serialize copies all 8 with no terminator, so an 8-character name fills the field with
        /// no zero.
        /// </summary>
        private byte[] modelName = new byte[MODEL_NAME_LEN];
        private bool flasherEnabled;
        private bool ringBlinkEnabled;
        private bool soundsEnabled;
        private bool[] servoEnabled = new bool[NUM_SERVOS];
        /// <summary>
        /// Jagged arrays whose inner arrays are created in the constructor, so every servo slot
        /// exists before any get or set.
        /// </summary>
        private ushort[][] servoPositions = new ushort[NUM_SERVOS][];
        private uint[][] servoTimes = new uint[NUM_SERVOS][];

        public PersistData()
        {
            for (int ii = 0; ii < NUM_SERVOS; ii++)
            {
                servoPositions[ii] = new ushort[NUM_POSITIONS];
                servoTimes[ii] = new uint[NUM_TIMES];
            }
            // Servo 1 drives the deployment timer and has no enable box, so it starts enabled.
            servoEnabled[0] = true;
        }

        /// <summary>
        /// Packed size: 4 + 8 + 3 + 3 + 3 * (12 * 2 + 7 * 4) = 174 bytes.
        /// </summary>
        public static int Size()
        {
            // Each flag takes one byte, since sizeof(bool) is 1 in C#, matching the single 0 or 1
            // byte that Serialize writes per flag.
            return   sizeof(uint)
                   + MODEL_NAME_LEN
                   + 3 * sizeof(bool)
                   + NUM_SERVOS * sizeof(bool)
                   + NUM_SERVOS * (NUM_POSITIONS * sizeof(ushort) + NUM_TIMES * sizeof(uint));
        }

        public byte[] Serialize()
        {
            // A fresh zeroed buffer; every byte is then written in order, and the index ends at
            // exactly Size().
            byte[] b = new byte[Size()];
            int currByteIndex = 0;

            // The index advances by each field's width, and Deserialize must read the fields in
            // exactly this order.
            Array.Copy(BitConverter.GetBytes(radioCode), 0, b, currByteIndex, sizeof(uint));
            currByteIndex += sizeof(uint);

            Array.Copy(modelName, 0, b, currByteIndex, MODEL_NAME_LEN);
            currByteIndex += MODEL_NAME_LEN;

            // Flags are stored as 0 or 1, while Deserialize takes any nonzero byte as true.
            b[currByteIndex++] = (byte)(flasherEnabled ? 1 : 0);
            b[currByteIndex++] = (byte)(ringBlinkEnabled ? 1 : 0);
            b[currByteIndex++] = (byte)(soundsEnabled ? 1 : 0);
            for (int ii = 0; ii < NUM_SERVOS; ii++)
            {
                b[currByteIndex++] = (byte)(servoEnabled[ii] ? 1 : 0);
            }

            // Per servo, its 12 positions (24 bytes) are followed by its 7 times (28 bytes), after
            // an 18-byte header; so servo ii starts at 18 + 52 * ii, and servo 2 runs from 122 to
            // 174.
            for (int ii = 0; ii < NUM_SERVOS; ii++)
            {
                foreach (ushort position in servoPositions[ii])
                {
                    Array.Copy(BitConverter.GetBytes(position), 0, b, currByteIndex, sizeof(ushort));
                    currByteIndex += sizeof(ushort);
                }
                foreach (uint time in servoTimes[ii])
                {
                    Array.Copy(BitConverter.GetBytes(time), 0, b, currByteIndex, sizeof(uint));
                    currByteIndex += sizeof(uint);
                }
            }
            return b;
        }

        /// <summary>
        /// Reads the first Size() bytes of b; a shorter array throws.
        /// </summary>
        public void Deserialize(byte[] b)
        {
            // Mirrors Serialize offset by offset. Bytes past the first Size() are ignored, so a
            // whole flash image can be passed, as the import does.
            int currByteIndex = 0;

            radioCode = ByteUtils.MakeU32(b, currByteIndex);
            currByteIndex += sizeof(uint);

            // The 8 name bytes are taken as stored, zero padding included.
            Array.Copy(b, currByteIndex, modelName, 0, MODEL_NAME_LEN);
            currByteIndex += MODEL_NAME_LEN;

            flasherEnabled = b[currByteIndex++] != 0;
            ringBlinkEnabled = b[currByteIndex++] != 0;
            soundsEnabled = b[currByteIndex++] != 0;
            for (int ii = 0; ii < NUM_SERVOS; ii++)
            {
                servoEnabled[ii] = b[currByteIndex++] != 0;
            }

            for (int ii = 0; ii < NUM_SERVOS; ii++)
            {
                for (int jj = 0; jj < NUM_POSITIONS; jj++)
                {
                    // Inner arrays are overwritten in place, so arrays handed out earlier by the
                    // getters see the new values.
                    servoPositions[ii][jj] = ByteUtils.MakeU16(b, currByteIndex);
                    currByteIndex += sizeof(ushort);
                }
                for (int jj = 0; jj < NUM_TIMES; jj++)
                {
                    servoTimes[ii][jj] = ByteUtils.MakeU32(b, currByteIndex);
                    currByteIndex += sizeof(uint);
                }
            }
        }

        /// <summary>
        /// Returns the held array, not a copy: writing into it changes what Serialize sends.
        /// </summary>
        public ushort[] GetServoPositions(int servo)
        {
            return servoPositions[servo];
        }

        /// <summary>
        /// Takes the 12 entries of ServoInfo.GetPositions.
        /// </summary>
        public void SetServoPositions(int servo, ushort[] positions)
        {
            // Copies exactly 12 entries into the existing array; a shorter source throws, and
            // entries past the 12th are ignored.
            Array.Copy(positions, servoPositions[servo], NUM_POSITIONS);
        }

        public uint[] GetServoTimes(int servo)
        {
            return servoTimes[servo];
        }

        /// <summary>
        /// Takes the 7 entries of ServoInfo.GetTimes.
        /// </summary>
        public void SetServoTimes(int servo, uint[] times)
        {
            // Copies exactly 7 entries; a shorter source throws, and extra entries are ignored.
            Array.Copy(times, servoTimes[servo], NUM_TIMES);
        }

        public bool FlasherEnabled()
        {
            return flasherEnabled;
        }

        public void EnableFlasher(bool enable)
        {
            flasherEnabled = enable;
        }

        public bool RingBlinkEnabled()
        {
            return ringBlinkEnabled;
        }

        public void EnableRingBlink(bool enable)
        {
            ringBlinkEnabled = enable;
        }

        public bool SoundsEnabled()
        {
            return soundsEnabled;
        }

        public void EnableSounds(bool enable)
        {
            soundsEnabled = enable;
        }

        /// <summary>
        /// A servo index outside 0 to 2 throws, as in the other per-servo accessors.
        /// </summary>
        public bool ServoEnabled(int servo)
        {
            return servoEnabled[servo];
        }

        public void EnableServo(int servo, bool enable)
        {
            servoEnabled[servo] = enable;
        }

        /// <summary>
        /// The dongle code that the timer answers to.
        /// </summary>
        public uint RadioCodeInt
        {
            get { return radioCode; }
            set { radioCode = value; }
        }

        /// <summary>
        /// Keeps the first 8 bytes of name; a shorter name is padded with zeros.
        /// </summary>
        public void SetModelName(byte[] name)
        {
            // Clearing first drops the old bytes past the end of a shorter new name: setting
            // "Falcon" after "Glider12" gives "Falcon\0\0", not "Falcon12".
            Array.Clear(modelName, 0, MODEL_NAME_LEN);
            Array.Copy(name, modelName, Math.Min(name.Length, MODEL_NAME_LEN));
        }
    }
}
