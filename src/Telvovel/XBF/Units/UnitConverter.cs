using System;

using Unit32;

namespace Telvovel.XBF.Units
{
    /// <summary>
    /// Converts values between English units, in which values are always kept, and the unit of
    /// measure they are shown in. Every UnitCnv converts metric = English * factor + offset.
    /// </summary>
    public static class UnitConverter
    {
        // English units in metric ones.
        private const double FT = 0.3048;                 // m
        private const double SQFT = FT * FT;              // m²
        private const double CUFT = FT * FT * FT;         // m³
        private const double GAL = 3.785411784;           // L
        private const double LB = 0.45359237;             // kg
        private const double BTU = 1.05505585262;         // kJ
        private const double BTUH = BTU / 3.6;            // W (Btu/h), also kW per MBH and kWh per kBtu
        private const double TON = 12 * BTUH;             // kW (12,000 Btu/h)
        private const double HP = 0.745699872;            // kW
        private const double INWG = 0.24884;              // kPa (inch of water at 60 °F)
        private const double PSI = 6.894757;              // kPa
        private const double KCAL = 4.1868;               // kJ
        private const double DEGF = 5.0 / 9.0;            // K per °F (or °R)

        /// <summary>
        /// The English value as text in the given unit of measure: formatted with formatEnglish,
        /// or converted to metric and formatted with formatMetric.
        /// </summary>
        public static string ConvertValueToText(double value, UnitOfMeasure unitOfMeasure, UnitCnv unitType, string formatEnglish, string formatMetric)
        {
            if (unitOfMeasure == UnitOfMeasure.nMETRIC)
                return ConvertValue(value, unitOfMeasure, unitType).ToString(formatMetric);
            return value.ToString(formatEnglish);
        }

        /// <summary>
        /// The English value in the given unit of measure.
        /// </summary>
        public static double ConvertValue(double value, UnitOfMeasure unitOfMeasure, UnitCnv unitType)
        {
            if (unitOfMeasure != UnitOfMeasure.nMETRIC)
                return value;
            return value * Factor(unitType) + Offset(unitType);
        }

        /// <summary>
        /// The inverse of ConvertValue: a value in the given unit of measure back in English units.
        /// </summary>
        public static double ConvertValueToEnglish(double value, UnitOfMeasure unitOfMeasure, UnitCnv unitType)
        {
            if (unitOfMeasure != UnitOfMeasure.nMETRIC)
                return value;
            return (value - Offset(unitType)) / Factor(unitType);
        }

        private static double Offset(UnitCnv unitType)
        {
            switch (unitType)
            {
                case UnitCnv.F_TO_C: return -32 * DEGF;
                case UnitCnv.F_TO_K: return 459.67 * DEGF;
                default: return 0;
            }
        }

        private static double Factor(UnitCnv unitType)
        {
            switch (unitType)
            {
                case UnitCnv.SQFT_TO_SQM: return SQFT;
                case UnitCnv.SQFTTON_TO_SQMKW: return SQFT / TON;
                case UnitCnv.EER_TO_COP: return BTUH;
                case UnitCnv.KBTU_TO_MJ: return BTU;
                case UnitCnv.KWH_TO_MJ: return 3.6;
                case UnitCnv.TONHR_TO_KWH: return TON;
                case UnitCnv.KBTUSQFT_TO_MJSQM: return BTU / SQFT;
                case UnitCnv.BTUSQFT_TO_KJSQM: return BTU / SQFT;
                case UnitCnv.BTUCUFT_TO_KCALM3: return BTU / KCAL / CUFT;
                case UnitCnv.BTUGAL_TO_KCALL: return BTU / KCAL / GAL;
                case UnitCnv.CFM_TO_M3S: return CUFT / 60;
                case UnitCnv.CFM_TO_M3H: return CUFT * 60;
                case UnitCnv.CFM_TO_LPS: return CUFT * 1000 / 60;
                case UnitCnv.GPM_TO_LPS: return GAL / 60;
                case UnitCnv.CFMSQFT_TO_LSSQM: return CUFT * 1000 / 60 / SQFT;
                case UnitCnv.CFMTON_TO_LSKW: return CUFT * 1000 / 60 / TON;
                case UnitCnv.GPMTON_TO_LSKW: return GAL / 60 / TON;
                case UnitCnv.INCH_TO_MM: return 25.4;
                case UnitCnv.FT_TO_M: return FT;
                case UnitCnv.LB_TO_KG: return LB;
                case UnitCnv.LBSQFT_TO_KGSQM: return LB / SQFT;
                case UnitCnv.LBTONHR_TO_KGKWH: return LB / TON;
                case UnitCnv.LBCUFT_TO_KGM3: return LB / CUFT;
                case UnitCnv.TONS_TO_KW: return TON;
                case UnitCnv.BHP_TO_KW: return HP;
                case UnitCnv.HP_TO_KW: return HP;
                case UnitCnv.BTUHR_TO_W: return BTUH;
                case UnitCnv.MBH_TO_KW: return BTUH;
                case UnitCnv.WSQFT_TO_WSQM: return 1 / SQFT;
                case UnitCnv.BTUHRSQFT_TO_WSQM: return BTUH / SQFT;
                case UnitCnv.MBHTON_TO_IKWKW: return BTUH / TON;
                case UnitCnv.KWTON_TO_IKWKW: return 1 / TON;
                case UnitCnv.FTWG_TO_KPA: return 12 * INWG;
                case UnitCnv.INWG_TO_KPA: return INWG;
                case UnitCnv.PSI_TO_KPA: return PSI;
                case UnitCnv.BTULBF_TO_KJKGK: return BTU / LB / DEGF;
                case UnitCnv.F_TO_C: return DEGF;
                case UnitCnv.R_TO_K: return DEGF;
                case UnitCnv.F_TO_K: return DEGF;
                case UnitCnv.BTUHRFTF_TO_WMK: return BTUH / FT / DEGF;
                case UnitCnv.HRSQFTFBTU_TO_SQMKW: return SQFT * DEGF / BTUH;
                case UnitCnv.HRSQFTFBTU_TO_SQMKKW: return SQFT * DEGF / BTUH * 1000;
                case UnitCnv.BTUHRSQFTF_TO_WSQMK: return BTUH / SQFT / DEGF;
                case UnitCnv.FTS_TO_MS: return FT;
                case UnitCnv.FPM_TO_MS: return FT / 60;
                case UnitCnv.LBFTHR_TO_PAS: return LB / FT / 3600;
                case UnitCnv.CUFT_TO_M3: return CUFT;
                case UnitCnv.GAL_TO_L: return GAL;
                case UnitCnv.CFH_TO_M3H: return CUFT;
                case UnitCnv.GPH_TO_LH: return GAL;
                case UnitCnv.PSIG_TO_KPA: return PSI;
                case UnitCnv.BTULB_TO_KJKG: return BTU / LB;
                case UnitCnv.INWG_TO_PA: return INWG * 1000;
                case UnitCnv.KBTU_TO_KWH: return BTUH;
                case UnitCnv.PSIA_TO_KPA: return PSI;
                case UnitCnv.KWHLB_TO_KWHKG: return 1 / LB;
                case UnitCnv.KBTULB_TO_KWHKG: return BTUH / LB;
                case UnitCnv.LBHR_TO_KGS: return LB / 3600;
                case UnitCnv.HPTON_TO_KWKW: return HP / TON;
                default: return 1;    // NO_CONV and the X_TO_X ones
            }
        }
    }
}
