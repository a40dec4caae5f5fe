/*
 * Backs a WPF editor in which a user lays out a form template as rows of four cells, chooses a
 * control type and label for each cell, previews the result and saves it through
 * GeneratedFormsHelper. The property-changed handler is the hub. Changing the name, column count,
 * row count, label position or split reshapes Layout and calls RefreshPreview. RefreshPreview
 * writes XAML into TemplateContents, parses it into TemplateContent and then turns any grid-table
 * cell into a live grid that the add and delete row commands act on. Save checks that the XAML
 * parses, copies the layout back into Template and its FormTemplateControls, and deletes the
 * controls queued in _deletedControls. It then saves the template and, when a form id was given,
 * links the template to that form before closing. InitialisePage, started from Initialise, loads
 * Template and builds the Layout that the rest of the class reads.
 */
#region Using Directives

using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.FormAssignmentTypes;
using EvraTo.Contracts.DtoClasses.FormTemplateTypes;
using EvraTo.Contracts.DtoClasses.FormTemplateTypes.FormTemplateControlTypes;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Forms.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using System.Windows.Controls;
using System.Windows.Markup;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Windows;
using System.Windows.Data;
using System.Text.RegularExpressions;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModel.Forms
{
    /// <summary>
    ///   The EditFormTemplateViewModel ViewModel</summary>
    public partial class EditFormTemplateViewModel : BaseNavigationViewModel
    {
        #region Private Fields
        /// <summary>
        /// Invoked by the Closed handler, and only after Save has succeeded, so closing without
        /// saving never calls it.
        /// </summary>
        private Action _closeAction;
        /// <summary>
        /// Form to link the template to; when it is non-blank after a successful save, a
        /// FormTemplateArrangementLight is saved for it.
        /// </summary>
        private string _formId;
        /// <summary>
        /// Its FormTemplateId decides IsEditMode in the constructor and is the id GetTemplate
        /// loads; a null value or a blank id means a new template.
        /// </summary>
        private FormTemplateLight _formTemplateLight;
        /// <summary>
        /// Controls created during the current Save that have no FormTemplateControlId yet. Save
        /// removes the previous batch from Template.FormTemplateControls before rebuilding, so a
        /// retry after a failed save does not append the same new controls twice.
        /// </summary>
        private List<FormTemplateControl> _addedControls;
        /// <summary>
        /// Ids of controls to delete remotely during Save. UpdateRows adds the ids of cells in
        /// dropped rows, and SaveColumnControl adds the id of any cell that reports IsDeleted; Save
        /// passes each id to DeleteColumn.
        /// </summary>
        private List<string> _deletedControls;
        /// <summary>
        /// Preview grid-table control set by BuildGridContentPreview. AddRow, DeleteRow, the insert
        /// handlers and IsGridEdit act on it, and IsEditEnable depends on it having columns.
        /// </summary>
        private VGridView _gridControl;
        /// <summary>
        /// Becomes true only after the template and any arrangement have saved; reset at the start
        /// of every Save.
        /// </summary>
        private bool _isSave;
        /// <summary>
        /// True from the grid's AddingNewDataItem until RowEditEnded; while it is set, AddCommand
        /// is disabled so that only one insert is pending at a time.
        /// </summary>
        private bool _isInEditMode;

        #endregion Private Fields

        #region Commands
        /// <summary>
        /// Recomputed after every property change from whether the preview grid exists and has at
        /// least one column.
        /// </summary>
        public bool IsEditEnable
        {
            get
            {
                return this._isEditEnable;
            }
            set
            {
                Set(() => IsEditEnable, ref this._isEditEnable, value);
            }
        }
        #endregion
        /// <summary>
        /// Set once in the constructor. When true, SetColumnEditability disables the cells in
        /// columns 2 to 4 of every row.
        /// </summary>
        public bool IsEditMode
        {
            get
            {
                return this._isEditMode;
            }
            set
            {
                Set(() => IsEditMode, ref this._isEditMode, value);
            }
        }
        #region Properties
        /// <summary>
        /// Replaced by the name plus " Preview" whenever TemplateName is non-blank; clearing the
        /// name leaves the last header in place.
        /// </summary>
        private string _templatePreviewHeader = "Template Preview";
		/// <summary>
        ///   Gets or sets the _templatePreviewHeader.</summary>
        public string TemplatePreviewHeader
        {
            get
            {
                return this._templatePreviewHeader;
            }
            set
            {
                Set(() => TemplatePreviewHeader, ref this._templatePreviewHeader, value);
            }
        }
        /// <summary>
        /// Labels of the read-only grid-table columns, written by SetControl as text such as "A, B
        /// and C", and null when no column is read-only.
        /// </summary>
        public string EditedColumns
        {
            get
            {
                return this._editedColumns;
            }
            set
            {
                Set(() => EditedColumns, ref this._editedColumns, value);
            }
        }
        /// <summary>
        /// Kept equal to whether TemplateName is non-blank by the property-changed handler.
        /// </summary>
        public bool IsTemplateNamePopulated
        {
            get
            {
                return this._isTemplateNamePopulated;
            }
            set
            {
                Set(() => IsTemplateNamePopulated, ref this._isTemplateNamePopulated, value);
            }
        }
        /// <summary>
        /// Loaded by GetTemplate or created by Save; the private setter stops outside code from
        /// replacing it, while Save edits its contents in place.
        /// </summary>
        public FormTemplate Template
        {
            get
            {
                return this._template;
            }
            private set
            {
                Set(() => Template, ref this._template, value);
            }
        }
        /// <summary>
        /// Generated XAML for the whole preview. RefreshPreview rewrites it, CanSave requires it to
        /// be non-blank, and Save stores it as Template.TemplateXaml once it parses.
        /// </summary>
        public string TemplateContents
        {
            get
            {
                return this._TemplateContents;
            }
            set
            {
                Set(() => TemplateContents, ref this._TemplateContents, value);
            }
        }
        /// <summary>
        /// Used as the group header, as the prefix or suffix of generated control names and as the
        /// saved template name; every change rebuilds the preview.
        /// </summary>
        public string TemplateName
        {
            get
            {
                return this._templateName;
            }
            set
            {
                Set(() => TemplateName, ref this._templateName, value);
            }
        }
        /// <summary>
        /// Changing it runs UpdateColumns, enables vertical split only at exactly 4 (turning the
        /// split off for any other count) and rebuilds the preview.
        /// </summary>
        public int ColumnNumbers
        {
            get
            {
                return this._columnNumbers;
            }
            set
            {
                Set(() => ColumnNumbers, ref this._columnNumbers, value);
            }
        }
        /// <summary>
        /// Changing it runs UpdateRows, which adds rows to or removes rows from the end of Layout.
        /// </summary>
        public int RowNumbers
        {
            get
            {
                return this._rowNumbers;
            }
            set
            {
                Set(() => RowNumbers, ref this._rowNumbers, value);
            }
        }
        /// <summary>
        /// The six control kinds a cell can take, each with the markup pattern SetControl fills in;
        /// BuildColumn matches saved controls against this list, so it must be filled before
        /// BuildPage runs.
        /// </summary>
        public List<TemplateLookup> AvailableControls
        {
            get
            {
                return this._availableControls;
            }
            set
            {
                Set(() => AvailableControls, ref this._availableControls, value);
            }
        }
        /// <summary>
        /// True when ColumnNumbers is at least 1; SetControl requires it before writing any cell,
        /// whatever the cell's column.
        /// </summary>
        public bool IsColumn1Visible
        {
            get
            {
                return this._isColumn1Visible;
            }
            set
            {
                Set(() => IsColumn1Visible, ref this._isColumn1Visible, value);
            }
        }
        public bool IsColumn1Enabled
        {
            get
            {
                return this._isColumn1Enabled;
            }
            set
            {
                Set(() => IsColumn1Enabled, ref this._isColumn1Enabled, value);
            }
        }
        /// <summary>
        /// The flags for columns 2 to 4 decide whether SetColumnEditability updates MaxColumnSpan
        /// and IsColumnEnabled for those cells.
        /// </summary>
        public bool IsColumn2Visible
        {
            get
            {
                return this._isColumn2Visible;
            }
            set
            {
                Set(() => IsColumn2Visible, ref this._isColumn2Visible, value);
            }
        }
        public bool IsColumn2Enabled
        {
            get
            {
                return this._isColumn2Enabled;
            }
            set
            {
                Set(() => IsColumn2Enabled, ref this._isColumn2Enabled, value);
            }
        }
        public bool IsColumn3Visible
        {
            get
            {
                return this._isColumn3Visible;
            }
            set
            {
                Set(() => IsColumn3Visible, ref this._isColumn3Visible, value);
            }
        }
        public bool IsColumn3Enabled
        {
            get
            {
                return this._isColumn3Enabled;
            }
            set
            {
                Set(() => IsColumn3Enabled, ref this._isColumn3Enabled, value);
            }
        }
        public bool IsColumn4Visible
        {
            get
            {
                return this._isColumn4Visible;
            }
            set
            {
                Set(() => IsColumn4Visible, ref this._isColumn4Visible, value);
            }
        }
        public bool IsColumn4Enabled
        {
            get
            {
                return this._isColumn4Enabled;
            }
            set
            {
                Set(() => IsColumn4Enabled, ref this._isColumn4Enabled, value);
            }
        }
        /// <summary>
        /// Set true only when ColumnNumbers changes to 4, and false when it changes to any other
        /// count.
        /// </summary>
        public bool IsVerticalSplitEnabled
        {
            get
            {
                return this._isVerticalSplitEnabled;
            }
            set
            {
                Set(() => IsVerticalSplitEnabled, ref this._isVerticalSplitEnabled, value);
            }
        }
        /// <summary>
        /// Selects BuildSplitGroupXaml over BuildGroupXaml. It is forced false whenever
        /// ColumnNumbers changes to anything but 4, and each change rebuilds the preview.
        /// </summary>
        public bool IsVerticalSplit
        {
            get
            {
                return this._isVerticalSplit;
            }
            set
            {
                Set(() => IsVerticalSplit, ref this._isVerticalSplit, value);
            }
        }
        /// <summary>
        /// One FormLayout per row, each holding four FormLayoutColumn cells, with the row's
        /// RowIndex giving its Grid.Row in the markup. It stays null until UpdateRows or BuildPage
        /// creates it, and RefreshPreview does nothing while it is null.
        /// </summary>
        public SpecialisedObservableCollection<FormLayout> Layout
        {
            get
            {
                return this._layout;
            }
            set
            {
                Set(() => Layout, ref this._layout, value);
            }
        }
        /// <summary>
        /// Parsed form of TemplateContents; SaveGrid and BuildGridContentPreview look up named grid
        /// tables inside it with FindName.
        /// </summary>
        public Grid TemplateContent
        {
            get
            {
                return this._templateContent;
            }
            set
            {
                Set(() => TemplateContent, ref this._templateContent, value);
            }
        }
        /// <summary>
        /// Two choices whose Identifier is the string form of a bool (Left is false, Top is true),
        /// so the handler can turn the selection into IsLabelPositionTop with Convert.ToBoolean.
        /// </summary>
        public List<Lookup> LabelPositions
        {
            get
            {
                return this._labelPositions;
            }
            set
            {
                Set(() => LabelPositions, ref this._labelPositions, value);
            }
        }
        public Lookup SelectedLabelPosition
        {
            get
            {
                return this._selectedLabelPosition;
            }
            set
            {
                Set(() => SelectedLabelPosition, ref this._selectedLabelPosition, value);
            }
        }
        public bool IsGridEdit
        {
            get
            {
                return this._isGridEdit;
            }
            set
            {
                // On a real change, each preview grid column's IsReadOnly is inverted rather than
                // set from the new value; assigning the current value does nothing because Set
                // then returns false.
                if (Set(() => IsGridEdit, ref this._isGridEdit, value))
                {
                    if (_gridControl != null)
                    {
                        foreach (var column in _gridControl.Columns)
                        {
                            column.IsReadOnly = !column.IsReadOnly;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Bound two-way to the preview grid's selection. It is typed dynamic because grid rows are
        /// built at run time, so DeleteRow reads RowIndex late-bound.
        /// </summary>
        public dynamic SelectedItem
        {
            get
            {
                return this._selectedItem;
            }
            set
            {
                this._selectedItem = value;
                this.RaisePropertyChanged(() => this.SelectedItem);
                // The setter raises a change on every assignment, even an equal value, and then
                // re-queries DeleteRowCommand, which needs a selection.
                if (_deleteRowCommand != null)
                {
                    _deleteRowCommand.RaiseCanExecuteChanged();
                }
            }
        }
        #endregion Properties

        #region Command Handlers
        /// <summary>
        /// Gets the save command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access. The async lambda runs without being awaited by the
                // command, so Save catches its own errors; the handler re-queries CanSave after
                // every property change.
                return _saveCommand ?? (_saveCommand = new RelayCommand(
                    async () => await Save(),
                    () => CanSave()));
            }
        }
        private RelayCommand _saveCommand;
        /// <summary>
        /// Gets the delete row command.
        /// </summary>
        public RelayCommand DeleteRowCommand
        {
            get
            {
                // Enabled only while a grid row is selected.
                return _deleteRowCommand ?? (_deleteRowCommand = new RelayCommand(
                    () => DeleteRow(),
                    () => CanDeleteRow()));
            }
        }
        private RelayCommand _deleteRowCommand;
        /// <summary>
        /// Gets the add command.
        /// </summary>
        public RelayCommand<object> AddCommand
        {
            get
            {
                // Starts an insert on the preview grid; disabled while no grid exists or while an
                // insert is already pending.
                return _addCommand ?? (_addCommand = new RelayCommand<object>(
                    (newObject) => AddRow(newObject),
                    (newObject) => CanAddRow(newObject)));
            }
        }
        private RelayCommand<object> _addCommand;
        #endregion
        #region Constructor
        public EditFormTemplateViewModel(EditFormTemplateViewModelParameters parameters, INavigationContext navigationContext)
            : base("", "", navigationContext, new ResourceIcon("PurchasingGeometry"))
        {
            // parameters may be null, which gives an add-mode view model with no close action and
            // no form link.
            if (parameters != null)
            {
                _closeAction = parameters.CloseAction;
                _formId = parameters.FormId;
                _formTemplateLight = parameters.FormTemplate;
            }
            // Edit mode needs a template whose FormTemplateId is non-blank; a template object with
            // a blank id still counts as adding.
            IsEditMode = _formTemplateLight != null && !string.IsNullOrWhiteSpace(_formTemplateLight.FormTemplateId);
            if (IsEditMode)
            {
                Title = "Edit Template";
                Description = "Edit Template";
            }
            else
            {
                Title = "Add Template";
                Description = "Add Template";
            }
            // Cleanup removes both of these subscriptions.
            this.PropertyChanged += EditFormTemplateViewModel_PropertyChanged;
            Closed += EditFormTemplateViewModel_Closed;
        }
        #endregion

        #region Design-Time Constructor
        /// <summary>
        /// Has no navigation context and no event subscriptions, so none of the reactive behaviour
        /// runs.
        /// </summary>
        public EditFormTemplateViewModel() : base("Edit Template", "Edit Template", new ResourceIcon("PurchasingGeometry"))
        {
        }
        #endregion

        /// <summary>
        /// Reacts to this object's own property changes. Each case reshapes state and rebuilds the
        /// preview. Every change, whatever its name, then recomputes IsEditEnable and re-queries
        /// SaveCommand so CanSave sees the new name, contents or layout.
        /// </summary>
        private void EditFormTemplateViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            switch (eventArgs.PropertyName)
            {
                case nameof(TemplateName):
                    if (!string.IsNullOrWhiteSpace(TemplateName))
                    {
                        IsTemplateNamePopulated = true;
                        TemplatePreviewHeader = TemplateName + " Preview";
                    }
                    else
                    {
                        IsTemplateNamePopulated = false;
                    }
                    // The name feeds generated control names and the group header, so the markup
                    // is rebuilt.
                    RefreshPreview();
                    break;
                case nameof(Template):
                    break;
                case nameof(ColumnNumbers):
                    // UpdateColumns clears cells past the new count before the preview is rebuilt,
                    // so removed columns drop out of the markup. Setting IsVerticalSplit false
                    // below re-enters this handler, which refreshes once, and the refresh after it
                    // runs again.
                    UpdateColumns();
                    if (ColumnNumbers == 4)
                    {
                        IsVerticalSplitEnabled = true;
                    }
                    else
                    {
                        IsVerticalSplitEnabled = false;
                        IsVerticalSplit = false;
                    }
                    RefreshPreview();
                    break;
                case nameof(RowNumbers):
                    UpdateRows();
                    break;
                case nameof(SelectedLabelPosition):
                    // Identifier holds "True" or "False", which Convert.ToBoolean reads; a null
                    // selection leaves IsLabelPositionTop unchanged but still rebuilds the
                    // preview.
                    if (SelectedLabelPosition != null) IsLabelPositionTop = Convert.ToBoolean(SelectedLabelPosition.Identifier);
                    RefreshPreview();
                    break;
                case nameof(IsVerticalSplit):
                    RefreshPreview();
                    break;
                default:
                    break;
            }
            // Set raises a change only when the value differs, so the nested call it causes
            // computes the same value and stops.
            IsEditEnable = _gridControl != null && _gridControl.Columns != null && _gridControl.Columns.Count > 0;
            // The command is re-queried only once it exists; reading the property first would
            // create it here.
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Runs whenever the view closes; the caller's action fires only for a close that follows a
        /// successful save.
        /// </summary>
        private void EditFormTemplateViewModel_Closed(object sender, EventArgs eventArgs)
        {
            if (_closeAction != null && _isSave)
            {
                _closeAction();
            }
        }

        #region DataGrid AddRow    
        /// <summary>
        /// Raised by the preview grid when an insert begins, whether from AddRow or from the grid's
        /// own new-row UI. It marks an insert as pending so AddCommand stays disabled until
        /// DgOnRowEditEnded.
        /// </summary>
        private void Control_AddingNewDataItem(object sender, GridViewAddingNewEventArgs eventArgs)
        {
            _isInEditMode = true;
            if (_addCommand != null)
            {
                _addCommand.RaiseCanExecuteChanged();
            }
            int newRowIndex = -1;
            // Looks for the highest stored RowIndex among the contents of the control behind each
            // row's first cell, stopping at the first row that has one; otherwise it falls back to
            // the grid's item count.
            if (Layout != null && Layout.Any() && _template != null)
            {
                foreach (var editItem in Layout)
                {
                    var formTemplateControl = _template.FormTemplateControls != null ? _template.FormTemplateControls.Where(x => x.FormTemplateControlId == editItem.Column1.ControlId).FirstOrDefault() : null;
                    if (formTemplateControl != null && formTemplateControl.FormTemplateControlsContents != null && formTemplateControl.FormTemplateControlsContents.Any(x => x.RowIndex.HasValue))
                    {
                        newRowIndex = formTemplateControl.FormTemplateControlsContents.Where(y => y.RowIndex.HasValue).Select(x => x.RowIndex.Value).Max();                      
                    }
                    if (newRowIndex > -1)
                    {
                        break;
                    }
                }
            }
            if (newRowIndex == -1)
            {
                if (_gridControl != null && _gridControl.ItemsSource != null)
                {
                    var datasource = _gridControl.ItemsSource as ICollection<object>;
                    newRowIndex = datasource.Count;
                }
            }
        }

        /// <summary>
        /// When an insert ends with new data, gives the new row a RowIndex above every index
        /// already in use, considering both the stored cell contents and the rows already in the
        /// grid, and then clears the pending-insert flag.
        /// </summary>
        private void DgOnRowEditEnded(object sender, GridViewRowEditEndedEventArgs eventArguments)
        {
            if (eventArguments != null && eventArguments.NewData != null && eventArguments.EditOperationType == GridViewEditOperationType.Insert)
            {
                int newRowIndex = -1;
                int max = -1;
                int maxData = -1;
                if (Layout != null && Layout.Any() && _template != null)
                {
                    foreach (var editItem in Layout)
                    {
                        // Only the control behind each row's first cell is consulted, and the loop
                        // stops at the first control whose contents carry a row index.
                        var formTemplateControl = _template.FormTemplateControls != null ? _template.FormTemplateControls.Where(x => x.FormTemplateControlId == editItem.Column1.ControlId).FirstOrDefault() : null;
                        if (formTemplateControl != null && formTemplateControl.FormTemplateControlsContents != null && formTemplateControl.FormTemplateControlsContents.Any(x => x.RowIndex.HasValue))
                        {
                            // The stored maximum is taken plus one here, before it is compared
                            // with the grid rows below.
                            max = formTemplateControl.FormTemplateControlsContents.Where(y => y.RowIndex.HasValue).Select(x => x.RowIndex.Value).Max() + 1;
                        }
                        if (max > -1)
                        {
                            break;
                        }
                    }
                }
                if (_gridControl != null)
                {
                    var datasource = _gridControl.ItemsSource as ICollection<dynamic>;
                    if (datasource == null || !datasource.Any())
                    {
                        return;
                    }
                    // The PropertyInfo list comes from the first item's runtime type and is used
                    // for every item, so all rows must share that type.
                    System.Reflection.PropertyInfo[] objectProperties = datasource.First().GetType().GetProperties();
                    foreach (var item in datasource)
                    {
                        var itemRowIndex = objectProperties.FirstOrDefault(x => x.Name == "RowIndex");
                        if (itemRowIndex != null)
                        {
                            var itemRowIndexVal = (int)itemRowIndex.GetValue(item);
                            if (itemRowIndexVal > maxData)
                            {
                                maxData = itemRowIndexVal;
                            }
                        }
                    }
                }
                // Example: stored contents reaching RowIndex 2 give max 3, and grid rows numbered
                // 0 to 4 give maxData 4, so the new row gets 5. When neither source has an index,
                // newRowIndex stays -1 and the row is left as it is.
                if (max >= 0 || maxData >= 0)
                {
                    newRowIndex = (max > maxData ? max : maxData) + 1;                    
                }
                if (newRowIndex >= 0)
                {
                    // RowIndex is set through reflection because the row objects are generated
                    // types with no compile-time shape.
                    var objectProperties = eventArguments.NewData.GetType().GetProperties();
                    var itemRowIndex = objectProperties.FirstOrDefault(x => x.Name == "RowIndex");
                    if (itemRowIndex != null)
                    {
                        itemRowIndex.SetValue(eventArguments.NewData, newRowIndex);
                    }
                } 
            }
            // Reached for edits as well as inserts, unless the early return above is taken, and
            // re-enables AddCommand.
            _isInEditMode = false;
            if (_addCommand != null)
            {
                _addCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        protected override void Initialise()
        {
            // base.Initialise runs as soon as InitialisePage reaches its first await, so the
            // template may still be loading at that point.
            var task = InitialisePage(); //InitialisePage must return task type instead of void for if it is to be awaited
            base.Initialise();
        }

        #region CommandHandlers
        private bool CanAddRow(object newObject)
        {
            // Needs a preview grid and no insert already in progress.
            return _gridControl != null && !_isInEditMode;
        }
        private void AddRow(object neObject)
        {
            if (_gridControl != null)
            {
                // Queues Telerik's BeginInsert command and runs it at once, which opens the grid's
                // insert row and raises AddingNewDataItem.
                _gridControl.PendingCommands.Add(RadGridViewCommands.BeginInsert);
                _gridControl.ExecutePendingCommand();
            }
        }
        private bool CanDeleteRow()
        {
            return SelectedItem != null;
        }
        /// <summary>
        /// Deletes row
        /// </summary>
        private void DeleteRow()
        {
            // The grid must keep at least one row, so with exactly one item the user gets an alert
            // and nothing is removed.
            var itemSource = _gridControl.ItemsSource as ICollection<object>;
            if (itemSource != null && itemSource.Count == 1)
            {
                VMService.DialogService.Alert("Cannot delete all rows. Atleast one row required.");
            }
            else if (itemSource != null && itemSource.Any() && SelectedItem != null)
            {
                // For the control behind each row's first cell, stored contents whose RowIndex
                // equals the selected row's are flagged Isdeleted rather than removed from their
                // list.
                if (Layout != null && Layout.Any() && _template != null)
                {
                    foreach (var editItem in Layout)
                    {
                        var formTemplateControl = _template.FormTemplateControls != null ? _template.FormTemplateControls.Where(x => x.FormTemplateControlId == editItem.Column1.ControlId).FirstOrDefault() : null;
                        if (formTemplateControl != null && formTemplateControl.FormTemplateControlsContents != null && formTemplateControl.FormTemplateControlsContents.Any(x => x.RowIndex == SelectedItem.RowIndex))
                        {
                            formTemplateControl.FormTemplateControlsContents.Where(x => x.RowIndex == SelectedItem.RowIndex).ToList().ForEach(y => y.Isdeleted = true);
                        }
                    }
                }

                // Removes the row from the grid's source; clearing SelectedItem afterwards
                // re-queries DeleteRowCommand.
                itemSource.Remove(SelectedItem);
                SelectedItem = null;
            }
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Initialises the page.
        /// </summary>
        /// <returns></returns>
        private async Task InitialisePage()
        {
            // Fresh tracking lists for this editing session.
            _addedControls = new List<FormTemplateControl>();
            _deletedControls = new List<string>();
            // Awaited before anything else because BuildPage and the edit-or-add choice below read
            // Template.
            await GetTemplate();
            LabelPositions = new List<Lookup> {
                    new Lookup { Identifier = false.ToString(), Description = "Left" },
                    new Lookup { Identifier = true.ToString(), Description = "Top" }
                };
            // Defaults the label position to Left; on a first run the resulting refresh does
            // nothing because Layout is still null.
            SelectedLabelPosition = LabelPositions.Where(x => x.Identifier == false.ToString()).FirstOrDefault();
            // Must run before BuildPage, whose BuildColumn looks cells up in AvailableControls.
            PopulateAvailableControls();
            // A loaded template with an id is rebuilt into Layout and previewed; otherwise the
            // editor starts with one row and one column.
            if (Template != null && !string.IsNullOrWhiteSpace(Template.FormTemplateId))
            {
                BuildPage();
                RefreshPreview();
            }
            else
            {
                // The backing fields are written directly so the property-changed handler does not
                // run. UpdateColumns and UpdateRows are then called explicitly, and UpdateRows
                // creates the single-row Layout.
                _rowNumbers = 1;
                _columnNumbers = 1;
                UpdateColumns();
                UpdateRows();
            }
        }
        /// <summary>
        /// Gets the template.
        /// </summary>
        /// <returns></returns>
        private async System.Threading.Tasks.Task GetTemplate()
        {
            try
            {
              // Any failure is swallowed and leaves Template null, which InitialisePage treats as
              // a new template. This includes the null reference raised when no template was
              // passed in.
              Template = await GeneratedFormsHelper.GetFormTemplate(_formTemplateLight.FormTemplateId);
            }
            catch
            {
                // ignore 404 (template might not exist)
            }
        }
        /// <summary>
        /// Builds the page.
        /// </summary>
        private void BuildPage()
        {
            // Each assignment passes through the property-changed handler. Setting RowNumbers
            // while Layout is null makes UpdateRows create empty rows, and the Layout built below
            // replaces them whenever the template has a control list.
            TemplateName = Template.Name;
            // A missing count defaults to one column or one row, and a missing flag to false.
            ColumnNumbers = Template.NumberOfColumns.HasValue ? Template.NumberOfColumns.Value : 1;
            RowNumbers = Template.NumberOfRows.HasValue ? Template.NumberOfRows.Value : 1;
            IsVerticalSplit = Template.IsSplitVertically.HasValue ? Template.IsSplitVertically.Value : false;
            IsLabelPositionTop = Template.IsTopLabel.HasValue ? Template.IsTopLabel.Value : false;
            if (Template.FormTemplateControls != null)
            {
                Layout = new SpecialisedObservableCollection<FormLayout>();
                // Rows are rebuilt from 0 to RowNumbers - 1, and each saved control is placed by
                // its RowIndex and ColumnIndex. Controls whose indexes fall outside those ranges
                // are not placed, and when two controls share a position the later one in the list
                // wins.
                for (var r = 0; r < RowNumbers; r++)
                {
                    var row = new FormLayout(RefreshPreview, NavigationContext);
                    row.RowIndex = r;
                    var controls = Template.FormTemplateControls.Where(x => x.RowIndex == r).ToList();
                    foreach (var control in controls)
                    {
                        if (control.ColumnIndex == 0)
                        {
                            row.Column1 = BuildColumn(control);
                        }
                        if (control.ColumnIndex == 1)
                        {
                            row.Column2 = BuildColumn(control);
                        }
                        if (control.ColumnIndex == 2)
                        {
                            row.Column3 = BuildColumn(control);
                        }
                        if (control.ColumnIndex == 3)
                        {
                            row.Column4 = BuildColumn(control);
                        }
                    }
                    Layout.Add(row);
                }
            }
        }
        /// <summary>
        /// Builds the column.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <returns></returns>
        private FormLayoutColumn BuildColumn(FormTemplateControl control)
        {
            ControlType controlType;
            // Name holds the ControlType name that SaveColumnControl writes, so it parses back to
            // the same kind; any other name falls back to TextBox.
            if (!Enum.TryParse(control.Name, out controlType))
            {
                controlType = ControlType.TextBox;
            }
            // SelectedControlColumn is null when AvailableControls has no entry for the parsed
            // type.
            var col = new FormLayoutColumn(RefreshPreview, NavigationContext) { ControlId = control.FormTemplateControlId, SelectedControlColumn = AvailableControls.Where(x => x.ControlType == controlType).FirstOrDefault(), ColumnLabel = control.Label, ColumnSpan = control.ColumnSpan, IsRequired = control.IsRequired};
            if (control.FormTemplateControlsContents != null && control.FormTemplateControlsContents.Any())
            {
                // Ordered by RowIndex and then ItemIndex; a null RowIndex sorts first, so the
                // column header entries come before the cell entries.
                col.GridColumns = new SpecialisedObservableCollection<FormTemplateControlsContent>(control.FormTemplateControlsContents.OrderBy(x => x.RowIndex).ThenBy(x => x.ItemIndex));
            }
            return col;
        }
        /// <summary>
        /// Populates the controls.
        /// </summary>
        private void PopulateAvailableControls()
        {
            // Each MarkupElements pattern takes {0} for the generated name. The grid pattern also
            // takes column, row, span and CanUserInsertRows as {1} to {4}, and its doubled braces
            // come out of string.Format as single ones. The dropdown, radio button and grid
            // patterns leave their element open for SetControl to fill and close.
            var controls = new List<TemplateLookup>();
            controls.Add(new TemplateLookup { Description = "Checkbox", MarkupElements = new List<string> { "<CheckBox Name='{0}'/>" }, ControlType = ControlType.CheckBox });
            controls.Add(new TemplateLookup { Description = "Date Picker", MarkupElements = new List<string> { "<telerik:RadDateTimePicker x:Name='{0}' InputMode='DatePicker'/>" }, ControlType = ControlType.DateTimePicker });
            controls.Add(new TemplateLookup { Description = "Dropdown", MarkupElements = new List<string> { "<telerik:RadComboBox x:Name='{0}'>" }, ControlType = ControlType.Dropdown });
            controls.Add(new TemplateLookup { Description = "Grid Table", MarkupElements = new List<string> { "<controls:VGridView x:Name='{0}' Grid.Column='{1}' Grid.Row='{2}' Grid.ColumnSpan='{3}' Margin='{{StaticResource MarginSmallLTRB}}' IsReadOnly='False' AutoGenerateColumns='False'  CanUserInsertRows='{4}' CanUserDeleteRows='True' NewRowPosition='Bottom'>" }, ControlType = ControlType.VGridView });
            controls.Add(new TemplateLookup { Description = "Radio Button", MarkupElements = new List<string> { "<RadioButton Name='{0}'>" }, ControlType = ControlType.RadioButton });
            controls.Add(new TemplateLookup { Description = "Textbox", MarkupElements = new List<string> { "<TextBox x:Name='{0}'/>" }, ControlType = ControlType.TextBox });
            AvailableControls = controls;
        }
        /// <summary>
        /// Updates the columns.
        /// </summary>
        private void UpdateColumns()
        {
            // Visibility follows the count; for example, 3 shows columns 1 to 3.
            IsColumn1Visible = ColumnNumbers >= 1 ? true : false;
            IsColumn2Visible = ColumnNumbers >= 2 ? true : false;
            IsColumn3Visible = ColumnNumbers >= 3 ? true : false;
            IsColumn4Visible = ColumnNumbers >= 4 ? true : false;
            if (Layout != null)
            {
                foreach (var row in Layout)
                {
                    // Cells past the new count lose their label and control and go back to span 1,
                    // which keeps them out of both the markup and the save. For example, going
                    // from 4 columns to 2 clears Column3 and Column4 in every row. Column1 is
                    // never cleared.
                    if (ColumnNumbers < 4)
                    {
                        row.Column4.ColumnLabel = null;
                        row.Column4.SelectedControlColumn = null;
                        row.Column4.ColumnSpan = 1;                        
                    }
                    if (ColumnNumbers < 3)
                    {
                        row.Column3.ColumnLabel = null;
                        row.Column3.SelectedControlColumn = null;
                        row.Column3.ColumnSpan = 1;
                    }
                    if (ColumnNumbers < 2)
                    {
                        row.Column2.ColumnLabel = null;
                        row.Column2.SelectedControlColumn = null;
                        row.Column2.ColumnSpan = 1;
                    }
                }
            }
        }
        /// <summary>
        /// Updates the rows.
        /// </summary>
        private void UpdateRows()
        {
            // A null Layout is created with RowNumbers empty rows; an existing Layout is shrunk or
            // grown at its end to match RowNumbers.
            if (Layout == null)
            {
                var l = new SpecialisedObservableCollection<FormLayout>();
                for (var r = 0; r < RowNumbers; r++)
                    l.Add(new FormLayout(RefreshPreview, NavigationContext) { RowIndex = r });
                Layout = l;
            }
            else
            {
                // Rows are dropped from the end. With 5 rows and RowNumbers 3, the loop picks
                // positions 4 and 5, which are Layout[3] and Layout[4].
                if (RowNumbers < Layout.Count)
                {
                    var deleteList = new List<FormLayout>();
                    for (var r = 1; r <= Layout.Count; r++)
                        if (r > RowNumbers)
                            deleteList.Add(Layout[r-1]);
                    foreach(var del in deleteList)
                    {
                        // Each cell of a dropped row queues its ControlId for deletion in Save and
                        // runs its own DeleteCommand before the row is removed.
                        if(del.Column1 != null)                        {
                            _deletedControls.Add(del.Column1.ControlId);
                            del.Column1.DeleteCommand.Execute(null);
                        }
                        if (del.Column2 != null)
                        {
                            _deletedControls.Add(del.Column2.ControlId);
                            del.Column2.DeleteCommand.Execute(null);
                        }
                        if (del.Column3 != null)
                        {
                            _deletedControls.Add(del.Column3.ControlId);
                            del.Column3.DeleteCommand.Execute(null);
                        }
                        if (del.Column4 != null)
                        {
                            _deletedControls.Add(del.Column4.ControlId);
                            del.Column4.DeleteCommand.Execute(null);
                        }
                        Layout.Remove(del);
                    }
                    // Renumbers RowIndex to match positions so the Grid.Row values in the markup
                    // stay contiguous from 0.
                    if (RowNumbers == Layout.Count)
                    {
                        for (var r = 0; r < RowNumbers; r++)
                        {
                            Layout[r].RowIndex = r;
                        }
                    }
                }
                else if (RowNumbers > Layout.Count)
                {
                    // New rows continue the numbering; growing from 3 rows to 5 adds rows with
                    // RowIndex 3 and 4.
                    var number = RowNumbers - Layout.Count;
                    var last = Layout.Count;
                    for (var r = 0; r < number; r++)
                        Layout.Add(new FormLayout(RefreshPreview, NavigationContext) { RowIndex = r + last });
                }
                // The collection instance is unchanged, so the change is raised explicitly for
                // bindings that read Layout as a whole.
                RaisePropertyChanged(() => Layout);
            }
        }
        /// <summary>
        /// Determines whether this instance can save.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can save; otherwise, <c>false</c>.
        /// </returns>
        private bool CanSave()
        {
            // Needs a name, generated markup and at least one row; TemplateContents is null while
            // a preview build fails, which disables saving.
            return !string.IsNullOrWhiteSpace(TemplateName) && !string.IsNullOrWhiteSpace(TemplateContents) && Layout != null && Layout.Any();
        }
        /// <summary>
        /// Saves this instance.
        /// </summary>
        private async Task Save()
        {
            // Cleared first so a failed attempt never lets the Closed handler run the close
            // action.
            _isSave = false;
            if (string.IsNullOrWhiteSpace(TemplateName))
            {
                VMService.DialogService.Alert("No Name selected for template.");
                return;
            }
            try
            {
                // Parsed only to validate it: malformed markup throws XamlParseException, which is
                // logged before Template is touched.
                XamlReader.Parse(TemplateContents);
                if (Template == null)
                {
                    // A brand-new template gets its creation time and a not-deleted flag; an
                    // existing template keeps its own values.
                    Template = new FormTemplate();
                    Template.DateCreated = DateTime.Now;
                    Template.Isdeleted = false;
                }
                Template.Name = TemplateName;
                Template.TemplateXaml = TemplateContents;
                Template.NumberOfColumns = ColumnNumbers;
                Template.NumberOfRows = RowNumbers;
                Template.IsSplitVertically = IsVerticalSplit;
                Template.IsTopLabel = IsLabelPositionTop;
                if (Template.FormTemplateControls == null)
                    Template.FormTemplateControls = new List<FormTemplateControl>();
                // Removes the new controls appended by an earlier attempt, which are rebuilt below
                // from the current layout; clearing the list then starts this attempt's batch.
                foreach (var previousControl in _addedControls)
                {
                    Template.FormTemplateControls.Remove(previousControl);
                }
                _addedControls.Clear();

                //Build Controls
                var row = 0;
                foreach (var item in Layout)
                {
                    // Cells are saved one after another in column order. SaveColumnControl either
                    // updates a matching existing control in place or queues a new one in
                    // _addedControls.
                    await SaveColumnControl(item.Column1, row, 0);
                    await SaveColumnControl(item.Column2, row, 1);
                    await SaveColumnControl(item.Column3, row, 2);
                    await SaveColumnControl(item.Column4, row, 3);
                    row++;
                }
                // New controls join the template only after every cell has been processed.
                foreach (var addedControl in _addedControls)
                {
                    Template.FormTemplateControls.Add(addedControl);
                }
                // Deletions are sent one by one before the template itself is saved; DeleteColumn
                // swallows its own failures, so a failed delete does not stop the save.
                foreach (var deletedControl in _deletedControls)
                {
                    await DeleteColumn(deletedControl);
                }

                var save = await GeneratedFormsHelper.SaveFormTemplate(Template);
                // A null response or a null Result counts as failure: an error alert is shown and
                // the view stays open.
                if (save != null && save.Result != null)
                {
                    //Save Template Arrangement for added Form
                    if (!string.IsNullOrWhiteSpace(_formId))
                    {
                        var arrangement = new FormTemplateArrangementLight();
                        arrangement.FormId = _formId;
                        arrangement.TemplateId = save.Result.FormTemplateId;
                        // The new arrangement is ordered after the template's existing ones; for
                        // example, two existing arrangements give order 2. Convert.ToByte throws
                        // above 255, which reaches the general catch after the template has
                        // already been saved.
                        arrangement.TemplateOrder = Template.FormTemplateArrangements != null ? Convert.ToByte(Template.FormTemplateArrangements.Count) : Convert.ToByte(0);
                        var saveArrangement = await GeneratedFormsHelper.SaveFormTemplateArrangement(arrangement);
                    }
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Template saved successfully.");
                    // Set before Close so the Closed handler runs the caller's close action.
                    _isSave = true;
                    Close();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Template save fialed.");
                }
            }
            catch (XamlParseException xe)
            {
                // Errors are logged rather than shown in an alert, and the view stays open.
                VMService.LoggerService.Error("The entered template contents are not valid Xaml markup and cannot be saved:\r\n", xe.Message, xe);
            }
            catch (Exception ex)
            {
                VMService.LoggerService.Error("An error occurred saving the Template:\r\n", ex.Message, ex);
            }
        }

        /// <summary>
        /// Turns one layout cell into a FormTemplateControl at the given row and column. A cell is
        /// written only when it is enabled, has a control type and has a non-blank label. Cells
        /// disabled by SetColumnEditability are therefore skipped, and that includes columns 2 to 4
        /// whenever IsEditMode is true.
        /// </summary>
        private async Task SaveColumnControl(FormLayoutColumn column, int rowIndex, int columnIndex)
        {
            // A deleted cell only queues its id, at most once, and writes nothing else.
            if (column.IsDeleted && !_deletedControls.Contains(column.ControlId))
            {
                _deletedControls.Add(column.ControlId);
                return;
            }
            if (column != null && column.IsColumnEnabled && column.SelectedControlColumn != null && !string.IsNullOrWhiteSpace(column.ColumnLabel))
            {
                // An existing control is found by id in _template and edited in place; otherwise a
                // new control without an id is created.
                var control = _template.FormTemplateControls != null ? _template.FormTemplateControls.Where(x => x.FormTemplateControlId == column.ControlId).FirstOrDefault() : null;
                if (control == null)
                {
                    control = new FormTemplateControl();
                }
                // Name stores the ControlType name, which BuildColumn parses back when the
                // template is reloaded.
                control.Name = column.SelectedControlColumn.ControlType.ToString();
                control.Label = column.ColumnLabel;
                control.ColumnIndex = columnIndex;
                control.ColumnSpan = column.ColumnSpan;
                control.RowIndex = rowIndex;
                control.Isdeleted = column.IsDeleted;
                control.IsRequired = column.IsRequired;
                // Grid entries are merged by FormTemplateControlsContentId. An entry matched on a
                // non-null id is updated from the edited entry, and an unmatched entry is used as
                // it is. Only entries still without an id are appended, so entries that already
                // have an id are not added again.
                if (column.GridColumns != null)
                {
                    //Build Grid Columns     
                    if (control.FormTemplateControlsContents == null)
                    {
                        control.FormTemplateControlsContents = new List<FormTemplateControlsContent>();
                    }
                    foreach (var gridColumn in column.GridColumns)
                    {
                        var columnContent = control.FormTemplateControlsContents != null ? control.FormTemplateControlsContents.Where(x => gridColumn.FormTemplateControlsContentId != null && x.FormTemplateControlsContentId == gridColumn.FormTemplateControlsContentId).FirstOrDefault() : null;
                        if (columnContent == null)
                        {
                            columnContent = gridColumn;
                        }
                        columnContent.Isdeleted = gridColumn.Isdeleted;
                        columnContent.IsReadOnly = gridColumn.IsReadOnly;
                        columnContent.RowIndex = gridColumn.RowIndex;
                        columnContent.ItemIndex = gridColumn.ItemIndex;
                        columnContent.Label = gridColumn.Label;
                        columnContent.Name = gridColumn.Name;
                        if (string.IsNullOrEmpty(columnContent.FormTemplateControlsContentId))
                        {
                            control.FormTemplateControlsContents.Add(columnContent);
                        }
                    }
                    // Runs after the merge so the cell values read back from the preview grid are
                    // added to this control's contents too.
                    SaveGrid(column, control);
                }
                // A control without an id is new; Save adds it to the template after all cells
                // have been processed.
                if (string.IsNullOrEmpty(control.FormTemplateControlId))
                {
                    _addedControls.Add(control);
                }
            }
        }

        /// <summary>
        /// Copies the values shown in a grid-table preview back into the column's entries. Editable
        /// columns get an empty label for each row. Other properties become read-only entries whose
        /// Label is the cell value, so read-only columns are saved with their fixed data.
        /// </summary>
        private void SaveGrid(FormLayoutColumn column, FormTemplateControl control)
        {
            if (control != null)
            {
                // Tries two spellings of the generated name, with the template name first and with
                // it last, removing spaces and any character other than letters, digits and
                // underscore. SetControl likewise puts the template name last when it starts with
                // a digit.
                var controlName = column.ColumnName.Insert(0, TemplateName).Replace(" ", "");
                var controlName2 = (column.ColumnName + TemplateName).Replace(" ", "");
                controlName = Regex.Replace(controlName, @"[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);
                controlName2 = Regex.Replace(controlName2, @"[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);

                var tableName = TemplateContent.FindName(controlName);
                var tableName2 = TemplateContent.FindName(controlName2);
                var table = (tableName != null ? tableName : tableName2) as VGridView;
                if (table != null)
                {
                    var datasource = table.ItemsSource as ICollection<dynamic>;
                    if (datasource != null && datasource.Any())
                    {
                        System.Reflection.PropertyInfo[] objectProperties = datasource.First().GetType().GetProperties();
                        var fields = new List<string>();
                        // Header entries (RowIndex null) that are not read-only name the editable
                        // columns.
                        foreach (var gridColumn in column.GridColumns.Where(x => x.RowIndex == null))
                        {
                            if (!gridColumn.IsReadOnly)
                            {
                                fields.Add(gridColumn.Name);
                            }
                        }
                        var rowIndex = 0;
                        // A grid row's own RowIndex property, when present, decides which row its
                        // entries belong to; otherwise a running counter starting at 0 is used.
                        foreach (var item in datasource)
                        {
                            var itemRowIndex = objectProperties.FirstOrDefault(x => x.Name == "RowIndex");
                            if (itemRowIndex != null)
                            {
                                rowIndex = (int)itemRowIndex.GetValue(item);
                            }
                            foreach (var prop in objectProperties)
                            {
                                if (fields.Contains(prop.Name) || prop.Name == "RowIndex")
                                {
                                    // Editable cells are not stored as values: the entry at this
                                    // row and column, if there is one, has its label blanked.
                                    if (fields.Contains(prop.Name) && !string.Equals(prop.Name, "RowIndex", StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        var colIndex = -1;
                                        if (column.GridColumns.FirstOrDefault(x => x.RowIndex == null && x.Name == prop.Name) != null)
                                        {
                                            colIndex = column.GridColumns.FirstOrDefault(x => x.RowIndex == null && x.Name == prop.Name).ItemIndex;
                                        }
                                        var header = column.GridColumns.Where(x => x.RowIndex == rowIndex && x.ItemIndex == colIndex).FirstOrDefault();
                                        if (header != null)
                                        {
                                            header.Label = "";
                                        }
                                    }
                                    continue;
                                }
                                // j is the header ItemIndex for this property, or -1 when no
                                // header has the property's name. Entry names join the property
                                // name, the row and the column; for example, Qty in row 2 with
                                // ItemIndex 1 gives Qty21.
                                var j = -1;
                                if (column.GridColumns.FirstOrDefault(x => x.RowIndex == null && x.Name == prop.Name) != null)
                                {
                                    j = column.GridColumns.FirstOrDefault(x => x.RowIndex == null && x.Name == prop.Name).ItemIndex;
                                }
                                var propName = (prop.Name + rowIndex.ToString() + j.ToString()).Replace(" ", "");
                                propName = Regex.Replace(propName, @"[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);

                                var tboxcol = column.GridColumns.Where(x => x.RowIndex == rowIndex && x.ItemIndex == j).FirstOrDefault();
                                // A new read-only entry is added to both the column and the
                                // control only when the value is non-blank. An existing entry that
                                // is not deleted takes the current value, even a null one.
                                if (tboxcol == null)
                                {
                                    var value = prop.GetValue(item);
                                    string label = (value != null ? value.ToString() : null);
                                    if (!string.IsNullOrWhiteSpace(label))
                                    {
                                        var itemColumnNew = new FormTemplateControlsContent() { Name = propName, FormTemplateControlId = control.FormTemplateControlId, RowIndex = rowIndex, ItemIndex = j, Isdeleted = false, IsReadOnly = true, Label = label};
                                        column.GridColumns.Add(itemColumnNew);
                                        if (control.FormTemplateControlsContents != null)
                                        {
                                            control.FormTemplateControlsContents.Add(itemColumnNew);
                                        }
                                    }
                                    
                                    
                                }
                                else if (tboxcol != null && !tboxcol.Isdeleted)
                                {
                                    var value = prop.GetValue(item);
                                    var colum = tboxcol;
                                    colum.Label = value != null ? value.ToString() : null;
                                }                                
                                j++;
                            }
                            rowIndex++;
                        }
                    }      
                }
            }
        }
        #endregion
        #region Async Private Methods
        /// <summary>
        /// Deletes a control on the server only when it is in the loaded template's list;
        /// exceptions are swallowed so Save carries on with the next id.
        /// </summary>
        private async System.Threading.Tasks.Task DeleteColumn(string controlId)
        {
            try
            {
                var control = _template.FormTemplateControls != null ? _template.FormTemplateControls.Where(x => x.FormTemplateControlId == controlId).FirstOrDefault() : null;
                if (control != null)
                {
                    var result = await GeneratedFormsHelper.DeleteFormTemplateControl(control.FormTemplateControlId);
                }
            }
            catch
            {
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the name of the unique.
        /// </summary>
        /// <param name="templateContents">The template contents.</param>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        private string GetUniqueName(string templateContents, string name)
        {
            // Keeps generated names unique within the markup written so far. After stripping
            // characters other than letters, digits and underscore, it searches for "Name='" plus
            // the name, which matches both Name and x:Name, and appends 1, 2 and so on until
            // nothing matches. The search is a prefix match, so an existing AgeGroup turns Age
            // into Age1.
            name = Regex.Replace(name, @"[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);
            var nameString = "Name='" + name;
            if (templateContents.Contains(nameString))
            {
                var count = 1;
                var finalName = string.Empty;
                do
                {
                    finalName = name + count.ToString();
                    nameString = "Name='" + finalName;
                    count++;
                } while (templateContents.Contains(nameString));
                return finalName;
            }
            else
            {
                return name;
            }
        }
        /// <summary>
        /// Parses the special characters.
        /// </summary>
        /// <param name="str">The string.</param>
        /// <returns></returns>
        private string ParseSpecialCharacters(string str)
        {
            // Escapes the five XML special characters so text can sit inside single-quoted
            // attributes or element content. & is replaced first, because replacing it later would
            // turn the entities written here into forms such as &amp;lt;. For example, Tom's <b>
            // becomes Tom&apos;s &lt;b&gt;.
            str = str.Replace("&", "&amp;");
            str = str.Replace("'", "&apos;");
            str = str.Replace("\"", "&quot;");
            str = str.Replace("<", "&lt;");
            str = str.Replace(">", "&gt;");
            return str;
        }

        /// <summary>
        /// Sets the control.
        /// </summary>
        /// <param name="sb">The sb.</param>
        /// <param name="column">The column.</param>
        /// <param name="columnIndex">Index of the column.</param>
        /// <param name="rowIndex">Index of the row.</param>
        private void SetControl(System.Text.StringBuilder sb, FormLayoutColumn column, int columnIndex, int rowIndex)
        {
            // Appends one cell's markup to sb at the given grid column and row. Nothing is written
            // unless the cell has a label and a chosen control and IsColumn1Visible holds, and
            // names are made unique against everything already in sb.
            if (IsColumn1Visible && column.ColumnLabel != null && column.SelectedControlColumn != null)
            {
                string name = null;
                if (!string.IsNullOrWhiteSpace(TemplateName))
                {
                    decimal firstChar;
                    // XAML names cannot start with a digit, so a template name that begins with
                    // one goes after the label instead of before it. For example, Order with Due
                    // Date gives OrderDueDate, and 9Form with Age gives Age9Form.
                    if (decimal.TryParse(TemplateName.Trim()[0].ToString(), out firstChar))
                    {
                        name = (column.ColumnLabel + TemplateName).Replace(" ", "");
                    }
                    else
                    {
                        name = (column.ColumnLabel.Insert(0, TemplateName)).Replace(" ", "");
                    }
                }
                else
                {
                    // Without a template name the raw label is used; GetUniqueName still strips
                    // disallowed characters from it.
                    name = column.ColumnLabel;
                }
                // Non-grid controls sit inside a LabelControl that carries the escaped label, the
                // placement and IsRequired. The label element gets the name prefixed with Label,
                // and the inner control gets the plain name.
                if (column.SelectedControlColumn.ControlType != ControlType.VGridView)
                {
                    sb.AppendLine(string.Format("<controls:LabelControl x:Name='{0}' Label='{1}' SharedSizeScope='config' Margin='{{StaticResource MarginSmallLTRB}}' Grid.Column='{2}' Grid.Row='{3}' Grid.ColumnSpan='{4}' IsRequired='{5}'>", GetUniqueName(sb.ToString(), ("Label" + name)), ParseSpecialCharacters(column.ColumnLabel), columnIndex, rowIndex, column.ColumnSpan, column.IsRequired));
                    sb.AppendLine(string.Format(column.SelectedControlColumn.MarkupElements.First(), GetUniqueName(sb.ToString(), name)));
                }
                else
                {
                    // A grid table places itself and has no LabelControl; CanUserInsertRows is
                    // written as False here and switched on at run time by
                    // BuildGridContentPreview.
                    sb.AppendLine(string.Format(column.SelectedControlColumn.MarkupElements.First(), GetUniqueName(sb.ToString(), name), columnIndex, rowIndex, column.ColumnSpan, "False"));
                }
                if (column.SelectedControlColumn.ControlType == ControlType.VGridView)
                {
                    if (column.GridColumns != null)
                    {
                        sb.AppendLine("<controls:VGridView.Columns>");
                        EditedColumns = "";
                        var editedColumn = "";
                        var count = 0;
                        // Only header entries that are not deleted become columns, ordered by
                        // ItemIndex. DisplayIndex counts 0, 1, 2 in that order even when the
                        // ItemIndex values have gaps. Each cell is a TextBox bound to the entry's
                        // Name whose IsReadOnly follows its column.
                        foreach (var colName in column.GridColumns.Where(x => x.RowIndex == null && !x.Isdeleted).OrderBy(x => x.ItemIndex))
                        { 
                            if (colName.IsReadOnly)
                            {
                                // Read-only labels are collected for EditedColumns, and the last
                                // one is remembered for the " and " rewrite below.
                                EditedColumns = EditedColumns + (!string.IsNullOrWhiteSpace(EditedColumns) ? ", " + colName.Label : colName.Label);
                                editedColumn = colName.Label;
                            }
                            sb.AppendLine(string.Format("<telerik:GridViewDataColumn x:Name='{0}' Header='{1}' DisplayIndex='{2}' DataMemberBinding='{{Binding {3}}}' IsReadOnly='{4}' IsResizable='False' MinWidth='150' Width='*'><telerik:GridViewDataColumn.CellTemplate><DataTemplate><TextBox x:Name='TextBox{0}' IsReadOnly='{{Binding Column.IsReadOnly, RelativeSource={{RelativeSource AncestorType={{x:Type telerik:GridViewCell}},Mode=FindAncestor}}}}' Text='{{Binding {0}}}' Margin='-2,-2,-6,-2' /></DataTemplate></telerik:GridViewDataColumn.CellTemplate></telerik:GridViewDataColumn>", colName.Name, ParseSpecialCharacters(colName.Label), count++, colName.Name, colName.IsReadOnly ? "True" : "False"));
                        }
                        if (string.IsNullOrWhiteSpace(EditedColumns))
                        {
                            EditedColumns = null;
                        }
                        else if(!string.IsNullOrWhiteSpace(EditedColumns))
                        {
                            // With two or more labels, the comma before the last one becomes " and
                            // ", so A, B, C becomes A, B and C; a single label stays as it is.
                            var index = EditedColumns.LastIndexOf(',');
                            if (index >= 0)
                            {
                                EditedColumns  = EditedColumns.Replace(", " + editedColumn ,  " and " + editedColumn);
                            }
                        }
                        sb.AppendLine("</controls:VGridView.Columns>");
                    }
                    sb.AppendLine("</controls:VGridView>");
                }
                else if (column.SelectedControlColumn.ControlType == ControlType.Dropdown)
                {
                    if (column.GridColumns != null)
                    {
                        // Every entry of the cell, header or not, becomes one dropdown item with
                        // its escaped label; a null label gives an empty item.
                        for (int i = 0; i < column.GridColumns.Count; i++)
                        {
                            var label = column.GridColumns[i].Label;
                            // Dropdown item labels are escaped before being written into the
                            // markup.
                            sb.AppendLine(string.Format("<telerik:RadComboBoxItem Content='{0}'/>", ParseSpecialCharacters(label ?? string.Empty)));
                        }
                    }
                    sb.AppendLine("</telerik:RadComboBox>");
                }
                else if (column.SelectedControlColumn.ControlType == ControlType.RadioButton)
                {
                    // Radio buttons in the same row share the group name "row" plus the RowIndex,
                    // so they are mutually exclusive within that row.
                    sb.AppendLine(string.Format("<RadioButton.GroupName>{0}</RadioButton.GroupName>", "row" + rowIndex.ToString()));
                    sb.AppendLine("</RadioButton>");
                }
                if (column.SelectedControlColumn.ControlType != ControlType.VGridView)
                {
                    sb.AppendLine("</controls:LabelControl>");
                }
            }
        }

        /// <summary>
        /// Limits how far each cell can span and disables cells covered by a span from their left.
        /// MaxColumnSpan is the number of columns from the cell to the right edge, so with 4
        /// columns it is 4, 3, 2 and 1. Column3, for example, is disabled when Column1 spans more
        /// than 2 or Column2 more than 1. An uncovered cell in columns 2 to 4 is enabled only
        /// outside edit mode.
        /// </summary>
        private void SetColumnEditability()
        {

            foreach (var row in Layout)
            {
                row.Column1.MaxColumnSpan = ColumnNumbers;
                if (IsColumn2Visible)
                {
                    if (row.Column1.ColumnSpan > 1)
                        row.Column2.IsColumnEnabled = false;
                    else row.Column2.IsColumnEnabled = !IsEditMode;
                    row.Column2.MaxColumnSpan = ColumnNumbers - 1;
                }
                if (IsColumn3Visible)
                {
                    if (row.Column1.ColumnSpan > 2 || row.Column2.ColumnSpan > 1)
                        row.Column3.IsColumnEnabled = false;
                    else row.Column3.IsColumnEnabled = !IsEditMode;
                    row.Column3.MaxColumnSpan = ColumnNumbers - 2;
                }
                if (IsColumn4Visible)
                {
                    if (row.Column1.ColumnSpan > 3 || row.Column2.ColumnSpan > 2 | row.Column3.ColumnSpan > 1)
                        row.Column4.IsColumnEnabled = false;
                    else row.Column4.IsColumnEnabled = !IsEditMode;
                    row.Column4.MaxColumnSpan = ColumnNumbers - 3;
                }
            }
        }


        /// <summary>
        /// Builds the group XAML.
        /// </summary>
        /// <param name="sb">The sb.</param>
        private void BuildGroupXaml(System.Text.StringBuilder sb)
        {
            // Places one GroupBox, titled with the escaped template name, around a grid of
            // ColumnNumbers equal-width columns and RowNumbers auto-height rows at least 26 high.
            // Each cell lands at its column position, 0 to 3, and at its row's RowIndex.
            sb.AppendLine(string.Format("<GroupBox Header='{0}' Margin='{{StaticResource MarginLTR}}'>", ParseSpecialCharacters(TemplateName)));
            sb.AppendLine("<Grid>");
            sb.AppendLine("<Grid.ColumnDefinitions>");
            for (int i = 0; i < ColumnNumbers; i++)
            {
                sb.AppendLine("<ColumnDefinition Width='*'/>");
            }
            sb.AppendLine("</Grid.ColumnDefinitions>");
            sb.AppendLine("<Grid.RowDefinitions>");
            for (int i = 0; i < RowNumbers; i++)
            {
                sb.AppendLine("<RowDefinition MinHeight='26' Height='auto'/>");
            }
            sb.AppendLine("</Grid.RowDefinitions>");

            foreach (var row in Layout)
            {
                SetControl(sb, row.Column1, 0, row.RowIndex);
                SetControl(sb, row.Column2, 1, row.RowIndex);
                SetControl(sb, row.Column3, 2, row.RowIndex);
                SetControl(sb, row.Column4, 3, row.RowIndex);
            }

            sb.AppendLine("</Grid>");
            sb.AppendLine("</GroupBox>");
        }
        /// <summary>
        /// Builds the split group XAML.
        /// </summary>
        /// <param name="sb">The sb.</param>
        private void BuildSplitGroupXaml(System.Text.StringBuilder sb)
        {
            // Used when IsVerticalSplit is set, which the handler turns off whenever ColumnNumbers
            // changes to anything but 4. Two equal-width GroupBoxes share the same header: the
            // left one holds columns 1 and 2 and the right one columns 3 and 4, each remapped to
            // local positions 0 and 1.
            sb.AppendLine("<Grid>");
            sb.AppendLine("<Grid.ColumnDefinitions>");
            sb.AppendLine("<ColumnDefinition Width='*'/>");
            sb.AppendLine("<ColumnDefinition Width='*'/>");
            sb.AppendLine("</Grid.ColumnDefinitions>");
            for (int i = 0; i < 2; i++)
            {
                if (i == 0)
                    sb.AppendLine(string.Format("<GroupBox Header='{0}' Margin='{{StaticResource MarginLTR}}'>", ParseSpecialCharacters(TemplateName)));
                else
                    sb.AppendLine(string.Format("<GroupBox Header='{0}' Grid.Column='1' Margin='{{StaticResource MarginRT}}'>", ParseSpecialCharacters(TemplateName)));
                sb.AppendLine("<Grid>");
                sb.AppendLine("<Grid.ColumnDefinitions>");
                sb.AppendLine("<ColumnDefinition Width='*'/>");
                sb.AppendLine("<ColumnDefinition Width='*'/>");
                sb.AppendLine("</Grid.ColumnDefinitions>");
                sb.AppendLine("<Grid.RowDefinitions>");
                for (int j = 0; j < RowNumbers; j++)
                {
                    sb.AppendLine("<RowDefinition MinHeight='26' Height='auto'/>");
                }
                sb.AppendLine("</Grid.RowDefinitions>");
                foreach (var row in Layout)
                {
                    if (i == 0)
                    {
                        SetControl(sb, row.Column1, 0, row.RowIndex);
                        SetControl(sb, row.Column2, 1, row.RowIndex);
                    }
                    else
                    {
                        SetControl(sb, row.Column3, 0, row.RowIndex);
                        SetControl(sb, row.Column4, 1, row.RowIndex);
                    }
                }
                sb.AppendLine("</Grid>");
                sb.AppendLine("</GroupBox>");
            }
            sb.AppendLine("</Grid>");
        }

        private void BuildGridContentPreview(FormLayoutColumn columnRow)
        {
            // After the markup is parsed, turns a grid-table cell's preview into a working grid.
            // It finds the grid by either name spelling, restyles its columns, fills it with the
            // stored cell values and connects it to this view model.
            if (columnRow.SelectedControlColumn != null && columnRow.SelectedControlColumn.ControlType == ControlType.VGridView)
            {
                var controlName = columnRow.ColumnName.Insert(0, TemplateName).Replace(" ", "");
                var controlName2 = (columnRow.ColumnName + TemplateName).Replace(" ", "");
                controlName = Regex.Replace(controlName, @"[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);
                controlName2 = Regex.Replace(controlName2, @"[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);

                var tableName = TemplateContent.FindName(controlName);
                var tableName2 = TemplateContent.FindName(controlName2);
                if (tableName is RadGridView || tableName2 is RadGridView)
                {
                    var grid = (tableName != null ? tableName : tableName2) as RadGridView;
                    var gridColumns = new List<GridViewDataColumn>();
                    foreach (var column in grid.Columns)
                    {
                        column.IsReadOnly = column.IsReadOnly;
                        column.TextTrimming = TextTrimming.CharacterEllipsis;
                        column.Width = GridViewLength.Auto;
                        // Columns size to their content but are capped at twice their minimum
                        // width; with the 150 minimum from the markup, that cap is 300.
                        column.MaxWidth = column.MinWidth * 2;
                        column.HeaderCellStyle = grid.FindResource("HeaderCellStyleWithoutBorders") as Style;
                        gridColumns.Add(column as GridViewDataColumn);
                    }

                    // A hidden RowIndex column is added after the highest DisplayIndex unless a
                    // column whose Name contains RowIndex already exists, so row objects carry a
                    // RowIndex for inserts, deletes and SaveGrid.
                    if (gridColumns != null && !gridColumns.Any(x => !string.IsNullOrWhiteSpace(x.Name) && x.Name.Contains("RowIndex")))
                    {
                        gridColumns.Add(new GridViewDataColumn { Name = "RowIndex", DisplayIndex = gridColumns.Any() ? gridColumns.Max(x => x.DisplayIndex) + 1 : 0, DataMemberBinding = new Binding("RowIndex"), DataType = typeof(int), IsVisible = false });
                    }
                    // Cell entries (RowIndex set) become FormData ordered by column and then row;
                    // each takes its FieldName from the header entry with the same ItemIndex and
                    // its value from the entry's Label.
                    var cellData = columnRow.GridColumns.Where(x => x.RowIndex != null).OrderBy(x => x.ItemIndex).ThenBy(x => x.RowIndex).Select(x => new FormData() { FieldName = columnRow.GridColumns.Where(y => y.ItemIndex == x.ItemIndex && y.RowIndex == null).Select(y => y.Name).FirstOrDefault(), FieldValue = x.Label, RowIndex = x.RowIndex }).ToList();
                    grid.ItemsSource = EvraTo.Framework.Resource.Helpers.DynamicTypeBuilderHelper.CreateNewObjectWithRowIndex(gridColumns, cellData);
                    // The two-way selection binding keeps SelectedItem, and through it
                    // DeleteRowCommand, in step with the grid.
                    var binding = new Binding("SelectedItem")
                    {
                        Source = this,
                        Mode = BindingMode.TwoWay,
                        UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                    };
                    grid.SetBinding(RadGridView.SelectedItemProperty, binding);
                    grid.GridLinesVisibility = GridLinesVisibility.None;
                    grid.SelectionUnit = GridViewSelectionUnit.Mixed;
                    // Inserts are allowed here even though the markup says False, with the new row
                    // at the top; the two handlers attached below track the pending insert and
                    // assign RowIndex.
                    grid.CanUserInsertRows = true;
                    grid.NewRowPosition = GridViewNewRowPosition.Top;
                    grid.AddingNewDataItem += Control_AddingNewDataItem;
                    grid.RowEditEnded += DgOnRowEditEnded;
                    // Makes the first row of the enclosing Grid take the remaining height so the
                    // table can grow.
                    var parentGrid = grid.ParentOfType<System.Windows.Controls.Grid>();
                    if (parentGrid != null && parentGrid.RowDefinitions != null && parentGrid.RowDefinitions.Any())
                    {
                        parentGrid.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Star);
                    }

                    // Each grid cell found replaces the stored grid, so with several grid tables
                    // the last one in row and column order is the one the commands use.
                    _gridControl = grid as VGridView;
                    if (_addCommand != null)
                    {
                        _addCommand.RaiseCanExecuteChanged();
                    }
                    
                }
            }
        }

        /// <summary>
        /// Refreshes the preview.
        /// </summary>
        public void RefreshPreview()
        {
            // Does nothing until Layout exists. The method is also passed as the callback to the
            // FormLayout rows and FormLayoutColumn cells created in this class, and its errors are
            // logged rather than thrown.
            if (Layout == null)
                return;
            try
            {
                // Editability is updated first so span limits and enabled flags are current when
                // the cells are written.
                SetColumnEditability();
                // Clearing TemplateContents first means a failure while writing the markup leaves
                // it null, which keeps SaveCommand disabled through CanSave.
                TemplateContents = null;
                var sb = new System.Text.StringBuilder();
                // The root declares the WPF, XAML, Telerik and local controls namespaces so
                // XamlReader.Parse can resolve every prefix the cell patterns use.
                sb.AppendLine("<Grid xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' xmlns:telerik='http://schemas.telerik.com/2008/xaml/presentation' xmlns:controls='clr-namespace:EvraTo.Framework.Resource.Controls;assembly=EvraTo.Framework.Resource'>");
                if (IsVerticalSplit)
                {
                    BuildSplitGroupXaml(sb);
                }
                else
                {
                    BuildGroupXaml(sb);
                }
                sb.AppendLine("</Grid>");
                TemplateContents = sb.ToString();                
                if (!string.IsNullOrWhiteSpace(TemplateContents))
                {
                    TemplateContent = XamlReader.Parse(TemplateContents) as Grid;
                }
                // Grid previews are wired after parsing because each one is found by name inside
                // the new TemplateContent.
                foreach (var row in Layout)
                {
                    BuildGridContentPreview(row.Column1);
                    BuildGridContentPreview(row.Column2);
                    BuildGridContentPreview(row.Column3);
                    BuildGridContentPreview(row.Column4);
                }
            }
            catch (XamlParseException xe)
            {
                VMService.LoggerService.Error("The template contents are not valid Xaml markup and cannot be rendered:\r\n", xe.Message, xe);
            }
            catch (Exception ex)
            {
                VMService.LoggerService.Error("An error occurred generating the Template preview:\r\n", ex.Message, ex);
            }
        }
        #endregion

        public override void Cleanup()
        {
            // Drops references, clears the owned lists and detaches both event handlers before the
            // base cleanup; Layout runs its own Cleanup before it is released.
            if (_closeAction != null)
            {
                _closeAction = null;
            }
            if (_formTemplateLight != null)
            {
                _formTemplateLight = null;
            }
            if (Layout != null)
            {
                Layout.Cleanup();
                Layout = null;
            }
            if (_addedControls != null)
            {
                _addedControls.Clear();
                _addedControls = null;
            }
            if (_deletedControls != null)
            {
                _deletedControls.Clear();
                _deletedControls = null;
            }
            if (_gridControl != null)
            {
                _gridControl = null;
            }
            if (_template != null)
            {
                _template = null;
            }
            if (_availableControls != null)
            {
                _availableControls.Clear();
                _availableControls = null;
            }
            if (_templateContent != null)
            {
                _templateContent = null;
            }
            if (_labelPositions != null)
            {
                _labelPositions.Clear();
                _labelPositions = null;
            }
            if (_selectedLabelPosition != null)
            {
                _selectedLabelPosition = null;
            }
            if (_selectedItem != null)
            {
                _selectedItem = null;
            }
            _saveCommand = null;
            _deleteRowCommand = null;
            _addCommand = null;
            PropertyChanged -= EditFormTemplateViewModel_PropertyChanged;
            Closed -= EditFormTemplateViewModel_Closed;
            //after your cleaning logic
            base.Cleanup();
        }

        private bool _isEditEnable;

        private bool _isEditMode;

        private string _editedColumns;

        private bool _isTemplateNamePopulated;

        /// <summary>
        /// The same object as Template; the save, delete and row handlers read it directly.
        /// </summary>
        private FormTemplate _template;

        private string _TemplateContents;

        private string _templateName;

        /// <summary>
        /// Written directly, together with _rowNumbers, by InitialisePage to set defaults without
        /// running the property-changed handler.
        /// </summary>
        private int _columnNumbers;

        private int _rowNumbers;

        private List<TemplateLookup> _availableControls;

        private bool _isColumn1Visible;

        private bool _isColumn1Enabled;

        private bool _isColumn2Visible;

        private bool _isColumn2Enabled;

        private bool _isColumn3Visible;

        private bool _isColumn3Enabled;

        private bool _isColumn4Visible;

        private bool _isColumn4Enabled;

        private bool _isVerticalSplitEnabled;

        private bool _isVerticalSplit;

        private SpecialisedObservableCollection<FormLayout> _layout;

        private Grid _templateContent;

        private List<Lookup> _labelPositions;

        private Lookup _selectedLabelPosition;

        private bool _isGridEdit;

        /// <summary>
        /// Holds a run-time-built grid row, so members such as RowIndex are resolved late.
        /// </summary>
        private dynamic _selectedItem;

        /// <summary>
        /// Setting it later does not recompute IsEditMode, which only the constructor sets;
        /// GetTemplate reads it when the page initialises.
        /// </summary>
        public FormTemplateLight FormTemplateLight
        {
            get { return _formTemplateLight; }
            set
            {
                _formTemplateLight = value;
                RaisePropertyChanged(() => FormTemplateLight);
            }
        }

        private bool _isLabelPositionTop;

        /// <summary>
        /// Set from SelectedLabelPosition or the loaded template, and saved as Template.IsTopLabel.
        /// </summary>
        public bool IsLabelPositionTop
        {
            get { return _isLabelPositionTop; }
            set { Set(() => IsLabelPositionTop, ref _isLabelPositionTop, value); }
        }
    }
}
