namespace Telvovel.XBF.Data
{
    /// <summary>
    /// A builder (product data set group): its PDSG, display name and the folder of its files.
    /// Key is the PDSG.
    /// </summary>
    public class BuilderInfo
    {
        public BuilderInfo(string pdsg, string name, string binPath)
        {
            PDSG = pdsg;
            Name = name;
            BinPath = binPath;
        }

        public BuilderInfo(BuilderInfo builderInfo)
            : this(builderInfo.PDSG, builderInfo.Name, builderInfo.BinPath)
        {
        }

        public string Name { get; private set; }

        public string PDSG { get; private set; }

        public string Key
        {
            get { return PDSG; }
        }

        public string BinPath { get; private set; }
    }
}
