using Unit32;

using Telvovel.XBF.Units;

namespace Telvovel.XBF.UI.Controls
{
    /// <summary>
    /// A number text box that shows an English value in a unit of measure: the user sees and types
    /// the value in that unit, and Value gives it back in English units.
    /// </summary>
    public class UnitNumTextBox : NumTextBox
    {
        private UnitOfMeasure _unitOfMeasure;
        private UnitCnv _unitType;
        private string _formatEnglish;
        private string _formatMetric;
        private double _value;
        private string _shownText;

        public UnitNumTextBox()
        {
            this.AllowDecimal = true;
        }

        /// <summary>
        /// Shows the English value in the unit of measure, formatted as the grid cell shows it.
        /// The limits (English, as the value) are the parameter's to check: a value outside them is
        /// taken and the parameter turns invalid.
        /// </summary>
        public void Initialize(UnitOfMeasure unitOfMeasure, UnitCnv unitType, string formatEnglish, string formatMetric, double min, double max, decimal value)
        {
            _unitOfMeasure = unitOfMeasure;
            _unitType = unitType;
            _formatEnglish = formatEnglish;
            _formatMetric = formatMetric;
            this.Value = (double)value;
        }

        /// <summary>
        /// The value in English units: set, it is shown converted and formatted; got, it is the
        /// text converted back, or the value set itself while the text is unchanged (so the
        /// format's rounding does not alter it), or null when the text is not a number.
        /// </summary>
        public double? Value
        {
            get
            {
                double v;
                if (this.Text == _shownText)
                    return _value;
                if (!double.TryParse(this.Text, out v))
                    return null;
                return UnitConverter.ConvertValueToEnglish(v, _unitOfMeasure, _unitType);
            }
            set
            {
                _value = value ?? 0;
                this.Text = value.HasValue ? UnitConverter.ConvertValueToText(_value, _unitOfMeasure, _unitType, _formatEnglish, _formatMetric) : "";
                _shownText = value.HasValue ? this.Text : null;
            }
        }
    }
}
