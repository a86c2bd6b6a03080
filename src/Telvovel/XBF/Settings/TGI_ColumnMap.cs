using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Telvovel.XBF.Settings
{
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true)]
    public partial class TGI_ColumnMap
    {
        private string _columnKey;

        private bool _isInitialized;

        private string _paramFullName;

        /// <remarks/>
        [XmlAttributeAttribute("columnKey")]
        public string ColumnKey
        {
            get
            {
                return this._columnKey;
            }
            set
            {
                this._columnKey = value;
            }
        }

        /// <remarks/>
        public bool IsInitialized
        {
            get
            {
                return this._isInitialized;
            }
        }

        /// <remarks />
        internal void Initialize()
        {
            this._isInitialized = true;
        }

        /// <remarks/>
        [XmlAttributeAttribute("paramFullName")]
        public string ParamFullName
        {
            get
            {
                return this._paramFullName;
            }
            set
            {
                this._paramFullName = value;
            }
        }
    }
}
