namespace Telvovel.XBF.UI.TagGrid
{
	/// <summary>
	/// Represents the actions for the FixItActions.
	/// </summary>
	internal enum FixItActions
	{
		/// <summary>
		/// No action.
		/// </summary>
		None = 0,
		/// <summary>
		/// Validates selected tags in the rules application.
		/// </summary>
		ValidateInRules,
		/// <summary>
		/// Runs calculations on selected tags.
		/// </summary>
		RunCalculations,
		/// <summary>
		/// Opens selected tags in the detailed view.
		/// </summary>
		OpenDetailedView,
		/// <summary>
		/// Opens the selected tag in the detailed view's performance page.
		/// </summary>
		OpenDetailedView_Performance
	}
}
