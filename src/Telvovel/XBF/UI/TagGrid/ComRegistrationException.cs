/*
 * Declares an exception type that COM clients can see and that can be serialized, with an empty
 * constructor and a message-plus-inner-exception constructor.
 */
using System;
using System.Runtime.InteropServices;

namespace Telvovel.XBF.UI.TagGrid
{
	/// <summary>
	/// The fixed Guid keeps this class's COM identity the same across builds.
	/// </summary>
	[ComVisible(true), Guid("86F75558-E389-4070-AE29-9DE3B515EEC0"),
	Serializable]
	public class ComRegistrationException : Exception
	{
		public ComRegistrationException()
			:base() {}
		/// <summary>
		/// There is no constructor that takes only a message, so callers must pass an inner
		/// exception, possibly null.
		/// </summary>
		public ComRegistrationException(string message, Exception inner)
			:base(message, inner) {}
	}
}
