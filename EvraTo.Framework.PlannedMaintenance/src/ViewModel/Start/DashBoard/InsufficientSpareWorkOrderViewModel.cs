/*
 * Loads and shows a vessel's work orders whose spares are insufficient, together with a vessel
 * header. RefreshAsync first copies the vessel, job type, status and date filters from the
 * navigation parameter into fields. It then starts the header load and the work-order query
 * together. Both loads read those fields when they start, so the copy has to happen first. Each
 * load keeps the busy indicator raised while it awaits, and Cleanup releases the header and the
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.EventAggregator.IntertabPMSEvents;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.BaseContracts;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.DashBoard
{
    public class InsufficientSpareWorkOrderViewModel : BaseNavigationViewModel
    {
        #region local fields
        /// <summary>
        /// Vessel filter shared by both loads; when it is null or whitespace the work-order query
        /// is skipped.
        /// </summary>
        private string _vesselId;
        public List<string> _jobTypeIds = null;
        public List<string> _workOrderStatusIds = null;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        #endregion 
        #region Properties
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private SpecialisedObservableCollection<WorkOrderInsufficientSparesResponseViewModel> _workOrdersWithInsufficientSpares;
        public SpecialisedObservableCollection<WorkOrderInsufficientSparesResponseViewModel> WorkOrdersWithInsufficientSpares
        {
            get { return _workOrdersWithInsufficientSpares; }
            set { Set(() => WorkOrdersWithInsufficientSpares, ref _workOrdersWithInsufficientSpares, value); }
        }
        #endregion
        #region Constructor
        public InsufficientSpareWorkOrderViewModel()
            : base("Work Order with Insufficient Spares", "Work Order with Insufficient Spares")
        {
            if (IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
            }
        }
        #endregion
        
        #region Pull to Refresh
        public override async Task RefreshAsync(object parameter)
        {
            // If the parameter is not a PMSNavigationParameter (for example null), the fields keep
            // the previous refresh's values, so the same query simply runs again.
            ExtractNavigationParameters(parameter);

            // Both tasks are started before either is awaited, so they run at the same time;
            // WhenAll finishes only when both have, and an exception from either surfaces here.
            await Task.WhenAll(
                GetVesselHeaderDetail(), GetWorkOrdersWithInsufficientSpares());
        }

        private void ExtractNavigationParameters(object parameter)
        {
            if (parameter is PMSNavigationParameter request)
            {
                _vesselId = request.VesselId;
                _jobTypeIds = request.JobTypeIds;
                _workOrderStatusIds = request.StatusIds;
                _fromDate = request.FromDate;
                _toDate = request.ToDate;
            }
        }
        #endregion
        
        private async Task GetVesselHeaderDetail()
        {
            // The header view model is created on the first refresh only and reused afterwards
            // with the new vessel id.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            
            // The busy mark is removed in finally so that an exception from RefreshDetail still
            // clears it.
            AddIsBusy();
            try
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetWorkOrdersWithInsufficientSpares()
        {
            AddIsBusy();
            // The previous query's token is released before a fresh one is created for this call.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            List<WorkOrderInsufficientSparesResponse> responseList = null;
            var request = new WorkOrderInsufficientSparesRequest()
            {
                VesselId = _vesselId,
                JobTypeIds = _jobTypeIds,
                WorkOrderStatusIds = _workOrderStatusIds,
                FromDate = _fromDate,
                ToDate = _toDate
            };
            try
            {
                // A non-blank vessel id is what leads to the API call; with no vessel,
                // responseList stays null and the shown list is left untouched.
                if ((request != null) && (!string.IsNullOrWhiteSpace(_vesselId)))
                {
                    responseList = await VMService.DataService.SSMarineWorkBasketAPI.GetWorkOrdersWithInsufficientSpares(request, token);

                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The collection is replaced only for a non-empty result, so a cancelled, skipped or
            // empty query keeps whatever rows were shown before.
            if ((responseList!=null) && (responseList.Any()))
            {
                // Each response is wrapped together with the navigation context and the vessel id
                // it was queried for.
                WorkOrdersWithInsufficientSpares = new SpecialisedObservableCollection<WorkOrderInsufficientSparesResponseViewModel>(
                    NavigationContext,responseList.Select(
                        x => new WorkOrderInsufficientSparesResponseViewModel(x,NavigationContext,_vesselId)
                    ));
            }

        }
        /// <summary>
        /// Backing fields are nulled directly, not through the properties, so no property-changed
        /// notification is raised.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_workOrdersWithInsufficientSpares != null)
            {
                _workOrdersWithInsufficientSpares.Cleanup();
                _workOrdersWithInsufficientSpares = null;
            }
            
            base.Cleanup();
        }
    }
}
