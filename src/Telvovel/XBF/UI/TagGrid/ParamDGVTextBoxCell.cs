/*
 * A DataGridView text cell that binds to one IParameter of its row's IGridTag, chosen by the
 * owning column's name. It restyles itself each time that parameter raises ParameterChanged.
 * PopulateCell turns the parameter's state into colors and read-only status. UnbindParameter
 * removes the handler and runs on its own when the cell leaves its grid. Entering the cell starts
 * editing at once.
 */
using System.Windows.Forms;
using System.Drawing;

using Telvovel.XBF.Rules;

namespace Telvovel.XBF.UI.TagGrid
{
    internal class ParamDGVTextBoxCell : DataGridViewTextBoxCell, IParamBindableCell
    {
        /// <summary>
        /// Protected so that subclasses, such as the numeric cell, can read the value when
        /// formatting.
        /// </summary>
        protected IParameter _parameter;
                     

        public bool IsParameterBound
        {
            get { return this.Parameter != null; }
        }

        public IParameter Parameter
        {
            get { return this._parameter; }
        }



        /// <summary>
        /// A row that is not an IGridTag leaves the cell untouched. A missing parameter makes the
        /// cell dark grey and read-only; a bound one is styled by PopulateCell. Binding twice
        /// subscribes twice.
        /// </summary>
        public void BindParameter()
        {
            IGridTag gridTag = this.OwningRow.DataBoundItem as IGridTag;

            if (gridTag != null)
            {
                IParameter parameter = gridTag.GetParamFromColumnKey(this.OwningColumn.Name);
                if (parameter == null)
                {
                    // Dark grey marks a row whose tag has no parameter for this column; it differs
                    // from the light grey that PopulateCell uses for a cell that was never bound.
                    this.Style.BackColor = Color.DimGray;                    
                    this.ReadOnly = true;
                    return;
                }
                this._parameter = parameter;
                parameter.ParameterChanged += this.ParameterChanged;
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

            // Colors are reset first so that a state which has cleared, such as a parameter
            // becoming valid again, no longer shows its old color. Read-only starts from the
            // column's setting, and the checks below can only tighten it.
            this.Style.BackColor = Color.Empty;
            this.Style.ForeColor = Color.Empty;
            this.ReadOnly = OwningColumn.ReadOnly;

            if (!this._parameter.Valid)
                this.Style.BackColor = Color.Red;

            if (!_parameter.Enabled)
            {
                this.Style.ForeColor = Color.Gray;                
                this.ReadOnly = true;
            }
            
            // Checked last, so a hidden parameter shows a blue background even if it is also
            // invalid, replacing the red.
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

        protected override void OnEnter(int rowIndex, bool throughMouseClick)
        {
            base.OnEnter(rowIndex, throughMouseClick);
            // BeginEdit(true) selects all the text, so typing replaces the value.
            this.DataGridView.BeginEdit(true);
        }

        protected override void OnDataGridViewChanged()
        {
            base.OnDataGridViewChanged();

            // When the cell is removed from its grid while bound, the handler is detached;
            // otherwise the parameter would keep a reference to the cell and keep restyling it.
            if (this.DataGridView == null && this.IsParameterBound)
            {
                this.UnbindParameter();
            }
        }

        public void ParameterChanged(object sender, ParameterChangedEventArgs e)
        {
            this.PopulateCell();
        }
    }
}
