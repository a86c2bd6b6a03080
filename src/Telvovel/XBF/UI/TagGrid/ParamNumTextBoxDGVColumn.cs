using System.Windows.Forms;

namespace Telvovel.XBF.UI.TagGrid
{
    /// <summary>
    /// Column of ParamNumTextBoxDGVCells; AllowDecimal tells its editor whether a decimal point may
    /// be typed.
    /// </summary>
    internal class ParamNumTextBoxDGVColumn : DataGridViewColumn
    {
        /// <summary>
        /// For Clone, which on .NET creates the copy through a parameterless constructor.
        /// </summary>
        public ParamNumTextBoxDGVColumn() : this(false)
        {
        }

        public ParamNumTextBoxDGVColumn(bool allowDecimal) : base(new ParamNumTextBoxDGVCell())
        {
            this.AllowDecimal = allowDecimal;
        }

        public bool AllowDecimal { get; set; }

        public override object Clone()
        {
            ParamNumTextBoxDGVColumn column = (ParamNumTextBoxDGVColumn)base.Clone();
            column.AllowDecimal = this.AllowDecimal;
            return column;
        }
    }
}
