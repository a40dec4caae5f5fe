/*
 * Shows a report form with a header of vessel, component, job, reporter and date. RefreshAsync
 * takes a ReportFormParameters object from a dictionary and copies the header fields. It then
 * loads the system area path and, when migration is flagged, asks the server to migrate older
 * data. Only after that does it create the form view model, so a form id returned by the migration
 * is used. Closing is refused while that form is busy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.SideDetails
{
    public class HdmViewReportFormNavigationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set by RefreshAsync just before GetComponentHierarchy reads it.
        /// </summary>
        private string _systemAreaId;
        /// <summary>
        /// Area path ordered by descending Index, or null when the service returned nothing.
        /// </summary>
        private List<SystemAreaHierarchyResponse> _systemAreaHierarchyList;
        public List<SystemAreaHierarchyResponse> SystemAreaHierarchyList
        {
            get
            {
                return _systemAreaHierarchyList;
            }
            set
            {
                Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value);
            }
        }


        private ReportForm.HotelReportFormMainViewModel _reportForm;
        public ReportForm.HotelReportFormMainViewModel ReportForm
        {
            get
            {
                return _reportForm;
            }
            set
            {
                Set(() => ReportForm, ref _reportForm, value);
            }
        }

        private string _vesselName;
        public string VesselName
        {
            get
            {
                return _vesselName;
            }
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }

        private string _jobName;
        public string JobName
        {
            get
            {
                return _jobName;
            }
            set
            {
                Set(() => JobName, ref _jobName, value);
            }
        }

        private string _componentName;
        public string ComponentName
        {
            get
            {
                return _componentName;
            }
            set
            {
                Set(() => ComponentName, ref _componentName, value);
            }
        }

        private string _reportedBy;
        public string ReportedBy
        {
            get
            {
                return _reportedBy;
            }
            set
            {
                Set(() => ReportedBy, ref _reportedBy, value);
            }
        }


        private DateTime? _reportedOn;
        public DateTime? ReportedOn
        {
            get
            {
                return _reportedOn;
            }
            set
            {
                Set(() => ReportedOn, ref _reportedOn, value);
            }
        }



        /// <summary>
        /// Designer constructor; header sample values and an empty form are only set when
        /// IsInDesignMode.
        /// </summary>
        public HdmViewReportFormNavigationViewModel() : base("Report Form", "Report Form", null)
        {
            if (IsInDesignMode)
            {
                this.ReportForm = new ReportForm.HotelReportFormMainViewModel();
                VesselName = "SAMPLE VESSEL";
                ComponentName = "Main Engine";
                JobName = "T/C Overhaul";
                ReportedBy = "Doe, Jane";
                ReportedOn = DateTime.Now.AddDays(-5);
            }
        }

        /// <summary>
        /// Any parameter that is not a dictionary is ignored. The "ReportFormParameters" key must
        /// be present, because the dictionary indexer throws KeyNotFoundException when it is
        /// missing.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            if (parameter is Dictionary<string, object> reportFormParameter)
            {
                if (reportFormParameter["ReportFormParameters"] is ReportFormParameters parameters)
                {
                    VesselName = parameters.VesselName;
                    ComponentName = parameters.ComponentName;
                    JobName = parameters.JobName;
                    _systemAreaId = parameters.SystemAreaId;
                    ReportedBy = parameters.ReportedBy;
                    ReportedOn = parameters.ReportedOn;
                    await GetComponentHierarchy();

                    // A work order history id takes precedence over a grouping id; if both are
                    // blank, no migration runs.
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
                    // Created last so that the FormId possibly replaced by the job layout
                    // migration is passed in; the sixth argument is always false here.
                    this.ReportForm = new ReportForm.HotelReportFormMainViewModel(NavigationContext, parameters.ParentId, parameters.ParentTable, parameters.GroupingId, parameters.GroupTable, false, parameters.FormId);
                }
            }
        }

        /// <summary>
        /// Adds to the base check that a loaded form must not be busy; a null form does not block
        /// closing.
        /// </summary>
        public override bool CanClose()
        {
            return base.CanClose() && (ReportForm == null || !ReportForm.IsBusy);
        }

        /// <summary>
        /// Replaces any previous cancellation token before calling the service. A blank area id
        /// skips the call and leaves the list empty, which ends as null; a cancellation also ends
        /// as null.
        /// </summary>
        private async Task GetComponentHierarchy()
        {
            List<SystemAreaHierarchyResponse> areaPathList = new List<SystemAreaHierarchyResponse>();
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                if (!string.IsNullOrWhiteSpace(_systemAreaId))
                {
                    areaPathList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(_systemAreaId, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (areaPathList != null && areaPathList.Any())
            {
                // Sorting by descending Index turns entries with Index 0, 1, 2 into the order 2,
                // 1, 0.
                SystemAreaHierarchyList = areaPathList.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                SystemAreaHierarchyList = null;
            }
        }

        /// <summary>
        /// The service result is discarded, since only the server-side migration matters; a
        /// cancellation is swallowed, and busy is lowered either way.
        /// </summary>
        private async Task CheckForExistingPlannedMaintenanceReports(string workOrderHistoryId)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                var result = await VMService.DataService.VesselServiceCoreAPI.MigrateWorkHistoryReportForms(workOrderHistoryId, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Writes the returned id into the caller's parameters object, but only when it is not
        /// blank, so RefreshAsync then opens the migrated form; otherwise the original FormId
        /// stays.
        /// </summary>
        private async Task CheckForExistingPlannedMaintenanceReportsForm(ReportFormParameters parameters)
        {
            ReleaseCurrentCancelationToken();
            var cancelToken = GetCurrentCancellationToken();
            string formId = null;
            AddIsBusy();
            try
            {
                formId = await VMService.DataService.VesselServiceCoreAPI.MigrateJobLayoutToReportForm(parameters.GroupingId, cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (!string.IsNullOrWhiteSpace(formId))
            {
                parameters.FormId = formId;
            }
        }

        /// <summary>
        /// Cleans and drops the form view model and empties the hierarchy list before base cleanup
        /// runs.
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
                SystemAreaHierarchyList.Clear();
                SystemAreaHierarchyList = null;
            }

            base.Cleanup();
        }


    }
}
