/*
 * Provides a paged, scrolling list of spare parts mapped to a vessel component, from which the
 * user picks spares to copy. The search criteria come from the SparePartRequest text fields plus
 * the vessel, top system area, component and category ids. SearchCommand calls Refresh, but only
 * once a component id is set. GetItems, the base collection's page-fetch override, builds a
 * request through SetRequestParameters and queries the vessel service. Each loaded row reports
 * selection changes through OnSpareSelected. OnAllDataLoaded disables rows whose VivId was passed
 * in at construction, and Cleanup releases the request view model, the callback and both commands.
 */
#region Namespaces

using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services.Default;
#endregion

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CopySpares
{
    public class CopySparesCollectionViewModel : BaseScrollCollection<SearchSparePartResponseViewModel>
    {
        #region Attributes

        /// <summary>
        /// Part ids given to the constructor; OnAllDataLoaded compares them against each row's
        /// VivId, and a null or empty list disables nothing.
        /// </summary>
        private List<string> _addedPartIds;
        /// <summary>
        /// Public callback that RaiseOnSpareSelected invokes whenever any loaded row's selection
        /// changes; Cleanup sets it to null.
        /// </summary>
        public Action OnSpareSelected;
        private SearchSparePartRequestViewModel _sparePartRequest;
        /// <summary>
        /// GetItems returns an empty result without calling the service while this is null or
        /// whitespace.
        /// </summary>
        private string _vesselId = null;
        private string _topSystemAreaId = null;
        /// <summary>
        /// Sent as PtrId; SearchSpares does nothing while this is null or whitespace.
        /// </summary>
        private string _componentId = null;
        /// <summary>
        /// Sent as PgrId in the search request.
        /// </summary>
        private string _categoryId = null;

        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;

        #endregion Attributes

        #region Properties

        /// <summary>
        /// Holds the free-text criteria that SetRequestParameters reads and ClearSearch resets; Set
        /// raises change notification for bindings.
        /// </summary>
        public SearchSparePartRequestViewModel SparePartRequest
        {
            get { return _sparePartRequest; }
            set { Set(() => SparePartRequest, ref _sparePartRequest, value); }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        public string TopSystemAreaId
        {
            get { return _topSystemAreaId; }
            set { Set(() => TopSystemAreaId, ref _topSystemAreaId, value); }
        }

        public string ComponentId
        {
            get { return _componentId; }
            set { Set(() => ComponentId, ref _componentId, value); }
        }

        public string CategoryId
        {
            get { return _categoryId; }
            set { Set(() => CategoryId, ref _categoryId, value); }
        }

        public RelayCommand SearchCommand
        {
            get
            {
                // Created on first access and then reused; Cleanup nulls the field, so a later
                // access builds a new command.
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchSpares));
            }
        }

        public RelayCommand ClearCommand
        {
            // Lazily created like SearchCommand; it only resets the text criteria and does not
            // reload the list.
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearch)); }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// AutoPage is turned on, and the caller's list of already added part ids is stored for
        /// OnAllDataLoaded.
        /// </summary>
        public CopySparesCollectionViewModel(INavigationContext context, List<string> addedPartIds)
            : base(context, false)
        {
            AutoPage = true;
            _addedPartIds = addedPartIds;
            SparePartRequest = new SearchSparePartRequestViewModel(NavigationContext, false);
        }

        /// <summary>
        /// Parameterless constructor built on a design context; it fills sample criteria and six
        /// sample rows only when IsInDesignMode is true, and otherwise leaves the list empty. x and
        /// v only feed the sample EstimatedPrice values.
        /// </summary>
        public CopySparesCollectionViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            var x = 500;
            var v = 25;
            if (IsInDesignMode)
            {
                SparePartRequest = new SearchSparePartRequestViewModel(NavigationContext.DesignContext())
                {
                    PartName = "Part",
                    MakerReferenceNumber = "Ref",
                    PlateSheetNumber = "Ref",
                    DrawingPosition = "Ref",
                    PartTypeId = "GLAS00000001",
                    PartTypeValue = "NH2",

                };

                Add(new SearchSparePartResponseViewModel(new SearchSparePartResponse()
                {
                    ComponentName = "Main Engine",
                    VesselInventoryName = "O ring",
                    MakerReferenceNumber = "036963",
                    DrawingPosition = "E43123",
                    MeasurementUnit = "pc",
                    RemainingOnBoard = 36,
                    TechnicalMinimumStock = 3,
                    EstimatedPrice = v,
                    MappedComponentsCount = 1,
                    IsCertificateRequired = false,
                    IsDangerousGoods=false,
                    PendingSparesCount = 3,
                    IsCritical=true,
                    IsTechnicalCritical=true,
                    VivId = "CPSS00002119"
                }, NavigationContext.DesignContext()));

                Add(new SearchSparePartResponseViewModel(new SearchSparePartResponse()
                {
                    ComponentName = "Main Engine",
                    VesselInventoryName = "BUSHING",
                    MakerReferenceNumber = "90902-0132 / 085",
                    DrawingPosition = "90902-0132 / 085",
                    MeasurementUnit = "pc",
                    RemainingOnBoard = 10,
                    EstimatedPrice = 0,
                    IsCertificateRequired = false,
                    IsTechnicalCritical = false,
                    MappedComponentsCount = 4,
                    PendingSparesCount = 2,
                    MinimumStock = 0,
                    VivId = "CPSS00000747"
                }, NavigationContext.DesignContext()));

                Add(new SearchSparePartResponseViewModel(new SearchSparePartResponse()
                {
                    ComponentName = "Cylinder Unit 1",
                    VesselInventoryName = "BACK-UP RING(P115)",
                    MakerReferenceNumber = "J29-000458-0 \\ T60-3",
                    DrawingPosition = "J29-000458-0 \\ T60-3",
                    MeasurementUnit = "pc",
                    RemainingOnBoard = 4,
                    EstimatedPrice = 0,
                    IsCertificateRequired = false,
                    IsOperationalCritical = false,
                    IsTechnicalCritical = false,
                    MappedComponentsCount = 1,
                    IsDangerousGoods = false,
                    PendingSparesCount = 1,
                    MinimumStock = 0,
                    VivId = "CPSS00004025"
                }, NavigationContext.DesignContext()));

                Add(new SearchSparePartResponseViewModel(new SearchSparePartResponse()
                {
                    ComponentName = "Aux Engine No. 1",
                    VesselInventoryName = "Back Up Ring For manifold Block",
                    MakerReferenceNumber = "N76-367-0002-14",
                    DrawingPosition = "N-76-V10-0480 / Part No 16",
                    MeasurementUnit = "pc",
                    RemainingOnBoard = 3,
                    EstimatedPrice = 0,
                    IsCertificateRequired = false,
                    MappedComponentsCount = 4,
                    PendingSparesCount = 1,
                    MinimumStock = 2,
                    VivId = "CPSS00004305"
                }, NavigationContext.DesignContext()));

                Add(new SearchSparePartResponseViewModel(new SearchSparePartResponse()
                {
                    ComponentName = "Main Generator No. 1",
                    VesselInventoryName = "3/2- WAY VALVE (POS NO-33)",
                    MakerReferenceNumber = "REXROTH 3710200000",
                    DrawingPosition = "A13-004453-6",
                    MeasurementUnit = "pc",
                    RemainingOnBoard = 5,
                    EstimatedPrice = 0,
                    IsCertificateRequired = false,
                    MappedComponentsCount = 8,
                    IsDangerousGoods = false,
                    PendingSparesCount = 2 ,
                    MinimumStock = 2,
                    VivId = "CPSS00006568"
                }, NavigationContext.DesignContext()));

                Add(new SearchSparePartResponseViewModel(new SearchSparePartResponse()
                {
                    ComponentName = "Main Engine 1",
                    VesselInventoryName = "Adapter BSP to NPT",
                    MakerReferenceNumber = "CTH Instruments",
                    DrawingPosition = "231SEQ",
                    MeasurementUnit = "cube",
                    RemainingOnBoard = 1,
                    IsCritical = true,
                    TechnicalMinimumStock = 2,
                    OperationalMinimumStock = null,
                    EstimatedPrice = x,
                    MappedComponentsCount = 4,
                    PendingSparesCount = 5,
                    IsTechnicalCritical = true,
                    IsCertificateRequired = true,
                    IsDangerousGoods = true,
                    VivId = "GLAS08309306"
                }, NavigationContext.DesignContext()));
            }
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Fetches one page. The response stays null, and an empty result is returned, when the
        /// vessel id is blank, the request is null, or the call is cancelled. An
        /// OperationCanceledException is swallowed, while other exceptions propagate after the busy
        /// counter is released.
        /// </summary>
        protected override async Task<ScrollResult<List<SearchSparePartResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<SearchSparePartResponse>> response = null;

            if (!String.IsNullOrWhiteSpace(_vesselId))
            {
                var searchRequest = SetRequestParameters();
                // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy state is
                // released even when the call fails or is cancelled.
                AddIsBusy();
                try
                {
                    if (searchRequest != null)
                    {
                        // Wraps the paging request from the base collection together with the
                        // search criteria into the single request object the service expects.
                        var pagedSearchRequest = new CorePagedRequest<SearchSparePartRequest>(request, searchRequest);
                        response = await VMService.DataService.VesselServiceCoreAPI.GetMappedSparesForComponent(pagedSearchRequest, token);
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }

            if (response != null && response.Result != null)
            {
                // Each row forwards its selection changes to RaiseOnSpareSelected and is created
                // with IsDisableSelect set to true.
                var data = response.Result.Select(x => new SearchSparePartResponseViewModel(x, NavigationContext, null, true)
                {
                    SelectionChanged = RaiseOnSpareSelected,
                    IsDisableSelect = true
                }).ToList();
                // The paging metadata (total pages, total records, page size, page number) is
                // taken straight from the service response, so the base collection pages by the
                // server's numbers.
                return new ScrollResult<List<SearchSparePartResponseViewModel>>(data, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);

            }
            else
            {
                return ScrollResult<List<SearchSparePartResponseViewModel>>.EmptyResult();
            }

        }

        /// <summary>
        /// Copies the current ids and the four SparePartRequest text fields into a new service
        /// request, so SparePartRequest must be non-null here. Full-text search is always on, and
        /// every flag filter is set to -1, so only the ids and text fields differ between searches.
        /// </summary>
        private SearchSparePartRequest SetRequestParameters()
        {
            var searchRequest = new SearchSparePartRequest
            {
                VesId = _vesselId,
                PtrId = _componentId,
                PgrId = _categoryId,
                TopSystemAreaId = _topSystemAreaId,
                PartName = SparePartRequest.PartName,
                MakerReferenceNumber = SparePartRequest.MakerReferenceNumber,
                PlateSheetNumber = SparePartRequest.PlateSheetNumber,
                DrawingPosition = SparePartRequest.DrawingPosition,
                IsFullTextSearch = true,
                TechnicalCritical = -1,
                OperationalCritical = -1,
                Critical = -1,
                ROBLessThanMin = -1,
                ROBLessThanOprMin = -1,
                ROBGreaterThanZero = -1,
                IsDangerousGoods = -1,
                IsCertificateRequired = -1,
                IsIncludeInStockReport = -1
            };
            return searchRequest;
        }

        /// <summary>
        /// Reloads only when a component is chosen; with a blank component id the command is a
        /// no-op and the current rows stay.
        /// </summary>
        private void SearchSpares()
        {
            if (!string.IsNullOrWhiteSpace(_componentId))
            {
                Refresh();
            }
        }

        /// <summary>
        /// Runs CleanupItems before Clear, so the rows are cleaned up while they are still in the
        /// collection.
        /// </summary>
        public void ClearSparesList() 
        {
            CleanupItems();
            Clear();
        }
        /// <summary>
        /// Resets only the four text criteria; the vessel, area, component and category ids are
        /// kept, and no reload happens until SearchCommand runs.
        /// </summary>
        private void ClearSearch()
        {
            if (SparePartRequest != null)
            {
                SparePartRequest.PartName = null;
                SparePartRequest.MakerReferenceNumber = null;
                SparePartRequest.PlateSheetNumber = null;
                SparePartRequest.DrawingPosition = null;
            }
        }
        /// <summary>
        /// The null check lets rows report selection changes even when nothing has subscribed to
        /// OnSpareSelected.
        /// </summary>
        private void RaiseOnSpareSelected()
        {
            if (OnSpareSelected != null)
            {
                OnSpareSelected();
            }
        }

        /// <summary>
        /// Meant to run after loading: it marks as not enabled each row whose VivId appears in the
        /// added ids. For example, with added ids containing "CPSS00000747", that row gets
        /// IsEnabled false and all other rows are unchanged. It never re-enables a row, and an
        /// empty list or null ids leave every row as it is.
        /// </summary>
        public void OnAllDataLoaded()
        {
            if (Items != null && Items.Any())
            {
                if (_addedPartIds != null && _addedPartIds.Any())
                {
                    // ToList makes a snapshot before ForEach, so setting IsEnabled happens outside
                    // the Where enumeration over Items.
                    Items.Where(y => _addedPartIds.Contains(y.VivId)).ToList().ForEach(x => x.IsEnabled = false);
                }
            }
        }

        /// <summary>
        /// Releases the request view model before nulling it, then drops the callback and the
        /// cached commands before the base cleanup. After this, SetRequestParameters would
        /// dereference a null SparePartRequest, so no search should run.
        /// </summary>
        public override void Cleanup()
        {
            if (SparePartRequest != null)
            {
                SparePartRequest.Cleanup();
                SparePartRequest = null;
            }
            OnSpareSelected = null;
            _searchCommand = null;
            _clearCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
