/*
 * Event data with no fields; Parameter raises ParameterChanged with it.
 */
using System;

namespace Telvovel.XBF.Rules
{
    public class ParameterChangedEventArgs : EventArgs { }
}
