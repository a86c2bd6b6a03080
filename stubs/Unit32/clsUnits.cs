// Replaces the Unit32 COM server, which is not part of this code: a plain class giving the unit
// labels that XBTagGrid asks of it. The conversions themselves are Telvovel.XBF.Units.UnitConverter.
using System.Collections.Generic;

namespace Unit32
{
    /// <summary>
    /// Gives a unit type's English or metric label from a fixed table, choosing one of the pair by
    /// the unit of measure's numeric value; a unit type missing from the table throws
    /// KeyNotFoundException, and CurrentUnitOfMeasure is only stored here.
    /// </summary>
    public class clsUnits : _clsUnits
    {
        // English and metric label of each unit type.
        private static readonly Dictionary<UnitCnv, string[]> _labels = new Dictionary<UnitCnv, string[]>
        {
            { UnitCnv.NO_CONV, new[] { "", "" } },
            { UnitCnv.SQFT_TO_SQM, new[] { "ft²", "m²" } },
            { UnitCnv.SQFTTON_TO_SQMKW, new[] { "ft²/ton", "m²/kW" } },
            { UnitCnv.EER_TO_COP, new[] { "EER", "COP" } },
            { UnitCnv.KBTU_TO_MJ, new[] { "kBtu", "MJ" } },
            { UnitCnv.KWH_TO_MJ, new[] { "kWh", "MJ" } },
            { UnitCnv.TONHR_TO_KWH, new[] { "ton·h", "kWh" } },
            { UnitCnv.KBTUSQFT_TO_MJSQM, new[] { "kBtu/ft²", "MJ/m²" } },
            { UnitCnv.BTUSQFT_TO_KJSQM, new[] { "Btu/ft²", "kJ/m²" } },
            { UnitCnv.BTUCUFT_TO_KCALM3, new[] { "Btu/ft³", "kcal/m³" } },
            { UnitCnv.BTUGAL_TO_KCALL, new[] { "Btu/gal", "kcal/L" } },
            { UnitCnv.CFM_TO_M3S, new[] { "CFM", "m³/s" } },
            { UnitCnv.CFM_TO_M3H, new[] { "CFM", "m³/h" } },
            { UnitCnv.CFM_TO_LPS, new[] { "CFM", "L/s" } },
            { UnitCnv.GPM_TO_LPS, new[] { "GPM", "L/s" } },
            { UnitCnv.CFMSQFT_TO_LSSQM, new[] { "CFM/ft²", "L/s/m²" } },
            { UnitCnv.CFMTON_TO_LSKW, new[] { "CFM/ton", "L/s/kW" } },
            { UnitCnv.GPMTON_TO_LSKW, new[] { "GPM/ton", "L/s/kW" } },
            { UnitCnv.INCH_TO_MM, new[] { "in.", "mm" } },
            { UnitCnv.FT_TO_M, new[] { "ft", "m" } },
            { UnitCnv.LB_TO_KG, new[] { "lb", "kg" } },
            { UnitCnv.LBSQFT_TO_KGSQM, new[] { "lb/ft²", "kg/m²" } },
            { UnitCnv.LBTONHR_TO_KGKWH, new[] { "lb/ton·h", "kg/kWh" } },
            { UnitCnv.LBCUFT_TO_KGM3, new[] { "lb/ft³", "kg/m³" } },
            { UnitCnv.TONS_TO_KW, new[] { "tons", "kW" } },
            { UnitCnv.BHP_TO_KW, new[] { "BHP", "kW" } },
            { UnitCnv.HP_TO_KW, new[] { "HP", "kW" } },
            { UnitCnv.BTUHR_TO_W, new[] { "Btu/h", "W" } },
            { UnitCnv.MBH_TO_KW, new[] { "MBH", "kW" } },
            { UnitCnv.KW_TO_KW, new[] { "kW", "kW" } },
            { UnitCnv.WSQFT_TO_WSQM, new[] { "W/ft²", "W/m²" } },
            { UnitCnv.BTUHRSQFT_TO_WSQM, new[] { "Btu/h·ft²", "W/m²" } },
            { UnitCnv.MBHTON_TO_IKWKW, new[] { "MBH/ton", "kW/kW" } },
            { UnitCnv.KWTON_TO_IKWKW, new[] { "kW/ton", "kW/kW" } },
            { UnitCnv.FTWG_TO_KPA, new[] { "ft. wg", "kPa" } },
            { UnitCnv.INWG_TO_KPA, new[] { "in. wg", "kPa" } },
            { UnitCnv.PSI_TO_KPA, new[] { "psi", "kPa" } },
            { UnitCnv.BTULBF_TO_KJKGK, new[] { "Btu/lb·°F", "kJ/kg·K" } },
            { UnitCnv.F_TO_C, new[] { "°F", "°C" } },
            { UnitCnv.R_TO_K, new[] { "°R", "K" } },
            { UnitCnv.F_TO_K, new[] { "°F", "K" } },
            { UnitCnv.BTUHRFTF_TO_WMK, new[] { "Btu/h·ft·°F", "W/m·K" } },
            { UnitCnv.HRSQFTFBTU_TO_SQMKW, new[] { "h·ft²·°F/Btu", "m²·K/W" } },
            { UnitCnv.HRSQFTFBTU_TO_SQMKKW, new[] { "h·ft²·°F/Btu", "m²·K/kW" } },
            { UnitCnv.BTUHRSQFTF_TO_WSQMK, new[] { "Btu/h·ft²·°F", "W/m²·K" } },
            { UnitCnv.FTS_TO_MS, new[] { "ft/s", "m/s" } },
            { UnitCnv.FPM_TO_MS, new[] { "FPM", "m/s" } },
            { UnitCnv.LBFTHR_TO_PAS, new[] { "lb/ft·h", "Pa·s" } },
            { UnitCnv.CUFT_TO_M3, new[] { "ft³", "m³" } },
            { UnitCnv.GAL_TO_L, new[] { "gal", "L" } },
            { UnitCnv.CFH_TO_M3H, new[] { "CFH", "m³/h" } },
            { UnitCnv.GPH_TO_LH, new[] { "GPH", "L/h" } },
            { UnitCnv.PSIG_TO_KPA, new[] { "psig", "kPa" } },
            { UnitCnv.BTULB_TO_KJKG, new[] { "Btu/lb", "kJ/kg" } },
            { UnitCnv.BHP_TO_BHP, new[] { "BHP", "BHP" } },
            { UnitCnv.INWG_TO_PA, new[] { "in. wg", "Pa" } },
            { UnitCnv.KBTU_TO_KWH, new[] { "kBtu", "kWh" } },
            { UnitCnv.KWH_TO_KWH, new[] { "kWh", "kWh" } },
            { UnitCnv.PSIA_TO_KPA, new[] { "psia", "kPa" } },
            { UnitCnv.KWHLB_TO_KWHKG, new[] { "kWh/lb", "kWh/kg" } },
            { UnitCnv.KBTULB_TO_KWHKG, new[] { "kBtu/lb", "kWh/kg" } },
            { UnitCnv.PCT_TO_PCT, new[] { "%", "%" } },
            { UnitCnv.LBHR_TO_KGS, new[] { "lb/h", "kg/s" } },
            { UnitCnv.HPTON_TO_KWKW, new[] { "HP/ton", "kW/kW" } },
        };

        public UnitOfMeasure CurrentUnitOfMeasure { get; set; }

        /// <summary>
        /// The English (nENGLISH) or metric (nMETRIC) label of the unit type, e.g. "CFM" or "L/s".
        /// </summary>
        public string UnitLabel(UnitCnv nUnitType, UnitOfMeasure nUnitName)
        {
            return _labels[nUnitType][(int)nUnitName];
        }
    }
}
