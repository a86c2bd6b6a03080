namespace Telvovel.XBF.UI.TagGrid
{
	/// <summary>
	/// Interface to expose the ToolTip property
	/// </summary>
	internal interface IToolTipProvider
	{
		/// <summary>
		/// Gets the tool tip text.
		/// </summary>
		/// <returns>The tool tip text.</returns>
		string GetToolTipText();
	}
}
