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
    [XmlRootAttribute("tagGridInfo", IsNullable=false)]
    public partial class TagGridInfo
    {
        private TGI_Product[] _productsArray;

        private TGI_PropertyMap[] _propertyMaps;

        private bool _isInitialized;

        private Dictionary<string, TGI_Product> _products = new Dictionary<string, TGI_Product>();

        private Dictionary<string, string> _propertyParamMappings = new Dictionary<string, string>();

        /// <remarks/>
        [XmlElementAttribute("product")]
        public TGI_Product[] ProductsArray
        {
            get
            {
                return this._productsArray;
            }
            set
            {
                this._productsArray = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("propertyMap")]
        public TGI_PropertyMap[] PropertyMaps
        {
            get
            {
                return this._propertyMaps;
            }
            set
            {
                this._propertyMaps = value;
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

        /// <summary>
        /// Products keyed by display name; filled by Initialize.
        /// </summary>
        [XmlIgnoreAttribute()]
        public Dictionary<string, TGI_Product> Products
        {
            get
            {
                return this._products;
            }
        }

        /// <summary>
        /// Property name -> parameter full name, for the builder's tags; filled by Initialize.
        /// </summary>
        [XmlIgnoreAttribute()]
        public Dictionary<string, string> PropertyParamMappings
        {
            get
            {
                return this._propertyParamMappings;
            }
        }

        /// <summary>
        /// Builds the lookups of the products and of everything below them.
        /// </summary>
        internal void Initialize()
        {
            this._products.Clear();
            foreach (TGI_Product product in this._productsArray)
            {
                product.Initialize();
                this._products.Add(product.DisplayName, product);
            }
            this._propertyParamMappings.Clear();
            foreach (TGI_PropertyMap propertyMap in this._propertyMaps ?? new TGI_PropertyMap[0])
            {
                this._propertyParamMappings.Add(propertyMap.PropertyName, propertyMap.ParamFullName);
            }
            this._isInitialized = true;
        }
    }
}
