using System.Collections.Generic;
using System.Xml.Linq;

namespace Telvovel.XBF.Data
{
    /// <summary>
    /// A project with its tags, read from a project element of the data file.
    /// </summary>
    public class TagProject : Project, IProject
    {
        private readonly Repository _repository;
        private readonly XElement _element;

        internal TagProject(Repository repository, XElement element)
            : base((int)element.Attribute("id"), (string)element.Attribute("name"))
        {
            _repository = repository;
            _element = element;
            Tags = new Dictionary<string, RulesTag>();
            foreach (XElement tagElement in element.Elements("tag"))
            {
                RulesTag tag = new RulesTag(repository, this, tagElement, "");
                Tags.Add(tag.Key, tag);
            }
        }

        /// <summary>
        /// The project's tags, keyed by tag Key.
        /// </summary>
        public Dictionary<string, RulesTag> Tags { get; private set; }

        /// <summary>
        /// Writes all tags of the project to the data file.
        /// </summary>
        public void Save()
        {
            _repository.Save(Tags.Values);
        }

        /// <summary>
        /// Adds a new tag named newName with the builder, part number and current values of tag.
        /// </summary>
        public void TagCopy(ITag tag, string newName, bool refreshTagsInTree)
        {
            RulesTag source = (RulesTag)tag;
            Add(new XElement("tag",
                    new XAttribute("id", _repository.NextTagID()),
                    new XAttribute("name", newName),
                    new XAttribute("pdsg", source.PDSG),
                    new XAttribute("partNumber", source.PartNumber),
                    source.ValueElements()),
                source.SessionID);
        }

        /// <summary>
        /// Removes the tag from the project and from the store's document (written by the next save).
        /// </summary>
        public void TagDelete(ITag tag)
        {
            RulesTag rulesTag = (RulesTag)tag;
            Tags.Remove(rulesTag.Key);
            rulesTag.Element.Remove();
            _repository.OnTagRemoved(rulesTag);
        }

        /// <summary>
        /// Adds a new tag element to the project and the document, and raises TagAdded.
        /// </summary>
        internal RulesTag Add(XElement element, string sessionID)
        {
            _element.Add(element);
            RulesTag tag = new RulesTag(_repository, this, element, sessionID) { IsDirty = true };
            Tags.Add(tag.Key, tag);
            _repository.OnTagAdded(tag);
            return tag;
        }
    }
}
