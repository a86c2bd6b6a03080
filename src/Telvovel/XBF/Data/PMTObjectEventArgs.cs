/*
 * Three event-argument types that carry no data beyond EventArgs.
 */
using System;

namespace Telvovel.XBF.Data
{
    public class PMTObjectRetrievedEventArgs : EventArgs { }

    public class PMTObjectSavedEventArgs : EventArgs { }

    public class PMTObjectUpdatedEventArgs : EventArgs { }
}
