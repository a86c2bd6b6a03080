// Stand-in for the host framework application, which is not part of this code. It gives the
// tag grid plain rules validation, performance calculation and a detailed view.
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Telvovel.XBF.Data;
using Telvovel.XBF.Rules;

namespace Telvovel.XBF
{
    public class XBFrameworkProxy
    {
        /// <summary>
        /// Validates each parameter against its limits and choices; the configuration is valid
        /// when every parameter is.
        /// </summary>
        public void BindRules(RulesTag tag)
        {
            foreach (Parameter parameter in tag.Parameters.Values)
            {
                parameter.SetValid(isValid(parameter));
            }
            tag.IsRulesBound = true;
            tag.IsRulesValidationRequired = false;
            tag.SetConfigurationValid(tag.Parameters.Values.All(p => p.Valid) ? TagValidity.Valid : TagValidity.Invalid);
        }

        public void CalculatePerformance(RulesTag tag)
        {
            tag.SetPerformanceValid(tag.ConfigurationValid == TagValidity.Valid ? TagValidity.Valid : TagValidity.Invalid);
        }

        /// <summary>
        /// Shows the tag's name, part number and parameters in a non-modal window.
        /// </summary>
        public void OpenInDetailedView(RulesTag tag)
        {
            TextBox text = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
            text.Lines = new[] { "Name = " + tag.Name, "Part Number = " + tag.PartNumber }
                .Concat(tag.Parameters.Select(kvp => kvp.Key + " = " + Convert.ToString((object)kvp.Value.Value, CultureInfo.InvariantCulture)))
                .ToArray();
            Form form = new Form { Text = tag.Name, Width = 400, Height = 400 };
            form.Controls.Add(text);
            form.Show();
        }

        private static bool isValid(Parameter parameter)
        {
            object value = parameter.Value;
            double min = parameter.Constraints.GetMin(1);
            double max = parameter.Constraints.GetMax(1);
            if (value is double && !(min == 0 && max == 0) && ((double)value < min || (double)value > max))
            {
                return false;
            }
            return parameter.Choices.Length == 0 || parameter.Choices.Contains((string)value);
        }
    }
}
