/*
 * Decodes an altimeter memory image into a file table and a list of flights. Populate copies the
 * nine file-table bytes at ALT_FILE_BASE into a FileTable. It then feeds every byte from
 * ALT_DATA_BASE onward through the Parse state machine. Parse hunts for the four-byte header,
 * reads a 16-byte FlightInfo, then collects 6-byte DataSample records until the flight's sample
 * count is met or another header appears. A second pass over the start of the data region runs
 * without resetting the parser, so a record cut off at the end of the image continues with the
 * bytes at ALT_DATA_BASE.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Simplicity_Dashboard
{
    public class AltFile
    {
        /// <summary>
        /// The file table fills ALT_FILE_BASE up to ALT_DATA_BASE: 0x137 plus FileTable.Size() of 9
        /// bytes lands exactly on 0x140.
        /// </summary>
        private const int ALT_FILE_BASE = 0x137; //311
        private const int ALT_DATA_BASE = 0x140; //320
        private const int MAX_NUM_FILES = 32;
        private const int EEPROM_MAX_ADDR = 0x1FFF; //8191

        public FileTable fTab;
        /// <summary>
        /// numFlights counts entries added to allFlights; Populate clears both, but ResetParser
        /// does not.
        /// </summary>
        public int numFlights = 0;
        public List<Flight> allFlights = new List<Flight>();
        /// <summary>
        /// The four marker bytes, all 'Z', that open each flight's info in the data region; they
        /// are also kept as the first four bytes of that info.
        /// </summary>
        public byte[] header;
        private enum ParseState { LOOKING_FOR_HEADER1, LOOKING_FOR_HEADER2, LOOKING_FOR_HEADER3, LOOKING_FOR_HEADER4, PARSING_FILE_INFO, PARSING_DATA };
        private ParseState parseState;
        private int parseCount;
        /// <summary>
        /// Scratch buffer shared by all parse states: it holds the header plus flight info (16
        /// bytes) or one data sample (6 bytes), so its 32 bytes leave room for either.
        /// </summary>
        private byte[] parseArr;
        /// <summary>
        /// Index into allFlights of the flight that incoming samples belong to; it advances when a
        /// flight's samples are complete or a new header interrupts them.
        /// </summary>
        private int flightNum;
        private int sampleNum;

        public AltFile()
        {
            header = new byte[4];
            header[0] = (byte)'Z';
            header[1] = (byte)'Z';
            header[2] = (byte)'Z';
            header[3] = (byte)'Z';
            parseArr = new byte[MAX_NUM_FILES];
        }

        public void Populate(byte[] eep)
        {
            // New objects on each call, so a previous image's flights and CRC result never carry
            // over.
            fTab = new FileTable();
            numFlights = 0;
            allFlights.Clear();

            /* Get File Table */
            byte[] fTab_array = new byte[FileTable.Size()];
            Array.Copy(eep, ALT_FILE_BASE, fTab_array, 0, FileTable.Size());
            fTab.Populate(fTab_array);

            ResetParser();
            // Index of the byte that completed the first flight info; 0 means none was found,
            // which cannot clash with a real index because scanning starts at 0x140.
            int lastUsedByte = 0;
            for (int i = ALT_DATA_BASE; i < eep.Length; i++)
            {
                bool newFlight = Parse(eep[i]);
                // Only the first completion is recorded; later flights leave lastUsedByte
                // unchanged.
                if (lastUsedByte == 0)
                {
                    if (newFlight)
                        lastUsedByte = i;
                }
            }

            if (lastUsedByte != 0)
            {
                // The parser keeps its state from the end of eep, so an unfinished header, info or
                // sample is completed from these bytes; stopping before lastUsedByte keeps the
                // byte that completed the first flight's info out of this pass.
                for (int i = ALT_DATA_BASE; i < lastUsedByte; i++)
                {
                    Parse(eep[i]);
                }
            }
        }

        /// <summary>
        /// Returns the state machine to header search and restarts flight and sample indexing at
        /// zero, leaving allFlights as it is.
        /// </summary>
        public void ResetParser()
        {
            parseCount = 0;
            flightNum = 0;
            sampleNum = 0;
            parseState = ParseState.LOOKING_FOR_HEADER1;
        }

        /// <summary>
        /// Consumes one byte of the stream and returns true only on the call that completes a
        /// flight's 16-byte info, after the new Flight is appended.
        /// </summary>
        public bool Parse(byte b)
        {
            bool newFlight = false;
            /* Parse Altimeter File */
            switch (parseState)
            {
                // Each header attempt restarts the buffer at index 0, so a failed partial match
                // starts over with the next byte.
                case ParseState.LOOKING_FOR_HEADER1:
                    parseCount = 0;
                    parseArr[parseCount] = b;
                    parseCount++;
                    if (b == header[0])
                        parseState = ParseState.LOOKING_FOR_HEADER2;
                    else
                        parseState = ParseState.LOOKING_FOR_HEADER1;
                    break;
                case ParseState.LOOKING_FOR_HEADER2:
                    parseArr[parseCount] = b;
                    parseCount++;
                    if (b == header[1])
                        parseState = ParseState.LOOKING_FOR_HEADER3;
                    else
                        parseState = ParseState.LOOKING_FOR_HEADER1;
                    break;
                case ParseState.LOOKING_FOR_HEADER3:
                    parseArr[parseCount] = b;
                    parseCount++;
                    if (b == header[2])
                        parseState = ParseState.LOOKING_FOR_HEADER4;
                    else
                        parseState = ParseState.LOOKING_FOR_HEADER1;
                    break;
                case ParseState.LOOKING_FOR_HEADER4:
                    parseArr[parseCount] = b;
                    parseCount++;
                    if (b == header[3])
                        parseState = ParseState.PARSING_FILE_INFO;
                    else
                        parseState = ParseState.LOOKING_FOR_HEADER1;
                    break;
                // Bytes follow the four header bytes already in parseArr, so twelve more arrive
                // before parseCount reaches 16.
                case ParseState.PARSING_FILE_INFO:
                    parseArr[parseCount] = b;
                    parseCount++;

                    /* check if all 16 bytes of file info have been parsed */
                    if (parseCount == FlightInfo.Size())
                    {
                        // The header bytes at parseArr[0..3] become FlightInfo.header, and
                        // parseCount restarts at 0 so the next six bytes form the first sample.
                        allFlights.Add(new Flight());
                        numFlights++;
                        allFlights.Last().fInfo = new FlightInfo();
                        allFlights.Last().fInfo.Populate(parseArr);
                        parseState = ParseState.PARSING_DATA;
                        parseCount = 0;
                        sampleNum = 0;
                        newFlight = true;
                    }
                    break;
                // Only bytes gathered since the last completed sample are checked, so a header is
                // detected only when its four bytes fall inside one six-byte window.
                case ParseState.PARSING_DATA:
                    /* check to see if we've hit the header */
                    parseArr[parseCount] = b;
                    parseCount++;

                    // check if the last 4 bytes are the header sequence.
                    if (   (parseCount >= 4)
                        && (parseArr[parseCount - 1] == header[3])
                        && (parseArr[parseCount - 2] == header[2])
                        && (parseArr[parseCount - 3] == header[1])
                        && (parseArr[parseCount - 4] == header[0]))
                    {
                        // restore last 4 bytes of data as header
                        parseArr[0] = parseArr[parseCount - 4];
                        parseArr[1] = parseArr[parseCount - 3];
                        parseArr[2] = parseArr[parseCount - 2];
                        parseArr[3] = parseArr[parseCount - 1];
                        // go on with the flight info that follows the header
                        parseCount = 4;
                        // Samples already stored stay with the interrupted flight, which then ends
                        // with fewer than NumSamples.
                        parseState = ParseState.PARSING_FILE_INFO;
                        // get to the next flight
                        flightNum++;
                    }
                    /* check if all 6 bytes of data sample have been parsed */
                    else if (parseCount == DataSample.Size())
                    {
                        // A flightSize of 76 gives (76 - 16) / 6 = 10 samples; any flightSize up
                        // to 21 gives 0 or less.
                        int numSamples = allFlights[flightNum].fInfo.NumSamples();
                        // The list is created on the first six-byte group, so a flight that never
                        // collects six data bytes keeps dataSamples null.
                        if (allFlights[flightNum].dataSamples == null)
                        {
                            allFlights[flightNum].dataSamples = new List<DataSample>();
                        }
                        if (numSamples > 0)
                        {
                            allFlights[flightNum].dataSamples.Add(new DataSample());
                            allFlights[flightNum].dataSamples.Last().Populate(parseArr);
                            sampleNum++;
                            parseCount = 0;
                            // Once the declared count is stored, the parser goes back to header
                            // search and later samples go to the next flight.
                            if (sampleNum == numSamples)
                            {
                                parseState = ParseState.LOOKING_FOR_HEADER1;
                                flightNum++;
                            }
                        }
                        else
                        {
                            // A count of zero or less ends the flight without storing these bytes;
                            // the header state then resets parseCount.
                            parseState = ParseState.LOOKING_FOR_HEADER1;
                            flightNum++;
                        }
                    }

                    break;
                default:
                    parseState = ParseState.LOOKING_FOR_HEADER1;
                    break;
            }

            return newFlight;
        }

        /// <summary>
        /// Nine-byte record read in field order, multi-byte fields little-endian through ByteUtils,
        /// with fileTableOk recording whether the stored CRC matched.
        /// </summary>
        public class FileTable
        {
            public uint eraseTime;
            public byte nextFlightNum;
            public ushort nextWriteAddr;
            public ushort fCrc;
            public bool fileTableOk;

            public static int Size()
            {
                return   sizeof(uint)
                       + sizeof(byte)
                       + sizeof(ushort)
                       + sizeof(ushort);
            }

            public FileTable()
            {
                eraseTime = 0;
                nextFlightNum = 0;
                nextWriteAddr = 0;
                fCrc = 0;
            }

            public bool Populate(byte[] b)
            {
                int currByteIndex = 0;

                eraseTime = ByteUtils.MakeU32(b, currByteIndex);
                currByteIndex += sizeof(uint);

                nextFlightNum = b[currByteIndex];
                currByteIndex += sizeof(byte);

                nextWriteAddr = ByteUtils.MakeU16(b, currByteIndex);
                currByteIndex += sizeof(ushort);

                fCrc = ByteUtils.MakeU16(b, currByteIndex);
                currByteIndex += sizeof(ushort);

                CrcCcitt fCrcChk = new CrcCcitt();
                fCrcChk.Reset();

                // The CRC covers the seven bytes before fCrc, currByteIndex - 2 once all four
                // fields are read; fileTableOk is only ever set true here, so a fresh table starts
                // false.
                ushort computedCrc = fCrcChk.Compute(b, (uint)(currByteIndex - sizeof(ushort)));
                if (computedCrc == fCrc)
                    fileTableOk = true;

                return fileTableOk;
            }
        }

        /// <summary>
        /// Sixteen-byte flight preamble, little-endian, read as marker, flightSize, flightNum,
        /// startingVolts, pressure and temperature; flightSize comes before flightNum in the bytes,
        /// unlike the field declarations.
        /// </summary>
        public class FlightInfo
        {
            public uint header;
            public byte flightNum;
            public byte startingVolts;
            public ushort flightSize;
            public uint startingPressure;
            public uint startingTemp;

            public void Populate(byte[] b)
            {
                // An empty array leaves all fields at their defaults; otherwise b needs at least
                // 16 bytes.
                if (b.Length > 0)
                {
                    int currByteIndex = 0;
                    header = ByteUtils.MakeU32(b, currByteIndex);
                    currByteIndex += sizeof(uint);
                    flightSize = ByteUtils.MakeU16(b, currByteIndex);
                    currByteIndex += sizeof(ushort);
                    flightNum = b[currByteIndex];
                    currByteIndex += sizeof(byte);
                    startingVolts = b[currByteIndex];
                    currByteIndex += sizeof(byte);
                    startingPressure = ByteUtils.MakeU32(b, currByteIndex);
                    currByteIndex += sizeof(uint);
                    startingTemp = ByteUtils.MakeU32(b, currByteIndex);
                    currByteIndex += sizeof(uint);
                }
            }

            /// <summary>
            /// Each count is 0.02: a raw 185 gives 185 * 2 / 100 = 3.70.
            /// </summary>
            public double Voltage()
            {
                return (startingVolts * 2.0 / 100.0);
            }

            /// <summary>
            /// Subtracts the 16 info bytes from flightSize and divides by the 6-byte sample size,
            /// dropping any remainder.
            /// </summary>
            public int NumSamples()
            {
                return (flightSize - Size()) / DataSample.Size();
            }

            public static int Size()
            {
                return   sizeof(uint)
                       + sizeof(ushort)
                       + sizeof(byte)
                       + sizeof(byte)
                       + sizeof(uint)
                       + sizeof(uint);
            }
        }

        /// <summary>
        /// Unpacks 48 bits from six bytes: a 12-bit flightTime at the top, then two 18-bit signed
        /// offsets below it.
        /// </summary>
        public class DataSample
        {
            public int flightTime;
            public int pressureOffset;
            public int temperatureOffset;

            public void Populate(byte[] b)
            {
                // b[5] followed by the high nibble of b[4]: b[5] = 0x01 and b[4] = 0x20 give 16 +
                // 2 = 18.
                flightTime = b[5] << 4;
                flightTime += b[4] >> 4;

                // Low nibble of b[4], all of b[3] and the top six bits of b[2], 18 bits in total.
                pressureOffset = ((b[4] & 0xF) << 14);
                pressureOffset += b[3] << 6;
                pressureOffset += b[2] >> 2;
                // Shifting left 14 then arithmetically right 14 on an int sign-extends bit 17, so
                // an all-ones field, 0x3FFFF, becomes -1.
                pressureOffset <<= 14;
                pressureOffset >>= 14;

                // Low two bits of b[2], then b[1] and b[0]; after the same 18-bit sign extension
                // the final shift multiplies the value by 4.
                temperatureOffset = ((b[2] & 0x3) << 16);
                temperatureOffset += b[1] << 8;
                temperatureOffset += b[0];
                temperatureOffset <<= 14;
                temperatureOffset >>= 14;
                temperatureOffset <<= 2;
            }

            public static int Size()
            {
                return (6);
            }
        }

        /// <summary>
        /// Pairs one flight's info with its samples plus display flags and a comment string; the
        /// parser fills only fInfo and dataSamples.
        /// </summary>
        public class Flight
        {
            public FlightInfo fInfo;
            public List<DataSample> dataSamples;
            public bool isDataSelected;
            public bool isChecked = true;   // set equal to default check marked state for flight file list
            public bool isVisible = true;
            public string fComments = "";
        }
    }
}
