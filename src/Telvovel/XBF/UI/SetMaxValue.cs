namespace Telvovel.XBF.UI
{
    /// <summary>
    /// A delegate for setting the max value
    /// </summary>
    /// <param name="maxValue">The max value.</param>
    internal delegate void SetMaxValue(int maxValue);
}
