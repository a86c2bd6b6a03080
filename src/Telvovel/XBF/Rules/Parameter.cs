/*
 * Holds one tag parameter's value in the type its definition's kind gives, converting each value
 * through convert. The constructor and Load take the tag's value text, falling back to the
 * definition's default when the tag has none. Setting Value calls the owner's callback and then
 * raises ParameterChanged, while Load and SetValid raise only the event. Limits, choices, enabled
 * and visible are read once from the definition.
 */
using System;
using System.Globalization;
using System.Xml.Linq;

namespace Telvovel.XBF.Rules
{
    /// <summary>
    /// A tag's parameter, defined by a parameter element of its builder: kind (number, text, flag
    /// or choice), default, limits, choices, enabled and visible.
    /// </summary>
    public class Parameter : IParameter
    {
        private readonly string _kind;
        private readonly string _default;
        private readonly Action _valueChanged;
        private object _value;

        /// <param name="value">The tag's value text, or null for the default.</param>
        /// <param name="valueChanged">Called when Value is set.</param>
        internal Parameter(XElement definition, string value, Action valueChanged)
        {
            _kind = (string)definition.Attribute("kind");
            _default = (string)definition.Attribute("default") ?? "";
            _valueChanged = valueChanged;
            // The choices attribute is split on '|', so "A|B|C" gives three entries; other kinds
            // get an empty array.
            Choices = _kind == "choice" ? ((string)definition.Attribute("choices")).Split('|') : new string[0];
            // A missing min or max reads as 0, so a definition with only max="10" gives limits 0
            // to 10.
            Constraints = new Constraints((double?)definition.Attribute("min") ?? 0, (double?)definition.Attribute("max") ?? 0);
            Enabled = (bool?)definition.Attribute("enabled") ?? true;
            Visible = (bool?)definition.Attribute("visible") ?? true;
            Valid = true;
            // The text is converted by kind with invariant culture, so "2.5" becomes the double
            // 2.5 for a number parameter.
            _value = convert(value ?? _default);
        }

        public dynamic Value
        {
            get { return _value; }
            set
            {
                // Casting to object binds convert statically instead of through the dynamic value;
                // setting 3 on a number parameter stores the double 3.0.
                _value = convert((object)value);
                // The owner's callback runs before listeners are notified, so ParameterChanged
                // handlers see the tag already marked as changed.
                _valueChanged();
                onParameterChanged();
            }
        }

        public bool Valid { get; private set; }

        public bool Enabled { get; private set; }

        public bool Visible { get; private set; }

        public Constraints Constraints { get; private set; }

        public string[] Choices { get; private set; }

        public event EventHandler<ParameterChangedEventArgs> ParameterChanged;

        public decimal GetValueAsDecimal()
        {
            // A flag converts true to 1 and false to 0; text and choice values must be numeric
            // text.
            return Convert.ToDecimal(_value, CultureInfo.InvariantCulture);
        }

        public double GetValueAsDouble()
        {
            return Convert.ToDouble(_value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Takes the value from its text (the default when null) as loaded, not as a change.
        /// </summary>
        internal void Load(string value)
        {
            _value = convert(value ?? _default);
            // Skips the owner's callback, so reloading from the store doesn't mark the tag dirty.
            onParameterChanged();
        }

        internal void SetValid(bool valid)
        {
            // The event is raised only when validity flips; setting the same value again stays
            // silent.
            if (Valid != valid)
            {
                Valid = valid;
                onParameterChanged();
            }
        }

        private object convert(object value)
        {
            switch (_kind)
            {
                case "number":
                    return Convert.ToDouble(value, CultureInfo.InvariantCulture);
                case "flag":
                    return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                // Choice parameters and any unknown kind are stored as strings.
                default:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        private void onParameterChanged()
        {
            ParameterChanged?.Invoke(this, new ParameterChangedEventArgs());
        }
    }
}
