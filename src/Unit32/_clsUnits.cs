/*
 * Imports a COM interface that gets or sets the current unit system and returns a BStr label for a
 * conversion in a given system.
 */
using System.Runtime.InteropServices;

namespace Unit32
{
	/// <remarks/>
	[ComImport()]
	[TypeIdentifierAttribute()]
	[GuidAttribute("3E23E334-3DC4-11D3-B35B-00400548966B")]
	public interface _clsUnits
	{
		/// <remarks/>
		UnitOfMeasure CurrentUnitOfMeasure
		{
			// The get and the set share one DispId, as COM property get and put do.
			[DispIdAttribute(1745027074)]
			get;
			[DispIdAttribute(1745027074)]
			[param: InAttribute()]
			set;
		}

		/// <remarks/>
		[return: MarshalAs(UnmanagedType.BStr)]
		[DispIdAttribute(1610809349)]
		string UnitLabel([InAttribute()] UnitCnv nUnitType, [InAttribute()] UnitOfMeasure nUnitName);
	}

}
