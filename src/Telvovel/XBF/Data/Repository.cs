using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Telvovel.XBF.Settings;
using Unit32;

namespace Telvovel.XBF.Data
{
    /// <summary>
    /// The store of builders, projects and tags: the data file Repository.xml beside the assembly,
    /// read when Instance is first used and written by the saves.
    /// </summary>
    public class Repository : XBObject
    {
        internal const string DataFile = "Repository.xml";

        private static Repository _instance;

        private readonly string _fileName;
        private readonly XDocument _document;

        private Repository(string fileName)
        {
            _fileName = fileName;
            _document = XDocument.Load(fileName);
            XElement root = _document.Root;
            Info = new RepositoryInfo((UnitOfMeasure)Enum.Parse(typeof(UnitOfMeasure), (string)root.Attribute("unitOfMeasure")));
            Builders = root.Elements("builder").ToDictionary(b => (string)b.Attribute("pdsg"));
            Projects = new Dictionary<string, IProject>();
            foreach (XElement element in root.Elements("project"))
            {
                TagProject project = new TagProject(this, element);
                Projects.Add(Project.GetKey(project.ID), project);
            }
        }

        /// <summary>
        /// The repository, loaded on first use; null when the data file can't be read.
        /// </summary>
        public static Repository Instance
        {
            get
            {
                if (_instance == null)
                {
                    try
                    {
                        _instance = new Repository(Path.Combine(GridInfo.BinPath, DataFile));
                    }
                    catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is XmlException)
                    {
                        return null;
                    }
                }
                return _instance;
            }
        }

        public static bool IsInstance
        {
            get { return _instance != null; }
        }

        public RepositoryInfo Info { get; private set; }

        /// <summary>
        /// The projects, keyed by Project.GetKey(id).
        /// </summary>
        public Dictionary<string, IProject> Projects { get; private set; }

        /// <summary>
        /// The builder elements of the data file, keyed by PDSG.
        /// </summary>
        internal Dictionary<string, XElement> Builders { get; private set; }

        public event EventHandler<TagEventArgs> TagAdded;
        public event EventHandler<TagEventArgs> TagRemoved;

        public List<BuilderInfo> GetTagGridEnabledBuilders()
        {
            return (from b in Builders.Values
                    where (bool)b.Attribute("tagGridEnabled")
                    select new BuilderInfo((string)b.Attribute("pdsg"), (string)b.Attribute("name"), GridInfo.BinPath)).ToList();
        }

        /// <summary>
        /// The project's tags of the builder whose part number matches one of the filters.
        /// </summary>
        public IEnumerable<RulesTag> GetRulesTags(int projectID, string projectName, string pdsg, IEnumerable<string> pnFilters)
        {
            IProject project;
            if (!Projects.TryGetValue(Project.GetKey(projectID), out project))
            {
                return new List<RulesTag>();
            }
            return (from t in ((TagProject)project).Tags.Values
                    where t.PDSG == pdsg && pnFilters.Any(f => TGI_Model.MatchesPattern(f, t.PartNumber))
                    select t).ToList();
        }

        /// <summary>
        /// A new tag in the project with the builder's new-tag part number and parameter defaults.
        /// </summary>
        public RulesTag TagNewToBuilder(string pdsg, int projectID, string name, string sessionID)
        {
            TagProject project = (TagProject)Projects[Project.GetKey(projectID)];
            return project.Add(new XElement("tag",
                    new XAttribute("id", NextTagID()),
                    new XAttribute("name", name),
                    new XAttribute("pdsg", pdsg),
                    new XAttribute("partNumber", (string)Builders[pdsg].Attribute("newPartNumber"))),
                sessionID);
        }

        /// <summary>
        /// Writes every tag's name and values to the data file.
        /// </summary>
        public void Save()
        {
            Save(Projects.Values.OfType<TagProject>().SelectMany(p => p.Tags.Values));
        }

        public override void Dispose()
        {
            base.Dispose();
            _instance = null;
        }

        /// <summary>
        /// Puts the tags into the document, writes the data file, and marks the tags saved.
        /// </summary>
        internal void Save(IEnumerable<RulesTag> tags)
        {
            List<RulesTag> list = tags.ToList();
            foreach (RulesTag tag in list)
            {
                tag.Update();
            }
            _document.Save(_fileName);
            foreach (RulesTag tag in list)
            {
                tag.IsDirty = false;
            }
        }

        /// <summary>
        /// One more than the highest tag ID in the store.
        /// </summary>
        internal int NextTagID()
        {
            return _document.Root.Elements("project").Elements("tag").Select(t => (int)t.Attribute("id")).DefaultIfEmpty(0).Max() + 1;
        }

        internal void OnTagAdded(RulesTag tag)
        {
            TagAdded?.Invoke(this, new TagEventArgs(tag));
        }

        internal void OnTagRemoved(RulesTag tag)
        {
            TagRemoved?.Invoke(this, new TagEventArgs(tag));
        }
    }
}
