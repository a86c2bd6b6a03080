namespace Telvovel.XBF.UI
{
    /// <summary>
    /// A delegate for setting the minimum value
    /// </summary>
    /// <param name="minValue">The minimum value.</param>
    internal delegate void SetMinValue(int minValue);
}
