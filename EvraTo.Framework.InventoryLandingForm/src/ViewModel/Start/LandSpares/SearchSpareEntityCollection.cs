/*
 * Backs a spare-part search for one vessel, holding the results as a scrollable collection of
 * selectable rows. Each search field setter re-evaluates SearchCommand, and SearchCommand only
 * runs Refresh, which leads the base collection to call GetItems. GetItems queries the vessel
 * maintenance service only when a vessel id and part name are present. Each result row reports
 * selection changes back through RaiseExternalChanges, which drives the one-row AdjustStock
 * command and the ExternalChanges callback. Adjusting stock remembers the chosen spare and
 * refreshes the list after saving, and OnAllDataLoaded restores that selection and marks rows
 * already on the landing form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.LandSpares
{
    public class SearchSpareEntityCollection : BaseScrollCollection<SearchSpareForLandingResponseViewModel>
    {
        /// <summary>
        /// Invoked after any result row's selection changes, once AdjustStockCommand has
        /// re-evaluated; Cleanup sets it to null.
        /// </summary>
        public Action ExternalChanges;
        private string _vesselId;
        /// <summary>
        /// Lines already added to the landing form; OnAllDataLoaded matches result rows against
        /// these to pre-select and disable them.
        /// </summary>
        private List<LandingFormItemDetail> _addedSparesOrSerialNumber;
        /// <summary>
        /// VivId of the spare last sent to the adjust-stock screen, so the row can be selected
        /// again once the refreshed list loads.
        /// </summary>
        private string _selectedSpareIdToAdjust;
        private string _partName;
        private string _makerReferenceNumber;
        private string _drawingPosition;
        private string _plateSheetNumber;
        private string _serialNumber;
        private LocationLookupControlViewModel _locationLookup;
        private string _locationId;

        #region "Properties"
        /// <summary>
        /// PartName is the only field that CanSearchSpares and GetItems require; the other filters
        /// are optional.
        /// </summary>
        public string PartName
        {
            get { return _partName; }
            set
            {
                if(Set(() => PartName, ref _partName, value))
                {  
                    RaiseCommandChanges();
                }
            }
        }

        public string MakerReferenceNumber
        {
            get { return _makerReferenceNumber; }
            set
            {
                if(Set(() => MakerReferenceNumber, ref _makerReferenceNumber, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public string DrawingPosition
        {
            get { return _drawingPosition; }
            set
            {
                if( Set(() => DrawingPosition, ref _drawingPosition, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public string PlateSheetNumber
        {
            get { return _plateSheetNumber; }
            set
            {
                if( Set(() => PlateSheetNumber, ref _plateSheetNumber, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public string SerialNumber
        {
            get { return _serialNumber; }
            set
            {
                if( Set(() => SerialNumber, ref _serialNumber, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public LocationLookupControlViewModel LocationLookup
        {
            get { return _locationLookup; }
            set { Set(() => LocationLookup, ref _locationLookup, value); }
        }

        public string LocationId
        {
            get { return _locationId; }
            set { Set(() => LocationId, ref _locationId, value); }
        }
        #endregion"Properties"

        #region"Commands"
        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(SearchSpares, CanSearchSpares)); }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearchParameters, CanClear)); }
        }

        private RelayCommand _adjustStockCommand;
        public RelayCommand AdjustStockCommand
        {
            get { return _adjustStockCommand ?? (_adjustStockCommand = new RelayCommand(AdjustStock, CanAdjustStock)); }
        }
        #endregion"Commands"
        public SearchSpareEntityCollection(INavigationContext navigationContext, string vesselId, List<LandingFormItemDetail> addedSparesOrSerialNumber) : base(navigationContext, false)
        {
            // This enables client auto page modus.  Its quite easy to understand the logic with a few example.
            // This collection is about showing data efficiently.  
            // If the number of records are 0, then no need to get anything.
            // If the Request PageSize is 50, then we have all (how it is and that is perfect).
            // If the request PageSize is 30 or less, then we need to call the server again as we should have all 
            // the data in 1 round trip.
            // Another scenario is if totalrecords is 200 and pagesize 50, then we need to get the next lot until all data is 'sucked' in.
            AutoPage = true;

            // We should register for a refresh event for this collection
            Messenger.Default.Register<bool>(this, ID, RefreshList);

            // Both values are kept for the lifetime of the collection and feed every search
            // request and the location lookup.
            _vesselId = vesselId;
            _addedSparesOrSerialNumber = addedSparesOrSerialNumber;

            // Setup lookup class members only once.  This can be done in overriden loaded function
            InitialiseLocationLookup();

        }

        /// <summary>
        /// Design-time constructor with a design navigation context and no vessel or added lines,
        /// so searches made through it return empty results.
        /// </summary>
        public SearchSpareEntityCollection() : base(global::EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            {
            }
        }

        #region "Collection members"
        /// <summary>
        /// Builds the search request from the current filter properties, asks the service for one
        /// page, and wraps each returned record in a row view model.
        /// </summary>
        protected override async Task<ScrollResult<List<SearchSpareForLandingResponseViewModel>>>
                    GetItems(PagedRequest request, CancellationToken token)
        {
            // This is called to get all the data until all are got
            AddIsBusy();

            PagedResponse<List<SearchSpareForLandingResponse>> result = null;

            // The filter properties are read once here, so changes made while a request is running
            // only affect the next search.
            SearchSpareForLandingRequest searchRequest = new SearchSpareForLandingRequest
            {
                VesselId = _vesselId,
                PartName = PartName,
                MakerReferenceNumber = MakerReferenceNumber,
                PlateSheetNumber = PlateSheetNumber,
                DrawingPosition = DrawingPosition,
                SerialNumber = SerialNumber,
                LocationId = LocationId
            };

            // Last search so must suck all the data in
            request.PageSize = 1000;

            // A cancelled request is swallowed and leaves result null, which falls through to the
            // empty result below.
            try
            {
                // Without a vessel id or part name no call is made, so the collection ends up
                // empty; for example, a blank PartName after ClearSearchParameters returns
                // EmptyResult.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(PartName))
                {
                    // The base paging request is copied into the service's request type by a JSON
                    // round trip, which carries across the properties whose names match, including
                    // the PageSize of 1000 set above; the filters are then attached as
                    // RequestEntity.
                    CorePagedRequest<SearchSpareForLandingRequest> pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<SearchSpareForLandingRequest>>(JsonConvert.SerializeObject(request));
                    pagedRequest.RequestEntity = searchRequest;
                    result = await VMService.DataService.VesselPMSService.SearchSparesForLanding(pagedRequest, token);
                }
            }

            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Paired with AddIsBusy at the start, so the busy counter is released on success,
                // cancellation or exception.
                RemoveIsBusy();
            }

            if (result != null && result.Result != null)             
            {
                // Each row calls back into RaiseExternalChanges when its selection changes, which
                // keeps AdjustStockCommand and listeners current.
                var data = result.Result.Select(l => new SearchSpareForLandingResponseViewModel(l, NavigationContext, false) { SelectionChanged = RaiseExternalChanges }).ToList();
                return new ScrollResult<List<SearchSpareForLandingResponseViewModel>>(data, result.TotalPages, result.TotalRecords,
                                                                                                                result.PageSize, result.PageNumber);
            }

            // Covers a skipped call, a cancelled call and a response with no Result.
            return ScrollResult<List<SearchSpareForLandingResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Restores selection state on the loaded rows; it does nothing when Items is null or
        /// empty.
        /// </summary>
        public void OnAllDataLoaded()
        {
            if (Items != null && Items.Any())
            {
                // Re-selects the spare that was last sent for stock adjustment, matched by VivId.
                if (!string.IsNullOrWhiteSpace(_selectedSpareIdToAdjust))
                {
                    var selectedItem = Items.FirstOrDefault(x => x.VivId == _selectedSpareIdToAdjust);
                    if (selectedItem != null)
                    {
                        selectedItem.IsSelected = true;
                    }
                }
                if (_addedSparesOrSerialNumber != null && _addedSparesOrSerialNumber.Any())
                {
                    foreach (var item in Items)
                    {
                        // A row matches an added line when both have the same non-blank SsnId, or
                        // the same VivId and PilId pair; for example, an added line with blank
                        // SsnId, VivId A and PilId P matches a row A/P but not a row A/Q. This
                        // loop sets IsSelected on every row, so it replaces the selection made
                        // just above.
                        item.IsSelected = _addedSparesOrSerialNumber.Any(x => (!string.IsNullOrWhiteSpace(x.SsnId) && x.SsnId == item.SsnId) || (x.VivId == item.VivId && x.PilId == item.PilId));
                        // IsEnabled is always the inverse of the match above, so lines already on
                        // the form show selected and cannot be toggled.
                        item.IsEnabled = !_addedSparesOrSerialNumber.Any(x => (!string.IsNullOrWhiteSpace(x.SsnId) && x.SsnId == item.SsnId) || (x.VivId == item.VivId && x.PilId == item.PilId));
                    }
                }
                // Runs on every row only after the selection and enabled flags above have been
                // assigned.
                Items.ToList().ForEach(x => x.SetStartMarkDirty());
            }
        }

        #endregion"Collection members"

        #region"Helper methods"

        private void RaiseCommandChanges()
        {
            // Makes bound controls ask CanSearchSpares again after any filter changes.
            if (SearchCommand != null) {  SearchCommand.RaiseCanExecuteChanged(); }
        }

        private void InitialiseLocationLookup()
         {
            // The lookup is created only when none exists; Cleanup clears it.
            if(_locationLookup == null)
            { 
                 LocationLookup = new LocationLookupControlViewModel(NavigationContext, _vesselId, OnSelectedLocationChanged);
            }
        }

        private void OnSelectedLocationChanged( BaseScrollItem<Lookup> selectedLocation )
        {
            // Reset first so a cleared selection, or one without an entity, removes the location
            // filter instead of keeping the old id.
            LocationId = null;
            if(selectedLocation != null && selectedLocation.Entity != null)
            {
                LocationId = selectedLocation.Entity.Identifier;
            }
            RaiseCommandChanges();
        }
        #endregion"Helper methods"

        #region"Search methods"

        /// <summary>
        /// Search is allowed whenever PartName has non-whitespace text; a vessel id is not checked
        /// here but is checked in GetItems.
        /// </summary>
        private bool CanSearchSpares()
        {
            return !string.IsNullOrWhiteSpace(PartName);
        }

        private void SearchSpares()
        {
            Refresh();
        }

        private bool CanClear()
        {
            return true;
        }

        /// <summary>
        /// Each assignment goes through its setter, so SearchCommand is re-evaluated and becomes
        /// disabled once PartName is null.
        /// </summary>
        private void ClearSearchParameters()
        {
            PartName = null;
            MakerReferenceNumber = null;
            PlateSheetNumber = null;
            DrawingPosition = null;
            SerialNumber = null;
            if (_locationLookup != null)
            {
                LocationLookup.SelectedItem = null;
            }
        }

        #endregion"Search methods"

        #region "Functionalities"
        
        /// <summary>
        /// Called by a row whenever its selection changes; the null check on the field avoids
        /// creating the adjust command only to raise an event.
        /// </summary>
        private void RaiseExternalChanges()
        {
            if (_adjustStockCommand != null)
            {
                AdjustStockCommand.RaiseCanExecuteChanged();
            }
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        /// <summary>
        /// Enabled only when exactly one row is selected; zero or two selected rows disable it.
        /// </summary>
        private bool CanAdjustStock()
        {
            return Items != null && Items.Where(x => x.IsSelected).Count() == 1;
        }
        
        private void AdjustStock()
        {
            // CanAdjustStock ensures exactly one row is selected, so this picks that row.
            var selectedItem = TransformSelectedItem(Items.FirstOrDefault(x => x.IsSelected));
            AdjustInventoryStockParameter param = new AdjustInventoryStockParameter 
            { 
                VesselId = _vesselId,
                ParentId = ID,
                SelectedSpare = selectedItem,
                IsFinalSave = true,
                SaveAction = RefreshList
            };
            // Navigation is given this collection's ID as ParentId and RefreshList as SaveAction,
            // so a save on the adjust screen can refresh this list.
            VMService.ModuleNavigationService.Common.NavigateAdjustInventoryStock(NavigationContext, param);
        }

        /// <summary>
        /// Maps a result row to the shape the adjust screen takes; several names differ, such as
        /// PtrId to ComponentId, ConditionId to MlaId and InventoryName to PartName. A null row
        /// yields null.
        /// </summary>
        private SearchPartResponse TransformSelectedItem(SearchSpareForLandingResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                // Stored as a side effect so OnAllDataLoaded can re-select this spare after the
                // list reloads.
                _selectedSpareIdToAdjust = selectedItem.VivId;
                return new SearchPartResponse
                {
                    AvailableStock = selectedItem.AvailableStock,
                    ComponentId = selectedItem.PtrId,
                    Condition = selectedItem.Condition,
                    DrawingPosition = selectedItem.DrawingPosition,
                    Location = selectedItem.Location,
                    LocationId = selectedItem.LocationId,
                    MakerReferenceNumber = selectedItem.MakerReferenceNumber,
                    MeasurUnit = selectedItem.MeasurementUnit,
                    MlaId = selectedItem.ConditionId,
                    PilId = selectedItem.PilId,
                    ComponentName = selectedItem.ComponentName,
                    PartName = selectedItem.InventoryName,
                    PlateSheetNumber = selectedItem.PlateSheetNumber,
                    VesselInventoryId = selectedItem.VivId
                };
            }
            return null;
        }
        
        /// <summary>
        /// Shared by the messenger registration and the adjust screen's SaveAction; a false message
        /// is ignored.
        /// </summary>
        private void RefreshList(bool refresh)
        {
            if(refresh)
            {
                Refresh();
            }
        }
        #endregion"Functionalities"

        #region "Cleanup"
        /// <summary>
        /// Unregisters with the same token and handler used in the constructor, then releases the
        /// lookup and callbacks before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {

            // Must unregister from the messenger.
            Messenger.Default.Unregister<bool>(this, ID, RefreshList);

            // These too should always be cleanedup
            if(_locationLookup != null)
            {
                _locationLookup.Cleanup();
                _locationLookup = null;
            }

            // The SearchCommand getter builds a new command if it is read again after this.
            _searchCommand = null;
            ExternalChanges = null;
            // Must call the base class cleanup
            base.Cleanup();
        }

        #endregion"Cleanup"
    }
}
