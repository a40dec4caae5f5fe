/*
 * Runs a paged spare-part search for one vessel and lets the user tick results and pass them to a
 * parent view model. Every filter setter and every row selection change goes through
 * RaiseCommandChanges, which re-checks the Search and Add commands and then tells the owner
 * through RaiseCommandChanged. SearchCommand sets the column visibility and calls the base
 * Refresh, and GetItems builds each page of results from the current filters. As GetItems builds
 * each row, it subscribes the row to OnSelectedPartChanged and locks the row if its part is
 * already in the added list. AddPartsCommand rejects a selection that repeats a PartId; otherwise
 * it sends the selection by message under the parent token and calls OnPartAdded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Email;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddHotelDefect
{
    /// <summary>
    /// Paged search over the vessel's spare parts with multi-select; parts already on the work
    /// order are shown but cannot be ticked.
    /// </summary>
    public class AddEditHotelDefectSparesScrollCollectionViewModel : BaseScrollCollection<SearchPartResponseViewModel>
    {
        #region Variables

        /// <summary>
        /// Called last in RaiseCommandChanges, so the owner can re-check its own commands after the
        /// Search and Add commands have been re-evaluated.
        /// </summary>
        public System.Action RaiseCommandChanged;
        public Action OnPartAdded;
        /// <summary>
        /// Called on every selection change, before the base class handles it.
        /// </summary>
        public Action ParentRaiseNavigationChangedCommand;
        public Action OnSearching;
        private string _componentId;
        /// <summary>
        /// Inventory ids already on the work order. The caller's list is kept by reference, not
        /// copied, so ids the caller adds later also lock matching rows on pages loaded afterwards.
        /// </summary>
        private List<string> _addedPartIds;
        /// <summary>
        /// Used as the Messenger token in AddParts. Only a receiver registered under this same
        /// value gets the selected parts.
        /// </summary>
        private readonly string _parentId;
        private string _vesselId;
        /// <summary>
        /// Sent to the service as LinkSpareToComponent on every page request.
        /// </summary>
        private bool _isMapSpare;
        private string _partName;
        private string _makerReference;
        private string _drawingPosition;
        /// <summary>
        /// Starts as true, so the first search is limited to the component and can run without a
        /// part name.
        /// </summary>
        private bool _isInComponent = true;
        private bool _isComponentColumnVisible;
        private bool _isComponentCheckboxVisible;
        private bool _isConsumable;
        private bool _isSparePart = true;
        private bool _isAllSelected;
        private string _plateSheetNumber;

        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        private RelayCommand _addPartsCommand;

        #endregion

        #region Properties

        public string PartName
        {
            get { return _partName; }
            set
            {
                // MvvmLight's Set returns true only when the value actually changes, so the
                // commands are re-checked only on real edits.
                if (Set(() => PartName, ref _partName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public string MakerReference
        {
            get { return _makerReference; }
            set
            {
                if (Set(() => MakerReference, ref _makerReference, value))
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
                if (Set(() => DrawingPosition, ref _drawingPosition, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public bool IsInComponent
        {
            get { return _isInComponent; }
            set
            {
                if (Set(() => IsInComponent, ref _isInComponent, value))
                {
                    // CanSearchParts depends on this flag, so toggling it can enable or disable
                    // the Search command.
                    RaiseCommandChanges();
                }
            }
        }

        public bool IsComponentColumnVisible
        {
            get { return _isComponentColumnVisible; }
            set
            {
                Set(() => IsComponentColumnVisible, ref _isComponentColumnVisible, value);
            }
        }

        public bool IsComponentCheckboxVisible
        {
            get { return _isComponentCheckboxVisible; }
            set
            {
                Set(() => IsComponentCheckboxVisible, ref _isComponentCheckboxVisible, value);
                // Showing the component checkbox also turns the component filter on, and hiding it
                // turns the filter off.
                IsInComponent = value;
            }
        }

        public bool IsConsumable
        {
            get { return _isConsumable; }
            set
            {
                Set(() => IsConsumable, ref _isConsumable, value);
            }
        }

        public bool IsSparePart
        {
            get { return _isSparePart; }
            set
            {
                Set(() => IsSparePart, ref _isSparePart, value);
            }
        }

        public bool IsAllSelected
        {
            get { return _isAllSelected; }
            set
            {
                // Only a real change runs SelectAllParts. OnSelectedPartChanged writes the backing
                // field directly to avoid that.
                if (Set(() => IsAllSelected, ref _isAllSelected, value))
                {
                    SelectAllParts();
                }
            }
        }

        public string PlateSheetNumber
        {
            get { return _plateSheetNumber; }
            set
            {
                if (Set(() => PlateSheetNumber, ref _plateSheetNumber, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public RelayCommand SearchCommand
        {
            get
            {
                // Commands are created on first access. RaiseCommandChanges checks the backing
                // fields so that sending a notification does not create a command.
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchParts, CanSearchParts));
            }
        }

        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearchFilters));
            }
        }

        public RelayCommand AddPartsCommand
        {
            get
            {
                return _addPartsCommand ?? (_addPartsCommand = new RelayCommand(AddParts, CanAddParts));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Stores the search scope and the lock list. No search runs here; results load only when
        /// Refresh is called.
        /// </summary>
        public AddEditHotelDefectSparesScrollCollectionViewModel(INavigationContext context, string vesselId,
            string componentId, string parentId, List<string> addedPartIds, bool isMapSpare) : base(context, false)
        {
            // Further pages load automatically as the user scrolls, so every loaded page goes
            // through GetItems.
            AutoPage = true;
            _vesselId = vesselId;
            _parentId = parentId;
            _componentId = componentId;
            _addedPartIds = addedPartIds;
            _isMapSpare = isMapSpare;
        }

        /// <summary>
        /// Design-time constructor. The sample row and filter values appear only in the designer.
        /// </summary>
        public AddEditHotelDefectSparesScrollCollectionViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            {
                PartName = "Ball Bearing";
                MakerReference = "42";
                DrawingPosition = "Pos";
                Add(new SearchPartResponseViewModel(new Contracts.Custom.PlannedMaintenance.SearchPartResponse()
                {
                    ComponentName = "Main Generator",
                    PartName = "Ball Bearing",
                    MakerReferenceNumber = "42",
                    QuantityROB = 5,
                    DrawingPosition = "Pos. 20"

                }, NavigationContext));
                // Goes through the setter, so SelectAllParts runs over the sample row.
                IsAllSelected = true;
            }
        }
        #endregion

        #region Methods

        protected override async System.Threading.Tasks.Task<ScrollResult<List<SearchPartResponseViewModel>>> GetItems(PagedRequest request, System.Threading.CancellationToken token)
        {
            // Stays null when the request is cancelled, which makes the method return an empty
            // result.
            PagedResponse<List<Contracts.Custom.PlannedMaintenance.SearchPartResponse>> result = null;
            var searchPartRequest = new Contracts.Custom.PlannedMaintenance.SearchPartRequest();
            searchPartRequest.PartName = PartName;
            searchPartRequest.MakerReferenceNumber = MakerReference;
            searchPartRequest.DrawingPosition = DrawingPosition;
            // Store consumables are never requested, whatever IsConsumable is set to.
            searchPartRequest.IsStoreConsumables = false;
            searchPartRequest.PlateSheetNumber = PlateSheetNumber;
            searchPartRequest.LinkSpareToComponent = _isMapSpare;

            // With the filter off, no component id is sent, so the search covers the whole vessel.
            if (IsInComponent)
            {
                searchPartRequest.ComponentId = _componentId;
            }

            searchPartRequest.VesselId = _vesselId;

            try
            {
                var corePagedRequest = new Common.Model.Common.CorePagedRequest<Contracts.Custom.PlannedMaintenance.SearchPartRequest>(request, searchPartRequest);
                result = await VMService.DataService.VesselServiceCoreAPI.GetSpareParts(corePagedRequest, token);
            }
            catch (OperationCanceledException) { }
            // A response without a Result list is also treated as an empty page.
            if (result != null && result.Result != null)
            {
                var data = result.Result.Select(x => new SearchPartResponseViewModel(x, NavigationContext)).ToList();
                // Each row reports its own selection changes so the select-all box and the Add
                // command stay in step.
                data.ForEach(x => x.SelectionChanged += OnSelectedPartChanged);
                if (_addedPartIds != null && _addedPartIds.Any())
                {
                    // Parts whose inventory id is already in the caller's list are shown but
                    // locked, so the same part cannot be added twice.
                    data.Where(y => _addedPartIds.Contains(y.VesselInventoryId)).ToList()
                        .ForEach(x => x.IsPartSelectable = false);
                }
                // Paging totals come from the server response, so the base class can tell whether
                // more pages remain.
                return new ScrollResult<List<SearchPartResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }
            return ScrollResult<List<SearchPartResponseViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            if (ParentRaiseNavigationChangedCommand != null)
            {
                ParentRaiseNavigationChangedCommand();
            }
            base.OnSelectedItemChanged();
        }

        private void AddParts()
        {
            var selectedParts = new List<SearchPartResponseViewModel>();
            // Only rows already loaded into Items count; rows on pages not yet scrolled to cannot
            // be selected.
            selectedParts.AddRange(Items.Where(x => x.IsSelected).ToList());

            #region Validation
            var isValid = true;
            // Different rows can share a PartId, for example the same part held under two
            // components; choosing two of them is refused as a duplicate.
            var partIds = selectedParts.Select(x => x.PartId).Distinct().ToList();
            foreach (var partId in partIds)
            {
                // Example: ticked rows with PartIds 7, 7 and 9 give distinct ids {7, 9}. Id 7
                // counts 2, so the selection is invalid and the loop stops at the first repeat.
                var count = selectedParts.Where(x => x.PartId == partId).Count();
                if (count > 1)
                {
                    isValid = false;
                    break;
                }
            } 

            #endregion

            if (isValid)
            {
                // The selection goes to the parent by message token, so only the receiver
                // registered under _parentId gets it.
                Messenger.Default.Send(new EntityChangedMessage<List<SearchPartResponseViewModel>>(selectedParts,
                    Common.Messaging.ChangeTypes.Custom, NavigationContext != null ? NavigationContext.ID : String.Empty), _parentId);
                // Runs only after the message has been sent, so the owner can close or reset the
                // picker once the parent has the parts.
                if (OnPartAdded != null)
                {
                    OnPartAdded();
                }
            }
            else
            {
                //display error
                VMService.DialogService.AlertOnUI(MessageType.Info, "Same spare part(s) cannot be selected more than once.");
            }
        }

        private bool CanAddParts()
        {
            // False when no page has loaded or no row is ticked, which keeps Add disabled.
            return Items != null && Items.Any(x => x.IsSelected);
        }

        private void RaiseCommandChanges()
        {
            if (_addPartsCommand != null)
            {
                // The backing field is checked first because reading AddPartsCommand would
                // otherwise create the command just to notify it.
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

        private bool CanSearchParts()
        {
            // A search across the whole vessel requires a part name, which keeps it from returning
            // every part.
            if (!IsInComponent)
            {
                // Example: with the component filter off and PartName set to only spaces, search
                // stays disabled until a real name is typed.
                return !String.IsNullOrWhiteSpace(PartName);
            }
            return true;
        }
        
        private void SearchParts()
        {
            // The component column is shown only for vessel-wide results, where rows may come from
            // different components.
            IsComponentColumnVisible = !IsInComponent;
            Refresh();
            // Raised after Refresh has been requested, so the owner reacts once the new search has
            // started.
            RaiseSearchAction();
        }

        private void RaiseSearchAction()
        {
            if (OnSearching != null)
            {
                OnSearching();
            }
        }
        
        private void ClearSearchFilters()
        {
	        // Each setter re-checks the commands. IsInComponent is left as it is, so clearing with
	        // the component filter off disables Search because PartName becomes null.
	        PartName = null;
	        MakerReference = null;
            DrawingPosition = null;
	        PlateSheetNumber = null;
        }

        private void SelectAllParts()
        {
            // With no rows loaded, no row changes, but the commands are still re-checked below.
            if (Items != null && Items.Any())
            {
                if (IsAllSelected)
                {
                    // Select-all skips locked rows, but clearing resets every row.
                    Items.Where(y => y.IsPartSelectable).ToList().ForEach(x => x.IsSelected = true);
                }
                else
                {
                    // Clearing unticks every row, locked ones included, so the selection is fully
                    // reset.
                    Items.ToList().ForEach(x => x.IsSelected = false);
                }
            }
            RaiseCommandChanges();
        }

        private void OnSelectedPartChanged()
        {
            // True when no selectable row is left unticked, except that when every row is locked
            // it is always false. With 3 rows of which 1 is locked and 2 ticked, it is true.
            _isAllSelected = !Items.Where(x => !x.IsSelected && x.IsPartSelectable || Items.Count() == Items.Where(y => !y.IsPartSelectable).Count()).Any();
            // The backing field is set directly so that SelectAllParts does not run again and
            // overwrite the user's choice.
            RaisePropertyChanged(() => IsAllSelected);
            // The Add command depends on whether any row is ticked, so it is re-checked after
            // every row selection change.
            RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            // Dropping the commands means any later read of the command properties builds new
            // ones. Nulling the callbacks stops this object from calling back into its owner.
            if (_searchCommand != null) { _searchCommand = null; }
            if (_clearCommand != null) { _clearCommand = null; }
            if (_addPartsCommand != null) { _addPartsCommand = null; }
            if (RaiseCommandChanged != null) { RaiseCommandChanged = null; }
            if (OnPartAdded != null) { OnPartAdded = null; }
            if (OnSearching != null) { OnSearching = null; }
            if (ParentRaiseNavigationChangedCommand != null) { ParentRaiseNavigationChangedCommand = null; }

            base.Cleanup();
        }

        #endregion
    }
}
