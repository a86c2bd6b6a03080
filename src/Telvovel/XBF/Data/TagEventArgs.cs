/*
 * Event data naming one tag; Repository raises TagAdded and TagRemoved with it.
 */
using System;

namespace Telvovel.XBF.Data
{
    public class TagEventArgs : EventArgs
    {
        public TagEventArgs(ITag tag)
        {
            Tag = tag;
        }

        public ITag Tag { get; private set; }
    }
}
