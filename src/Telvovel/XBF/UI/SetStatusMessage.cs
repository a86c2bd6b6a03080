/*
 * Callback type that is handed one status message string.
 */
namespace Telvovel.XBF.UI
{
    internal delegate void SetStatusMessage(string statusMessage);
}
