using System.Windows.Forms;

namespace Telvovel.XBF.UI.TagGrid
{
    /// <summary>
    /// Read-only column (control type status) showing the value of its row's parameter.
    /// </summary>
    internal class ParamTagValidityDGVColumn : DataGridViewColumn
    {
        public ParamTagValidityDGVColumn() : base(new ParamDGVTextBoxCell())
        {
            this.ReadOnly = true;
        }

        /// <summary>
        /// Always read-only, whatever the layout sets.
        /// </summary>
        public override bool ReadOnly
        {
            get { return base.ReadOnly; }
            set { base.ReadOnly = true; }
        }
    }
}
