using System;

namespace Telvovel.XBF.Rules
{
    /// <summary>
    /// A parameter of a tag. Value keeps the parameter's kind: a number is a double, a flag a bool,
    /// text and choices are strings.
    /// </summary>
    public interface IParameter
    {
        dynamic Value { get; set; }
        bool Valid { get; }
        bool Enabled { get; }
        bool Visible { get; }
        Constraints Constraints { get; }
        /// <summary>
        /// The values a choice parameter takes; empty for other kinds.
        /// </summary>
        string[] Choices { get; }
        decimal GetValueAsDecimal();
        double GetValueAsDouble();
        /// <summary>
        /// Raised when the value or the validity changes.
        /// </summary>
        event EventHandler<ParameterChangedEventArgs> ParameterChanged;
    }
}
