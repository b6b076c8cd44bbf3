using System;
using System.Linq;
using Simplicity_Dashboard.ServoControl;
using Simplicity_Dashboard;

namespace Simplicity_Dashboard
{
    /// <summary>
    /// Standard-atmosphere formulas for density, pressure, temperature, altitude and airspeed, in
    /// SI units.
    /// </summary>
    class StdAtm
    {
        //Gravitational acceleration at sea level on earth
        private const double GRAV_SI = 9.80665;                  // 9.81    

        //Universal gas constant (m^2 * 1/molar? * kg * 1/s^2 *K^1)		 	
        private const double UNIV_MOLAR_GAS_CONST_SI = 8.31432;  // 8.314510   

        //Molecular weight of dry air (kg/mol)	
        private const double MOLECULAR_WT_OF_AIR_KG = 0.0289644; // 0.02896    

        //Degrees Kelvin = 0 C (kelvin)	
        private const double DEGREES_KELVIN_ZERO_C = 273.15;     // 273.00     

        //Standard atmospheric pressure at Mean Sea Level (pa)		
        private const double MSL_STDATM_PRESSURE = 101325;       // 100,000.0 ?? 1013.25 in mb =>  1 * 10E5

        //Standard atmospheric temperature at MSL (K)	
        private const double MSL_STDATM_TEMP = 288.15;           // 288.00     

        //Density of air at standard temperature and pressure at MSL (kg/m^3)		
        private const double MSL_STDATM_DENSITY = 1.225;

        #region Defined Constants

        //Gas Constant*** SI Version (m2 / (s2 * K))	 
        private const double GAS_CONST_SI = UNIV_MOLAR_GAS_CONST_SI / MOLECULAR_WT_OF_AIR_KG;     // 287.05307

        //standard atmospheric density at MSL (SI) (kg/m^3)	 
        private const double MSL_STDATM_RHO_SI = MSL_STDATM_PRESSURE / (GAS_CONST_SI * MSL_STDATM_TEMP);  // 1.2249991558877122

        //1976 Standard atmosphere altitude*** Layer 1 Constants*** 		 
        private const double STDATM_1976_L1_C1 = 44329.0;      // Meters *** 44,331.514

        //1976 Standard atmosphere altitude*** Layer 1 Constants*** 		 
        private const double STDATM_1976_L1_E1 = 4.255876;

        //1976 Standard atmosphere altitude*** Layer 1 Constants*** 	 
        private const double STDATM_1976_L1_E2 = 5.255876;                  // 5.25516

        //tropospheric lapse rate (SI) (C/meters)***		 
        private const double STDATM_TROPOSPHERE_LAPSE_RATE_SI = -6.5;  // -0.0065    

        //density at top of the troposphere divided by rho at surface pressure (SI)(normalized) 	
        private const double STDATM_TROPOSPHERE_TOP_DENSITY_RATIO = 0.297076;           // 0.297076        

        #endregion /* DEFINED_CONSTANTS */

        /// <summary>Density ratio for 1976 standard atmosphere.</summary>   
        public static double DensityRatio(double altitude)
        {
            // Density ratio as (1 - h/44329)^4.255876; at h = 0 it is 1. Above 44329 m the base
            // goes negative and Math.Pow returns NaN.
            return Math.Pow((1.0 - (altitude / STDATM_1976_L1_C1)),
                            STDATM_1976_L1_E1);
        }

        /// <summary>Density for 1976 standard atmosphere.</summary>   
        public static double Density(double altitude)
        {
            double ratio = DensityRatio(altitude);
            return ratio * MSL_STDATM_DENSITY;
        }

        /// <summary>Indicated airspeed from dynamic pressure. Pdynamic may be in pascals, and Vias in meters/sec.</summary>   
        public static double IndicatedAirspeed(double pdynamic)
        {
            // Uses sea-level density, so at sea level the result equals true airspeed. With
            // negative pdynamic Math.Sqrt returns NaN.
            return Math.Sqrt(2 * pdynamic / MSL_STDATM_DENSITY);
        }

        /// <summary>True airspeed from indicated airspeed and altitude. IAS in m/s, Alt in m, TAS in m/s.</summary>   
        public static double TrueAirspeed(double ias, double altitude)
        {
            double ratio = DensityRatio(altitude);
            // TAS = IAS / sqrt(density ratio); the ratio falls with altitude, so TAS grows above
            // IAS.
            return ias / Math.Sqrt(ratio);
        }

        /// <summary>Altitude from static pressure. Pstatic in pascals, Alt in meters.</summary>   
        public static double Altitude(double pstatic)
        {
            double pressRatio = pstatic / MSL_STDATM_PRESSURE;
            // Inverse of Pstatic; a pressure of 101325 Pa gives altitude 0.
            double temp = 1.0 - Math.Pow(pressRatio, (1.0 / STDATM_1976_L1_E2));
            return (STDATM_1976_L1_C1 * temp);
        }

        /// <summary>Static pressure from altitude. Pstatic in pascals, Alt in meters.</summary>   
        public static double Pstatic(double altitude)
        {
            // The exponent 5.255876 is the density exponent plus one, because pressure follows
            // temperature times density.
            double temp = Math.Pow(1.0 - (altitude / STDATM_1976_L1_C1), STDATM_1976_L1_E2);
            return MSL_STDATM_PRESSURE * temp;
        }

        /// <summary>Dynamic pressure from density and true airspeed. Alt in m, TAS in m/s, pdynamic in pascal.</summary>   
        public static double Pdynamic(double altitude, double true_airspeed)
        {
            return (0.5 * Density(altitude) * true_airspeed * true_airspeed);
        }

        /// <summary>Static temperature (K) for 1976 standard atmosphere.</summary>   
        public static double Temperature(double altitude)
        {
            // Linear temperature fall of 288.15 K over 44329 m, about 6.5 K per km.
            return (MSL_STDATM_TEMP * (1.0 - (altitude / STDATM_1976_L1_C1)));
        }

        /// <summary>Calculates the density altitude.</summary>   
        public static double DensityAltForPressureAlt
        (double pres_alt_m, double temp_c)
        {
            // Converts the outside air temperature from degrees C to kelvin.
            double tempK = temp_c + DEGREES_KELVIN_ZERO_C;
            double Hmsl = pres_alt_m / 1000.0;
            // The pressure ratio at the pressure altitude, given in km with the lapse rate in K
            // per km.
            double pressRatio = Math.Pow(1.0 + STDATM_TROPOSPHERE_LAPSE_RATE_SI * Hmsl / MSL_STDATM_TEMP, 5.2558761132785171);
            double nActualAirPressure = pressRatio * MSL_STDATM_PRESSURE;
            // Ideal gas law, rho = p / (R T).
            double nAirDensity = nActualAirPressure / (GAS_CONST_SI * tempK);
            double nNormalizedAirDensity = nAirDensity / MSL_STDATM_RHO_SI; // density ratio
            double invDensityExponent = 0.2349692456695243;
            // Inverts the density-ratio relation to get altitude in km; -0.0065 is the lapse rate
            // in K per m, hence the division by 1000.
            double densityAltKm = (Math.Pow(nNormalizedAirDensity, invDensityExponent) - 1.0) * MSL_STDATM_TEMP / -0.0065 / 1000.0;
            return densityAltKm * 1000.0;
        }

    }
}
