using System.Windows.Forms;

namespace Telvovel.XBF.UI
{
    /// <summary>
    /// Shows status messages and progress through the delegates it is given.
    /// </summary>
    internal class StatusMessager
    {
        private readonly SetStatusMessage _setStatusMessage;
        private readonly SetMinValue _setMinValue;
        private readonly SetMaxValue _setMaxValue;
        private readonly SetValue _setValue;
        private readonly Timer _clearTimer = new Timer();

        public StatusMessager(SetStatusMessage setStatusMessage, SetMinValue setMinValue, SetMaxValue setMaxValue, SetValue setValue)
        {
            _setStatusMessage = setStatusMessage;
            _setMinValue = setMinValue;
            _setMaxValue = setMaxValue;
            _setValue = setValue;
            _clearTimer.Tick += (sender, e) => { _clearTimer.Stop(); _setStatusMessage(""); };
        }

        /// <summary>
        /// Empties the message and resets the progress bar.
        /// </summary>
        public void Clear()
        {
            SetStatusMessage("");
            _setMinValue(0);
            _setValue(0);
        }

        public void SetStatusMessage(string message)
        {
            _clearTimer.Stop();
            _setStatusMessage(message);
        }

        /// <summary>
        /// Shows the message and clears it after the given milliseconds.
        /// </summary>
        public void SetStatusMessage(string message, int milliseconds)
        {
            SetStatusMessage(message);
            _clearTimer.Interval = milliseconds;
            _clearTimer.Start();
        }

        public void SetMaxValue(int maxValue)
        {
            _setMaxValue(maxValue);
        }

        public void SetValue(int value)
        {
            _setValue(value);
        }
    }
}
