/*
 * Loads a saved form, either a form assignment or a form group, turns its ordered template XAML
 * fragments into one live WPF Grid, and moves field values between that Grid and the assignment's
 * FormDatas. Selecting the tab runs LoadForm, which fetches the record and the template
 * definitions, parses the XAML and sets TemplateContent. The PropertyChanged handler then fills
 * the controls: from template defaults for a group, and from stored data for an assignment.
 * Controls are found by a name built from the template name and the control label, so the same
 * naming rule is repeated in each fill and collect pass. Saving copies control values back into
 * the assignment's FormDatas and grid layouts, then sends the assignment to the server. The
 * enabled state of the four commands follows the loaded fields and is refreshed on every property
 * change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Forms;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.FormAssignmentTypes;
using EvraTo.Contracts.DtoClasses.FormTemplateTypes;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Forms.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource.Helpers;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;

namespace EvraTo.Framework.Common.Module.ViewModel.Forms
{
    /// <summary>
    /// Holds one loaded form tab. _formAssignment and _formGroup select the mode: a group is shown
    /// read-only, while an assignment is editable and can be saved.
    /// </summary>
    public class FormsTemplateViewModel : TabItemViewModel
    {
        #region Variables

        /// <summary>
        /// Supplied by the caller. It gives the tab title, the parent record id that enables Add
        /// and the toolbar, the reload callback, and which of FormAssignment or FormGrouping to
        /// load; FormAssignment wins if both are set.
        /// </summary>
        private FormsTemplateViewModelParameters _parameters;

        /// <summary>
        /// Non-null only after a group is loaded or FormGroup is set. While it is set,
        /// BuildFormControlContents disables controls and makes grid columns read-only.
        /// </summary>
        private FormGroup _formGroup;

        /// <summary>
        /// Server copy of the assignment. Its FormDatas and FormGridLayouts are edited in place and
        /// sent back by SaveChanges. Delete, Save and Cancel stay disabled while it is null.
        /// </summary>
        private FormAssignmentResponse _formAssignment;

        private List<EvraTo.Contracts.DtoClasses.FormAssignmentTypes.FormTypes.FormTemplateArrangement> _arrangements;

        /// <summary>
        /// Template ids in TemplateOrder, the same order as the XAML fragments, so _formTemplates
        /// lines up with the parsed sections.
        /// </summary>
        private List<string> _arrangedTemplateIds;

        /// <summary>
        /// Template definitions fetched for the ids above. It stays null until a load with
        /// arrangements completes, which keeps Save and Cancel disabled.
        /// </summary>
        private List<FormTemplate> _formTemplates;

        #endregion

        #region Public Properties

        private bool _isToolbarVisible;
        /// <summary>
        /// Shown only when the form is attached to a parent record, matching CanAdd.
        /// </summary>
        public bool IsToolbarVisible
        {
            get { return _isToolbarVisible; }
            set { Set(() => IsToolbarVisible, ref _isToolbarVisible, value); }
        }

        private Grid _templateContent;
        /// <summary>
        /// Root Grid parsed from the combined template XAML. Setting it to a non-null value fills
        /// the controls through the PropertyChanged handler.
        /// </summary>
        public Grid TemplateContent
        {
            get => _templateContent;
            set => Set(() => TemplateContent, ref _templateContent, value);
        }

        #endregion

        #region Constructor

        public FormsTemplateViewModel(INavigationContext context, FormsTemplateViewModelParameters parameters)
            : base(context, parameters != null ? parameters.FormName : "Form", false)
        {
            _parameters = parameters;
            // A ParentId means the form belongs to a parent record, so the toolbar is shown.
            if (!string.IsNullOrEmpty(_parameters.ParentId))
                IsToolbarVisible = true;

            // Subscribed after the toolbar flag is set, so that assignment in the constructor does
            // not run the handler.
            PropertyChanged += FormsTemplateViewModel_PropertyChanged;
        }

        private void FormsTemplateViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a TemplateContent change rebuilds content, but every property change falls
            // through to refresh the CanExecute state of the commands.
            switch (e.PropertyName)
            {
                case nameof(TemplateContent):
                    if (TemplateContent != null)
                    {
                        // With no assignment loaded, this is a group view, so grids get their
                        // default template contents. With an assignment, LoadValuesFromFormData
                        // fills the grids instead and this step is skipped.
                        if(_formAssignment == null)
                            BuildFormControlContents();

                        // Returns at once when no assignment is loaded, so for a group only the
                        // template defaults remain.
                        LoadValuesFromFormData();
                    }
                    break;
            }

            AddCommand.RaiseCanExecuteChanged();
            DeleteCommand.RaiseCanExecuteChanged();
            SaveCommand.RaiseCanExecuteChanged();
            CancelCommand.RaiseCanExecuteChanged();
        }

        protected override void OnSelected()
        {
            // Reloads on every selection, so returning to the tab discards unsaved edits and
            // refetches from the server.
            if (_parameters != null) 
                LoadForm();

            base.OnSelected();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Fetches each template in turn, awaiting each call, so _formTemplates keeps the
        /// arrangement order. When no arrangement ids were loaded, it returns and leaves
        /// _formTemplates unchanged.
        /// </summary>
        private async Task GetFormArrangementTemplates()
        {
            if (_arrangedTemplateIds == null)
                return;

            _formTemplates = new List<FormTemplate>();
            foreach (var item in _arrangedTemplateIds)
            {
                var template = await GeneratedFormsHelper.GetFormTemplate(item);
                _formTemplates.Add(template);
            }
        }

        /// <summary>
        /// Declared async void, so exceptions cannot reach the caller; the catch logs them instead.
        /// The result arrives through the TemplateContent setter rather than a return value.
        /// </summary>
        private async void LoadForm()
        {
            try
            {
                var xaml = new List<string>();

                // An assignment takes priority over a grouping. If the fetched record has no
                // arrangements, the method returns before TemplateContent is touched. With neither
                // parameter, the XAML list stays empty and an empty Grid is built.
                if (_parameters.FormAssignment != null)
                {
                    _formAssignment = await GeneratedFormsHelper.GetFormAssignmentById(_parameters.FormAssignment.FormAssignmentId);
                    if (_formAssignment?.Form.FormTemplateArrangements != null)
                    {
                        // Ids and XAML are ordered by the same TemplateOrder key, so position n in
                        // both lists refers to the same template. Example: orders 2 and 1 put the
                        // order-1 template first in both lists.
                        _arrangedTemplateIds = _formAssignment.Form.FormTemplateArrangements
                       .OrderBy(x => x.TemplateOrder)
                       .Select(x => x.TemplateId)
                       .ToList();

                        xaml = _formAssignment.Form.FormTemplateArrangements
                        .OrderBy(x => x.TemplateOrder)
                        .Select(x => x.TemplateXaml)
                        .ToList();
                    }
                    else
                        return;
                }
                else if (_parameters.FormGrouping != null)
                {
                    _formGroup = await GeneratedFormsHelper.GetFormGroupById(_parameters.FormGrouping.FormGroupId);
                    if (_formGroup?.Form.FormTemplateArrangements != null)
                    {
                        _arrangedTemplateIds = _formGroup.Form.FormTemplateArrangements
                       .OrderBy(x => x.TemplateOrder)
                       .Select(x => x.TemplateId)
                       .ToList();

                        xaml = _formGroup.Form.FormTemplateArrangements
                        .OrderBy(x => x.TemplateOrder)
                        .Select(x => x.TemplateXaml)
                        .ToList();
                    }
                    else
                        return;
                }

                // Must finish before TemplateContent is set, because the handler reads
                // _formTemplates to find controls by name.
                await GetFormArrangementTemplates();

                var sb = new System.Text.StringBuilder();
                // All fragments are wrapped in one Grid holding a StackPanel, which stacks the
                // templates vertically. The namespace declarations let fragments use the WPF, x:,
                // telerik and controls prefixes without declaring them.
                sb.AppendLine("<Grid xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' xmlns:telerik='http://schemas.telerik.com/2008/xaml/presentation' xmlns:controls='clr-namespace:EvraTo.Framework.Resource.Controls;assembly=EvraTo.Framework.Resource'>");
                sb.AppendLine("<StackPanel>");
                foreach (var item in xaml)
                {
                    sb.AppendLine(item);
                }
                sb.AppendLine("</StackPanel>");
                sb.AppendLine("</Grid>");

                string templateContents = sb.ToString();

                // XamlReader.Parse throws on malformed fragments. The catch logs that, and
                // TemplateContent keeps its previous value.
                if(!string.IsNullOrWhiteSpace(templateContents))
                    TemplateContent = XamlReader.Parse(templateContents) as Grid;
            }
            catch (Exception ex)
            {
                VMService.LoggerService.Error($"An error occurred building the form for {_parameters.FormName}: ", ex.Message, ex);
            }
        }

        /// <summary>
        /// Fills grid controls with the default rows stored in the template itself; used when no
        /// assignment is loaded.
        /// </summary>
        private void BuildFormControlContents()
        {
            if (_formTemplates == null)
                return;

            foreach (var item in _formTemplates)
            {
                foreach (var control in item.FormTemplateControls)
                {
                    // The control name is the template name plus the label with spaces removed,
                    // then every character outside letters, digits and underscore is dropped.
                    // Example: template 'Intake Form' and label 'First Name!' give
                    // 'IntakeFormFirstName'. FindName returns null when no element has that name,
                    // and the control is then skipped.
                    var controlName = control.Label.Insert(0, item.Name).Replace(" ", "");
                    controlName = Regex.Replace(controlName, @"[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);

                    var form = TemplateContent.FindName(controlName);
                    // A loaded group is view-only: the element is disabled and, for grids, every
                    // column is made read-only.
                    if (_formGroup != null)
                    {
                        if (form is UIElement formElement)
                            formElement.IsEnabled = false;
                    }

                    if(form is RadGridView)
                    {
                        var grdForm = form as RadGridView;

                        var columns = new List<GridViewDataColumn>();

                        foreach (GridViewColumn column in grdForm.Columns)
                        {
                            if (_formGroup != null)
                                column.IsReadOnly = true;
                            columns.Add(column as GridViewDataColumn);
                        }

                        // Contents with a RowIndex are cells. The content with the same ItemIndex
                        // but no RowIndex is the column header, and its Name becomes the
                        // FieldName. Example: a header with ItemIndex 1 named 'Qty' and cells
                        // (1,0,'5') and (1,1,'7') give Qty=5 for row 0 and Qty=7 for row 1.
                        var rows = control.FormTemplateControlsContents
                            .Where(x => x.RowIndex.HasValue)
                            .OrderBy(x => x.ItemIndex)
                            .ThenBy(x => x.RowIndex)
                            .Select(x => new FormData
                            {
                                FieldName = control.FormTemplateControlsContents.Where(y => y.ItemIndex == x.ItemIndex && y.RowIndex.HasValue == false).Select(y => y.Name).FirstOrDefault(),
                                FieldValue = x.Label,
                                RowIndex = x.RowIndex
                            })
                            .ToList();

                        // The column list and the row values go to DynamicTypeBuilderHelper, and
                        // its result becomes the grid's rows.
                        grdForm.ItemsSource = DynamicTypeBuilderHelper.CreateNewObject(columns, rows);
                    }
                }
            }
        }

        private void Add()
        {
            try
            {
                // The dialog receives the reload callback and the parent, so choosing a form there
                // can refresh the caller's list.
                var dialogParameters = new SelectFormViewModelParameters(_parameters.ReloadAction, _parameters.ParentId, _parameters.ParentTable);

                // Unity matches these overrides by constructor parameter name, so the keys must
                // match the parameter names of the view model the dialog resolves.
                var overrides = new Unity.Resolution.ParameterOverrides
                    {
                        { "parameters", dialogParameters },
                        { "navigationContext", NavigationContext }
                    };

                VMService.DialogService.ShowInContext("Common", "SelectFormsView", overrides, NavigationContext);
            }
            catch (Exception ex)
            {
                VMService.LoggerService.Error($"An error occurred opening the select form dialog for {_parameters.FormName}: ", ex.Message, ex);
            }
        }

        private bool CanAdd()
        {
            // Same condition that shows the toolbar: Add needs a parent record to attach the form
            // to.
            return string.IsNullOrEmpty(_parameters.ParentId) == false;
        }

        private void Delete()
        {
            // The confirmation result is passed to DeleteTemplateAssociation, which deletes only
            // on a true answer.
            VMService.DialogService.Confirm("Are you sure you want to delete this template association?", DeleteTemplateAssociation);
        }

        private bool CanDelete()
        {
            return _formAssignment != null;
        }

        /// <summary>
        /// Declared async void. When run from the command, CanSave guarantees that an assignment
        /// and templates exist. Control values are copied into FormDatas first, so the save sends
        /// what is currently on screen.
        /// </summary>
        private async void SaveChanges()
        {
            CollectTemplateFieldValues();

            var saved = await GeneratedFormsHelper.SaveFormAssignment(_formAssignment);

            // A non-null result with zero records affected shows no message at all; only a null
            // result is reported as a failure.
            if (saved?.RecordsAffected > 0)
                VMService.DialogService.AlertOnUI(MessageType.Information, $"Form saved successfully.");
            else if (saved == null)
                VMService.DialogService.AlertOnUI(MessageType.Error, $"Form save fialed.");
        }

        private bool CanSave()
        {
            return _formTemplates != null && _formAssignment != null;
        }

        private void CancelChanges()
        {
            // Cancel discards edits by reloading the record from the server and rebuilding
            // TemplateContent.
            if(_parameters != null)
                LoadForm();
        }

        private bool CanCancel()
        {
            return _formTemplates != null && _formAssignment != null;
        }

        private async void DeleteTemplateAssociation(bool? closed)
        {
            try
            {
                // closed is true only for a confirmed answer; false or null leaves the assignment
                // in place.
                if (closed == true)
                {
                    var deleted = await GeneratedFormsHelper.DeleteFormAssignment(_formAssignment);

                    // The reload callback runs after the delete call returns, letting the owner
                    // refresh its list of assignments.
                    _parameters.ReloadAction.Invoke();
                }
            }
            catch (Exception ex)
            {
                VMService.LoggerService.Error($"An error occurred deleting the form {_parameters.FormName}", ex.Message, ex);
            }
        }

        /// <summary>
        /// Copies stored values into each control. It uses the first FormDatas entry whose
        /// FieldName equals the control's Name, the same key CollectTemplateFieldValues writes.
        /// </summary>
        private void LoadValuesFromFormData()
        {
            if (_formTemplates == null || _formAssignment == null)
                return;

            foreach (var item in _formTemplates)
            {
                foreach (var templateControl in item.FormTemplateControls)
                {
                    var controlName = templateControl.Label.Insert(0, item.Name).Replace(" ", "");
                    controlName = Regex.Replace(controlName, @"[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);

                    var form = TemplateContent.FindName(controlName);

                    if (form is TextBox)
                    {
                        var control = form as TextBox;
                        control.Text = _formAssignment.FormDatas.Where(x => x.FieldName == control.Name).Select(x => x.FieldValue).FirstOrDefault();
                    }
                    else if (form is CheckBox)
                    {
                        var control = form as CheckBox;
                        var value = _formAssignment.FormDatas.Where(x => x.FieldName == control.Name).Select(x => x.FieldValue).FirstOrDefault();
                        // A missing value leaves the box unchecked. Stored values go through
                        // bool.Parse, so they must read 'True' or 'False' in any letter case.
                        control.IsChecked = value != null ? bool.Parse(value) : false;
                    }
                    else if (form is PasswordBox)
                    {
                        var control = form as PasswordBox;
                        control.Password = _formAssignment.FormDatas.Where(x => x.FieldName == control.Name).Select(x => x.FieldValue).FirstOrDefault();
                    }
                    else if (form is RadioButton)
                    {
                        var control = form as RadioButton;
                        var value = _formAssignment.FormDatas.Where(x => x.FieldName == control.Name).Select(x => x.FieldValue).FirstOrDefault();
                        control.IsChecked = value != null ? bool.Parse(value) : false;
                    }
                    else if (form is RadComboBox)
                    {
                        var control = form as RadComboBox;
                        var value = _formAssignment.FormDatas.Where(x => x.FieldName == control.Name).Select(x => x.FieldValue).FirstOrDefault();
                        // The selected index is stored. A missing value gives -1, which clears the
                        // selection. Example: '2' selects the third item.
                        control.SelectedIndex = value != null ? int.Parse(value) : -1;
                    }
                    else if (form is ListBox)
                    {
                        var control = form as ListBox;
                        var value = _formAssignment.FormDatas.Where(x => x.FieldName == control.Name).Select(x => x.FieldValue).FirstOrDefault();
                        control.SelectedIndex = value != null ? int.Parse(value) : -1;
                    }
                    else if (form is RadDateTimePicker)
                    {
                        var control = form as RadDateTimePicker;
                        control.DateTimeText = _formAssignment.FormDatas.Where(x => x.FieldName == control.Name).Select(x => x.FieldValue).FirstOrDefault();
                    }
                    else if (form is RadGridView)
                    {
                        var control = form as RadGridView;

                        // Stored layouts for this grid become star-width data columns, added in
                        // ColumnIndex order, which restores a column order the user saved.
                        // Type.GetType returns null for a type name it cannot resolve, leaving
                        // that column without a data type.
                        if (_formAssignment.FormGridLayouts != null && _formAssignment.FormGridLayouts.Any())
                        {
                            foreach (var layout in _formAssignment.FormGridLayouts.Where(x => x.FieldName == control.Name).OrderBy(x => x.ColumnIndex))
                            {
                                var column = new GridViewDataColumn
                                {
                                    Name = layout.ColumnName,
                                    UniqueName = layout.ColumnName,
                                    DataType = Type.GetType(layout.ColumnType),
                                    DisplayIndex = layout.ColumnIndex,
                                    Width = new GridViewLength(1, GridViewLengthUnitType.Star)
                                };

                                control.Columns.Add(column);
                            }
                        }

                        var columns = new List<GridViewDataColumn>();

                        foreach (GridViewColumn column in control.Columns)
                        {
                            columns.Add(column as GridViewDataColumn);
                        }

                        // Grid field names are saved with only the label as prefix (see SaveGrid),
                        // so this label-derived prefix is stripped to recover the property name.
                        // Example: label 'Line Items' and saved name 'LineItemsQty' give 'Qty'.
                        var gridControlName = templateControl.Label.Replace(" ", "");
                        gridControlName = Regex.Replace(gridControlName, @"[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);

                        var rows = templateControl.FormTemplateControlsContents
                            .Where(x => x.RowIndex.HasValue)
                            .OrderBy(x => x.ItemIndex)
                            .ThenBy(x => x.RowIndex)
                            .Select(x => new FormData
                            {
                                FieldName = templateControl.FormTemplateControlsContents.Where(y => y.ItemIndex == x.ItemIndex && y.RowIndex.HasValue == false).Select(y => y.Name).FirstOrDefault().Replace(gridControlName,""),
                                FieldValue = x.Label,
                                RowIndex = x.RowIndex
                            })
                            .ToList();

                        // Stored values are appended after the template default rows, each keeping
                        // its saved RowIndex.
                        if (_formAssignment.FormDatas.Any())
                            rows.AddRange(_formAssignment.FormDatas.Select(x => new FormData
                            {
                                FieldName = x.FieldName.Replace(gridControlName, ""),
                                FieldValue = x.FieldValue,
                                RowIndex = x.RowIndex,
                            }));

                        // The grid's ItemsSource is built from the XAML columns plus the restored
                        // layout columns, with both default and stored rows.
                        control.ItemsSource = DynamicTypeBuilderHelper.CreateNewObject(columns, rows);
                    }
                }
            }
        }

        /// <summary>
        /// Reverse of LoadValuesFromFormData. It finds each control by the same derived name and
        /// upserts its value into FormDatas under the control's Name.
        /// </summary>
        private void CollectTemplateFieldValues()
        {
            if (_formTemplates == null || _formAssignment == null)
                return;

            foreach (var item in _formTemplates)
            {
                foreach (var templateControl in item.FormTemplateControls)
                {
                    var controlName = templateControl.Label.Insert(0, item.Name).Replace(" ", "");
                    controlName = Regex.Replace(controlName, @"[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);

                    var form = TemplateContent.FindName(controlName);
                    if (form is TextBox)
                    {
                        var control = form as TextBox;
                        UpdateFieldValue(control.Name, control.Text);
                    }
                    else if (form is CheckBox)
                    {
                        var control = form as CheckBox;
                        // IsChecked.ToString() gives 'True' or 'False' for a set value, which
                        // bool.Parse reads back on load.
                        UpdateFieldValue(control.Name, control.IsChecked.ToString());
                    }
                    else if (form is PasswordBox)
                    {
                        var control = form as PasswordBox;
                        UpdateFieldValue(control.Name, control.Password);
                    }
                    else if (form is RadioButton)
                    {
                        var control = form as RadioButton;
                        UpdateFieldValue(control.Name, control.IsChecked.ToString());
                    }
                    else if (form is RadComboBox)
                    {
                        var control = form as RadComboBox;
                        // The index is stored, not the item, so reloading depends on the items
                        // staying in the same order.
                        UpdateFieldValue(control.Name, control.SelectedIndex.ToString());
                    }
                    else if (form is ListBox)
                    {
                        var control = form as ListBox;
                        UpdateFieldValue(control.Name, control.SelectedIndex.ToString());
                    }
                    else if (form is RadDateTimePicker)
                    {
                        var control = form as RadDateTimePicker;
                        UpdateFieldValue(control.Name, control.DateTimeText);
                    }
                    else if(form is RadGridView)
                    {
                        var control = form as RadGridView;

                        // Writes each column's current DisplayIndex back to its existing layout
                        // entry, so a reordered grid reloads in the new order. Columns with no
                        // stored layout get no new entry.
                        if (_formAssignment.FormGridLayouts != null)
                        {
                            foreach (GridViewDataColumn col in control.Columns)
                            {
                                var formGridLayout = _formAssignment.FormGridLayouts.Where(x => x.FieldName == control.Name && x.ColumnName == col.UniqueName).FirstOrDefault();
                                if (formGridLayout != null)
                                {
                                    formGridLayout.ColumnIndex = col.DisplayIndex;
                                }
                            }
                        }

                        // Row values are stored with the raw label as prefix; SaveGrid strips
                        // spaces and symbols from it.
                        SaveGrid(control, templateControl.Label);
                    }
                }
            }
        }

        /// <summary>
        /// Flattens grid rows into FormDatas, keyed by row position and label-prefixed property
        /// name. Returns without changes when ItemsSource is not an ICollection&lt;object&gt; or is
        /// empty.
        /// </summary>
        public void SaveGrid(RadGridView grdForm, string templateLabel)
        {
            if (!(grdForm.ItemsSource is ICollection<object> items) || items.Count == 0)
                return;

            // The property list comes from the first row's type and is used to read every row.
            var properties = items.First().GetType().GetProperties();
            // Columns marked read-only are skipped by matching the column Name to the property
            // name, so their values are never written back.
            var readOnlyColumnsNames = new List<string>();
            foreach (GridViewColumn column in grdForm.Columns)
            {
                if (column.IsReadOnly)
                    readOnlyColumnsNames.Add(column.Name);
            }

            // Zero-based position in the collection's enumeration order; it becomes the RowIndex
            // used on the next load.
            var rowIndex = 0;
            foreach (var row in items)
            {
                foreach (var property in properties)
                {
                    if (readOnlyColumnsNames.Contains(property.Name))
                        continue;

                    // Example: label 'Line Items' and property 'Qty' give 'LineItemsQty', which
                    // LoadValuesFromFormData turns back into 'Qty'.
                    var formDataName = property.Name.Insert(0, templateLabel).Replace(" ", "");
                    formDataName = Regex.Replace(formDataName, @"[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);

                    // Upsert keyed on both row and name. An existing entry is updated; otherwise a
                    // new one is added with the value's ToString(), or null.
                    var formData = _formAssignment.FormDatas.Where(x => x.RowIndex == rowIndex && x.FieldName == formDataName).FirstOrDefault();
                    if (formData == null)
                    {
                        var value = property.GetValue(row);
                        var val = value == null ? null : value.ToString();
                        
                        _formAssignment.FormDatas.Add(new FormDataResponse { FieldName = formDataName, FieldValue = val, RowIndex = rowIndex });
                    }
                    else
                    {
                        var value = property.GetValue(row);
                        formData.FieldValue = value == null ? null : value.ToString();
                    }
                }

                rowIndex++;
            }
        }

        /// <summary>
        /// Upsert keyed on name alone, for single-value controls. The first match is updated, and a
        /// new entry is created without a RowIndex.
        /// </summary>
        private void UpdateFieldValue(string name, string value)
        {
            var formData = _formAssignment.FormDatas.Where(x => x.FieldName == name).FirstOrDefault();
            if(formData == null)
                _formAssignment.FormDatas.Add(new FormDataResponse { FieldName = name, FieldValue = value });
            else
                formData.FieldValue = value;
        }

        #endregion

        #region Bindable Commands

        /// <summary>
        /// Each command is created lazily on first access. Cleanup nulls them, so a later access
        /// builds a fresh instance.
        /// </summary>
        private RelayCommand _addCommand;
        public RelayCommand AddCommand 
        {
            get
            {
                if (_addCommand == null)
                    _addCommand = new RelayCommand(Add, CanAdd);

                return _addCommand;
            }
        }

        private RelayCommand _deleteCommand;
        public RelayCommand DeleteCommand
        {
            get
            {
                if (_deleteCommand == null)
                    _deleteCommand = new RelayCommand(Delete, CanDelete);

                return _deleteCommand;
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                if (_saveCommand == null)
                    _saveCommand = new RelayCommand(SaveChanges, CanSave);

                return _saveCommand;
            }
        }

        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get
            {
                if (_cancelCommand == null)
                    _cancelCommand = new RelayCommand(CancelChanges, CanCancel);

                return _cancelCommand;
            }
        }

        #endregion

        /// <summary>
        /// Drops the parsed content and the commands, and unsubscribes the handler, so later
        /// property changes no longer rebuild controls or touch command state.
        /// </summary>
        public override void Cleanup()
        {
            _templateContent = null;
            _addCommand = null;
            _deleteCommand = null;
            _saveCommand = null;
            _cancelCommand = null;

            PropertyChanged -= FormsTemplateViewModel_PropertyChanged;
            base.Cleanup();
        }

        /// <summary>
        /// Setting this raises PropertyChanged, which refreshes command state through the handler.
        /// A non-null group also makes the next BuildFormControlContents pass read-only.
        /// </summary>
        public FormGroup FormGroup
        {
            get { return _formGroup; }
            set
            {
                _formGroup = value;
                RaisePropertyChanged(() => FormGroup);
            }
        }
    }
}
