using System.Globalization;
using System.Windows.Forms;

namespace Telvovel.XBF.UI.Controls
{
    /// <summary>
    /// A TextBox that takes a number: digits, a leading minus, and a decimal point only when
    /// AllowDecimal is set. Key presses that would break the number are dropped.
    /// </summary>
    public class NumTextBox : TextBox
    {
        public bool AllowDecimal { get; set; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            string sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            string key = e.KeyChar.ToString();
            // The text the key's character replaces the selection in.
            string rest = this.Text.Remove(this.SelectionStart, this.SelectionLength);

            bool accept = char.IsControl(e.KeyChar)
                || (e.KeyChar >= '0' && e.KeyChar <= '9')
                || (key == "-" && this.SelectionStart == 0 && !rest.Contains("-"))
                || (this.AllowDecimal && key == sep && !rest.Contains(sep));
            e.Handled = !accept;
            base.OnKeyPress(e);
        }
    }
}
