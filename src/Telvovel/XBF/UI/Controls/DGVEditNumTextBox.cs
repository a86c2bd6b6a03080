/*
 * Serves as the DataGridView's editor for numeric cells. The formatted value passes between cell
 * and box as the raw text in both directions. Each text change sets the changed flag and tells the
 * grid that the current cell is dirty. The static helpers ApplyCellStyle and WantsInputKey are
 * also called by DGVEditUnitNumTextBox, so changing them changes both editors.
 */
using System;
using System.Windows.Forms;

namespace Telvovel.XBF.UI.Controls
{
    /// <summary>
    /// A NumTextBox as the grid's editing control (ParamNumTextBoxDGVCell's EditType). The cell
    /// sets AllowDecimal from its column.
    /// </summary>
    public class DGVEditNumTextBox : NumTextBox, IDataGridViewEditingControl
    {
        public DataGridView EditingControlDataGridView { get; set; }

        public object EditingControlFormattedValue
        {
            get { return this.Text; }
            // Convert.ToString turns a null value into an empty string, so a cell with no value
            // opens with an empty box.
            set { this.Text = Convert.ToString(value); }
        }

        public int EditingControlRowIndex { get; set; }

        public bool EditingControlValueChanged { get; set; }

        public Cursor EditingPanelCursor
        {
            get { return base.Cursor; }
        }

        public bool RepositionEditingControlOnValueChange
        {
            // With false, the grid leaves the control's bounds alone when its value changes.
            get { return false; }
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            ApplyCellStyle(this, dataGridViewCellStyle);
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            return WantsInputKey(keyData, dataGridViewWantsInputKey);
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return this.EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // Without select-all, the caret goes to the end of the text, so typing appends to the
            // existing number.
            if (selectAll)
                this.SelectAll();
            else
                this.SelectionStart = this.Text.Length;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            this.EditingControlValueChanged = true;
            // Without the dirty notice, the grid would not know the cell needs committing. The
            // null check covers text changes made before a grid is assigned.
            if (this.EditingControlDataGridView != null)
                this.EditingControlDataGridView.NotifyCurrentCellDirty(true);
        }

        /// <summary>
        /// Gives a grid editing text box the cell's font, colours and alignment.
        /// </summary>
        internal static void ApplyCellStyle(TextBox box, DataGridViewCellStyle style)
        {
            box.Font = style.Font;
            box.ForeColor = style.ForeColor;
            box.BackColor = style.BackColor;
            // The alignment is chosen from the suffix of the enum name. For example, MiddleRight
            // ends in "Right" and becomes Right, TopCenter becomes Center, and NotSet or
            // BottomLeft fall through to Left.
            string alignment = style.Alignment.ToString();
            if (alignment.EndsWith("Right"))
                box.TextAlign = HorizontalAlignment.Right;
            else if (alignment.EndsWith("Center"))
                box.TextAlign = HorizontalAlignment.Center;
            else
                box.TextAlign = HorizontalAlignment.Left;
        }

        /// <summary>
        /// The caret keys stay in the text box; other keys go to the grid when it wants them.
        /// </summary>
        internal static bool WantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Masking with KeyCode strips the modifiers, so Shift+Left still counts as Left and
            // stays in the box.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.Delete:
                    return true;
                default:
                    // True means the box keeps the key, so it handles any other key only when the
                    // grid does not claim it.
                    return !dataGridViewWantsInputKey;
            }
        }
    }
}
