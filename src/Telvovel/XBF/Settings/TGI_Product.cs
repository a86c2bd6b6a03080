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
    public partial class TGI_Product
    {
        private TGI_GridGroup[] _gridGroupsArray;

        private string _displayName;

        private int _order;

        private Dictionary<string, TGI_GridGroup> _gridGroups = new Dictionary<string, TGI_GridGroup>();

        /// <remarks/>
        [XmlElementAttribute("gridGroup")]
        public TGI_GridGroup[] GridGroupsArray
        {
            get
            {
                return this._gridGroupsArray;
            }
            set
            {
                this._gridGroupsArray = value;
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
        /// Grid groups keyed by display name; filled by Initialize.
        /// </summary>
        [XmlIgnoreAttribute()]
        public Dictionary<string, TGI_GridGroup> GridGroups
        {
            get
            {
                return this._gridGroups;
            }
        }

        /// <remarks />
        internal void Initialize()
        {
            this._gridGroups.Clear();
            foreach (TGI_GridGroup gridGroup in this._gridGroupsArray)
            {
                gridGroup.Initialize();
                this._gridGroups.Add(gridGroup.DisplayName, gridGroup);
            }
        }
    }
}
