/*
 * A paged, auto-paging list of spare parts for one vessel, optionally limited to one component,
 * from which the user picks parts. GetItems builds a SearchPartRequest from the filter properties,
 * calls the vessel service API and wraps each result in a SearchPartResponseViewModel. It
 * subscribes to each item's selection changes and locks any part that matches one already in
 * addedParts. A selection change recomputes IsAllSelected, re-queries SearchCommand and calls
 * OnSelectionChanged. SearchCommand reloads the list through Refresh and is enabled only while a
 * part name is entered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Threading;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel
{
    public partial class MapSparesCollectionViewModel : BaseScrollCollection<SearchPartResponseViewModel>
    {
        #region Constructor
        /// <summary>
        /// Each added part is converted with as. A null or empty list leaves _addedParts null, and
        /// GetItems then treats nothing as already added.
        /// </summary>
        public MapSparesCollectionViewModel(INavigationContext navigationContext, List<object> addedParts, string vesselId, string componentId) : base(navigationContext, false)
        {
            AutoPage = true;
            if (addedParts != null && addedParts.Any())
            {
                _addedParts = new List<HotelDefectComponentSparesViewModel>();
                addedParts.ForEach(addedPart => _addedParts.Add(addedPart as HotelDefectComponentSparesViewModel));
            }

            _vesselId = vesselId;
            _componentId = componentId;
        }
        #endregion


        #region Fields
        /// <summary>
        /// A public delegate field that the owner sets. It is called after every item selection
        /// change, once IsAllSelected and the command state have been updated.
        /// </summary>
        public Action OnSelectionChanged;
        private List<HotelDefectComponentSparesViewModel> _addedParts;
        private string _vesselId;
        private string _componentId;
        private bool _isAllSelected;
        private string _partName;
        private string _makerReferenceNumber;
        private string _plateSheetNumber;
        private string _drawingPosition;
        private bool _isComponentColumnVisible;
        private bool _isConsumable;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        #endregion

        #region Properties
        /// <summary>
        /// Read-only. Only OnSelectedPartChanged writes the field, so the value reflects the last
        /// selection change and not the current page contents.
        /// </summary>
        public bool IsAllSelected
        {
            get => _isAllSelected;
        }

        public string PartName
        {
            get => _partName;
            set => Set(() => PartName, ref _partName, value);
        }

        public string MakerReferenceNumber
        {
            get => _makerReferenceNumber;
            set => Set(() => MakerReferenceNumber, ref _makerReferenceNumber, value);
        }

        public string PlateSheetNumber
        {
            get => _plateSheetNumber;
            set => Set(() => PlateSheetNumber, ref _plateSheetNumber, value);
        }

        public string DrawingPosition
        {
            get => _drawingPosition;
            set => Set(() => DrawingPosition, ref _drawingPosition, value);
        }
        /// <summary>
        /// When true, GetSearchRequest passes _componentId, so results are limited to that
        /// component. When false, it passes null for the component.
        /// </summary>
        public bool IsInComponent => _isInComponent;

        public bool IsComponentColumnVisible => _isComponentColumnVisible;

        public bool IsConsumable => _isConsumable;
        public bool IsSparePart => _isSparePart;

        public RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
        public RelayCommand ClearCommand => _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearchParameters));
        #endregion 

        #region Fields
        private bool _isInComponent = true;
        private bool _isSparePart = true;
        #endregion


        #region Methods
        /// <summary>
        /// A cancelled request is swallowed and leaves result null. A null result or a null Result
        /// list then returns EmptyResult rather than throwing.
        /// </summary>
        protected async override Task<ScrollResult<List<SearchPartResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<SearchPartResponse>> result = null;
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetPartsForReportWorkOrder(new CorePagedRequest<SearchPartRequest>(request, GetSearchRequest()), token);
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            if (result != null && result.Result != null)
            {
                var partResponse = result.Result.Select(x => new SearchPartResponseViewModel(x, NavigationContext)).ToList();
                // Every loaded item is subscribed here. This is how a click on any row reaches
                // OnSelectedPartChanged.
                partResponse.ForEach(x => x.SelectionChanged += OnSelectedPartChanged);
                if (_addedParts != null && _addedParts.Any())
                {
                    foreach (var item in _addedParts)
                    {
                        // A result row is locked when its VesselInventoryId equals the added
                        // part's VivId, its LocationId is blank or equals PltId, and its MlaId is
                        // blank or equals MlaId. For example, with an added part of VivId V1,
                        // PltId L2 and MlaId M3, a V1 row with blank location and MlaId M3 is
                        // locked, but a V1 row at location L9 is not.
                        partResponse.Where(y => (y.VesselInventoryId == item.VivId
                            && (string.IsNullOrWhiteSpace(y.LocationId) || y.LocationId == item.PltId)
                            && (string.IsNullOrWhiteSpace(y.MlaId) || y.MlaId == item.MlaId)))
                            .ToList().ForEach(x => x.IsPartSelectable = false);
                    }

                }
                // Paging metadata is passed through from the API response unchanged, so the base
                // class pages using the server's totals.
                return new ScrollResult<List<SearchPartResponseViewModel>>(partResponse, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }
            return ScrollResult<List<SearchPartResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Filter values are read when the page is requested, so changes made between pages apply
        /// to the next page that is fetched. Full-text search is off, and spares are linked to the
        /// component.
        /// </summary>
        private SearchPartRequest GetSearchRequest()
        {
            // The IsStoreConsumables is always false
            return new SearchPartRequest()
            {
                ComponentId = IsInComponent ? _componentId : null, // Attach to Component
                DrawingPosition = DrawingPosition, // Drawing Position
                IsFullTextSearch = false,
                LinkSpareToComponent = true, // Link Spare to Component
                IsStoreConsumables = false, // Store Consumables
                MakerReferenceNumber = MakerReferenceNumber, // Maker Ref Nr
                PartName = _partName, // Name
                PlateSheetNumber = _plateSheetNumber, // Plate/Sheet Nr
                VesselId = _vesselId // Vessel
            };
        }

        /// <summary>
        /// Reloads the list from the first page with the current criteria.
        /// </summary>
        private void Search()
        {
            Refresh();
        }

        /// <summary>
        /// Clears all four filters but does not reload. The list keeps its current results until
        /// Search runs again.
        /// </summary>
        private void ClearSearchParameters()
        {
            DrawingPosition = PlateSheetNumber = MakerReferenceNumber = PartName = null;
        }

        private bool CanSearch()
        {
            return !string.IsNullOrWhiteSpace(PartName);
        }

        private void OnSelectedPartChanged()
        {
            // An item fails the test when it is selectable but not selected. The extra Count test
            // makes every item fail when all items are unselectable. For example, with 3 items, 1
            // locked and 2 selected, the result is true; with all 3 locked, it is false. With no
            // items at all, Any is false and the result is true.
            _isAllSelected = !Items.Where(x => !(x.IsSelected || !x.IsPartSelectable) || Items.Count() == Items.Where(y => !y.IsPartSelectable).Count()).Any();
            RaisePropertyChanged(() => IsAllSelected);
            RaiseCommandChanges();
            RaiseOnSelectionChanged();
        }
        private void RaiseCommandChanges()
        {
            // The check avoids creating the command through the property getter when no view has
            // bound to it yet.
            if (_searchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }
        }
        private void RaiseOnSelectionChanged()
        {
            OnSelectionChanged?.Invoke();
        }

        /// <summary>
        /// When IsAllSelected is true, only selectable items are ticked, so locked parts stay
        /// unselected. Otherwise every item is unticked, including locked ones. The command state
        /// is refreshed in either case, even when Items is null or empty.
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

        /// <summary>
        ///   <para>Called just before this object gets discarded. Can be used to potentially dispose of whatever resources this object holds.</para>
        /// </summary>
        public override void Cleanup()
        {
            // The added-parts list is cleared and released so the lock rules no longer apply if a
            // page is loaded afterwards.
            _searchCommand = null;
            if (_addedParts != null)
            {
                _addedParts.Clear();
                _addedParts = null;
            }
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Unlike the filter properties, this setter always raises the notification, even when the
        /// value has not changed. A new value is used only by the next request and does not trigger
        /// a reload by itself.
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

        /// <summary>
        /// Like VesselId, this setter notifies on every set. The change takes effect on the next
        /// request, and only while IsInComponent is true.
        /// </summary>
        public string ComponentId
        {
            get { return _componentId; }
            set
            {
                _componentId = value;
                RaisePropertyChanged(() => ComponentId);
            }
        }
    }
}
