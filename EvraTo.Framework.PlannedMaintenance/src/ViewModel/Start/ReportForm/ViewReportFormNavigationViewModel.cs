/*
 * Shows a report form opened through navigation. RefreshAsync takes a ReportFormParameters out of
 * the navigation dictionary and copies its names and ids into bindable properties and private
 * fields. It then loads the area hierarchy, work order, vessel and component headers in parallel
 * under one cancellation token. After those loads it may run a migration call, chosen by
 * WorkOrderHistoryId or GroupingId. Only then does it build a new ReportFormMainViewModel from a
 * fresh parameter object that holds the loaded headers. ExportToExcel hands off to that form, and
 * CanClose and Cleanup both depend on whether it exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using VesselPreviewViewModel = EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportForm
{
    /// <summary>
    /// This view model is for the report form of a work order
    /// </summary>
    public class ViewReportFormNavigationViewModel : BaseNavigationViewModel
    {
        #region Data Members

        /// <summary>
        /// Ids copied from the navigation parameters in RefreshAsync. Each Get method reads one of
        /// them and skips its service call when that id is null or whitespace.
        /// </summary>
        private string _systemAreaId;
        private string _workOrderId;
        private string _vesselId;
        private string _componentId;

        #endregion


        #region Open Bind Property
        /// <summary>
        /// Area path for the system area, sorted by descending Index, or null when nothing was
        /// loaded.
        /// </summary>
        private List<SystemAreaHierarchyResponse> _systemAreaHierarchyList;
        private ReportFormMainViewModel _reportForm;
        private string _vesselName;
        private string _jobName;
        private string _componentName;
        private string _reportedBy;
        private DateTime? _reportedOn;
        private VesselPreviewViewModel _vesselHeaderDetail;

        public List<SystemAreaHierarchyResponse> SystemAreaHierarchyList
        {
            get { return _systemAreaHierarchyList; }
            set
            {
                Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value);
            }
        }

        public ReportFormMainViewModel ReportForm
        {
            get { return _reportForm; }
            set
            {
                Set(() => ReportForm, ref _reportForm, value);
            }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }

        public string JobName
        {
            get { return _jobName; }
            set
            {
                Set(() => JobName, ref _jobName, value);
            }
        }
        public string ComponentName
        {
            get { return _componentName; }
            set
            {
                Set(() => ComponentName, ref _componentName, value);
            }
        }
        public string ReportedBy
        {
            get { return _reportedBy; }
            set
            {
                Set(() => ReportedBy, ref _reportedBy, value);
            }
        }
        public Nullable<DateTime> ReportedOn
        {
            get { return _reportedOn; }
            set
            {
                Set(() => ReportedOn, ref _reportedOn, value);
            }
        }

        public WorkOrderHeaderDetailViewModel WorkOrderDetail
        {
            get { return _workOrderDetail; }
            set
            {
                Set(() => WorkOrderDetail, ref _workOrderDetail, value);
            }
        }

        public VesselPreviewViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set
            {
                Set(() => ComponentDetails, ref _componentDetails, value);
            }
        }

        /// <summary>
        /// Created lazily on first read, and Cleanup nulls it so a later read builds a new command.
        /// It can execute only while ReportForm is set.
        /// </summary>
        private RelayCommand _exportToExcelCommand;
        public RelayCommand ExportToExcelCommand
        {
            get { return _exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand(ExportToExcel, CanExportToExcel)); }
        }

        private WorkOrderHeaderDetailViewModel _workOrderDetail;
        private ComponentSearchResponseViewModel _componentDetails;
        #endregion

        /// <summary>
        /// Constructor for the report form view
        /// </summary>

        public ViewReportFormNavigationViewModel() : base("Report Form", "Report Form", null)
        {
            // Only the designer gets content from this constructor; at runtime every property
            // stays null until RefreshAsync runs.
            if (IsInDesignMode)
            {
                ReportForm = new ReportFormMainViewModel();
                VesselName = "SEA HARMONY";
                ComponentName = "Main Engine";
                JobName = "T/C Overhaul";
                ReportedBy = "Doe, Jane";
                ReportedOn = DateTime.Now.AddDays(-5);
            }
        }

        /// <summary>
        /// Loads the report form for the given parameters
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public override async Task RefreshAsync(object parameter)
        {
            // Anything other than a Dictionary<string, object> is ignored. For a dictionary, the
            // "ReportFormParameters" key must be present, because the indexer throws
            // KeyNotFoundException otherwise. A value of another type yields null and skips the
            // load.
            Dictionary<string, object> reportFormParameter = parameter as Dictionary<string, object>;
            if (reportFormParameter != null)
            {
                ReportFormParameters parameters = (reportFormParameter["ReportFormParameters"] as ReportFormParameters);
                if (parameters != null)
                {
                    VesselName = parameters.VesselName;
                    ComponentName = parameters.ComponentName;
                    JobName = parameters.JobName;
                    _systemAreaId = parameters.SystemAreaId;
                    ReportedBy = parameters.ReportedBy;
                    ReportedOn = parameters.ReportedOn;
                    _workOrderId = parameters.WorkOrderId;
                    _vesselId = parameters.VesselId;
                    _componentId = parameters.ComponentId; ;

                    // The previous token is released and a new one is made; all four loads below
                    // share this token.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();

                    // The four loads run concurrently and must all finish first, because the
                    // parameter object built further down reads the headers they set.
                    await Task.WhenAll(new List<Task>
                    {
                        GetComponentHierarchy(token),
                        GetWorkOrderDetails(token),
                        GetVesselHeaderDetail(token),
                        GetComponentDetails(token)

                    });

                    // Migration runs after the loads and before the form is built.
                    // WorkOrderHistoryId takes precedence, and GroupingId is used only when the
                    // history id is blank. That second path may replace parameters.FormId, which
                    // the new parameters copy below.
                    if (parameters.IsDataMigrationRequired)
                    {
                        if (!string.IsNullOrWhiteSpace(parameters.WorkOrderHistoryId))
                        {
                            await CheckForExistingPlannedMaintenanceReports(parameters.WorkOrderHistoryId);
                        }
                        else if (!string.IsNullOrWhiteSpace(parameters.GroupingId))
                        {
                            await CheckForExistingPlannedMaintenanceReportsForm(parameters);
                        }
                    }

                    // This is a new parameter object rather than the incoming one: it carries the
                    // loaded header view models and forces ShowBottomMargin off. For example, a
                    // blank WorkOrderId leaves WorkOrderDetail as it was, possibly null, and that
                    // value is passed on.
                    ReportFormParameters param = new ReportFormParameters()
                    {
                        ParentId = parameters.ParentId,
                        ParentTable = parameters.ParentTable,
                        GroupingId = parameters.GroupingId,
                        GroupTable = parameters.GroupTable,
                        ShowBottomMargin = false,
                        FormId = parameters.FormId,
                        VesselDetails = VesselHeaderDetail,
                        ComponentDetails = ComponentDetails,
                        WorkOrderDetail = WorkOrderDetail,
                        ReportedBy = ReportedBy,
                        ReportedOn = ReportedOn
                    };

                    ReportForm = new ReportFormMainViewModel(this.NavigationContext, param);
                }
                // Raised even when no parameters were found, so the export button re-evaluates
                // against the current ReportForm.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Checks whether the view can be closed
        /// </summary>
        /// <returns></returns>
        public override bool CanClose()
        {
            // Closing is refused while the hosted report form reports busy; with no form, only the
            // base rule applies.
            return base.CanClose() && (ReportForm == null || !ReportForm.IsBusy);
        }

        public override void RaiseCommandChanges()
        {
            // Reading the property creates the command if needed before its CanExecute is
            // re-raised.
            if (ExportToExcelCommand != null)
            {
                ExportToExcelCommand.RaiseCanExecuteChanged();
            }
        }

        private async Task GetComponentHierarchy(CancellationToken cancelToken)
        {
            // Starts as an empty list, so a skipped or cancelled call ends in the null branch
            // below.
            List<SystemAreaHierarchyResponse> areaPathList = new List<SystemAreaHierarchyResponse>();
            try
            {
                // AddIsBusy is paired with RemoveIsBusy in finally, so the busy state is undone on
                // success, on cancellation, or on any other exception, which still propagates.
                AddIsBusy();
                if (!string.IsNullOrWhiteSpace(_systemAreaId))
                {
                    areaPathList = await this.VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(_systemAreaId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Example: items with Index 0, 1 and 2 are stored in the order 2, 1, 0. A null or
            // empty result sets the property to null.
            if (areaPathList != null && areaPathList.Any())
            {
                SystemAreaHierarchyList = areaPathList.OrderByDescending(x => x.Index).ToList(); ;
            }
            else
            {
                SystemAreaHierarchyList = null;
            }
        }

        /// <summary>
        /// Calls the work history migration with its own new token, replacing the one the loads
        /// used; by this point those loads have already completed.
        /// </summary>
        private async Task CheckForExistingPlannedMaintenanceReports(string workOrderHistoryId)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                var response = await this.VMService.DataService.VesselServiceCoreAPI.MigrateWorkHistoryReportForms(workOrderHistoryId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Migrates the job layout for the grouping id. A non-blank returned form id overwrites
        /// parameters.FormId in place, so the caller's object changes. Cancellation leaves formId
        /// null and FormId untouched.
        /// </summary>
        private async Task CheckForExistingPlannedMaintenanceReportsForm(ReportFormParameters parameters)
        {
            ReleaseCurrentCancelationToken();
            var cancelToken = GetCurrentCancellationToken();
            string formId = null;
            AddIsBusy();
            try
            {


                formId = await this.VMService.DataService.VesselServiceCoreAPI.MigrateJobLayoutToReportForm(parameters.GroupingId, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (!string.IsNullOrWhiteSpace(formId))
            {
                parameters.FormId = formId;
            }
        }

        private bool CanExportToExcel()
        {
            return ReportForm != null;
        }

        /// <summary>
        /// Runs through ExportToExcelCommand, whose CanExecute requires ReportForm to be set.
        /// </summary>
        private void ExportToExcel()
        {
            this.ReportForm.ExportToExcel();
        }

        /// <summary>
        /// Loads the work order header when _workOrderId is set. On a blank id or on cancellation,
        /// WorkOrderDetail keeps its previous value.
        /// </summary>
        private async Task GetWorkOrderDetails(CancellationToken cancelToken)
        {
            AddIsBusy();

            WorkOrderHeaderDetail data = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    data = await this.VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHeaderDetail(_workOrderId, cancelToken);
                }

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (data != null)
            {
                WorkOrderDetail = new WorkOrderHeaderDetailViewModel(data, this.NavigationContext);
            }


        }

        /// <summary>
        /// Always sets VesselHeaderDetail: either a view model over the loaded preview, or an empty
        /// one built from the navigation context when the id is blank or the call is cancelled.
        /// Unlike the other loads, it does not touch the busy state.
        /// </summary>
        private async Task GetVesselHeaderDetail(CancellationToken cancelToken)
        {
            EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview vesselDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselDetail = await this.VMService.DataService.SSMarineAPI.GetVesselHeaderDetail(_vesselId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            if (vesselDetail != null)
            {
                VesselHeaderDetail = new VesselPreviewViewModel(vesselDetail, NavigationContext);
            }
            else
            {
                VesselHeaderDetail = new VesselPreviewViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Sets ComponentDetails only when a component was returned; otherwise the previous value
        /// stays.
        /// </summary>
        private async Task GetComponentDetails(CancellationToken token)
        {
            ComponentSearchResponse componentDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await this.VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, token);
                }

            }
            catch (OperationCanceledException) { }

            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }

        #region Clean up

        /// <summary>
        /// Cleans the child view models first and then the base. Each reference is nulled, so a
        /// repeated call skips them.
        /// </summary>
        public override void Cleanup()
        {
            if (ReportForm != null)
            {
                ReportForm.Cleanup();
                ReportForm = null;
            }

            if (SystemAreaHierarchyList != null)
            {
                // The list is emptied before the reference is dropped, which also empties it for
                // any other holder of the same list.
                SystemAreaHierarchyList.Clear();
                SystemAreaHierarchyList = null;
            }

            if (_workOrderDetail != null)
            {
                _workOrderDetail.Cleanup();
                _workOrderDetail = null;
            }

            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }

            _exportToExcelCommand = null;

            base.Cleanup();
        }

        #endregion Clean up
    }
}
