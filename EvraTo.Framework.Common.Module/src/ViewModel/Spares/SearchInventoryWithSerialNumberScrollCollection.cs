using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.BaseContracts;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Spares
{
    /// <summary>
    ///     Inventory search collection for accessing the inventory part
    /// </summary>
    public partial class SearchInventoryWithSerialNumberScrollCollection : BaseScrollCollection<SearchPartResponseViewModel>
    {
        /// <summary>
        ///     The raise command changed
        /// </summary>
        public Action RaiseCommandChanged;

        /// <summary>
        ///     The on part added
        /// </summary>
        public Action OnPartAdded;

        /// <summary>
        ///     The added parts
        /// </summary>
        private List<SearchPartResponseViewModel> _addedParts;

        /// <summary>
        ///     The parent identifier
        /// </summary>
        private string _parentId;

        /// <summary>
        ///     The vessel identifier
        /// </summary>
        private string _vesselId;

        /// <summary>
        ///     The source identifier
        /// </summary>
        private string _sourceId;

        /// <summary>
        ///     The source type identifier
        /// </summary>
        private string _sourceTypeId;

        /// <summary>
        ///     The selected component identifier
        /// </summary>
        private string _selectedComponentId;

        /// <summary>
        ///     The part name
        /// </summary>
        private string _partName;

        /// <summary>
        ///     The maker reference
        /// </summary>
        private string _makerReference;

        /// <summary>
        ///     The drawing position
        /// </summary>
        private string _drawingPosition;

        /// <summary>
        ///     The is all selected
        /// </summary>
        private bool _isAllSelected;

        /// <summary>
        ///     The plate sheet no
        /// </summary>
        private string _plateSheetNo;

        /// <summary>
        ///     The top system area identifier
        /// </summary>
        private string _topSystemAreaId;

        /// <summary>
        ///     The component identifier
        /// </summary>
        private string _componentId;

        /// <summary>
        ///     The system area identifier
        /// </summary>
        private string _systemAreaId;

        /// <summary>
        ///     The serial number
        /// </summary>
        private string _serialNumber;

        /// <summary>
        /// The location lookup
        /// </summary>
        private LocationLookupControlViewModel _locationLookup;

        /// <summary>
        /// The location identifier
        /// </summary>
        private string _locationId;

        /// <summary>
        ///     The search command
        /// </summary>
        private RelayCommand _searchCommand;

        /// <summary>
        ///     The clear command
        /// </summary>
        private RelayCommand _clearCommand;

        /// <summary>
        ///     The add parts command
        /// </summary>
        private RelayCommand _addPartsCommand;

        /// <summary>
        ///     Gets the search criteria for part name.
        /// </summary>
        public string PartName { get { return _partName; } set { _partName = value; } }

        /// <summary>
        ///     Gets the search criteria for maker reference.
        /// </summary>
        public string MakerReference { get { return _makerReference; } set { _makerReference = value; } }

        /// <summary>
        ///     Gets the search criteria for drawing position.
        /// </summary>
        public string DrawingPosition { get { return _drawingPosition; } set { _drawingPosition = value; } }

        /// <summary>
        /// Gets a value indicating whether this instance is all selected.
        /// </summary>
        public bool IsAllSelected => _isAllSelected;

        /// <summary>
        /// Gets the plate sheet no.
        /// </summary>
        public string PlateSheetNo { get { return _plateSheetNo; } set { _plateSheetNo = value; } }

        /// <summary>
        ///     Gets the search criteria for spare part.
        /// </summary>
        public bool IsSparePart => _isSparePart;

        /// <summary>
        /// Gets the top system area unique identifier.
        /// </summary>
        public string TopSystemAreaId { get { return _topSystemAreaId; } set { _topSystemAreaId = value; } }

        /// <summary>
        /// Gets the component unique identifier.
        /// </summary>
        public string ComponentId { get { return _componentId; } set { _componentId = value; } }

        /// <summary>
        /// Gets the system area unique identifier.
        /// </summary>
        public string SystemAreaId { get { return _systemAreaId; } set { _systemAreaId = value; } }

        /// <summary>
        /// Gets the serial number.
        /// </summary>
        public string SerialNumber => _serialNumber;

        /// <summary>
        /// Gets the location lookup.
        /// </summary>
        public LocationLookupControlViewModel LocationLookup => _locationLookup;

        /// <summary>
        ///     Gets the search criteria for source location.
        /// </summary>
        public string LocationId { get { return _locationId; } set { _locationId = value; } }

        /// <summary>
        ///     Gets the search part command.
        /// </summary>
        public RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new RelayCommand(SearchParts, CanSearchParts));

        /// <summary>
        ///     Gets the clear search filters command.
        /// </summary>
        public RelayCommand ClearCommand => _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearchFilters));

        /// <summary>
        ///     Gets the add parts command.
        /// </summary>
        public RelayCommand AddPartsCommand => _addPartsCommand ??
    (_addPartsCommand = new RelayCommand(AddParts, CanAddParts));

        /// <summary>
        ///     Gets a value indicating whether this instance is spare part.
        /// </summary>
        private bool _isSparePart = true;

        /// <summary>
        ///     Initializes a new instance of the <see cref="SearchInventoryWithSerialNumberScrollCollection" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="addedPartParameters">The added part parameters.</param>
        public SearchInventoryWithSerialNumberScrollCollection(INavigationContext context, PMSNavigationParameter addedPartParameters) : base(context, false)
        {
            if (addedPartParameters != null)
            {
                _vesselId = addedPartParameters.VesselId;
                _parentId = addedPartParameters.ParentId;
                _componentId = addedPartParameters.ComponentId;
                // The component id is kept separately as the target for linking, so it does not
                // change if the search component filter changes.
                _selectedComponentId = addedPartParameters.ComponentId;
                _sourceId = addedPartParameters.SourceId;
                _sourceTypeId = addedPartParameters.SourceTypeId;
                // The list passed in is used only when it is exactly this list type; otherwise no
                // parts are locked or filtered out.
                _addedParts = addedPartParameters.SparesList as List<SearchPartResponseViewModel>;
            }

            // The lookup is built after the vessel id is set, because it is created for that
            // vessel.
            InitialiseLocationLookup();
        }

        /// <summary>
        /// Parameterless constructor uses a design-time context; no vessel or lookup is set up.
        /// </summary>
        public SearchInventoryWithSerialNumberScrollCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
        }

        /// <summary>
        /// Gets the items from back end service.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        protected override async Task<ScrollResult<List<SearchPartResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // The result stays null when the call is cancelled, so an empty page is returned
            // instead of rethrowing.
            EvraTo.DataServices.Shared.PagedResponse<List<SearchPartResponse>> result = null;
            SearchPartRequest searchRequest = new SearchPartRequest
            {
                PartName = PartName,
                MakerReferenceNumber = MakerReference,
                DrawingPosition = DrawingPosition,
                VesselId = _vesselId,
                ComponentId = ComponentId,
                SourceId = _sourceId,
                SourceTypeId = _sourceTypeId,
                TopSystemAreaId = TopSystemAreaId,
                PgrId = SystemAreaId,
                LocationId = LocationId,
                SerialNumber = SerialNumber,
            };

            // The page number and size come from the scroll base; without a paged request the
            // service defaults apply.
            if (searchRequest != null && request != null)
            {
                searchRequest.PageNumber = request.PageNumber;
                searchRequest.PageSize = request.PageSize;
            }

            AddIsBusy();
            try
            {
                // Busy is counted around the call and removed in finally, so a cancelled search
                // does not leave the screen busy.
                result = await VMService.DataService.VesselPMSService.SearchSparePartWithSerialNumber(searchRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Result != null)
            {
                // Each row is wired to OnSelectedPartChanged so the all-selected flag and the
                // command states follow manual ticks.
                var data = result.Result.Select(x => new SearchPartResponseViewModel(x, NavigationContext)).ToList();
                data.ForEach(x => x.SelectionChanged += OnSelectedPartChanged);

                if (_addedParts != null && _addedParts.Any())
                {
                    foreach (var item in _addedParts)
                    {
                        // A loaded row counts as already added when the inventory id matches and
                        // either the serial id matches (only when the added part has one) or the
                        // part id matches. The same rule is used when filtering in AddPartsAsync,
                        // so both places must change together.
                        data
                            .Where(y => y.VesselInventoryId == item.VesselInventoryId &&
                                        ((!string.IsNullOrWhiteSpace(item.SsnId) && y.SsnId == item.SsnId) || y.PilId == item.PilId))
                            .ToList()
                            .ForEach(x =>
                            {
                                // Already added rows are shown selected but locked, so select-all
                                // and the add step skip them.
                                x.IsPartSelectable = false;
                                x.IsSelected = true;
                            });
                    }
                }

                // Paging totals are passed through from the service response unchanged.
                return new ScrollResult<List<SearchPartResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<SearchPartResponseViewModel>>.EmptyResult();
        }

        #region Methods

        /// <summary>
        /// Initialises the location lookup.
        /// </summary>
        private void InitialiseLocationLookup()
        {
            // Built only once; Cleanup sets it to null.
            if (_locationLookup == null)
            {
                _locationLookup = new LocationLookupControlViewModel(NavigationContext, _vesselId, OnSelectedLocationChanged);
            }
        }

        /// <summary>
        /// Called when [selected location changed].
        /// </summary>
        /// <param name="selectedLocation">The selected location.</param>
        private void OnSelectedLocationChanged(BaseScrollItem<Lookup> selectedLocation)
        {
            // The location is reset before reading the new value, so clearing the lookup removes
            // the filter.
            _locationId = null;
            if (selectedLocation != null && selectedLocation.Entity != null)
            {
                _locationId = selectedLocation.Entity.Identifier;
            }

            // Location affects whether search is allowed, so the command states are refreshed.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Commands that were never created are skipped so none are built just to notify them.
            if (_addPartsCommand != null) AddPartsCommand.RaiseCanExecuteChanged();
            if (_searchCommand != null) SearchCommand.RaiseCanExecuteChanged();
            if (RaiseCommandChanged != null) RaiseCommandChanged();
        }

        private void SearchParts()
        {
            this.Refresh();
        }

        private void ClearSearchFilters()
        {
            PartName = null;
            MakerReference = null;
            DrawingPosition = null;
            PlateSheetNo = null;
            LocationId = null;
        }

        private async void AddParts()
        {
            await AddPartsAsync();
        }

        /// <summary>
        ///     Adds the selected parts to list.
        /// </summary>
        private async Task AddPartsAsync()
        {
            List<SearchPartResponseViewModel> selectedItems = new List<SearchPartResponseViewModel>();
            // Only selectable rows are taken; rows locked in GetItems are already on the calling
            // screen.
            selectedItems.AddRange(Items.Where(x => x.IsSelected && x.IsPartSelectable).ToList());
            if (_addedParts != null && _addedParts.Any() && selectedItems != null && selectedItems.Any())
            {
                // Selection is filtered again against the parts passed in, so a locked row that
                // slipped through is never linked or reported twice.
                selectedItems.RemoveAll(x => _addedParts.Exists(y => y.VesselInventoryId == x.VesselInventoryId &&
                                        ((!string.IsNullOrWhiteSpace(y.SsnId) && y.SsnId == x.SsnId) || y.PilId == x.PilId)));
            }

            // The link to the equipment item is awaited before the message is sent, so the calling
            // screen receives the parts after the mapping call has finished or was cancelled. A
            // cancelled or failed link still reports the parts.
            await MapComponentToExistingInventory(selectedItems);

            // The message is addressed by the parent id token, so only the screen registered with
            // that token receives it; the sender id is empty when there is no navigation context.
            Messenger.Default.Send(new EntityChangedMessage<List<SearchPartResponseViewModel>>(selectedItems, ChangeTypes.Searched, NavigationContext != null ? NavigationContext.ID : string.Empty), _parentId);

            if (OnPartAdded != null)
            {
                OnPartAdded();
            }
        }

        /// <summary>
        /// Maps the component to existing inventory.
        /// </summary>
        private async Task MapComponentToExistingInventory(List<SearchPartResponseViewModel> partsList)
        {
            List<MapSpareComponent> request = new List<MapSpareComponent>();
            request.AddRange(partsList.Select(x => new MapSpareComponent
            {
                VesselInventoryId = x.VesselInventoryId,
                ComponentId = _selectedComponentId
            }));

            // Nothing is sent when no parts are left after filtering or when no component id was
            // passed in; in that case the parts are still reported back without being linked.
            if (request != null && request.Any() && !string.IsNullOrWhiteSpace(_selectedComponentId))
            {
                AddIsBusy();
                // Any running operation on the shared cancellation token is cancelled first, so
                // only this mapping call holds the current token.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                try
                {
                    // Cancellation is swallowed, and the busy count is always released in the
                    // finally block.
                    var response = await VMService.DataService.VesselServiceCoreAPI.MapSpareComponent(request, false, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Determines whether this instance [can add parts].
        /// </summary>
        private bool CanAddParts()
        {
            // Counts locked rows as well, so Add can be enabled while every selected row is
            // already added; the add step then reports an empty list.
            return Items != null && Items.Any(x => x.IsSelected);
        }

        /// <summary>
        /// Determines whether this instance [can search parts].
        /// </summary>
        private bool CanSearchParts()
        {
            // Search needs at least one of the text filters or a storage location. Serial number
            // and the area or component ids alone do not enable it.
            return !(string.IsNullOrWhiteSpace(PartName) && string.IsNullOrWhiteSpace(MakerReference) && string.IsNullOrWhiteSpace(DrawingPosition) && string.IsNullOrWhiteSpace(PlateSheetNo)) ||
                    !string.IsNullOrWhiteSpace(LocationId);
        }

        /// <summary>
        /// Selects all parts.
        /// </summary>
        private void SelectAllParts()
        {
            if (Items != null && Items.Any())
            {
                if (IsAllSelected)
                {
                    // Selecting all only ticks unlocked rows, while clearing unticks every row
                    // including locked ones.
                    Items.Where(y => y.IsPartSelectable).ToList().ForEach(x => x.IsSelected = true);
                }
                else
                {
                    Items.ToList().ForEach(x => x.IsSelected = false);
                }
            }

            // Commands are refreshed after a bulk change so Add reflects the new selection.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Called when [selected part changed].
        /// </summary>
        private void OnSelectedPartChanged()
        {
            // All-selected is true when no selectable item is left unselected; the inner count
            // test makes it false whenever every loaded item is locked, so the box does not show
            // checked for a page of only locked parts.
            _isAllSelected = !Items.Where(x => !x.IsSelected && x.IsPartSelectable || Items.Count() == Items.Where(y => !y.IsPartSelectable).Count()).Any();
            RaisePropertyChanged(() => IsAllSelected);
            RaiseCommandChanges();
        }

        /// <summary>
        ///     Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // The lookup is cleaned up and both callbacks are released before the base cleanup, so
            // the calling screen is no longer referenced.
            if (_locationLookup != null)
            {
                _locationLookup.Cleanup();
                _locationLookup = null;
            }

            RaiseCommandChanged = null;
            OnPartAdded = null;
            base.Cleanup();
        }
        #endregion

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public string SourceId
        {
            get { return _sourceId; }
            set
            {
                _sourceId = value;
                RaisePropertyChanged(() => SourceId);
            }
        }

        public string SourceTypeId
        {
            get { return _sourceTypeId; }
            set
            {
                _sourceTypeId = value;
                RaisePropertyChanged(() => SourceTypeId);
            }
        }
    }
}
