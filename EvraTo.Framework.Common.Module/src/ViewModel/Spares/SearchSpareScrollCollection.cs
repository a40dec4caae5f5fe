/*
 * Provides the paged, scroll-loaded result list of the Find Spares window together with its search
 * filters and selection state. GetItems combines the filter properties with the vessel, component
 * and map-spare flag from the constructor into a spare-parts request to the vessel core API. It
 * then wraps each returned part in a row view model. After loading, OnAllDataLoaded marks parts
 * that are already linked as not selectable and subscribes to each row's selection change. Those
 * changes recompute the select-all box and call OnSparesSelected so the owner can update its
 * commands, while setting IsAllSelected ticks or clears the rows.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using Newtonsoft.Json;
using Spire.Pdf.Exporting.XPS.Schema;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Model.Marine.PMSSpares;
using EvraTo.Framework.Common.Model.Marine.Vessel;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModel.Spares
{
    public class SearchSpareScrollCollection : BaseScrollCollection<SearchPartResponseViewModel>
    {
        #region fields

        /// <summary>
        /// Callback set by the owner and invoked after every row selection change; Cleanup drops it
        /// so the owner is no longer referenced.
        /// </summary>
        public Action OnSparesSelected;
        private string _componentId;
        private List<string> _addedPartIds;
        private string _vesselId;
        private bool _isMapSpare;

        //Bindings
        private string _partName;
        private string _makerReference;
        private string _drawingPosition;
        private bool _isComponentColumnVisible;
        private bool _isComponentCheckboxVisible;
        private bool _isConsumable;
        private bool _isAllSelected;
        private string _plateSheetNumber;
        private string _shipSearchBarText;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        #endregion

        #region properties
        public string PartName
        {
            get { return _partName; }
            // PartName feeds CanSearchParts, so only this setter also re-evaluates the Search
            // command; the other filters do not.
            set { _partName = value; RaisePropertyChanged(() => PartName); RaiseCommandChanges(); }
        }
        public string MakerReference
        {
            get { return _makerReference; }
            set { _makerReference = value; RaisePropertyChanged(() => MakerReference); }
        }
        public string DrawingPosition
        {
            get { return _drawingPosition; }
            set { _drawingPosition = value; RaisePropertyChanged(() => DrawingPosition); }
        }
        /// <summary>
        /// Backed by a field that starts true; while true, GetItems limits the search to the
        /// component and CanSearchParts allows a search with an empty part name.
        /// </summary>
        public bool IsInComponent
        {
            get { return _isInComponent; }
        }
        public bool IsComponentColumnVisible
        {
            get { return _isComponentColumnVisible; }
            set { _isComponentColumnVisible = value; RaisePropertyChanged(() => IsComponentColumnVisible); }
        }
        public bool IsComponentCheckboxVisible
        {
            get { return _isComponentCheckboxVisible; }
            set { _isComponentCheckboxVisible = value; RaisePropertyChanged(() => IsComponentCheckboxVisible); }
        }
        public bool IsConsumable
        {
            get { return _isConsumable; }
            set { _isConsumable = value; RaisePropertyChanged(() => IsConsumable); }
        }
        public bool IsSparePart
        {
            get { return _isSparePart; }
            set { _isSparePart = value; RaisePropertyChanged(() => IsSparePart); }
        }
        public bool IsAllSelected
        {
            get { return _isAllSelected; }
            // Because the setter calls SelectAllParts, ticking the header box changes the rows;
            // OnSelectedPartChanged writes the field directly so that this does not rerun.
            set { _isAllSelected = value; RaisePropertyChanged(() => IsAllSelected); SelectAllParts(); }
        }
        public string PlateSheetNumber
        {
            get { return _plateSheetNumber; }
            set { _plateSheetNumber = value; RaisePropertyChanged(() => PlateSheetNumber); }
        }
        /// <summary>
        /// The title of the vessel whose spares are searched, shown in the search bar.
        /// </summary>
        public string ShipSearchBarText
        {
            get { return _shipSearchBarText; }
            set { _shipSearchBarText = value; RaisePropertyChanged(() => ShipSearchBarText); }
        }
        #endregion

        #region commands
        public GalaSoft.MvvmLight.Command.RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new GalaSoft.MvvmLight.Command.RelayCommand(SearchParts, CanSearchParts)); }
        }
        public GalaSoft.MvvmLight.Command.RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ClearSearchFilters)); }
        }
        #endregion

        #region constructor

        private bool _isInComponent = true;
        private bool _isSparePart = true; // parameter to Find Spares window. 
        /// <summary>
        /// Stores the search scope used by every GetItems call; the text filters start out null.
        /// </summary>
        public SearchSpareScrollCollection(INavigationContext context, string vesselId, string componentId, List<string> addedPartIds, bool isMapSpare)
            : base(context, false)
        {
            AutoPage = true;
            _vesselId = vesselId;
            _componentId = componentId;
            _addedPartIds = addedPartIds;
            _isMapSpare = isMapSpare;
        }

        public SearchSpareScrollCollection()
            : base(Services.Default.NavigationContext.DesignContext(), false)
        {
            // In design mode a single sample row is added and select-all is ticked so the designer
            // shows a populated grid.
            if (IsInDesignMode)
            {
                PartName= "Ball Bearing";
                MakerReference= "42";
                DrawingPosition= "Pos";

                this.Add(new SearchPartResponseViewModel(new SearchPartResponse() { 
                    ComponentName = "Main Generator",
                    PartName = "Ball Bearing",
                    MakerReferenceNumber = "42",
                    QuantityROB = 5,
                    DrawingPosition = "Pos. 20",
                },
                NavigationContext));
                IsAllSelected = true;
            }
            
        }
        #endregion

        #region overrides

        protected override async Task<ScrollResult<List<SearchPartResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<SearchPartResponse>> result = null;

            // IsStoreConsumables is always false here, and LinkSpareToComponent passes on whether
            // the window was opened to map spares.
            var searchPartRequest = new SearchPartRequest()
            {
                PartName = PartName,
                MakerReferenceNumber = MakerReference,
                DrawingPosition = DrawingPosition,
                IsStoreConsumables = false,
                PlateSheetNumber = PlateSheetNumber,
                LinkSpareToComponent = _isMapSpare
            };

            // When IsInComponent is false the component id is left unset on the request.
            if (IsInComponent)
            {
                searchPartRequest.ComponentId = _componentId;
            }

            searchPartRequest.VesselId = _vesselId;
            // A cancelled request is swallowed and leaves result null, which falls through to the
            // empty result at the end.
            try
            {
                var corePageRequest = new CorePagedRequest<SearchPartRequest>(request, searchPartRequest);
                result = await VMService.DataService.VesselServiceCoreAPI.GetSpareParts(corePageRequest, token);
            }
            catch (OperationCanceledException)
            { }


            if (result != null && result.Result != null)
            {
                var data = result.Result.Select(x => new SearchPartResponseViewModel(x, NavigationContext)).ToList();
                // The rows are returned together with the response's paging figures: total pages,
                // total records, page size and page number.
                return new ScrollResult<List<SearchPartResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<SearchPartResponseViewModel>>.EmptyResult();            
        }

        private void RaiseCommandChanges()
        {
            // Only the Search command is re-evaluated, and only once it has been created.
            if (_searchCommand != null)
            {                
                SearchCommand.RaiseCanExecuteChanged();
            }                
        }      
    
        private bool CanSearchParts()
        {
            // Example: with IsInComponent false and PartName blank or whitespace, searching is
            // disabled; any non-blank name enables it.
            return IsInComponent || !(string.IsNullOrWhiteSpace(PartName));
        }
        private void SearchParts()
        {
            // The component column is shown only for searches not restricted to one component,
            // where rows can come from several components.
            IsComponentColumnVisible = !IsInComponent;
            this.Refresh();
        }

        /// <summary>
        /// Only the four text filters are reset; the loaded rows stay until the next search.
        /// </summary>
        private void ClearSearchFilters()
        {
            PartName  = null;
            MakerReference  = null;
            DrawingPosition  = null;
            PlateSheetNumber = null;
        }
        private void SelectAllParts()
        {
            // With no rows loaded nothing is ticked or cleared, but the command check still runs.
            if (Items != null && Items.Any())
            {
                if (IsAllSelected)
                {
                    // Select-all ticks only rows marked selectable, so already linked parts stay
                    // unticked; clearing unticks every row.
                    Items.Where(y=>y.IsPartSelectable).ToList().ForEach(x => x.IsSelected = true);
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
            // A selectable row that is not ticked makes select-all false. Example: three rows, one
            // not selectable and two ticked, leave no offending row, so select-all is true. If
            // every row is unselectable, every row matches the count test and the result is false.
            _isAllSelected = !Items.Where(x => !(x.IsSelected || !x.IsPartSelectable) || Items.Count() == Items.Where(y=>!y.IsPartSelectable).Count()).Any();
            RaisePropertyChanged<bool>(() => IsAllSelected);
            RaiseSparesSelected();
        }
        private void RaiseSparesSelected()
        {
            if (OnSparesSelected != null)
            {
                OnSparesSelected();
            }
        }
        public void OnAllDataLoaded()
        {

            // selection provided AFTER we get parts.
            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(x =>
                {
                    // Example: with already added ids [A], row A becomes not selectable and row B
                    // selectable; with a null or empty list every row is selectable.
                    x.IsPartSelectable = (!(_addedPartIds != null && _addedPartIds.Any()) || !_addedPartIds.Contains(x.PartId));

                    // From here each row's selection change recomputes select-all and notifies the
                    // owner through OnSparesSelected.
                    x.SelectionChanged += OnSelectedPartChanged;
                });
            }
        }

        #endregion

        #region CleanUp
        public override void Cleanup()
        {
            // Drops both command instances and the owner's callback before the base cleanup runs.
            if (_searchCommand != null)
            {
                _searchCommand = null;
            }
            if (_clearCommand != null)
            {
                _clearCommand = null;
            }
            OnSparesSelected = null;
            base.Cleanup();
        }
        #endregion
    }
}
