using System.Windows.Forms;
using Telvovel.XBF.Rules;

namespace Telvovel.XBF.UI.TagGrid
{
	/// <summary>
	/// Represents the interface for handling data binding within the grid cells.
	/// </summary>
	internal interface IParamBindableCell
	{
		/// <summary>
		/// Populates the cell from the column key of the grid tag.
		/// </summary>
		void PopulateCell();

		/// <summary>
		/// Handles the ParameterChanged event of the bound parameter.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="ParameterChangedEventArgs" /> instance containing the event data.</param>
		void ParameterChanged(object sender,ParameterChangedEventArgs e);

		/// <summary>
		/// Gets a value indicating whether the cell is bound to a parameter.
		/// </summary>
		/// <value><see langword="true" /> if this instance is parameter bound; otherwise, <see langword="false" />.</value>
		bool IsParameterBound { get; }

		/// <summary>
		/// Gets the parameter the cell is bound to.
		/// </summary>
		/// <value>The parameter.</value>
		IParameter Parameter { get; }

		/// <summary>
		/// Unbinds the parameter from the cell.
		/// </summary>
		void UnbindParameter();

		/// <summary>
		/// Binds the parameter to the cell.
		/// </summary>
		void BindParameter();
	}
}
