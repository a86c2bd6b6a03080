using System;

namespace Telvovel.XBF.UI.TagGrid
{
    /// <summary>
    /// A fault in one of the tag grid's XML files.
    /// </summary>
    public class XBTagGridXMLException : Exception
    {
        public XBTagGridXMLException(string message, string fileName)
            : base(message)
        {
            FileName = fileName;
        }

        public string FileName { get; private set; }
    }
}
