using System;
using System.Diagnostics;

namespace Telvovel.XBF.Utilities.Debug
{
    /// <summary>
    /// Writes the time a block took to the trace output when disposed.
    /// </summary>
    internal sealed class DebugTimer : IDisposable
    {
        private readonly string _name;
        private readonly Stopwatch _stopwatch = Stopwatch.StartNew();

        public DebugTimer(string name)
        {
            _name = name;
        }

        public void Dispose()
        {
            Trace.WriteLine(string.Format("{0}: {1} ms", _name, _stopwatch.ElapsedMilliseconds));
        }
    }
}
