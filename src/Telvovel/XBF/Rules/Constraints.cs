namespace Telvovel.XBF.Rules
{
    /// <summary>
    /// A parameter's constraints. Index 1 holds its limits; min and max both 0 means no limits.
    /// </summary>
    public class Constraints
    {
        private readonly double _min;
        private readonly double _max;

        public Constraints(double min, double max)
        {
            _min = min;
            _max = max;
        }

        public double GetMin(byte index)
        {
            return index == 1 ? _min : 0;
        }

        public double GetMax(byte index)
        {
            return index == 1 ? _max : 0;
        }
    }
}
