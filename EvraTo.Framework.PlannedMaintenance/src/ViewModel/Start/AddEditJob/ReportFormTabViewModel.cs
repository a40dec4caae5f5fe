/*
 * Loads the report forms available for a maintenance job on one vessel and system area, and builds
 * a read-only preview of whichever form is selected. Choosing a form with a blank FormId first
 * migrates the job layout into a form; a form that has an id goes straight to RefreshDetails.
 * RefreshDetails fetches the template arrangement and the full templates, joins their XAML into
 * one Grid, fills grid controls with stored rows, and remembers a grid for the Excel export
 * command. A messenger token can change the system area, which reloads the list. Each async load
 * wraps its work in paired AddIsBusy/RemoveIsBusy calls.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.FormAssignmentTypes;
using EvraTo.Contracts.DtoClasses.FormTemplateTypes;
using EvraTo.Contracts.DtoClasses.FormTemplateTypes.FormTemplateControlTypes;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Forms;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Windows.Data;
using VesselPreviewViewModel = EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob
{
    /// <summary>
    /// This class contains properties that the main View can data bind to.
    /// <para>
    /// Use the <strong>mvvminpc</strong> snippet to add bindable properties to this ViewModel.
    /// </para>
    /// <para>
    /// You can also use Blend to data bind 
    /// the with the tool windows and Blend smart objects.
    /// </para>
    /// <para>
    /// E.g. ApplicationName="{Binding Path=ApplicationName, 
    /// Source={x:Static Blend:DesignTimeReferenceManager.DesignInstance}}"
    /// </para>
    /// </summary>
    public class ReportFormTabViewModel : TabItemViewModel
    {
        #region Variables

        /// <summary>
        /// Owner callback invoked on every dirty-state change of the navigation context. It is
        /// assigned in the constructor and cleared in Cleanup.
        /// </summary>
        public Action ValueChanged;
        /// <summary>
        /// Vessel filter for the report-form request. It is fixed for the life of the instance.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// System-area filter for the report-form request. UpdateReportFormList replaces it when
        /// the messenger reports a new category.
        /// </summary>
        private string _systemAreaId;
        /// <summary>
        /// Form whose templates RefreshDetails loads. It comes from the selected form's FormId or
        /// from the id returned by a migration.
        /// </summary>
        private string _formId;
        /// <summary>
        /// Template ids in arrangement order. It is null before any load and an empty list when the
        /// form has no arrangement, in which case GetFormArrangementTemplates produces an empty
        /// _formTemplates.
        /// </summary>
        private List<string> _templateIds;
        /// <summary>
        /// Full templates, one per entry in _templateIds and in the same order. Their names and
        /// control labels are used to find controls by name in the parsed preview.
        /// </summary>
        private List<FormTemplate> _formTemplates;
        /// <summary>
        /// Grid found in the preview that the export uses. It is reset on every scan; when several
        /// templates match, the last one scanned wins. While it is null, CanExportToExcel returns
        /// false.
        /// </summary>
        private VGridView _gridViewForm;

        #endregion Variables

        #region Properties

        /// <summary>
        /// Raw XAML of the whole preview, kept even when parsing it fails.
        /// </summary>
        private string _templateContents;
        /// <summary>
        /// Grid parsed from TemplateContents. LoadValuesFromFormData and GetReportFormVGrid return
        /// early while this is null.
        /// </summary>
        private Grid _templateContent;

        public string TemplateContents
        {
            get { return _templateContents; }
            set { Set(() => TemplateContents, ref _templateContents, value); }
        }

        public Grid TemplateContent
        {
            get { return _templateContent; }
            set { Set(() => TemplateContent, ref _templateContent, value); }
        }

        /// <summary>
        /// Arrangement wrappers for the current form. Each wrapper supplies one
        /// TemplateTemplateXaml fragment to the preview.
        /// </summary>
        private SpecialisedObservableCollection<FormTemplateArrangementLightWrapper> _templates;

        public SpecialisedObservableCollection<FormTemplateArrangementLightWrapper> Templates
        {
            get { return _templates; }
            private set { Set(() => Templates, ref _templates, value); }
        }

        private MaintenanceJobViewModel _sharedObject;

        /// <summary>
        /// Job being edited. Its PjlId filters the report-form request, and its name and type go
        /// into the export header.
        /// </summary>
        public MaintenanceJobViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        private List<ReportFormDetail> _availableReportForms;

        public List<ReportFormDetail> AvailableReportForms
        {
            get { return _availableReportForms; }
            set { Set(() => AvailableReportForms, ref _availableReportForms, value); }
        }

        private ReportFormDetail _selectedReportForm;

        /// <summary>
        /// Set returns true only when the value actually changes, so assigning the already selected
        /// item does not reload anything.
        /// </summary>
        public ReportFormDetail SelectedReportForm
        {
            get { return _selectedReportForm; }
            set
            {
                if (Set(() => SelectedReportForm, ref _selectedReportForm, value))
                {
                    OnSelectedReportFormChaned();
                }
            }
        }

        private VesselPreviewViewModel _headerDetails;

        /// <summary>
        /// Vessel details that ExportToExcel attaches to the export.
        /// </summary>
        public VesselPreviewViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }

        private bool _isInViewMode;

        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set { Set(() => IsInViewMode, ref _isInViewMode, value); }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ReportFormTabViewModel class.
        /// </summary>
        public ReportFormTabViewModel(INavigationContext navigtionContext, bool canChangeTabOnDirty
            , MaintenanceJobViewModel sharedObject, VesselPreviewViewModel headerDetails, Action valueChanged
            , string systemAreaId, string vesselId)
            : base(navigtionContext, "REPORT FORM", canChangeTabOnDirty)
        {
            // Cleanup unregisters with the same token and handler. Until then, every broadcast on
            // this token reaches UpdateReportFormList.
            Messenger.Default.Register<ComponentCategoryTreeResponseViewModel>(this, Constant.UpdateReportFormsListToken, UpdateReportFormList);

            _vesselId = vesselId;
            _systemAreaId = systemAreaId;
            // SharedObject must be assigned before GetAllReportForms starts, because the request
            // reads SharedObject?.PjlId.
            SharedObject = sharedObject;
            // The task is not awaited, so the constructor can return before the list arrives.
            // AvailableReportForms is filled later through property change.
            var task = GetAllReportForms();

            ValueChanged = valueChanged;
            HeaderDetails = headerDetails;
        }
        #endregion Constructor

        #region DesignTime Constructor

        /// <summary>
        /// Initializes a new instance of the ReportFormTabViewModel class.
        /// </summary>
        public ReportFormTabViewModel()
            : base(NavigationContext.DesignContext(), "REPORT FORM", true)
        {
            // This body runs only inside a designer. At run time the parameterless constructor
            // leaves every field at its default.
            if (IsInDesignMode)
            {
                AvailableReportForms = new List<ReportFormDetail>();
                AvailableReportForms.Add(new ReportFormDetail { PjlId = "PTST00000001", FormName = "Fire Hose Boxes & Nozzles Weekly No.1" });
                AvailableReportForms.Add(new ReportFormDetail { PjlId = "PTST00000002", FormName = "Fire Hose Boxes & Nozzles Weekly No.2" });
                AvailableReportForms.Add(new ReportFormDetail { PjlId = "PTST00000003", FormName = "G/E Pistons &amp; pistons rings overhaul report (ref. Chapter 10)" });

                SharedObject = new MaintenanceJobViewModel(NavigationContext.DesignContext());
                SharedObject.JobName = "T/C Overhaul";
                SharedObject.PjlId = "PTST00000003";

                _formId = "GLAS00000037";
                _templateIds = new List<string> { "GLAS00000050" };


                // Writing the field and raising the change by hand bypasses the setter, so
                // OnSelectedReportFormChaned does not run. RefreshDetails is started explicitly
                // below using the preset _formId.
                _selectedReportForm = AvailableReportForms.LastOrDefault();
                this.RaisePropertyChanged(() => SelectedReportForm);

                HeaderDetails = new VesselPreviewViewModel(NavigationContext.DesignContext());
                HeaderDetails.Name = "OCEAN STAR";
                var task = RefreshDetails();
            }
        }

        #endregion DesignTime Constructor

        #region Overrides

        /// <summary>
        /// Forwards every dirty-state change to the owner callback before the base handling runs.
        /// </summary>
        protected override void NavigationContextOnIsDirtyChanged(object sender, EventArgs eventArgs)
        {
            if (ValueChanged != null)
                ValueChanged();
            base.NavigationContextOnIsDirtyChanged(sender, eventArgs);
        }
        #endregion Overrides

        #region Events
        /// <summary>
        /// A null category or a blank CategoryId is ignored. Otherwise only the area changes and
        /// the vessel filter stays the same.
        /// </summary>
        private void UpdateReportFormList(ComponentCategoryTreeResponseViewModel selectedSystemArea)
        {
            if (selectedSystemArea != null && !string.IsNullOrWhiteSpace(selectedSystemArea.CategoryId))
            {
                _systemAreaId = selectedSystemArea.CategoryId;
                var task = GetAllReportForms();
            }
        }

        /// <summary>
        /// A cancelled request is swallowed. In that case, or when the service returns null or
        /// nothing, the list becomes a new empty list. Exceptions other than cancellation are not
        /// caught here.
        /// </summary>
        private async Task GetAllReportForms()
        {
            // Releases the current cancellation token and takes a fresh one before the request.
            // CheckForExistingPlannedMaintenanceReports does the same.
            ReleaseCurrentCancelationToken();
            var cancelToken = GetCurrentCancellationToken();

            List<ReportFormDetail> reportForms = null;
            AddIsBusy();
            try
            {
                var request = new GetReportFormsForJobRequest { PgrId = _systemAreaId, VesId = _vesselId, JobLayoutId = SharedObject?.PjlId };
                reportForms = await VMService.DataService.VesselServiceCoreAPI.GetReportFormsForJob(request, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (reportForms != null && reportForms.Any())
            {
                // A new list is always a new reference, so Set raises the change and bindings
                // refresh even when the contents match the previous list.
                AvailableReportForms = new List<ReportFormDetail>(reportForms);
            }
            else
            {
                AvailableReportForms = new List<ReportFormDetail>();
            }
        }

        /// <summary>
        /// Picks the load path from the selection. Null clears the preview. A form with a blank
        /// FormId, for example one with only a PjlId, is first migrated by its job layout id. A
        /// form with a FormId loads directly.
        /// </summary>
        private void OnSelectedReportFormChaned()
        {
            if (SelectedReportForm != null)
            {
                if (string.IsNullOrWhiteSpace(SelectedReportForm.FormId))
                {
                    var task = CheckForExistingPlannedMaintenanceReports(SelectedReportForm.PjlId);
                }
                else
                {
                    _formId = SelectedReportForm.FormId;
                    var task = RefreshDetails();
                }
            }
            else
            {
                TemplateContent = null;
            }
        }

        /// <summary>
        /// The selection is captured before the await, so the returned id lands on the item that
        /// started the migration even if the user picks another form meanwhile.
        /// </summary>
        private async Task CheckForExistingPlannedMaintenanceReports(string jobLayoutId)
        {
            ReleaseCurrentCancelationToken();
            var cancelToken = GetCurrentCancellationToken();

            var reportForm = SelectedReportForm;
            string formId = null;
            AddIsBusy();
            try
            {
                // Returns the id of the form created from the job layout. A null or blank result,
                // or cancellation, ends the method without loading anything. Until then the
                // preview still shows whatever was loaded before, because this path does not clear
                // it.
                formId = await VMService.DataService.VesselServiceCoreAPI.MigrateJobLayoutToReportForm(jobLayoutId, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (!string.IsNullOrWhiteSpace(formId) && reportForm != null)
            {
                // The returned id is stored on the migrated item, so selecting the item again goes
                // straight to RefreshDetails without migrating a second time. The details load
                // only while that item is still the selected one.
                reportForm.FormId = formId;
                if (reportForm == SelectedReportForm)
                {
                    _formId = formId;
                    await RefreshDetails();
                }
            }
        }

        /// <summary>
        /// The steps must run in this order. The arrangement sets _templateIds and Templates, the
        /// template fetch needs those ids, the preview needs Templates, and the value fill and grid
        /// lookup need both TemplateContent and _formTemplates. RaisCommandChanges sits after the
        /// finally block, so it runs only when every step completed without throwing.
        /// </summary>
        private async Task RefreshDetails()
        {
            AddIsBusy();
            try
            {
                await GetAssociatedFormTemplates();
                await GetFormArrangementTemplates();
                RefreshPreview();
                LoadValuesFromFormData();
                GetReportFormVGrid();
            }
            finally
            {
                RemoveIsBusy();
            }

            RaisCommandChanges();
        }

        /// <summary>
        /// The previous wrappers are cleaned up before fetching. If the fetch is cancelled or
        /// returns nothing, _templateIds becomes empty and Templates stays null, which leaves the
        /// preview blank. When _formId is null, Templates becomes an empty collection and
        /// _templateIds keeps its old value.
        /// </summary>
        private async Task GetAssociatedFormTemplates()
        {
            if (_formId != null)
            {
                if (Templates != null)
                {
                    Templates.Cleanup();
                    Templates = null;
                }

                List<FormTemplateArrangementLight> templates = null;
                try
                {
                    templates = await GeneratedFormsHelper.GetFormTemplateArrangementByFormId(_formId);
                }
                catch (OperationCanceledException)
                {
                }

                if (templates != null && templates.Any())
                {
                    // Ids keep the arrangement's order, so _formTemplates later lines up with the
                    // preview fragments.
                    _templateIds = templates.Select(x => x.TemplateId).ToList();
                    Templates = new SpecialisedObservableCollection<FormTemplateArrangementLightWrapper>(templates.Select(x => new FormTemplateArrangementLightWrapper(x, NavigationContext)).ToList());
                }
                else
                {
                    _templateIds = new List<string>();
                }
            }
            else
            {
                Templates = new SpecialisedObservableCollection<FormTemplateArrangementLightWrapper>();
            }
        }

        /// <summary>
        /// When _templateIds is null, _formTemplates keeps its previous contents. Otherwise the
        /// templates are fetched one at a time, so three ids mean three sequential requests, and
        /// the results are appended in id order.
        /// </summary>
        private async Task GetFormArrangementTemplates()
        {
            if (_templateIds == null)
                return;

            _formTemplates = new List<FormTemplate>();
            foreach (var id in _templateIds)
            {
                var template = await GeneratedFormsHelper.GetFormTemplate(id);
                _formTemplates.Add(template);
            }
        }

        private void RefreshPreview()
        {
            // Both values are cleared before the early return, so a form with no templates shows
            // an empty preview instead of the previous form.
            TemplateContents = null;
            TemplateContent = null;

            if (Templates == null || !Templates.Any())
                return;

            try
            {
                var sb = new StringBuilder();
                // A single root Grid declares the presentation, XAML, Telerik and resource-control
                // namespaces, so the prefixes used inside the fragments resolve. Fragments are
                // added as siblings and share the Grid's default cell unless they set their own
                // Grid.Row or Grid.Column.
                sb.AppendLine("<Grid xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' xmlns:telerik='http://schemas.telerik.com/2008/xaml/presentation' xmlns:controls='clr-namespace:EvraTo.Framework.Resource.Controls;assembly=EvraTo.Framework.Resource'>");
                foreach (var f in Templates)
                {
                    sb.AppendLine(f.TemplateTemplateXaml);
                }
                sb.AppendLine("</Grid>");

                TemplateContents = sb.ToString();
                if (!string.IsNullOrWhiteSpace(TemplateContents))
                {
                    // The as cast yields null when the root is not a Grid. A parse error is caught
                    // below, leaving TemplateContents filled but TemplateContent null, and the
                    // later steps then return early.
                    TemplateContent = XamlReader.Parse(TemplateContents) as Grid;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// For each template control, finds the matching element in the parsed preview by name.
        /// Grid controls are then filled with the stored cell values and restyled as read-only.
        /// </summary>
        private void LoadValuesFromFormData()
        {
            if (_formTemplates is null || TemplateContent == null)
                return;

            foreach (var formTemplate in _formTemplates)
            {
                foreach (var templateControl in formTemplate.FormTemplateControls)
                {
                    // Each element is looked up under two candidate names: template name plus
                    // label, and label plus template name. Spaces and every character outside
                    // letters, digits and underscore are dropped. Template "Fire Check" with label
                    // "Hose No. 1" gives "FireCheckHoseNo1" and "HoseNo1FireCheck".
                    var arrangementControlName_Label = (templateControl.Label).Insert(0, formTemplate.Name);
                    var arrangementControlName_LabelWS = (templateControl.Label + formTemplate.Name);

                    arrangementControlName_Label = arrangementControlName_Label.Replace(" ", "");
                    arrangementControlName_LabelWS = arrangementControlName_LabelWS.Replace(" ", "");

                    arrangementControlName_Label = Regex.Replace(arrangementControlName_Label, @"[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);
                    arrangementControlName_LabelWS = Regex.Replace(arrangementControlName_LabelWS, @"[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);

                    // FindName on the root Grid searches the name scope that XamlReader.Parse
                    // creates for the parsed tree, so an element is found wherever it sits inside
                    // the preview.
                    object controlTemp = TemplateContent.FindName(arrangementControlName_Label);
                    object controlTempArrangementControlNameWS = TemplateContent.FindName(arrangementControlName_LabelWS);

                    if (controlTemp is TextBox || controlTempArrangementControlNameWS is TextBox)
                    {
                        var control = (controlTemp ?? controlTempArrangementControlNameWS) as TextBox;
                    }
                    else if (controlTemp is CheckBox || controlTempArrangementControlNameWS is CheckBox)
                    {
                        var control = (controlTemp ?? controlTempArrangementControlNameWS) as CheckBox;
                    }
                    else if (controlTemp is PasswordBox || controlTempArrangementControlNameWS is PasswordBox)
                    {
                        var control = (controlTemp ?? controlTempArrangementControlNameWS) as PasswordBox;
                    }
                    else if (controlTemp is RadioButton || controlTempArrangementControlNameWS is RadioButton)
                    {
                        var control = (controlTemp ?? controlTempArrangementControlNameWS) as RadioButton;
                    }
                    else if (controlTemp is RadComboBox || controlTempArrangementControlNameWS is RadComboBox)
                    {
                        var control = (controlTemp ?? controlTempArrangementControlNameWS) as RadComboBox;
                    }
                    else if (controlTemp is ListBox || controlTempArrangementControlNameWS is ListBox)
                    {
                        var control = (controlTemp ?? controlTempArrangementControlNameWS) as ListBox;
                    }
                    else if (controlTemp is RadDateTimePicker || controlTempArrangementControlNameWS is RadDateTimePicker)
                    {
                        var control = (controlTemp ?? controlTempArrangementControlNameWS) as RadDateTimePicker;
                    }
                    else if (controlTemp is RadGridView || controlTempArrangementControlNameWS is RadGridView)
                    {
                        // When both names match, the template-first name is preferred.
                        var control = (controlTemp ?? controlTempArrangementControlNameWS) as RadGridView;

                        var columns = new List<GridViewDataColumn>();
                        // Each column is made read-only and sized to its content, with its width
                        // capped at twice its minimum. A column with MinWidth 40 gets MaxWidth 80.
                        foreach (var column in control.Columns)
                        {
                            column.IsReadOnly = true;
                            column.TextTrimming = TextTrimming.CharacterEllipsis;
                            column.Width = GridViewLength.Auto;
                            column.MaxWidth = column.MinWidth * 2;
                            column.HeaderCellStyle = control.FindResource("HeaderCellStyleWithoutBorders") as Style;
                            columns.Add(column as GridViewDataColumn);
                        }

                        if (columns != null)
                        {
                            // A hidden RowIndex column is added unless a column name already
                            // contains "RowIndex". It goes one past the highest display index, so
                            // columns at 0 to 3 put it at 4.
                            if (!columns.Any(x => !string.IsNullOrWhiteSpace(x.Name) && x.Name.Contains("RowIndex")))
                            {
                                columns.Add(new GridViewDataColumn()
                                {
                                    Name = "RowIndex",
                                    DisplayIndex = columns.Max(x => x.DisplayIndex) + 1,
                                    DataMemberBinding = new Binding("RowIndex"),
                                    DataType = typeof(int),
                                    IsVisible = false
                                });
                            }

                            // This is the label alone, without the template name, and it is
                            // stripped from the header names below to get field names.
                            var controlName = templateControl.Label.Replace(" ", "");
                            controlName = Regex.Replace(controlName, @"[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);

                            // Cells are the entries that have a RowIndex and are not deleted,
                            // sorted by ItemIndex and then RowIndex. Each cell's field name comes
                            // from the header entry with the same ItemIndex and no RowIndex. For
                            // label "Readings", header "ReadingsPressure" and a cell with Label "5
                            // bar" and RowIndex 0, the result is FieldName "Pressure", FieldValue
                            // "5 bar", RowIndex 0. A cell without a header gets an empty field
                            // name.
                            var values = templateControl.FormTemplateControlsContents
                                            .Where(x => x.RowIndex.HasValue && !x.Isdeleted)
                                            .OrderBy(x => x.ItemIndex).ThenBy(x => x.RowIndex).ToList()
                                            .Select(x => new FormData
                                            {
                                                FieldName = (templateControl.FormTemplateControlsContents.Where(y => y.ItemIndex == x.ItemIndex && !y.RowIndex.HasValue && !x.Isdeleted).Select(y => y.Name).FirstOrDefault() ?? "").Replace(controlName, ""),
                                                FieldValue = x.Label,
                                                RowIndex = x.RowIndex
                                            }).ToList();

                            // The column list, including the hidden RowIndex column, and the flat
                            // cell values are passed together to build the grid's items.
                            control.ItemsSource = DynamicTypeBuilderHelper.CreateNewObjectWithRowIndex(columns, values);
                            control.GridLinesVisibility = GridLinesVisibility.None;
                            control.SelectionUnit = GridViewSelectionUnit.FullRow;
                            control.CanUserSelect = false;
                            control.CanUserInsertRows = false;
                            control.HorizontalAlignment = HorizontalAlignment.Left;
                            control.NewRowPosition = GridViewNewRowPosition.Bottom;

                            // ParentOfType walks up the visual tree to the nearest Grid. That
                            // Grid's first row is set to star height so the grid takes the
                            // remaining space.
                            var gridContainer = control.ParentOfType<Grid>();
                            if (gridContainer != null && gridContainer.RowDefinitions != null && gridContainer.RowDefinitions.Any())
                            {
                                gridContainer.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Star);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same two-name lookup as LoadValuesFromFormData. The cast keeps a match only
        /// when it is a VGridView; otherwise null is assigned, and a later match can still
        /// overwrite it.
        /// </summary>
        private void GetReportFormVGrid()
        {
            _gridViewForm = null;
            if (_formTemplates == null || TemplateContent == null)
                return;

            foreach (var formTemplate in _formTemplates)
            {
                foreach (var templateControl in formTemplate.FormTemplateControls)
                {
                    var arrangementControlName_Label = (templateControl.Label).Insert(0, formTemplate.Name);
                    var arrangementControlName_LabelWS = (templateControl.Label + formTemplate.Name);

                    arrangementControlName_Label = arrangementControlName_Label.Replace(" ", "");
                    arrangementControlName_LabelWS = arrangementControlName_LabelWS.Replace(" ", "");

                    arrangementControlName_Label = Regex.Replace(arrangementControlName_Label, @"[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);
                    arrangementControlName_LabelWS = Regex.Replace(arrangementControlName_LabelWS, @"[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);

                    object controlTemp = TemplateContent.FindName(arrangementControlName_Label);
                    object controlTempArrangementControlNameWS = TemplateContent.FindName(arrangementControlName_LabelWS);

                    if (controlTemp is RadGridView || controlTempArrangementControlNameWS is RadGridView)
                    {
                        var control = (controlTemp ?? controlTempArrangementControlNameWS) as VGridView;
                        _gridViewForm = control;
                    }
                }
            }
        }

        /// <summary>
        /// Requires both a located grid and a selection. RaisCommandChanges makes bound controls
        /// re-query this after each refresh.
        /// </summary>
        private bool CanExportToExcel()
        {
            return _gridViewForm != null && SelectedReportForm != null;
        }

        private void ExportToExcel()
        {
            if (_gridViewForm != null)
            {
                // The export takes the selected form's name. The vessel header and, when a job is
                // shared, its name and type are attached before exporting.
                var vm = new ExportReportFormDetailViewModel(gridView: _gridViewForm, formName: SelectedReportForm.FormName);
                vm.VesselDetails = HeaderDetails;
                if (SharedObject != null)
                {
                    vm.WorkOrderDetail = new WorkOrderHeaderDetailViewModel(new WorkOrderHeaderDetail() { JobName = SharedObject.JobName, JobTypeDescription = SharedObject.JobTypeName }, NavigationContext);
                }
                vm.ExportToExcel();
            }
        }

        /// <summary>
        /// Tells bound controls to re-query CanExportToExcel after _gridViewForm has been
        /// recomputed.
        /// </summary>
        private void RaisCommandChanges()
        {
            if (ExportToExcelCommand != null)
            {
                ExportToExcelCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion Events

        #region Command

        private RelayCommand _exportToExcelCommand;

        public RelayCommand ExportToExcelCommand
        {
            get
            {
                // The command is created on first access and the same instance is returned
                // afterwards, so CanExecuteChanged subscribers stay attached.
                return _exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand(ExportToExcel, CanExportToExcel));
            }
        }
        #endregion Command

        #region Cleanup
        /// <summary>
        /// Cleans up all the resources.
        /// </summary>
        public override void Cleanup()
        {
            // Uses the same token and handler as the registration in the constructor, so area
            // changes no longer reach this instance.
            Messenger.Default.Unregister<ComponentCategoryTreeResponseViewModel>(this, Constant.UpdateReportFormsListToken, UpdateReportFormList);

            if (_templateIds != null)
            {
                _templateIds.Clear();
                _templateIds = null;
            }

            if (_formTemplates != null)
            {
                _formTemplates.Clear();
                _formTemplates = null;
            }

            if (_availableReportForms != null)
            {
                _availableReportForms.Clear();
                _availableReportForms = null;
            }

            if (_selectedReportForm != null)
            {
                _selectedReportForm = null;
            }

            if (_templateContent != null)
            {
                _templateContent = null;
            }

            // The wrappers get their own Cleanup before the reference is dropped.
            if (_templates != null)
            {
                _templates.Cleanup();
                _templates = null;
            }

            if (_templates != null)
            {
                _templates.Clear();
                _templates = null;
            }

            // Dropping the callback means the owner is no longer called from this instance.
            if (ValueChanged != null)
            {
                ValueChanged = null;
            }

            if (_gridViewForm != null)
            {
                _gridViewForm = null;
            }

            // The base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }
        #endregion Cleanup
    }
}
