/*
 * Chooses the unit system: nENGLISH is 0 and nMETRIC is 1, by declaration order.
 */
using System.Runtime.InteropServices;

namespace Unit32
{
	/// <remarks/>
	[GuidAttribute("95859252-DAF4-11D2-B35B-00400548966B")]
	[TypeIdentifierAttribute("95859254-daf4-11d2-b35b-00400548966b", "Unit32.UnitOfMeasure")]
	public enum UnitOfMeasure
	{
		nENGLISH,
		nMETRIC,
	}
}
