/*
 * Callback type that is handed an int percent-complete value.
 */
namespace Telvovel.XBF.UI
{
    internal delegate void SetPercentComplete(int percentComplete);
}
