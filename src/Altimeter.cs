/*
 * Turns raw pressure and temperature readings into a temperature and an altitude, using an
 * eight-entry calibration table and one of two sensor formula variants. Callers load the table
 * with UpdateCalTable and the readings with updateRawValues. Each pressure calculation first
 * recomputes dT and temperature, so getTemperature reflects the last pressure or altitude call.
 * AltimeterPressureOffset stores the gap between StdAtm's pressure for a known field altitude and
 * the measured pressure, and getCorrectedAltitude adds that gap to every later reading.
 */
using System;

namespace Simplicity_Dashboard
{
    public class Altimeter
    {
        private double dT;               // difference between actual and reference temperature
        private double temperature;      // actual temperature
        private double pressure;         // actual temperature-compensated pressure
        private uint rawPressure = 100000;
        private uint rawTemperature = 800000;
        /// <summary>
        /// Indices 1 through 6 feed the formulas; 0 and 7 are stored but not read here.
        /// </summary>
        private ushort[] calTable;

        /* variables for computing pressure offset */
        private double idealFieldPressure;
        private double fieldAlt;
        private double altimeterFieldPressure;
        private double altimeterPressureOffset;
        public enum AltimeterType { MS5607, MS5611 };
        private AltimeterType altimeterType;


        public Altimeter(AltimeterType alt_type = AltimeterType.MS5607)
        {
            altimeterType = alt_type;
            calTable = new ushort[8];
            calTable[0] = 0;
            calTable[1] = 0;
            calTable[2] = 0;
            calTable[3] = 0;
            calTable[4] = 0;
            calTable[5] = 0;
            calTable[6] = 0;
            calTable[7] = 0;
        }

        /// <summary>
        /// Tries the MS5607 formulas first and switches to MS5611 when they give an altitude below
        /// -500. Any offset already set by AltimeterPressureOffset is included, so the result
        /// depends on call order.
        /// </summary>
        public AltimeterType SetAltimeterTypeFromBaseAlt()
        {
            altimeterType = AltimeterType.MS5607;
            double altitude = getCorrectedAltitude();
            if (altitude < -500)
            {
                altimeterType = AltimeterType.MS5611;
            }
            return altimeterType;
        }

        public ushort[] GetCalTable()
        {
            return calTable;
        }
        /// <summary>
        /// An index past the end yields 0.
        /// </summary>
        public ushort GetCalValue(int index)
        {
            ushort rval = 0;
            if (index < calTable.Length)
            {
                rval = calTable[index];
            }
            return rval;
        }

        public void updateRawValues(uint raw_pres, uint raw_temp)
        {
            rawPressure = raw_pres & 0xFFFFFFF8; // hardware masks off lowest 3 bits
            rawTemperature = raw_temp;
        }

        public void UpdateCalTable(ushort[] cal_table)
        {
            // A table of any length other than eight is ignored. A matching one is kept by
            // reference, so later edits to the caller's array change the results.
            if (cal_table.Length == calTable.Length)
            {
                calTable = cal_table;
            }
        }

        /// <summary>
        /// Until this runs the offset is 0 and corrected altitude equals the uncorrected one.
        /// </summary>
        public void AltimeterPressureOffset(double field_alt)
        {
            fieldAlt = field_alt;
            idealFieldPressure = StdAtm.Pstatic(fieldAlt);
            altimeterFieldPressure = getIntersemaPressure() * 100;
            altimeterPressureOffset = idealFieldPressure - altimeterFieldPressure;
        }


        public double getCorrectedAltitude()
        {
            double pressure;
            pressure = getIntersemaPressure() * 100;
            pressure += altimeterPressureOffset;
            return StdAtm.Altitude(pressure);
        }

        public double getTemperature()
        {
            return temperature;
        }

        private double getUncorrectedAltitude()
        {
            double pressure;
            pressure = getIntersemaPressure() * 100; // Convert in Pascal
            return StdAtm.Altitude(pressure);
        }

        private double getIntersemaPressure()
        {
            double pres = 0;
            if (altimeterType == AltimeterType.MS5607)
            {
                pres = getMs5607Pressure();
            }
            else
            {
                pres = getMs5611Pressure();
            }
            return pres;
        }

        private double getMs5611Pressure()
        {
            getIntersemaTemperature(rawTemperature);
            // The variants differ only in the power-of-two scales of off and sens: MS5611 uses
            // 2^16, 2^7, 2^15 and 2^8 where MS5607 uses 2^17, 2^6, 2^16 and 2^7.
            double off = calTable[2] * Math.Pow(2, 16) + (calTable[4] * dT) / Math.Pow(2, 7);
            double sens = calTable[1] * Math.Pow(2, 15) + (calTable[3] * dT) / Math.Pow(2, 8);
            pressure = (rawPressure * sens / Math.Pow(2, 21) - off) / Math.Pow(2, 15);
            // Callers multiply by 100 again, undoing this division.
            pressure = pressure / 100.0;
            return pressure;
        }

        private double getMs5607Pressure()
        {
            getIntersemaTemperature(rawTemperature);
            double off = calTable[2] * Math.Pow(2, 17) + (calTable[4] * dT) / Math.Pow(2, 6);
            double sens = calTable[1] * Math.Pow(2, 16) + (calTable[3] * dT) / Math.Pow(2, 7);
            pressure = (rawPressure * sens / Math.Pow(2, 21) - off) / Math.Pow(2, 15);
            pressure = pressure / 100.0;
            return pressure;
        }

        private double getIntersemaTemperature(uint raw_temp)
        {
            // With dT = 0 the temperature is 2000 / 100 = 20.
            dT = raw_temp - calTable[5] * Math.Pow(2, 8);
            temperature = 2000 + dT * calTable[6] / Math.Pow(2, 23);
            temperature = temperature / 100.0;
            return temperature;
        }
    }
}
