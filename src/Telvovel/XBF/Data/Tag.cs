using System;
using System.Xml.Linq;

namespace Telvovel.XBF.Data
{
    /// <summary>
    /// A tag of a project: its identity, name and state. A tag as loaded or created is not
    /// rules-bound, needs validation, and both validities require calculation.
    /// </summary>
    public abstract class Tag : XBObject, ITag
    {
        private string _name;

        protected Tag(IProject project, XElement element)
        {
            Project = project;
            ID = (int)element.Attribute("id");
            _name = (string)element.Attribute("name");
            PDSG = (string)element.Attribute("pdsg");
            PartNumber = (string)element.Attribute("partNumber");
            LastModified = DateTime.Now;
            IsRulesValidationRequired = true;
            ConfigurationValid = TagValidity.RequireCalculation;
            PerformanceValid = TagValidity.RequireCalculation;
        }

        public IProject Project { get; private set; }

        public int ID { get; private set; }

        public string Key { get { return "Tag:" + ID; } }

        public string PDSG { get; private set; }

        public string PartNumber { get; private set; }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                Changed();
            }
        }

        /// <summary>
        /// True from a change until the save.
        /// </summary>
        public bool IsDirty { get; internal set; }

        public DateTime LastModified { get; private set; }

        public bool IsRulesBound { get; internal set; }

        public bool IsRulesValidationRequired { get; internal set; }

        public TagValidity ConfigurationValid { get; protected set; }

        public TagValidity PerformanceValid { get; protected set; }

        public abstract void Save();

        protected void Changed()
        {
            IsDirty = true;
            LastModified = DateTime.Now;
        }
    }
}
