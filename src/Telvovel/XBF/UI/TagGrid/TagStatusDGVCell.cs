using System;
using System.Drawing;
using System.Windows.Forms;

using Telvovel.XBF.Data;
using Telvovel.XBF.UI.Controls.CustomControls;

namespace Telvovel.XBF.UI.TagGrid
{
    /// <summary>
    /// Shows a TagStatus as short text on a colour: Valid on green, Invalid on red, Validate or
    /// Calculate (the tag needs validation or calculation) on yellow. Its tool tip is the
    /// status's description, and a click carries out the status's FixItAction.
    /// </summary>
    internal class TagStatusDGVCell : DataGridViewTextBoxCell, IToolTipProvider
    {
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, System.ComponentModel.TypeConverter valueTypeConverter, System.ComponentModel.TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            TagStatus status = value as TagStatus;
            if (status == null)
            {
                return string.Empty;
            }

            string text;
            Color color;
            switch (status.Valid)
            {
                case TagValidity.Valid:
                    text = "Valid";
                    color = Color.LightGreen;
                    break;
                case TagValidity.Invalid:
                    text = "Invalid";
                    color = Color.Red;
                    break;
                default:
                    text = status.FixItAction == FixItActions.ValidateInRules ? "Validate" : "Calculate";
                    color = Color.Yellow;
                    break;
            }
            // The colour stays when the row is selected.
            cellStyle.BackColor = color;
            cellStyle.SelectionBackColor = color;
            cellStyle.SelectionForeColor = cellStyle.ForeColor;
            return text;
        }

        public string GetToolTipText()
        {
            TagStatus status = this.Value as TagStatus;
            return status == null ? string.Empty : status.Description;
        }

        /// <summary>
        /// Carries out the FixItAction the description promises, then repaints the row.
        /// </summary>
        protected override void OnClick(DataGridViewCellEventArgs e)
        {
            base.OnClick(e);
            DataGridView dgv = this.DataGridView;
            IGridTag gridTag = dgv.Rows[e.RowIndex].DataBoundItem as IGridTag;
            if (gridTag == null) return;

            try
            {
                switch (gridTag.Status.FixItAction)
                {
                    case FixItActions.ValidateInRules:
                        gridTag.Validate();
                        break;
                    case FixItActions.RunCalculations:
                        gridTag.Calculate();
                        break;
                    case FixItActions.OpenDetailedView:
                    case FixItActions.OpenDetailedView_Performance:
                        gridTag.OpenInDetailedView();
                        break;
                }
            }
            catch (Exception ex)
            {
                Error.ShowMessage(ex, string.Format("An error occurred fixing tag '{0}'.", gridTag.Name));
            }
            dgv.InvalidateRow(e.RowIndex);
        }
    }
}
