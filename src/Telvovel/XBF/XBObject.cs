using System;

namespace Telvovel.XBF
{
    /// <summary>
    /// Base of the framework's objects: tracks disposal and whether the object is ready for use.
    /// </summary>
    public class XBObject : IDisposable
    {
        private bool _isDisposed;

        public bool IsDisposed
        {
            get { return _isDisposed; }
        }

        public virtual bool IsInitialized
        {
            get { return !_isDisposed; }
        }

        public virtual void Dispose()
        {
            _isDisposed = true;
        }
    }
}
