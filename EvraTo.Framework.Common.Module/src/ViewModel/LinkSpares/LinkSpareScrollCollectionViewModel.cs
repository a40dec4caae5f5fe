/*
 * Runs a paged spare-part search for one vessel and lets the user select rows to send back to a
 * parent screen. Filter properties and the constructor arguments feed GetItems, which builds a
 * SearchPartRequest for each page, wraps the results and marks parts already linked as not
 * selectable. Toggling a row recomputes IsAllSelected and the command states, while
 * IsAllSelected's setter pushes selection back onto the rows. AddParts rejects selections that
 * repeat a PartId; otherwise it sends the selected rows through the messenger under the parent id
 * token and fires OnPartAdded. The constructor starts loading the part-type lookup without
 * awaiting it, and Cleanup drops the lookup, the commands and all callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.LinkSpares
{
    /// <summary>
    /// Rows are SearchPartResponseViewModel; the base collection asks GetItems for each page.
    /// </summary>
    public class LinkSpareScrollCollectionViewModel : BaseScrollCollection<SearchPartResponseViewModel>
    {
        /// <summary>
        /// RaiseCommandChanged
        /// </summary>
        public Action RaiseCommandChanged;

        /// <summary>
        /// OnPartAdded
        /// </summary>
        public Action OnPartAdded;

        /// <summary>
        /// ParentRaiseNavigationChangedCommand
        /// </summary>
        public Action ParentRaiseNavigationChangedCommand;

        /// <summary>
        /// OnSearching
        /// </summary>
        public Action OnSearching;

        /// <summary>
        /// In Component
        /// </summary>
        private bool _isInComponent = true;

        /// <summary>
        /// Spare Part
        /// </summary>
        private bool _isSparePart = true;

        /// <summary>
        /// Part Name
        /// </summary>
        public string PartName { get { return _partName; } set { Set(() => PartName, ref _partName, value); } }

        /// <summary>
        /// Maker Reference
        /// </summary>
        public string MakerReference { get { return _makerReference; } set { Set(() => MakerReference, ref _makerReference, value); } }

        /// <summary>
        /// Drawing Position
        /// </summary>
        public string DrawingPosition { get { return _drawingPosition; } set { Set(() => DrawingPosition, ref _drawingPosition, value); } }

        /// <summary>
        /// In Component
        /// </summary>
        public bool IsInComponent { get { return _isInComponent; } }

        /// <summary>
        /// Is Component Column Visible
        /// </summary>
        public bool IsComponentColumnVisible { get { return _isComponentColumnVisible; } set { Set(() => IsComponentColumnVisible, ref _isComponentColumnVisible, value); } }

        /// <summary>
        /// Is Component Checkbox Visible
        /// </summary>
        public bool IsComponentCheckboxVisible { get { return _isComponentCheckboxVisible; } set { Set(() => IsComponentCheckboxVisible, ref _isComponentCheckboxVisible, value); } }

        /// <summary>
        /// Is Consumable
        /// </summary>
        public bool IsConsumable { get { return _isConsumable; } }

        /// <summary>
        /// Is Spare Part
        /// </summary>
        public bool IsSparePart { get { return _isSparePart; } }

        /// <summary>
        /// If all are selected
        /// </summary>
        public bool IsAllSelected { get { return _isAllSelected; } set { Set(() => IsAllSelected, ref _isAllSelected, value); SelectAllParts(); } }

        /// <summary>
        /// Plate Sheet Number
        /// </summary>
        public string PlateSheetNumber { get { return _plateSheetNumber; } set { Set(() => PlateSheetNumber, ref _plateSheetNumber, value); } }

        /// <summary>
        /// Part Type List
        /// </summary>
        public List<MaintenanceAttributeLookup> PartTypeList { get { return _partTypeList; } set { Set(() => PartTypeList, ref _partTypeList, value); } }

        /// <summary>
        /// Selected Part Type
        /// </summary>
        public MaintenanceAttributeLookup SelectedPartType { get { return _selectedPartType; } set { Set(() => SelectedPartType, ref _selectedPartType, value); } }

        /// <summary>
        /// Search Command
        /// </summary>
        public RelayCommand SearchCommand
        {
            // Built on first access; CanSearchParts decides whether it can run.
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(SearchParts, CanSearchParts)); }
        }

        /// <summary>
        /// Clear Command
        /// </summary>
        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearchFilters)); }
        }

        /// <summary>
        /// Add Parts Command
        /// </summary>
        public RelayCommand AddPartsCommand
        {
            get { return _addPartsCommand ?? (_addPartsCommand = new RelayCommand(AddParts, CanAddParts)); }
        }

        /// <summary>
        /// Part Name
        /// </summary>
        private string _partName;

        /// <summary>
        /// Maker Reference
        /// </summary>
        private string _makerReference;

        /// <summary>
        /// Drawing Position
        /// </summary>
        private string _drawingPosition;

        /// <summary>
        /// Is Component Column Visible
        /// </summary>
        private bool _isComponentColumnVisible;

        /// <summary>
        /// Is Component Checkbox Visible
        /// </summary>
        private bool _isComponentCheckboxVisible;

        /// <summary>
        /// Is Consumable
        /// </summary>
        private bool _isConsumable;

        /// <summary>
        /// Component Id
        /// </summary>
        private string _componentId;

        /// <summary>
        /// List of Added Part Ids
        /// </summary>
        private List<string> _addedPartIds;

        /// <summary>
        /// Parent Id
        /// </summary>
        private string _parentId;

        /// <summary>
        /// Vessel Id
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Is Map Spare
        /// </summary>
        private bool _isMapSpare;

        /// <summary>
        /// All Selected
        /// </summary>
        private bool _isAllSelected;

        /// <summary>
        /// Plate Sheet Number
        /// </summary>
        private string _plateSheetNumber;

        /// <summary>
        /// Part Type List
        /// </summary>
        private List<MaintenanceAttributeLookup> _partTypeList;

        /// <summary>
        /// Selected Part Type
        /// </summary>
        private MaintenanceAttributeLookup _selectedPartType;

        /// <summary>
        /// Search Command
        /// </summary>
        private RelayCommand _searchCommand;

        /// <summary>
        /// Clear Command
        /// </summary>
        RelayCommand _clearCommand;

        /// <summary>
        /// Add Parts Command.
        /// </summary>
        private RelayCommand _addPartsCommand;

        /// <summary>
        /// Constructor
        /// </summary>
        public LinkSpareScrollCollectionViewModel(INavigationContext context, string vesselId, string componentId, string parentId, List<string> addedPartIds, bool isMapSpare)
            : base(context, false)
        {
            AutoPage = true;
            _vesselId = vesselId;
            _parentId = parentId;
            _componentId = componentId;
            // Stored as given; GetItems checks every fetched page against these ids.
            _addedPartIds = addedPartIds;
            _isMapSpare = isMapSpare;
            // Not awaited, so the constructor returns before PartTypeList is filled; the setter
            // raises the change when the lookup arrives.
            var task = GetPartTypeList();
        }

        /// <summary>
        /// Design-time constructor that fills the filters and one sample row.
        /// </summary>
        public LinkSpareScrollCollectionViewModel()
          : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            {
                //Dummy data for design-time view model
                PartName = "Ball Bearing";
                MakerReference = "42";
                DrawingPosition = "Pos";
                this.Add(new SearchPartResponseViewModel(new SearchPartResponse { ComponentName = "Main Generator", PartName = "Ball Bearing", MakerReferenceNumber = "42", QuantityROB = 5, DrawingPosition = "Pos. 20" }, NavigationContext));
                // Going through the setter runs SelectAllParts, which ticks the sample row when it
                // is selectable.
                IsAllSelected = true;
            }
        }

        /// <summary>
        /// The request is rebuilt from the current filter values on every page fetch, so editing a
        /// filter affects the next page, not the rows already loaded.
        /// </summary>
        protected override async Task<ScrollResult<List<SearchPartResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<SearchPartResponse>> result = null;
            SearchPartRequest searchPartRequest = new SearchPartRequest();

            searchPartRequest.PartName = PartName;
            searchPartRequest.MakerReferenceNumber = MakerReference;
            searchPartRequest.DrawingPosition = DrawingPosition;
            searchPartRequest.IsStoreConsumables = false;
            searchPartRequest.PlateSheetNumber = PlateSheetNumber;
            searchPartRequest.LinkSpareToComponent = _isMapSpare;
            // Null when no part type is chosen.
            searchPartRequest.MlaIdPartType = SelectedPartType?.AttributeId;

            // The component restriction applies only while IsInComponent is true; otherwise
            // ComponentId stays unset and the search covers the whole vessel.
            if (IsInComponent)
            {
                searchPartRequest.ComponentId = _componentId;
            }

            searchPartRequest.VesselId = _vesselId;

            // A cancelled call is swallowed, and result stays null, which yields the empty result
            // below.
            try
            {
                CorePagedRequest<SearchPartRequest> corePagedRequest = new CorePagedRequest<SearchPartRequest>(request, searchPartRequest);
                result = await VMService.DataService.VesselServiceCoreAPI.GetSpareParts(corePagedRequest, token);
            }
            catch (System.OperationCanceledException)
            {
            }

            if (result != null && result.Result != null)
            {
                // Each row is tagged with this list's vessel id.
                var data = result.Result.Select(LED => new SearchPartResponseViewModel(LED, NavigationContext) { VesselId = _vesselId }).ToList();

                // Every row's selection change recomputes IsAllSelected and the command states.
                data.ForEach(x => x.SelectionChanged += new Action(OnSelectedPartChanged));
                if (_addedPartIds != null && _addedPartIds.Any())
                {
                    // Parts already linked stay visible but cannot be selected: with added ids
                    // ["P1"] and rows P1 and P2, only P2 can be ticked.
                    data.Where(y => _addedPartIds.Contains(y.PartId)).ToList().ForEach(x => x.IsPartSelectable = false);
                }
                // Paging figures are passed through unchanged from the service response.
                return new ScrollResult<List<SearchPartResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<SearchPartResponseViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            // The parent is notified before the base class handles the new selection.
            if (ParentRaiseNavigationChangedCommand != null)
            {
                ParentRaiseNavigationChangedCommand();
            }

            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Add Parts
        /// </summary>
        private void AddParts()
        {
            // Only ticked rows across all loaded pages are collected. For example, ticked rows P1,
            // P2, P1 give the distinct ids P1 and P2; P1 occurs twice, so isUnique becomes false,
            // the loop stops, and an alert is shown instead of sending anything.
            List<SearchPartResponseViewModel> filteredParts = new List<SearchPartResponseViewModel>();

            filteredParts.AddRange(Items.Where(x => x.IsSelected).ToList());

            bool isUnique = true;
            var partCount = filteredParts.Select(x => x.PartId).Distinct().ToList();
            foreach (string partId in partCount)
            {
                if (filteredParts.Where(x => x.PartId == partId).Count() > 1)
                {
                    isUnique = false;
                    break;
                }
            }

            if (isUnique)
            {
                // The message token is _parentId, so only recipients registered under that token
                // receive the list; the sender id is the navigation context id, or an empty string
                // when there is no context.
                Messenger.Default.Send(new EntityChangedMessage<List<SearchPartResponseViewModel>>(filteredParts, ChangeTypes.Add, NavigationContext != null ? NavigationContext.ID : string.Empty), _parentId);
                // Fired after the message is sent; the popup view model uses it to close itself.
                if (OnPartAdded != null)
                {
                    OnPartAdded();
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Same spare part(s) cannot be selected more than once.");
            }            
        }

        /// <summary>
        /// Can Add Parts
        /// </summary>
        /// <returns></returns>
        private bool CanAddParts()
        {
            // Enabled only when Items exists and at least one row is ticked.
            return Items != null && Items.Any(x => x.IsSelected == true);
        }

        /// <summary>
        /// Raise Command Changed
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Only commands already created are notified, so no command is built just to raise the
            // event.
            if (_addPartsCommand != null)
            {
                AddPartsCommand.RaiseCanExecuteChanged();
            }

            if (_searchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }

            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged();
            }
        }

        /// <summary>
        /// Can Search Parts
        /// </summary>
        /// <returns></returns>
        private bool CanSearchParts()
        {
            // With the component restriction, an empty search is allowed; without it, a non-blank
            // part name is required, so "  " disables the command.
            if (IsInComponent)
            {
                return true;
            }

            return !string.IsNullOrWhiteSpace(PartName);
        }

        /// <summary>
        /// Search Parts
        /// </summary>
        private void SearchParts()
        {
            // The component column is shown only when results can come from more than one
            // component.
            IsComponentColumnVisible = !IsInComponent;
            this.Refresh();
            RaiseSearchAction();
        }

        /// <summary>
        /// Raise Search Action
        /// </summary>
        private void RaiseSearchAction()
        {
            if (OnSearching != null)
            {
                OnSearching();
            }
        }

        /// <summary>
        /// Clear Search Filters
        /// </summary>
        private void ClearSearchFilters()
        {
            // The filters are reset without rerunning the search, so the loaded rows remain until
            // the next search.
            PartName = null;
            MakerReference = null;
            DrawingPosition = null;
            PlateSheetNumber = null;
            SelectedPartType = null;
        }

        /// <summary>
        /// Select All Parts
        /// </summary>
        private void SelectAllParts()
        {
            // Select-all ticks selectable rows only, while clearing unticks every row. Command
            // states are refreshed even when there are no rows.
            if (Items != null && Items.Any())
            {
                if (IsAllSelected)
                {
                    Items.Where(y => y.IsPartSelectable == true).ToList().ForEach(x => x.IsSelected = true);
                }
                else
                {
                    Items.ToList().ForEach(x => x.IsSelected = false);
                }
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Called when Selected Part Changed
        /// </summary>
        private void OnSelectedPartChanged()
        {
            // The field is written directly because the setter would run SelectAllParts and change
            // rows. The Any matches a selectable unticked row, or any row at all when every row is
            // unselectable. Two selectable rows both ticked plus one unselectable gives true; one
            // selectable row unticked gives false; all rows unselectable gives false; no rows
            // gives true.
            _isAllSelected = !(Items.Where(x => (!x.IsSelected && x.IsPartSelectable) || Items.Count() == Items.Where(y => !y.IsPartSelectable).Count()).Any());
            RaisePropertyChanged(() => IsAllSelected);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Get Part Type List
        /// </summary>
        /// <returns></returns>
        private async Task GetPartTypeList()
        {
            // Busy is added before the call and removed in finally, and a fresh base-class token
            // is created for this lookup.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var tk = CreateCurrentCancelationToken();

            try
            {
                // Only the PartType lookup code is requested, and the result feeds PartTypeList
                // for the part-type filter.
                PartTypeList = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<MaintenanceAttributeLookupCode> { MaintenanceAttributeLookupCode.PartType }, tk);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs on success, cancellation or any other error; exceptions other than
                // cancellation still leave the method afterwards.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Clears the lookup and drops the lazily built commands and the parent callbacks before
        /// base cleanup. After this, OnPartAdded and the other callbacks no longer reach the
        /// parent, and command getters would build new commands.
        /// </summary>
        public override void Cleanup()
        {
            if (PartTypeList != null)
            {
                PartTypeList.Clear();
                PartTypeList = null;
            }
            if (_searchCommand != null)
            {
                _searchCommand = null;
            }
            if (_clearCommand != null)
            {
                _clearCommand = null;
            }
            if (_addPartsCommand != null)
            {
                _addPartsCommand = null;
            }

            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged = null;
            }

            if (OnPartAdded != null)
            {
                OnPartAdded = null;
            }

            if (OnSearching != null)
            {
                OnSearching = null;
            }

            if (ParentRaiseNavigationChangedCommand != null)
            {
                ParentRaiseNavigationChangedCommand = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Setting this raises change notification only; the new id is used by the next GetItems
        /// call and is not pushed to rows already loaded.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}
