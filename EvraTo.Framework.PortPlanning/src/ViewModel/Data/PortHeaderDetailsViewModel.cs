/*
 * Loads and holds two header objects, a vessel header and a port planning header, for the vessel
 * id and pos id given at construction. GetHeaders starts both loads together and finishes when
 * both are done. The vessel header object is created once and reused on later calls with its id
 * reassigned, while the port header is replaced by a new object on every call. NavigateVessel
 * reads the loaded vessel header's detail, and Cleanup releases both child objects before the base
 * cleanup.
 */
using System;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Contracts.Custom.PortPlanning;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    public class PortHeaderDetailsViewModel : BaseViewModel
    {
        /// <summary>
        /// Both ids are set only by the constructor and may be null or blank; a blank id makes the
        /// port header load skip the service call.
        /// </summary>
        string _vesselId, _posId;
        VesselHeaderDetailViewModel _vesselHeaderDetail;
        PortPlanningHeaderDetailViewModel _portHeader;

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }


        public PortPlanningHeaderDetailViewModel PortHeader
        {
            get { return _portHeader; }
            set { Set(() => PortHeader, ref _portHeader, value); }
        }

        public PortHeaderDetailsViewModel(INavigationContext context, string vesselId, string posId) : base(context)
        {
            _vesselId = vesselId;
            _posId = posId;
        }

        public async Task GetHeaders(CancellationToken token)
        {
            // Task.WhenAll runs both loads at once, and only the port header load receives the
            // token, so cancelling has no effect on the vessel load.
            await Task.WhenAll(GetVesselHeader(_vesselId), GetPortHeader(token));
        }

        private async Task GetVesselHeader(string vesselId)
        {
            // The child is created on the first call only, so repeated GetHeaders calls refresh
            // the same object instead of replacing it.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, base.ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private async Task GetPortHeader(CancellationToken token)
        {
            AddIsBusy();
            // Stays null when either id is blank or the request is cancelled, which sends the code
            // to the empty-header branch below.
            PortPlanningHeaderDetail portHeader = null;

            // Cancellation is caught so the method still goes on to assign a header, and
            // RemoveIsBusy sits in finally so it pairs with AddIsBusy even when the service
            // throws.
            try
            {
                if (!string.IsNullOrWhiteSpace(_posId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    portHeader = await VMService.DataService.PortPlanningService.GetPortHeaderDetails(_posId, _vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // If no exception escapes above, PortHeader always gets a new object, so it is
            // non-null afterwards; with no data, the object is built from the context alone.
            if (portHeader != null)
            {
                PortHeader = new PortPlanningHeaderDetailViewModel(portHeader, NavigationContext);
            }
            else
            {
                PortHeader = new PortPlanningHeaderDetailViewModel(NavigationContext);
            }
        }

        public void NavigateVessel()
        {
            // The Id used comes from the loaded vessel detail, not from the constructor's vessel
            // id.
            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Id))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(VesselHeaderDetail.VesselDetail.Id);
            }
        }

        public override void Cleanup()
        {
            // The fields are cleared directly rather than through the property setters, and each
            // child is cleaned up before the base cleanup runs.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_portHeader != null)
            {
                _portHeader.Cleanup();
                _portHeader = null;
            }

            base.Cleanup();
        }
    }
}
