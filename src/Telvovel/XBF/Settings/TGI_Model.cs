using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Telvovel.XBF.Settings
{
    /// <summary>
    /// The column-to-parameter map of the tags whose part number matches a pattern.
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true)]
    public partial class TGI_Model
    {
        private TGI_ColumnMap[] _columnMaps;

        private string _partNumber;

        private Dictionary<string, TGI_Column> _columns = new Dictionary<string, TGI_Column>();

        /// <remarks/>
        [XmlElementAttribute("columnMap")]
        public TGI_ColumnMap[] ColumnMaps
        {
            get
            {
                return this._columnMaps;
            }
            set
            {
                this._columnMaps = value;
            }
        }

        /// <summary>
        /// Part-number pattern (see MatchesPattern).
        /// </summary>
        [XmlAttributeAttribute("partNumber")]
        public string PartNumber
        {
            get
            {
                return this._partNumber;
            }
            set
            {
                this._partNumber = value;
            }
        }

        /// <summary>
        /// Every column of the group keyed by column key, each a copy with this model's
        /// ParamFullName ("" where it maps none); filled by Initialize.
        /// </summary>
        [XmlIgnoreAttribute()]
        public Dictionary<string, TGI_Column> Columns
        {
            get
            {
                return this._columns;
            }
        }

        /// <remarks/>
        public bool MatchesPartNumber(string pn)
        {
            return MatchesPattern(this._partNumber, pn);
        }

        /// <summary>
        /// A pattern matches a part number equal to it or, when it ends in '*', one that starts
        /// with what comes before the '*'.
        /// </summary>
        internal static bool MatchesPattern(string pattern, string partNumber)
        {
            if (pattern.EndsWith("*", StringComparison.Ordinal))
                return partNumber.StartsWith(pattern.Substring(0, pattern.Length - 1), StringComparison.Ordinal);
            return partNumber == pattern;
        }

        /// <remarks />
        internal void Initialize(Dictionary<string, TGI_Column> groupColumns)
        {
            Dictionary<string, string> paramFullNames = new Dictionary<string, string>();
            foreach (TGI_ColumnMap columnMap in this._columnMaps ?? new TGI_ColumnMap[0])
            {
                columnMap.Initialize();
                paramFullNames.Add(columnMap.ColumnKey, columnMap.ParamFullName);
            }

            this._columns.Clear();
            foreach (TGI_Column column in groupColumns.Values)
            {
                TGI_Column copy = column.Copy();
                string paramFullName;
                copy.ParamFullName = paramFullNames.TryGetValue(column.ColumnKey, out paramFullName) ? paramFullName : "";
                this._columns.Add(copy.ColumnKey, copy);
            }
        }
    }
}
