namespace Telvovel.XBF.Data
{
    /// <summary>
    /// A tag of a project: one piece of equipment built by one builder (PDSG).
    /// </summary>
    public interface ITag
    {
        string Name { get; }
        string Key { get; }
        string PartNumber { get; }
        string PDSG { get; }
        IProject Project { get; }
        bool IsRulesBound { get; }
        bool IsRulesValidationRequired { get; }
        TagValidity ConfigurationValid { get; }
        TagValidity PerformanceValid { get; }
        void Save();
    }
}
