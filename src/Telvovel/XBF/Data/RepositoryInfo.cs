using Unit32;

namespace Telvovel.XBF.Data
{
    /// <summary>
    /// Settings of the repository's data.
    /// </summary>
    public class RepositoryInfo
    {
        public RepositoryInfo(UnitOfMeasure unitOfMeasure)
        {
            UnitOfMeasure = unitOfMeasure;
        }

        /// <summary>
        /// The unit of measure the values are stored in.
        /// </summary>
        public UnitOfMeasure UnitOfMeasure { get; private set; }
    }
}
