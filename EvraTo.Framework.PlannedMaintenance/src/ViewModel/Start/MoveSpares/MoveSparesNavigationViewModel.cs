/*
 * Runs a screen for moving spare parts on a vessel. A vessel comes from the navigation parameter
 * or from the side filter, and it drives the header details, the next position and the location
 * tree; picking a node in that tree loads the spares list. Refresh reads the vessel, sets the
 * empty-list message, builds the side filter and the spares list once, then starts the vessel data
 * load without waiting for it. GetVesselDataAsync swaps in a new cancellation token, loads the
 * header and the position together, then loads the location tree. When the selection in the spares
 * list changes, the details view is enabled only for exactly one selected spare, and the first
 * selected spare is broadcast through Messenger for this navigation context.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.MoveSpares
{
    public class MoveSparesNavigationViewModel : BaseNavigationViewModel
    {
        #region Private Properites
        /// <summary>
        /// Copy of the selected vessel's Identifier. ExtractParameters and ApplyFilterActionAsync
        /// set it, and GetVesselHeaderDetail hands it to the header view model.
        /// </summary>
        private string _vesselId;
        private MoveSparesCollectionViewModel _sparesList;
        private SideFilterViewModel _sideFilterView;
        private SpecialisedObservableCollection<LocationGroupTreeViewModel> _locationGroups;
        private LocationGroupTreeViewModel _selectedLocationGroup;
        private UserMenuItem _selectedVessel;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private VesselPostionViewModel _vesselNextPosition;
        private SparesDetailsViewModel _spareDetailsView;
        private string _noItemsFoundMessage;
        #endregion

        #region Public Properties
        public MoveSparesCollectionViewModel SparesList
        {
            get => this._sparesList;
            set => Set(() => this.SparesList, ref this._sparesList, value);
        }

        public SideFilterViewModel SideFilterView
        {
            get => this._sideFilterView;
            set => Set(() => this.SideFilterView, ref this._sideFilterView, value);
        }

        public SpecialisedObservableCollection<LocationGroupTreeViewModel> LocationGroups
        {
            get => this._locationGroups;
            set => Set(() => this.LocationGroups, ref this._locationGroups, value);
        }

        public LocationGroupTreeViewModel SelectedLocationGroup
        {
            get => this._selectedLocationGroup;
            set
            {
                // Set returns true only when the value actually changes, so assigning the group
                // that is already selected does not reload the spares list.
                if (Set(() => this.SelectedLocationGroup, ref this._selectedLocationGroup, value))
                {
                    OnSelectedGroupChanged();
                }
            }
        }

        public UserMenuItem SelectedVessel
        {
            get { return this._selectedVessel; }
            set
            {
                // Runs only on a real change, and pushes the new vessel into the details view.
                if (Set(() => this.SelectedVessel, ref this._selectedVessel, value))
                {
                    OnSelectedVesselChanged();
                }
            }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => this._vesselHeaderDetail;
            set => Set(() => this.VesselHeaderDetail, ref this._vesselHeaderDetail, value);
        }

        public VesselPostionViewModel VesselNextPosition
        {
            get { return this._vesselNextPosition; }
            set { Set(() => this.VesselNextPosition, ref this._vesselNextPosition, value); }
        }

        public SparesDetailsViewModel SpareDetailsView
        { get { return this._spareDetailsView; } set { Set(() => this.SpareDetailsView, ref this._spareDetailsView, value); } }
        public string NoItemsFoundMessage
        {
            get { return this._noItemsFoundMessage; }
            set { Set(() => this.NoItemsFoundMessage, ref this._noItemsFoundMessage, value); }
        }
        #endregion

        /// <summary>
        /// Listens for bool messages tagged with this view model's ID, and Cleanup removes the same
        /// registration. In design mode, empty child view models are created so the designer has
        /// something to bind to.
        /// </summary>
        public MoveSparesNavigationViewModel() : base("Move Spares", "Move Spares", new ResourceIcon("MovePartGeometry"))
        {
            Messenger.Default.Register<bool>(this, ID, Refresh);
            if (IsInDesignMode)
            {
                SparesList = new MoveSparesCollectionViewModel();
                SpareDetailsView = new SparesDetailsViewModel();
            }
        }

        #region Override methods
        /// <summary>
        /// Creates the details view once; later calls keep the existing instance.
        /// </summary>
        protected override void Initialise()
        {
            InitSparesDetailsView();
        }

        /// <summary>
        /// ExtractParameters must run first because every later step reads _selectedVessel.
        /// GetVesselDataAsync is not awaited, so Refresh returns before the header, position and
        /// tree have loaded.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            this.ExtractParameters(parameter);
            this.SetNoItemsFoundMessage();
            this.InitialiseSideFilter();
            this.InitSparesDetailsList();
            Task _ = GetVesselDataAsync();
        }

        public override void RaiseCommandChanges()
        {
            if (this.SpareDetailsView != null && this.SparesList != null)
            {
                // Enables details only when exactly one spare is selected. With zero or two
                // selected spares the count is not 1, so details stay disabled. Nothing happens
                // until both child view models exist.
                this.SpareDetailsView.IsEnabled = this.SparesList.Where(spare => spare.IsSelected).Count() == 1;
            }

            base.RaiseCommandChanges();
        }
        #endregion

        #region Private methods
        
        /// <summary>
        /// Starts from the prompt to pick a location. It switches to "No items found." only when
        /// the selected group carries a non-blank PltId, because only such groups load spares in
        /// RefreshSparesList.
        /// </summary>
        private void SetNoItemsFoundMessage()
        {
            this.NoItemsFoundMessage = "Select a location from the location hierarchy to move spares.";
            if (this._selectedLocationGroup != null && !string.IsNullOrWhiteSpace(this._selectedLocationGroup.PltId))
            {
                this.NoItemsFoundMessage = "No items found.";
            }
        }

        /// <summary>
        /// Handler for the bool message registered in the constructor. A false value does nothing;
        /// a true value hides the details view and reloads the spares list.
        /// </summary>
        private void Refresh(bool shouldRefresh)
        {

            if (shouldRefresh)
            {
                if (this._spareDetailsView != null)
                {
                    this._spareDetailsView.IsVisible = false;
                }

                if (this._sparesList != null)
                {
                    this._sparesList.RefreshList();
                }
            }
        }

        /// <summary>
        /// The list is created only once. Later vessel changes reach it through
        /// ApplyFilterActionAsync, which sets VesselId and SelectedVessel on the existing instance.
        /// </summary>
        private void InitSparesDetailsList()
        {
            if (this._sparesList == null)
            {
                this.SparesList = new MoveSparesCollectionViewModel(this.NavigationContext, this.ID, this._selectedVessel)
                {
                    VesselId = this._selectedVessel?.Identifier
                };
                this.SparesList.OnSelectedItemsChange += SelectedItemsChanged;
            }
        }

        /// <summary>
        /// Subscribed to the spares list's OnSelectedItemsChange.
        /// </summary>
        private void SelectedItemsChanged(List<MoveSpareSearchResponseViewModel> selectedItems)
        {
            if (this.SpareDetailsView != null)
            {
                this.SpareDetailsView.IsEnabled = this.SparesList.Where(spare => spare.IsSelected)?.Count() == 1;
            }

            // Hides details when more than one item is selected. An empty selection leaves the
            // current visibility as it is.
            if (selectedItems != null && selectedItems.Any() && selectedItems.Count() != 1)
            {
                this.SpareDetailsView.IsVisible = false;
            }

            if (this.SparesList != null)
            {
                this.RaiseCommandChanges();
                // Sends the first selected spare, converted for SearchSparePartResponseViewModel
                // listeners, or null when nothing is selected. The NavigationContext.ID tag limits
                // delivery to listeners in the same context.
                Messenger.Default.Send(new SelectionMessage<SearchSparePartResponseViewModel>(this.TransformSelectedSpare(this.SparesList.FirstOrDefault(x => x.IsSelected))
                , this.NavigationContext.ID));
            }
            else
            {
                Messenger.Default.Send(new SelectionMessage<SearchSparePartResponseViewModel>(null, this.NavigationContext.ID));
            }
        }

        /// <summary>
        /// Maps a move-spare row onto a SearchSparePartResponse, and some fields change name on the
        /// way: MakerReference becomes MakerReferenceNumber, VivName becomes VesselInventoryName,
        /// and MeasurementUnitId becomes MeasurementUnit. A null row gives null.
        /// </summary>
        private SearchSparePartResponseViewModel TransformSelectedSpare(MoveSpareSearchResponseViewModel spare)
        {
            SearchSparePartResponseViewModel searchSparePart = null;
            if (spare != null)
            {
                searchSparePart = new SearchSparePartResponseViewModel(new Contracts.Custom.PlannedMaintenance.SearchSparePartResponse()
                {
                    ComponentName = spare.ComponentName,
                    DrawingPosition = spare.DrawingPosition,
                    IsCertificateRequired = spare.IsCertificateRequired,
                    IsCritical = spare.IsCritical,
                    IsDangerousGoods = spare.IsDangerousGoods,
                    MakerReferenceNumber = spare.MakerReference,
                    MappedComponentsCount = spare.MappedComponentCount,
                    PtrId = spare.PtrId,
                    PlateSheetNumber = spare.PlateSheetNumber,
                    VesselInventoryName = spare.VivName,
                    MeasurementUnit = spare.MeasurementUnitId,
                    VivId = spare.VivId,
                },
                this.NavigationContext);
            }

            return searchSparePart;
        }

        /// <summary>
        /// The order matters. The node is expanded first, then the list is reloaded for the new
        /// group, and the message is set last so it reflects that same group.
        /// </summary>
        private void OnSelectedGroupChanged()
        {
            this.ExpandSelectedLocation();
            this.RefreshSparesList();
            this.SetNoItemsFoundMessage();
        }

        /// <summary>
        /// A group with a PltId loads spares for its PltId, PigId and location name. Any other
        /// group, or no selection, clears the list. Nothing happens until InitSparesDetailsList has
        /// created the list.
        /// </summary>
        private void RefreshSparesList()
        {
            if (this._sparesList != null)
            {
                if (this._selectedLocationGroup != null && !string.IsNullOrWhiteSpace(this._selectedLocationGroup.PltId))
                {
                    this._sparesList.RefreshList(this._selectedLocationGroup.PltId, this._selectedLocationGroup.PigId, this._selectedLocationGroup.Entity.LocationName);
                }
                else
                {
                    this._sparesList.ResetList();
                }
            }
        }

        private void ExpandSelectedLocation()
        {
            // A group without a PltId is a node that gets opened instead of loading spares, so
            // selecting it expands it. Nodes that are already expanded are left alone.
            if (this._selectedLocationGroup != null && string.IsNullOrWhiteSpace(this._selectedLocationGroup.PltId) && !this._selectedLocationGroup.IsExpanded)
            {
                this._selectedLocationGroup.IsExpanded = true;
            }
        }

        private void OnSelectedVesselChanged()
        {
            if (this.SpareDetailsView != null)
            {
                this.SpareDetailsView.SelectedVessel = this._selectedVessel;
            }
        }

        private void InitSparesDetailsView()
        {
            // The details view starts hidden with no shared object. OnSelectedVesselChanged and
            // the selection handlers then change its vessel, enabled state and visibility.
            if (this._spareDetailsView == null)
                this.SpareDetailsView = new SparesDetailsViewModel(this.NavigationContext, isDetailVisible: false, sharedObject: null);
        }

        private async Task GetVesselPosition(CancellationToken token)
        {
            // Busy is added before the try and removed in finally, so the busy count stays
            // balanced even on cancellation.
            this.AddIsBusy();

            VesselPosition nextPosition = null;
            // The old position is cleaned up and cleared before the fetch, so the view never shows
            // a position that belongs to a previous vessel.
            if (this.VesselNextPosition != null)
            {
                this.VesselNextPosition.Cleanup();
                this.VesselNextPosition = null;
            }

            try
            {
                if (this.SelectedVessel != null && !string.IsNullOrWhiteSpace(this.SelectedVessel.Identifier))
                {
                    // Of all positions returned for the one identifier, it keeps the one with the
                    // earliest DateOfArrival. An empty result gives null.
                    nextPosition = (await this.VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new[] { this.SelectedVessel.Identifier }, token)).OrderBy(x => x.DateOfArrival).FirstOrDefault();
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
            // Fallback order: a fetched position is used if there is one. Otherwise, when a vessel
            // is selected, a placeholder is built from its identifier and display text; this also
            // covers a cancelled fetch and a blank identifier. With no vessel the result is null.
            this.VesselNextPosition = (nextPosition != null) ? new VesselPostionViewModel(nextPosition, this.NavigationContext) : (this.SelectedVessel != null ? new VesselPostionViewModel(this.NavigationContext, this.SelectedVessel.Identifier, this.SelectedVessel.DisplayText) : null);
        }

        private void ExtractParameters(object parameter)
        {
            // Only UserMenuItem parameters replace the vessel; any other parameter keeps the
            // current one.
            if (parameter is UserMenuItem)
            {
                this.SelectedVessel = parameter as UserMenuItem;
                this._vesselId = this._selectedVessel?.Identifier;
            }
        }

        /// <summary>
        /// A fresh start parameter wraps the current vessel, but it only reaches the filter when
        /// the filter is first built.
        /// </summary>
        private void InitialiseSideFilter()
        {
            PlannedMaintenanceStartParameter parameter = new PlannedMaintenanceStartParameter();
            parameter.SetUserMenuItem(this._selectedVessel);

            if (this.SideFilterView == null)
            {
                this.SideFilterView = new SideFilterViewModel(parameter, this.NavigationContext, this.ID, false, false, false);
                this.SideFilterView.ApplyFilterAction += ApplyFilterAction;
            }

            // With no vessel chosen, the vessel picker opens unless this is a vessel view, which
            // prompts the user to choose one.
            if (this._selectedVessel == null)
            {
                this.SideFilterView.IsVesselsOpen = !this.IsVesselView;
            }
        }

        private void ApplyFilterAction(PlannedMaintenanceStartParameter parameter)
        {
            // Runs the async work without awaiting it, because the filter action is a plain void
            // callback.
            Task _ = ApplyFilterActionAsync();
        }

        /// <summary>
        /// Does nothing until the filter and its vessel list exist. It closes the picker and takes
        /// the vessel from the filter's MenuItem. It then clears the list's search and rows so no
        /// spares from the previous vessel remain, and reloads the vessel data.
        /// </summary>
        private async Task ApplyFilterActionAsync()
        {
            if (this.SideFilterView != null && this.SideFilterView.Vessels != null)
            {
                this.SideFilterView.IsVesselsOpen = false;
                if (this.SideFilterView.Filter != null)
                {
                    this.SelectedVessel = this.SideFilterView.Filter.MenuItem;
                    this._vesselId = this._selectedVessel?.Identifier;
                }

                if (this._sparesList != null)
                {
                    this._sparesList.VesselId = this._selectedVessel?.Identifier;
                    this._sparesList.SelectedVessel = this._selectedVessel;
                    this._sparesList.ClearSearch();
                    this._sparesList.ResetList();
                }

                await GetVesselDataAsync();
            }
        }

        private async Task GetVesselDataAsync()
        {
            // Replaces the current token before starting, and both parallel loads below share the
            // new one.
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();

            await Task.WhenAll(GetVesselHeaderDetail(token), GetVesselPosition(token));
            // Reads the current token again after the awaits instead of reusing token. The tree
            // runs after the header because it takes the root node's name from the loaded vessel
            // details.
            await GetLocationGroupTree(this.GetCurrentCancellationToken());
        }

        private async Task GetVesselHeaderDetail(CancellationToken cancelToken)
        {
            // The header view model is created once and reused, with only its VesselId changing
            // between loads.
            if (this.VesselHeaderDetail == null)
            {
                this.VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);
            }

            // _vesselId is set from the navigation parameter and from a vessel picked in the
            // filter.
            this.VesselHeaderDetail.VesselId = this._vesselId;
            this.AddIsBusy();
            await this.VesselHeaderDetail.RefreshDetail();
            this.RemoveIsBusy();

            // Change VesselId to VesselName in VesselMenuItem 
            if (this.SelectedVessel != null && this.VesselHeaderDetail != null && this.VesselHeaderDetail.VesselDetail != null)
            {
                this.SelectedVessel.DisplayText = this.VesselHeaderDetail.VesselDetail.Name;
            }
        }

        /// <summary>
        /// On cancellation it returns before touching LocationGroups. A null or empty result also
        /// leaves the previous tree in place.
        /// </summary>
        private async Task GetLocationGroupTree(CancellationToken token)
        {
            this.AddIsBusy();

            List<Contracts.Custom.PlannedMaintenance.LocationGroupTree> locationGroups = null;
            try
            {
                if (this._selectedVessel != null)
                {
                    locationGroups = await this.VMService.DataService.SSMarinePMSInventoryAPI.GetLocationTreeForVessel(this._selectedVessel.Identifier, token);
                }
            }
            catch (OperationCanceledException)
            {
                return;
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (locationGroups != null && locationGroups.Any())
            {
                // Wraps all returned groups under one root node named after the vessel. The name
                // is null if the header details have not loaded.
                this.LocationGroups = new SpecialisedObservableCollection<LocationGroupTreeViewModel>(this.NavigationContext)
                {
                    new LocationGroupTreeViewModel(new Contracts.Custom.PlannedMaintenance.LocationGroupTree()
                    {
                        GroupDescription = this._vesselHeaderDetail != null && this.VesselHeaderDetail.VesselDetail != null ? this._vesselHeaderDetail.VesselDetail.Name : null,
                        SubGroups = locationGroups
                    },
                    this.NavigationContext)
                    {
                        // The root starts expanded so its first-level groups show at once.
                        IsExpanded = true
                    }
                };
            }
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// The message registration is removed first so no Refresh(bool) call reaches a
        /// half-cleaned instance. Fields are cleared directly, bypassing Set, so no property-change
        /// notifications are raised.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, ID, Refresh);

            if (this._selectedVessel != null)
            {
                // The selected vessel is only dropped, not cleaned up, unlike the child view
                // models below.
                this._selectedVessel = null;
            }

            if (this._sideFilterView != null)
            {
                this._sideFilterView.Cleanup();
                this._sideFilterView = null;
            }

            if (this._vesselHeaderDetail != null)
            {
                this._vesselHeaderDetail.Cleanup();
                this._vesselHeaderDetail = null;
            }

            if (this._vesselNextPosition != null)
            {
                this._vesselNextPosition.Cleanup();
                this._vesselNextPosition = null;
            }

            if (this._spareDetailsView != null)
            {
                this._spareDetailsView.Cleanup();
                this._spareDetailsView = null;
            }

            if (this._locationGroups != null)
            {
                this._locationGroups.Cleanup();
                this._locationGroups = null;
            }

            if (this._selectedLocationGroup != null)
            {
                this._selectedLocationGroup.Cleanup();
                this._selectedLocationGroup = null;
            }

            if (this._sparesList != null)
            {
                this._sparesList.Cleanup();
                this._sparesList = null;
            }

            // The base cleanup runs last, after every child has been released.
            base.Cleanup();
        }
        #endregion
    }
}
