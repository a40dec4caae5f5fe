/*
 * Drives a paged, filterable part search: the filter properties feed a SearchPartRequest that
 * GetItems sends to the vessel core API. Returned parts are wrapped, wired for selection changes
 * and marked unselectable when they match parts already added. Selecting parts, one by one or
 * through IsAllSelected, updates the commands' can-execute state. AddParts then broadcasts the
 * selection to recipients registered under the parent id and invokes OnPartAdded so the host can
 * close. Filter changes go through RaiseCommandChanges, which re-evaluates only commands already
 * created and then calls the external RaiseCommandChanged callback.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Common;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddParts
{
    public class PartScrollCollectionViewModel : BaseScrollCollection<SearchPartResponseViewModel>
    {
        /// <summary>
        /// Optional callbacks set by the owner: RaiseCommandChanged fires after command states are
        /// re-evaluated, and OnPartAdded fires after the selection has been sent.
        /// </summary>
        public Action RaiseCommandChanged;
        public Action OnPartAdded;

        private string _componentId;
        /// <summary>
        /// Parts the caller has already added; matching rows in each loaded page are made
        /// unselectable. It is null when the parameter's SparesList is not a List of this type.
        /// </summary>
        private readonly List<SearchPartResponseViewModel> _addedParts;
        private string _parentId;
        private string _vesselId;
        private string _sourceId;
        private string _sourceTypeId;

        #region Properties
        private string _partName;
        public string PartName
        {
            get => _partName;
            set
            {
                if (Set(() => PartName, ref _partName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private string _makerReference;
        public string MakerReference
        {
            get => _makerReference;
            set
            {
                if (Set(() => MakerReference, ref _makerReference, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private string _drawingPosition;
        public string DrawingPosition
        {
            get => _drawingPosition;
            set
            {
                if (Set(() => DrawingPosition, ref _drawingPosition, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private bool _isAllSelected;
        public bool IsAllSelected
        {
            get => _isAllSelected;
            set
            {
                if (Set(() => IsAllSelected, ref _isAllSelected, value))
                {
                    SelectAllParts();
                }
            }
        }

        /// <summary>
        /// Defaults to true, so a search scoped to the current component can run without a part
        /// name.
        /// </summary>
        private bool _searchInComponent = true;
        public bool SearchInComponent
        {
            get => _searchInComponent;
            set
            {
                if (Set(() => SearchInComponent, ref _searchInComponent, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        private string _location;
        public string Location
        {
            get => _location;
            set
            {
                if (Set(() => Location, ref _location, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        private string _plateSheetNo;
        public string PlateSheetNo
        {
            get => _plateSheetNo;
            set
            {
                if (Set(() => PlateSheetNo, ref _plateSheetNo, value))
                {
                    RaiseCommandChanges();
                }
            }
        }


        private bool _isSparePart = true;
        public bool IsSparePart
        {
            get => _isSparePart;
            set
            {
                Set(() => IsSparePart, ref _isSparePart, value);
            }
        }

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchParts, CanSearchParts));
            }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearchFilters));
            }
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
        /// <summary>
        /// Copies the caller's identifiers for later use by GetItems and AddParts; with a null
        /// parameter they all stay null.
        /// </summary>
        public PartScrollCollectionViewModel(INavigationContext context, PMSNavigationParameter addedPartParameters) : base(context, false)
        {

            if (addedPartParameters != null)
            {
                _vesselId = addedPartParameters.VesselId;
                _parentId = addedPartParameters.ParentId;
                _componentId = addedPartParameters.ComponentId;
                _sourceId = addedPartParameters.SourceId;
                _sourceTypeId = addedPartParameters.SourceTypeId;
                _addedParts = addedPartParameters.SparesList as List<SearchPartResponseViewModel>;
            }
        }

        public PartScrollCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            {
                Add(new SearchPartResponseViewModel(new SearchPartResponse()
                {
                    ComponentName = "Main Generator",
                    PartName = "Ball Bearing",
                    MakerReferenceNumber = "42",
                    QuantityROB = 5,
                    AvailableStock = 5,
                    DrawingPosition = "Pos. 20"
                }, NavigationContext));
                // Setting the property runs SelectAllParts, so the sample row appears selected in
                // the designer.
                IsAllSelected = true;
            }
        }

        protected override async Task<ScrollResult<List<SearchPartResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<SearchPartResponse>> result = null;

            // Part name, maker reference and drawing position are sent as typed, and the component
            // filter applies only while SearchInComponent is true.
            SearchPartRequest searchPartRequest = new SearchPartRequest()
            {
                PartName = PartName,
                MakerReferenceNumber = MakerReference,
                DrawingPosition = DrawingPosition,
                VesselId = _vesselId,
                IsStoreConsumables = false,
                ComponentId = SearchInComponent ? _componentId : null,
                SourceId = _sourceId,
                SourceTypeId = _sourceTypeId
            };


            try
            {
                CorePagedRequest<SearchPartRequest> corePageRequest = new CorePagedRequest<SearchPartRequest>(request, searchPartRequest);
                // A cancelled request is swallowed, which leaves result null, so the method
                // returns an empty result instead of throwing.
                result = await VMService.DataService.VesselServiceCoreAPI.GetPartsForReportWorkOrder(corePageRequest, token);
            }
            catch (OperationCanceledException) { }

            if (result != null && result.Result != null)
            {
                List<SearchPartResponseViewModel> data = result.Result.Select(x => new SearchPartResponseViewModel(x, NavigationContext)).ToList();
                // Each row reports its own selection changes back, which keeps IsAllSelected and
                // the add command in step.
                data.ForEach(x => x.SelectionChanged += OnSelectedPartChanged);

                if (_addedParts != null && _addedParts.Any())
                {
                    foreach (var item in _addedParts)
                    {
                        // A row counts as already added only when VesselInventoryId, LocationId
                        // and MlaId all match; for example, the same inventory item at another
                        // location stays selectable.
                        data.Where(y => y.VesselInventoryId == item.VesselInventoryId &&
                            y.LocationId == item.LocationId &&
                            y.MlaId == item.MlaId).ToList().ForEach(x => x.IsPartSelectable = false);
                    }
                }
                return new ScrollResult<List<SearchPartResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }
            return ScrollResult<List<SearchPartResponseViewModel>>.EmptyResult();
        }

        private void AddParts()
        {
            List<SearchPartResponseViewModel> partsSelected = new List<SearchPartResponseViewModel>();
            // Only rows currently held in Items are considered.
            partsSelected.AddRange(Items.Where(x => x.IsSelected).ToList());

            // The message uses _parentId as the Messenger token, so only recipients registered
            // with that same token receive it. The navigation context ID, or an empty string when
            // there is no context, travels inside the message.
            Messenger.Default.Send(new EntityChangedMessage<List<SearchPartResponseViewModel>>(partsSelected, ChangeTypes.Add, NavigationContext != null ? NavigationContext.ID : string.Empty), _parentId);
            OnPartAdded?.Invoke();
        }

        private bool CanAddParts()
        {
            // Adding is enabled as soon as any loaded row is selected.
            return Items != null && Items.Any(x => x.IsSelected);
        }

        void RaiseCommandChanges()
        {
            // Checking the backing fields avoids creating a command just to notify it.
            if (_addPartsCommand != null)
            {
                AddPartsCommand.RaiseCanExecuteChanged();
            }
            if (_searchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }
            RaiseCommandChanged?.Invoke();
        }

        private bool CanSearchParts()
        {
            // Example: with SearchInComponent false and PartName blank or whitespace, searching is
            // disabled; entering any name enables it again.
            return !string.IsNullOrWhiteSpace(PartName) || SearchInComponent;
        }

        private void SearchParts()
        {
            Refresh();
        }
        private void ClearSearchFilters()
        {
            // Each assignment raises command changes. SearchInComponent keeps its value, and the
            // list is not reloaded.
            PartName = null;
            MakerReference = null;
            DrawingPosition = null;
            Location = null;
            PlateSheetNo = null;
        }
        private void SelectAllParts()
        {
            if (Items != null && Items.Any())
            {
                // Selecting all skips unselectable rows, while clearing deselects every row,
                // unselectable ones included.
                if (IsAllSelected)
                    Items.Where(y => y.IsPartSelectable).ToList().ForEach(x => x.IsSelected = true);
                else
                    Items.ToList().ForEach(x => x.IsSelected = false);
            }

            RaiseCommandChanges();
        }

        void OnSelectedPartChanged()
        {
            // The backing field is set directly so that SelectAllParts does not run and overwrite
            // individual choices. The flag is true when no row is both selectable and unselected;
            // for example, two selected rows plus one already-added row give true. If every row is
            // unselectable, each row matches the condition and the flag becomes false.
            _isAllSelected = !Items.Where(x => !(x.IsSelected || !x.IsPartSelectable) || Items.Count() == Items.Where(y => !y.IsPartSelectable).Count()).Any();
            RaisePropertyChanged(() => IsAllSelected);
            RaiseCommandChanges();
        }
    }
}
