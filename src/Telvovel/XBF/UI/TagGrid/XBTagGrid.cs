/*
 * A Windows Forms user control, exposed to COM, that shows tags from the shared Repository in an
 * editable DataGridView, filtered by project, builder (PDSG), product and grid group. Each filter
 * combo feeds a property setter that re-syncs the combo, resets the filters below it, rebuilds the
 * columns or rows and fills the next combo; rows appear only once all four filters are non-empty.
 * Rows are IGridTag adapters held in a BindingList, kept current by the repository's TagAdded and
 * TagRemoved events. Toolbar buttons run open, copy, delete, save, validate, calculate and cell
 * copy/paste over the selected or all rows, and report progress through a StatusMessager tied to
 * the status strip. Initialize must run first, because every populate method returns early until
 * IsInitialized is true; the tail of the class handles COM registration, COM click events, colors
 * and focus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;

using Unit32;

using Telvovel.XBF;
using Telvovel.XBF.Data;
using Telvovel.XBF.Settings;
using Telvovel.XBF.UI.Controls.CustomControls;
using Telvovel.XBF.Utilities;
using Telvovel.XBF.Utilities.Debug;

namespace Telvovel.XBF.UI.TagGrid {
    /// <summary>
    /// COM-visible control class; the Guid attribute repeats ClassId, and the three constants below
    /// are passed to the ComClass attribute, so each value must stay in step with the attribute
    /// that uses it.
    /// </summary>
    [ComSourceInterfaces("Telvovel.XBF.UI.TagGrid.__XBTagGrid10")]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("DD21A09C-71B4-4526-9117-BB874CF72722")]
    [Microsoft.VisualBasic.ComClass(XBTagGrid.ClassId, XBTagGrid.InterfaceId, XBTagGrid.EventsId)]
    [ComVisible(true)]
    public class XBTagGrid : UserControl, _XBTagGrid10 {

        public const string ClassId = "DD21A09C-71B4-4526-9117-BB874CF72722";
        public const string InterfaceId = "5D94E36D-9865-46DA-8EA2-FF6682B01793";
        public const string EventsId = "F043132A-89D0-4348-BD80-899BE6175F5A";

        /// <summary>
        /// Builder configuration keyed by PDSG. It is null until Initialize creates it, and
        /// IsInitialized stays false while it is null, so no combo or grid can fill before then.
        /// </summary>
        private GridInfo _gridInfo;
        private bool _isProjectSelectable;
        private bool _isPDSGSelectable;
        private int _projectID;
        private StatusMessager _status;
        /// <summary>
        /// The list currently bound as the grid's DataSource; it is replaced on each
        /// populateTagGrid. The repository event handlers add and remove items here, and the
        /// BindingList passes those changes on to the grid rows.
        /// </summary>
        private BindingList<IGridTag> _gridTags;
        /// <summary>
        /// True only while GetRulesTags runs, so TagAdded events raised during that fetch are
        /// ignored instead of adding rows a second time.
        /// </summary>
        private bool _isPopulatingGrid;
        /// <summary>
        /// Re-entrancy guard: EndEdit and CommitEdit raise grid events whose handlers call
        /// commitGridEdits again, and the flag turns those nested calls into no-ops.
        /// </summary>
        private bool _isCommittingGridEdit;
        /// <summary>
        /// True while CellValueChanged runs validation or calculation; dgvTags_CellValidating
        /// cancels validation while it is set.
        /// </summary>
        private bool _isCellValueChanging;
        /// <summary>
        /// Mirrors the Auto Validate toolbar button, whose Checked state starts true in
        /// InitializeComponent.
        /// </summary>
        private bool _autoValidate = true;
        /// <summary>
        /// Mirrors the Auto Calculate toolbar button, which also starts checked.
        /// </summary>
        private bool _autoCalculate = true;
        /// <summary>
        /// An empty string means no selection for this and the next two filters; populateTagGrid
        /// and the populate-combo methods stop on empty.
        /// </summary>
        private string _pdsg = "";
        private string _product = "";
        private string _GridGroup = "";
        /// <summary>
        /// Replaced in Initialize by an instance set to the repository's unit of measure.
        /// </summary>
        private Unit32.clsUnits _unitConverter = new Unit32.clsUnits();

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.ToolStrip tsMain;
        private System.Windows.Forms.ToolStripButton tsbProjectSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbTagCalculate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.DataGridView dgvTags;
        private System.Windows.Forms.TableLayoutPanel tlpFilters;
        private System.Windows.Forms.ComboBox cboPDSG;
        private System.Windows.Forms.Label lblPDSG;
        private System.Windows.Forms.ComboBox cboGridGroups;
        private System.Windows.Forms.Label lblGroup;
        private System.Windows.Forms.ComboBox cboProjects;
        private System.Windows.Forms.Label lblProjects;
        private System.Windows.Forms.Label lblProduct;
        private System.Windows.Forms.ComboBox cboProduct;
        private System.Windows.Forms.ToolStripButton tsbTagNew;
        private System.Windows.Forms.ToolStripButton tsbTagOpen;
        private System.Windows.Forms.ToolStripButton tsbTagCopy;
        private System.Windows.Forms.ToolStripButton tsbTagDelete;
        private System.Windows.Forms.ToolStripButton tsbValueCopy;
        private System.Windows.Forms.ToolStripButton tsbValuePaste;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton tsbProjectCalculate;
        private System.Windows.Forms.ToolStrip tsOptions;
        private System.Windows.Forms.ToolStripButton tsbAutoValidate;
        private System.Windows.Forms.ToolStripButton tsbAutoCalculate;
        private System.Windows.Forms.ToolStripButton tsbTagValidate;
        private System.Windows.Forms.ToolStripButton tsbTagValidateAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.StatusStrip ssStatus;
        private System.Windows.Forms.ToolStripStatusLabel tslStatusText;
        private System.Windows.Forms.ToolStripProgressBar tspbProgress;

        /// <summary>
        /// Routes the base DoubleClick and Click events to the COM-facing DblClick and Click events
        /// declared at the end of the class. base.Click is used because this class hides Click with
        /// its own event.
        /// </summary>
        public XBTagGrid() {
            InitializeComponent();

            this.DoubleClick += new EventHandler(InteropUserControl_DblClick);
            base.Click += new EventHandler(InteropUserControl_Click);
            this.LostFocus += new EventHandler(InteropUserControl_LostFocus);
            this.ControlAdded += new ControlEventHandler(InteropUserControl_ControlAdded);

            this.OnCreateControl();
        }

        /// <summary>
        /// Builds the tags of every row that has at least one selected cell, in ascending row
        /// order. For example, selected cells in rows 4, 2 and 4 give the tags of rows 2 and 4. The
        /// result is a new list, so rows removed while a caller loops over it do not change what
        /// the loop sees.
        /// </summary>
        internal IEnumerable<IGridTag> ActiveGridTags {
            get {
                SortedSet<int> indexes = new SortedSet<int>();
                foreach (DataGridViewCell cell in this.dgvTags.SelectedCells) {
                    indexes.Add(cell.RowIndex); // SortedSet will take care of the sort and any duplicates that may exist
                }

                List<IGridTag> activeGridTags = new List<IGridTag>();
                foreach (int index in indexes) {
                    activeGridTags.Add(getGridTag(index));
                }
                return activeGridTags;
            }
        }

        /// <summary>
        /// Needs the Repository singleton to exist and be initialized, and _gridInfo to be created
        /// and initialized; each populate method checks this first.
        /// </summary>
        public bool IsInitialized {
            get {
                return Repository.IsInstance &&
                       Repository.Instance.IsInitialized &&
                        _gridInfo != null && _gridInfo.IsInitialized;
            }
        }

        /// <summary>
        /// Setting this repopulates the builder combo, which is cleared and left without its
        /// handler when the value is false, and shows or hides the combo and its label.
        /// </summary>
        public bool IsPDSGSelectable {
            get { return _isPDSGSelectable; }
            set {
                _isPDSGSelectable = value;
                populatePDSGCombo();

                this.lblPDSG.Visible = _isPDSGSelectable;
                this.cboPDSG.Visible = _isPDSGSelectable;
            }
        }

        /// <summary>
        /// Same pattern as IsPDSGSelectable, applied to the project combo.
        /// </summary>
        public bool IsProjectSelectable {
            get { return _isProjectSelectable; }
            set {
                _isProjectSelectable = value;
                populateProjectsCombo();

                this.lblProjects.Visible = _isProjectSelectable;
                this.cboProjects.Visible = _isProjectSelectable;
            }
        }

        /// <summary>
        /// Setting a different builder selects it in the combo, or falls back to empty when it is
        /// not listed. It then clears Product, prepares that builder's grid info, rebuilds the rows
        /// and refills the product combo. Errors while preparing the info are shown and the cascade
        /// still goes on.
        /// </summary>
        public string PDSG { 
            private get { return _pdsg; } 
            set {
                if (_pdsg != value) {
                    _pdsg = value;
                    if (!syncPDSGCombo()) {
                        _pdsg = string.Empty;
                    }

                    // Clearing Product runs its own setter, which also clears GridGroup and
                    // empties the grid before this setter goes on.
                    Product = string.Empty; // reset any current product setting

                    try {
                        // Must come before populateProductsCombo, which lists products only when
                        // IsTagGridInfoInitialized is true for this builder.
                        _gridInfo.Builders[_pdsg].InitializeTagGridInfo();
                    } catch (XBTagGridXMLException ex) {
                        Telvovel.XBF.UI.Controls.CustomControls.Error.ShowMessage(ex, ex.FileName);
                    } catch (Exception ex) {
                        Telvovel.XBF.UI.Controls.CustomControls.Error.ShowMessage(ex);
                    }

                    depopulateTagGrid();
                    populateTagGrid();
                    // This may pick the first product automatically, which cascades into the group
                    // combo.
                    populateProductsCombo();
                }
            }
        }

        /// <summary>
        /// A project ID that the combo does not list falls back to 0, which leaves the grid empty
        /// because populateTagGrid stops on 0.
        /// </summary>
        public int ProjectID {
            private get { return _projectID; }
            set {
                if (_projectID != value) {
                    _projectID = value;
                    if (!syncProjectCombo()) {
                        _projectID = 0;
                    }

                    depopulateTagGrid();
                    populateTagGrid();
                }
            }
        }

        /// <summary>
        /// Changing the product clears the group, refreshes the rows and refills the group combo
        /// from the new product's groups.
        /// </summary>
        private string Product { 
            get { return _product; }
            set {
                if (_product != value) {
                    _product = value;
                    if (!syncProductCombo()) {
                        _product = string.Empty;
                    }

                    GridGroup = string.Empty; // reset any current group setting

                    depopulateTagGrid();
                    populateTagGrid();
                    populateGridGroupsCombo();
                }
            }
        }

        /// <summary>
        /// Empty when project selection is hidden or nothing is selected; it is passed to
        /// GetRulesTags and shown in status text.
        /// </summary>
        private string ProjectName {
            get {
                return this.IsProjectSelectable && this.cboProjects.SelectedIndex != -1 ?
                    ((IProject)this.cboProjects.SelectedItem).Name : "";
            }
        }

        /// <summary>
        /// The only setter that rebuilds columns, because the column set is defined per grid group;
        /// the rows are rebound afterward.
        /// </summary>
        private string GridGroup {
            get { return _GridGroup; }
            set {
                if (_GridGroup != value) {
                    _GridGroup = value;
                    depopulateTagGrid();
                    createGridColumns();
                    populateTagGrid();
                }
            }
        }

        #region public methods

        /// <summary>
        /// One-time setup is skipped when already initialized, but the two selectable flags are
        /// applied on every call, and each one repopulates its combo.
        /// </summary>
        public void Initialize(bool isProjectSelectable = false, bool isPDSGSelectable = false) {
            using (new WaitCursor()) {

                if (!IsInitialized) {

                    // Reading Instance creates the singleton; the local variable is used only for
                    // the null check and its Info.
                    Repository repository = Repository.Instance;  // just want to get it created and initialized

                    if (repository == null) {
                        throw new ApplicationException("Unable to create the Repository.");
                    }

                    _gridInfo = new GridInfo();

                    _unitConverter = new Unit32.clsUnits();   // COM object that we use to convert display names from the xml file to their associated units...i.e. "deg C" to "°C" to "C"
                    _unitConverter.CurrentUnitOfMeasure = repository.Info.UnitOfMeasure;

                    // These subscriptions are removed again in Dispose.
                    repository.TagAdded += new EventHandler<TagEventArgs>(repository_TagAdded);
                    repository.TagRemoved += new EventHandler<TagEventArgs>(repository_TagRemoved);
                    
                    // Each delegate is bound to a property setter by its accessor name, so status
                    // text and progress values go straight to the status strip label and progress
                    // bar.
                    _status = new StatusMessager(
                        (SetStatusMessage)Delegate.CreateDelegate(typeof(SetStatusMessage), tslStatusText, "set_Text"),      
                        (SetMinValue)Delegate.CreateDelegate(typeof(SetMinValue), tspbProgress, "set_Minimum"),      
                        (SetMaxValue)Delegate.CreateDelegate(typeof(SetMaxValue), tspbProgress, "set_Maximum"),      
                        (SetValue)Delegate.CreateDelegate(typeof(SetValue), tspbProgress, "set_Value"));
                    _status.Clear();
                }

                // Set only after setup, because the populate methods they call do nothing while
                // IsInitialized is false.
                IsProjectSelectable = isProjectSelectable;
                IsPDSGSelectable = isPDSGSelectable;

            }
        }

        #endregion public methods


        #region private methods

        /// <summary>
        /// The model picked is the first one, in Models.Values order, whose MatchesPartNumber
        /// accepts the tag's part number; its Columns become the adapter's column settings, and the
        /// builder supplies the property-to-parameter mappings.
        /// </summary>
        private IGridTag adaptTagToGrid(ITag tag) {
            // A tag that no model of the current group matches, or that is not a RulesTag, is not
            // shown in this grid and yields null.
            var model = _gridInfo.Builders[PDSG].TagGridInfo.Products[Product].GridGroups[GridGroup].Models.Values.Where(m => m.MatchesPartNumber(tag.PartNumber)).FirstOrDefault();
            if (model == null) { return null; }
            Dictionary<string, TGI_Column> gridSettings = model.Columns;
            IDictionary<string, string> mappings = _gridInfo.Builders[PDSG].GetPropertyParamMappings();

            IGridTag gridTag;
            switch (tag) {
                case RulesTag rt:
                    gridTag = new RulesTagAdapter(rt, gridSettings, mappings);
                    break;
                default:
                    gridTag = null;
                    break;
            }
            return gridTag;
        }

        /// <summary>
        /// Binds every cell that implements IParamBindableCell. A failing cell shows an error and
        /// the loop goes on to the rest. Runs after each DataBindingComplete and after a tag is
        /// added.
        /// </summary>
        private void bindGridCellsToParameters() {
            foreach (DataGridViewRow r in dgvTags.Rows) {
                foreach (var c in r.Cells.OfType<IParamBindableCell>()) {
                    try {
                        c.BindParameter();
                    } catch (Exception ex) {
                        Telvovel.XBF.UI.Controls.CustomControls.Error.ShowMessage(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing unless a cell is being edited. With endEditMode true the edit is ended;
        /// with false the value is committed but the cell stays in edit mode.
        /// </summary>
        private void commitGridEdits(bool endEditMode = true) {
            if (_isCommittingGridEdit) { return; }

            if (this.dgvTags.IsCurrentCellInEditMode) {
                _isCommittingGridEdit = true;
                try {
                    using(new WaitCursor()) {
                        this._status.SetStatusMessage("Committing tag edit.");
                        if (endEditMode) {
                            this.dgvTags.EndEdit();
                        } else {
                            this.dgvTags.CommitEdit(DataGridViewDataErrorContexts.Commit);
                        }
                        this._status.Clear();
                    }
                } finally {
                    _isCommittingGridEdit = false;
                }
            }
        }

        /// <summary>
        /// Clears the columns first, so with no group selected the grid has no columns at all. A
        /// frozen, read-only status column always comes first; after it come the group's configured
        /// columns in ascending Order. An unknown ControlType throws WarningException out to the
        /// GridGroup setter.
        /// </summary>
        private void createGridColumns() {
            this.dgvTags.Columns.Clear();

            if (this.GridGroup.Length == 0) { return; }

            DataGridViewColumn column;

            column = new TagStatusDGVColumn();
            column.DataPropertyName = "Status";
            column.Name = "status";
            column.HeaderText = "Status";
            column.Visible = true;
            column.Frozen = true;
            column.ReadOnly = true;
            this.dgvTags.Columns.Add(column);

            var columns = from kv in this._gridInfo.Builders[PDSG].TagGridInfo.Products[Product].GridGroups[GridGroup].Columns.Values
                          orderby kv.Order
                          select kv;
            foreach (var col in columns) {

                string units = "";

                switch (col.ControlType) {
                    case TagGridControlTypes.textBox:
                        column = new DataGridViewTextBoxColumn();
                        // Parameter-bound text columns get a cell template that can be bound to a
                        // parameter; the others get a plain text cell.
                        if (col.IsParameterBound) {
                            column.CellTemplate = new ParamDGVTextBoxCell();
                        } else {
                            column.CellTemplate = new DGVTextBoxCell();
                        }
                        break;

                    case TagGridControlTypes.numTextBox:
                        column = new ParamNumTextBoxDGVColumn(col.AllowDecimal);
                        column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                        break;

                    case TagGridControlTypes.comboBox:
                        column = new ParamMultiColumnComboBoxDGVColumn();
                        break;

                    case TagGridControlTypes.unitNum:
                        // The header gets the unit label in parentheses; for example, display name
                        // "Flow" with unit label X becomes the header "Flow (X)".
                        column = new ParamUnitNumDGVColumn(col.Units, col.FormatEnglish, col.FormatMetric);
                        Unit32.clsUnits converter = new clsUnits();
                        converter.CurrentUnitOfMeasure = Repository.Instance.Info.UnitOfMeasure;
                        units = " (" + converter.UnitLabel(col.Units, Repository.Instance.Info.UnitOfMeasure) + ")";
                        column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                        break;

                    case TagGridControlTypes.checkBox:
                        column = new DataGridViewCheckBoxColumn();
                        if (col.IsParameterBound) {
                            column.CellTemplate = new ParamDGVCheckBoxCell();
                        } else {
                            column.CellTemplate = new DataGridViewCheckBoxCell();
                        }
                        break;

                    case TagGridControlTypes.status:
                        column = new ParamTagValidityDGVColumn();
                        break;

                    default:
                        throw new System.ComponentModel.WarningException("Illegal Column ControlType '" + col.ControlType + "' specified in Tag Group '" + GridGroup + "', Column '" + col.ColumnKey + "'.");
                }

                // DataPropertyName binds the column to that property of each IGridTag row; Name is
                // the configured key.
                column.DataPropertyName = col.PropertyName;
                column.Name = col.Key;
                column.HeaderText = col.DisplayName + units;
                column.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                column.Visible = col.Visible;
                column.Frozen = col.Frozen;
                column.ReadOnly = col.ReadOnly;
                // Programmatic sort mode stops header clicks from sorting;
                // dgvTags_ColumnHeaderMouseClick selects the whole column instead.
                column.SortMode = DataGridViewColumnSortMode.Programmatic;

                this.dgvTags.Columns.Add(column);
            }
        }

        /// <summary>
        /// Throws for an index past the last row. A row whose bound item is not an IGridTag yields
        /// null.
        /// </summary>
        private IGridTag getGridTag(int rowIndex) {
            if (rowIndex > this.dgvTags.RowCount - 1) {
                throw new ArgumentOutOfRangeException("rowIndex", string.Format("Row index {0} does not exist.", rowIndex)); 
            }

            return this.dgvTags.Rows[rowIndex].DataBoundItem as IGridTag;
        }

        private IGridTag getGridTag(DataGridViewRow row) {
            if(row == null) {
                throw new ArgumentNullException("row");
            }

            return row.DataBoundItem as IGridTag;
        }

        /// <summary>
        /// Returns the existing adapter only for a non-null tag in the current project and builder
        /// whose part number some model of the current group accepts; the match within _gridTags is
        /// by Key, first hit wins.
        /// </summary>
        private IGridTag getGridTag(ITag tag) {
            if (tag == null || 
                tag.Project.ID != ProjectID || tag.PDSG != PDSG || 
                _gridInfo.Builders[PDSG].TagGridInfo.Products[Product].GridGroups[GridGroup].Models.Values.Any(model => model.MatchesPartNumber(tag.PartNumber)) == false) {
                return null;
            }
            return _gridTags.Where(gt => gt.Key == tag.Key).FirstOrDefault();
        }

        /// <summary>
        /// Opens only the first selected row's tag, the one with the lowest row index; errors are
        /// shown and the status is cleared afterward.
        /// </summary>
        private void openTagInDetailedView() {
            commitGridEdits();

            using (new DebugTimer("Open Tag in Detailed View")) {
                using (new WaitCursor()) {
                    IGridTag gt = ActiveGridTags.FirstOrDefault();
                    if (gt != null) {
                        this._status.SetStatusMessage(string.Format("Opening Tag:  {0}", gt.Name));
                        try {
                            gt.OpenInDetailedView();
                        } catch (Exception ex) {
                            Telvovel.XBF.UI.Controls.CustomControls.Error.ShowMessage(ex, string.Format("An error occurred opening tag '{0}' in the detailed view.", gt.Name));
                        }
                        this._status.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// The handler is detached while the list is rebound, so setting DataSource and
        /// SelectedIndex does not start a PDSG cascade. It is reattached only when grid info is
        /// ready; builders are listed by Name, with PDSG as the value, and a current PDSG that is
        /// not listed is cleared.
        /// </summary>
        private void populatePDSGCombo() {
            if (!IsInitialized) { return; }

            this.cboPDSG.SelectedValueChanged -= cboPDSG_SelectedValueChanged;

            this.cboPDSG.DataSource = null;

            if (!IsPDSGSelectable) { return; }

            if (_gridInfo.IsInitialized) {
                this.cboPDSG.DataSource = _gridInfo.Builders.Values.OrderBy(b => b.Name).ToList();
                this.cboPDSG.DisplayMember = "Name";
                this.cboPDSG.ValueMember = "PDSG";

                if (!syncPDSGCombo()) {
                    PDSG = "";
                }

                this.cboPDSG.SelectedValueChanged += cboPDSG_SelectedValueChanged;
            }
        }

        /// <summary>
        /// Fills the product combo for the current builder in Order sequence. When no product is
        /// chosen, the first one is selected and assigned to Product, which cascades into the group
        /// combo before the final sync.
        /// </summary>
        private void populateProductsCombo() {
            if (!IsInitialized) { return; }

            this.cboProduct.SelectedValueChanged -= cboProduct_SelectedValueChanged; // event handler

            this.cboProduct.DataSource = null;

            if (_gridInfo.IsInitialized  && _gridInfo.Builders.ContainsKey(PDSG) &&
                _gridInfo.Builders[PDSG].IsTagGridInfoInitialized) {
                this.cboProduct.DataSource = _gridInfo.Builders[PDSG].TagGridInfo.Products.Values.OrderBy(prod => prod.Order).ToList();
                this.cboProduct.DisplayMember = "displayName";
                this.cboProduct.ValueMember = "displayName";

                if(Product == string.Empty && cboProduct.Items.Count > 0) {
                    cboProduct.SelectedIndex = 0;
                    Product = cboProduct.SelectedValue.ToString();
                }

                if (!syncProductCombo()) {
                    Product = string.Empty;
                }

                this.cboProduct.SelectedValueChanged += cboProduct_SelectedValueChanged;
            }
        }

        /// <summary>
        /// Lists every repository project, with ID as the value; a current ProjectID that is not
        /// listed is reset to 0.
        /// </summary>
        private void populateProjectsCombo() {
            if (!IsInitialized) { return; }

            this.cboProjects.SelectedValueChanged -= cboProjects_SelectedValueChanged;

            this.cboProjects.DataSource = null;

            if (!IsProjectSelectable) { return; }

            this.cboProjects.DataSource = Repository.Instance.Projects.Values.ToList();
            this.cboProjects.DisplayMember = "Name";
            this.cboProjects.ValueMember = "ID";

            if (!syncProjectCombo()) {
                ProjectID = 0;
            }

            this.cboProjects.SelectedValueChanged += cboProjects_SelectedValueChanged;
        }

        /// <summary>
        /// Unlike products, no group is selected automatically, so the grid stays empty until a
        /// group is chosen from this combo.
        /// </summary>
        private void populateGridGroupsCombo() {
            if (!IsInitialized) { return; }

            this.cboGridGroups.SelectedValueChanged -= cboGridGroups_SelectedValueChanged;

            this.cboGridGroups.DataSource = null;

            if (!_gridInfo.IsInitialized || !_gridInfo.Builders.ContainsKey(PDSG) || !_gridInfo.Builders[PDSG].IsTagGridInfoInitialized) {
                return;
            }

            if (string.IsNullOrEmpty(PDSG) || string.IsNullOrEmpty(Product)) return;

            if (!_gridInfo.Builders.ContainsKey(PDSG)) return;

            if (!_gridInfo.Builders[PDSG].TagGridInfo.Products.ContainsKey(Product)) return;

            if (_gridInfo.Builders[PDSG].TagGridInfo.Products[Product].GridGroups == null) return;

            this.cboGridGroups.DataSource = _gridInfo.Builders[PDSG].TagGridInfo.Products[Product].GridGroups.Values.OrderBy(grp => grp.Order).ToList();
            this.cboGridGroups.DisplayMember = "displayName";
            this.cboGridGroups.ValueMember = "displayName";

            if (!syncGridGroupCombo()) {
                GridGroup = "";
            }

            this.cboGridGroups.SelectedValueChanged += cboGridGroups_SelectedValueChanged;
        }

        /// <summary>
        /// Cells are unbound while the rows still exist; only after that is the DataSource cleared.
        /// </summary>
        private void depopulateTagGrid() {
            using (new DebugTimer("Depopulate Tag Grid")) {
                using (new WaitCursor()) {
                    unbindGridCellsFromParameters();
                    dgvTags.DataSource = null;
                }
            }
        }


        /// <summary>
        /// Populate the tag grid with gridTags based upon the current settings
        ///     1) check for a complete config  (should never get into this function without a complete config)
        ///     2) retrieve tags with project, pdsg, and the "pn" filter criteria
        /// </summary>
        private void populateTagGrid() {
            // All four filters must be set; anything missing leaves the grid empty without a
            // message.
            if (ProjectID == 0 || PDSG == string.Empty || Product == string.Empty || GridGroup == string.Empty) { return; }

            using (new DebugTimer("Populate Tag Grid")) {
                using (new WaitCursor()) {
                    if (!_gridInfo.Builders.ContainsKey(PDSG) ||
                        !_gridInfo.Builders[PDSG].TagGridInfo.Products.ContainsKey(Product) ||
                        !_gridInfo.Builders[PDSG].TagGridInfo.Products[Product].GridGroups.ContainsKey(GridGroup)) {
                        Telvovel.XBF.UI.Controls.CustomControls.Error.ShowMessage("Unable to find Tag Group '" + GridGroup + "' info for Builder '" + PDSG + "'.");
                        return;
                    }

                    var pnSet = _gridInfo.Builders[PDSG].TagGridInfo.Products[Product].GridGroups[GridGroup].PNFilters;

                    _status.SetStatusMessage(string.Format("Retrieving tags for project '{0}', product '{1}', group '{2}'", ProjectName, Product, GridGroup));
                    IEnumerable<RulesTag> rts;
                    // The finally block resets the flag and status even when the fetch throws; the
                    // exception itself still goes up to the caller.
                    try {
                        _isPopulatingGrid = true;
                        rts = Repository.Instance.GetRulesTags(ProjectID, ProjectName, PDSG, pnSet);
                    } finally {
                        _isPopulatingGrid = false;
                        _status.Clear();
                    }

                    // Count() walks the fetched sequence once, and the loop below walks it again.
                    _status.SetMaxValue(rts.Count());
                    int count = 0;
                    //We make a list of tags so we can easily add and remove can't do that in a datagridview
                    BindingList<IGridTag> gridTags = new BindingList<IGridTag>();
                    foreach (RulesTag rt in rts) {
                        _status.SetStatusMessage(string.Format("Populating tag:  {0}", rt.Name));
                        var gridTag = adaptTagToGrid(rt);

                        gridTags.Add(gridTag);
                        _status.SetValue(++count);
                    }

                    _status.SetStatusMessage(string.Format("Displaying tags in the grid"));
                    // Automatic column generation is off, so only the columns built in
                    // createGridColumns appear.
                    dgvTags.AutoGenerateColumns = false;
                    dgvTags.DataSource = gridTags;

                    _status.SetStatusMessage(string.Format("Finished populating tags"), 5000);
                    _status.SetValue(0);

                    // Stored after binding, so repository events from then on act on the same list
                    // the grid shows.
                    _gridTags = gridTags;
                }
            }
        }

        /// <summary>
        /// Pending edits are committed first. ProjectID 0 or less does nothing; the project is
        /// looked up by Project.GetKey, and a save error is shown before the finished message.
        /// </summary>
        private void projectSave() {
            commitGridEdits();

            using (new DebugTimer("Save Project")) {
                using (new WaitCursor()) {
                    if (ProjectID <= 0) { return; }

                    IProject p = Repository.Instance.Projects[Project.GetKey(ProjectID)];

                    _status.SetStatusMessage(string.Format("Saving all tags in project:  {0}", p.Name));
                    try {
                        p?.Save();
                    } catch (Exception ex) {
                        Telvovel.XBF.UI.Controls.CustomControls.Error.ShowMessage(ex, string.Format("An error occurred saving project '{0}'.", p.Name));
                    }
                    _status.SetStatusMessage(string.Format("Finished saving all tags in project:  {0}", p.Name), 5000);
                }
            }
        }

        /// <summary>
        /// Saves the whole repository, not just the current project, after committing any pending
        /// cell edit.
        /// </summary>
        private void RepositorySave() {
            commitGridEdits();

            using (new DebugTimer("Save Repository")) {
                using (new WaitCursor()) {
                    _status.SetStatusMessage(string.Format("Saving all tags"));
                    try {
                        Repository.Instance.Save();
                    } catch (Exception ex) {
                        Telvovel.XBF.UI.Controls.CustomControls.Error.ShowMessage(ex, "An error occurred saving repository.");
                    }
                    _status.SetStatusMessage(string.Format("Finished saving all tags"), 5000);
                }
            }
        }

        /// <summary>
        /// Returns false only when a non-empty PDSG is missing from the combo items. For example,
        /// with items A and B and PDSG "B", index 1 is selected and the result is true. When
        /// builder selection is hidden, the combo is left as is and the result is true.
        /// </summary>
        private bool syncPDSGCombo() {
            bool retVal = true;// start by assuming a happy resultant combo condition

            if (IsPDSGSelectable) {
                if (string.IsNullOrEmpty(_pdsg)) {
                    this.cboPDSG.SelectedIndex = -1;
                } else {
                    bool found = false;
                    for (int i = 0; i < cboPDSG.Items.Count; i++) {
                        BuilderInfo builder = (BuilderInfo)cboPDSG.Items[i];
                        if (builder.PDSG == _pdsg) {
                            cboPDSG.SelectedIndex = i;
                            found = true;
                            break;
                        }
                    }
                    if (!found) {
                        retVal = false;
                        cboPDSG.SelectedIndex = -1;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Same matching as syncPDSGCombo, against each TGI_Product's DisplayName, but without any
        /// visibility check.
        /// </summary>
        private bool syncProductCombo() {
            bool retVal = true;// start by assuming a happy resultant combo condition

            if (string.IsNullOrEmpty(_product)) {
                cboProduct.SelectedIndex = -1;
            } else {
                bool found = false;
                for (int i = 0; i < cboProduct.Items.Count; i++) {
                    TGI_Product product = (TGI_Product)cboProduct.Items[i];
                    if (product.DisplayName == _product) {
                        cboProduct.SelectedIndex = i;
                        found = true;
                        break;
                    }
                }
                if (!found) {
                    retVal = false;
                    cboProduct.SelectedIndex = -1;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Matches by project ID. With project selection hidden, the result is always true and the
        /// combo is left as is.
        /// </summary>
        private bool syncProjectCombo() {
            bool retVal = true;

            if (IsProjectSelectable) {
                if (ProjectID == 0) {
                    cboProjects.SelectedIndex = -1;
                } else {
                    bool found = false;
                    for (int i = 0; i < cboProjects.Items.Count; i++) {
                        IProject project = (IProject)cboProjects.Items[i];
                        if (project.ID == ProjectID) {
                            cboProjects.SelectedIndex = i;
                            found = true;
                            break;
                        }
                    }
                    if (!found) {
                        retVal = false;
                        cboProjects.SelectedIndex = -1;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Matches GridGroup against each TGI_GridGroup's DisplayName; an empty group clears the
        /// selection.
        /// </summary>
        private bool syncGridGroupCombo() {
            bool retVal = true;// start by assuming a happy resultant combo condition

            if (GridGroup == "") {
                cboGridGroups.SelectedIndex = -1;
            } else {
                bool found = false;
                for (int i = 0; i < cboGridGroups.Items.Count; i++) {
                    TGI_GridGroup gridGroup = (TGI_GridGroup)cboGridGroups.Items[i];
                    if (gridGroup.DisplayName == GridGroup) {
                        cboGridGroups.SelectedIndex = i;
                        found = true;
                        break;
                    }
                }
                if (!found) {
                    retVal = false;
                    cboGridGroups.SelectedIndex = -1;
                }
            }
            return retVal;
        }

        private void tagCalculate(int rowIndex) {
            tagCalculate(getGridTag(rowIndex));
        }

        /// <summary>
        /// Commits pending edits, then calculates one tag; an error is shown, and the finished
        /// message is set either way without a timeout.
        /// </summary>
        private void tagCalculate(IGridTag tag) {
            commitGridEdits();

            using (new DebugTimer("Calculate Tag")) {
                using (new WaitCursor()) {
                    this._status.SetStatusMessage(string.Format("Calculating tag:  {0}", tag.Name));
                    try {
                        tag.Calculate();
                    } catch (Exception ex) {
                        Telvovel.XBF.UI.Controls.CustomControls.Error.ShowMessage(ex, string.Format("An error occurred calculating tag '{0}'.", tag.Name));
                    }
                    this._status.SetStatusMessage(string.Format("Finished calculating tag:  {0}", tag.Name));
                }
            }
        }

        /// <summary>
        /// With onlySelectedTags false, every grid row's tag is calculated. The progress bar goes
        /// from 0 to the tag count and is reset to 0 at the end.
        /// </summary>
        private void tagCalculate(bool onlySelectedTags) {
            commitGridEdits();

            using (new DebugTimer("Calculate Tags")) {
                using (new WaitCursor()) {
                    IEnumerable<IGridTag> gridTags;
                    if (onlySelectedTags) {
                        gridTags = ActiveGridTags;
                    } else {
                        gridTags = from DataGridViewRow r in this.dgvTags.Rows select r.DataBoundItem as IGridTag;
                    }
                    this._status.Clear();
                    this._status.SetMaxValue(gridTags.Count());
                    int count = 0;
                    foreach (IGridTag gt in gridTags) {
                        tagCalculate(gt);
                        this._status.SetValue(++count);
                    }
                    this._status.SetStatusMessage(string.Format("Finished calculating tags"), 5000);
                    this._status.SetValue(0);
                }
            }
        }

        /// <summary>
        /// Copies each selected tag. Only the last one is passed true, found by reference against
        /// gts.Last(); for three selected tags, the first two get false and the third gets true.
        /// </summary>
        private void tagCopy() {
            commitGridEdits();

            using (new DebugTimer("Tag Copy")) {
                using (new WaitCursor()) {
                    IEnumerable<IGridTag> gts = ActiveGridTags;
                    this._status.Clear();
                    this._status.SetMaxValue(gts.Count());
                    int count = 0;
                    foreach (IGridTag gt in gts) {
                        this._status.SetStatusMessage(string.Format("Copying tag:  {0}", gt.Name));
                        try {
                            gt.Copy(gt == gts.Last());
                        } catch (Exception ex) {
                            Telvovel.XBF.UI.Controls.CustomControls.Error.ShowMessage(ex, string.Format("An error occurred copying tag '{0}'.", gt.Name));
                        }
                        this._status.SetValue(++count);
                    }
                    this._status.SetStatusMessage(string.Format("Finished copying tags"), 5000);
                    this._status.SetValue(0);
                }
            }
        }

        /// <summary>
        /// Asks once for the whole selection; Cancel stops before any tag is touched. The selection
        /// is read once into a list, so rows that disappear during the loop do not change which
        /// tags are deleted.
        /// </summary>
        private void tagDelete() {
            if (MessageBox.Show("Delete all selected tags?", "Confirm Tag Delete", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel) {
                return;
            }

            using (new DebugTimer("Tag Delete")) {
                using (new WaitCursor()) {
                    IEnumerable<IGridTag> gts = ActiveGridTags;
                    this._status.Clear();
                    this._status.SetMaxValue(gts.Count());
                    int count = 0;
                    foreach (IGridTag gt in gts) {
                        this._status.SetStatusMessage(string.Format("Deleting tag:  {0}", gt.Name));
                        try {
                            gt.Delete();                           
                        } catch (Exception ex) {
                            Telvovel.XBF.UI.Controls.CustomControls.Error.ShowMessage(ex, string.Format("An error occurred deleting tag '{0}'.", gt.Name));
                        }
                        this._status.SetValue(++count);
                    }
                    this._status.SetStatusMessage(string.Format("Finished deleting tags"), 5000);
                    this._status.SetValue(0);
                }
            }
        }

        private void tagNew() {
            // No tag is made until a project and a builder are chosen.
            if (ProjectID == 0 || PDSG == string.Empty) { return; }

            // Runs only after the project and builder check above.
            commitGridEdits();

            using (new DebugTimer("Tag New")) {
                using (new WaitCursor()) {
                    _status.SetStatusMessage(string.Format("Creating new tag"));
                    Repository.Instance.TagNewToBuilder(PDSG, ProjectID, "blarg", "snid");
                    _status.Clear();
                }
            }
        }

        /// <summary>
        /// Saves each selected tag in row order; a failing tag shows an error and the rest are
        /// still saved.
        /// </summary>
        private void tagSave() {
            commitGridEdits();

            using (new DebugTimer("Save Tags")) {
                using (new WaitCursor()) {
                    IEnumerable<IGridTag> gts = ActiveGridTags;
                    this._status.Clear();
                    this._status.SetMaxValue(gts.Count());
                    int count = 0;
                    foreach (IGridTag gt in gts) {
                        this._status.SetStatusMessage(string.Format("Saving tag:  {0}", gt.Name));
                        try {
                            gt.Save();
                        } catch (Exception ex) {
                            Telvovel.XBF.UI.Controls.CustomControls.Error.ShowMessage(ex, string.Format("An error occurred saving tag '{0}'.", gt.Name));
                        }
                        this._status.SetValue(++count);
                    }
                    this._status.SetStatusMessage(string.Format("Finished saving tags"), 5000);
                    this._status.SetValue(0);
                }
            }
        }

        private void tagValidate(int rowIndex, bool runCalculations) {
            tagValidate(getGridTag(rowIndex), runCalculations);
        }

        /// <summary>
        /// Validates first, and calculates only when runCalculations is true and validation did not
        /// throw; either error shows the same message.
        /// </summary>
        private void tagValidate(IGridTag tag, bool runCalculations) {
            commitGridEdits();

            using (new DebugTimer("Validate Tag")) {
                using (new WaitCursor()) {
                    this._status.SetStatusMessage(string.Format("Validating tag:  {0}", tag.Name));
                    try {
                        tag.Validate();
                        if (runCalculations) {
                            tag.Calculate();
                        }
                    } catch (Exception ex) {
                        Telvovel.XBF.UI.Controls.CustomControls.Error.ShowMessage(ex, string.Format("An error occurred loading tag '{0}' into the rules.", tag.Name));
                    }
                    this._status.SetStatusMessage(string.Format("Finished validating tag:  {0}", tag.Name), 5000);
                }
            }
        }

        /// <summary>
        /// In all-rows mode only tags with IsRulesValidationRequired are taken; selected mode takes
        /// every selected tag. The query is deferred, so Count() and the loop each read the flag
        /// again.
        /// </summary>
        private void tagValidate(bool onlySelectedTags, bool runCalculations) {
            commitGridEdits();

            using (new DebugTimer("Validate Tags")) {
                using (new WaitCursor()) {
                    IEnumerable<IGridTag> gridTags;
                    if (onlySelectedTags) {
                        gridTags = ActiveGridTags;
                    } else {
                        gridTags = from DataGridViewRow r in this.dgvTags.Rows 
                                   select (IGridTag)r.DataBoundItem into t 
                                   where t.IsRulesValidationRequired 
                                   select t;
                    }
                    this._status.Clear();
                    this._status.SetMaxValue(gridTags.Count());
                    int count = 0;
                    foreach (IGridTag gt in gridTags) {
                        tagValidate(gt, runCalculations);
                        this._status.SetValue(++count);
                    }
                    this._status.SetStatusMessage(string.Format("Finished validating tags"), 5000);
                    this._status.SetValue(0);
                }
            }
        }

        /// <summary>
        /// Only cells that report IsParameterBound are unbound; each failure is shown and the loop
        /// goes on.
        /// </summary>
        private void unbindGridCellsFromParameters() {
            foreach (DataGridViewRow r in dgvTags.Rows) {
                foreach(IParamBindableCell c in from DataGridViewCell cell in r.Cells
                                              where cell is IParamBindableCell
                                              let c = cell as IParamBindableCell
                                              where c.IsParameterBound
                                              select c) {
                    try {
                        c.UnbindParameter();
                    } catch(Exception ex) {
                        Telvovel.XBF.UI.Controls.CustomControls.Error.ShowMessage(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the current cell's value as text and names its tag in the status bar. A null or
        /// empty value copies nothing.
        /// </summary>
        private void valueCopy() {
            DataGridViewCell dgvc = dgvTags.CurrentCell;
            if (dgvc == null) {
                return;
            }

            string rawValue = Convert.ToString(dgvc.Value);
            if (!string.IsNullOrEmpty(rawValue)) {
                Clipboard.SetText(rawValue);

                IGridTag gt = getGridTag(dgvc.OwningRow);
                _status.SetStatusMessage(string.Format("Copied value:  '{0}'  from tag:  {1}", rawValue, gt.Name), 5000);
            }
        }

        /// <summary>
        /// Pastes the same clipboard text into every selected, writable cell, row by row and then
        /// by column. Cells that already hold that text are skipped. The text is converted to the
        /// cell's ValueType; for example, "12" becomes 12 in an int cell, while "abc" fails and
        /// only beeps.
        /// </summary>
        private void valuePaste() {
            if (dgvTags.GetCellCount(DataGridViewElementStates.Selected) == 0) { return; }

            if (!Clipboard.ContainsText()) { return; }
            string text = Clipboard.GetText();

            var selectedCells = from DataGridViewCell c in this.dgvTags.SelectedCells orderby c.RowIndex, c.ColumnIndex select c;
            _status.Clear();
            _status.SetMaxValue(selectedCells.Count());
            int count = 0;
            foreach (DataGridViewCell c in selectedCells) {
                IGridTag gt = c.OwningRow.DataBoundItem as IGridTag;
                if (gt != null) {
                    _status.SetStatusMessage(string.Format("Pasting value:  '{0}'  from tag:  {1}", text, gt.Name));
                }
                if (!c.ReadOnly) {
                    if (Convert.ToString(c.Value) != text) {
                        if (c.IsInEditMode) {
                            // The cell's pending edit is dropped before the pasted value is
                            // assigned, so the typed edit cannot overwrite it.
                            dgvTags.CancelEdit();
                            dgvTags.EndEdit();
                        }
                        try {
                            // Assigning Value raises CellValueChanged, so auto-validate and
                            // auto-calculate run for each pasted cell.
                            c.Value = Convert.ChangeType(text, c.ValueType);
                        } catch (Exception) { Console.Beep(); }
                    }
                }
                _status.SetValue(++count);
            }
            _status.SetStatusMessage(string.Format("Finished pasting value:  '{0}'", text), 5000);
            _status.SetValue(0);
        }

        #endregion private methods


        #region Event Handlers

        /// <summary>
        /// A tag of another project or builder, or one added while no group is shown, is ignored.
        /// A tag already present in _gridTags is not added again. A null adapter result means this
        /// grid does not display that tag type.
        /// </summary>
        private void repository_TagAdded(object sender, TagEventArgs args) {
            // Tags raised during populateTagGrid's fetch are already part of the list being built.
            if (_isPopulatingGrid) { return; }

            ITag tag = args.Tag;
            // A cheap filter check before getGridTag, which repeats these checks and adds the
            // part-number model match.
            if (tag.Project.ID != ProjectID || tag.PDSG != PDSG || GridGroup == string.Empty) { return; }
            IGridTag gridTag = getGridTag(args.Tag);
            if (gridTag == null) {
                gridTag = adaptTagToGrid(tag);
                if (gridTag == null) { return; }    // Not a visible tag for this grid
                _gridTags.Add(gridTag);
                // Mono's grid raises no DataBindingComplete for an added row, so its cells are bound here.
                bindGridCellsToParameters();
            }
        }

        /// <summary>
        /// getGridTag returns null for tags outside the current filters or not in _gridTags, so
        /// only displayed rows are removed.
        /// </summary>
        private void repository_TagRemoved(object sender, TagEventArgs args) {
            IGridTag gridTag = getGridTag(args.Tag);
            if (gridTag != null) {
                _gridTags.Remove(gridTag);
            }
        }

        /// <summary>
        /// No selection maps to an empty group, which clears the columns and rows.
        /// </summary>
        private void cboGridGroups_SelectedValueChanged(object sender, EventArgs e) {
            string s = "";

            if (this.cboGridGroups.SelectedIndex != -1) {
                s = this.cboGridGroups.SelectedValue.ToString();
            }
            GridGroup = s;
        }

        /// <summary>
        /// Assigns only on a real change, although the PDSG setter checks this too.
        /// </summary>
        private void cboPDSG_SelectedValueChanged(object sender, EventArgs e) {
            string s = "";

            if (this.cboPDSG.SelectedIndex != -1) {
                s = this.cboPDSG.SelectedValue.ToString();
            }
            if (s != PDSG) {
                PDSG = s;
            }
        }

        private void cboProduct_SelectedValueChanged(object sender, EventArgs e) {
            string s = "";
            if (this.cboProduct.SelectedIndex != -1) {
                s = this.cboProduct.SelectedValue.ToString();
            }
            Product = s;
        }

        /// <summary>
        /// SelectedValue is the project ID; text that does not parse leaves i at 0, which clears
        /// the grid like no selection.
        /// </summary>
        private void cboProjects_SelectedValueChanged(object sender, EventArgs e) {
            if (!IsProjectSelectable) { return; }

            int i = 0;
            if (this.cboProjects.SelectedIndex != -1) {
                int.TryParse(this.cboProjects.SelectedValue.ToString(), out i);
            }
            ProjectID = i;
        }

        private void dgvTags_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e) {
            // Be sure column and row is in bounds for the cell
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0) {

                DataGridViewCell cell = this.dgvTags.Rows[e.RowIndex].Cells[e.ColumnIndex];

                string toolTipString = string.Empty;
                // Only cells that implement IToolTipProvider supply text; an empty result leaves
                // the grid's own tooltip in place.
                if (cell is IToolTipProvider dgvc) {
                    toolTipString = dgvc.GetToolTipText();
                }

                if (!string.IsNullOrEmpty(toolTipString)) {
                    e.ToolTipText = toolTipString;
                }
            }
        }

        private void dgvTags_CellValidating(object sender, DataGridViewCellValidatingEventArgs e) {
            //  Stops the user from casing the current cell value to change programmatically during a value change 

            // this is the a condition where the cell is being changed programmatically during a cell value change on

            // PROGRAMMING error in SetValue binders when this happens.  Because they are trying to firmly set 
            // their own dependent and sometimes more than dependent values (inside SetValue), and then can't 
            //understand why an InvalidOperationException has happened when MS blindly re-enters SetValue after this event

            if (_isCellValueChanging) {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Auto validate wins: with it on, the tag is validated and also calculated when auto
        /// calculate is on. With it off, auto calculate alone calculates; with both off, nothing
        /// runs. This handler also fires for paste and other programmatic changes.
        /// </summary>
        private void dgvTags_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            _isCellValueChanging = true;
            try {
                if (this._autoValidate) {
                    tagValidate(e.RowIndex, this._autoCalculate);
                } else if (_autoCalculate) {
                    tagCalculate(e.RowIndex);
                }
            } finally {
                _isCellValueChanging = false;
            }
        }

        // Column Auto sort is pain in my butt from an event handling standpoint
        private void dgvTags_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e) {
            // Control alone keeps the earlier selection and adds this column; any other modifier
            // state, including Ctrl with Shift, replaces it. Every row's cell in the clicked
            // column is then selected.
            if (ModifierKeys != Keys.Control) { this.dgvTags.ClearSelection(); }
            for (int i = 0; i < this.dgvTags.RowCount; i++) {
                this.dgvTags[e.ColumnIndex, i].Selected = true;
            }
        }

        /// <summary>
        /// Combo box and check box cells end editing as soon as they become dirty, so
        /// CellValueChanged fires right away instead of when the cell is left.
        /// </summary>
        private void dgvTags_CurrentCellDirtyStateChanged(object sender, EventArgs e) {
            if (this.dgvTags.IsCurrentCellDirty) {
                if (this.dgvTags.CurrentCell is ParamMultiColumnComboBoxDGVCell) {
                    this.dgvTags.EndEdit();
                } else if (this.dgvTags.CurrentCell is ParamDGVCheckBoxCell) {
                    this.dgvTags.EndEdit();
                }
            }
        }

        /// <summary>
        /// Each new binding needs its cells bound to parameters.
        /// </summary>
        private void dgvTags_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e) {
            bindGridCellsToParameters();
        }

        /// <summary>
        /// Marking the error handled keeps the grid from showing its default data-error dialog.
        /// </summary>
        private void dgvTags_DataError(object sender, DataGridViewDataErrorEventArgs e) {
            e.Cancel = true;
        }

        /// <summary>
        /// Ends a pending edit when focus leaves the grid, so the value is committed.
        /// </summary>
        private void dgvTags_Leave(object sender, EventArgs e) {
            if (this.dgvTags.IsCurrentCellInEditMode) {
                this.dgvTags.EndEdit();
            }
        }

        /// <summary>
        /// CheckOnClick flips Checked before Click is raised, so this reads the new state.
        /// </summary>
        private void tsbAutoCalculate_Click(object sender, EventArgs e) {
            this._autoCalculate = this.tsbAutoCalculate.Checked;
        }

        private void tsbAutoValidate_Click(object sender, EventArgs e) {
            this._autoValidate = this.tsbAutoValidate.Checked;
        }

        private void tsbProjectSave_Click(object sender, EventArgs e) {
            projectSave();
        }

        private void tsbProjectCalculate_Click(object sender, EventArgs e) {
            bool calcSelectedOnly = false;
            tagCalculate(calcSelectedOnly);
        }

        private void tsbTagCalculate_Click(object sender, EventArgs e) {
            bool calcSelectedOnly = true;
            tagCalculate(calcSelectedOnly);
        }

        private void tsbTagCopy_Click(object sender, EventArgs e) {
            tagCopy();
        }

        private void tsbTagDelete_Click(object sender, EventArgs e) {
            tagDelete();
        }

        private void tsbTagOpen_Click(object sender, EventArgs e) {
            openTagInDetailedView();
        }

        private void tsbTagNew_Click(object sender, EventArgs e) {
            tagNew();
        }

        /// <summary>
        /// Calculation after validation follows the Auto Calculate toggle.
        /// </summary>
        private void tsbTagValidate_Click(object sender, EventArgs e) {
            bool validateSelectedOnly = true;
            tagValidate(validateSelectedOnly, this._autoCalculate);
        }

        private void tsbTagValidateAll_Click(object sender, EventArgs e) {
            bool validateSelectedOnly = false;
            tagValidate(validateSelectedOnly, this._autoCalculate);
        }

        private void tsbValueCopy_Click(object sender, EventArgs e) {
            valueCopy();
        }

        private void tsbValuePaste_Click(object sender, EventArgs e) {
            valuePaste();
        }
        #endregion Event Handlers


        #region Cleanup

        /// <summary>
        /// The grid info is disposed only when disposing, but the field is always cleared. The
        /// control also unsubscribes from and disposes the shared Repository instance. base.Dispose
        /// and the forced collection run in the finally block even if that cleanup throws.
        /// </summary>
        protected override void Dispose(bool disposing) {
            try {
                if (disposing) {
                    if (components != null) { components.Dispose(); }
                    if (this._gridInfo != null) { this._gridInfo.Dispose(); }
                }
                this._gridInfo = null;

                if (Repository.IsInstance) {
                    Repository.Instance.TagAdded -= repository_TagAdded;
                    Repository.Instance.TagRemoved -= repository_TagRemoved;
                    Repository.Instance.Dispose();
                }
            } finally {
                base.Dispose(disposing);

                // Force collection.    
                GC.Collect();
            }
        }

        #endregion Cleanup


        /// <summary>
        /// Called by COM registration and unregistration; both hand the type to ComRegistration.
        /// </summary>
        [ComRegisterFunction, EditorBrowsable(EditorBrowsableState.Never)]
        static void Register(System.Type t) {
            ComRegistration.RegisterControl(t);
        }
        [ComUnregisterFunction, EditorBrowsable(EditorBrowsableState.Never)]
        static void Unregister(System.Type t) {
            ComRegistration.UnregisterControl(t);
        }

        /// <summary>
        /// Designer layout: tlpMain stacks the main toolbar, the auto options, the filter row, the
        /// grid (which takes the remaining height) and the status strip. The filter row lists
        /// Project, Builder, Product and Group, and all toolbar and grid handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XBTagGrid));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.tsbTagOpen = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbTagNew = new System.Windows.Forms.ToolStripButton();
            this.tsbTagCopy = new System.Windows.Forms.ToolStripButton();
            this.tsbTagDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbValueCopy = new System.Windows.Forms.ToolStripButton();
            this.tsbValuePaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbProjectSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbTagValidate = new System.Windows.Forms.ToolStripButton();
            this.tsbTagValidateAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbTagCalculate = new System.Windows.Forms.ToolStripButton();
            this.tsbProjectCalculate = new System.Windows.Forms.ToolStripButton();
            this.tsOptions = new System.Windows.Forms.ToolStrip();
            this.tsbAutoValidate = new System.Windows.Forms.ToolStripButton();
            this.tsbAutoCalculate = new System.Windows.Forms.ToolStripButton();
            this.tlpFilters = new System.Windows.Forms.TableLayoutPanel();
            this.cboPDSG = new System.Windows.Forms.ComboBox();
            this.lblPDSG = new System.Windows.Forms.Label();
            this.cboGridGroups = new System.Windows.Forms.ComboBox();
            this.lblGroup = new System.Windows.Forms.Label();
            this.cboProjects = new System.Windows.Forms.ComboBox();
            this.lblProjects = new System.Windows.Forms.Label();
            this.lblProduct = new System.Windows.Forms.Label();
            this.cboProduct = new System.Windows.Forms.ComboBox();
            this.dgvTags = new System.Windows.Forms.DataGridView();
            this.ssStatus = new System.Windows.Forms.StatusStrip();
            this.tspbProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.tslStatusText = new System.Windows.Forms.ToolStripStatusLabel();
            this.tlpMain.SuspendLayout();
            this.tsMain.SuspendLayout();
            this.tsOptions.SuspendLayout();
            this.tlpFilters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTags)).BeginInit();
            this.ssStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.AutoScroll = true;
            this.tlpMain.AutoSize = true;
            this.tlpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpMain.ColumnCount = 1;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.Controls.Add(this.tsMain, 0, 0);
            this.tlpMain.Controls.Add(this.tsOptions, 0, 1);
            this.tlpMain.Controls.Add(this.tlpFilters, 0, 2);
            this.tlpMain.Controls.Add(this.dgvTags, 0, 3);
            this.tlpMain.Controls.Add(this.ssStatus, 0, 4);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 5;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.Size = new System.Drawing.Size(878, 479);
            this.tlpMain.TabIndex = 0;
            // 
            // tsMain
            // 
            this.tsMain.BackColor = System.Drawing.Color.Transparent;
            this.tsMain.CanOverflow = false;
            this.tsMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tsMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsMain.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbTagOpen,
            this.toolStripSeparator3,
            this.tsbTagNew,
            this.tsbTagCopy,
            this.tsbTagDelete,
            this.toolStripSeparator1,
            this.tsbValueCopy,
            this.tsbValuePaste,
            this.toolStripSeparator4,
            this.tsbProjectSave,
            this.toolStripSeparator2,
            this.tsbTagValidate,
            this.tsbTagValidateAll,
            this.toolStripSeparator5,
            this.tsbTagCalculate,
            this.tsbProjectCalculate});
            this.tsMain.Location = new System.Drawing.Point(0, 0);
            this.tsMain.Name = "tsMain";
            this.tsMain.Size = new System.Drawing.Size(878, 52);
            this.tsMain.TabIndex = 16;
            this.tsMain.Text = "toolStrip1";
            // 
            // tsbTagOpen
            // 
            this.tsbTagOpen.Image = ((System.Drawing.Image)(resources.GetObject("tsbTagOpen.Image")));
            this.tsbTagOpen.ImageTransparentColor = System.Drawing.Color.White;
            this.tsbTagOpen.Name = "tsbTagOpen";
            this.tsbTagOpen.Size = new System.Drawing.Size(58, 49);
            this.tsbTagOpen.Text = "Open Tag";
            this.tsbTagOpen.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbTagOpen.ToolTipText = "Open Tag in Detailed View";
            this.tsbTagOpen.Click += new System.EventHandler(this.tsbTagOpen_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Margin = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 52);
            // 
            // tsbTagNew
            // 
            this.tsbTagNew.Image = ((System.Drawing.Image)(resources.GetObject("tsbTagNew.Image")));
            this.tsbTagNew.ImageTransparentColor = System.Drawing.Color.White;
            this.tsbTagNew.Name = "tsbTagNew";
            this.tsbTagNew.Size = new System.Drawing.Size(53, 49);
            this.tsbTagNew.Text = "New Tag";
            this.tsbTagNew.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbTagNew.ToolTipText = "Create a new Tag";
            this.tsbTagNew.Click += new System.EventHandler(this.tsbTagNew_Click);
            // 
            // tsbTagCopy
            // 
            this.tsbTagCopy.Image = ((System.Drawing.Image)(resources.GetObject("tsbTagCopy.Image")));
            this.tsbTagCopy.ImageTransparentColor = System.Drawing.Color.White;
            this.tsbTagCopy.Name = "tsbTagCopy";
            this.tsbTagCopy.Size = new System.Drawing.Size(57, 49);
            this.tsbTagCopy.Text = "Copy Tag";
            this.tsbTagCopy.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbTagCopy.Click += new System.EventHandler(this.tsbTagCopy_Click);
            // 
            // tsbTagDelete
            // 
            this.tsbTagDelete.Image = ((System.Drawing.Image)(resources.GetObject("tsbTagDelete.Image")));
            this.tsbTagDelete.ImageTransparentColor = System.Drawing.Color.White;
            this.tsbTagDelete.Name = "tsbTagDelete";
            this.tsbTagDelete.Size = new System.Drawing.Size(63, 49);
            this.tsbTagDelete.Text = "Delete Tag";
            this.tsbTagDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbTagDelete.Click += new System.EventHandler(this.tsbTagDelete_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 52);
            // 
            // tsbValueCopy
            // 
            this.tsbValueCopy.Image = ((System.Drawing.Image)(resources.GetObject("tsbValueCopy.Image")));
            this.tsbValueCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbValueCopy.Name = "tsbValueCopy";
            this.tsbValueCopy.Size = new System.Drawing.Size(65, 49);
            this.tsbValueCopy.Text = "Copy Value";
            this.tsbValueCopy.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbValueCopy.ToolTipText = "Copy Cell Value";
            this.tsbValueCopy.Click += new System.EventHandler(this.tsbValueCopy_Click);
            // 
            // tsbValuePaste
            // 
            this.tsbValuePaste.Image = ((System.Drawing.Image)(resources.GetObject("tsbValuePaste.Image")));
            this.tsbValuePaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbValuePaste.Name = "tsbValuePaste";
            this.tsbValuePaste.Size = new System.Drawing.Size(67, 49);
            this.tsbValuePaste.Text = "Paste Value";
            this.tsbValuePaste.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbValuePaste.ToolTipText = "Paste Cell Value";
            this.tsbValuePaste.Click += new System.EventHandler(this.tsbValuePaste_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Margin = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 52);
            // 
            // tsbProjectSave
            // 
            this.tsbProjectSave.Image = ((System.Drawing.Image)(resources.GetObject("tsbProjectSave.Image")));
            this.tsbProjectSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProjectSave.Name = "tsbProjectSave";
            this.tsbProjectSave.Size = new System.Drawing.Size(36, 49);
            this.tsbProjectSave.Text = "Save";
            this.tsbProjectSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbProjectSave.ToolTipText = "Save All Tags in Project";
            this.tsbProjectSave.Click += new System.EventHandler(this.tsbProjectSave_Click);

            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Margin = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 52);
            // 
            // tsbTagValidate
            // 
            this.tsbTagValidate.Image = ((System.Drawing.Image)(resources.GetObject("tsbTagValidate.Image")));
            this.tsbTagValidate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTagValidate.Name = "tsbTagValidate";
            this.tsbTagValidate.Size = new System.Drawing.Size(70, 49);
            this.tsbTagValidate.Text = "Validate Tag";
            this.tsbTagValidate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbTagValidate.ToolTipText = "Validate Selected Tag(s)";
            this.tsbTagValidate.Click += new System.EventHandler(this.tsbTagValidate_Click);
            // 
            // tsbTagValidateAll
            // 
            this.tsbTagValidateAll.Image = ((System.Drawing.Image)(resources.GetObject("tsbTagValidateAll.Image")));
            this.tsbTagValidateAll.ImageTransparentColor = System.Drawing.Color.White;
            this.tsbTagValidateAll.Name = "tsbTagValidateAll";
            this.tsbTagValidateAll.Size = new System.Drawing.Size(63, 49);
            this.tsbTagValidateAll.Text = "Validate All";
            this.tsbTagValidateAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbTagValidateAll.ToolTipText = "Validate All Tags";
            this.tsbTagValidateAll.Click += new System.EventHandler(this.tsbTagValidateAll_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Margin = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 52);
            // 
            // tsbTagCalculate
            // 
            this.tsbTagCalculate.Image = ((System.Drawing.Image)(resources.GetObject("tsbTagCalculate.Image")));
            this.tsbTagCalculate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTagCalculate.Name = "tsbTagCalculate";
            this.tsbTagCalculate.Size = new System.Drawing.Size(76, 49);
            this.tsbTagCalculate.Text = "Calculate Tag";
            this.tsbTagCalculate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbTagCalculate.ToolTipText = "Run Performance Calculations on Selected Tag(s)";
            this.tsbTagCalculate.Click += new System.EventHandler(this.tsbTagCalculate_Click);
            // 
            // tsbProjectCalculate
            // 
            this.tsbProjectCalculate.Image = ((System.Drawing.Image)(resources.GetObject("tsbProjectCalculate.Image")));
            this.tsbProjectCalculate.ImageTransparentColor = System.Drawing.Color.White;
            this.tsbProjectCalculate.Name = "tsbProjectCalculate";
            this.tsbProjectCalculate.Size = new System.Drawing.Size(69, 49);
            this.tsbProjectCalculate.Text = "Calculate All";
            this.tsbProjectCalculate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbProjectCalculate.ToolTipText = "Run Performance Calculations on All Tags";
            this.tsbProjectCalculate.Click += new System.EventHandler(this.tsbProjectCalculate_Click);
            // 
            // tsOptions
            // 
            this.tsOptions.BackColor = System.Drawing.Color.Transparent;
            this.tsOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tsOptions.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsOptions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAutoValidate,
            this.tsbAutoCalculate});
            this.tsOptions.Location = new System.Drawing.Point(0, 52);
            this.tsOptions.Name = "tsOptions";
            this.tsOptions.Size = new System.Drawing.Size(878, 25);
            this.tsOptions.TabIndex = 18;
            this.tsOptions.Text = "toolStrip1";
            // 
            // tsbAutoValidate
            // 
            this.tsbAutoValidate.Checked = true;
            this.tsbAutoValidate.CheckOnClick = true;
            this.tsbAutoValidate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbAutoValidate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbAutoValidate.Image = ((System.Drawing.Image)(resources.GetObject("tsbAutoValidate.Image")));
            this.tsbAutoValidate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAutoValidate.Margin = new System.Windows.Forms.Padding(2, 1, 0, 2);
            this.tsbAutoValidate.Name = "tsbAutoValidate";
            this.tsbAutoValidate.Size = new System.Drawing.Size(75, 22);
            this.tsbAutoValidate.Text = "Auto Validate";
            this.tsbAutoValidate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbAutoValidate.ToolTipText = "Automatically validate tag on any change";
            this.tsbAutoValidate.Click += new System.EventHandler(this.tsbAutoValidate_Click);
            // 
            // tsbAutoCalculate
            // 
            this.tsbAutoCalculate.Checked = true;
            this.tsbAutoCalculate.CheckOnClick = true;
            this.tsbAutoCalculate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbAutoCalculate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbAutoCalculate.Image = ((System.Drawing.Image)(resources.GetObject("tsbAutoCalculate.Image")));
            this.tsbAutoCalculate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAutoCalculate.Margin = new System.Windows.Forms.Padding(2, 1, 0, 2);
            this.tsbAutoCalculate.Name = "tsbAutoCalculate";
            this.tsbAutoCalculate.Size = new System.Drawing.Size(81, 22);
            this.tsbAutoCalculate.Text = "Auto Calculate";
            this.tsbAutoCalculate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbAutoCalculate.ToolTipText = "Automatically run performance calculations when possible ";
            this.tsbAutoCalculate.Click += new System.EventHandler(this.tsbAutoCalculate_Click);
            // 
            // tlpFilters
            // 
            this.tlpFilters.AutoSize = true;
            this.tlpFilters.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpFilters.ColumnCount = 8;
            this.tlpFilters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpFilters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpFilters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpFilters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpFilters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpFilters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpFilters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpFilters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpFilters.Controls.Add(this.cboPDSG, 3, 0);
            this.tlpFilters.Controls.Add(this.lblPDSG, 2, 0);
            this.tlpFilters.Controls.Add(this.cboGridGroups, 7, 0);
            this.tlpFilters.Controls.Add(this.lblGroup, 6, 0);
            this.tlpFilters.Controls.Add(this.cboProjects, 1, 0);
            this.tlpFilters.Controls.Add(this.lblProjects, 0, 0);
            this.tlpFilters.Controls.Add(this.lblProduct, 4, 0);
            this.tlpFilters.Controls.Add(this.cboProduct, 5, 0);
            this.tlpFilters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpFilters.Location = new System.Drawing.Point(3, 80);
            this.tlpFilters.Name = "tlpFilters";
            this.tlpFilters.RowCount = 1;
            this.tlpFilters.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpFilters.Size = new System.Drawing.Size(872, 27);
            this.tlpFilters.TabIndex = 17;
            // 
            // cboPDSG
            // 
            this.cboPDSG.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cboPDSG.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPDSG.FormattingEnabled = true;
            this.cboPDSG.Location = new System.Drawing.Point(286, 3);
            this.cboPDSG.MaxDropDownItems = 20;
            this.cboPDSG.Name = "cboPDSG";
            this.cboPDSG.Size = new System.Drawing.Size(120, 21);
            this.cboPDSG.TabIndex = 20;
            this.cboPDSG.SelectedValueChanged += new System.EventHandler(this.cboPDSG_SelectedValueChanged);
            // 
            // lblPDSG
            // 
            this.lblPDSG.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblPDSG.AutoSize = true;
            this.lblPDSG.Location = new System.Drawing.Point(223, 7);
            this.lblPDSG.Name = "lblPDSG";
            this.lblPDSG.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
            this.lblPDSG.Size = new System.Drawing.Size(57, 13);
            this.lblPDSG.TabIndex = 19;
            this.lblPDSG.Text = "Builder:";
            // 
            // cboGridGroups
            // 
            this.cboGridGroups.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cboGridGroups.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGridGroups.FormattingEnabled = true;
            this.cboGridGroups.Location = new System.Drawing.Point(667, 3);
            this.cboGridGroups.MaxDropDownItems = 20;
            this.cboGridGroups.Name = "cboGridGroups";
            this.cboGridGroups.Size = new System.Drawing.Size(150, 21);
            this.cboGridGroups.TabIndex = 15;
            this.cboGridGroups.SelectedValueChanged += new System.EventHandler(this.cboGridGroups_SelectedValueChanged);
            // 
            // lblGroup
            // 
            this.lblGroup.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblGroup.AutoSize = true;
            this.lblGroup.Location = new System.Drawing.Point(607, 7);
            this.lblGroup.Name = "lblGroup";
            this.lblGroup.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
            this.lblGroup.Size = new System.Drawing.Size(54, 13);
            this.lblGroup.TabIndex = 14;
            this.lblGroup.Text = "Group:";
            // 
            // cboProjects
            // 
            this.cboProjects.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cboProjects.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboProjects.FormattingEnabled = true;
            this.cboProjects.Location = new System.Drawing.Point(67, 3);
            this.cboProjects.MaxDropDownItems = 20;
            this.cboProjects.Name = "cboProjects";
            this.cboProjects.Size = new System.Drawing.Size(150, 21);
            this.cboProjects.TabIndex = 11;
            this.cboProjects.SelectedValueChanged += new System.EventHandler(this.cboProjects_SelectedValueChanged);
            // 
            // lblProjects
            // 
            this.lblProjects.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblProjects.AutoSize = true;
            this.lblProjects.Location = new System.Drawing.Point(3, 7);
            this.lblProjects.Name = "lblProjects";
            this.lblProjects.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
            this.lblProjects.Size = new System.Drawing.Size(58, 13);
            this.lblProjects.TabIndex = 10;
            this.lblProjects.Text = "Project:";
            // 
            // lblProduct
            // 
            this.lblProduct.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblProduct.AutoSize = true;
            this.lblProduct.Location = new System.Drawing.Point(412, 7);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
            this.lblProduct.Size = new System.Drawing.Size(62, 13);
            this.lblProduct.TabIndex = 12;
            this.lblProduct.Text = "Product:";
            // 
            // cboProduct
            // 
            this.cboProduct.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cboProduct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboProduct.FormattingEnabled = true;
            this.cboProduct.Location = new System.Drawing.Point(480, 3);
            this.cboProduct.MaxDropDownItems = 20;
            this.cboProduct.Name = "cboProduct";
            this.cboProduct.Size = new System.Drawing.Size(121, 21);
            this.cboProduct.TabIndex = 13;
            this.cboProduct.SelectedValueChanged += new System.EventHandler(this.cboProduct_SelectedValueChanged);
            // 
            // dgvTags
            // 
            this.dgvTags.AllowUserToAddRows = false;
            this.dgvTags.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(255)))));
            this.dgvTags.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvTags.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvTags.BackgroundColor = System.Drawing.Color.White;
            this.dgvTags.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTags.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvTags.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvTags.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgvTags.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvTags.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgvTags.Location = new System.Drawing.Point(3, 113);
            this.dgvTags.Name = "dgvTags";
            this.dgvTags.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTags.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(210)))));
            this.dgvTags.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dgvTags.Size = new System.Drawing.Size(872, 341);
            this.dgvTags.TabIndex = 5;
            this.dgvTags.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.dgvTags_CellToolTipTextNeeded);
            this.dgvTags.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvTags_CellValidating);
            this.dgvTags.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTags_CellValueChanged);
            this.dgvTags.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvTags_ColumnHeaderMouseClick);
            this.dgvTags.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvTags_CurrentCellDirtyStateChanged);
            this.dgvTags.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgvTags_DataBindingComplete);
            this.dgvTags.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvTags_DataError);
            this.dgvTags.Leave += new System.EventHandler(this.dgvTags_Leave);
            // 
            // ssStatus
            // 
            this.ssStatus.BackColor = System.Drawing.Color.Transparent;
            this.ssStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tspbProgress,
            this.tslStatusText});
            this.ssStatus.Location = new System.Drawing.Point(0, 457);
            this.ssStatus.Name = "ssStatus";
            this.ssStatus.Size = new System.Drawing.Size(878, 22);
            this.ssStatus.SizingGrip = false;
            this.ssStatus.TabIndex = 19;
            this.ssStatus.Text = "statusStrip1";
            // 
            // tspbProgress
            // 
            this.tspbProgress.Name = "tspbProgress";
            this.tspbProgress.Size = new System.Drawing.Size(100, 16);
            // 
            // tslStatusText
            // 
            this.tslStatusText.Name = "tslStatusText";
            this.tslStatusText.Size = new System.Drawing.Size(87, 17);
            this.tslStatusText.Text = "Status Message:";
            // 
            // XBTagGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpMain);
            this.Name = "XBTagGrid";
            this.Size = new System.Drawing.Size(878, 479);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.tsOptions.ResumeLayout(false);
            this.tsOptions.PerformLayout();
            this.tlpFilters.ResumeLayout(false);
            this.tlpFilters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTags)).EndInit();
            this.ssStatus.ResumeLayout(false);
            this.ssStatus.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Backing delegates for the COM-facing Click and DblClick events.
        /// </summary>
        private ClickEventHandler _clickHandler;
        private DblClickEventHandler _dblClickHandler;

        /// <summary>
        /// Parameterless delegate, so COM clients receive the click with no sender or arguments.
        /// </summary>
        [ComVisible(true), Guid("EE6AB957-7288-4FE8-906E-79897846066C")]
        public delegate void ClickEventHandler();

        /// <summary>
        /// Hides Control.Click. Add and remove use a compare-and-swap loop: if another thread
        /// changed the handler between the read and the exchange, the value returned differs from
        /// previous and the loop retries with it.
        /// </summary>
        public event ClickEventHandler Click
        {
            add
            {
                ClickEventHandler current = this._clickHandler;
                ClickEventHandler previous;
                do
                {
                    previous = current;
                    ClickEventHandler updated = (ClickEventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref this._clickHandler, updated, previous);
                }
                while (current != previous);
            }

            remove
            {
                ClickEventHandler current = this._clickHandler;
                ClickEventHandler previous;
                do
                {
                    previous = current;
                    ClickEventHandler updated = (ClickEventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref this._clickHandler, updated, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// Forwards the base control's Click to any COM subscribers.
        /// </summary>
        private void InteropUserControl_Click(object sender, EventArgs e)
        {
            if (this._clickHandler != null)
            {
                this._clickHandler();
            }
        }

        [ComVisible(true), Guid("EAE75F90-8754-40D2-AEAA-B87F97B7B273")]
        public delegate void DblClickEventHandler();

        /// <summary>
        /// Same lock-free add and remove as Click, for double clicks.
        /// </summary>
        public event DblClickEventHandler DblClick
        {
            add
            {
                DblClickEventHandler current = this._dblClickHandler;
                DblClickEventHandler previous;
                do
                {
                    previous = current;
                    DblClickEventHandler updated = (DblClickEventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref this._dblClickHandler, updated, previous);
                }
                while (current != previous);
            }

            remove
            {
                DblClickEventHandler current = this._dblClickHandler;
                DblClickEventHandler previous;
                do
                {
                    previous = current;
                    DblClickEventHandler updated = (DblClickEventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref this._dblClickHandler, updated, previous);
                }
                while (current != previous);
            }
        }

        private void InteropUserControl_DblClick(object sender, EventArgs e)
        {
            if (this._dblClickHandler != null)
            {
                this._dblClickHandler();
            }
        }

        /// <summary>
        /// Both properties pass straight through to the base control.
        /// </summary>
        public new bool Visible
        {
            get { return base.Visible; }
            set { base.Visible = value; }
        }

        public new bool Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        /// <summary>
        /// Colors are given as OLE color integers and converted by ActiveXControlHelpers in each
        /// direction.
        /// </summary>
        public int ForegroundColor
        {
            get { return ActiveXControlHelpers.GetOleColorFromColor(base.ForeColor); }
            set { base.ForeColor = ActiveXControlHelpers.GetColorFromOleColor(value); }
        }

        public int BackgroundColor
        {
            get { return ActiveXControlHelpers.GetOleColorFromColor(base.BackColor); }
            set { base.BackColor = ActiveXControlHelpers.GetColorFromOleColor(value); }
        }

        /// <summary>
        /// Always reads as null; a non-null value shows a message and the base image is set to
        /// null.
        /// </summary>
        public override Image BackgroundImage
        {
            get { return null; }
            set
            {
                if (value != null)
                {
                    MessageBox.Show("Setting the background image of an Interop UserControl is not supported, please use a PictureBox instead.", "Information");
                }
                base.BackgroundImage = null;
            }
        }

        /// <summary>
        /// Raises Enter when the control gets focus, or on mouse activation with WParam 513 or 516
        /// while focus is elsewhere. On the destroy message it disposes itself unless already
        /// disposing. Every message still reaches base.WndProc.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // WM_SETFOCUS == 7 WM_DESTROY == 2 WM_MOUSEACTIVATE == 528
            if ((m.Msg == 7))
            {
                this.OnEnter(new EventArgs());
            }
            else if ((m.Msg == 528) && ((m.WParam.ToInt32() == 513) || (m.WParam.ToInt32() == 516)))
            {
                if (!(this.ContainsFocus))
                {
                    this.OnEnter(new EventArgs());
                }
            }
            else if ((m.Msg == 2) && (!this.IsDisposed) && (!this.Disposing))
            {
                this.Dispose();
            }
            base.WndProc(ref m);
        }

        public override void Refresh()
        {
            base.Refresh();
        }

        private void InteropUserControl_LostFocus(object sender, EventArgs e)
        {
            ActiveXControlHelpers.HandleFocus(this);
        }

        /// <summary>
        /// Each child control added gets ValidationHandler wired in through ActiveXControlHelpers.
        /// </summary>
        private void InteropUserControl_ControlAdded(object sender, ControlEventArgs e)
        {
            ActiveXControlHelpers.WireUpHandlers(e.Control, new EventHandler(this.ValidationHandler));
        }

        /// <summary>
        /// Runs only once focus has left the whole control. It raises Leave, then Validating when
        /// CausesValidation is set; a cancel returns focus to the active child and skips Validated.
        /// </summary>
        internal void ValidationHandler(object sender, EventArgs e)
        {
            if ((this.ContainsFocus))
            {
                return;
            }

            this.OnLeave(e);

            if ((this.CausesValidation))
            {
                CancelEventArgs args = new CancelEventArgs();
                this.OnValidating(args);
                if (((args.Cancel)) && (this.ActiveControl != null))
                {
                    this.ActiveControl.Focus();
                    return;
                }

                this.OnValidated(e);
            }
        }
    }
}
