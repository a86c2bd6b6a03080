using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Telvovel.XBF.Rules;
using Telvovel.XBF.Xml;

namespace Telvovel.XBF.Data
{
    /// <summary>
    /// A tag with one Parameter per parameter its builder defines. Rules validation, performance
    /// calculation and the detailed view are handed to the host framework (XBFProxy).
    /// </summary>
    public class RulesTag : Tag
    {
        private static readonly XBFrameworkProxy _proxy = new XBFrameworkProxy();

        internal RulesTag(Repository repository, TagProject project, XElement element, string sessionID)
            : base(project, element)
        {
            Repository = repository;
            SessionID = sessionID;
            Element = element;
            Parameters = new Dictionary<string, Parameter>();
            foreach (XElement definition in repository.Builders[PDSG].Elements("parameter"))
            {
                string fullName = (string)definition.Attribute("fullName");
                Parameters.Add(fullName, new Parameter(definition, valueText(element, fullName), parameterValueChanged));
            }
        }

        public Repository Repository { get; private set; }

        public string SessionID { get; private set; }

        public string Version { get { return typeof(RulesTag).Assembly.GetName().Version.ToString(); } }

        public bool IsPopulated { get { return true; } }

        public bool Valid { get { return ConfigurationValid == TagValidity.Valid && PerformanceValid == TagValidity.Valid; } }

        public XBFrameworkProxy XBFProxy { get { return _proxy; } }

        public XBDom DOM { get { return new XBDom(new XElement(Element)); } }

        public TagXBDom TagDOM { get { return new TagXBDom(new XElement(Element)); } }

        public event EventHandler ConfigurationValidChanged;
        public event EventHandler PerformanceValidChanged;

        /// <summary>
        /// The tag's element in the store's document.
        /// </summary>
        internal XElement Element { get; private set; }

        /// <summary>
        /// The tag's parameters, keyed by full name.
        /// </summary>
        internal Dictionary<string, Parameter> Parameters { get; private set; }

        /// <summary>
        /// The tag's parameter of that full name, or null when its builder doesn't define it.
        /// </summary>
        public IParameter AddParameter(string fullName)
        {
            Parameter parameter;
            Parameters.TryGetValue(fullName, out parameter);
            return parameter;
        }

        public void BindRules()
        {
            XBFProxy.BindRules(this);
        }

        public void CalculatePerformance()
        {
            XBFProxy.CalculatePerformance(this);
        }

        public void OpenInDetailedView()
        {
            XBFProxy.OpenInDetailedView(this);
        }

        /// <summary>
        /// Writes the tag's name and values to the data file.
        /// </summary>
        public override void Save()
        {
            Repository.Save(new[] { this });
        }

        /// <summary>
        /// Takes the name and values again from the store.
        /// </summary>
        public void Retrieve()
        {
            Refresh(Element);
        }

        /// <summary>
        /// Puts the current name and values into the store's document, without writing the file.
        /// </summary>
        public void Update()
        {
            Element.SetAttributeValue("name", Name);
            Element.Elements("value").Remove();
            Element.Add(ValueElements());
        }

        /// <summary>
        /// Takes the name and values (default where missing) from tag XML of the data file's form.
        /// The tag is then as loaded: not dirty, not rules-bound, and needs validation.
        /// </summary>
        public void Refresh(XElement tag)
        {
            Name = (string)tag.Attribute("name");
            foreach (KeyValuePair<string, Parameter> kvp in Parameters)
            {
                kvp.Value.Load(valueText(tag, kvp.Key));
            }
            IsDirty = false;
            IsRulesBound = false;
            IsRulesValidationRequired = true;
            SetConfigurationValid(TagValidity.RequireCalculation);
            SetPerformanceValid(TagValidity.RequireCalculation);
        }

        public void Refresh(string tagXML)
        {
            Refresh(XElement.Parse(tagXML));
        }

        /// <summary>
        /// The current values as value elements of the data file.
        /// </summary>
        internal IEnumerable<XElement> ValueElements()
        {
            return Parameters.Select(kvp => new XElement("value", new XAttribute("name", kvp.Key), (object)kvp.Value.Value)).ToList();
        }

        internal void SetConfigurationValid(TagValidity validity)
        {
            ConfigurationValid = validity;
            ConfigurationValidChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void SetPerformanceValid(TagValidity validity)
        {
            PerformanceValid = validity;
            PerformanceValidChanged?.Invoke(this, EventArgs.Empty);
        }

        private void parameterValueChanged()
        {
            Changed();
            IsRulesValidationRequired = true;
            SetPerformanceValid(TagValidity.RequireCalculation);
        }

        private static string valueText(XElement tag, string fullName)
        {
            return (string)tag.Elements("value").FirstOrDefault(v => (string)v.Attribute("name") == fullName);
        }
    }
}
