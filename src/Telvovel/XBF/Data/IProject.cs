namespace Telvovel.XBF.Data
{
    /// <summary>
    /// A project of the repository, holding its tags.
    /// </summary>
    public interface IProject
    {
        int ID { get; }
        string Name { get; }
        void Save();
        void TagCopy(ITag tag, string newName, bool refreshTagsInTree);
        void TagDelete(ITag tag);
    }
}
