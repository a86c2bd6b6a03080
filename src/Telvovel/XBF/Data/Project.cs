namespace Telvovel.XBF.Data
{
    /// <summary>
    /// A project of the repository. Projects are keyed by GetKey(ID).
    /// </summary>
    public class Project
    {
        public Project(int id, string name)
        {
            ID = id;
            Name = name;
        }

        public static string GetKey(int id)
        {
            return "Project:" + id;
        }

        public int ID { get; private set; }

        public string Name { get; private set; }
    }
}
