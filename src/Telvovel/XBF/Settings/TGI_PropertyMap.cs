using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Telvovel.XBF.Settings
{
    /// <summary>
    /// Maps an IGridTag property name to a parameter full name for the whole builder.
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true)]
    public partial class TGI_PropertyMap
    {
        private string _propertyName;

        private string _paramFullName;

        /// <remarks/>
        [XmlAttributeAttribute("propertyName")]
        public string PropertyName
        {
            get
            {
                return this._propertyName;
            }
            set
            {
                this._propertyName = value;
            }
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
