/*
 * Pages through vessel part search results for a defect and lets the user pick parts to add.
 * GetItems builds a SearchPartRequest from the filter properties, fetches one page from the vessel
 * core API, and wraps each result in a view model wired to OnSelectedPartChanged. Parts that are
 * already in the added list come back selected and locked. Each filter or selection change
 * re-evaluates the Search and Add commands and fires RaiseCommandChanged. AddParts sends the newly
 * selected part entities through the default Messenger under the "SelectedSparePartList" token,
 * then invokes OnPartAdded so the host can close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.MapSpare
{
    public class DefectSparePartScrollCollectionViewModel : BaseScrollCollection<SearchPartResponseViewModel>
    {

        #region Public Variables

        /// <summary>
        /// These are public delegate fields that owners assign directly; DefectFindSpareViewModel
        /// attaches OnPartAdded. Cleanup nulls both.
        /// </summary>
        public Action RaiseCommandChanged, OnPartAdded;

        #endregion
        #region Private Variables
        private string _componentId;
        /// <summary>
        /// Holds the parts chosen before this search. They are matched to rows by the three-field
        /// key VesselInventoryId, LocationId and MlaId, both in GetItems and in AddParts.
        /// </summary>
        List<SearchPartResponseViewModel> _addedParts;
        string _parentId;
        string _vesselId;
        #endregion

        #region Public Properties

        string _partName;
        public string PartName
        {
            get
            {
                return _partName;
            }
            set
            {
                // Re-evaluation happens only when the value really changes; assigning the same
                // text does nothing.
                if (Set(() => PartName, ref _partName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        string _makerReference;
        public string MakerReference
        {
            get
            {
                return _makerReference;
            }
            set
            {
                if (Set(() => MakerReference, ref _makerReference, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        string _drawingPosition;
        public string DrawingPosition
        {
            get
            {
                return _drawingPosition;
            }
            set
            {
                if (Set(() => DrawingPosition, ref _drawingPosition, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Defaults to true, so the search starts limited to the component and CanSearchParts
        /// allows a search even with no part name.
        /// </summary>
        bool _searchInComponent = true;
        public bool SearchInComponent
        {
            get
            {
                return _searchInComponent;
            }
            set
            {
                if (Set(() => SearchInComponent, ref _searchInComponent, value))
                {
                    RaiseCommandChanges();
                }
            }
        }


        string _location;
        public string Location
        {
            get
            {
                return _location;
            }
            set
            {
                if (Set(() => Location, ref _location, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        string _plateSheetNo;
        public string PlateSheetNo
        {
            get
            {
                return _plateSheetNo;
            }
            set
            {
                if (Set(() => PlateSheetNo, ref _plateSheetNo, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        bool _isSparePart = true;
        /// <summary>
        /// Gets or sets IsSparePart
        /// </summary>
        public bool IsSparePart
        {
            get { return _isSparePart; }
            // Unlike the filter properties, this setter does not re-evaluate command states.
            set { Set(() => IsSparePart, ref _isSparePart, value); }
        }

        private RelayCommand _searchCommand;
        /// <summary>
        /// Gets the SearchCommand.
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                // Whether SearchCommand is enabled comes from CanSearchParts, which
                // RaiseCommandChanges re-queries.
                return _searchCommand
                    ?? (_searchCommand = new RelayCommand(SearchParts, CanSearchParts));
            }
        }

        private RelayCommand _clearCommand;
        /// <summary>
        /// Gets the ClearCommand.
        /// </summary>
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand
                    ?? (_clearCommand = new RelayCommand(ClearSearchFilters));
            }
        }

        private RelayCommand _addPartsCommand;
        /// <summary>
        /// Gets the AddPartsCommand.
        /// </summary>
        public RelayCommand AddPartsCommand
        {
            get
            {
                return _addPartsCommand
                    ?? (_addPartsCommand = new RelayCommand(AddParts, CanAddParts));
            }
        }

        #endregion

        #region Constructors

        public DefectSparePartScrollCollectionViewModel(INavigationContext context, string vesselId, string componentId, string parentId, List<SearchPartResponseViewModel> addedParts)
            : base(context, false)
        {
            _vesselId = vesselId;
            _parentId = parentId;
            _componentId = componentId;
            // The list reference is stored as is, not copied, so clearing it in Cleanup empties
            // the caller's list as well.
            _addedParts = addedParts;
        }

        public DefectSparePartScrollCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            {
                Add(new SearchPartResponseViewModel(new SearchPartResponse()
                {
                    PartName = "Ball Bearing",
                    MakerReferenceNumber = "42",
                    QuantityROB = 5,
                    DrawingPosition = "Pos. 20",
                    ComponentName = "Main Generator",
                    AvailableStock = 5,
                }, NavigationContext));
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Returns item collection asynchronously
        /// </summary>
        /// <param name="request">Page pRequest object.</param>
        /// <param name="token">Cancellation token object.</param>
        /// <returns>Returns list of item</returns>
        protected async override Task<ScrollResult<List<SearchPartResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<SearchPartResponse>> result = null;
            // IsStoreConsumables is always false here. When SearchInComponent is off, ComponentId
            // is sent as null, which drops the component filter from the request.
            SearchPartRequest filterCondition = new SearchPartRequest()
            {
                PartName = PartName,
                MakerReferenceNumber = MakerReference,
                DrawingPosition = DrawingPosition,
                VesselId = _vesselId,
                IsStoreConsumables = false,
                ComponentId = SearchInComponent ? _componentId : null
            };

            // A cancelled call leaves result null, so the method returns an empty result instead
            // of throwing; any other exception propagates to the caller.
            try
            {
                CorePagedRequest<SearchPartRequest> corePageRequest =
                new CorePagedRequest<SearchPartRequest>(request, filterCondition);
                result = await this.VMService.DataService.VesselServiceCoreAPI.GetPartsForReportWorkOrder(corePageRequest, token);
            }
            catch (OperationCanceledException)
            {
                //Exception is expected,
                //when user tuns pages very quickly and previous call is canceled
            }
            // A null response, or a response with a null Result list, falls through to
            // EmptyResult.
            if (result != null && result.Result != null)
            {
                List<SearchPartResponseViewModel> data = result.Result.Select(x => new SearchPartResponseViewModel(x, this.NavigationContext)).ToList();
                // Every row on the page is subscribed, so ticking or unticking a row re-evaluates
                // AddPartsCommand.
                data.ForEach(x => x.SelectionChanged += OnSelectedPartChanged);

                if (_addedParts != null && _addedParts.Any())
                {

                    foreach (var item in _addedParts)
                    {

                        // Example: an added part whose inventory, location and MLA ids match a row
                        // on this page marks that row selected and not selectable. Added parts
                        // that are not on this page match nothing here.
                        data.Where(y => y.VesselInventoryId == item.VesselInventoryId && y.LocationId == item.LocationId && y.MlaId == item.MlaId).ToList().ForEach(x =>
                        {
                            //Make disable the same until it is removed by subtask
                            x.IsPartSelectable = false;
                            x.IsSelected = true;
                        });


                    }
                }

                // The paging figures are copied from the response, so the base collection pages by
                // the server's counts.
                return new ScrollResult<List<SearchPartResponseViewModel>>(
                    data,
                    result.TotalPages,
                    result.TotalRecords,
                    result.PageSize,
                    result.PageNumber);
            }
            return ScrollResult<List<SearchPartResponseViewModel>>.EmptyResult();
        }

        #endregion

        #region Methods

        private void AddParts()
        {
            var selectedPartResponseViewModels = new List<SearchPartResponseViewModel>();
            // Only rows currently loaded in Items are considered.
            selectedPartResponseViewModels.AddRange(Items.Where(x => x.IsSelected).ToList<SearchPartResponseViewModel>());

            List<SearchPartResponse> selectedSparePart = null;

            // Rows that were already added come back selected from GetItems, so they are removed
            // by key here. For example, 3 selected rows with 1 matching an added part send 2
            // entities.
            if (_addedParts != null && _addedParts.Any())
            {
                //Get the list of Selected Part that are not already there in _addedParts.
                selectedSparePart = selectedPartResponseViewModels.Where(x => !_addedParts.Any(y => y.VesselInventoryId == x.VesselInventoryId && y.LocationId == x.LocationId && y.MlaId == x.MlaId)).Select(x => x.Entity).ToList();
            }
            else
            {
                //Add all the selected parts
                selectedSparePart = selectedPartResponseViewModels.Where(y => y.IsSelected).Select(x => x.Entity).ToList();
            }

            // Recipients registered for List<SearchPartResponse> with this token get the list. It
            // is empty when only locked, pre-selected rows are selected.
            Messenger.Default.Send(selectedSparePart, "SelectedSparePartList");

            // OnPartAdded is raised after the message, so the host closes only once the parts have
            // been sent.
            if (OnPartAdded != null)
            {
                OnPartAdded();
            }
        }

        private bool CanAddParts()
        {
            // Rows pre-selected as already added also count as selected here.
            return Items != null && Items.Any(x => x.IsSelected);
        }

        private void RaiseCommandChanges()
        {
            // The backing fields are tested so that raising change events never forces a command
            // to be created lazily.
            if (_addPartsCommand != null)
            {
                AddPartsCommand.RaiseCanExecuteChanged();
            }
            if (_searchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }

            if (RaiseCommandChanged != null)
                RaiseCommandChanged();
        }

        private bool CanSearchParts()
        {
            // Example: a blank PartName with SearchInComponent false disables search; either a
            // name or the component scope enables it.
            return !string.IsNullOrWhiteSpace(PartName) || SearchInComponent;
        }

        private void SearchParts()
        {
            // Search has no query of its own; it relies on the base collection's Refresh.
            Refresh();
        }

        private void ClearSearchFilters()
        {
            // SearchInComponent is not reset, so after a clear the component scope remains and
            // search stays enabled. Each setter re-evaluates the commands.
            PartName = null;
            MakerReference = null;
            DrawingPosition = null;
            Location = null;
            PlateSheetNo = null;
        }
        #endregion
        void OnSelectedPartChanged()
        {
            RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            // Nulling the delegates drops this collection's references to the owners' handlers.
            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged = null;
            }
            if (OnPartAdded != null)
            {
                OnPartAdded = null;
            }

            if (_searchCommand != null) { _searchCommand = null; }
            if (_clearCommand != null) { _clearCommand = null; }
            if (_addPartsCommand != null) { _addPartsCommand = null; }
            if(_addedParts!=null)
            {
                // This clears the same list instance that the popup view model also clears in its
                // own cleanup.
                _addedParts.Clear();
                _addedParts = null;
            }
            // Base cleanup runs after this collection's own handlers, commands and list are
            // released.
            base.Cleanup();
        }
    }
}
