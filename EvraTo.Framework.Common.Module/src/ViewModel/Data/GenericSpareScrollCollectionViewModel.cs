/*
 * Pages spare search results into a scrolling list, lets the user select rows, and sends the
 * selection to a parent through the messenger. The search fields live in a SpareSearchParameters
 * object. SearchCommand validates them and calls Refresh. GetItems answers each paged request by
 * building a service request from those fields and calling the library service. Rows whose ids
 * were given to SetAddedPartIds load as not selectable. AddParts rejects selections that contain
 * the same spare id twice, sends the selected rows with the parent id as the messenger token, and
 * then calls OnPartAdded. Selection changes re-evaluate the command states and are forwarded to
 * the callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.SpareMaintainer;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class GenericSpareScrollCollectionViewModel : BaseScrollCollection<GenericSpareSearchResponseViewModel>
    {
        /// <summary>
        /// Invoked only after AddParts has sent a selection that has no duplicate ids.
        /// </summary>
        public Action OnPartAdded;
        /// <summary>
        /// Used as the messenger token, so the selection reaches only recipients registered with
        /// this same token.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Sent as PtrId only while the search parameters have IsInComponent set. A non-blank value
        /// also turns on the component checkbox.
        /// </summary>
        private string _ptrId;
        /// <summary>
        /// Null until SetAddedPartIds is called. When null or empty, every loaded row stays
        /// selectable.
        /// </summary>
        private List<string> _addedPartIds;
        public Action OnSparesSelected;
        /// <summary>
        /// Receives a materialised list of the current selection each time it changes.
        /// </summary>
        public Action<List<GenericSpareSearchResponseViewModel>> OnSelectedItemsChange;
        public event EventHandler SelectedItemChanged;

        #region props

        private string _partName;
        public string PartName
        {
            get { return _partName; }
        }

        private string _makerReference;
        public string MakerReference
        {
            get { return _makerReference; }
        }
        
        private string _drawingPosition;

        public string DrawingPosition
        {
            get { return _drawingPosition; }
        }

        private bool _isComponentColumnVisible;
        public bool IsComponentColumnVisible
        {
            get
            {
                return _isComponentColumnVisible;
            }
        }

        private bool _isComponentCheckboxVisible;
        public bool IsComponentCheckboxVisible
        {
            get
            {
                return _isComponentCheckboxVisible;
            }
            set
            {
                Set(() => IsComponentCheckboxVisible, ref _isComponentCheckboxVisible, value);
            }
        }

        private bool _isConsumable;
        public bool IsConsumable
        {
            get { return _isConsumable; }
        }

        private bool _isSparePart = true;
        public bool IsSparePart
        {
            get
            {
                return _isSparePart;
            }
        }

        private bool _isInComponent = true;

        public bool IsInComponent
        {
            get { return _isInComponent; }
        }

        private bool _isAllSelected;

        public bool IsAllSelected
        {
            get { return _isAllSelected; }
        }

        private string _plateSheetNumber;
        public string PlateSheetNumber
        {
            get { return _plateSheetNumber; }
        }
        private SpareSearchParameters _searchParameters;

        public SpareSearchParameters SearchParameters
        {
            get { return _searchParameters; }
            set
            {
                Set(() => SearchParameters, ref _searchParameters, value);
            }
        }
        private RelayCommand _addPartsCommand;
        public RelayCommand AddPartsCommand
        {
            get
            {
                return _addPartsCommand ?? (_addPartsCommand =
                    new RelayCommand(AddParts, CanAddParts));
            }
        }

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(SearchSpares)); }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearch)); }
        }

        #endregion

        public GenericSpareScrollCollectionViewModel(INavigationContext context, Action onSpareSelected, string parentId, string ptrId)
            : base(context, false)
        {
            OnSparesSelected = onSpareSelected;
            _parentId = parentId;
            _ptrId = ptrId;
            // Must be set before InitialiseSearchParameters, which passes this flag into the new
            // SpareSearchParameters.
            IsComponentCheckboxVisible = !string.IsNullOrWhiteSpace(ptrId);

            InitialiseSearchParameters();
        }

        /// <summary>
        /// Design-time constructor. Dummy rows are added only in design mode. Search parameters are
        /// never created here, so SearchSpares and ClearSearch do nothing, and requests go out with
        /// null search fields.
        /// </summary>
        public GenericSpareScrollCollectionViewModel()
            : base(Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            {
                var context = Services.Default.NavigationContext.DesignContext();
                AddDummySpares(context);
            }
        }

        protected override void OnSelectedItemChanged()
        {
            // Command states are updated before the event fires, so handlers read the current
            // CanExecute results.
            RaiseCommandChanges();

            if (SelectedItemChanged != null)
            {
                SelectedItemChanged(this, EventArgs.Empty);
            }
        }

        protected override void OnSelectedItemsChanged(IEnumerable<GenericSpareSearchResponseViewModel> items)
        {
            if (OnSelectedItemsChange != null)
            {
                // ToList gives the callback its own list rather than a lazily evaluated sequence
                // over the selection.
                OnSelectedItemsChange(items.ToList());
            }
            RaiseCommandChanges();
        }

        protected override async Task<ScrollResult<List<GenericSpareSearchResponseViewModel>>> GetItems(PagedRequest request, 
            CancellationToken token)
        {
            // Stays null when the search is cancelled, which leads to the empty result below.
            PagedResponse<List<GenericSpareSearchResponse>> result = null;
            GenericSpareSearchRequest searchRequest = SetRequestParameters();
       
            AddIsBusy();
            try
            {
                if (searchRequest != null)
                {
                    result = await VMService.DataService.PMSLibraryService.SearchGenericSpares(searchRequest,request, token);
                }
                
            }
            catch (OperationCanceledException)
            {
                //swallow whenever this is thrown, since this means that the search request has been cancelled
            }
            finally
            {
                // Runs on success, on cancellation, or on any other exception, so the busy count
                // added above is always released. Exceptions other than cancellation still
                // propagate from here.
                RemoveIsBusy();
            }

            // A null response, a null Result list, or an empty list all end in EmptyResult.
            if (result != null && result.Result != null && result.Result.Any())
            {

                var data = result.Result.Select(x => new GenericSpareSearchResponseViewModel(x, NavigationContext, true)).ToList();
                if (_addedPartIds != null && _addedPartIds.Any())
                {
                    // Locks rows that are already linked. For example, if the added ids are {"A"}
                    // and a page holds rows A and B, only row A gets IsPartSelectable false, and
                    // SelectAllParts then skips it.
                    data.Where(y => _addedPartIds.Contains(y.SpareId)).ToList().ForEach(x => x.IsPartSelectable = false);
                }                
                // The paging totals and the page number are copied from the service response, not
                // worked out from the rows.
                return new ScrollResult<List<GenericSpareSearchResponseViewModel>>(data, result.TotalPages,
                    result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<GenericSpareSearchResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Sets the ids of the spares already linked; those rows load locked so they cannot be added
        /// twice.
        /// </summary>
        public void SetAddedPartIds(List<string> addedPartIds)
        {
            // The list is stored by reference and read only when a page loads, so rows already on
            // screen keep their current lock state until the list reloads.
            _addedPartIds = addedPartIds;
        }

        #region private methods

        private void InitialiseSearchParameters()
        {
            // Parameters are created only once. RaiseCommandChanges is handed over as
            // ExternalChanges, so edits made in the parameters can re-evaluate the commands.
            if (_searchParameters == null)
            {
                SearchParameters = new SpareSearchParameters(NavigationContext, IsComponentCheckboxVisible);
                SearchParameters.ExternalChanges = RaiseCommandChanges;
            }
        }

        private void AddParts()
        {
            var selectedParts = new List<GenericSpareSearchResponseViewModel>();
            // Only rows already loaded into Items are considered. Pages that have not been fetched
            // cannot contribute to the selection.
            selectedParts.AddRange(Items.Where(x => x.IsSelected).ToList());
            bool idNotDuplicated = true;
            // Each distinct id is counted among the selected rows. For example, selected ids A, A,
            // B give distinct ids A and B, and A counts 2, so nothing is sent and an alert is
            // shown instead.
            List<string> partIds = selectedParts.Select(x => x.SpareId).Distinct().ToList();
            foreach(string partId in partIds)
            {
                if (selectedParts.Where(x => x.SpareId == partId).Count() > 1)
                {
                    idNotDuplicated = false;
                    break;
                }
            }
            if (idNotDuplicated)
            {
                // The message type is the list of row view models, so only recipients registered
                // for that type and for _parentId receive it.
                Messenger.Default.Send(selectedParts, _parentId);  //sending on local level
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

        private bool CanAddParts()
        {
            // False when Items is null or when no loaded row is selected, which disables
            // AddPartsCommand.
            return Items != null && Items.Any(x => x.IsSelected);
        }

        private void SelectAllParts()
        {
            if (Items != null && Items.Any())
            {
                // Checking selects only the selectable rows. Unchecking clears every row,
                // including the locked ones.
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
        /// Fills the list with fixed sample rows so the designer has something to render.
        /// </summary>
        private void AddDummySpares(INavigationContext context)
        {
            Add(new GenericSpareSearchResponseViewModel(new GenericSpareSearchResponse()
            {
                ComponentName = "Main Engine",
                VesselInventoryName = "O ring",
                MakerReferenceNumber = "036963",
                DrawingPosition = "E43123",
                MeasurementUnit = "pc",
                TechnicalMinimumStock = 3,
                MappedComponentsCount = 1,
                IsCertificateRequired = false,
                IsDangerousGoods = false,
                IsCritical = true,
                SpareId = "CPSS00002119"
                
            }, context));
            Add(new GenericSpareSearchResponseViewModel(new GenericSpareSearchResponse()
            {
                ComponentName = "Main Engine",
                VesselInventoryName = "BUSHING",
                MakerReferenceNumber = "90902-0132 / 085",
                DrawingPosition = "90902-0132 / 085",
                MeasurementUnit = "pc",
                IsCertificateRequired = false,
                MappedComponentsCount = 4,
                MinimumStock = 0,
                SpareId = "CPSS00000747"
            },context));
            Add(new GenericSpareSearchResponseViewModel(new GenericSpareSearchResponse()
            {
                ComponentName = "Cylinder Unit 1",
                VesselInventoryName = "BACK-UP RING(P115)",
                MakerReferenceNumber = "J29-000458-0 \\ T60-3",
                DrawingPosition = "J29-000458-0 \\ T60-3",
                MeasurementUnit = "pc",
                IsCertificateRequired = false,
                MappedComponentsCount = 1,
                IsDangerousGoods = false,
                MinimumStock = 0,
                SpareId = "CPSS00004025"
            }, context));
            Add(new GenericSpareSearchResponseViewModel(new GenericSpareSearchResponse()
            {
                ComponentName = "Aux Engine No. 1",
                VesselInventoryName = "Back Up Ring For manifold Block",
                MakerReferenceNumber = "N76-367-0002-14",
                DrawingPosition = "N-76-V10-0480 / Part No 16",
                MeasurementUnit = "pc",
                IsCertificateRequired = false,
                MappedComponentsCount = 4,
                MinimumStock = 2,
                SpareId = "CPSS00004305"
            }, context));
            Add(new GenericSpareSearchResponseViewModel(new GenericSpareSearchResponse()
            {
                ComponentName = "Main Generator No. 1",
                VesselInventoryName = "3/2- WAY VALVE (POS NO-33)",
                MakerReferenceNumber = "REXROTH 3710200000",
                DrawingPosition = "A13-004453-6",
                MeasurementUnit = "pc",
                IsCertificateRequired = false,
                MappedComponentsCount = 8,
                IsDangerousGoods = false,
                MinimumStock = 2,
                SpareId = "CPSS00006568"
            }, context));
            Add(new GenericSpareSearchResponseViewModel(new GenericSpareSearchResponse()
            {
                ComponentName = "Main Engine 1",
                VesselInventoryName = "Adapter BSP to NPT",
                MakerReferenceNumber = "CTH Instruments",
                DrawingPosition = "231SEQ",
                MeasurementUnit = "cube",
                IsCritical = true,
                TechnicalMinimumStock = 2,
                OperationalMinimumStock = null,
                MappedComponentsCount = 4,
                IsCertificateRequired = true,
                IsDangerousGoods = true,
                SpareId = "GLAS08309306"
            }, context));
        }

        /// <summary>
        /// Every request is a full-text search. Each optional field is null whenever the search
        /// parameters are missing. The flag fields start at -1, and Critical is then overwritten
        /// with the key of SpareCriticality.All.
        /// </summary>
        private GenericSpareSearchRequest SetRequestParameters()
        {
            var request = new GenericSpareSearchRequest()
            {
                PtrId = _searchParameters != null && _searchParameters.IsInComponent ? _ptrId : null,
                PartName = _searchParameters != null? _searchParameters.PartName : null,
                MakerReferenceNumber = _searchParameters != null ? _searchParameters.MakerReference : null,
                PlateSheetNumber = _searchParameters != null ? _searchParameters.PlateSheetNumber : null,
                DrawingPosition= _searchParameters != null ? _searchParameters.DrawingPosition : null,
                IsFullTextSearch = true,
                TechnicalCritical = -1,
                OperationalCritical = -1,
                Critical = -1,
                IsDangerousGoods = -1,
                IsCertificateRequired = -1
            };

            // Convert.ToInt16 throws OverflowException if the key is outside the range of a short.
            request.Critical =
                Convert.ToInt16(
                    EnumsHelper.GetKeyValue<Enumerations.SpareCriticality>(Enumerations.SpareCriticality.All));
            request.IsDangerousGoods =  -1;
            request.IsCertificateRequired = -1;

            return request;
        }

        private void SearchSpares()
        {
            // The list reloads only when the parameters exist and Validate returns true. Otherwise
            // the current rows stay as they are.
            if (_searchParameters != null && _searchParameters.Validate())
            {
                Refresh();
            }
        }

        private void ClearSearch()
        {
            // Clears only the four text fields and leaves IsInComponent unchanged. No reload
            // happens, so the current rows remain until the next search.
            if (_searchParameters != null)
            {
                _searchParameters.PartName = null;
                _searchParameters.MakerReference = null;
                _searchParameters.PlateSheetNumber = null;
                _searchParameters.DrawingPosition = null;
            }
        }

        #endregion

        #region overrides

        private void RaiseCommandChanges()
        {
            // The null checks avoid creating a command just to notify it. Commands that were never
            // accessed have no bindings to update.
            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }
            if (_addPartsCommand != null)
            {
                AddPartsCommand.RaiseCanExecuteChanged();
            }
        }

        public override void Cleanup()
        {
            _addPartsCommand = null;
            if (_searchCommand != null)
            {
                _searchCommand = null;
            }
            if (_clearCommand != null)
            {
                _clearCommand = null;
            }
            if (OnSparesSelected != null)
            {
                OnSparesSelected = null;
            }
            if (OnSelectedItemsChange != null)
            {
                OnSelectedItemsChange = null;
            }
            if (SelectedItemChanged != null)
            {
                // Each handler is removed separately, and the field is then nulled, so no
                // subscriber keeps being called after cleanup.
                var invList = SelectedItemChanged.GetInvocationList();
                foreach (EventHandler h in invList)
                {
                    SelectedItemChanged -= h;
                }
                SelectedItemChanged = null;
            }
            if (_searchParameters != null)
            {
                _searchParameters.Cleanup();
            }
            // The base cleanup runs after this class has released its commands, callbacks and
            // handlers.
            base.Cleanup();
        }
        #endregion

        public string PtrId
        {
            get { return _ptrId; }
            // Changing PtrId does not update IsComponentCheckboxVisible or the existing search
            // parameters. The new value is used only by the next GetItems, through
            // SetRequestParameters.
            set
            {
                _ptrId = value;
                RaisePropertyChanged(() => PtrId);
            }
        }
    }
}
