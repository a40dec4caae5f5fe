/*
 * Loads two lists for a work order from data services at the same time and exposes them as
 * bindable collections: historical thermographic readings and the jobs the work order triggered.
 * The main constructor stores the work order and vessel, then starts the load without awaiting it.
 * Both loaders receive the same cancellation token, and the busy indicator stays on until both
 * finish. Each loader replaces its whole collection, using an empty one when identifiers are
 * missing, the call is cancelled or no rows come back. Cleanup releases the child objects and
 * clears the references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory.CBMJobs
{
    public class ThermographicReadingTabViewModel : BaseViewModel
    {
        /// <summary>
        /// Kept only so it can be handed to each triggered job view model and then released in
        /// Cleanup.
        /// </summary>
        private UserMenuItem _selectedVessel;
        private ReportWorkOrderViewModel _workOrderDetail;
        private SpecialisedObservableCollection<ThermographicHistoricalDataViewModel> _thermographicHistoricalData;
        private SpecialisedObservableCollection<JobsToTriggerViewModel> _triggeredJobs;

        #region Properties

        public ReportWorkOrderViewModel WorkOrderDetail
        {
            get
            {
                return _workOrderDetail;
            }
            set
            {
                Set(() => this.WorkOrderDetail, ref _workOrderDetail, value);
            }
        }

        public SpecialisedObservableCollection<ThermographicHistoricalDataViewModel> ThermographicHistoricalData
        {
            get
            {
                return _thermographicHistoricalData;
            }
            set
            {
                Set(() => this.ThermographicHistoricalData, ref _thermographicHistoricalData, value);
            }
        }

        public SpecialisedObservableCollection<JobsToTriggerViewModel> TriggeredJobs
        {
            get
            {
                return _triggeredJobs;
            }
            set
            {
                Set(() => this.TriggeredJobs, ref _triggeredJobs, value);
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Designer constructor. Outside design mode it does nothing, so both collections stay
        /// null. In design mode it fills the readings collection with one sample row.
        /// </summary>
        public ThermographicReadingTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                INavigationContext designContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                ThermographicHistoricalData = new SpecialisedObservableCollection<ThermographicHistoricalDataViewModel>(designContext);

                ThermographicHistoricalDataViewModel newUsageRundata = new ThermographicHistoricalDataViewModel(
                    new ThermographicHistoricalData
                    {
                        Remarks = "Remark is good",
                        TcmColor = "#000000",
                        TcmDescription = "Description"
                    }, designContext);

                ThermographicHistoricalData.Add(newUsageRundata);

                JobsToTriggerViewModel newTriggerWorkOrder = new JobsToTriggerViewModel(new JobsToTrigger
                {
                    ConditionColor = "#ABABAB",
                    ConditionDescription = "Description",
                    IntervalName = "N",
                    IntervalValue = 30,
                    JobClassShortCode = "CBM",
                    JobName = "Job name",
                    JobClass = "Class"
                }, designContext);
            }
        }

        public ThermographicReadingTabViewModel(INavigationContext context,
            ReportWorkOrderViewModel workOrderDetail,
            UserMenuItem selectedVessel) : base(context)
        {
            // The work order must be assigned before RefreshDetails runs, because both loaders
            // read it to build their requests.
            this.WorkOrderDetail = workOrderDetail;
            this._selectedVessel = selectedVessel;
            // This call is not awaited, so the constructor returns before any data arrives. The
            // collections stay null until each loader assigns them.
            RefreshDetails();
        }

        private async Task RefreshDetails()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            // A single token is passed to both loaders, so one cancellation stops both requests.
            CancellationToken cancelToken = this.CreateCurrentCancelationToken();

            try
            {
                // The two loads run concurrently. The finally block pairs RemoveIsBusy with
                // AddIsBusy even if a loader throws something other than a cancellation.
                await Task.WhenAll(GetHistoricalThermographicAnalysisData(cancelToken),
                   GetTriggeredWorkOrderDetail(cancelToken));
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        private async Task GetHistoricalThermographicAnalysisData(CancellationToken cancelToken)
        {
            List<ThermographicHistoricalData> result = null;

            try
            {
                // Only PwoId is checked here. PwhId goes into the request as it is, even when
                // blank.
                if (WorkOrderDetail != null && !string.IsNullOrWhiteSpace(WorkOrderDetail.PwoId))
                {
                    GetThermographicHistoricalDataRequest request = new GetThermographicHistoricalDataRequest
                    {
                        PwoId = WorkOrderDetail.PwoId,
                        PwhId = WorkOrderDetail.PwhId
                    };

                    result = await VMService.DataService.VesselServiceCoreAPI
                        .GetThermographicHistoricalData(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            // The collection is replaced rather than changed in place, so the property setter
            // raises a change notification. For example, three returned records become a new
            // collection of three view models.
            if (result != null && result.Any())
            {
                ThermographicHistoricalData = new SpecialisedObservableCollection<ThermographicHistoricalDataViewModel>
                    (this.NavigationContext, result.Select(x => new ThermographicHistoricalDataViewModel(x, this.NavigationContext)));
            }
            else
            {
                ThermographicHistoricalData = new SpecialisedObservableCollection<ThermographicHistoricalDataViewModel>(this.NavigationContext);
            }
        }

        private async Task GetTriggeredWorkOrderDetail(CancellationToken cancelToken)
        {
            List<JobsToTrigger> jobsData = null;

            try
            {
                // Unlike the readings request, this one needs both PwhId and PwoId to be
                // non-blank. Otherwise no call is made.
                if (WorkOrderDetail != null && !string.IsNullOrWhiteSpace(WorkOrderDetail.PwhId) && !string.IsNullOrWhiteSpace(WorkOrderDetail.PwoId))
                {
                    jobsData = await VMService.DataService.VesselPMSService.GetTriggeredWorkOrders(WorkOrderDetail.PwhId, WorkOrderDetail.PwoId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            if (jobsData != null && jobsData.Any())
            {
                // Each job view model receives the stored vessel through SelectedVessel.
                TriggeredJobs = new SpecialisedObservableCollection<JobsToTriggerViewModel>
                        (this.NavigationContext, jobsData.Select(x => new JobsToTriggerViewModel(x, this.NavigationContext) { SelectedVessel = _selectedVessel }));
            }
            else
            {
                TriggeredJobs = new SpecialisedObservableCollection<JobsToTriggerViewModel>(this.NavigationContext);
            }
        }

        #endregion Constructors
        /// <summary>
        /// Each child is cleaned up before its field is nulled. Fields are cleared directly rather
        /// than through the properties, so no change notifications are raised. The base cleanup
        /// runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_workOrderDetail != null)
            {
                _workOrderDetail.Cleanup();
                _workOrderDetail = null;
            }
            if (_thermographicHistoricalData != null)
            {
                _thermographicHistoricalData.Cleanup();
                _thermographicHistoricalData = null;
            }
            if (_triggeredJobs != null)
            {
                _triggeredJobs.Cleanup();
                _triggeredJobs = null;
            }
            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }
            base.Cleanup();
        }
    }


}
