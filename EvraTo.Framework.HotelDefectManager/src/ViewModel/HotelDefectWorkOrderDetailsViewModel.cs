/*
 * Holds the side-details panel for the hotel-defect work order selected in the work basket,
 * swapping in a different side-details view model to suit the selection. Refresh, the override the
 * base details class declares, picks one of four panel types from the item's HjbId and status,
 * assigns it to SideDetails and awaits its GetDetails. The two work-order panels also receive the
 * vessel built in the constructor and the current IsComponentCounterUpdated flag. Reset forwards
 * to whichever panel type is current, and Cleanup releases it.
 */
using System.Threading;
using System.Threading.Tasks;
using Unity;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.SideDetails;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using Default = EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.HotelDefectManager.ViewModel
{
    public class HotelDefectWorkOrderDetailsViewModel : BaseDetailsViewModel<HotelDefectWorkBasketResponseViewModel>
    {
        #region Fields
        /// <summary>
        /// Passed to the defect and reported-defect panels and used as SelectedVessel's identifier.
        /// </summary>
        private string _vesId;
        private BaseViewModel _sideDetails;
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Only passed on to the reported work-order panel.
        /// </summary>
        private bool _isFromCrewTask;
        private bool _isComponentCounterUpdated;
        #endregion

        #region Properties
        public BaseViewModel SideDetails
        {
            get { return _sideDetails; }
            set { Set(() => SideDetails, ref _sideDetails, value); }
        }

        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        /// <summary>
        /// Read when a work-order panel is created, so a change takes effect at the next Refresh,
        /// not on the panel already shown.
        /// </summary>
        public bool IsComponentCounterUpdated
        {
            get
            {
                return _isComponentCounterUpdated;
            }
            set
            {
                Set(() => IsComponentCounterUpdated, ref _isComponentCounterUpdated, value);
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// SideDetails starts as a defect panel over an empty response, so it is not null before
        /// the first Refresh.
        /// </summary>
        public HotelDefectWorkOrderDetailsViewModel(INavigationContext context, bool isVisible, string VesselId, bool isFromCrewTask) : base(context)
        {
            _vesId = VesselId;
            _isFromCrewTask = isFromCrewTask;
            // SelectedVessel is always set here, so the non-null check in the work-order setters
            // passes unless the property is later set to null.
            SelectedVessel = new UserMenuItem() { Identifier = _vesId, DisplayText = "", UserMenuItemType = UserMenuItemType.VesselOrFleet };

            IsVisible = isVisible;

            SideDetails = new HdmDefectSideDetailsViewModel(NavigationContext, new HotelDefectWorkBasketResponseViewModel(), _vesId);
        }

        /// <summary>
        /// Designer constructor; it leaves SideDetails null.
        /// </summary>
        public HotelDefectWorkOrderDetailsViewModel() : base(Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {

            }
        }
        #endregion

        #region BaseDetailsViewModel
        /// <summary>
        /// An item with a non-blank HjbId gets the reported work-order panel when
        /// IsReportedWorkOrder matches its status and the work-order panel otherwise; without
        /// HjbId, status AddedWorkDone gets the reported-defect panel; anything else, including a
        /// null item, gets the defect panel. For example, a blank HjbId with status Reported falls
        /// to the defect panel, since the middle test checks only AddedWorkDone.
        /// </summary>
        protected override async Task Refresh(HotelDefectWorkBasketResponseViewModel selectedWorkOrder, CancellationToken token)
        {
            if (selectedWorkOrder != null && !string.IsNullOrWhiteSpace(selectedWorkOrder.HjbId))
            {
                if (IsReportedWorkOrder(selectedWorkOrder.StatusId))
                {
                    await SetReportedWorkOrderDetails(selectedWorkOrder, token);
                }
                else
                {
                    await SetWorkOrderSideDetails(selectedWorkOrder, token);
                }
            }
            else if (selectedWorkOrder != null && selectedWorkOrder.StatusId == (EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.AddedWorkDone)))
            {
                await SetHotelDefectReportedSideDetails(selectedWorkOrder, token);
            }
            else
            {
                await SetHotelDefectSideDetails(selectedWorkOrder, token);
            }
        }

        /// <summary>
        /// Dispatches on the runtime type of SideDetails; if it is null or of another type, nothing
        /// is reset.
        /// </summary>
        protected override void Reset()
        {
            if (SideDetails is HdmDefectSideDetailsViewModel)
            {
                (SideDetails as HdmDefectSideDetailsViewModel)?.Reset();
            }
            else if (SideDetails is HdmReportedWOSideDetailsViewModel)
            {
                (SideDetails as HdmReportedWOSideDetailsViewModel)?.Reset();
            }
            else if (SideDetails is HdmWorkOrderSideDetailsViewModel)
            {
                (SideDetails as HdmWorkOrderSideDetailsViewModel)?.Reset();
            }
            else if (SideDetails is ReportedDefectSideDetailsViewModel)
            {
                (SideDetails as ReportedDefectSideDetailsViewModel)?.Reset();
            }
        } 
        #endregion

        /// <summary>
        /// Each setter assigns SideDetails before awaiting GetDetails, so the binding switches to
        /// the new panel while it is still loading.
        /// </summary>
        private async Task SetHotelDefectReportedSideDetails(HotelDefectWorkBasketResponseViewModel selectedWorkOrder, CancellationToken token)
        {
            SideDetails = new ReportedDefectSideDetailsViewModel(NavigationContext, selectedWorkOrder, _vesId);
            ReportedDefectSideDetailsViewModel details = SideDetails as ReportedDefectSideDetailsViewModel;
            if (details != null)
            {
                await details.GetDetails(token);
            }
        }

        private async Task SetHotelDefectSideDetails(HotelDefectWorkBasketResponseViewModel selectedWorkOrder, CancellationToken token)
        {
            SideDetails = new HdmDefectSideDetailsViewModel(NavigationContext, selectedWorkOrder, _vesId);
            HdmDefectSideDetailsViewModel details = SideDetails as HdmDefectSideDetailsViewModel;
            if (details != null)
            {
                await details.GetDetails(token);
            }
        }

        /// <summary>
        /// The counter flag and vessel are set on the panel before GetDetails is awaited.
        /// </summary>
        private async Task SetWorkOrderSideDetails(HotelDefectWorkBasketResponseViewModel selectedWorkOrder, CancellationToken token)
        {
            SideDetails = new HdmWorkOrderSideDetailsViewModel(NavigationContext, selectedWorkOrder);

            HdmWorkOrderSideDetailsViewModel details = SideDetails as HdmWorkOrderSideDetailsViewModel;
            if (details != null && _selectedVessel != null)
            {
                details.IsComponentCounterReadingsUpdated = IsComponentCounterUpdated;
                details.SelectedVessel = _selectedVessel;
            }

            if (details != null)
            {
                await details.GetDetails(token);
            }
        }

        /// <summary>
        /// Same sequence as SetWorkOrderSideDetails, but the panel gets _isFromCrewTask instead of
        /// being built without it.
        /// </summary>
        private async Task SetReportedWorkOrderDetails(HotelDefectWorkBasketResponseViewModel selectedWorkOrder, CancellationToken token)
        {
            SideDetails = new HdmReportedWOSideDetailsViewModel(NavigationContext, selectedWorkOrder, _isFromCrewTask);

            HdmReportedWOSideDetailsViewModel details = SideDetails as HdmReportedWOSideDetailsViewModel;
            if (details != null && _selectedVessel != null)
            {
                details.IsComponentCounterReadingsUpdated = IsComponentCounterUpdated;
                details.SelectedVessel = _selectedVessel;
            }

            if (details != null)
            {
                await details.GetDetails(token);
            }
        }

        /// <summary>
        /// True for exactly two statuses, AddedWorkDone and Reported, compared as the string key
        /// values EnumsHelper returns.
        /// </summary>
        private bool IsReportedWorkOrder(string statusId)
        {
            return statusId == (EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.AddedWorkDone)) || statusId == (EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Reported));
        }

        /// <summary>
        /// Only the current panel is cleaned up; the field is cleared directly, so no SideDetails
        /// change notification is raised.
        /// </summary>
        public override void Cleanup()
        {
            if(_sideDetails != null)
            {
                _sideDetails.Cleanup();
                _sideDetails = null;
            }

            base.Cleanup();
        }
    }
}
