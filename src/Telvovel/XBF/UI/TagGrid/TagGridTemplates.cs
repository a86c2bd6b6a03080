/*
 * Two cell templates for parameter-bound numeric columns. ParamNumTextBoxDGVCell inherits binding
 * from ParamDGVTextBoxCell and edits a decimal in DGVEditNumTextBox. ParamUnitNumDGVCell
 * implements binding itself and shows values converted from the repository's unit of measure into
 * the column's unit type. In both cells the displayed text comes from the bound parameter rather
 * than from the cell's stored value, InitializeEditingControl sets up the custom editor from the
 * owning column, and DetachEditingControl clears the editor's undo history before the base detach.
 * The unit cell also supplies a tooltip with its converted limits.
 */
using System;
using System.Windows.Forms;

using Telvovel.XBF.UI.Controls;
using Telvovel.XBF.Rules;
using Telvovel.XBF.Data;

namespace Telvovel.XBF.UI.TagGrid
{
    /// <summary>
    /// Templates
    /// </summary>
    /// <remarks>Never used directly, but Cloned/copied by other Columns</remarks>
    //-------------------------------------

    internal class ParamNumTextBoxDGVCell : ParamDGVTextBoxCell
    {
        public override Object DefaultNewRowValue
        {
            get
            {
                return 0;
            }
        }

        public override Type EditType
        {
            get
            {
                return typeof(DGVEditNumTextBox);
            }
        }

        public override Type ValueType
        {
            get
            {
                return typeof(decimal);       
            }
        }

        /// <summary>
        /// When the cell is bound, the parameter's value replaces whatever the grid passes in; a
        /// bound cell in a column that is not a ParamNumTextBoxDGVColumn shows 0. An unbound cell
        /// formats the grid's value unchanged.
        /// </summary>
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, System.ComponentModel.TypeConverter valueTypeConverter, System.ComponentModel.TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {                        
            if (this.IsParameterBound)
            {
                ParamNumTextBoxDGVColumn col = this.OwningColumn as ParamNumTextBoxDGVColumn;
                if (col == null){
                    value = 0;                
                }else
                {
                    value = _parameter.GetValueAsDecimal();
                }                
            }            
            return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
        }

        public override void InitializeEditingControl(int rowIndex, Object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            // The base is not called: under Mono it puts its own text box into the grid in place of
            // the EditType editor.
            DGVEditNumTextBox editControl = this.DataGridView.EditingControl as DGVEditNumTextBox;
            // Neither cast is checked: the cell must sit in a ParamNumTextBoxDGVColumn and its
            // grid's editor must be a DGVEditNumTextBox, or the next lines throw a
            // NullReferenceException.
            ParamNumTextBoxDGVColumn col = this.OwningColumn as ParamNumTextBoxDGVColumn;
            editControl.AllowDecimal = col.AllowDecimal;
            // The initial text is the formatted value, which for a bound cell already comes from
            // the parameter in GetFormattedValue.
            editControl.Text = Convert.ToString(initialFormattedValue);
        }


        public override void DetachEditingControl()
        {
            DataGridView dgv = this.DataGridView;
            // Throws instead of detaching quietly when there is no editor to detach.
            if (dgv == null || dgv.EditingControl == null)
                throw new InvalidOperationException("Cell is detached or its grid has no editing control.");
            
            // The grid reuses one editing control across cells, so clearing undo stops Ctrl+Z in
            // the next edit from bringing back this cell's text.
            NumTextBox t = dgv.EditingControl as NumTextBox;
            if(t != null)
            {
                 t.ClearUndo();
            }
            
            base.DetachEditingControl();
        }

        protected override void OnEnter(int rowIndex, bool throughMouseClick)
        {
            base.OnEnter(rowIndex, throughMouseClick);
            this.DataGridView.BeginEdit(true);
        }
    }

    /// <summary>
    /// Repeats the binding logic of ParamDGVTextBoxCell instead of inheriting it, and adds unit
    /// conversion and a tooltip.
    /// </summary>
    internal class ParamUnitNumDGVCell : DataGridViewTextBoxCell, IParamBindableCell, IToolTipProvider
    {
        private const string DEFAULT_MAX_TEXT = "Max = ";
        private const string DEFAULT_MIN_TEXT = "Min = ";
        private const string DEFAULT_NO_LIMITS = "No Limits";
        
        private IParameter _parameter;

        public override Object DefaultNewRowValue
        {
            get
            {
                return 0;
            }
        }

        public override Type EditType
        {
            get
            {
                return typeof(DGVEditUnitNumTextBox);
            }
        }

        public override Type ValueType
        {
            get
            {
                return typeof(double);
            }
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, System.ComponentModel.TypeConverter valueTypeConverter, System.ComponentModel.TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            if (this.IsParameterBound)
            {
                ParamUnitNumDGVColumn col = this.OwningColumn as ParamUnitNumDGVColumn;
                
                // Without a ParamUnitNumDGVColumn, the raw double is shown with no unit
                // conversion.
                if (col == null)
                {
                    value = _parameter.GetValueAsDouble();
                }
                else
                {
                    // Parameter values are held in the repository's unit of measure;
                    // ConvertValueToText turns them into text for the column's unit type, using
                    // the column's English and metric formats.
                    Unit32.UnitOfMeasure source = Repository.Instance.Info.UnitOfMeasure;
                    value = Units.UnitConverter.ConvertValueToText(_parameter.GetValueAsDouble(), source, col.UnitType, col.FormatEnglish, col.FormatMetric);
                }
            }

            return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);            
        }

        /// <summary>
        /// An unbound cell returns an empty string.
        /// </summary>
        public string GetToolTipText()
        {
            string s = string.Empty;

            if (this.IsParameterBound) {

                double min = Parameter.Constraints.GetMin(1);
                double max = Parameter.Constraints.GetMax(1);

                // col is not null-checked; it is used only when limits exist, and then the cell
                // must be in a ParamUnitNumDGVColumn.
                ParamUnitNumDGVColumn col = this.OwningColumn as ParamUnitNumDGVColumn;

                Unit32.UnitOfMeasure source = Repository.Instance.Info.UnitOfMeasure;  
              
                // For example, min 0 and max 0 give "No Limits", as do min 5 and max 2. Min 0 and
                // max 10 give "Min = " with 0 converted, then " , Max = " with 10 converted.
                if ((min == 0 && max == 0) || min > max) {
                    s = DEFAULT_NO_LIMITS;
                }else {
                        string minS = Units.UnitConverter.ConvertValueToText(min, source, col.UnitType, col.FormatEnglish, col.FormatMetric);
                        string maxS = Units.UnitConverter.ConvertValueToText(max, source, col.UnitType, col.FormatEnglish, col.FormatMetric);
                        
                        s = DEFAULT_MIN_TEXT + minS + " , " + DEFAULT_MAX_TEXT + maxS;                    
                }
            }
            return s;            
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            // The base is not called, as in ParamNumTextBoxDGVCell.
            DGVEditUnitNumTextBox editControl = this.DataGridView.EditingControl as DGVEditUnitNumTextBox;
            ParamUnitNumDGVColumn col = this.OwningColumn as ParamUnitNumDGVColumn;
                        
            // The editor receives the source unit, the column's unit and formats, the constraint
            // limits and the current value as a decimal. initialFormattedValue is ignored, and the
            // cell must be bound or _parameter throws.
            editControl.Initialize(Repository.Instance.Info.UnitOfMeasure, col.UnitType, col.FormatEnglish, col.FormatMetric, _parameter.Constraints.GetMin(1), _parameter.Constraints.GetMax(1), _parameter.GetValueAsDecimal());
        }

        public override void DetachEditingControl()
        {
            DataGridView dgv = this.DataGridView;
            if (dgv == null || dgv.EditingControl == null)
                throw new InvalidOperationException("Cell is detached or its grid has no editing control.");

            UnitNumTextBox t = dgv.EditingControl as UnitNumTextBox;
            if (t != null)
            {
                t.ClearUndo();
            }
            
            base.DetachEditingControl();
        }

        protected override void OnEnter(int rowIndex, bool throughMouseClick)
        {
            base.OnEnter(rowIndex, throughMouseClick);
            this.DataGridView.BeginEdit(true);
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
        /// Binds the parameter 
        /// </summary>
        public void BindParameter()
        {
            // Unlike the plain cell, a missing parameter still reaches PopulateCell, which leaves
            // the cell light grey and read-only. Binding again while already bound adds a second
            // handler.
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
                this.Style.BackColor = System.Drawing.Color.LightGray;                
                this.ReadOnly = true;
                return;
            }

            this.Style.BackColor = System.Drawing.Color.Empty;
            this.Style.ForeColor = System.Drawing.Color.Empty;
            // As in ParamDGVTextBoxCell: reset the colors, take read-only from the column, and let
            // each failed check only add color or lock the cell.
            this.ReadOnly = OwningColumn.ReadOnly;

            if (!this._parameter.Valid)
            {
                this.Style.BackColor = System.Drawing.Color.Red;
            }

            if (!_parameter.Enabled)
            {
                this.Style.ForeColor = System.Drawing.Color.Gray;                
                this.ReadOnly = true;
            }
            
            // Checked last, so blue replaces the red of an invalid parameter.
            if (!_parameter.Visible)
            {
                this.Style.BackColor = System.Drawing.Color.Blue;                
                this.ReadOnly = true;
            }

        }

        public void UnbindParameter()
        {
            // Calling this on an unbound cell is a no-op, so calling it twice is harmless.
            if (_parameter == null) return;
            _parameter.ParameterChanged -= this.ParameterChanged;
            _parameter = null;
        }


        public void ParameterChanged(object sender, ParameterChangedEventArgs args)
        {
            PopulateCell();
        }
      
    }
    
}
