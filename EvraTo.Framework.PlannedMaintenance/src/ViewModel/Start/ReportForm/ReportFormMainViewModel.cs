/*
 * Shows a report form built from stored template markup. The constructor starts GetTabContents,
 * which picks one path from the ReportFormParameters, trying ParentId first, then GroupingId, then
 * FormId. The ParentId and GroupingId paths resolve _parameters and call LoadForm, and the FormId
 * path calls RefreshDetails. Each path loads _formTemplates through GetFormArrangementTemplates
 * before joining the template XAML under one root Grid and assigning the parsed Grid to
 * TemplateContent. The TemplateContent setter then fills the named elements with preset table rows
 * or recorded answers, using names built from each template name and control label.
 * GetReportFormVGrid keeps one table for ExportToExcel, and Cleanup drops the loaded state.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Forms;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.FormTemplateTypes;
using EvraTo.Contracts.DtoClasses.FormTemplateTypes.FormTemplateControlTypes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Forms.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Forms;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using Telerik.Documents.Spreadsheet.Utilities;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Markup;
using EvraTo.DataServices.Shared.Enumerations.Common;
using FormData = EvraTo.Contracts.DtoClasses.FormAssignmentTypes.FormData;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportForm
{
    /// <summary>
    /// Its fields are filled by the asynchronous loaders and read by the TemplateContent setter and
    /// the fill methods, so each loader sets _formTemplates before it assigns TemplateContent.
    /// </summary>
    public class ReportFormMainViewModel : BaseViewModel
    {        
        /// <summary>
        /// Holds the fetched assignment, one built in LoadForm for a group, or an empty one at
        /// design time. While it is null, the setter builds preset table rows and
        /// LoadValuesFromFormData returns at once.
        /// </summary>
        private FormAssignmentResponse _formAssignment;
        /// <summary>
        /// Ordered template ids, set by LoadForm in TemplateOrder order or by
        /// GetAssociatedFormTemplates. GetFormArrangementTemplates fetches one template per id in
        /// this order.
        /// </summary>
        private List<string> _arrangedTemplateIds;
        /// <summary>
        /// Fetched templates whose names and control labels are used to find elements in
        /// TemplateContent. The fill methods return early while it is null, and GetReportFormVGrid
        /// expects it to be set.
        /// </summary>
        private List<FormTemplate> _formTemplates;
        /// <summary>
        /// The chosen assignment or group. LoadForm runs only when it is non-null at the end of
        /// GetTabContents.
        /// </summary>
        private FormsTemplateViewModelParameters _parameters;
        /// <summary>
        /// Group fetched by LoadForm on the grouping path, used to build an assignment that has no
        /// answers.
        /// </summary>
        private Contracts.DtoClasses.FormGroup _formGroup;
        /// <summary>
        /// Input from navigation that chooses the loading path and supplies the details copied into
        /// the export.
        /// </summary>
        private ReportFormParameters _reportFormParameters;
        /// <summary>
        /// The last table found by GetReportFormVGrid. ExportToExcel does nothing while it is null.
        /// </summary>
        private VGridView _gridViewForm;
        /// <summary>
        /// Combined markup text, set only by RefreshPreview, and cleared before each rebuild.
        /// </summary>
        private string _templateContents;
        private string _formName;
        /// <summary>
        /// Root Grid parsed from the combined markup. All element lookups by name run against it.
        /// </summary>
        private Grid _templateContent;

        /// <summary>
        /// LoadForm parses a local string instead, so this property reflects only the FormId
        /// preview path.
        /// </summary>
        public string TemplateContents
        {
            get { return _templateContents; }
            set { Set(() => TemplateContents, ref _templateContents, value); }
        }


        /// <summary>
        /// Shown title and export name. It is set from a group, the assignment's form or the first
        /// wrapper, and from the first fetched template when still empty.
        /// </summary>
        public string FormName
        {
            get { return _formName; }
            set { Set(() => FormName, ref _formName, value); }
        }
        /// <summary>
        /// Assigning a new Grid triggers the filling step. With no assignment, the table controls
        /// are built from template rows. Recorded answers are then applied, which does nothing
        /// until an assignment exists.
        /// </summary>
        public Grid TemplateContent
        {
            get { return _templateContent; }
            set
            {
                // Set returns true only when the value changes, so assigning the same Grid again
                // does not refill the controls.
                if (Set(() => TemplateContent, ref _templateContent, value))
                {
                    // Null is assigned by RefreshPreview while it clears, and stops here because
                    // the fill steps call FindName on this Grid.
                    if (TemplateContent != null)
                    {
                        if (_formAssignment == null)
                        {
                            BuildFormControlContents();
                        }

                        LoadValuesFromFormData();
                    }
                }
            }
        }

        /// <summary>
        /// Read straight from the parameters with no change notification, so it reflects their
        /// value when the binding reads it.
        /// </summary>
        public bool ShowBottomMargin
        {
            get { return _reportFormParameters.ShowBottomMargin; }
        }
        private SpecialisedObservableCollection<FormTemplateArrangementLightWrapper> _templates;
        /// <summary>
        /// Arrangement wrappers for the FormId path. RefreshPreview joins their XAML, and the
        /// setter is private so only GetAssociatedFormTemplates replaces it.
        /// </summary>
        public SpecialisedObservableCollection<FormTemplateArrangementLightWrapper> Templates
        {
            get => _templates;
            private set => Set(() => Templates, ref _templates, value);
        }

        /// <summary>
        /// Loading starts without waiting. The properties fill in asynchronously as the fetches
        /// complete.
        /// </summary>
        public ReportFormMainViewModel(INavigationContext context, ReportFormParameters parameter)
            : base(context)
        {
            // Stored before loading starts, because GetTabContents reads it to choose a path.
            _reportFormParameters = parameter;
            // The task is discarded, so the caller has no handle to wait for loading or see its
            // errors.
            _ = GetTabContents();
        }

        /// <summary>
        /// Design-time constructor. It uses a design navigation context and loads sample data only
        /// when IsInDesignMode is true.
        /// </summary>
        public ReportFormMainViewModel()
            : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                _reportFormParameters = new ReportFormParameters();
                _parameters = new FormsTemplateViewModelParameters(null, null, _reportFormParameters.GroupingId, _reportFormParameters.GroupTable);
                // A single fixed template id, so GetDesignTimeData has one template to fetch.
                _arrangedTemplateIds = new List<string>() { "GLAS00000050" };
                _reportFormParameters.ShowBottomMargin = true;
                FormName = "G/E Pistons & pistons rings overhaul report (ref. Chapter 10)";
                _ = GetDesignTimeData();
            }

        }

        /// <summary>
        /// Builds sample content. The empty assignment is set first, so the setter skips
        /// BuildFormControlContents and LoadValuesFromFormData finds no answers, which leaves the
        /// fields blank.
        /// </summary>
        private async Task GetDesignTimeData()
        {
            var xaml = new List<string>();
            _formAssignment = new FormAssignmentResponse();
            _formAssignment.FormDatas = new List<FormDataResponse>();
            await GetFormArrangementTemplates();
            // _formTemplates is set by the awaited fetch because the constructor supplied template
            // ids.
            xaml.AddRange(_formTemplates.Select(x => x.TemplateXaml));
            var stringBuilderTemplate = new StringBuilder();
            stringBuilderTemplate.AppendLine("<Grid xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' xmlns:telerik='http://schemas.telerik.com/2008/xaml/presentation' xmlns:controls='clr-namespace:EvraTo.Framework.Resource.Controls;assembly=EvraTo.Framework.Resource'>");
            foreach (var item in xaml)
            {
                stringBuilderTemplate.AppendLine(item);
            }
            stringBuilderTemplate.AppendLine("</Grid>");
            string templateContents = stringBuilderTemplate.ToString();
            if (!string.IsNullOrWhiteSpace(templateContents))
            {
                TemplateContent = XamlReader.Parse(templateContents) as Grid;
            }
        }

        /// <summary>
        /// Fills tables from the preset cells stored in the templates, used when no assignment is
        /// loaded. Only elements that resolve to a RadGridView are handled, and all other control
        /// types are left as declared.
        /// </summary>
        private void BuildFormControlContents()
        {
            // Returns until GetFormArrangementTemplates has run, since the control labels come
            // from the fetched templates.
            if (_formTemplates == null)
            {
                return;
            }

            foreach (var template in _formTemplates)
            {
                foreach (var control in template.FormTemplateControls)
                {
                    // Each control is looked up under two names built from the template name and
                    // the control label, with spaces and any character outside letters, digits and
                    // underscore removed. For template "Main Engine" and label "Piston Rings
                    // (mm)", this gives "MainEnginePistonRingsmm" and "PistonRingsmmMainEngine".
                    string groupControlName = control.Label.Insert(0, template.Name).Replace(" ", "");
                    string label = (control.Label + template.Name).Replace(" ", "");
                    groupControlName = Regex.Replace(groupControlName, @"[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);
                    label = Regex.Replace(label, @"[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);
                    dynamic outputGroupContent = TemplateContent.FindName(groupControlName);
                    dynamic outputLabelContent = TemplateContent.FindName(label);

                    // FindName returns null when no element is registered under a name. The `??`
                    // therefore uses the template-first match when both exist and falls back to
                    // the label-first one.
                    if (outputGroupContent is RadGridView || outputLabelContent is RadGridView)
                    {
                        RadGridView control1 = (outputGroupContent ?? outputLabelContent) as RadGridView;
                        var columns = new List<GridViewDataColumn>(); ;
                        // Each declared column is made read-only, so preset rows can only be
                        // viewed, and gathered as the column list for the row builder.
                        foreach (GridViewColumn item in control1.Columns)
                        {
                            item.IsReadOnly = true;
                            columns.Add(item as GridViewDataColumn);
                        }

                        // A hidden RowIndex column is added unless one already exists, so the
                        // generated row objects keep their row number. Its DisplayIndex is one
                        // past the highest current index, so with columns at 0..3 it lands at 4.
                        if (columns != null && !columns.Any(x => !string.IsNullOrWhiteSpace(x.Name) && x.Name.Contains("RowIndex")))
                        {
                            columns.Add(new GridViewDataColumn
                            {
                                Name = "RowIndex",
                                DisplayIndex = columns.Max(x => x.DisplayIndex) + 1,
                                DataMemberBinding = new System.Windows.Data.Binding("RowIndex"),
                                DataType = typeof(int),
                                IsVisible = false,

                            });
                        }
                        // Entries with a RowIndex hold cell values, and an entry with the same
                        // ItemIndex but no RowIndex holds that column's name. With a header entry
                        // {ItemIndex 2, Name "Diameter"} and a cell {ItemIndex 2, RowIndex 0,
                        // Label "320"}, row 0 gets Diameter = 320. Deleted cells are skipped, and
                        // rows are ordered by column and then by row.
                        var dataResponse = control.FormTemplateControlsContents
                                                            .Where(x => x.RowIndex.HasValue && !x.Isdeleted)
                                                            .OrderBy(x => x.ItemIndex)
                                                            .ThenBy(x => x.RowIndex)
                                                            .Select(x => new FormData()
                                                            {
                                                                FieldName = control.FormTemplateControlsContents.Where(y => y.ItemIndex == x.ItemIndex && !y.RowIndex.HasValue && !x.Isdeleted).Select(y => y.Name).FirstOrDefault(),
                                                                FieldValue = x.Label,
                                                                RowIndex = x.RowIndex,
                                                            })
                                                            .ToList();
                        // The rows come from the helper, built from the column list including
                        // RowIndex and the cell entries above.
                        control1.ItemsSource = DynamicTypeBuilderHelper.CreateNewObjectWithRowIndex(columns, dataResponse);
                        // Inserting rows is turned off, so the table shows only the preset rows.
                        control1.CanUserInsertRows = false;
                        control1.NewRowPosition = GridViewNewRowPosition.Bottom;
                    }
                }
            }
        }

        /// <summary>
        /// Used on the FormId path. It fetches the form's template arrangement, replaces Templates
        /// and sets the ordered template ids and the form name. Without a FormId it sets an empty
        /// collection, so RefreshPreview later clears the preview and returns.
        /// </summary>
        private async Task GetAssociatedFormTemplates()
        {
            if (_reportFormParameters != null && !string.IsNullOrWhiteSpace(_reportFormParameters.FormId))
            {
                // The previous wrappers are cleaned up before being replaced.
                if (Templates != null)
                {
                    Templates.Cleanup();
                    Templates = null;
                }

                // Stays null when the fetch is cancelled, and the block below then treats it as no
                // templates.
                List<FormTemplateArrangementLight> templates = null;
                // Only cancellation is caught here, and other exceptions pass to RefreshDetails.
                try
                {
                    templates = await GeneratedFormsHelper.GetFormTemplateArrangementByFormId(_reportFormParameters.FormId);
                }
                catch (OperationCanceledException op)
                {
                }

                // A cancelled or empty fetch leaves the earlier template ids and name untouched.
                // Templates is null at that point, so the preview stays empty.
                if (templates != null && templates.Any())
                {
                    _arrangedTemplateIds = templates.Select(x => x.TemplateId).ToList();
                    // Each wrapper gets the view model's navigation context, and the list keeps
                    // the order returned by the fetch.
                    Templates = new SpecialisedObservableCollection<FormTemplateArrangementLightWrapper>(templates.Select(x => new FormTemplateArrangementLightWrapper(x, NavigationContext)).ToList());
                    // FirstOrDefault is non-null here because Any was checked above.
                    FormName = Templates.FirstOrDefault().FormName;
                }
            }
            else
            {
                // With no FormId there is nothing to fetch, so an empty collection replaces
                // Templates.
                Templates = new SpecialisedObservableCollection<FormTemplateArrangementLightWrapper>();
            }
        }

        /// <summary>
        /// Writes recorded answers into the parsed elements. The types are checked in a fixed order
        /// and the first match decides how the value is applied. It runs from the TemplateContent
        /// setter and again from RefreshDetails, and returns while templates or the assignment are
        /// missing.
        /// </summary>
        private void LoadValuesFromFormData()
        {
            if (_formTemplates == null || _formAssignment == null)
            {
                return;
            }

            // Elements are found under the same two names as in BuildFormControlContents.
            foreach (var template in _formTemplates)
            {
                foreach (var templateControl in template.FormTemplateControls)
                {
                    string groupControlName = templateControl.Label.Insert(0, template.Name).Replace(" ", "");
                    string label = (templateControl.Label + template.Name).Replace(" ", "");
                    groupControlName = Regex.Replace(groupControlName, @"[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);
                    label = Regex.Replace(label, @"[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);
                    dynamic outputGroupContent = TemplateContent.FindName(groupControlName);
                    dynamic outputLabelContent = TemplateContent.FindName(label);

                    if (outputGroupContent is TextBox || outputLabelContent is TextBox)
                    {
                        TextBox control = (outputGroupContent ?? outputLabelContent) as TextBox;
                        // Answers are matched on the control's XAML name, which must equal the
                        // stored FieldName. When there is no match, the value becomes null, which
                        // clears the field.
                        control.Text = _formAssignment.FormDatas.Where(x => x.FieldName == control.Name).Select(x => x.FieldValue).FirstOrDefault();
                    }
                    else if (outputGroupContent is CheckBox || outputLabelContent is CheckBox)
                    {
                        CheckBox control = (outputGroupContent ?? outputLabelContent) as CheckBox;
                        var fieldValue = _formAssignment.FormDatas.Where(x => x.FieldName == control.Name).Select(x => x.FieldValue).FirstOrDefault();
                        // A stored value must parse as a boolean ("True"/"False"). A missing value
                        // leaves the box unchecked.
                        control.IsChecked = fieldValue != null ? bool.Parse(fieldValue) : false;
                    }
                    else if (outputGroupContent is PasswordBox || outputLabelContent is PasswordBox)
                    {
                        PasswordBox control = (outputGroupContent ?? outputLabelContent) as PasswordBox;
                        // A password field takes the stored text the same way as a TextBox, and a
                        // missing answer gives null.
                        control.Password = _formAssignment.FormDatas.Where(x => x.FieldName == control.Name).Select(x => x.FieldValue).FirstOrDefault();
                    }
                    else if (outputGroupContent is RadioButton || outputLabelContent is RadioButton)
                    {
                        // Each radio button is stored as its own true or false field, not as a
                        // group value.
                        RadioButton control = (outputGroupContent ?? outputLabelContent) as RadioButton;
                        var fieldValue = _formAssignment.FormDatas.Where(x => x.FieldName == control.Name).Select(x => x.FieldValue).FirstOrDefault();
                        control.IsChecked = fieldValue != null ? bool.Parse(fieldValue) : false;
                    }
                    else if (outputGroupContent is RadComboBox || outputLabelContent is RadComboBox)
                    {
                        RadComboBox control = (outputGroupContent ?? outputLabelContent) as RadComboBox;
                        var fieldValue = _formAssignment.FormDatas.Where(x => x.FieldName == control.Name).Select(x => x.FieldValue).FirstOrDefault();
                        // The stored value is a selected index and must parse as an integer. A
                        // missing value gives -1, meaning nothing is selected.
                        control.SelectedIndex = fieldValue != null ? int.Parse(fieldValue) : -1;
                    }
                    else if (outputGroupContent is ListBox || outputLabelContent is ListBox)
                    {
                        // A list box uses the same index rule as the combo box, so a missing
                        // answer gives -1.
                        ListBox control = (outputGroupContent ?? outputLabelContent) as ListBox;
                        var fieldValue = _formAssignment.FormDatas.Where(x => x.FieldName == control.Name).Select(x => x.FieldValue).FirstOrDefault();
                        control.SelectedIndex = fieldValue != null ? int.Parse(fieldValue) : -1;
                    }
                    else if (outputGroupContent is RadDateTimePicker || outputLabelContent is RadDateTimePicker)
                    {
                        RadDateTimePicker control = (outputGroupContent ?? outputLabelContent) as RadDateTimePicker;
                        // The stored text is passed unparsed to DateTimeText, and the picker
                        // interprets it.
                        control.DateTimeText = _formAssignment.FormDatas.Where(x => x.FieldName == control.Name).Select(x => x.FieldValue).FirstOrDefault();
                    }
                    else if (outputGroupContent is RadGridView || outputLabelContent is RadGridView)
                    {
                        // The table branch first adds saved columns, then fills rows from preset
                        // cells and recorded answers.
                        RadGridView control = (outputGroupContent ?? outputLabelContent) as RadGridView;

                        // Saved grid layouts add their columns on top of any declared in the
                        // template markup. Columns are added in ColumnIndex order, with a type
                        // resolved from the stored type name.
                        if (_formAssignment.FormGridLayouts != null && _formAssignment.FormGridLayouts.Any())
                        {
                            // Only layouts whose FieldName equals this grid's XAML name apply.
                            foreach (var layout2 in _formAssignment.FormGridLayouts.Where(x => x.FieldName == control.Name).OrderBy(x => x.ColumnIndex))
                            {
                                control.Columns.Add(new GridViewDataColumn()
                                {
                                    Name = layout2.ColumnName,
                                    UniqueName = layout2.ColumnName,
                                    DataType = Type.GetType(layout2.ColumnType),
                                    DisplayIndex = layout2.ColumnIndex,
                                    Width = new GridViewLength(1, GridViewLengthUnitType.Star)
                                });
                            }
                        }

                        var columns = new List<GridViewDataColumn>();
                        foreach (GridViewColumn item in control.Columns)
                        {
                            item.IsReadOnly = true;
                            item.TextTrimming = TextTrimming.CharacterEllipsis;
                            item.Width = GridViewLength.Auto;
                            // The cap is twice the column's minimum width. A 40-pixel minimum lets
                            // auto-sizing grow the column to 80 pixels, and longer text is trimmed
                            // with an ellipsis.
                            item.MaxWidth = item.MinWidth * 2;
                            // The style key must resolve from the grid's resource scope, since
                            // FindResource throws when it is missing.
                            item.HeaderCellStyle = control.FindResource("HeaderCellStyleWithoutBorders") as Style;
                            columns.Add(item as GridViewDataColumn);
                        }

                        // A hidden RowIndex column is added as in BuildFormControlContents, with
                        // its DisplayIndex one past the highest.
                        if (columns != null && !columns.Any(x => !string.IsNullOrWhiteSpace(x.Name) && x.Name.Contains("RowIndex")))
                        {
                            columns.Add(new GridViewDataColumn
                            {
                                Name = "RowIndex",
                                DisplayIndex = columns.Max(x => x.DisplayIndex) + 1,
                                DataMemberBinding = new System.Windows.Data.Binding("RowIndex"),
                                DataType = typeof(int),
                                IsVisible = false,

                            });
                        }

                        // Field names are stored with the control's label as a prefix. Removing
                        // the cleaned label makes them match column names: for label "Liner
                        // Readings", "LinerReadingsCylinder1" becomes "Cylinder1".
                        string controlName = templateControl.Label.Replace(" ", "");
                        controlName = Regex.Replace(controlName, @"[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);
                        var dataResponse = templateControl.FormTemplateControlsContents
                                                            .Where(x => x.RowIndex.HasValue && !x.Isdeleted)
                                                            .OrderBy(x => x.ItemIndex)
                                                            .ThenBy(x => x.RowIndex)
                                                            .Select(x => new FormData()
                                                            {
                                                                FieldName = templateControl.FormTemplateControlsContents.Where(y => y.ItemIndex == x.ItemIndex && !y.RowIndex.HasValue && !x.Isdeleted).Select(y => y.Name).FirstOrDefault() != null ? templateControl.FormTemplateControlsContents.Where(y => y.ItemIndex == x.ItemIndex && !y.RowIndex.HasValue && !x.Isdeleted).Select(y => y.Name).FirstOrDefault().Replace(controlName, "") : "",
                                                                FieldValue = x.Label,
                                                                RowIndex = x.RowIndex,
                                                            })
                                                            .ToList();

                        // Every recorded answer of the assignment is appended, not only this
                        // grid's. The row builder pairs each answer with a column through its
                        // stripped name and RowIndex.
                        dataResponse.AddRange(_formAssignment.FormDatas.Select(x => new FormData()
                        {
                            FieldName = x.FieldName.Replace(controlName, ""),
                            FieldValue = x.FieldValue,
                            RowIndex = x.RowIndex
                        }));

                        control.ItemsSource = DynamicTypeBuilderHelper.CreateNewObjectWithRowIndex(columns, dataResponse);
                        // The table is shown without grid lines, selection works per cell, and
                        // user selection is off, so the layout reads as a printed report.
                        control.GridLinesVisibility = GridLinesVisibility.None;
                        control.SelectionUnit = GridViewSelectionUnit.Cell;
                        control.CanUserSelect = false;
                        control.CanUserInsertRows = false;
                        control.NewRowPosition = GridViewNewRowPosition.Bottom;

                        // The enclosing Grid's first row is switched to star height so the table
                        // fills the remaining space instead of sizing to its content.
                        var grid = control.ParentOfType<Grid>();
                        if (grid != null && grid.RowDefinitions != null && grid.RowDefinitions.Any())
                        {
                            grid.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Star);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses one loading path with ParentId first, then GroupingId, then FormId. The first
        /// two fetch a list and set _parameters, and the FormId path builds its own preview.
        /// LoadForm runs at the end whenever _parameters is set.
        /// </summary>
        private async Task GetTabContents()
        {
            if (_reportFormParameters != null)
            {
                if (!string.IsNullOrEmpty(_reportFormParameters.ParentId))
                {
                    List<FormAssignmentLight> forms = null;
                    // The busy counter is raised before the fetch and lowered in finally, so the
                    // indicator clears even when the fetch fails.
                    AddIsBusy();
                    try
                    {
                        // A cancelled fetch leaves forms null, and it is then handled the same as
                        // an empty result.
                        forms = await GeneratedFormsHelper.GetFormAssignmentsByParent(_reportFormParameters.ParentId, _reportFormParameters.ParentTable);
                    }
                    catch (OperationCanceledException op)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    if (forms == null || forms.Count == 0)
                    {
                        // When nothing is found, an empty assignment is still wrapped. This keeps
                        // _parameters non-null, so LoadForm runs below.
                        _parameters = new FormsTemplateViewModelParameters(null, new FormAssignmentLight(), _reportFormParameters.ParentId, _reportFormParameters.ParentTable);
                    }
                    else
                    {
                        // When several assignments exist, each one overwrites _parameters, so the
                        // last in the returned order is the one loaded.
                        foreach (var form in forms)
                        {
                            _parameters = new FormsTemplateViewModelParameters(null, form, _reportFormParameters.ParentId, _reportFormParameters.ParentTable);
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(_reportFormParameters.GroupingId))
                {
                    // The grouping path mirrors the parent path, with groups instead of
                    // assignments.
                    List<FormGroupLight> forms = null;
                    AddIsBusy();
                    try
                    {
                        forms = await GeneratedFormsHelper.GetFormGroupByGroupingId(_reportFormParameters.GroupingId, _reportFormParameters.GroupTable);
                    }
                    catch (OperationCanceledException op)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    if (forms == null || forms.Count == 0)
                    {
                        // An empty group is wrapped for the same reason as an empty assignment, so
                        // LoadForm still runs.
                        _parameters = new FormsTemplateViewModelParameters(null, new FormGroupLight(), _reportFormParameters.GroupingId, _reportFormParameters.GroupTable);
                    }
                    else
                    {
                        // As with assignments, the last group in the list decides both the
                        // parameters and the shown form name.
                        foreach (var form in forms)
                        {
                            _parameters = new FormsTemplateViewModelParameters(null, form, _reportFormParameters.GroupingId, _reportFormParameters.GroupTable);
                            FormName = form.FormName;
                        }
                    }
                }
                else if (_reportFormParameters != null && !string.IsNullOrWhiteSpace(_reportFormParameters.FormId))
                {
                    // The FormId path builds its own preview and does not set _parameters here, so
                    // LoadForm is skipped unless _parameters was already set.
                    await RefreshDetails();
                }

                // The ParentId and GroupingId paths both set _parameters before this point, so for
                // them LoadForm always runs.
                if (_parameters != null)
                {
                    await LoadForm();
                }
            }
        }   


        /// <summary>
        /// Builds the FormId preview. The wrappers and template ids come first, then the templates,
        /// and then the parse, whose setter fills the controls. The busy counter is raised before
        /// these steps and lowered after them.
        /// </summary>
        private async Task RefreshDetails()
        {
            AddIsBusy();
            await GetAssociatedFormTemplates();
            // Uses the ids that GetAssociatedFormTemplates just set, and keeps the earlier list if
            // none were set.
            await GetFormArrangementTemplates();
            RefreshPreview();
            // Repeats the fill that the TemplateContent setter already ran. Without an assignment,
            // both calls return at once.
            LoadValuesFromFormData();
            RemoveIsBusy();
        }

        /// <summary>
        /// Rebuilds the preview from the wrappers' XAML, in the order of Templates.
        /// </summary>
        private void RefreshPreview()
        {
            // TemplateContent is cleared first. Parsing the new markup then counts as a change, so
            // the setter runs again and fills the controls.
            TemplateContents = null;
            TemplateContent = null;
            // With no wrappers the preview is left cleared and nothing is parsed.
            if (Templates == null || !Templates.Any())
            {
                return;
            }
            // Any parse or lookup error is caught here and the preview keeps whatever state it
            // reached.
            try
            {
                var stringBuilderTemplate = new StringBuilder();
                // The templates are wrapped in one root Grid that declares the WPF, XAML, Telerik
                // and local control namespaces used by the stored markup. Each template's XAML is
                // inserted as a child in arrangement order.
                stringBuilderTemplate.AppendLine("<Grid xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' xmlns:telerik='http://schemas.telerik.com/2008/xaml/presentation' xmlns:controls='clr-namespace:EvraTo.Framework.Resource.Controls;assembly=EvraTo.Framework.Resource'>");
                foreach (var item in Templates)
                {
                    stringBuilderTemplate.AppendLine(item.TemplateTemplateXaml);
                }
                stringBuilderTemplate.AppendLine("</Grid>");
                TemplateContents = stringBuilderTemplate.ToString();
                if (!string.IsNullOrWhiteSpace(TemplateContents))
                {
                    TemplateContent = XamlReader.Parse(TemplateContents) as Grid;
                    // Runs after the parse because it searches the newly assigned Grid.
                    GetReportFormVGrid();
                }
            }
            catch (Exception e)
            {
                
            }
        }

        /// <summary>
        /// Fetches the chosen assignment or group and collects its template XAML in TemplateOrder
        /// order. It then sets the form name, fetches the templates and parses the joined markup
        /// into TemplateContent.
        /// </summary>
        private async Task LoadForm()
        {
            var xaml = new List<string>();
            try
            {
                // An assignment takes precedence when the parameters carry both an assignment and
                // a group.
                if (_parameters.FormAssignment != null)
                {
                    _formAssignment = await GeneratedFormsHelper.GetFormAssignmentById(_parameters.FormAssignment.FormAssignmentId);
                    // Returns without building anything when the assignment or its arrangement
                    // list is missing. TemplateContent then keeps its previous value.
                    if (_formAssignment == null || _formAssignment.Form.FormTemplateArrangements == null)
                    {
                        return;
                    }
                    // Ids and XAML are sorted by the same TemplateOrder, so the fetched templates
                    // line up with the markup. Orders 2 and 1 give the second arrangement first in
                    // both lists.
                    _arrangedTemplateIds = _formAssignment.Form.FormTemplateArrangements.OrderBy(x => x.TemplateOrder).Select(x => x.TemplateId).ToList();
                    xaml = _formAssignment.Form.FormTemplateArrangements.OrderBy(x => x.TemplateOrder).Select(x => x.TemplateXaml).ToList();
                }
                else if (_parameters.FormGrouping != null)
                {
                    // The group is stored in _formGroup so its form can be copied into the
                    // assignment built below.
                    _formGroup = await GeneratedFormsHelper.GetFormGroupById(_parameters.FormGrouping.FormGroupId);
                    if (_formGroup == null || _formGroup.Form.FormTemplateArrangements == null)
                    {
                        return;
                    }
                    _arrangedTemplateIds = _formGroup.Form.FormTemplateArrangements.OrderBy(x => x.TemplateOrder).Select(x => x.TemplateId).ToList();
                    xaml = _formGroup.Form.FormTemplateArrangements.OrderBy(x => x.TemplateOrder).Select(x => x.TemplateXaml).ToList();

                    // The group has no stored answers, so the assignment is created with empty
                    // data and layout lists. This makes LoadValuesFromFormData treat it as an
                    // empty form rather than a missing one.
                    _formAssignment = new FormAssignmentResponse();
                    // The assignment built for a group is dated with the current local time.
                    _formAssignment.AssignmentDate = DateTime.Now;

                    if (_formGroup.Form != null)
                    {
                        _formAssignment.Form = new FormResponse()
                        {
                            IsActive = _formGroup.Form.IsActive,
                            FormTemplateArrangements = _formGroup.Form.FormTemplateArrangements.Select(x => new FormTemplateArrangementResponse()
                            {
                                TemplateId = x.TemplateId,
                                TemplateName = x.TemplateName,
                                TemplateOrder = x.TemplateOrder,
                                TemplateXaml = x.TemplateXaml,
                            }).ToList(),
                            Name = _formGroup.Form.Name
                        };
                    }

                    _formAssignment.FormDatas = new List<FormDataResponse>();
                    _formAssignment.FormGridLayouts = new List<FormGridLayoutResponse>();
                    _formAssignment.FormId = _formGroup.FormId;
                    // The synthesized assignment is marked as belonging to a group through the
                    // enum's stored key.
                    _formAssignment.ParentTableId = EnumsHelper.GetKeyValue(FormParentTable.Group);
                }

                if (_formAssignment != null && _formAssignment.Form != null)
                {
                    // On the grouping path this replaces the name set in GetTabContents with the
                    // form's own name.
                    FormName = _formAssignment.Form.Name;
                }
                else
                {
                    // A null name lets GetFormArrangementTemplates fill it from the first fetched
                    // template.
                    FormName = null;
                }

                // Templates must be loaded before parsing, because setting TemplateContent
                // immediately reads _formTemplates to fill values.
                await GetFormArrangementTemplates();
                var stringBuilderTemplate = new StringBuilder();
                stringBuilderTemplate.AppendLine("<Grid xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' xmlns:telerik='http://schemas.telerik.com/2008/xaml/presentation' xmlns:controls='clr-namespace:EvraTo.Framework.Resource.Controls;assembly=EvraTo.Framework.Resource'>");
                foreach (var item in xaml)
                {
                    stringBuilderTemplate.AppendLine(item);
                }
                stringBuilderTemplate.AppendLine("</Grid>");
                string templateContents = stringBuilderTemplate.ToString();
                if (!string.IsNullOrWhiteSpace(templateContents))
                {
                    // Both branches above leave _formAssignment set here, so the setter skips
                    // BuildFormControlContents and applies the answers.
                    TemplateContent = XamlReader.Parse(templateContents) as Grid;
                    GetReportFormVGrid();
                }
            }
            catch (Exception exception)
            {
                // Any failure while fetching or parsing is logged, and the view is left without
                // new content.
                VMService.LoggerService.Error(string.Format("An error occurred building the form for {0}: ", _parameters.FormName), exception.Message, exception);
            }
        }

        /// <summary>
        /// Finds the table used for export. Every matching control is checked and a later match
        /// overwrites an earlier one, so the last table in template order is kept. A RadGridView
        /// that is not a VGridView sets the field to null.
        /// </summary>
        private void GetReportFormVGrid()
        {
            foreach (var template in _formTemplates)
            {
                foreach (var control in template.FormTemplateControls)
                {
                    string groupControlName = control.Label.Insert(0, template.Name).Replace(" ", "");
                    string label = (control.Label + template.Name).Replace(" ", "");
                    groupControlName = Regex.Replace(groupControlName, @"[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);
                    label = Regex.Replace(label, @"[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);
                    dynamic outputGroupContent = TemplateContent.FindName(groupControlName);
                    dynamic outputLabelContent = TemplateContent.FindName(label);

                    if (outputGroupContent is RadGridView || outputLabelContent is RadGridView)
                    {
                        _gridViewForm = (outputGroupContent ?? outputLabelContent) as VGridView;
                    }
                }
            }
        }

        /// <summary>
        /// Exports only after a table was found. ComponentDetails and WorkOrderDetail are copied
        /// only when present, and the vessel details, reporter and report date are always copied.
        /// </summary>
        public void ExportToExcel()
        {
            if (_gridViewForm != null)
            {
                var viewModel = new ExportReportFormDetailViewModel(_gridViewForm, FormName);
                viewModel.VesselDetails = _reportFormParameters.VesselDetails;
                if (_reportFormParameters.ComponentDetails != null)
                {
                    viewModel.ComponentDetails = _reportFormParameters.ComponentDetails;
                }
                if (_reportFormParameters.WorkOrderDetail != null)
                {
                    viewModel.WorkOrderDetail = _reportFormParameters.WorkOrderDetail;
                }

                viewModel.ReportedBy = _reportFormParameters.ReportedBy;
                viewModel.ReportedOn = _reportFormParameters.ReportedOn;
                viewModel.ExportToExcel();
            }
        }

        #region Fetch Methods
        /// <summary>
        /// Replaces _formTemplates with one fetched template per arranged id. With no ids it
        /// returns and leaves any earlier list in place.
        /// </summary>
        private async Task GetFormArrangementTemplates()
        {
            if (_arrangedTemplateIds == null)
            {
                return;
            }

            _formTemplates = new List<FormTemplate>();
            foreach (var item in _arrangedTemplateIds)
            {
                // Each fetch is awaited before the next, so the list order matches the id order.
                var template = await GeneratedFormsHelper.GetFormTemplate(item);
                if (string.IsNullOrEmpty(FormName))
                {
                    // Only the first template sets the name, and only when no form name was set
                    // before.
                    FormName = template.Name;
                }
                _formTemplates.Add(template);
            }
        }
        #endregion

        /// <summary>
        /// Releases the loaded state. Lists are emptied before being dropped, and the navigation
        /// parameters get their own Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_templateContent != null)
            {
                // The field is cleared directly, not through the property, so no change
                // notification is raised and the fill steps do not run.
                _templateContent = null;
            }
            if (_formAssignment != null)
            {
                _formAssignment = null;
            }

            if (_arrangedTemplateIds != null)
            {
                _arrangedTemplateIds.Clear();
                _arrangedTemplateIds = null;
            }

            if (_formTemplates != null)
            {
                _formTemplates.Clear();
                _formTemplates = null;
            }

            if (_parameters != null)
            {
                _parameters = null;
            }

            if (_formGroup != null)
            {
                _formGroup = null;
            }

            if (_reportFormParameters != null)
            {
                _reportFormParameters.Cleanup();
                _reportFormParameters = null;
            }

            if (_gridViewForm != null)
            {
                _gridViewForm = null;
            }

            // The base Cleanup runs after all fields are released.
            base.Cleanup();
        }
    }
}
