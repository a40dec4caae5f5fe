/*
 * Pages spare-part search results for one vessel from the vessel service's GetSpareParts call,
 * turning each returned part into a selectable row view model. The filter properties (part name,
 * maker reference, drawing position, plate sheet number) are read again each time GetItems builds
 * a page request, and SearchParts starts that reload through the base Refresh. Each fetched row
 * reports selection changes back, which keeps the select-all flag and the add command's
 * availability current. AddParts sends the selected rows in an EntityChangedMessage keyed by the
 * parent id. The public Action fields let an owning view model react to command, add, search and
 * selection events, and Cleanup clears them.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class CommonSpareScrollCollectionViewModel : BaseScrollCollection<SearchPartResponseViewModel>
    {
        #region Fields
        private string _componentId;
        /// <summary>
        /// Ids of parts the caller has already added. Rows in each fetched page whose PartId is in
        /// this list get IsPartSelectable set to false. The caller's list is stored by reference,
        /// so later changes to it affect the pages fetched after that.
        /// </summary>
        private List<string> _addedPartIds;
        private string _parentId;
        private string _vesselId;
        private bool _isMapSpare;
        private string _partName;
        private string _makerReference;
        private string _drawingPosition;
        /// <summary>
        /// Starts true and is not assigned anywhere else in this class, so GetItems scopes every
        /// request to _componentId and CanSearchParts returns true.
        /// </summary>
        private bool _isInComponent = true;
        private bool _isComponentColumnVisible;
        private bool _isComponentCheckboxVisible;
        private bool _isConsumable;
        private bool _isSparePart = true;
        private bool _isAllSelected;
        private string _plateSheetNumber;
        /// <summary>
        /// Owner callbacks. RaiseCommandChanged runs after each command-state refresh, OnPartAdded
        /// after an add message is sent, ParentRaiseNavigationChangedCommand before the base
        /// selection handling, and OnSearching after a search refresh.
        /// </summary>
        public Action RaiseCommandChanged;
        public Action OnPartAdded;
        public Action ParentRaiseNavigationChangedCommand;
        public Action OnSearching;
        #endregion
        #region Constructor
        /// <summary>
        /// The runtime constructor only stores its arguments; no data is fetched until the base
        /// class pages in items through GetItems.
        /// </summary>
        public CommonSpareScrollCollectionViewModel(INavigationContext context,
            string vesselId, string componentId, string parentId, List<string> addedPartIds, bool isMapSpare)
            : base(context, autoSelect: false)
        {
            AutoPage = true;
            _vesselId = vesselId;
            _parentId = parentId;
            _componentId = componentId;
            _addedPartIds = addedPartIds;
            _isMapSpare = isMapSpare;
        }
        /// <summary>
        /// Design-time constructor that fills sample filters and one sample row only when
        /// IsInDesignMode is true.
        /// </summary>
        public CommonSpareScrollCollectionViewModel()
         : base(Services.Default.NavigationContext.DesignContext(), autoSelect: false)
        {

            if (IsInDesignMode)
            {
                PartName = "Ball Bearing";
                MakerReference = "42";
                DrawingPosition = "Pos";

                Add(new SearchPartResponseViewModel(new SearchPartResponse()
                {
                    ComponentName = "Main Generator",
                    PartName = "Ball Bearing",
                    MakerReferenceNumber = "42",
                    QuantityROB = 5,
                    DrawingPosition = "Pos. 20",
                }, NavigationContext));

                IsAllSelected = true;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Only this filter setter refreshes command state, because CanSearchParts reads PartName
        /// and no other filter.
        /// </summary>
        public string PartName { get { return _partName; } set { _partName = value; RaisePropertyChanged(() => PartName); RaiseCommandChanges(); } }

        public string MakerReference { get { return _makerReference; } set { _makerReference = value; RaisePropertyChanged(() => MakerReference); } }

        public string DrawingPosition { get { return _drawingPosition; } set { _drawingPosition = value; RaisePropertyChanged(() => DrawingPosition); } }

        public bool IsInComponent { get { return _isInComponent; } }

        public bool IsComponentColumnVisible { get { return _isComponentColumnVisible; } set { _isComponentColumnVisible = value; RaisePropertyChanged(() => IsComponentColumnVisible); } }

        public bool IsComponentCheckboxVisible { get { return _isComponentCheckboxVisible; } set { Set(() => IsComponentCheckboxVisible, ref _isComponentCheckboxVisible, value); } }

        public bool IsConsumable { get { return _isConsumable; } }

        public bool IsSparePart { get { return _isSparePart; } }

        /// <summary>
        /// The setter pushes the value down to the rows through SelectAllParts.
        /// OnSelectedPartChanged writes the field directly, so a row click does not select or clear
        /// every row in turn.
        /// </summary>
        public bool IsAllSelected { get { return _isAllSelected; } set { _isAllSelected = value; RaisePropertyChanged(() => IsAllSelected); SelectAllParts(); } }
        public string PlateSheetNumber { get { return _plateSheetNumber; } set { _plateSheetNumber = value; RaisePropertyChanged(() => PlateSheetNumber); } }
        #endregion

        #region Commands

        private RelayCommand _searchCommand;

        public RelayCommand SearchCommand
        {
            // Created lazily. RaiseCommandChanges checks the backing fields first, so a state
            // refresh never creates a command.
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(SearchParts, CanSearchParts)); }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearchFilters)); }
        }
        private RelayCommand _addPartsCommand;

        public RelayCommand AddPartsCommand
        {
            get
            {
                return _addPartsCommand ?? (_addPartsCommand = new RelayCommand(AddParts, CanAddParts));
            }
        }


        #endregion


        #region Methods

        /// <summary>
        /// Builds a fresh SearchPartRequest from the current filters for every page.
        /// IsStoreConsumables is always false, and LinkSpareToComponent comes from the
        /// constructor's isMapSpare flag.
        /// </summary>
        protected override async Task<ScrollResult<List<SearchPartResponseViewModel>>>
            GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<SearchPartResponse>> result = null;

            var req = new SearchPartRequest();
            req.PartName = PartName;
            req.MakerReferenceNumber = MakerReference;
            req.DrawingPosition = DrawingPosition;
            req.IsStoreConsumables = false;
            req.PlateSheetNumber = PlateSheetNumber;
            req.LinkSpareToComponent = _isMapSpare;

            if (IsInComponent)
            {
                req.ComponentId = _componentId;
            }
            req.VesselId = _vesselId;
            // A cancelled fetch is caught and leaves result null, so the page falls through to
            // EmptyResult instead of throwing.
            try
            {
                var corePageRequest = new CorePagedRequest<SearchPartRequest>(request, req);
                result = await VMService.DataService.VesselServiceCoreAPI.GetSpareParts(corePageRequest, token);
            }
            catch (OperationCanceledException) { }

            if (result != null && result.Result != null)
            {
                List<SearchPartResponseViewModel> data = result.Result.Select(x => new SearchPartResponseViewModel(x, NavigationContext)).ToList();
                // Wiring each row to OnSelectedPartChanged keeps IsAllSelected and AddPartsCommand
                // in step with single-row clicks.
                data.ForEach(x => x.SelectionChanged += OnSelectedPartChanged);
                // Example: with added ids [P1], a page containing rows P1 and P2 leaves only P2
                // selectable.
                if (_addedPartIds != null && _addedPartIds.Any())
                    data.Where(y => _addedPartIds.Contains(y.PartId)).ToList().ForEach(x => x.IsPartSelectable = false);
                // Paging metadata is copied unchanged from the service response.
                return new ScrollResult<List<SearchPartResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<SearchPartResponseViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            ParentRaiseNavigationChangedCommand?.Invoke();
            base.OnSelectedItemChanged();
        }
        /// <summary>
        /// Refuses the add when two selected rows share a PartId. Example: selected rows A, B, A
        /// give distinct ids A and B; A counts 2, so isUnique becomes false, a warning is shown and
        /// no message is sent. Otherwise the message goes out under the _parentId token, with
        /// NavigationContext.ID (or an empty string) as its sender id, and then OnPartAdded runs.
        /// </summary>
        private void AddParts()
        {
            var selectedSpares = new List<SearchPartResponseViewModel>();
            selectedSpares.AddRange(Items.Where(x => x.IsSelected).ToList());

            bool isUnique = true;
            var partIds = selectedSpares.Select(x => x.PartId).Distinct().ToList();
            foreach (string partId in partIds)
            {
                if (selectedSpares.Where(x => x.PartId == partId).Count() > 1)
                {
                    isUnique = false;
                    break;
                }
            }
            if (isUnique)
            {
                Messenger.Default.Send(new EntityChangedMessage<List<SearchPartResponseViewModel>>(selectedSpares, ChangeTypes.Add, NavigationContext != null ? NavigationContext.ID : string.Empty), _parentId);
                OnPartAdded?.Invoke();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Same spare part(s) cannot be selected more than once.");
            }
        }

        private bool CanAddParts()
        {
            return Items != null && Items.Any(x => x.IsSelected);
        }
        private void RaiseCommandChanges()
        {
            if (_addPartsCommand != null)
                AddPartsCommand.RaiseCanExecuteChanged();
            if (_searchCommand != null)
                SearchCommand.RaiseCanExecuteChanged();
            RaiseCommandChanged?.Invoke();
        }

        /// <summary>
        /// Search is enabled when scoped to a component, or otherwise only when PartName has
        /// non-blank text.
        /// </summary>
        private bool CanSearchParts()
        {
            return IsInComponent || !string.IsNullOrWhiteSpace(PartName);
        }

        private void SearchParts()
        {
            // The component column is shown only when results are not limited to one component.
            IsComponentColumnVisible = IsInComponent ? false : true;
            Refresh();
            RaiseSearchAction();
        }
        private void RaiseSearchAction()
        {
            OnSearching?.Invoke();
        }
        private void ClearSearchFilters()
        {
            PartName = null;
            MakerReference = null;
            DrawingPosition = null;
            PlateSheetNumber = null;
        }

        /// <summary>
        /// Selecting all touches only selectable rows, but clearing resets every row, including
        /// unselectable ones. With no rows nothing changes, though command state is still
        /// refreshed.
        /// </summary>
        private void SelectAllParts()
        {
            if (Items != null && Items.Any())
            {
                if (IsAllSelected)
                {
                    Items.Where(y => y.IsPartSelectable).ToList().ForEach(x => x.IsSelected = true);
                }
                else
                {
                    Items.ToList().ForEach(x => x.IsSelected = false);
                }
            }
            RaiseCommandChanges();
        }

        private void OnSelectedPartChanged()
        {
            // The flag is false if any selectable row is unselected, or if every row is
            // unselectable. Example: rows {selectable, selected} and {selectable, unselected} give
            // false; two selectable, selected rows give true; two unselectable rows give false.
            _isAllSelected = Items.Where(x => (x.IsSelected == false && x.IsPartSelectable == true) || (Items.Count() == Items.Where(y => y.IsPartSelectable == false).Count())).Any() ? false : true;
            RaisePropertyChanged(() => IsAllSelected);

            RaiseCommandChanges();
        }
        /// <summary>
        /// Drops the lazily built commands and the owner callbacks before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_searchCommand != null) _searchCommand = null;

            if (_clearCommand != null) _clearCommand = null;

            if (_addPartsCommand != null) _addPartsCommand = null;
            if (RaiseCommandChanged != null) RaiseCommandChanged = null;
            if (OnPartAdded != null) OnPartAdded = null;
            if (OnSearching != null) OnSearching = null;
            if (ParentRaiseNavigationChangedCommand != null) ParentRaiseNavigationChangedCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
