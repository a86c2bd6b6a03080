/*
 * Lists the unit conversions for a COM type library. Members are numbered by declaration order,
 * from NO_CONV as 0 up to HPTON_TO_KWKW as 63.
 */
using System.Runtime.InteropServices;

namespace Unit32
{
	/// <remarks/>
	[GuidAttribute("95859253-DAF4-11D2-B35B-00400548966B")]
	[TypeIdentifierAttribute("95859254-daf4-11d2-b35b-00400548966b", "Unit32.UnitCnv")]
	public enum UnitCnv
	{
		NO_CONV,
		SQFT_TO_SQM,
		SQFTTON_TO_SQMKW,
		EER_TO_COP,
		KBTU_TO_MJ,
		KWH_TO_MJ,
		TONHR_TO_KWH,
		KBTUSQFT_TO_MJSQM,
		BTUSQFT_TO_KJSQM,
		BTUCUFT_TO_KCALM3,
		BTUGAL_TO_KCALL,
		CFM_TO_M3S,
		CFM_TO_M3H,
		CFM_TO_LPS,
		GPM_TO_LPS,
		CFMSQFT_TO_LSSQM,
		CFMTON_TO_LSKW,
		GPMTON_TO_LSKW,
		INCH_TO_MM,
		FT_TO_M,
		LB_TO_KG,
		LBSQFT_TO_KGSQM,
		LBTONHR_TO_KGKWH,
		LBCUFT_TO_KGM3,
		TONS_TO_KW,
		BHP_TO_KW,
		HP_TO_KW,
		BTUHR_TO_W,
		MBH_TO_KW,
		KW_TO_KW,
		WSQFT_TO_WSQM,
		BTUHRSQFT_TO_WSQM,
		MBHTON_TO_IKWKW,
		KWTON_TO_IKWKW,
		FTWG_TO_KPA,
		INWG_TO_KPA,
		PSI_TO_KPA,
		BTULBF_TO_KJKGK,
		F_TO_C,
		R_TO_K,
		F_TO_K,
		BTUHRFTF_TO_WMK,
		HRSQFTFBTU_TO_SQMKW,
		HRSQFTFBTU_TO_SQMKKW,
		BTUHRSQFTF_TO_WSQMK,
		FTS_TO_MS,
		FPM_TO_MS,
		LBFTHR_TO_PAS,
		CUFT_TO_M3,
		GAL_TO_L,
		CFH_TO_M3H,
		GPH_TO_LH,
		PSIG_TO_KPA,
		BTULB_TO_KJKG,
		BHP_TO_BHP,
		INWG_TO_PA,
		KBTU_TO_KWH,
		KWH_TO_KWH,
		PSIA_TO_KPA,
		KWHLB_TO_KWHKG,
		KBTULB_TO_KWHKG,
		PCT_TO_PCT,
		LBHR_TO_KGS,
		HPTON_TO_KWKW,
		/// <summary>
		/// Shares value 1 with SQFT_TO_SQM, so the range FIRST_CNV through LAST_CNV covers every
		/// conversion except NO_CONV.
		/// </summary>
		FIRST_CNV = 1,
		/// <summary>
		/// Shares 63 with HPTON_TO_KWKW, so two names exist for each of 1 and 63, and ToString on
		/// either value may return either name.
		/// </summary>
		LAST_CNV = 63,
	}

}
