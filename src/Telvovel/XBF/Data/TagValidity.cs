namespace Telvovel.XBF.Data
{
    /// <summary>
    /// The validity of a tag's configuration or performance.
    /// </summary>
    public enum TagValidity
    {
        Valid,
        Invalid,
        RequireCalculation
    }
}
