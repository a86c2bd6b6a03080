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
    public partial class TGI_Column
    {
        private string _columnKey;

        private string _displayName;

        private string _propertyName;

        private TagGridControlTypes _controlType;

        private int _order;

        private bool _visible;

        private bool _frozen;

        private bool _readOnly;

        private bool _allowDecimal;

        private Unit32.UnitCnv _units;

        private string _formatEnglish;

        private string _formatMetric;

        private string _paramFullName = "";

        public TGI_Column()
        {
            this._visible = true;
            this._frozen = false;
            this._readOnly = false;
            this._allowDecimal = true;
            this._units = Unit32.UnitCnv.NO_CONV;
        }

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

        /// <summary>
        /// Same as ColumnKey: the grid column's Name.
        /// </summary>
        public string Key
        {
            get
            {
                return this._columnKey;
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

        /// <summary>
        /// The IGridTag property the column binds to: Name, or one of Col1..Col50.
        /// </summary>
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
        [XmlAttributeAttribute("controlType")]
        public TagGridControlTypes ControlType
        {
            get
            {
                return this._controlType;
            }
            set
            {
                this._controlType = value;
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

        /// <remarks/>
        [XmlAttributeAttribute("visible")]
        [DefaultValueAttribute(true)]
        public bool Visible
        {
            get
            {
                return this._visible;
            }
            set
            {
                this._visible = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute("frozen")]
        [DefaultValueAttribute(false)]
        public bool Frozen
        {
            get
            {
                return this._frozen;
            }
            set
            {
                this._frozen = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute("readOnly")]
        [DefaultValueAttribute(false)]
        public bool ReadOnly
        {
            get
            {
                return this._readOnly;
            }
            set
            {
                this._readOnly = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute("allowDecimal")]
        [DefaultValueAttribute(true)]
        public bool AllowDecimal
        {
            get
            {
                return this._allowDecimal;
            }
            set
            {
                this._allowDecimal = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute("units")]
        [DefaultValueAttribute(Unit32.UnitCnv.NO_CONV)]
        public Unit32.UnitCnv Units
        {
            get
            {
                return this._units;
            }
            set
            {
                this._units = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute("formatEnglish")]
        public string FormatEnglish
        {
            get
            {
                return this._formatEnglish;
            }
            set
            {
                this._formatEnglish = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute("formatMetric")]
        public string FormatMetric
        {
            get
            {
                return this._formatMetric;
            }
            set
            {
                this._formatMetric = value;
            }
        }

        /// <summary>
        /// The parameter the column shows; set per model, "" when it maps none.
        /// </summary>
        [XmlIgnoreAttribute()]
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

        /// <summary>
        /// True when the column binds to one of Col1..Col50.
        /// </summary>
        public bool IsParameterBound
        {
            get
            {
                int n;
                return this._propertyName != null && this._propertyName.StartsWith("Col", StringComparison.Ordinal) &&
                    int.TryParse(this._propertyName.Substring(3), out n) && n >= 1 && n <= UI.TagGrid.RulesTagAdapter.MaxNumDynamicColumns && this._propertyName == "Col" + n;
            }
        }

        /// <remarks />
        internal TGI_Column Copy()
        {
            return (TGI_Column)this.MemberwiseClone();
        }
    }
}
