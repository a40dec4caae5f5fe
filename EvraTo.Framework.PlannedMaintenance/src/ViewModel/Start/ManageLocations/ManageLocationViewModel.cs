/*
 * Shows a vessel's locations with a vessel header, the vessel's next arrival position and tabs for
 * location details and the location audit log. The vessel id comes from the navigation parameter,
 * or in vessel view from the module's current vessel, and later from choices in the side filter,
 * which reach OnVesselChange. Each load runs the header and position fetches together; once the
 * header is in, the filter selection is set and the tabs are created or refreshed. A messenger
 * token lets other views ask for a tab refresh, and Move Spares navigates with the vessel selected
 * in the filter.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.ModelBase;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ManageLocations
{
    public class ManageLocationViewModel : BaseNavigationViewModel
    {
        #region Private Members
        private string _vesselId;

        private ManageLocationSideFilterViewModel _mapLocationFilterView;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        /// <summary>
        /// Holds the returned position with the earliest arrival date, or a placeholder built from
        /// the vessel id when none is found.
        /// </summary>
        private VesselPostionViewModel _vesselNextPosition; // Current position of vessel

        private TabCollectionViewModel _items;
        #endregion

        #region Commands
        private RelayCommand _moveSparesCommand;
        #endregion

        #region Public Properties
        public ManageLocationSideFilterViewModel MapLocationFilterView
        {
            get { return _mapLocationFilterView; }
            set { Set(() => MapLocationFilterView, ref _mapLocationFilterView, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public VesselPostionViewModel VesselNextPosition
        {
            get { return _vesselNextPosition; }
            set
            {
                // Set returns true only on an actual change, so the status text is recomputed only
                // when the position object is replaced.
                if (Set(() => VesselNextPosition, ref _vesselNextPosition, value))
                {
                    RaisePropertyChanged(() => RemainingDaysStatus);
                }
            }
        }
        public string RemainingDaysStatus
        {
            get
            {
                if (VesselNextPosition != null && VesselNextPosition.Entity != null)
                {
                    // Zero or negative days read "Arrived", exactly 1 reads "1 Day to go", and any
                    // larger count uses the plural, so 5 gives "5 Days to go". With no position or
                    // no entity the text is empty.
                    return VesselNextPosition.Entity.RemainingDaysforArrival <= 0 ? "Arrived" :
                        (VesselNextPosition.Entity.RemainingDaysforArrival == 1 ? string.Format("{0} Day to go", VesselNextPosition.Entity.RemainingDaysforArrival) :
                        string.Format("{0} Days to go", VesselNextPosition.Entity.RemainingDaysforArrival));
                }
                else
                    return "";
            }
        }
        public TabCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        public RelayCommand MoveSparesCommand
        {
            // CanMoveSpares returns true, so the command stays enabled; a missing vessel is
            // handled inside MoveSpares with an alert.
            get { return _moveSparesCommand ?? (_moveSparesCommand = new RelayCommand(MoveSpares, CanMoveSpares)); }
        }
        #endregion

        public ManageLocationViewModel()
            : base("Manage Location", "Manage Location", new ResourceIcon(Constant.ManageLocationGeometry))
        {
            // Subscribes under a string token with a bool payload; RefreshManageLocation acts only
            // on true, and Cleanup removes the registration.
            Messenger.Default.Register<bool>(this, "RefreshManageLocationViewToken", RefreshManageLocation);
        }

        #region Public Methods
        public override async Task RefreshAsync(object parameter)
        {
            // A parameter that is not a string yields a null id here.
            _vesselId = parameter as string;

            // In vessel view the module's current vessel takes precedence over the parameter when
            // it has a non-blank id.
            if (IsVesselView)
            {
                if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    _vesselId = VMService.ModuleService.VesselDetails.VesselId;
                }
            }

            // The side filter is created once and its handler attached once, so repeated refreshes
            // add no duplicate subscriptions.
            if (MapLocationFilterView == null)
            {
                MapLocationFilterView = new ManageLocationSideFilterViewModel(NavigationContext);
                MapLocationFilterView.ApplyFilterAction += OnVesselChange;
            }

            ReleaseCurrentCancelationToken();

            var cancelToken = GetCurrentCancellationToken();

            // Header and position load in parallel; both read _vesselId, so it must be set before
            // this point.
            await Task.WhenAll(
                   GetVesselDetails(cancelToken),
                   GetVesselPosition(cancelToken)
               );
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Tabs are built only the first time a vessel id is known, and they take the header's
        /// VesselDetail, so the header must be loaded first; later calls refresh the existing tabs
        /// with the current id.
        /// </summary>
        private void InitialiseTabs(object parameter)
        {
            if (Items == null && !string.IsNullOrWhiteSpace(_vesselId))
            {
                Items = new TabCollectionViewModel(NavigationContext,
                    new LocationDetailsTabViewModel(NavigationContext, VesselHeaderDetail.VesselDetail, ID),
                    new LocationAuditLogDetailsTabViewModel(NavigationContext, ID));
            }

            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                Items.Refresh(_vesselId);
            }
        }

        //Move Spares
        private bool CanMoveSpares()
        {
            return true;
        }
        private void MoveSpares()
        {

            // The vessel comes from the filter's selection, which GetVesselDetails sets after a
            // header load, not from _vesselId.
            if (_mapLocationFilterView != null && _mapLocationFilterView.SelectedMenuItem != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateMoveSparesView(_mapLocationFilterView.SelectedMenuItem);
            }
            else
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Please select a vessel.");
            }
        }

        private void RefreshManageLocation(bool shouldRefresh)
        {
            // A false payload, missing tabs or a blank vessel id leaves everything as it is.
            if (shouldRefresh && Items is not null && !string.IsNullOrWhiteSpace(_vesselId))
            {
                Items.Refresh(_vesselId);
            }
        }

        private async Task GetVesselDetails(System.Threading.CancellationToken cancelToken)
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
                await GetVesselHeaderDetail();

            // A cancelled run stops after the header load, so a superseded vessel does not
            // overwrite the selection or tabs set for the newer one.
            if (cancelToken.IsCancellationRequested)
                return;

            // Selection and tabs are set only when the header returned vessel details; the
            // selected item is marked as the selected vessel and named from those details.
            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null)
            {
                this.MapLocationFilterView.SelectedMenuItem = new UserMenuItem()
                {
                    Identifier = _vesselId,
                    DisplayText = VesselHeaderDetail.VesselDetail.Name,
                    UserMenuItemType = UserMenuItemType.SelectedVessel
                };

                this.InitialiseTabs(_vesselId);
            }
        }

        private void OnVesselChange(UserMenuItem selectedUserItem)
        {

            if (selectedUserItem != null)
            {
                _vesselId = selectedUserItem.Identifier;
                if (this.MapLocationFilterView is not null)
                    this.MapLocationFilterView.IsVesselsOpen = false;

                // Cancels the previous vessel's loads, so they stop before setting the selection
                // and tabs.
                var cancelToken = CreateCurrentCancelationToken();

                // The loads are started without awaiting, so the handler returns at once while the
                // header and position load.
                _ = Task.WhenAll(
                     GetVesselDetails(cancelToken),
                     GetVesselPosition(cancelToken)
                 );
            }
        }
        /// <summary>
        /// Reuses one header view model and only swaps its vessel id, with the busy marker around
        /// the reload.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;

            AddIsBusy();

            await VesselHeaderDetail.RefreshDetail();

            RemoveIsBusy();
        }

        private async Task GetVesselPosition(System.Threading.CancellationToken cancelToken)
        {
            EvraTo.DataServices.Shared.Contracts.Vessel.VesselPosition nextPosition = null;
            // The old position is cleaned and cleared first, so the view shows no stale arrival
            // while the new one loads, and the status text goes blank.
            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // Of all positions returned for the vessel, the one with the earliest
                    // DateOfArrival is kept; a blank id or a cancellation leaves it null.
                    nextPosition = (await VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new string[] {
                        _vesselId}, GetCurrentCancellationToken()))
                        .OrderBy(x => x.DateOfArrival).FirstOrDefault();
                }
            }
            catch (OperationCanceledException)
            {
            }

            // With no position, a placeholder is built from the vessel id and name; the name is
            // there only if the header load running in parallel has already finished.
            VesselNextPosition = nextPosition != null ? new VesselPostionViewModel(nextPosition, NavigationContext) : new VesselPostionViewModel(NavigationContext, _vesselId, VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : null);
        }
        #endregion
        #region Cleanup
        public override void Cleanup()
        {
            // Type, token and handler must match the Register call for the subscription to be
            // removed.
            Messenger.Default.Unregister<bool>(this, "RefreshManageLocationViewToken", RefreshManageLocation);
            _moveSparesCommand = null;
            if (_mapLocationFilterView is not null)
            {
                // The handler is detached before the filter is cleaned, so the filter cannot call
                // back into this view model afterwards.
                _mapLocationFilterView.ApplyFilterAction -= OnVesselChange;
                _mapLocationFilterView.Cleanup();
                _mapLocationFilterView = null;
            }
            if (_vesselHeaderDetail is not null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_vesselNextPosition is not null)
            {
                _vesselNextPosition.Cleanup();
                _vesselNextPosition = null;
            }

            if (_items is not null)
            {
                _items.Clear();
                _items = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
