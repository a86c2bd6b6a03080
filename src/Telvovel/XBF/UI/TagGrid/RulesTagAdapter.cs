/*
 * Presents one rules-driven tag as a row object for a tag grid. Fifty fixed ColN properties read
 * and write rule parameters, and most other members pass straight through to the wrapped RulesTag.
 * The constructor builds a map from property name to parameter, first from the columns that name a
 * parameter and then from the extra mappings, and seeds a TagStatus from the validity of those
 * parameters. Operations that change the tag share one flag, so a guarded call made while another
 * guarded call is running returns without doing anything. After a calculate, save, validate or
 * cell write, and when the tag raises either validity event, the status is recomputed from the
 * mapped parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using XBF = Telvovel.XBF;

namespace Telvovel.XBF.UI.TagGrid
{
    /// <summary>
    /// Implements IGridTag by delegation: apart from the column table, the parameter map, the guard
    /// flag and the status, every value it exposes comes from the wrapped tag.
    /// </summary>
    class RulesTagAdapter : IGridTag
    {
        /// <summary>
        /// Maximum number of columns a RulesTagAdapter can handle
        /// </summary>
        public const int MaxNumDynamicColumns = 50;

        /// <summary>
        /// Wrapped tag, assigned in the constructor only after the null check passes, so it is
        /// non-null for the life of the adapter.
        /// </summary>
        private Telvovel.XBF.Data.RulesTag _rulesTag = null; // our RulesTag delegate
        /// <summary>
        /// Column settings keyed by column key. The constructor replaces this empty dictionary with
        /// the caller's own instance, so later changes the caller makes to that dictionary are seen
        /// here.
        /// </summary>
        private Dictionary<string, Telvovel.XBF.Settings.TGI_Column> _columns = new Dictionary<string, Telvovel.XBF.Settings.TGI_Column>();
        /// <summary>
        /// Maps a property name such as "Col3" to its rule parameter, and only non-null parameters
        /// are added. Dictionary.Add throws ArgumentException on a repeated key, so a builder
        /// mapping key equal to a column's PropertyName makes the constructor throw.
        /// </summary>
        private Dictionary<string, Telvovel.XBF.Rules.IParameter> _propNameToParamMap = new Dictionary<string, Telvovel.XBF.Rules.IParameter>();
        /// <summary>
        /// Guard shared by the Name setter, the cell setters and Calculate, Copy, Delete,
        /// OpenInDetailedView, Save and Validate, which return at once while it is true. Each of
        /// them sets it before calling into the tag and clears it in a finally block, so an
        /// exception cannot leave it set.
        /// </summary>
        private bool _isTagEventInProgress = false;
        /// <summary>
        /// Created once in the constructor and updated in place by UpdateStatus; the Status
        /// property hands out this same instance.
        /// </summary>
        private TagStatus _status;

        /// <summary>
        /// Adapter Constructor
        /// </summary>
        /// <param name="rulesTag">The RulesTag to encapsulate</param>
        /// <param name="columns">Columns for which to setup parameters</param>
        /// <param name="builderPropertyParamMappings">Other parameters that might be showing.  These are stuff that we 
        ///                         do not have columns for, but rather something we might want to 
        ///                         have the user see, e.g., in tips</param>
        public RulesTagAdapter(Telvovel.XBF.Data.RulesTag rulesTag, 
                                Dictionary<string, Telvovel.XBF.Settings.TGI_Column> columns,
                                IDictionary<string, string> builderPropertyParamMappings)
        {
            if (rulesTag == null)
                throw new System.ArgumentNullException("rulesTag");
            _rulesTag = rulesTag;
            if (columns == null)
                throw new System.ArgumentNullException("columnInfo");
            _columns = columns;

            // Get parameters
            foreach (var colInfo in from ci in _columns.Values where ci.ParamFullName.Length > 0 select new { ci.PropertyName, ci.ParamFullName })
            {
                // Only columns with a non-empty ParamFullName reach this call. AddParameter may
                // return null, and then the column gets no map entry: its ColN property reads as
                // an empty string and writes to it change nothing.
                Telvovel.XBF.Rules.IParameter param = _rulesTag.AddParameter(colInfo.ParamFullName);
                if (param != null)
                    _propNameToParamMap.Add(colInfo.PropertyName, param);
            }

            // Get parameters specified in the builderPropertyParamMappings
            foreach (KeyValuePair<string, string> kvp in builderPropertyParamMappings)
            {
                // The extra mappings are enumerated without a null check, so callers must pass a
                // dictionary, empty if there are none. Key is the property name and Value is the
                // parameter's full name, the same pair the column loop takes from each column.
                Telvovel.XBF.Rules.IParameter param = _rulesTag.AddParameter(kvp.Value);
                if (param != null)
                    _propNameToParamMap.Add(kvp.Key, param);
            }
            
            // Must come after both loops, because the initial status is computed from every mapped
            // parameter; with an empty map the visible configuration counts as valid.
            _status = new TagStatus(_rulesTag, isVisibleConfigValid());

            // Both tag-level validity events go to the same handler, which ignores the guard flag,
            // so they refresh the status even while an operation started by this adapter is still
            // running.
            _rulesTag.ConfigurationValidChanged += ValidityChanged;
            _rulesTag.PerformanceValidChanged += ValidityChanged;

        }

        /// <summary>
        /// Disposes the wrapped tag as well, so the adapter owns its lifetime.
        /// </summary>
        public void Dispose() { _rulesTag.Dispose(); }

        /// <summary>
        /// Col1 through Col50 match MaxNumDynamicColumns, one property per possible dynamic column.
        /// Each passes its own name as the map key, so a column is bound only when its PropertyName
        /// is exactly one of "Col1" to "Col50", or when a builder mapping uses that key.
        /// </summary>
        public object Col1
        {
            get { return getPropertyParamValue("Col1"); }
            set { setPropertyParamValue("Col1", value); }
        }
        public object Col2
        {
            get { return getPropertyParamValue("Col2"); }
            set { setPropertyParamValue("Col2", value); }
        }
        public object Col3
        {
            get { return getPropertyParamValue("Col3"); }
            set { setPropertyParamValue("Col3", value); }
        }
        public object Col4
        {
            get { return getPropertyParamValue("Col4"); }
            set { setPropertyParamValue("Col4", value); }
        }
        public object Col5
        {
            get { return getPropertyParamValue("Col5"); }
            set { setPropertyParamValue("Col5", value); }
        }
        public object Col6
        {
            get { return getPropertyParamValue("Col6"); }
            set { setPropertyParamValue("Col6", value); }
        }
        public object Col7
        {
            get { return getPropertyParamValue("Col7"); }
            set { setPropertyParamValue("Col7", value); }
        }
        public object Col8
        {
            get { return getPropertyParamValue("Col8"); }
            set { setPropertyParamValue("Col8", value); }
        }
        public object Col9
        {
            get { return getPropertyParamValue("Col9"); }
            set { setPropertyParamValue("Col9", value); }
        }
        public object Col10
        {
            get { return getPropertyParamValue("Col10"); }
            set { setPropertyParamValue("Col10", value); }
        }
        public object Col11
        {
            get { return getPropertyParamValue("Col11"); }
            set { setPropertyParamValue("Col11", value); }
        }
        public object Col12
        {
            get { return getPropertyParamValue("Col12"); }
            set { setPropertyParamValue("Col12", value); }
        }
        public object Col13
        {
            get { return getPropertyParamValue("Col13"); }
            set { setPropertyParamValue("Col13", value); }
        }
        public object Col14
        {
            get { return getPropertyParamValue("Col14"); }
            set { setPropertyParamValue("Col14", value); }
        }
        public object Col15
        {
            get { return getPropertyParamValue("Col15"); }
            set { setPropertyParamValue("Col15", value); }
        }
        public object Col16
        {
            get { return getPropertyParamValue("Col16"); }
            set { setPropertyParamValue("Col16", value); }
        }
        public object Col17
        {
            get { return getPropertyParamValue("Col17"); }
            set { setPropertyParamValue("Col17", value); }
        }
        public object Col18
        {
            get { return getPropertyParamValue("Col18"); }
            set { setPropertyParamValue("Col18", value); }
        }
        public object Col19
        {
            get { return getPropertyParamValue("Col19"); }
            set { setPropertyParamValue("Col19", value); }
        }
        public object Col20
        {
            get { return getPropertyParamValue("Col20"); }
            set { setPropertyParamValue("Col20", value); }
        }
        public object Col21
        {
            get { return getPropertyParamValue("Col21"); }
            set { setPropertyParamValue("Col21", value); }
        }
        public object Col22
        {
            get { return getPropertyParamValue("Col22"); }
            set { setPropertyParamValue("Col22", value); }
        }
        public object Col23
        {
            get { return getPropertyParamValue("Col23"); }
            set { setPropertyParamValue("Col23", value); }
        }
        public object Col24
        {
            get { return getPropertyParamValue("Col24"); }
            set { setPropertyParamValue("Col24", value); }
        }
        public object Col25
        {
            get { return getPropertyParamValue("Col25"); }
            set { setPropertyParamValue("Col25", value); }
        }
        public object Col26
        {
            get { return getPropertyParamValue("Col26"); }
            set { setPropertyParamValue("Col26", value); }
        }
        public object Col27
        {
            get { return getPropertyParamValue("Col27"); }
            set { setPropertyParamValue("Col27", value); }
        }
        public object Col28
        {
            get { return getPropertyParamValue("Col28"); }
            set { setPropertyParamValue("Col28", value); }
        }
        public object Col29
        {
            get { return getPropertyParamValue("Col29"); }
            set { setPropertyParamValue("Col29", value); }
        }
        public object Col30
        {
            get { return getPropertyParamValue("Col30"); }
            set { setPropertyParamValue("Col30", value); }
        }
        public object Col31
        {
            get { return getPropertyParamValue("Col31"); }
            set { setPropertyParamValue("Col31", value); }
        }
        public object Col32
        {
            get { return getPropertyParamValue("Col32"); }
            set { setPropertyParamValue("Col32", value); }
        }
        public object Col33
        {
            get { return getPropertyParamValue("Col33"); }
            set { setPropertyParamValue("Col33", value); }
        }
        public object Col34
        {
            get { return getPropertyParamValue("Col34"); }
            set { setPropertyParamValue("Col34", value); }
        }
        public object Col35
        {
            get { return getPropertyParamValue("Col35"); }
            set { setPropertyParamValue("Col35", value); }
        }
        public object Col36
        {
            get { return getPropertyParamValue("Col36"); }
            set { setPropertyParamValue("Col36", value); }
        }
        public object Col37
        {
            get { return getPropertyParamValue("Col37"); }
            set { setPropertyParamValue("Col37", value); }
        }
        public object Col38
        {
            get { return getPropertyParamValue("Col38"); }
            set { setPropertyParamValue("Col38", value); }
        }
        public object Col39
        {
            get { return getPropertyParamValue("Col39"); }
            set { setPropertyParamValue("Col39", value); }
        }
        public object Col40
        {
            get { return getPropertyParamValue("Col40"); }
            set { setPropertyParamValue("Col40", value); }
        }
        public object Col41
        {
            get { return getPropertyParamValue("Col41"); }
            set { setPropertyParamValue("Col41", value); }
        }
        public object Col42
        {
            get { return getPropertyParamValue("Col42"); }
            set { setPropertyParamValue("Col42", value); }
        }
        public object Col43
        {
            get { return getPropertyParamValue("Col43"); }
            set { setPropertyParamValue("Col43", value); }
        }
        public object Col44
        {
            get { return getPropertyParamValue("Col44"); }
            set { setPropertyParamValue("Col44", value); }
        }
        public object Col45
        {
            get { return getPropertyParamValue("Col45"); }
            set { setPropertyParamValue("Col45", value); }
        }
        public object Col46
        {
            get { return getPropertyParamValue("Col46"); }
            set { setPropertyParamValue("Col46", value); }
        }
        public object Col47
        {
            get { return getPropertyParamValue("Col47"); }
            set { setPropertyParamValue("Col47", value); }
        }
        public object Col48
        {
            get { return getPropertyParamValue("Col48"); }
            set { setPropertyParamValue("Col48", value); }
        }
        public object Col49
        {
            get { return getPropertyParamValue("Col49"); }
            set { setPropertyParamValue("Col49", value); }
        }
        public object Col50
        {
            get { return getPropertyParamValue("Col50"); }
            set { setPropertyParamValue("Col50", value); }
        }

        /// <summary>
        /// From here on the state properties read straight from the wrapped tag with no caching, so
        /// each read reflects the tag's current value.
        /// </summary>
        public XBF.Data.TagValidity ConfigurationValid
        {
            get { return _rulesTag.ConfigurationValid; }
        }

        public XBF.Xml.XBDom DOM
        {
            get { return _rulesTag.DOM; }
        }

        public int ID
        {
            get { return _rulesTag.ID; }
        }

        public bool IsDirty
        {
            get { return _rulesTag.IsDirty; }
        }

        public bool IsDisposed
        {
            get { return _rulesTag.IsDisposed; }
        }

        public bool IsInitialized
        {
            get { return _rulesTag.IsInitialized; }
        }

        public bool IsPopulated
        {
            get { return _rulesTag.IsPopulated; }
        }

        public bool IsRulesBound
        {
            get { return _rulesTag.IsRulesBound; }
        }

        public bool IsRulesValidationRequired
        {
            get { return _rulesTag.IsRulesValidationRequired; }
        }

        public DateTime LastModified
        {
            get { return _rulesTag.LastModified; }
        }

        public string Key
        {
            get { return _rulesTag.Key; }
        }

        public string Name
        {
            get { return _rulesTag.Name; }
            set 
            {
                // Renaming goes through the guard, so a rename requested while another guarded
                // operation is running is dropped without an error and the name stays unchanged.
                if (_isTagEventInProgress != true)
                {
                    _isTagEventInProgress = true;
                    try
                    {
                        _rulesTag.Name = value;
                    }
                    finally
                    {
                        _isTagEventInProgress = false;
                    }
                }
            }
        }

        public string PartNumber
        {
            get { return _rulesTag.PartNumber; }
        }

        public string PDSG
        {
            get { return _rulesTag.PDSG; }
        }

        public XBF.Data.IProject Project
        {
            get { return _rulesTag.Project; }
        }

        public XBF.Data.TagValidity PerformanceValid
        {
            get { return _rulesTag.PerformanceValid; }
        }

        public XBF.Data.Repository Repository
        {
            get { return _rulesTag.Repository; }
        }

        public string SessionID
        {
            get { return _rulesTag.SessionID; }
        }

        /// <summary>
        /// Returns the shared TagStatus. It is mutated in place rather than replaced, so anyone
        /// holding this reference sees later updates.
        /// </summary>
        public TagStatus Status
        {
            get { return _status; }
        }

        public XBF.Xml.TagXBDom TagDOM
        {
            get { return _rulesTag.TagDOM; }
        }

        public bool Valid
        {
            get { return _rulesTag.Valid; }
        }

        public string Version
        {
            get { return _rulesTag.Version; }
        }

        public XBF.XBFrameworkProxy XBFProxy
        {
            get { return _rulesTag.XBFProxy; }
        }

        /// <summary>
        /// Calculate Tag Performance
        /// Updates TagStatus
        /// </summary>
        public void Calculate()
        {
            if (_isTagEventInProgress != true)
            {
                _isTagEventInProgress = true;
                try
                {
                    _rulesTag.CalculatePerformance();
                }
                finally
                {
                    // UpdateStatus sits in the finally block, after the flag is cleared, so the
                    // status is refreshed even when CalculatePerformance throws; the exception
                    // still propagates afterwards.
                    _isTagEventInProgress = false;
                    this.UpdateStatus();
                }
            }
        }

        /// <summary>
        /// Performs Tag Copy
        /// </summary>
        /// <param name="refreshTagsInTree">indicates whether to update view</param>
        public void Copy(bool refreshTagsInTree = true)
        {
            if (_isTagEventInProgress != true)
            {
                _isTagEventInProgress = true;
                try
                {
                    // Get a unique name for the new tag.
                    string name = this.Name;
                    string newName = "";
                    // A unique name needs the project's tag list, which only TagProject exposes.
                    // For any other kind of project the loop is skipped and newName stays an empty
                    // string when it is passed to TagCopy.
                    Telvovel.XBF.Data.TagProject project = this._rulesTag.Project as Telvovel.XBF.Data.TagProject;
                    if (project != null)
                    {
                        // Candidates run "Name Copy", then "Name Copy(2)", "Name Copy(3)" and so
                        // on, with no "(1)" form. For example, with tags "Pump" and "Pump Copy"
                        // present, pass one rejects "Pump Copy" and pass two accepts "Pump
                        // Copy(2)".
                        int count = 0;
                        bool unique = false;
                        do
                        {
                            ++count;
                            if (count == 1)
                            {
                                newName = name + " Copy";
                            }
                            else
                            {
                                newName = name + " Copy(" + count + ")";
                            }
                            // Checks every tag in the project, this one included, using ordinal
                            // case-sensitive string equality, so an existing "pump copy" does not
                            // block "Pump Copy".
                            unique = !(from t in project.Tags.Values where t.Name == newName select t).Any();
                        }
                        while (!unique);
                    }

                    // The copy is made by the project, not by the tag, and refreshTagsInTree is
                    // passed through unchanged. The status of this adapter is not recomputed
                    // afterwards.
                    this._rulesTag.Project.TagCopy(this._rulesTag, newName, refreshTagsInTree);
                }
                finally
                {
                    _isTagEventInProgress = false;
                }
            }
        }

        /// <summary>
        /// Deletes this tag from the project
        /// </summary>
        public void Delete()
        {
            // Deletion is also delegated to the project. Unlike Save and Calculate, this does not
            // recompute the status afterwards.
            if (_isTagEventInProgress != true)
            {
                _isTagEventInProgress = true;
                try
                {
                    this._rulesTag.Project.TagDelete(this._rulesTag);
                }
                finally
                {
                    _isTagEventInProgress = false;
                }
            }
        }

        /// <summary>
        /// Gets the Column Information for a specific column
        /// </summary>
        /// <param name="columnKey">Column Key</param>
        /// <returns>ColumnInfo instance</returns>
        public Telvovel.XBF.Settings.TGI_Column GetColumnInfo(string columnKey)
        {
            // Returns null instead of throwing when the key is unknown.
            if(_columns.ContainsKey(columnKey))
            {
                return _columns[columnKey];
            }
            return null;
        }

        /// <summary>
        /// Gets the Parameter Associated to a specific Column Key
        /// </summary>
        /// <param name="columnKey">Column Key</param>
        /// <returns>IParameter instance</returns>
        public XBF.Rules.IParameter GetParamFromColumnKey(string columnKey)
        {
            // Two-step lookup: from the column key to the column's PropertyName, then from
            // PropertyName to the parameter. The result is null when the key is unknown, when the
            // column had an empty ParamFullName, or when AddParameter returned null for it.
            if(_columns.ContainsKey(columnKey))
            {
                string prop = _columns[columnKey].PropertyName;
                if (_propNameToParamMap.ContainsKey(prop))
                {
                    return _propNameToParamMap[prop];
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Opens Tag in a new Detail View Window
        /// </summary>
        public void OpenInDetailedView()
        {
            // Guarded like the other operations, so it does nothing if it is called while one of
            // them is running.
            if (_isTagEventInProgress != true)
            {
                _isTagEventInProgress = true;
                try
                {
                    _rulesTag.OpenInDetailedView();
                }
                finally
                {
                    _isTagEventInProgress = false;
                }
            }
        }

        /// <summary>
        /// Refreshes tag instance retrieving new values for all properties from DB
        /// </summary>
        /// <param name="tag">XML TagXBDom returned from DB</param>
        public void Refresh(System.Xml.Linq.XElement tag)
        {
            // Refresh, Retrieve and Update bypass the guard and do not recompute the status. Any
            // status change after them comes only through the tag's validity events.
            _rulesTag.Refresh(tag);
        }
        
        /// <summary>
        /// Refreshes tag instance retrieving new values for all properties from DB
        /// </summary>
        /// <param name="tagXML">XML TagXBDom returned from DB</param>
        public void Refresh(string tagXML)
        {
            _rulesTag.Refresh(tagXML);
        }

        /// <summary>
        /// Performs Tag Retrieve from DB
        /// </summary>
        public void Retrieve()
        {
            _rulesTag.Retrieve();
        }

        /// <summary>
        /// Performs Tag Save
        /// Updates TagStatus
        /// </summary>
        public void Save()
        {
            if (_isTagEventInProgress != true)
            {
                _isTagEventInProgress = true;
                try
                {
                    _rulesTag.Save();
                }
                finally
                {
                    // As in Calculate, the status is refreshed after the flag is cleared and
                    // before any exception from Save propagates.
                    _isTagEventInProgress = false;
                    this.UpdateStatus();
                }
            }
        }

        /// <summary>
        /// Performs Tag Update
        /// </summary>
        public void Update()
        {
            _rulesTag.Update();
        }

        /// <summary>
        /// Updates TagStatus
        /// </summary>
        public void UpdateStatus()
        {
            // Passes only the validity of the mapped parameters; the rest of what TagStatus
            // reports depends on its own code and on the tag it was given at construction.
            this.Status.UpdateStatus(this.isVisibleConfigValid());
        }

        /// <summary>
        /// Validates the Rules of the tag
        /// </summary>
        public void Validate()
        {
            if (_isTagEventInProgress != true)
            {
                _isTagEventInProgress = true;
                try
                {
                    // The inner try catches every exception from BindRules, so binding failures do
                    // not propagate to the caller. The message and stack trace are shown in a
                    // message box, and the outer finally still clears the flag and updates the
                    // status.
                    try
                    {
                        _rulesTag.BindRules();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message + "\n" + ex.StackTrace);
                    }
                }
                finally
                {
                    _isTagEventInProgress = false;
                    this.UpdateStatus();
                }
            }
        }


        #region IXBPMTEvents
        public event EventHandler<XBF.Data.PMTObjectRetrievedEventArgs> Retrieved;
        public event EventHandler<XBF.Data.PMTObjectSavedEventArgs> Saved;
        public event EventHandler<XBF.Data.PMTObjectUpdatedEventArgs> Updated;
        #endregion IXBPMTEvents

        /// <summary>
        /// Gets the property's parameter value
        /// </summary>
        /// <param name="propName">Property Name</param>
        /// <returns>Parameter value</returns>
        private object getPropertyParamValue(string propName)
        {
            // An unmapped property and a null map entry both give an empty string rather than
            // null, so an unbound column reads as blank.
            if (_propNameToParamMap.ContainsKey(propName))
            {
                Telvovel.XBF.Rules.IParameter param = _propNameToParamMap[propName];
                if (param != null)
                {
                    return param.Value;
                }
                return "";
            }
            return "";
        }

        /// <summary>
        /// Verifies if all parameter validities are valid
        /// </summary>
        /// <returns>true if all parameter validities are valid; otherwise false</returns>
        private bool isVisibleConfigValid()
        {
            // True when no mapped parameter, whether from a column or from a builder mapping, has
            // Valid set to false, and true for an empty map. For example, with Col1 valid and Col2
            // invalid it returns false.
            return !(from p in _propNameToParamMap.Values where !p.Valid select p).Any();
        }

        /// <summary>
        /// Sets the property's parameter value
        /// </summary>
        /// <param name="propName">Property Name</param>
        /// <param name="value">Parameter value</param>
        private void setPropertyParamValue(string propName, object value)
        {
            // A write that arrives while a guarded operation is running is dropped, and the status
            // is not updated for it. A write to a property with no mapped parameter changes
            // nothing, but the finally block still refreshes the status.
            if (_isTagEventInProgress != true)
            {
                _isTagEventInProgress = true;
                try
                {
                    if (_propNameToParamMap.ContainsKey(propName))
                    {
                        Telvovel.XBF.Rules.IParameter param = _propNameToParamMap[propName];
                        if (param != null)
                        {
                            param.Value = value;
                        }
                    }
                }
                finally
                {
                    _isTagEventInProgress = false;
                    this.UpdateStatus();
                }
            }
        }

        /// <summary>
        /// Subscribed in the constructor to both ConfigurationValidChanged and
        /// PerformanceValidChanged. Sender and event arguments are ignored, and the status is
        /// recomputed the same way for either event.
        /// </summary>
        private void ValidityChanged(object sender, EventArgs e)
        {
            this.UpdateStatus();
        }
    }
}
