/*
 * Runs a paged spare part search for one vessel and component, and lets the user pick parts to add
 * to a parent record. The filter properties feed GetItems, the fetch override of the scrolling
 * base collection, and rows for parts the caller already added arrive selected and locked.
 * Selection changes on each row flow to OnSelectedPartChanged, which recomputes IsAllSelected and
 * re-queries command states. AddParts maps the new parts to the selected component on the server,
 * then broadcasts them through the messenger using the parent id as token, and finally calls
 * OnPartAdded.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class CommonSearchSparePartCollectionViewModel : BaseScrollCollection<SearchPartResponseViewModel>
    {
        /// <summary>
        /// Optional host callback invoked after the command states are re-queried; Cleanup clears
        /// it.
        /// </summary>
        public Action RaiseCommandChanged;
        /// <summary>
        /// Optional host callback invoked at the end of AddPartsAsync, after the message has been
        /// sent; Cleanup clears it.
        /// </summary>
        public Action OnPartAdded;

        #region Fields
        /// <summary>
        /// Parts the caller had already added, taken from the navigation parameter. They lock
        /// matching search rows and are dropped from a new add. This is null when the parameter's
        /// list is not a List of SearchPartResponseViewModel.
        /// </summary>
        private List<SearchPartResponseViewModel> _addedParts;
        private string _parentId;
        private string _vesselId;
        private string _sourceId;
        private string _sourceTypeId;
        /// <summary>
        /// Target component for mapping, set only in the constructor; _componentId starts with the
        /// same id but is the search filter the ComponentId setter can change.
        /// </summary>
        private string _selectedComponentId;
        private string _partName;
        private string _makerReference;
        private string _drawingPosition;
        private bool _isAllSelected;

        // added parameters
        private string _location;
        private string _plateSheetNo;
        private bool _isSparePart = true;
        private string _topSystemAreaId;
        private string _componentId;
        private string _systemAreaId;

        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        private RelayCommand _addPartsCommand;
        #endregion

        #region Properties

        /// <summary>
        /// These filter setters store the value without raising change notification; CanSearchParts
        /// and GetItems read the current values when they run.
        /// </summary>
        public string PartName { get { return _partName; } set { _partName = value; } }
        public string MakerReference { get { return _makerReference; } set { _makerReference = value; } }
        public string DrawingPosition { get { return _drawingPosition; } set { _drawingPosition = value; } }
        public bool IsAllSelected { get { return _isAllSelected; } }

        public string Location { get { return _location; } set { _location = value; } }
        public string PlateSheetNo { get { return _plateSheetNo; } set { _plateSheetNo = value; } }
   
        public bool IsSparePart { get { return _isSparePart; } }
        public string TopSystemAreaId { get { return _topSystemAreaId; } set { _topSystemAreaId = value; } }
        public string ComponentId { get { return _componentId; } set { _componentId = value; } }
        public string SystemAreaId { get { return _systemAreaId; } set { _systemAreaId = value; } }
        #endregion

        #region Commands

        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(SearchParts, CanSearchParts)); }
        }

        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearchFilters)); }
        }

        public RelayCommand AddPartsCommand
        {
            get { return _addPartsCommand ?? (_addPartsCommand = new RelayCommand(AddParts, CanAddParts)); }
        }
        #endregion

        /// <summary>
        /// A null parameter leaves every id and _addedParts null, so no rows are locked and
        /// AddPartsAsync makes no mapping call.
        /// </summary>
        public CommonSearchSparePartCollectionViewModel(INavigationContext context, PMSNavigationParameter addedPartParameters) : base(context, false)
        {
            if (addedPartParameters != null)
            {
                _vesselId = addedPartParameters.VesselId;
                _parentId = addedPartParameters.ParentId;
                _componentId = addedPartParameters.ComponentId;
                _selectedComponentId = addedPartParameters.ComponentId;
                _sourceId = addedPartParameters.SourceId;
                _sourceTypeId = addedPartParameters.SourceTypeId;
                _addedParts = addedPartParameters.SparesList as List<SearchPartResponseViewModel>;
            }
        }

        protected override async Task<ScrollResult<List<SearchPartResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<SearchPartResponse>> result = null;

            SearchPartRequest searchRequest = new SearchPartRequest
            {
                PartName = PartName,
                MakerReferenceNumber = MakerReference,
                DrawingPosition = DrawingPosition,
                VesselId = _vesselId,
                IsStoreConsumables = false,
                ComponentId = ComponentId,
                SourceId = _sourceId,
                SourceTypeId  = _sourceTypeId,
                TopSystemAreaId = TopSystemAreaId,
                PgrId = SystemAreaId
            };

            AddIsBusy();
            try
            {
                // Copies the paging fields of the incoming request into a CorePagedRequest by
                // serializing to JSON and reading it back, which matches members by name; the
                // filter entity is attached afterwards.
                var pagedRequest = Newtonsoft.Json.JsonConvert.DeserializeObject<EvraTo.Framework.Common.Model.Common.CorePagedRequest<SearchPartRequest>>(Newtonsoft.Json.JsonConvert.SerializeObject(request));
                pagedRequest.RequestEntity = searchRequest;

                // On cancellation the exception is swallowed, result stays null and the method
                // returns an empty result; other exceptions propagate once the finally block has
                // cleared the busy state.
                result = await VMService.DataService.VesselPMSService.SearchSparePartList(pagedRequest, token);
            }
            catch (OperationCanceledException)
            {
                //ignore
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Result != null)
            {
                // Every row is subscribed to OnSelectedPartChanged before the added-parts pass, so
                // later clicks keep IsAllSelected current.
                List<SearchPartResponseViewModel> data = result.Result.Select(x => new SearchPartResponseViewModel(x, NavigationContext)).ToList();

                data.ForEach(x => x.SelectionChanged += OnSelectedPartChanged);
                if (_addedParts != null && _addedParts.Any())
                {
                    foreach (var item in _addedParts)
                    {
                        // Matching uses VesselInventoryId, LocationId and MlaId together; for
                        // example, a part added from location L1 is locked there but stays
                        // selectable when it is found at L2.
                        data.Where(y => y.VesselInventoryId == item.VesselInventoryId && y.LocationId == item.LocationId && y.MlaId == item.MlaId).ToList().ForEach(x => {
                            x.IsPartSelectable = false;
                            x.IsSelected = true;
                        });
                    }


                }

                return new ScrollResult<List<SearchPartResponseViewModel>>(data, result.TotalPages,
                                                                                 result.TotalRecords,
                                                                                 result.PageSize,
                                                                                 result.PageNumber);
            }

            return ScrollResult<List<SearchPartResponseViewModel>>.EmptyResult();
        }
        #region Helper

        /// <summary>
        /// Checks the backing fields instead of the getters, so a command that has not been created
        /// yet is not built just to raise an event.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_addPartsCommand != null)
                AddPartsCommand.RaiseCanExecuteChanged();

            if (_searchCommand != null)
                SearchCommand.RaiseCanExecuteChanged();

            if (RaiseCommandChanged != null)
                RaiseCommandChanged();
        }

        #endregion

        #region Command Methods

        private void SearchParts()
        {
            this.Refresh();
        }

        private void ClearSearchFilters()
        {
            // Clears the five text filters only; TopSystemAreaId, ComponentId and SystemAreaId
            // keep their values.
            PartName = null;
            MakerReference = null;
            DrawingPosition = null;
            Location = null;
            PlateSheetNo = null;
        }

        private async void AddParts()
        {
            await AddPartsAsync();
        }

        private async Task AddPartsAsync()
        {
            var selectedItems = new List<SearchPartResponseViewModel>();
            // Locked rows for parts that were already added are left out here, even if they show
            // as selected.
            selectedItems.AddRange(Items.Where(x => x.IsSelected && x.IsPartSelectable).ToList());

            if (_addedParts != null && _addedParts.Any() && selectedItems != null && selectedItems.Any())
            {
                // This second duplicate check matches on VesselInventoryId and PilId.
                selectedItems.RemoveAll(x => _addedParts.Exists(y => y.VesselInventoryId == x.VesselInventoryId && y.PilId == x.PilId));
            }

            // Mapping is awaited before the message, so the parent hears of the parts only after
            // the server call ends; the message still goes out when the list is empty or the call
            // was cancelled.
            await MapComponentToExistingInventory(selectedItems);

            // send a message to update related spare collection
            var nodeChangedMessage = new EntityChangedMessage<List<SearchPartResponseViewModel>>(selectedItems, ChangeTypes.Created, NavigationContext == null ? string.Empty : NavigationContext.ID);
            // With the parent id as token, only recipients registered for that parent get the
            // parts; the message carries the context ID, or empty text when there is no context.
            Messenger.Default.Send(nodeChangedMessage, _parentId);

            // Callback
            if (OnPartAdded != null)
                OnPartAdded();
        }

        private async Task MapComponentToExistingInventory(List<SearchPartResponseViewModel> partsList)
        {
            List<MapSpareComponent> request = new List<MapSpareComponent>();
            // Creates one entry per part, all pointing at _selectedComponentId; for example, three
            // parts give three entries with the same component id.
            request.AddRange(partsList.Select(x => new MapSpareComponent
            {
                VesselInventoryId = x.VesselInventoryId,
                ComponentId = _selectedComponentId
            }));

            UpdateResponse<List<MapSpareComponent>> response = null;
            // The service is called only when there is at least one part and the component id is
            // not blank; otherwise the method returns with no server call.
            if (request != null && request.Any() && !string.IsNullOrWhiteSpace(_selectedComponentId))
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                try
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.MapSpareComponent(request, false, token);
                }
                catch (OperationCanceledException)
                {
                    //ignore
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        private bool CanAddParts()
        {
            return Items != null && Items.Any(x => x.IsSelected);
        }

        private bool CanSearchParts()
        {
            // True when any of the five text filters holds non-blank text; for example, a Location
            // of "A" alone enables search, while all five blank or whitespace disables it.
            return !((string.IsNullOrWhiteSpace(PartName) &&
                string.IsNullOrWhiteSpace(MakerReference) &&
                string.IsNullOrWhiteSpace(DrawingPosition) &&
                string.IsNullOrWhiteSpace(PlateSheetNo)
                ) &&
                string.IsNullOrWhiteSpace(Location));
        }

        /// <summary>
        /// When IsAllSelected is true this selects every selectable row; otherwise it clears every
        /// row, locked ones included.
        /// </summary>
        private void SelectAllParts()
        {
            if (Items != null && Items.Any())
            {
                if(IsAllSelected)
                    Items.Where(y => y.IsPartSelectable).ToList().ForEach(x => x.IsSelected = true);
                else
                    Items.ToList().ForEach(x => x.IsSelected = false);
            }

            RaiseCommandChanges();
        }

        private void OnSelectedPartChanged()
        {
            // True when no row is selectable and unselected. If every row is locked, the second
            // test matches each row and the result is false. Rows {locked, selected, selected}
            // give true, and an empty page also gives true.
            _isAllSelected = !Items.Where(x => (!x.IsSelected && x.IsPartSelectable) || (Items.Count() == Items.Where(y => !y.IsPartSelectable).Count())).Any();
            RaisePropertyChanged(() => IsAllSelected);
            RaiseCommandChanges();
        }

        #endregion

        public override void Cleanup()
        {
            RaiseCommandChanged = null;
            OnPartAdded = null;
            base.Cleanup();
        }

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
