using System.Windows.Forms;

using Unit32;

namespace Telvovel.XBF.UI.TagGrid
{
    /// <summary>
    /// Column of ParamUnitNumDGVCells: values are kept in English units and shown in the
    /// repository's unit of measure, converted by UnitType and formatted with FormatEnglish or
    /// FormatMetric.
    /// </summary>
    internal class ParamUnitNumDGVColumn : DataGridViewColumn
    {
        /// <summary>
        /// For Clone, which on .NET creates the copy through a parameterless constructor.
        /// </summary>
        public ParamUnitNumDGVColumn() : this(UnitCnv.NO_CONV, "", "")
        {
        }

        public ParamUnitNumDGVColumn(UnitCnv unitType, string formatEnglish, string formatMetric) : base(new ParamUnitNumDGVCell())
        {
            this.UnitType = unitType;
            this.FormatEnglish = formatEnglish;
            this.FormatMetric = formatMetric;
        }

        public UnitCnv UnitType { get; set; }

        public string FormatEnglish { get; set; }

        public string FormatMetric { get; set; }

        public override object Clone()
        {
            ParamUnitNumDGVColumn column = (ParamUnitNumDGVColumn)base.Clone();
            column.UnitType = this.UnitType;
            column.FormatEnglish = this.FormatEnglish;
            column.FormatMetric = this.FormatMetric;
            return column;
        }
    }
}
