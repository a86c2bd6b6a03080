using System;
using System.Windows.Forms;

namespace Telvovel.XBF.UI.Controls
{
    /// <summary>
    /// A UnitNumTextBox as the grid's editing control (ParamUnitNumDGVCell's EditType). It shows
    /// the value in the repository's unit of measure and hands the cell the English value, as text
    /// that parses to a double, so the cell stores English units.
    /// </summary>
    public class DGVEditUnitNumTextBox : UnitNumTextBox, IDataGridViewEditingControl
    {
        public DataGridView EditingControlDataGridView { get; set; }

        /// <summary>
        /// The English value as text ("R" format), both ways; the text itself when it is not a
        /// number (the grid then rejects the edit).
        /// </summary>
        public object EditingControlFormattedValue
        {
            get
            {
                double? v = this.Value;
                return v.HasValue ? v.Value.ToString("R") : this.Text;
            }
            set
            {
                double v;
                if (double.TryParse(Convert.ToString(value), out v))
                    this.Value = v;
                else
                    this.Text = Convert.ToString(value);
            }
        }

        public int EditingControlRowIndex { get; set; }

        public bool EditingControlValueChanged { get; set; }

        public Cursor EditingPanelCursor
        {
            get { return base.Cursor; }
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            DGVEditNumTextBox.ApplyCellStyle(this, dataGridViewCellStyle);
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            return DGVEditNumTextBox.WantsInputKey(keyData, dataGridViewWantsInputKey);
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return this.EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll)
                this.SelectAll();
            else
                this.SelectionStart = this.Text.Length;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            this.EditingControlValueChanged = true;
            if (this.EditingControlDataGridView != null)
                this.EditingControlDataGridView.NotifyCurrentCellDirty(true);
        }
    }
}
