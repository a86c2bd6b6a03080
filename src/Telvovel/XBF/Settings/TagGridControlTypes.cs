using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Telvovel.XBF.Settings
{
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType=true)]
    public enum TagGridControlTypes
    {
        /// <remarks/>
        comboBox,

        /// <remarks/>
        numTextBox,

        /// <remarks/>
        status,

        /// <remarks/>
        textBox,

        /// <remarks/>
        unitNum,

        /// <remarks/>
        checkBox
    }
}
