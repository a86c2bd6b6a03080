namespace Telvovel.XBF.UI
{
    /// <summary>
    /// A delegate for setting a value
    /// </summary>
    /// <param name="value">The value.</param>
    internal delegate void SetValue(int value);
}
