using System;
using System.Drawing;
using System.Windows.Forms;

using Telvovel.XBF.Rules;

namespace Telvovel.XBF.UI.TagGrid
{
    /// <summary>
    /// Check box cell bound to the parameter that the row's IGridTag returns for this column's
    /// name. XBTagGrid commits it as soon as it turns dirty.
    /// </summary>
    internal class ParamDGVCheckBoxCell : DataGridViewCheckBoxCell, IParamBindableCell
    {
        private IParameter _parameter;

        public override Type ValueType
        {
            get { return typeof(bool); }
        }

        public bool IsParameterBound
        {
            get { return this.Parameter != null; }
        }

        public IParameter Parameter
        {
            get { return this._parameter; }
        }

        /// <summary>
        /// An unbound cell (its row value is "") shows unchecked.
        /// </summary>
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, System.ComponentModel.TypeConverter valueTypeConverter, System.ComponentModel.TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            if (!(value is bool))
            {
                value = false;
            }
            return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
        }

        public void BindParameter()
        {
            IGridTag gridTag = this.OwningRow.DataBoundItem as IGridTag;
            if (gridTag != null)
            {
                IParameter parameter = gridTag.GetParamFromColumnKey(this.OwningColumn.Name);
                if (parameter != null)
                {
                    _parameter = parameter;
                    parameter.ParameterChanged += this.ParameterChanged;
                }
                this.PopulateCell();
            }
        }

        public void PopulateCell()
        {
            if (!this.IsParameterBound)
            {
                this.Style.BackColor = Color.LightGray;
                this.ReadOnly = true;
                return;
            }

            // As ParamDGVTextBoxCell: reset, then a hidden parameter's blue wins over an invalid
            // one's red.
            this.Style.BackColor = Color.Empty;
            this.Style.ForeColor = Color.Empty;
            this.ReadOnly = OwningColumn.ReadOnly;

            if (!_parameter.Valid)
                this.Style.BackColor = Color.Red;

            if (!_parameter.Enabled)
            {
                this.Style.ForeColor = Color.Gray;
                this.ReadOnly = true;
            }

            if (!_parameter.Visible)
            {
                this.Style.BackColor = Color.Blue;
                this.ReadOnly = true;
            }
        }

        public void UnbindParameter()
        {
            if (_parameter == null) return;
            _parameter.ParameterChanged -= this.ParameterChanged;
            _parameter = null;
        }

        public void ParameterChanged(object sender, ParameterChangedEventArgs e)
        {
            this.PopulateCell();
        }

        protected override void OnEnter(int rowIndex, bool throughMouseClick)
        {
            base.OnEnter(rowIndex, throughMouseClick);
            // Editing starts on enter, so a click on the box toggles it.
            this.DataGridView.BeginEdit(true);
        }

        /// <summary>
        /// The commit on a change ends editing; a click on the cell, still current, edits again.
        /// </summary>
        protected override void OnClick(DataGridViewCellEventArgs e)
        {
            base.OnClick(e);
            if (!this.IsInEditMode)
                this.DataGridView.BeginEdit(true);
        }
    }
}
