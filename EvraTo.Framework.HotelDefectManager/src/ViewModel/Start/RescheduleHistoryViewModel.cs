/*
 * Loads the reschedule log for one work order and exposes each entry as a
 * RescheduleHMMWorkOrderViewModel in LogsList. Refresh takes the ids and the active-only flag from
 * a dictionary parameter, then starts GetLogs without waiting for it. GetLogs picks the service
 * call by which id is present, holds the busy indicator during the call, and always replaces
 * LogsList with a new collection. Design mode fills the list with two sample rows instead.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HotelDefectManager.ViewModel;
using EvraTo.Framework.Resource.UI;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.VesselHDM;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start
{
    public class RescheduleHistoryViewModel : BaseNavigationViewModel
    {
        // This property is to get Work Order History Id or Work Order Id
        private string _workOrderId;
        /// <summary>
        /// Used only when _workOrderId is blank.
        /// </summary>
        private string _workOrderHistoryId;
        /// <summary>
        /// Sent as GetActive, and only on the work-order-id request; the history-id call ignores
        /// it.
        /// </summary>
        private bool _getActiveLogs;

        private SpecialisedObservableCollection<RescheduleHMMWorkOrderViewModel> _logsList;
        public SpecialisedObservableCollection<RescheduleHMMWorkOrderViewModel> LogsList
        {
            get { return _logsList; }
            set { Set(() => LogsList, ref _logsList , value); }
        }


        /// <summary>
        /// At runtime LogsList stays null until the first GetLogs finishes; only the designer gets
        /// rows here.
        /// </summary>
        public RescheduleHistoryViewModel() : base("Reschedule", "Reschedule")
        {
            if(IsInDesignMode)
            {
                LogsList = new SpecialisedObservableCollection<RescheduleHMMWorkOrderViewModel>(Common.Services.Default.NavigationContext.DesignContext(), 
                    new List<RescheduleHMMWorkOrderViewModel>() { 
                        new RescheduleHMMWorkOrderViewModel(new RescheduleHMMWorkOrder()
                        {
                            NewDueDate = DateTime.Now,
                            RequestedDueDate =  DateTime.Now,
                            PreviousDueDate = DateTime.Now,
                            WorkOrderReasonDescription = "Initial Inspection",
                            StatusShortCode = "WO"
                        },Common.Services.Default.NavigationContext.DesignContext()),
                        new RescheduleHMMWorkOrderViewModel(new RescheduleHMMWorkOrder()
                        {
                             NewDueDate = DateTime.Now,
                             RequestedDueDate =  DateTime.Now,
                             PreviousDueDate = DateTime.Now,
                             WorkOrderReasonDescription = "Damage Repair",
                             StatusShortCode = "WO"
                        },Common.Services.Default.NavigationContext.DesignContext())});
            }

        }

        protected override void Refresh(object parameter)
        {
            // A parameter that is not a dictionary keeps the earlier ids and reloads with them.
            // The indexer throws if any of the three keys is missing, and Convert.ToBoolean turns
            // a null value into false.
            if (parameter is Dictionary<string, object> param)
            {
                _workOrderId = param["WorkOrderId"] as string;
                _workOrderHistoryId = param["WorkOrderHistoryId"] as string;
                _getActiveLogs = Convert.ToBoolean(param["GetActiveLogs"]);
            }

            // Fire-and-forget: Refresh returns before the data arrives. An exception other than
            // cancellation ends the task without assigning LogsList.
            _ = GetLogs();
        }

        private async Task GetLogs(CancellationToken cancelToken = default(CancellationToken))
        {
            AddIsBusy();
            // Starting from an empty list means that when both ids are blank, or the call is
            // cancelled, LogsList ends up as an empty collection rather than stale rows.
            List<RescheduleHMMWorkOrder> _logs = new List<RescheduleHMMWorkOrder>();

            try
            {
                // The work-order id wins. With both ids set, only the reschedule-log request is
                // made and the history id is ignored.
                if(!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    _logs = await VMService.DataService.VesselHDMService.GetHMMWorkOrderRescheduleLog(new HMMWorkOrderRescheduleLogRequest() 
                    { 
                        HdwId = _workOrderId,
                        GetActive = _getActiveLogs
                    }, cancelToken);
                }
                else if(!string.IsNullOrWhiteSpace(_workOrderHistoryId))
                {
                    _logs = await VMService.DataService.VesselHDMService.GetRescheduleHistoryByHrwId(_workOrderHistoryId, cancelToken);
                }
            }
            catch(OperationCanceledException) { }
            finally
            {
                // Paired with AddIsBusy above so the busy indicator clears on success,
                // cancellation or error.
                RemoveIsBusy();
            }

            // A null reply from the service is shown as an empty list, so bindings never see a
            // null collection after a load.
            if(_logs != null)
            {
                LogsList = new SpecialisedObservableCollection<RescheduleHMMWorkOrderViewModel>(NavigationContext, _logs.Select(x => 
                new RescheduleHMMWorkOrderViewModel(x, NavigationContext)));
            }
            else
            {
                LogsList = new SpecialisedObservableCollection<RescheduleHMMWorkOrderViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// The collection is cleaned and dropped before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if(LogsList != null)
            {
                LogsList.Cleanup();
                LogsList = null;
            }

            base.Cleanup();
        }
    }
}
