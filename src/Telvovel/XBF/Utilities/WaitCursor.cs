using System;
using System.Windows.Forms;

namespace Telvovel.XBF.Utilities
{
    /// <summary>
    /// Shows the wait cursor while alive; disposing it puts the earlier cursor back.
    /// </summary>
    internal sealed class WaitCursor : IDisposable
    {
        private readonly Cursor _previous = Cursor.Current;

        public WaitCursor()
        {
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Cursor.Current = _previous;
        }
    }
}
