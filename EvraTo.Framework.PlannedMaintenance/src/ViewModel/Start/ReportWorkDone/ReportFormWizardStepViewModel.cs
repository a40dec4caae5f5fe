/*
 * Drives one step of a work-order reporting wizard: it finds the form linked to a parent record or
 * a grouping, downloads that form's templates, joins their XAML fragments into one parsed Grid,
 * and fills the Grid's controls with stored values. Controls are never bound directly. Each one is
 * located by a name built from its template's name and the control's label, and values travel
 * through `_formAssignment.FormDatas`, keyed by that name and, for grid cells, by row index.
 * Loading must set `_formAssignment` and `_formTemplates` before `TemplateContent`, because the
 * `TemplateContent` setter reads both at once. `ValidateStep` copies the controls back into the
 * assignment, `GoNext` hands the assignment to the shared wizard data, and the export command
 * reuses the grid found after loading.
 */
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Forms.Data;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Contracts.Custom.Forms;
using FormData = EvraTo.Contracts.DtoClasses.FormAssignmentTypes.FormData;
using DesignNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;
using EvraTo.Contracts.DtoClasses.FormTemplateTypes.FormTemplateControlTypes;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using VesselPreviewViewModel = EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone
{
    /// <summary>
    /// Wizard step whose SharedData is the ReportWorkOrderViewModel shared across the wizard; this
    /// step's only output into it is ReportFormAssignment, set in GoNext.
    /// </summary>
    public class ReportFormWizardStepViewModel : WizardStepViewModel<ReportWorkOrderViewModel>
    {
        /// <summary>
        /// Vessel shown in the step header; NavigateVessel acts only when it is set and has a
        /// non-blank Identifier.
        /// </summary>
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Backing value for IsToolbarVisible. LoadValuesFromFormData clears it at the start of
        /// every pass and sets it again only when it finds a grid control, so it follows the
        /// current content.
        /// </summary>
        private bool _isToolbarVisible;
        private string _formName;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private ComponentSearchResponseViewModel _componentDetail;
        private VesselPreviewViewModel _vesselHeaderDetail;
        /// <summary>
        /// Root Grid parsed from the joined template XAML. Every control lookup in this class goes
        /// through FindName on it, so it must be replaced whenever the templates change.
        /// </summary>
        private Grid _templateContent;
        /// <summary>
        /// Selects which form LoadForm fetches; GetTabContents sets it from the parent or grouping
        /// id, and while it is null GetTabContents loads nothing.
        /// </summary>
        private FormsTemplateViewModelParameters _parameters;
        /// <summary>
        /// Group fetched in LoadForm's grouping branch; its Form supplies the template arrangements
        /// and name for a freshly built assignment.
        /// </summary>
        private FormGroup _formGroup;
        private FormParentTable _parentTable;

        /// <summary>
        /// Holds every field value as FormDataResponse entries: plain controls are keyed by control
        /// name alone, grid cells by prefixed column name plus RowIndex. LoadForm fills it,
        /// CollectTemplateFieldValues and SaveGrid write back into it, and GoNext publishes it.
        /// </summary>
        private FormAssignmentResponse _formAssignment;
        /// <summary>
        /// Template ids in TemplateOrder; GetFormArrangementTemplates fetches them in this order,
        /// so _formTemplates lines up with the XAML fragments joined in LoadForm.
        /// </summary>
        private List<string> _arrangedTemplateIds;
        /// <summary>
        /// Fetched templates; their names and FormTemplateControls labels are the only source of
        /// the control names searched in TemplateContent.
        /// </summary>
        private List<FormTemplate> _formTemplates;

        /// <summary>
        /// When both ids are given, GetTabContents uses _parentId and ignores _groupingId.
        /// </summary>
        private string _parentId;
        private string _groupingId;
        private FormGroupTable _groupTable;

        /// <summary>
        /// Grid control used by the Excel export; GetReportFormVGrid keeps the last matching grid
        /// it finds, and CanExportToExcel stays false while it is null.
        /// </summary>
        private VGridView _gridViewForm;

        private RelayCommand _navigateVesselCommand;
        private RelayCommand _copyCellValueCommand;

        /// <summary>
        /// Has no setter; LoadValuesFromFormData raises PropertyChanged by hand after changing the
        /// backing field.
        /// </summary>
        public bool IsToolbarVisible => _isToolbarVisible;

        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        public string FormName
        {
            get { return _formName; }
            set { Set(() => FormName, ref _formName, value); }
        }

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        public ComponentSearchResponseViewModel ComponentDetail
        {
            get { return _componentDetail; }
            set { Set(() => ComponentDetail, ref _componentDetail, value); }
        }

        public VesselPreviewViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Views receive the parsed form through this property, and assigning it starts population.
        /// </summary>
        public Grid TemplateContent
        {
            get
            {
                return _templateContent;
            }
            set
            {
                // Set returns false when the same instance is assigned again, so only a new Grid
                // triggers population; a null Grid is stored without populating anything.
                if (Set(() => TemplateContent, ref _templateContent, value))
                {
                    if (TemplateContent != null)
                    {
                        // Template-defined grid rows are built only when no assignment exists;
                        // when one exists, LoadValuesFromFormData builds the grid rows itself from
                        // template contents plus saved data.
                        if (_formAssignment == null)
                            BuildFormControlContents();

                        LoadValuesFromFormData();
                    }
                }
            }
        }

        public RelayCommand NavigateVesselCommand
        {
            // Created lazily on first access; Cleanup clears the field, so a later access creates
            // a fresh command.
            get { return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel)); }
        }

        public RelayCommand CopyCellValueCommand
        {
            get { return _copyCellValueCommand ?? (_copyCellValueCommand = new RelayCommand(CopyCellValue)); }
        }

        private RelayCommand _exportToExcelCommand;
        /// <summary>
        /// Enabled only when a grid and a form name exist; RaiseCommandChanged re-queries this
        /// after GetTabContents finishes loading.
        /// </summary>
        public RelayCommand ExportToExcelCommand
        {
            get { return _exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand(ExportToExcel, CanExportToExcel)); }
        }

        /// <summary>
        /// Runtime constructor: stores the lookup keys, then starts loading. The name "Report
        /// Forms" and the refresh callback go to the base wizard step.
        /// </summary>
        public ReportFormWizardStepViewModel(
            INavigationContext navigationContext,
            Action raiseCommandChangesAction,
            ReportWorkOrderViewModel sharedData,
            UserMenuItem selectedVessel,
            string parentId,
            string groupingId,
            FormParentTable parentTable,
            FormGroupTable groupTable)
            : base(navigationContext, "Report Forms", raiseCommandChangesAction, sharedData)
        {
            SelectedVessel = selectedVessel;

            _parentTable = parentTable;
            _parentId = parentId;
            _groupingId = groupingId;
            _groupTable = groupTable;

            // The load task is kept in a local and not awaited, so the constructor returns before
            // the form exists; the view sees the result through FormName and TemplateContent
            // change notifications.
            var load = GetTabContents();
        }

        /// <summary>
        /// Parameterless constructor for the XAML designer; outside design mode it leaves every
        /// field at its default.
        /// </summary>
        public ReportFormWizardStepViewModel() : base(DesignNavigationContext.DesignContext(), "Report Forms")
        {
            if (IsInDesignMode)
            {
                SelectedVessel = new UserMenuItem
                {
                    DisplayText = "NORDIC HARMONY - 1024",
                    Identifier = "GLAS000001",
                    UserMenuItemType = UserMenuItemType.NamesOfVessels
                };
                FormName = "G/E Pistons & pistons rings overhaul report (ref. Chapter 10)";

                var navigationContext = DesignNavigationContext.DesignContext();

                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>
                {
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse
                    {
                        Name = "MAIN PROPULSION & MANVOURING SYSTEM"
                    }, navigationContext),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse
                    {
                        Name = "Main Propulsion Engine (Slow Speed)"
                    }, navigationContext),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse
                    {
                        Name = "Main Engine"
                    }, navigationContext)
                };

                ComponentDetail = new ComponentSearchResponseViewModel(navigationContext)
                {
                    ComponentName = "Main Engine",
                    ComponentPosition = "ER",
                    MakerName = "HYUNDAI Heavy Industries Co., Ltd.",
                    Model = "6S60MC-C8"
                };

                SharedData = new ReportWorkOrderViewModel(new ReportWorkOrder
                {
                    JobName = "Check Length and Remarks",
                    ComponentName = "Main Engine",
                    DueDate = DateTime.Now,
                    DueInterval = 6,
                    DueDateIntervalType = "Months",
                    JobType = "Adjust",
                    ApproverRank = "Chief Engineer",
                    OfficeApprovalRequired = true
                }, DesignNavigationContext.DesignContext());

                // In this constructor _groupingId and _groupTable are never assigned, so the
                // parameters carry their default values.
                _parameters = new FormsTemplateViewModelParameters(null, null, _groupingId, _groupTable);

                _arrangedTemplateIds = new List<string>
                {
                    "GLAS00000050"
                };

                // Loads templates for the sample id and parses them; the task is not awaited.
                var load = GetDesignTimeData();
            }
        }

        /// <summary>
        /// Publishes the assignment built and edited in this step; the values are collected earlier
        /// by ValidateStep, not here.
        /// </summary>
        public override void GoNext()
        {
            if (SharedData != null)
            {
                SharedData.ReportFormAssignment = _formAssignment;
            }
        }

        /// <summary>
        /// Navigation is never blocked here; blank-field checks happen only in ValidateStep.
        /// </summary>
        public override bool CanGoNext()
        {
            return true;
        }

        /// <summary>
        /// Designer counterpart of LoadForm: the assignment is created empty first, so the
        /// TemplateContent setter skips BuildFormControlContents and LoadValuesFromFormData finds
        /// no saved values (text boxes cleared, boxes unchecked, lists at -1).
        /// </summary>
        private async Task GetDesignTimeData()
        {
            var xaml = new List<string>();
            _formAssignment = new FormAssignmentResponse();
            _formAssignment.FormDatas = new List<FormDataResponse>();

            await GetFormArrangementTemplates();

            // Fragments are taken in _formTemplates order, which follows _arrangedTemplateIds.
            xaml.AddRange(_formTemplates.Select(x => x.TemplateXaml));

            var stringBuilderTemplate = new StringBuilder();

            // The wrapping root declares the presentation, x, telerik and controls namespaces, so
            // the template fragments can use those prefixes without declaring them.
            stringBuilderTemplate.AppendLine("<Grid xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' xmlns:telerik='http://schemas.telerik.com/2008/xaml/presentation' xmlns:controls='clr-namespace:EvraTo.Framework.Resource.Controls;assembly=EvraTo.Framework.Resource'>");

            foreach (var item in xaml)
            {
                stringBuilderTemplate.AppendLine(item);
            }

            stringBuilderTemplate.AppendLine("</Grid>");

            var templateContents = stringBuilderTemplate.ToString();

            if (!string.IsNullOrWhiteSpace(templateContents))
            {
                // Parsing here triggers the TemplateContent setter, which reads the
                // _formAssignment and _formTemplates set just above.
                TemplateContent = XamlReader.Parse(templateContents) as Grid;
            }
        }

        /// <summary>
        /// Fills blanks in the focused grid column. The text of the cell being edited is committed
        /// and copied into every other row whose value for that column is blank. Example: column
        /// Clearance with rows "", "0.5", "", "0.6" and focus on row 2 gives "0.5", "0.5", "0.5",
        /// "0.6".
        /// </summary>
        private void CopyCellValue()
        {
            if (_formTemplates == null || _formAssignment == null) return;

            foreach (var template in _formTemplates)
            {
                foreach (var templateControl in template.FormTemplateControls)
                {
                    // Two candidate names per control, with spaces and other non-alphanumerics
                    // removed: template "Main Report" with label "Ring Gap #1" gives
                    // "MainReportRingGap1", and the alternate order gives "RingGap1MainReport".
                    var currentControl = templateControl.Label.Insert(0, template.Name).Replace(" ", "");
                    var currentAltControl = (templateControl.Label + template.Name).Replace(" ", "");

                    currentControl = Regex.Replace(currentControl, "[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);
                    currentAltControl = Regex.Replace(currentAltControl, "[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);

                    // FindName returns null for a name not registered in the parsed Grid, so at
                    // most one of the two candidates usually resolves.
                    var control1 = TemplateContent.FindName(currentControl);
                    var controlAlt = TemplateContent.FindName(currentAltControl);

                    if (control1 is Telerik.Windows.Controls.RadGridView || controlAlt is Telerik.Windows.Controls.RadGridView)
                    {
                        var control = (control1 ?? controlAlt) as VGridView;

                        GridViewCell cell = null;
                        var txtCells = control.ChildrenOfType<TextBox>();
                        // Only a TextBox that is both focused and editable marks the target cell;
                        // with no such box, cell stays null and the grid is left untouched.
                        if (txtCells != null && txtCells.Any(x => x.IsFocused))
                        {
                            var activeTextBox = txtCells.FirstOrDefault(x => x.IsReadOnly == false && x.IsFocused);

                            if (activeTextBox != null)
                            {
                                cell = activeTextBox.ParentOfType<GridViewCell>();
                            }
                        }

                        if (cell != null)
                        {
                            // Committing first pushes the pending edit into the row object before
                            // it is read by reflection.
                            cell.CommitEdit();

                            // Nothing is copied unless ItemsSource is a non-empty
                            // ICollection<object>.
                            var dataCollection = control.ItemsSource as ICollection<object>;
                            if (dataCollection == null || dataCollection.Any() != true)
                            {
                                return;
                            }

                            // Property metadata comes from the first row only, so every row is
                            // treated as the same generated type.
                            var currentObjProps = dataCollection.First().GetType().GetProperties();
                            var readOnlyColumns = new List<string>();

                            foreach (Telerik.Windows.Controls.GridViewColumn col in control.Columns)
                            {
                                if (col.IsReadOnly)
                                {
                                    readOnlyColumns.Add(col.Name);
                                }
                            }

                            if (cell.Column != null)
                            {
                                // The column's Name must equal a property name of the row type;
                                // otherwise nothing is copied, but the grid is still rebound.
                                var currentObjProp = currentObjProps.FirstOrDefault(x => x.Name == cell.Column.Name);

                                if (currentObjProp != null)
                                {
                                    var currentRow = cell.ParentOfType<GridViewRow>();
                                    var currentObj = currentRow.Item;
                                    var currentCellValue = cell.Content as TextBox;
                                    dynamic currentCellValueBoxValue = currentObjProp.GetValue(currentObj);

                                    if (currentCellValue != null)
                                    {
                                        // The editor's text replaces the value read from the row
                                        // object and is written back to the current row before the
                                        // other rows are filled.
                                        currentCellValueBoxValue = currentCellValue.Text;
                                        currentObjProp.SetValue(currentObj, currentCellValueBoxValue);
                                    }

                                    foreach (dynamic obj in dataCollection)
                                    {
                                        // Only other rows are filled, and only when their value is
                                        // null, empty or whitespace; rows that already have a
                                        // value keep it.
                                        if (currentObj != obj && string.IsNullOrWhiteSpace(currentObjProp.GetValue(obj)))
                                        {
                                            currentObjProp.SetValue(obj, currentCellValueBoxValue);
                                        }
                                    }
                                }

                                // Rebind redraws the grid, because the values were changed by
                                // reflection and not through the grid.
                                control.Rebind();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Prepares every grid in the form from template data alone: it styles the columns, adds a
        /// hidden RowIndex column and builds the rows from the template's predefined cell contents.
        /// </summary>
        private void BuildFormControlContents()
        {
            if (_formTemplates == null) return;

            foreach (var template in _formTemplates)
            {
                foreach (var templateControl in template.FormTemplateControls)
                {
                    var currentControl = templateControl.Label.Insert(0, template.Name).Replace(" ", "");
                    var currentAltControl = (templateControl.Label + template.Name).Replace(" ", "");

                    currentControl = Regex.Replace(currentControl, "[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);
                    currentAltControl = Regex.Replace(currentAltControl, "[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);

                    var control1 = TemplateContent.FindName(currentControl);
                    var controlAlt = TemplateContent.FindName(currentAltControl);

                    if (control1 is Telerik.Windows.Controls.RadGridView || controlAlt is Telerik.Windows.Controls.RadGridView)
                    {
                        var control = (control1 ?? controlAlt) as Telerik.Windows.Controls.RadGridView;

                        var currentColumns = new List<GridViewDataColumn>();
                        foreach (var col in control.Columns)
                        {
                            // Read-only columns get the borderless cell style; editable columns
                            // get the required-field header style.
                            if (col.IsReadOnly)
                            {
                                col.CellStyle = control.FindResource("HeaderCellStyleWithoutBorders") as Style;
                            }
                            else
                            {
                                col.HeaderCellStyle = control.FindResource("GridViewRequiredHeaderCellStyleWithoutBorders") as Style;
                            }

                            var colTextBox = col.ChildrenOfType<TextBox>();
                            if (colTextBox != null && colTextBox.Any())
                            {
                                colTextBox.FirstOrDefault().GotFocus += Text_GotFocus;
                            }

                            currentColumns.Add(col as GridViewDataColumn);
                        }

                        // The hidden RowIndex column goes only into the list handed to the row
                        // builder, not into control.Columns, and sits after the last column:
                        // display indexes 0–3 give it 4.
                        if (currentColumns != null && !currentColumns.Any(x => !string.IsNullOrWhiteSpace(x.Name) && x.Name.Contains("RowIndex")))
                        {
                            currentColumns.Add(new GridViewDataColumn
                            {
                                Name = "RowIndex",
                                DisplayIndex = currentColumns.Max(x => x.DisplayIndex) + 1,
                                DataMemberBinding = new System.Windows.Data.Binding("RowIndex"),
                                DataType = typeof(int),
                                IsVisible = false
                            });
                        }

                        // Template contents with a RowIndex are cell values; the entry with the
                        // same ItemIndex and no RowIndex gives the field name. Example: header
                        // {ItemIndex 2, Name "Gap"} plus cell {ItemIndex 2, RowIndex 1, Label
                        // "0.4"} yields FieldName "Gap", FieldValue "0.4", RowIndex 1, ordered by
                        // item then row.
                        var controlAssignments = templateControl.FormTemplateControlsContents
                            .Where(x => x.RowIndex.HasValue && !x.Isdeleted)
                            .OrderBy(x => x.ItemIndex)
                            .ThenBy(x => x.RowIndex)
                            .Select(x => new FormData
                            {
                                FieldName = templateControl.FormTemplateControlsContents.Where(y => y.ItemIndex == x.ItemIndex && !y.RowIndex.HasValue && !x.Isdeleted).Select(y => y.Name).FirstOrDefault(),
                                FieldValue = x.Label,
                                RowIndex = x.RowIndex
                            }).ToList();

                        // The helper turns the column list and FormData entries into the row
                        // objects; the grid shows them directly, with cell selection and no
                        // user-inserted rows.
                        control.ItemsSource = DynamicTypeBuilderHelper.CreateNewObjectWithRowIndex(currentColumns, controlAssignments);
                        control.GridLinesVisibility = GridLinesVisibility.None;
                        control.SelectionUnit = GridViewSelectionUnit.Cell;
                        control.CanUserSelect = false;
                        control.CanUserInsertRows = false;
                        control.NewRowPosition = GridViewNewRowPosition.Bottom;
                    }
                }
            }
        }

        private void Text_GotFocus(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Pushes stored values into each control found in TemplateContent and rebuilds every grid
        /// from template contents plus saved data; without templates or an assignment, it only
        /// hides the toolbar.
        /// </summary>
        private void LoadValuesFromFormData()
        {
            _isToolbarVisible = false;
            RaisePropertyChanged(() => IsToolbarVisible);

            if (_formTemplates == null || _formAssignment == null) return;

            foreach (var template in _formTemplates)
            {
                foreach (var templateControl in template.FormTemplateControls)
                {
                    var currentControl = templateControl.Label.Insert(0, template.Name).Replace(" ", "");
                    var currentAltControl = (templateControl.Label + template.Name).Replace(" ", "");

                    currentControl = Regex.Replace(currentControl, "[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);
                    currentAltControl = Regex.Replace(currentAltControl, "[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);

                    var control1 = TemplateContent.FindName(currentControl);
                    var controlAlt = TemplateContent.FindName(currentAltControl);

                    // The first type test that matches either candidate name decides the branch;
                    // the control used is the first candidate when it exists, otherwise the
                    // alternate.
                    if (control1 is TextBox || controlAlt is TextBox)
                    {
                        var control = (control1 ?? controlAlt) as TextBox;
                        // The value is matched on the control's own Name, which equals the
                        // candidate that found it; with no entry the text becomes null and appears
                        // empty.
                        control.Text = _formAssignment.FormDatas.Where(x => x.FieldName == control.Name).Select(x => x.FieldValue).FirstOrDefault();
                    }
                    else if (control1 is CheckBox || controlAlt is CheckBox)
                    {
                        var control = (control1 ?? controlAlt) as CheckBox;
                        var currentValue = _formAssignment.FormDatas.Where(x => x.FieldName == control.Name).Select(x => x.FieldValue).FirstOrDefault();
                        // bool.Parse expects the "True"/"False" text that
                        // CollectTemplateFieldValues writes; a missing entry leaves the box
                        // unchecked.
                        control.IsChecked = currentValue != null ? bool.Parse(currentValue) : false;
                    }
                    else if (control1 is PasswordBox || controlAlt is PasswordBox)
                    {
                        var control = (control1 ?? controlAlt) as PasswordBox;
                        control.Password = _formAssignment.FormDatas.Where(x => x.FieldName == control.Name).Select(x => x.FieldValue).FirstOrDefault();
                    }
                    else if (control1 is RadioButton || controlAlt is RadioButton)
                    {
                        var control = (control1 ?? controlAlt) as RadioButton;
                        var currentValue = _formAssignment.FormDatas.Where(x => x.FieldName == control.Name).Select(x => x.FieldValue).FirstOrDefault();
                        control.IsChecked = currentValue != null ? bool.Parse(currentValue) : false;
                    }
                    else if (control1 is RadComboBox || controlAlt is RadComboBox)
                    {
                        var control = (control1 ?? controlAlt) as RadComboBox;
                        var fieldValue = _formAssignment.FormDatas.Where(x => x.FieldName == control.Name).Select(x => x.FieldValue).FirstOrDefault();
                        // The selection is stored as its index in text form; a missing entry gives
                        // -1, meaning nothing selected.
                        control.SelectedIndex = (fieldValue != null) ? int.Parse(fieldValue) : -1;
                    }
                    else if (control1 is ListBox || controlAlt is ListBox)
                    {
                        var control = (control1 ?? controlAlt) as ListBox;
                        var fieldValue = _formAssignment.FormDatas.Where(x => x.FieldName == control.Name).Select(x => x.FieldValue).FirstOrDefault();
                        control.SelectedIndex = (fieldValue != null) ? int.Parse(fieldValue) : -1;
                    }
                    else if (control1 is RadDateTimePicker || controlAlt is RadDateTimePicker)
                    {
                        var control = (control1 ?? controlAlt) as RadDateTimePicker;
                        // Dates go through the picker's text form unchanged, the same text
                        // CollectTemplateFieldValues saves.
                        control.DateTimeText = _formAssignment.FormDatas.Where(x => x.FieldName == control.Name).Select(x => x.FieldValue).FirstOrDefault();
                    }
                    else
                    if (control1 is Telerik.Windows.Controls.RadGridView || controlAlt is Telerik.Windows.Controls.RadGridView)
                    {
                        // Any grid in the form shows the toolbar, even if a later control is not a
                        // grid.
                        _isToolbarVisible = true;
                        RaisePropertyChanged(() => IsToolbarVisible);

                        var control = (control1 ?? controlAlt) as Telerik.Windows.Controls.RadGridView;

                        //Initialize the layout of the columns
                        if (_formAssignment.FormGridLayouts != null && _formAssignment.FormGridLayouts.Any())
                        {
                            // Saved layouts for this grid are added in ColumnIndex order as
                            // star-width columns; Type.GetType returns null for a ColumnType name
                            // it cannot resolve.
                            var controlColumns = _formAssignment.FormGridLayouts.Where(x => x.FieldName == control.Name).OrderBy(x => x.ColumnIndex);
                            foreach (var gridLayout in controlColumns)
                            {
                                var currentColumns = control.Columns;

                                currentColumns.Add(new GridViewDataColumn
                                {
                                    Name = gridLayout.ColumnName,
                                    UniqueName = gridLayout.ColumnName,
                                    DataType = Type.GetType(gridLayout.ColumnType),
                                    DisplayIndex = gridLayout.ColumnIndex,
                                    Width = new GridViewLength(1, GridViewLengthUnitType.Star)
                                });
                            }
                        }

                        var currentColumns2 = new List<GridViewDataColumn>();
                        foreach (var col in control.Columns)
                        {
                            // Every column, template-defined or restored, gets ellipsis trimming,
                            // automatic width and a cap of twice its minimum width: MinWidth 40
                            // gives MaxWidth 80.
                            col.TextTrimming = TextTrimming.CharacterEllipsis;

                            if (col.IsReadOnly)
                            {
                                col.HeaderCellStyle = control.FindResource("HeaderCellStyleWithoutBorders") as Style;
                            }
                            else
                            {
                                col.HeaderCellStyle = control.FindResource("GridViewRequiredHeaderCellStyleWithoutBorders") as Style;
                            }

                            col.Width = GridViewLength.Auto;
                            col.MaxWidth = col.MinWidth * 2;

                            currentColumns2.Add(col as GridViewDataColumn);
                        }

                        // Same hidden RowIndex column as in BuildFormControlContents, added to the
                        // list for the row builder only.
                        if (currentColumns2 != null && !currentColumns2.Any(x => !string.IsNullOrWhiteSpace(x.Name) && x.Name.Contains("RowIndex")))
                        {
                            currentColumns2.Add(new GridViewDataColumn
                            {
                                Name = "RowIndex",
                                DisplayIndex = currentColumns2.Max(x => x.DisplayIndex) + 1,
                                DataMemberBinding = new System.Windows.Data.Binding("RowIndex"),
                                DataType = typeof(int),
                                IsVisible = false
                            });
                        }

                        // The label stripped like a control name, e.g. "Ring Gap" becomes
                        // "RingGap". It is removed from field names so that they match the
                        // generated row properties.
                        var controlName = templateControl.Label.Replace(" ", "");
                        controlName = Regex.Replace(controlName, "[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);
                        var controlAssignments = templateControl.FormTemplateControlsContents
                            .Where(x => x.RowIndex.HasValue && !x.Isdeleted)
                            .OrderBy(x => x.ItemIndex)
                            .ThenBy(x => x.RowIndex)
                            .Select(x => new FormData
                            {
                                FieldName = templateControl.FormTemplateControlsContents.Where(y => y.ItemIndex == x.ItemIndex && !y.RowIndex.HasValue && !x.Isdeleted).Select(y => y.Name).FirstOrDefault()?.Replace(controlName, "") ?? "",
                                FieldValue = x.Label,
                                RowIndex = x.RowIndex
                            }).ToList();

                        // Every saved FormData entry is appended with the label removed:
                        // "RingGapCylinder1" at RowIndex 2 becomes "Cylinder1" at row 2, the
                        // reverse of the prefix SaveGrid adds. Entries that never contained the
                        // label keep their full name.
                        controlAssignments.AddRange(_formAssignment.FormDatas.Select(x => new FormData
                        {
                            FieldName = x.FieldName.Replace(controlName, ""),
                            FieldValue = x.FieldValue,
                            RowIndex = x.RowIndex
                        }));

                        // Saved rows and template rows go to the builder together; the grid is
                        // enabled, borderless and left-aligned.
                        control.ItemsSource = DynamicTypeBuilderHelper.CreateNewObjectWithRowIndex(currentColumns2, controlAssignments);
                        control.IsEnabled = true;
                        control.CanUserInsertRows = false;
                        control.SelectionUnit = GridViewSelectionUnit.Cell;
                        control.NewRowPosition = GridViewNewRowPosition.Bottom;
                        control.GridLinesVisibility = GridLinesVisibility.None;

                        control.BorderThickness = new Thickness(0);
                        control.HorizontalAlignment = HorizontalAlignment.Left;

                        // The nearest enclosing Grid's first row is made star-sized, so the grid
                        // area takes the remaining height.
                        var gridControl = control.ParentOfType<Grid>();
                        if (gridControl != null && gridControl.RowDefinitions != null && gridControl.RowDefinitions.Any())
                        {
                            gridControl.RowDefinitions[0].Height = new GridLength(1, System.Windows.GridUnitType.Star);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads each control back into _formAssignment, the reverse of LoadValuesFromFormData.
        /// Plain controls are written through UpdateFieldValue, and grids through SaveGrid after
        /// their column order is recorded.
        /// </summary>
        private void CollectTemplateFieldValues()
        {
            if (_formTemplates == null || _formAssignment == null || TemplateContent == null) return;

            foreach (var template in _formTemplates)
            {
                foreach (var templateControl in template.FormTemplateControls)
                {
                    var currentControl = templateControl.Label.Insert(0, template.Name).Replace(" ", "");
                    var currentAltControl = (templateControl.Label + template.Name).Replace(" ", "");

                    currentControl = Regex.Replace(currentControl, "[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);
                    currentAltControl = Regex.Replace(currentAltControl, "[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);

                    var control1 = TemplateContent.FindName(currentControl);
                    var controlAlt = TemplateContent.FindName(currentAltControl);

                    if (control1 is TextBox || controlAlt is TextBox)
                    {
                        var currentTextBox = (control1 ?? controlAlt) as TextBox;
                        UpdateFieldValue(currentTextBox.Name, currentTextBox.Text);
                    }
                    else if (control1 is CheckBox || controlAlt is CheckBox)
                    {
                        var currentCheckBox = (control1 ?? controlAlt) as CheckBox;
                        // IsChecked is a nullable bool, so its text is "True", "False", or empty
                        // when no state is set; an empty value later fails ValidateStep.
                        UpdateFieldValue(currentCheckBox.Name, currentCheckBox.IsChecked.ToString());
                    }
                    else if (control1 is PasswordBox || controlAlt is PasswordBox)
                    {
                        var currentPasswordBox = (control1 ?? controlAlt) as PasswordBox;
                        UpdateFieldValue(currentPasswordBox.Name, currentPasswordBox.Password);
                    }
                    else if (control1 is RadioButton || controlAlt is RadioButton)
                    {
                        var currentRadioButton = (control1 ?? controlAlt) as RadioButton;
                        UpdateFieldValue(currentRadioButton.Name, currentRadioButton.IsChecked.ToString());
                    }
                    else if (control1 is RadComboBox || controlAlt is RadComboBox)
                    {
                        var currentRadComboBox = (control1 ?? controlAlt) as RadComboBox;
                        // No selection saves "-1", which is not blank and so passes ValidateStep.
                        UpdateFieldValue(currentRadComboBox.Name, currentRadComboBox.SelectedIndex.ToString());
                    }
                    else if (control1 is ListBox || controlAlt is ListBox)
                    {
                        var currentListBox = (control1 ?? controlAlt) as ListBox;
                        UpdateFieldValue(currentListBox.Name, currentListBox.SelectedIndex.ToString());
                    }
                    else if (control1 is RadDateTimePicker || controlAlt is RadDateTimePicker)
                    {
                        var currentRadDateTime = (control1 ?? controlAlt) as RadDateTimePicker;
                        UpdateFieldValue(currentRadDateTime.Name, currentRadDateTime.DateTimeText);
                    }
                    else if (control1 is Telerik.Windows.Controls.RadGridView || controlAlt is Telerik.Windows.Controls.RadGridView)
                    {
                        var control = (control1 ?? controlAlt) as Telerik.Windows.Controls.RadGridView;

                        // The current display order of each column is written into its matching
                        // saved layout, matched by grid name and column UniqueName; columns with
                        // no layout entry are ignored.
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

                        // Cells are stored under the template control's label as prefix, the same
                        // label that LoadValuesFromFormData strips.
                        SaveGrid(control, templateControl.Label);
                    }
                }
            }
        }

        /// <summary>
        /// Copies every editable cell of the grid into FormDatas, one entry per cell keyed by
        /// RowIndex and prefixed column name; an ItemsSource that is not a non-empty
        /// ICollection&lt;object&gt; saves nothing.
        /// </summary>
        public void SaveGrid(Telerik.Windows.Controls.RadGridView grdForm, string templateLabel)
        {
            var dataCollection = grdForm.ItemsSource as ICollection<object>;
            if (dataCollection == null || dataCollection.Any() != true)
            {
                return;
            }

            var currentObjProps = dataCollection.First().GetType().GetProperties();
            var readOnlyColumns = new List<string>();

            foreach (Telerik.Windows.Controls.GridViewColumn col in grdForm.Columns)
            {
                if (col.IsReadOnly)
                {
                    readOnlyColumns.Add(col.Name);
                }
            }

            int rowIndex = 0;

            foreach (dynamic item in dataCollection)
            {
                foreach (var prop in currentObjProps)
                {
                    // When the row type has a RowIndex property, its value replaces the running
                    // counter for each row. Only without it does the counter number rows 0, 1, 2
                    // in collection order.
                    var currentObjProp = currentObjProps.FirstOrDefault(x => x.Name == "RowIndex");

                    if (currentObjProp != null)
                    {
                        rowIndex = (int)currentObjProp.GetValue(item);
                    }

                    // Read-only columns (matched by column Name against property name) and the
                    // RowIndex property itself are never saved.
                    if (readOnlyColumns.Contains(prop.Name) || prop.Name == "RowIndex")
                        continue;

                    // Label "Ring Gap" with property "Cylinder1" gives "RingGapCylinder1", after
                    // the same character stripping used for control names.
                    var propName = prop.Name.Insert(0, templateLabel).Replace(" ", "");
                    propName = Regex.Replace(propName, "[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);

                    // Upsert on (RowIndex, FieldName): an existing entry is overwritten, otherwise
                    // a new one is added, so saving twice does not duplicate cells.
                    var currentFormAssignmentData = _formAssignment.FormDatas.Where(x => x.RowIndex == rowIndex && x.FieldName == propName).FirstOrDefault();

                    if (currentFormAssignmentData == null)
                    {
                        // Values are stored as their ToString text, or null when the cell is
                        // empty; a null value then fails ValidateStep.
                        dynamic testvalue = prop.GetValue(item);

                        dynamic currentValue = null;
                        if (testvalue != null)
                        {
                            currentValue = testvalue.ToString();
                        }

                        _formAssignment.FormDatas.Add(new FormDataResponse
                        {
                            FieldName = propName,
                            FieldValue = currentValue,
                            RowIndex = rowIndex,
                        });
                    }
                    else
                    {
                        dynamic objectValue = prop.GetValue(item);

                        dynamic currentVal = null;
                        if (objectValue != null)
                        {
                            currentVal = objectValue.ToString();
                        }

                        currentFormAssignmentData.FieldValue = currentVal;
                    }
                }

                rowIndex += 1;
            }
        }

        /// <summary>
        /// Upserts a plain control's value by name alone. When several entries share the name, only
        /// the first is updated, and RowIndex is left untouched.
        /// </summary>
        private void UpdateFieldValue(string name, string value)
        {
            var data = _formAssignment.FormDatas.Where(x => x.FieldName == name).FirstOrDefault();
            if (data == null)
            {
                _formAssignment.FormDatas.Add(
                    new FormDataResponse
                    {
                        FieldName = name,
                        FieldValue = value
                    });
            }
            else
            {
                data.FieldValue = value;
            }
        }

        /// <summary>
        /// Decides which form to show, loads it, then finds the export grid and refreshes command
        /// state.
        /// </summary>
        private async Task GetTabContents()
        {
            if (!string.IsNullOrEmpty(_parentId))
            {
                List<FormAssignmentLight> forms = null;

                AddIsBusy();
                try
                {
                    // A cancelled request is swallowed, leaving forms null, which is then treated
                    // like an empty result.
                    forms = await GeneratedFormsHelper.GetFormAssignmentsByParent(_parentId, _parentTable);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (forms == null || forms.Count == 0)
                {
                    // With no assignment, the parameters carry an empty FormAssignmentLight
                    // instead of null.
                    _parameters = new FormsTemplateViewModelParameters(null, new FormAssignmentLight(), _parentId, _parentTable);
                }
                else
                {
                    foreach (FormAssignmentLight form in forms)
                    {
                        // Each pass replaces _parameters, so only the last form in the list is
                        // loaded.
                        _parameters = new FormsTemplateViewModelParameters(null, form, _parentId, _parentTable);
                    }
                }
            }
            else if (!string.IsNullOrEmpty(_groupingId))
            {
                List<FormGroupLight> forms = null;

                AddIsBusy();
                try
                {
                    forms = await GeneratedFormsHelper.GetFormGroupByGroupingId(_groupingId, _groupTable);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (forms == null || forms.Count == 0)
                {
                    _parameters = new FormsTemplateViewModelParameters(null, new FormGroupLight(), _groupingId, _groupTable);
                }
                else
                {
                    foreach (FormGroupLight form in forms)
                    {
                        _parameters = new FormsTemplateViewModelParameters(null, form, _groupingId, _groupTable);
                    }
                }
            }

            // When both ids are empty, _parameters stays null and no form, grid or command refresh
            // happens.
            if (_parameters != null)
            {
                // Order matters: LoadForm sets TemplateContent, GetReportFormVGrid searches it,
                // and only then is export availability re-evaluated.
                await LoadForm();
                GetReportFormVGrid();

                RaiseCommandChanged();
            }
        }

        /// <summary>
        /// Fetches the assignment (or builds a new one from a form group), sets FormName, fetches
        /// templates, and parses the joined XAML into TemplateContent; any exception is logged and
        /// not rethrown.
        /// </summary>
        private async Task LoadForm()
        {
            try
            {
                var xaml = new List<string>();

                // Which branch runs depends on whether the parameters carry an assignment or a
                // grouping; with neither, xaml stays empty and an empty root Grid is parsed.
                if (_parameters.FormAssignment != null)
                {
                    _formAssignment = await GeneratedFormsHelper.GetFormAssignmentById(_parameters.FormAssignment.FormAssignmentId);

                    if (_formAssignment == null || _formAssignment.Form == null || _formAssignment.Form.FormTemplateArrangements == null)
                    {
                        return;
                    }

                    // Ids and XAML are both ordered by TemplateOrder, so the n-th id belongs to
                    // the n-th fragment: orders 2 and 1 put template 1 first in both lists.
                    _arrangedTemplateIds = _formAssignment.Form.FormTemplateArrangements.OrderBy(x => x.TemplateOrder).Select(x => x.TemplateId).ToList();
                    xaml = _formAssignment.Form.FormTemplateArrangements.OrderBy(x => x.TemplateOrder).Select(x => x.TemplateXaml).ToList();
                }
                else if (_parameters.FormGrouping != null)
                {
                    _formGroup = await GeneratedFormsHelper.GetFormGroupById(_parameters.FormGrouping.FormGroupId);

                    if (_formGroup == null || _formGroup.Form.FormTemplateArrangements == null)
                    {
                        return;
                    }

                    _arrangedTemplateIds = _formGroup.Form.FormTemplateArrangements.OrderBy(x => x.TemplateOrder).Select(x => x.TemplateId).ToList();
                    xaml = _formGroup.Form.FormTemplateArrangements.OrderBy(x => x.TemplateOrder).Select(x => x.TemplateXaml).ToList();

                    // A new, unsaved assignment is built in memory from the group, with empty data
                    // and layout lists so CollectTemplateFieldValues and SaveGrid can add to them.
                    _formAssignment = new FormAssignmentResponse();
                    _formAssignment.AssignmentDate = DateTime.Now;
                    if (_formGroup.Form != null)
                    {
                        _formAssignment.Form = new FormResponse
                        {
                            IsActive = _formGroup.Form.IsActive,
                            FormTemplateArrangements = _formGroup.Form.FormTemplateArrangements.Select(x => new FormTemplateArrangementResponse
                            {
                                TemplateId = x.TemplateId,
                                TemplateName = x.TemplateName,
                                TemplateOrder = x.TemplateOrder,
                                TemplateXaml = x.TemplateXaml
                            })
                            .ToList(),
                            Name = _formGroup.Form.Name
                        };
                    }
                    _formAssignment.FormDatas = new List<FormDataResponse>();
                    _formAssignment.FormGridLayouts = new List<FormGridLayoutResponse>();
                    _formAssignment.FormId = _formGroup.FormId;
                    // The parent table id is always the Job key here, whichever group table was
                    // used.
                    _formAssignment.ParentTableId = EnumsHelper.GetKeyValue(FormParentTable.Job);
                }

                if (_formAssignment != null && _formAssignment.Form != null)
                {
                    FormName = _formAssignment.Form.Name;
                }
                else
                {
                    FormName = null;
                }

                // Templates must be fetched before parsing, because setting TemplateContent
                // immediately reads _formTemplates.
                await GetFormArrangementTemplates();

                var stringBuilderTemplate = new StringBuilder();

                stringBuilderTemplate.AppendLine("<Grid xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' xmlns:telerik='http://schemas.telerik.com/2008/xaml/presentation' xmlns:controls='clr-namespace:EvraTo.Framework.Resource.Controls;assembly=EvraTo.Framework.Resource'>");

                foreach (var item in xaml)
                {
                    stringBuilderTemplate.AppendLine(item);
                }

                stringBuilderTemplate.AppendLine("</Grid>");

                var templateContents = stringBuilderTemplate.ToString();

                if (!string.IsNullOrWhiteSpace(templateContents))
                {
                    // XamlReader.Parse throws on malformed XAML; the exception reaches the catch
                    // below and TemplateContent keeps its previous value.
                    TemplateContent = XamlReader.Parse(templateContents) as Grid;
                }
            }
            catch (Exception e)
            {
                // Failures are only logged; the step stays on whatever content it had, and
                // GetTabContents still goes on to search for the grid.
                VMService.LoggerService.Error($"An error occurred building the form for {_parameters.FormName}: ", e.Message, e, false);
            }
        }

        /// <summary>
        /// Fetches the templates one by one in id order, so _formTemplates matches
        /// _arrangedTemplateIds index for index. With no ids it returns early and keeps any
        /// previous list.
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
                var template = await GeneratedFormsHelper.GetFormTemplate(item);
                _formTemplates.Add(template);
            }
        }

        /// <summary>
        /// Opens the vessel listing for the selected vessel; with no vessel or a blank Identifier
        /// it does nothing.
        /// </summary>
        private void NavigateVessel()
        {
            if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(SelectedVessel.Identifier);
            }
        }

        /// <summary>
        /// Collects all values first, then fails if any stored value is null, empty or whitespace,
        /// grid cells included; with no assignment or no data list it passes.
        /// </summary>
        public bool ValidateStep()
        {
            CollectTemplateFieldValues();

            if (_formAssignment != null && _formAssignment.FormDatas != null && _formAssignment.FormDatas.Any(x => string.IsNullOrWhiteSpace(x.FieldValue)))
            {
                return false;
            }

            return true;
        }

        private bool CanExportToExcel()
        {
            return _gridViewForm != null && !string.IsNullOrEmpty(FormName);
        }

        /// <summary>
        /// Builds the export from the grid plus the header view models; work-order details are
        /// added only when SharedData exists.
        /// </summary>
        private void ExportToExcel()
        {
            if (_gridViewForm != null)
            {
                var exportModel = new ExportReportFormDetailViewModel(_gridViewForm, FormName);
                exportModel.VesselDetails = VesselHeaderDetail;
                exportModel.ComponentDetails = ComponentDetail;

                if(SharedData != null)
                {
                    exportModel.WorkOrderDetail = new WorkOrderHeaderDetailViewModel(new WorkOrderHeaderDetail
                    {
                        JobName = SharedData.JobName,
                        JobTypeDescription = SharedData.JobType,
                    }, NavigationContext);
                }

                exportModel.ExportToExcel();
            }
        }

        private void RaiseCommandChanged()
        {
            // Makes the UI re-query CanExportToExcel after loading has set the grid and form name.
            ExportToExcelCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Looks up every template control and keeps the last one that resolves to a grid as the
        /// export grid; the `as` cast leaves it null when that grid is not a VGridView.
        /// </summary>
        private void GetReportFormVGrid()
        {
            if (_formTemplates == null || TemplateContent == null) return;

            foreach (var template in _formTemplates)
            {
                foreach (var control in template.FormTemplateControls)
                {
                    var currentControl = control.Label.Insert(0, template.Name).Replace(" ", "");
                    var currentAltControl = (control.Label + template.Name).Replace(" ", "");

                    currentControl = Regex.Replace(currentControl, "[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);
                    currentAltControl = Regex.Replace(currentAltControl, "[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);

                    var control1 = TemplateContent.FindName(currentControl);
                    var controlAlt = TemplateContent.FindName(currentAltControl);

                    if (control1 is Telerik.Windows.Controls.RadGridView || controlAlt is Telerik.Windows.Controls.RadGridView)
                    {
                        _gridViewForm = (control1 ?? controlAlt) as VGridView;
                    }
                }
            }
        }

        /// <summary>
        /// Releases the vessel, component and header view models, the parsed content, form data and
        /// commands, then calls the base cleanup last; nested view models get their own Cleanup
        /// before being dropped.
        /// </summary>
        public override void Cleanup()
        {
            if (SelectedVessel != null)
            {
                SelectedVessel = null;
            }

            if (ComponentHierarchy != null)
            {
                ComponentHierarchy.Clear();
                ComponentHierarchy = null;
            }

            if (ComponentDetail != null)
            {
                ComponentDetail.Cleanup();
                ComponentDetail = null;
            }

            if (_navigateVesselCommand != null)
            {
                _navigateVesselCommand = null;
            }

            if (_copyCellValueCommand != null)
            {
                _copyCellValueCommand = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if (_templateContent != null)
            {
                _templateContent = null;
            }

            if (_parameters != null)
            {
                _parameters = null;
            }

            if (_formGroup != null)
            {
                _formGroup = null;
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

            if (_gridViewForm != null)
            {
                _gridViewForm = null;
            }

            _exportToExcelCommand = null;

            base.Cleanup();
        }
    }
}
