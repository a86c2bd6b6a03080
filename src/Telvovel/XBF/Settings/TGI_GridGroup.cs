using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Telvovel.XBF.Settings
{
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true)]
    public partial class TGI_GridGroup
    {
        private string[] _pnFilters;

        private TGI_Column[] _columnsArray;

        private TGI_Model[] _modelsArray;

        private string _displayName;

        private int _order;

        private Dictionary<string, TGI_Column> _columns = new Dictionary<string, TGI_Column>();

        private Dictionary<string, TGI_Model> _models = new Dictionary<string, TGI_Model>();

        /// <summary>
        /// Part-number patterns of the group's tags (see TGI_Model.MatchesPattern).
        /// </summary>
        [XmlElementAttribute("pnFilter")]
        public string[] PNFilters
        {
            get
            {
                return this._pnFilters;
            }
            set
            {
                this._pnFilters = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("column")]
        public TGI_Column[] ColumnsArray
        {
            get
            {
                return this._columnsArray;
            }
            set
            {
                this._columnsArray = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("model")]
        public TGI_Model[] ModelsArray
        {
            get
            {
                return this._modelsArray;
            }
            set
            {
                this._modelsArray = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute("displayName")]
        public string DisplayName
        {
            get
            {
                return this._displayName;
            }
            set
            {
                this._displayName = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute("order")]
        public int Order
        {
            get
            {
                return this._order;
            }
            set
            {
                this._order = value;
            }
        }

        /// <summary>
        /// Columns keyed by column key; filled by Initialize.
        /// </summary>
        [XmlIgnoreAttribute()]
        public Dictionary<string, TGI_Column> Columns
        {
            get
            {
                return this._columns;
            }
        }

        /// <summary>
        /// Models keyed by part-number pattern; filled by Initialize.
        /// </summary>
        [XmlIgnoreAttribute()]
        public Dictionary<string, TGI_Model> Models
        {
            get
            {
                return this._models;
            }
        }

        /// <summary>
        /// Builds the columns first, since each model copies them.
        /// </summary>
        internal void Initialize()
        {
            this._columns.Clear();
            foreach (TGI_Column column in this._columnsArray)
            {
                this._columns.Add(column.ColumnKey, column);
            }
            this._models.Clear();
            foreach (TGI_Model model in this._modelsArray)
            {
                model.Initialize(this._columns);
                this._models.Add(model.PartNumber, model);
            }
        }
    }
}
