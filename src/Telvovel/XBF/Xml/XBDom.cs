using System.Xml.Linq;

namespace Telvovel.XBF.Xml
{
    /// <summary>
    /// An XML document of the framework.
    /// </summary>
    public class XBDom : XDocument
    {
        public XBDom(XElement root)
            : base(root)
        {
        }
    }

    /// <summary>
    /// The XML document of one tag.
    /// </summary>
    public class TagXBDom : XBDom
    {
        public TagXBDom(XElement root)
            : base(root)
        {
        }
    }
}
