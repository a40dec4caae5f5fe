/*
 * Pages through a vessel's spare parts matching the search filters and lets the user select rows
 * to add. Filter setters and selection changes re-evaluate the search and add commands. Each
 * loaded page is built by GetItems from the current filters; rows already added are locked against
 * selection. AddParts checks that no part id is selected twice, broadcasts the selection on the
 * Messenger under the parent id token, and then calls the owner's OnPartAdded callback. The owner
 * sets the public Action fields, each of which is invoked only when non-null, and Cleanup clears
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Marine;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Marine;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Shared;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LinkSpare
{
    public class SpareScrollCollectionViewModel :BaseScrollCollection<SearchPartResponseViewModel>
    {
        #region Properties
        private string _componentId;
        private List<string> _addedPartIds;
        private string _parentId;
        private string _vesselId;
        private bool _isMapSpare;

        public System.Action RaiseCommandChanged;
        public System.Action OnPartAdded;
        public System.Action ParentRaiseNavigationChangedCommand;
        public System.Action OnSearching;

        #region Search Items
        private string _partName;
        private string _makerReference;
        private string _drawingPosition;
        /// <summary>
        /// Starts true, so searches begin scoped to the component, and CanSearchParts then accepts
        /// an empty part name.
        /// </summary>
        private bool _isInComponent = true;
        private bool _isComponentColumnVisible;
        private bool _isComponentCheckboxVisible;
        private bool _isConsumable;
        private bool _isSparePart = true;
        private bool _isAllSelected;
        private string _plateSheetNumber;

        public string PartName
        {
            get { return _partName; }
            set
            {
                // Set returns true only on an actual change, so commands are re-evaluated only
                // when the value changes.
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
                    RaiseCommandChanges();
                }
            }
        }

        public bool IsComponentColumnVisible
        {
            get { return _isComponentColumnVisible; }
            set { Set(() => IsComponentColumnVisible, ref _isComponentColumnVisible, value); }
        }

        public bool IsComponentCheckboxVisible
        {
            get { return _isComponentCheckboxVisible; }
            set
            {

                Set(() => IsComponentCheckboxVisible, ref _isComponentCheckboxVisible, value);
                // Showing the checkbox also scopes the search to the component, and hiding it
                // removes that scope. Setting IsInComponent re-raises the command state.
                IsInComponent = value;
            }
        }

        public bool IsConsumable
        {
            get { return _isConsumable; }
            set { Set(() => IsConsumable, ref _isConsumable, value); }
        }


        public bool IsSparePart
        {
            get { return _isSparePart; }
            set { Set(() => IsSparePart, ref _isSparePart, value); }
        }

        public bool IsAllSelected
        {
            get { return _isAllSelected; }
            set
            {
                // Only a real change fans out to the rows. OnSelectedPartChanged writes the field
                // directly so that syncing this flag does not re-run SelectAllParts.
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
        #endregion

        #region Commands

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            // Commands are created on first access; RaiseCommandChanges relies on the backing
            // field to tell whether a command exists yet.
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
            get { return _addPartsCommand ?? (_addPartsCommand = new RelayCommand(AddParts, CanAddParts)); }
        }
        #endregion
        #endregion

        public SpareScrollCollectionViewModel(INavigationContext context, string vesselId, string componentId, string parentId, List<string> addedPartIds, bool isMapSpare)
            : base(context)
        {
            this.AutoPage = true;
            _vesselId = vesselId;
            _parentId = parentId;
            _componentId = componentId;
            _addedPartIds = addedPartIds;
            _isMapSpare = isMapSpare;
        }
        /// <summary>
        /// Design-time constructor: fills in sample filters and one sample row, and only when
        /// IsInDesignMode.
        /// </summary>
        public SpareScrollCollectionViewModel()
           : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                this.PartName = "Ball Bearing";
                this.MakerReference = "42";
                this.DrawingPosition = "Pos";
                this.Add(new SearchPartResponseViewModel(new SearchPartResponse() { ComponentName = "Main Generator", PartName = "Ball Bearing", MakerReferenceNumber = "42", QuantityROB = 5, DrawingPosition = "Pos. 20" }, NavigationContext));
                IsAllSelected = true;
            }

        }

        /// <summary>
        /// The request takes the current filter values when the page is fetched. Store consumables
        /// are always excluded, and map mode sets LinkSpareToComponent.
        /// </summary>
        protected override async Task<ScrollResult<List<SearchPartResponseViewModel>>> GetItems(PagedRequest request, System.Threading.CancellationToken token)
        {
            PagedResponse<List<SearchPartResponse>> result = null;

            var searchPartRequest = new SearchPartRequest();
            searchPartRequest.PartName = this.PartName;
            searchPartRequest.MakerReferenceNumber = this.MakerReference;
            searchPartRequest.DrawingPosition = this.DrawingPosition;
            searchPartRequest.IsStoreConsumables = false;
            searchPartRequest.PlateSheetNumber = this.PlateSheetNumber;
            searchPartRequest.LinkSpareToComponent = this._isMapSpare;

            // Without component scope the search covers the whole vessel.
            if (IsInComponent)
            {
                searchPartRequest.ComponentId = this._componentId;
            }

            searchPartRequest.VesselId = this._vesselId;

            try
            {
                var pagedRequest = new EvraTo.Framework.Common.Model.Common.CorePagedRequest<SearchPartRequest>(request, searchPartRequest);
                result = await VMService.DataService.VesselServiceCoreAPI.GetSpareParts(pagedRequest, token);
            }
            catch (OperationCanceledException)
            {

            }
            if (result != null && result.Result != null)
            {
                var data = result.Result.Select(x => new SearchPartResponseViewModel(x, this.NavigationContext)).ToList();
                // Each row reports its selection changes back so IsAllSelected and the add command
                // stay in step.
                data.ForEach(x => x.SelectionChanged += OnSelectedPartChanged);

                if (_addedPartIds != null && _addedPartIds.Any())
                {
                    // Rows already added are shown but cannot be selected; with added ids ["P1"]
                    // and results P1 and P2, only P2 is selectable.
                    data.Where(y => _addedPartIds.Contains(y.PartId)).ToList().ForEach(x => x.IsPartSelectable = false);
                }
                return new ScrollResult<List<SearchPartResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }
            else
            {
                return ScrollResult<List<SearchPartResponseViewModel>>.EmptyResult();
            }
        }

        /// <summary>
        /// The parent is notified before the base class handles the change.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (ParentRaiseNavigationChangedCommand != null)
                ParentRaiseNavigationChangedCommand();

            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Only rows currently loaded in Items are considered.
        /// </summary>
        private void AddParts()
        {
            List<SearchPartResponseViewModel> selectedParts = new List<SearchPartResponseViewModel>();
            selectedParts.AddRange(this.Items.Where(x => x.IsSelected).ToList());

            bool partSelectedOnce = true;

            // Every distinct id is checked for more than one selected row. For example, two
            // selected rows that both carry PartId "P7" trigger the warning, and nothing is sent.
            var uniqueParts = selectedParts.Select(x => x.PartId).Distinct().ToList();

            foreach (string partId in uniqueParts)
            {
                if (selectedParts.Where(x => x.PartId == partId).Count() > 1)
                {
                    partSelectedOnce = false;
                    break;
                }
            }
            if (partSelectedOnce)
            {
                // The token is the parent id, so only recipients registered under that token
                // receive the message. The navigation id is sent, or an empty string when there is
                // no context.
                Messenger.Default.Send(new EntityChangedMessage<List<SearchPartResponseViewModel>>(selectedParts, ChangeTypes.Add, NavigationContext != null ? NavigationContext.ID : string.Empty), this._parentId);
                if (OnPartAdded != null)
                {
                    OnPartAdded();
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Same spare part(s) cannot be selected more than once.");
            }
        }

        /// <summary>
        /// Enables adding only when at least one loaded row is selected.
        /// </summary>
        private bool CanAddParts()
        {
            return this.Items != null && this.Items.Any(x => x.IsSelected);
        }

        private void RaiseCommandChanges()
        {
            // Commands that have not been created yet are skipped, so this call never creates
            // them.
            if (_addPartsCommand != null) AddPartsCommand.RaiseCanExecuteChanged();
            if (_searchCommand != null) SearchCommand.RaiseCanExecuteChanged();
            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged();
            }
        }

        private bool CanSearchParts()
        {
            // With component scope any search is allowed; otherwise a part name is needed, so a
            // blank or whitespace name disables search.
            return IsInComponent ? true : !string.IsNullOrWhiteSpace(PartName);
        }

        private void SearchParts()
        {
            // The component column is shown only for searches that are not scoped to one
            // component.
            IsComponentColumnVisible = !IsInComponent;

            this.Refresh();
            RaiseSearchAction();
        }

        private void RaiseSearchAction()
        {
            if (OnSearching != null)
                OnSearching();
        }

        /// <summary>
        /// Each setter raises the command state. The component scope and the type flags are left
        /// unchanged.
        /// </summary>
        private void ClearSearchFilters()
        {
            PartName = null;
            MakerReference = null;
            DrawingPosition = null;
            PlateSheetNumber = null;
        }

        private void SelectAllParts()
        {
            if (this.Items != null && this.Items.Any())
            {
                if (IsAllSelected)
                {
                    // Select-all touches only selectable rows, while deselect clears every row,
                    // including locked ones.
                    this.Items.Where(y => y.IsPartSelectable).ToList().ForEach(x => x.IsSelected = true);
                }
                else
                {
                    this.Items.ToList().ForEach(x => x.IsSelected = false);
                }
            }

            RaiseCommandChanges();
        }

        private void OnSelectedPartChanged()
        {
            // Because && binds tighter than ||, the flag is false when any selectable row is
            // unselected or when every row is locked. Example: one selected selectable row and one
            // locked row gives true; two locked rows gives false.
            _isAllSelected = !Items.Any(x => !x.IsSelected && x.IsPartSelectable || (Items.Count() == Items.Where(y => !y.IsPartSelectable).Count()));
            RaisePropertyChanged(() => IsAllSelected);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Drops the commands and the owner callbacks before the base cleanup, so later events
        /// reach no handler.
        /// </summary>
        public override void Cleanup()
        {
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
                RaiseCommandChanged = null;

            if (OnPartAdded != null)
                OnPartAdded = null;

            if (OnSearching != null)
                OnSearching = null;

            if (ParentRaiseNavigationChangedCommand != null)
                ParentRaiseNavigationChangedCommand = null;

            base.Cleanup();
        }

    }
}
