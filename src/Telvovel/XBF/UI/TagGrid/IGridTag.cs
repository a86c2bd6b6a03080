using System.Windows.Forms;
using Telvovel.XBF.Data;
using Telvovel.XBF.Rules;
using Telvovel.XBF.Settings;

namespace Telvovel.XBF.UI.TagGrid
{
	/// <summary>
	/// Represents the base class for the <see cref="IGridTag" /> this grid creates.
	/// </summary>
	internal interface IGridTag : ITag
	{
		#region Public Methods

		/// <summary>
		/// Deletes this instance.
		/// </summary>
		void Delete();
		/// <summary>
		/// Opens this tag in its detailed view
		/// </summary>
		void OpenInDetailedView();
		/// <summary>
		/// Updates the current status for this tag.
		/// </summary>
		void UpdateStatus();

		/// <summary>
		/// Copies this instance.
		/// </summary>
		/// <param name="refreshTagsInTree">If set to true [refresh tags in tree].</param>
		void Copy(bool refreshTagsInTree = true);

		/// <summary>
		/// Calculates this instance.
		/// </summary>
		void Calculate();

		/// <summary>
		/// Validates this tag.
		/// </summary>
		void Validate();

		/// <summary>
		/// Gets the column information for the given column key.
		/// </summary>
		/// <param name="columnKey">The column key.</param>
		/// <returns>The column information.</returns>
		TGI_Column GetColumnInfo(string columnKey);

		/// <summary>
		/// Gets the parameter mapped to the given column key.
		/// </summary>
		/// <param name="columnKey">The column key.</param>
		/// <returns>The mapped parameter.</returns>
		IParameter GetParamFromColumnKey(string columnKey);

		#endregion
		
		#region Properties

		/// <summary>
		/// Gets the status of this tag.
		/// </summary>
		TagStatus Status { get; }

		/// <summary>
		/// Gets or sets the name of this tag.
		/// </summary>
		string Name { get; set; }

		/// <summary>
		/// Gets or sets the values shown in the grid columns.
		/// </summary>
		object Col1 { get; set; }
		/// <summary>
		/// Col2 through Col50 follow the same contract as Col1. Each slot is typed as object, so
		/// callers must cast the value they read back.
		/// </summary>
		object Col2 { get; set; }
		object Col3 { get; set; }
		object Col4 { get; set; }
		object Col5 { get; set; }
		object Col6 { get; set; }
		object Col7 { get; set; }
		object Col8 { get; set; }
		object Col9 { get; set; }
		object Col10 { get; set; }
		object Col11 { get; set; }
		object Col12 { get; set; }
		object Col13 { get; set; }
		object Col14 { get; set; }
		object Col15 { get; set; }
		object Col16 { get; set; }
		object Col17 { get; set; }
		object Col18 { get; set; }
		object Col19 { get; set; }
		object Col20 { get; set; }
		object Col21 { get; set; }
		object Col22 { get; set; }
		object Col23 { get; set; }
		object Col24 { get; set; }
		object Col25 { get; set; }
		object Col26 { get; set; }
		object Col27 { get; set; }
		object Col28 { get; set; }
		object Col29 { get; set; }
		object Col30 { get; set; }
		object Col31 { get; set; }
		object Col32 { get; set; }
		object Col33 { get; set; }
		object Col34 { get; set; }
		object Col35 { get; set; }
		object Col36 { get; set; }
		object Col37 { get; set; }
		object Col38 { get; set; }
		object Col39 { get; set; }
		object Col40 { get; set; }
		object Col41 { get; set; }
		object Col42 { get; set; }
		object Col43 { get; set; }
		object Col44 { get; set; }
		object Col45 { get; set; }
		object Col46 { get; set; }
		object Col47 { get; set; }
		object Col48 { get; set; }
		object Col49 { get; set; }
		/// <summary>
		/// Col50 is the last slot. The columns are fixed properties, so this interface offers at
		/// most fifty value columns. Adding another means adding a property here and implementing
		/// it in every IGridTag. Renaming a slot breaks every implementer and every caller that
		/// uses it by name.
		/// </summary>
		object Col50 { get; set; }
		#endregion
	}
}
