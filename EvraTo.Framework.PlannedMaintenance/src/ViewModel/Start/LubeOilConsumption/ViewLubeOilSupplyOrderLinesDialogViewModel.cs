/*
 * Dialog that lists the order lines linked to one lube oil record on a vessel. RefreshAsync runs
 * three steps in order: it reads the vessel and record ids from the navigation parameter, loads
 * the vessel header, and then fetches the linked order lines. The fetch asks for purchase order
 * records associated with the lube oil record through the replenishment-to-order association. The
 * result is wrapped into row view models, and Cleanup releases the header and the list.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.View;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption
{
    public class ViewLubeOilSupplyOrderLinesDialogViewModel : BaseNavigationViewModel
    {
        private string _vesselId;
        private string _lorId;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private SpecialisedObservableCollection<LinkedOrderDetailResponseViewModel> _orderLinesList;

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public SpecialisedObservableCollection<LinkedOrderDetailResponseViewModel> OrderLinesList
        {
            get { return _orderLinesList; }
            set { Set(() => OrderLinesList, ref _orderLinesList, value); }
        }

        public ViewLubeOilSupplyOrderLinesDialogViewModel()
            : base("View Order Lines", "View Order Lines")
        {

        }

        public async override Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);

            await GetVesselHeaderDetail();

            await GetSupplyLinkedOrderLineDetails();
        }

        private void ExtractParameters(object parameter)
        {
            // The direct cast throws InvalidCastException for any other parameter type, and a null
            // parameter fails when VesselId is read.
            LubeOilNavigationParameter navParameter = (LubeOilNavigationParameter)parameter;
            _vesselId = navParameter.VesselId;
            this._lorId = navParameter.LorId;
        }

        private async Task GetVesselHeaderDetail()
        {
            // The header view model is created once and reused across refreshes; only its vessel
            // id is updated.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private async Task GetSupplyLinkedOrderLineDetails()
        {
            AddIsBusy();

            // Starts empty, so a cancelled call falls through without replacing the list.
            List<LinkedOrderDetailResponse> response = new List<LinkedOrderDetailResponse>();
            var token = GetCurrentCancellationToken();

            // IsSource false with the lube oil record as SourceId looks the record up from the
            // target side, with purchase orders as the related entity.
            var request = new EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest()
            {
                VesselId = _vesselId,
                IsSource = false,
                SourceId = this._lorId,

                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.V2Purchasing_PurchaseOrder_View_Entity),
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.V2Shared_LubeOilRecord_View_Entity),

                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.LubeOil_Replenishment_Record_To_Order_Association),
            };
            // Cancellation is swallowed; the finally block clears busy whether the call succeeds,
            // is cancelled or throws.
            try
            {
                response = await VMService.DataService.PurchasingDataserviceAPI.GetLinkedOrderLinesDetail(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // A null or empty response keeps whatever OrderLinesList held before.
            if (response != null && response.Any())
            {
                // Each row is given the vessel id so it carries the vessel context.
                this.OrderLinesList = new SpecialisedObservableCollection<LinkedOrderDetailResponseViewModel>(NavigationContext, response.Select(x =>
                                        new LinkedOrderDetailResponseViewModel(x, this.NavigationContext)
                                        {
                                            VesselId = this._vesselId
                                        }));
            }
        }
        /// <summary>
        /// Each child is cleaned up before being released. The fields are nulled directly, so no
        /// change notification is raised.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_orderLinesList != null)
            {
                _orderLinesList.Cleanup();
                _orderLinesList = null;
            }

            base.Cleanup();
        }
    }
}
