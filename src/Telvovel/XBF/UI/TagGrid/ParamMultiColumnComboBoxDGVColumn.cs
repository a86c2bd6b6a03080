using System;
using System.Windows.Forms;
using Telvovel.XBF.Rules;

namespace Telvovel.XBF.UI.TagGrid
{
    /// <summary>
    /// A column that displays a multicolumn combo box in the grid.
    /// </summary>
    internal class ParamMultiColumnComboBoxDGVColumn : DataGridViewColumn
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ParamMultiColumnComboBoxDGVColumn"/> class.
        /// </summary>
        public ParamMultiColumnComboBoxDGVColumn() : base(new ParamMultiColumnComboBoxDGVCell())
        {
            // AllCells resizes the column to fit the content of every cell, header included.
            AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        }
        /// <summary>
        /// The template for the ComboBoxCell
        /// </summary>
        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Null is passed through. Otherwise the value's type must be this cell type or one
                // of its base types, or the setter throws.
                if ((value != null) && !value.GetType().IsAssignableFrom(typeof(ParamMultiColumnComboBoxDGVCell)))
                {
                    throw new InvalidCastException("Must be a ParamDGVMultiColumnComboBoxCell");
                }
                base.CellTemplate = value;
            }
        }
    }
}
