/*
 * Loads the reschedule history of one work order from the vessel service and exposes it as a
 * bindable list of row view models. The work order id is captured at construction. Refresh starts
 * GetLogs without waiting for it. GetLogs shows a busy state, replaces the tab's current
 * cancellation token, queries the service and swaps in a new Logs collection only when rows come
 * back. Cleanup tears that collection down, and a parameterless constructor fills sample rows for
 * the designer.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory
{
    public class RescheduledLogSubTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Set once by the constructor; GetLogs skips the service call when it is null or
        /// whitespace, so a blank id leaves Logs untouched.
        /// </summary>
        string _workOrderId;
        SpecialisedObservableCollection<RescheduleWorkOrderDetailViewModel> _logs;
        public SpecialisedObservableCollection<RescheduleWorkOrderDetailViewModel> Logs
        {
            get { return _logs; }
            set { Set(() => Logs, ref _logs, value); }
        }
        public RescheduledLogSubTabViewModel(INavigationContext navigationContext, bool changeTabOnDirty, string workOrderId)
                : base(navigationContext, "RESCHEDULED", changeTabOnDirty, false)
        {
            _workOrderId = workOrderId;
            this.Parameter = workOrderId;
        }

        public RescheduledLogSubTabViewModel() : base(NavigationContext.DesignContext(), "RESCHEDULED", false)
        {
            // Design-time data only: three sample rows, one each for the short codes A, R and P,
            // so every status can be seen in the designer.
            if (IsInDesignMode)
            {
                Logs = new SpecialisedObservableCollection<RescheduleWorkOrderDetailViewModel>(NavigationContext, new List<RescheduleWorkOrderDetailViewModel>()
                {
                    new RescheduleWorkOrderDetailViewModel(new RescheduleWorkOrderDetail()
                    {
                        NewDueDate=new System.DateTime(2017,10,5),
                        RequestedDueDate=new System.DateTime(2017,10,5),
                        OriginalDueDate=new System.DateTime(2017,9,28),
                        WorkOrderReasonDescription="Initial Inspection",
                        RescheduleStatusDescription="Approved",
                        RescheduleStatusShortCode="A"
                    },NavigationContext.DesignContext()),
                    new RescheduleWorkOrderDetailViewModel(new RescheduleWorkOrderDetail()
                    {
                        NewDueDate=new System.DateTime(2017,10,5),
                        RequestedDueDate=new System.DateTime(2017,10,5),
                        OriginalDueDate=new System.DateTime(2017,9,28),
                        WorkOrderReasonDescription="Initial Inspection",
                        RescheduleStatusDescription="Rejected",
                        RescheduleStatusShortCode="R"
                    },NavigationContext.DesignContext()),
                    new RescheduleWorkOrderDetailViewModel(new RescheduleWorkOrderDetail()
                    {
                        NewDueDate=new System.DateTime(2017,10,5),
                        RequestedDueDate=new System.DateTime(2017,10,5),
                        OriginalDueDate=new System.DateTime(2017,9,28),
                        WorkOrderReasonDescription="Initial Inspection",
                        RescheduleStatusDescription="Pending",
                        RescheduleStatusShortCode="P"
                    },NavigationContext.DesignContext()),
                });
            }
        }

        public override void Refresh(object parameter)
        {
            // The task is not awaited, so Refresh returns at once and Logs is set later when the
            // load finishes.
            Task task = GetLogs();
        }

        private async Task GetLogs()
        {
            AddIsBusy();
            // Releasing the old token before creating a new one gives each load its own token,
            // which is passed to the service call below.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            List<RescheduleWorkOrderDetail> logs = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    logs = await this.VMService.DataService.VesselServiceCoreAPI.GetWorkOrderRescheduleLog(new GetWorkOrderRescheduleLogRequest()
                    {
                        WorkOrderId = _workOrderId,
                        GetActive=false
                    }, cancelToken);
                }

            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                // Runs on success, cancellation or failure, so every AddIsBusy above is matched by
                // one RemoveIsBusy.
                RemoveIsBusy();
            }
            // Logs is replaced only when rows come back. After a cancellation logs stays null, and
            // an empty result is skipped too. In both cases the rows from an earlier load stay
            // shown: if a first load gave 3 rows and a later one gives 0, the 3 remain.
            if(logs!=null && logs.Any())
            {
                // Each detail is wrapped in its own row view model, which shares this tab's
                // NavigationContext.
                this.Logs = new SpecialisedObservableCollection<RescheduleWorkOrderDetailViewModel>(NavigationContext,logs.Select(x=>new RescheduleWorkOrderDetailViewModel(x,NavigationContext)));
            }
        }

        public override void Cleanup()
        {
            // Teardown order: clean up the items, empty the list, clean up the collection, then
            // drop it. Setting Logs to null makes a second Cleanup call skip this block.
            if (this.Logs != null)
            {
                this.Logs.CleanupItems();
                this.Logs.Clear();
                this.Logs.Cleanup();
                this.Logs = null;
            }
            // The base cleanup runs last, after the collection owned by this tab is released.
            base.Cleanup();
        }
    }
}
