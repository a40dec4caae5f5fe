/*
 * Drives a tab where a maintenance job picks a report form and sees a read-only preview of it. The
 * list of report forms comes from the vessel service for the current system area, vessel and job
 * layout. It is fetched again whenever a system area arrives on the messenger token. Selecting a
 * form loads it by its form id, or first migrates the job layout to get an id when the form has
 * none. Loading runs in a fixed chain: template arrangements, then full templates, then a XAML
 * grid, then grid views filled from template contents. Cleanup drops the messenger registration
 * and the cached lists.
 */
using System;
using System.Net.Http;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Forms;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.FormAssignmentTypes;
using EvraTo.Contracts.DtoClasses.FormTemplateTypes;
using EvraTo.Contracts.DtoClasses.FormTemplateTypes.FormTemplateControlTypes;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.VesselDetails;
using VesselPreviewViewModel = EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    public class JobReportFormTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Called whenever the navigation context's dirty state changes; it is assigned in the
        /// constructor and set to null in Cleanup.
        /// </summary>
        public Action ValueChanged;

        /// <summary>
        /// Sent with the report-form request; the system area is replaced whenever a non-blank
        /// category arrives over the messenger.
        /// </summary>
        string _vesselId;
        string _systemAreaId;
        /// <summary>
        /// The form whose template arrangements are loaded by RefreshDetails; it is set from the
        /// selected form or from a migration result.
        /// </summary>
        string _formId;
        /// <summary>
        /// Template ids of the current form's arrangements, in the order they were returned; each
        /// one drives one full-template fetch.
        /// </summary>
        List<string> _templateIds;

        /// <summary>
        /// Raw XAML built by RefreshPreview; it is reset together with the parsed grid before every
        /// rebuild.
        /// </summary>
        string _templateContents;
        public string TemplateContents
        {
            get { return _templateContents; }
            set
            {
                Set(() => TemplateContents, ref _templateContents, value);
            }
        }

        /// <summary>
        /// Grid parsed from TemplateContents; it is null when there are no templates, the root is
        /// not a Grid, or parsing throws.
        /// </summary>
        Grid _templateContent;

        public Grid TemplateContent
        {
            get { return _templateContent; }
            set
            {
                Set(() => TemplateContent, ref _templateContent, value);
            }
        }

        /// <summary>
        /// Wrapped arrangements for the current form; the old collection gets its own Cleanup
        /// before it is replaced.
        /// </summary>
        SpecialisedObservableCollection<FormTemplateArrangementLightWrapper> _templates;

        public SpecialisedObservableCollection<FormTemplateArrangementLightWrapper> Templates
        {
            get { return _templates; }
            private set
            {
                Set(() => Templates, ref _templates, value);
            }
        }

        /// <summary>
        /// Full templates fetched for _templateIds; their controls and contents are matched against
        /// the named elements of the parsed grid.
        /// </summary>
        List<FormTemplate> _formTemplates;

        MaintenanceJobViewModel _sharedObject;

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

        public ReportFormDetail SelectedReportForm
        {
            get { return _selectedReportForm; }
            set
            {
                // Set returns true only when the value actually changes, so picking the same item
                // again does not reload the preview.
                if (Set(() => SelectedReportForm, ref _selectedReportForm, value))
                {
                    OnSelectedReportFormChaned();
                }
            }
        }

        private VesselPreviewViewModel _headerDetails;

        public VesselPreviewViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }

        private bool _isInEditMode;

        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            set { Set(() => IsInEditMode, ref _isInEditMode, value); }
        }

        /// <summary>
        /// SharedObject is assigned before GetAllReportForms because its PjlId goes into the
        /// request, which is built before the first await. The fetch is started without being
        /// awaited, so AvailableReportForms is filled later.
        /// </summary>
        public JobReportFormTabViewModel(INavigationContext navigtionContext, bool canChangeTabOnDirty, MaintenanceJobViewModel sharedObject, VesselPreviewViewModel headerDetails, Action valueChanged,
            string systemAreaId, string vesselId) : base(navigtionContext, "REPORT FORM", canChangeTabOnDirty, true)
        {
            Messenger.Default.Register<ComponentCategoryTreeResponseViewModel>(this, Constant.UpdateReportFormsListToken, UpdateReportFormList);
            _vesselId = vesselId;
            _systemAreaId = systemAreaId;
            SharedObject = sharedObject;
            GetAllReportForms();
            ValueChanged = valueChanged;
            HeaderDetails = headerDetails;
        }

        /// <summary>
        /// Fills sample data only in a designer. _selectedReportForm is written directly and the
        /// change is raised by hand, so the setter's migration path is skipped and RefreshDetails
        /// runs on the sample ids.
        /// </summary>
        public JobReportFormTabViewModel() : base(NavigationContext.DesignContext(), "REPORT FORM", true)
        {
            if (IsInDesignMode)
            {
                AvailableReportForms = new List<ReportFormDetail>();
                AvailableReportForms.Add(new ReportFormDetail { PjlId = "PTST00000001", FormName = "Fire Hose Boxes & Nozzles Weekly No.1" });
                AvailableReportForms.Add(new ReportFormDetail { PjlId = "PTST00000002", FormName = "Fire Hose Boxes & Nozzles Weekly No.2" });
                AvailableReportForms.Add(new ReportFormDetail { PjlId = "PTST00000003", FormName = "G/E Pistons &amp; pistons rings overhaul report (ref. Chapter 10)" });

                SharedObject = new MaintenanceJobViewModel(NavigationContext.DesignContext())
                {
                    JobName = "T/C Overhaul",
                    PjlId = "PTST00000003"
                };

                _formId = "GLAS00000037";
                _templateIds = new List<string> { "GLAS00000050" };

                _selectedReportForm = AvailableReportForms.LastOrDefault();
                RaisePropertyChanged(() => SelectedReportForm);

                HeaderDetails = new VesselPreviewViewModel(NavigationContext.DesignContext())
                {
                    Name = "CHAMPION PRINCESS"
                };

                RefreshDetails();
            }
        }


        protected override void NavigationContextOnIsDirtyChanged(object sender, EventArgs eventArgs)
        {
            // The owner is notified before the base handling runs.
            ValueChanged?.Invoke();
            base.NavigationContextOnIsDirtyChanged(sender, eventArgs);
        }

        private void UpdateReportFormList(ComponentCategoryTreeResponseViewModel selectedSystemArea)
        {
            // A null or blank category is ignored, so the current list stays until a real system
            // area is supplied.
            if (selectedSystemArea != null && !string.IsNullOrWhiteSpace(selectedSystemArea.CategoryId))
            {
                _systemAreaId = selectedSystemArea.CategoryId;
                GetAllReportForms();
            }
        }

        async Task GetAllReportForms()
        {
            // The previous cancellation token is released and a new one is taken before the
            // request is sent.
            ReleaseCurrentCancelationToken();
            var cancelToken = GetCurrentCancellationToken();

            var reportForms = default(List<ReportFormDetail>);

            // AddIsBusy is paired with RemoveIsBusy in finally, so the busy count is released even
            // when the service call throws.
            AddIsBusy();
            try
            {
                var request = new GetReportFormsForJobRequest
                {
                    PgrId = _systemAreaId,
                    VesId = _vesselId,
                    JobLayoutId = SharedObject?.PjlId,
                };
                reportForms = await VMService.DataService.VesselServiceCoreAPI.GetReportFormsForJob(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled call leaves reportForms null, which gives an empty list. A fresh list is
            // assigned each time, so the property change fires even when the contents are equal.
            if (reportForms != null && reportForms.Any())
            {
                AvailableReportForms = new List<ReportFormDetail>(reportForms);
            }
            else
            {
                AvailableReportForms = new List<ReportFormDetail>();
            }
        }

        /// <summary>
        /// A form without a FormId has to be migrated from its job layout first; one with a FormId
        /// loads at once. Clearing the selection clears only the parsed grid.
        /// </summary>
        private void OnSelectedReportFormChaned()
        {
            if (SelectedReportForm != null)
            {
                if (string.IsNullOrWhiteSpace(SelectedReportForm.FormId))
                {
                    CheckForExistingPlannedMaintenanceReports(SelectedReportForm.PjlId);
                }
                else
                {
                    _formId = SelectedReportForm.FormId;
                    RefreshDetails();
                }
            }
            else
            {
                TemplateContent = null;
            }
        }

        /// <summary>
        /// The selected item is captured before the await, so a selection change during the
        /// migration can be detected afterwards.
        /// </summary>
        async Task CheckForExistingPlannedMaintenanceReports(string jobLayoutId)
        {
            ReleaseCurrentCancelationToken();
            var cancelToken = GetCurrentCancellationToken();
            var reportForm = SelectedReportForm;
            var formId = default(string);

            AddIsBusy();
            try
            {
                formId = await VMService.DataService.VesselServiceCoreAPI.MigrateJobLayoutToReportForm(jobLayoutId, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The migrated id is written back onto the migrated item, so choosing it again goes
            // straight to RefreshDetails. The details load only while that item is still the
            // selected one. A cancelled or empty result leaves the preview as it was.
            if (!string.IsNullOrWhiteSpace(formId) && reportForm != null)
            {
                reportForm.FormId = formId;
                if (reportForm == SelectedReportForm)
                {
                    _formId = formId;
                    await RefreshDetails();
                }
            }
        }

        /// <summary>
        /// The order matters. The arrangements supply the template ids and the XAML, the ids drive
        /// the full-template fetch, the XAML builds the grid, and the grid must exist before values
        /// are loaded into it.
        /// </summary>
        async Task RefreshDetails()
        {
            AddIsBusy();
            try
            {
                await GetAssociatedFormTemplates();

                await GetFormArrangementTemplates();

                RefreshPreview();

                LoadValuesFromFormData();
            }
            finally
            {
                RemoveIsBusy();
            }
        }


        /// <summary>
        /// With a form id, the previous wrappers are cleaned up and dropped before the new fetch.
        /// With none, an empty collection is set, which RefreshPreview treats as no templates, and
        /// _templateIds keeps its old value.
        /// </summary>
        async Task GetAssociatedFormTemplates()
        {
            if (_formId != null)
            {
                if (Templates != null)
                {
                    Templates.Cleanup();
                    Templates = null;
                }
                var templates = default(List<FormTemplateArrangementLight>);
                try
                {
                    // A cancelled fetch leaves templates null and is handled the same as an empty
                    // result.
                    templates = await GeneratedFormsHelper.GetFormTemplateArrangementByFormId(_formId);
                }
                catch (OperationCanceledException)
                {
                }

                // When nothing is returned, Templates stays null and _templateIds is emptied, so
                // the previous form's templates are not fetched in the next step.
                if (templates != null && templates.Any())
                {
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

        async Task GetFormArrangementTemplates()
        {
            // _templateIds is null only before any form has loaded or after Cleanup; an empty list
            // still gives an empty _formTemplates.
            if (_templateIds == null)
                return;
            
            _formTemplates = new List<FormTemplate>();

            // Templates are awaited one at a time, so _formTemplates keeps the same order as
            // _templateIds.
            foreach (var item in _templateIds)
            {
                var template = await GeneratedFormsHelper.GetFormTemplate(item);
                _formTemplates.Add(template);
            }
        }

        void RefreshPreview()
        {
            // Both properties are cleared first, so an empty or failed build never leaves the
            // previous form's preview on screen.
            TemplateContents = null;
            TemplateContent = null;

            if (Templates == null || !Templates.Any())
                return;
            
            try
            {
                var sb = new StringBuilder();
                // The wrapper Grid declares the WPF, XAML, Telerik and resource-control
                // namespaces, so the fragments can use those prefixes without declaring them.
                sb.AppendLine(
                    "<Grid xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' xmlns:telerik='http://schemas.telerik.com/2008/xaml/presentation' xmlns:controls='clr-namespace:EvraTo.Framework.Resource.Controls;assembly=EvraTo.Framework.Resource'>");

                // Each arrangement's XAML is appended in collection order, so the fragments become
                // sibling children of the single root Grid.
                foreach (var item in Templates)
                {
                    sb.AppendLine(item.TemplateTemplateXaml);
                }

                sb.AppendLine("</Grid>");

                TemplateContents = sb.ToString();

                if (!string.IsNullOrWhiteSpace(TemplateContents))
                {
                    // If the root is not a Grid, the as cast gives null; a parse error goes to the
                    // catch and leaves TemplateContent null.
                    TemplateContent = XamlReader.Parse(TemplateContents) as Grid;
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Elements are found by name in the parsed grid. Each control label is joined with its
        /// template name in both orders, and a match in either order is accepted.
        /// </summary>
        void LoadValuesFromFormData()
        {
            if (_formTemplates == null || TemplateContent == null)
                return;

            //Parsing data for components
            foreach (var formTemp in _formTemplates)
            {
                foreach (var templateControl in formTemp.FormTemplateControls)
                {
                    // Example: template "Pump Check" with label "Hours (h)" gives
                    // "PumpCheckHours(h)" and then "PumpCheckHoursh"; the reverse gives
                    // "HourshPumpCheck".
                    var combinedName = templateControl.Label.Insert(0, formTemp.Name).Replace(" ", "");
                    var combinedNameReverse = (templateControl.Label + formTemp.Name).Replace(" ", "");
                    combinedName = Regex.Replace(combinedName, @"[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);
                    combinedNameReverse = Regex.Replace(combinedNameReverse, @"[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);

                    var control = TemplateContent.FindName(combinedName);
                    var controlReverse = TemplateContent.FindName(combinedNameReverse);

                    if (control is TextBox || controlReverse is TextBox)
                    {
                    }
                    else if (control is CheckBox || controlReverse is CheckBox)
                    {
                    }
                    else if (control is PasswordBox || controlReverse is PasswordBox)
                    {
                    }
                    else if (control is RadioButton || controlReverse is RadioButton)
                    {
                    }
                    else if (control is Telerik.Windows.Controls.RadComboBox || controlReverse is Telerik.Windows.Controls.RadComboBox)
                    {
                    }
                    else if (control is ListBox || controlReverse is ListBox)
                    {
                    }
                    else if (control is Telerik.Windows.Controls.RadDateTimePicker || controlReverse is Telerik.Windows.Controls.RadDateTimePicker)
                    {
                    }
                    else if (control is Telerik.Windows.Controls.RadGridView || controlReverse is Telerik.Windows.Controls.RadGridView)
                    {
                        // The direct-order match is used first and the reversed one is the
                        // fallback.
                        var gridView = (control ?? controlReverse) as Telerik.Windows.Controls.RadGridView;
                        var gridViewColumns = new List<Telerik.Windows.Controls.GridViewDataColumn>();

                        // Each column is made read-only and auto-sized, capped at twice its
                        // minimum width, and collected as a data column for the item builder.
                        foreach (var col in gridView.Columns)
                        {
                            col.IsReadOnly = true;
                            col.TextTrimming = TextTrimming.CharacterEllipsis;
                            col.Width = Telerik.Windows.Controls.GridViewLength.Auto;
                            col.MaxWidth = col.MinWidth * 2;
                            col.HeaderCellStyle = gridView.FindResource("HeaderCellStyleWithoutBorders") as Style;
                            gridViewColumns.Add(col as Telerik.Windows.Controls.GridViewDataColumn);
                        }
                        // The label alone, cleaned the same way, is removed from header names to
                        // leave the field name.
                        var controlName = templateControl.Label.Replace(" ", "");
                        controlName = Regex.Replace(controlName, @"[^a-zA-Z0-9_]+", "", RegexOptions.Compiled);

                        // Contents that have a RowIndex are cell values. The content with the same
                        // ItemIndex and no RowIndex is the header, and its Name minus controlName
                        // becomes FieldName. Example: label "Readings", header "ReadingsPressure"
                        // at ItemIndex 2, and a cell at ItemIndex 2, RowIndex 0 labelled "5" give
                        // FieldName "Pressure", FieldValue "5", RowIndex 0. A missing header gives
                        // an empty FieldName.
                        var gridViewData = templateControl.FormTemplateControlsContents.Where(x => x.RowIndex.HasValue).OrderBy(x => x.ItemIndex).ThenBy(x => x.RowIndex).Select(x => new FormData
                        {
                            FieldName = templateControl.FormTemplateControlsContents.Where(y => y.ItemIndex == x.ItemIndex && !y.RowIndex.HasValue).Select(y => y.Name).FirstOrDefault()?.Replace(controlName, "") ?? "",
                            FieldValue = x.Label,
                            RowIndex = x.RowIndex
                        })
                            .ToList();
                        gridView.ItemsSource = DynamicTypeBuilderHelper.CreateNewObject(gridViewColumns, gridViewData);
                        // These display settings turn the grid into a static table: no grid lines,
                        // no selection, no row insertion, and left alignment.
                        gridView.GridLinesVisibility = Telerik.Windows.Controls.GridView.GridLinesVisibility.None;
                        gridView.SelectionUnit = Telerik.Windows.Controls.GridView.GridViewSelectionUnit.Cell;
                        gridView.CanUserSelect = false;
                        gridView.CanUserInsertRows = false;
                        gridView.HorizontalAlignment = HorizontalAlignment.Left;
                        gridView.NewRowPosition = Telerik.Windows.Controls.GridView.GridViewNewRowPosition.Bottom;
                        // The first row of the enclosing Grid found by ParentOfType is stretched
                        // to fill the remaining height, but only when that Grid has row
                        // definitions.
                        var gd = gridView.ParentOfType<Grid>();
                        if (gd != null)
                        {
                            if (gd.RowDefinitions != null && gd.RowDefinitions.Any())
                            {
                                gd.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Star);
                            }
                        }
                    }
                }
            }
        }


        public void SetEditMode()
        {
            IsInEditMode = true;
        }

        /// <summary>
        /// The messenger registration is removed first, so a late system-area update cannot refetch
        /// into this view model. Fields are cleared directly without change notifications, and the
        /// template wrappers get their own Cleanup before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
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
            if (_templates != null)
            {
                _templates.Cleanup();
                _templates = null;
            }
            if (ValueChanged != null)
            {
                ValueChanged = null;
            }
            base.Cleanup();
        }
    }
}
