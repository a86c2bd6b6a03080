using System;
using System.Windows.Forms;

namespace Telvovel.XBF.UI.TagGrid
{
    /// <summary>
    /// Text cell of a column not bound to a parameter, such as the tag's Name.
    /// </summary>
    internal class DGVTextBoxCell : DataGridViewTextBoxCell
    {
        public override Type ValueType
        {
            get { return typeof(string); }
        }

        protected override void OnEnter(int rowIndex, bool throughMouseClick)
        {
            base.OnEnter(rowIndex, throughMouseClick);
            // Entering the cell starts editing at once with the text selected.
            this.DataGridView.BeginEdit(true);
        }
    }
}
