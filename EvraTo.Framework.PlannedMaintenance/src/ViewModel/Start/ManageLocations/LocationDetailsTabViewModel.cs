/*
 * Drives a details tab that lists a vessel's unmapped inventory locations next to a
 * mapped-locations collection and a mapped-spares detail view model. Refresh resolves the vessel
 * id, awaits the unmapped-location load, then creates or updates the child view models and
 * refreshes the mapped list. The map and delete commands act on the current selection in
 * UnmappedLocations. A successful delete sends a bool on the _parentId token, which this instance
 * also receives through RefreshDetails, so both lists reload. Cleanup unregisters that handler and
 * tears down every child.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using VesselPreviewViewModel = EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ManageLocations
{
    public class LocationDetailsTabViewModel : TabItemViewModel
    {
        #region private properties

        /// <summary>
        /// _vesselId is assigned only in Refresh, so RefreshDetails and the commands use whatever
        /// vessel the last Refresh resolved. _parentId is the constructor id, used as the messenger
        /// token and passed on to navigation and the mapped collection.
        /// </summary>
        private string _vesselId, _parentId;

        private VesselPreviewViewModel _vesselHeaderDetail;

        private SpecialisedObservableCollection<VesselInventoryLocationDetailViewModel> _unmappedLocations;

        private InventoryLocationCollectionViewModel _mappedLocations;
        private List<global::EvraTo.Framework.Common.ViewModel.Menu.MenuItem> _contextMenu;

        private LocationMappedSparesDetailViewModel _locationMappedSparesDetail;

        /// <summary>
        /// Recomputed after each unmapped load; the property has no setter, so its change is raised
        /// by hand in GetUnmappedLocations.
        /// </summary>
        private bool _isUnmappedLocationsAvailable;
        
        #endregion

        public SpecialisedObservableCollection<VesselInventoryLocationDetailViewModel> UnmappedLocations
        {
            get => _unmappedLocations;
            set => Set(()=>UnmappedLocations, ref _unmappedLocations, value);
        }

        public InventoryLocationCollectionViewModel MappedLocations
        {
            get => _mappedLocations;
            set => Set(()=>MappedLocations, ref _mappedLocations, value);
        }

        /// <summary>
        /// Built once in the constructor and set to null by Cleanup.
        /// </summary>
        public List<global::EvraTo.Framework.Common.ViewModel.Menu.MenuItem> ContextMenu => _contextMenu;

        public LocationMappedSparesDetailViewModel LocationMappedSparesDetail
        {
            get => _locationMappedSparesDetail;
            set => Set(()=> LocationMappedSparesDetail, ref _locationMappedSparesDetail, value);
        }

        public bool IsUnmappedLocationsAvailable => _isUnmappedLocationsAvailable;

        #region Commands

        private RelayCommand _mapLocationCommand;

        public RelayCommand MapLocationCommand
        {
            get
            {
                // Created on first access and cached; RaiseCommandChanges re-queries
                // CanMapLocation whenever the unmapped selection changes.
                return _mapLocationCommand ?? (_mapLocationCommand = new RelayCommand(MapLocation,
                           CanMapLocation));
            }
        }

        private RelayCommand _deleteLocationCommand;

        public RelayCommand DeleteLocationCommand
        {
            get
            {
                return _deleteLocationCommand ?? (_deleteLocationCommand = new RelayCommand(DeleteLocations,
                           CanDeleteLocations));
            }
        }


        #endregion


        public LocationDetailsTabViewModel(INavigationContext context, VesselPreviewViewModel vesselHeaderDetail, string id) : base(
            context, "DETAILS")
        {
            _vesselHeaderDetail = vesselHeaderDetail;
            _parentId = id;
            // Registers for bool messages on the _parentId token, the same token
            // DelateLocationsAsync sends on, so a successful delete reloads this tab.
            Messenger.Default.Register<bool>(this, _parentId,RefreshDetails);
            // Reading MapLocationCommand inside the menu builder creates and caches that command
            // here.
            _contextMenu = InitialiseContextmenu();
        }

        /// <summary>
        /// Parameterless constructor for the designer; sample data is filled only when
        /// IsInDesignMode is true.
        /// </summary>
        public LocationDetailsTabViewModel() : base(navigationContext: NavigationContext.DesignContext(), title: "DETAILS")
        {
            if (IsInDesignMode)
            {
                SpecialisedObservableCollection<VesselInventoryLocationDetailViewModel> temp = new();
                temp.Add(new VesselInventoryLocationDetailViewModel(new VesselInventoryLocationDetail()
                {
                    Name = "Forward Store",
                    PigId = "PG898898867",
                    TotalMappedSpares = 1,
                }, NavigationContext.DesignContext()));
                UnmappedLocations = temp;

                MappedLocations = new InventoryLocationCollectionViewModel();
            }
        }

        #region Methods

        private  List<global::EvraTo.Framework.Common.ViewModel.Menu.MenuItem> InitialiseContextmenu()
        {
            return new List<global::EvraTo.Framework.Common.ViewModel.Menu.MenuItem>
            {
                new()
                {
                    Command = MapLocationCommand,
                    Label = Constant.MapLocationLabel,
                    Icon = Constant.IconLinkGeometry
                }
            };
        }
        
        private bool CanMapLocation()
        {
            // False before the first load, while UnmappedLocations is still null; otherwise true
            // only when both the count and the SelectedItems list show at least one selected
            // location.
            return UnmappedLocations is not null && UnmappedLocations.SelectedItemCount > 0 && UnmappedLocations.SelectedItems is not null && UnmappedLocations.SelectedItems.Any();
        }
        
        private void MapLocation()
        {
            // Rechecked because Execute can be called without a prior CanExecute query.
            if (CanMapLocation())
            {
                // Passes a copied list of the selected view models; the vessel name is null when
                // no header detail was supplied.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateMapInventoryLocation(NavigationContext,
                    _vesselId, _vesselHeaderDetail?.Name, _parentId, UnmappedLocations.SelectedItems.ToList());
            }
        }

        private void DeleteLocations()
        {
            if (CanDeleteLocations())
            {
                // The callback receives a nullable bool, and only an explicit true starts the
                // delete, which runs without being awaited.
                VMService.DialogService.Confirm("Do you want to delete unmapped location?",
                    obj =>
                    {
                        if (obj.HasValue && obj.Value)
                        {
                            _ = DelateLocationsAsync();
                        }
                    });
            }
        }

        private async Task DelateLocationsAsync()
        {
            AddIsBusy();
            // Releases the current token before creating a new one for this request.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            // Starts as a new response, so after a cancellation the success check below reads this
            // object instead of a service result.
            UpdateResponse<bool> response = new();

            // Ids are copied before the await, so later selection changes do not alter the
            // request.
            List<string> locationIds = UnmappedLocations.SelectedItems.Select(x => x.PltId).ToList();
            try
            {
                DeleteLocationsRequest request = new()
                {
                    VesselId = _vesselId,
                    LocationIds = locationIds
                };
                response = await VMService.DataService.VesselServiceCoreAPI.DeleteLocations(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Only a successful response shows the message and triggers a reload; any other
            // outcome leaves the lists unchanged.
            if (response is not null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Info, "All selected locations have been deleted.");
                // Received by RefreshDetails in this instance, which reloads both lists.
                Messenger.Default.Send(true, _parentId);
            }
            
            
        }

        private bool CanDeleteLocations()
        {
            return UnmappedLocations is not null && UnmappedLocations.SelectedItemCount > 0 && UnmappedLocations.SelectedItems is not null && UnmappedLocations.SelectedItems.Any();
        }
        
        /// <summary>
        /// Obtains the vessel's unmapped inventory locations.
        /// </summary>
        private async Task GetUnmappedLocations(CancellationToken cancelToken)
        {
            // Stays null if the call is cancelled, which leaves the list cleared and empty.
            List<VesselInventoryLocationDetail> locations=null;
            AddIsBusy();
            try
            {
                locations = await VMService.DataService.SSMarinePMSInventoryAPI.GetUnmappedInventoryLocations(_vesselId, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Created on the first load only, so the selection handler is attached once; Cleanup
            // detaches it.
            if (UnmappedLocations is null)
            {
                UnmappedLocations = new SpecialisedObservableCollection<VesselInventoryLocationDetailViewModel>(NavigationContext);
                UnmappedLocations.OnSelectedItemsChanged += RaiseCommandChanges;
            }
            // Existing item view models are cleaned up before being removed.
            UnmappedLocations.CleanupItems();
            UnmappedLocations.Clear();
            if (locations is not null && locations.Any())
            {
                UnmappedLocations.AddRange(locations.Select(x =>new VesselInventoryLocationDetailViewModel(x, NavigationContext)).ToList());
            }

            // For example, three returned locations give true; a cancelled or empty load gives 0
            // items and false.
            _isUnmappedLocationsAvailable = UnmappedLocations.ItemsCount > 0;
            RaisePropertyChanged(() => IsUnmappedLocationsAvailable);
            // Broadcasts on a fixed token, apart from _parentId, so listeners on that token can
            // update location counts.
            Messenger.Default.Send(true, "RefreshManageLocationCountToken");
        }

        private void RefreshDetails(bool isSuccess)
        {
            // The isSuccess value is ignored; any message triggers a reload.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = GetCurrentCancellationToken();
           // Not awaited, so the mapped-list refresh below runs while unmapped locations are still
           // loading.
           _ = GetUnmappedLocations(cancelToken);

            if (MappedLocations is null)
            {
                // Created here as well, in case a message arrives before Refresh has built the
                // collection.
                MappedLocations = new InventoryLocationCollectionViewModel(NavigationContext,_parentId);
            }
            MappedLocations.VesselId = _vesselId;
            MappedLocations.Refresh();
        }

        /// <summary>
        /// Subscribed to selection changes so both commands re-evaluate their CanExecute.
        /// </summary>
        public void RaiseCommandChanges()
        {
            if (MapLocationCommand is not null)
            {
                MapLocationCommand.RaiseCanExecuteChanged();
            }

            if (DeleteLocationCommand is not null)
            {
                DeleteLocationCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region Interface implementation

        /// <summary>
        /// The parameter is read as the vessel id; a non-string value gives null. In vessel view, a
        /// non-blank id from the module's vessel details replaces it.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            _vesselId = parameter as string;
            if (IsVesselView)
            {
                if (VMService.ModuleService.VesselDetails is not null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    _vesselId = VMService.ModuleService.VesselDetails.VesselId;
                }
            }
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = GetCurrentCancellationToken();
            // Awaited so IsUnmappedLocationsAvailable is settled before the child view models are
            // prepared.
            await GetUnmappedLocations(cancelToken);

            if (LocationMappedSparesDetail is null)
            {
                LocationMappedSparesDetail = new LocationMappedSparesDetailViewModel(NavigationContext, false);
            }

            if (MappedLocations is null)
            {
                MappedLocations = new InventoryLocationCollectionViewModel(NavigationContext, _parentId);
            }
            // The chained assignment gives both children the same vessel id.
            LocationMappedSparesDetail.VesselId = MappedLocations.VesselId = _vesselId;
            if (_vesselHeaderDetail is not null && !string.IsNullOrWhiteSpace(_vesselHeaderDetail.Name))
            {
                // The name is copied only when the header has a non-blank one; otherwise the
                // previous value stays.
                MappedLocations.VesselName = _vesselHeaderDetail.Name;
            }

            MappedLocations.Refresh();
        }

        public override void Cleanup()
        {
            // Must use the same token and handler as the registration for the unregister to match
            // it.
            Messenger.Default.Unregister<bool>(this, _parentId,RefreshDetails);
            if (_unmappedLocations is not null)
            {
                // Detached before cleanup so the collection no longer holds a reference to this
                // tab.
                _unmappedLocations.OnSelectedItemsChanged -= RaiseCommandChanges;
                _unmappedLocations.Cleanup();
                _unmappedLocations = null;
            }
            if (_contextMenu is not null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }

            if (_mappedLocations is not null)
            {
                _mappedLocations.Cleanup();
                _mappedLocations = null;
            }

            if (_locationMappedSparesDetail is not null)
            {
                _locationMappedSparesDetail.Cleanup();
                _locationMappedSparesDetail = null;
            }

            if (_vesselHeaderDetail is not null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            // Clearing the cached commands means a later getter call would build new ones.
            _mapLocationCommand = null;
            _deleteLocationCommand = null;

            base.Cleanup();
        }

        #endregion

    }
}
