/*
 * Backs a paged, scrollable list of vessel spare parts together with the filter panel used to
 * search it. Filter state lives partly in this class and partly in a
 * SearchSparePartRequestViewModel, and SetRequestParameters turns it into a SearchSparePartRequest
 * each time the base collection calls GetItems, which fetches one page from the vessel PMS service
 * and wraps each record in a response view model. Loads start through Refresh, called from a
 * search, from tree selection via RefreshSparesDetails, and from Messenger messages. The
 * _isInitialLoad flag makes the first load after construction or ResetCollection return an empty
 * page unless GetLandingPageDetails clears it first. Lookup lists for operational impact,
 * alternative part numbers and part types are fetched concurrently in the background at
 * construction, and Cleanup detaches handlers, messenger registrations and collections.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine;
using MaintenanceAttributeLookup = EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup;
using PartTypeLookup = EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup;
using MaintenanceAttributeLookupCode = EvraTo.DataServices.Shared.Enumerations.Vessel.MaintenanceAttributeLookupCode;
using VesselMaintenanceAttributeLookupCode = EvraTo.DataServices.Shared.Enumerations.Vessel.MaintenanceAttributeLookupCode;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    public class SparesDetailsScrollCollection : BaseScrollCollection<SearchSparePartResponseViewModel>
    {
        #region Actions
        /// <summary>
        /// Host callback run by RaiseCommandChanges whenever the selection, criticality or a
        /// multi-select filter changes.
        /// </summary>
        public Action OnSparesSelected;
        /// <summary>
        /// Host callback that receives a list copy of the current multi-selection from
        /// OnSelectedItemsChanged.
        /// </summary>
        public Action<List<SearchSparePartResponseViewModel>> OnSelectedItemsChange;
        /// <summary>
        /// Host callback run by RefreshDetails before the list reloads after a spare changes
        /// elsewhere.
        /// </summary>
        public Action UpdateSummaryStats;
        public Action OnSparesCopied;
        #endregion

        #region Fields
        /// <summary>
        /// When true, the next GetItems call skips the service and returns an empty page, then
        /// clears the flag; set by the first constructor and ResetCollection, cleared by
        /// GetLandingPageDetails.
        /// </summary>
        private bool _isInitialLoad;
        /// <summary>
        /// Id of the spare to reselect when a page arrives; set by landing-page setup and Messenger
        /// refreshes, cleared by a manual search.
        /// </summary>
        private string _vesselInventoryId;
        /// <summary>
        /// Location filter taken from the LocationLookup callback; sent only while the advanced
        /// filter is on.
        /// </summary>
        private string _locationId;
        private SearchSparePartRequestViewModel _sparePartRequest;
        private bool _isAdvancedFilterApplied;
        private SpecialisedObservableCollection<SpareCriticality> _criticality;
        private SpareCriticality _selectedCriticality;
        private SpecialisedObservableCollection<MultiSelectDropdownWrapper<ROBStatus>> _robStatus;
        private List<MaintenanceAttributeLookup> _alternativePartNumbers;
        private string _vesselId;
        private string _componentId;
        private string _categoryId;
        private List<IncludeInStockReport> _includeStockReport;
        private IncludeInStockReport _selectedIncludeStockReport;
        private List<DangerousInGoods> _dangerousGoods;
        private DangerousInGoods _selectedDangerousGoods;
        private MenuItem _retrieveActions;
        private string _topSystemAreaId;
        private UserMenuItem _selectedVessel;
        private LocationLookupControlViewModel _locationLookup;
        /// <summary>
        /// These three flags each switch one ROB filter in SetRequestParameters from -1 to 1.
        /// </summary>
        private bool _robBelowTechnicalMin;
        private bool _robBelowOperationalMin;
        private bool _robGreaterThanZero;
        #endregion

        #region Properties
        public SearchSparePartRequestViewModel SparePartRequest
        {
            get { return _sparePartRequest; }
            set { Set(() => SparePartRequest, ref _sparePartRequest, value); }
        }

        public bool IsAdvancedFilterApplied
        {
            get { return _isAdvancedFilterApplied; }
            set
            {
                // Set returns true only when the value actually changes, so the steps below run
                // once per toggle.
                if (Set(() => IsAdvancedFilterApplied, ref _isAdvancedFilterApplied, value))
                {
                    // Tests the backing field rather than the property so that raising the
                    // notification never creates the command through its lazy getter.
                    if (_searchCommand != null)
                    {
                        SearchCommand.RaiseCanExecuteChanged();
                    }

                    // The location lookup is created lazily on the first toggle and captures the
                    // vessel id held at that moment; later vessel changes do not rebuild it.
                    if (LocationLookup == null)
                    {
                        LocationLookup = new LocationLookupControlViewModel(this.NavigationContext, _vesselId, OnSelectedLocationChanged);
                    }
                }
            }
        }

        public SpecialisedObservableCollection<SpareCriticality> Criticality
        {
            get { return _criticality; }
            set { Set(() => Criticality, ref _criticality, value); }
        }

        public SpareCriticality SelectedCriticality
        {
            get { return _selectedCriticality; }
            set
            {
                // Re-evaluates dependent commands and notifies the host only when the criticality
                // really changes.
                if (Set(() => SelectedCriticality, ref _selectedCriticality, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public SpecialisedObservableCollection<MultiSelectDropdownWrapper<ROBStatus>> RobStatus
        {
            get { return _robStatus; }
            set { Set(() => RobStatus, ref _robStatus, value); }
        }

        public List<MaintenanceAttributeLookup> AlternativePartNumbers
        {
            get { return _alternativePartNumbers; }
            set { Set(() => AlternativePartNumbers, ref _alternativePartNumbers, value); }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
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

        public List<IncludeInStockReport> IncludeStockReport
        {
            get { return _includeStockReport; }
            set { Set(() => IncludeStockReport, ref _includeStockReport, value); }
        }

        public IncludeInStockReport SelectedIncludeStockReport
        {
            get { return _selectedIncludeStockReport; }
            set { Set(() => SelectedIncludeStockReport, ref _selectedIncludeStockReport, value); }
        }

        public List<DangerousInGoods> DangerousGoods
        {
            get { return _dangerousGoods; }
            set { Set(() => DangerousGoods, ref _dangerousGoods, value); }
        }

        public DangerousInGoods SelectedDangerousGoods
        {
            get { return _selectedDangerousGoods; }
            set { Set(() => SelectedDangerousGoods, ref _selectedDangerousGoods, value); }
        }

        public MenuItem RetrieveActions
        {
            // Built on first read by GetRetrieveActions and cached for the life of the collection.
            get { return _retrieveActions ?? (_retrieveActions = GetRetrieveActions()); }
        }

        public string TopSystemAreaId
        {
            get => _topSystemAreaId;
            set => Set(() => TopSystemAreaId, ref _topSystemAreaId, value);
        }

        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        public LocationLookupControlViewModel LocationLookup
        {
            get { return _locationLookup; }
            set { Set(() => LocationLookup, ref _locationLookup, value); }
        }
        public bool RobBelowTechnicalMin
        {
            get { return _robBelowTechnicalMin; }
            set { Set(() => RobBelowTechnicalMin, ref _robBelowTechnicalMin, value); }
        }

        public bool RobBelowOperationalMin
        {
            get { return _robBelowOperationalMin; }
            set { Set(() => RobBelowOperationalMin, ref _robBelowOperationalMin, value); }
        }

        public bool RobGreaterThanZero
        {
            get { return _robGreaterThanZero; }
            set { Set(() => RobGreaterThanZero, ref _robGreaterThanZero, value); }
        }
        /// <summary>
        /// Operational impact choices, filled by GetMaintenanceAttributeDetail; their selected
        /// AttributeIds become MlaIdsOperationType in the request.
        /// </summary>
        private SpecialisedObservableCollection<MultiSelectItemWrapper<MaintenanceAttributeLookup>> _operationalMinimumTypeList;
        public SpecialisedObservableCollection<MultiSelectItemWrapper<MaintenanceAttributeLookup>> OperationalMinimumTypeList
        {
            get { return _operationalMinimumTypeList; }
            set { Set(() => OperationalMinimumTypeList, ref _operationalMinimumTypeList, value); }
        }

        /// <summary>
        /// Part type choices, filled by GetPartTypeList; their selected AttributeIds become
        /// MlaIdsType in the request.
        /// </summary>
        private SpecialisedObservableCollection<MultiSelectItemWrapper<PartTypeLookup>> _partTypeList;
        public SpecialisedObservableCollection<MultiSelectItemWrapper<PartTypeLookup>> PartTypeList
        {
            get { return _partTypeList; }
            set { Set(() => PartTypeList, ref _partTypeList, value); }
        }

        /// <summary>
        /// Null means the not-ordered filter is off and is sent as -1; any other value is sent as
        /// it stands.
        /// </summary>
        private int? _notOrderedSpares;
        public int? NotOrderedSpares
        {
            get { return _notOrderedSpares; }
            set { Set(() => NotOrderedSpares, ref _notOrderedSpares, value); }
        }
        #endregion

        #region Commands
        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            // Created without a can-execute predicate, so the RaiseCanExecuteChanged calls
            // elsewhere only prompt bound controls to requery.
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(SearchSpares)); }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearch)); }
        }

        private RelayCommand _retrieveSparesCommand;
        public RelayCommand RetrieveSparesCommand
        {
            // CanRetrieveSpares always returns true, so this command is always enabled.
            get { return _retrieveSparesCommand ?? (_retrieveSparesCommand = new RelayCommand(NavigateRetrieveSpares, CanRetrieveSpares)); }
        }

        private RelayCommand _unassignedSparesCommand;
        public RelayCommand UnassignedSparesCommand
        {
            get { return _unassignedSparesCommand ?? (_unassignedSparesCommand = new RelayCommand(NavigateUnassignedSparesView)); }
        }
        #endregion

        public event EventHandler SelectedItemChanged;
        /// <summary>
        /// Runtime constructor: the onSpareSelected callback becomes OnSparesSelected, which
        /// RaiseCommandChanges invokes.
        /// </summary>
        public SparesDetailsScrollCollection(INavigationContext context, Action onSpareSelected) : base(context, false)
        {
            // A string on the spares token carries the id of a changed spare; RefreshDetails
            // reloads and reselects it.
            Messenger.Default.Register<string>(this, Constant.SparesToken, RefreshDetails);
            // A bool on this instance's ID token reloads the list when true;
            // NavigateRetrieveSpares hands the same ID to the retrieve view.
            Messenger.Default.Register<bool>(this, ID, RefreshSpares);
            // Marks the first load as empty so nothing is queried before a vessel and filters have
            // been set.
            _isInitialLoad = true;
            SparePartRequest = new SearchSparePartRequestViewModel(base.NavigationContext, false);
            // Any edit to a search field re-raises SearchCommand's can-execute state; Cleanup
            // removes this handler.
            SparePartRequest.PropertyChanged += SparePartRequest_PropertyChanged;
            OnSparesSelected = onSpareSelected;
            // Builds the enum-based dropdowns and starts the background lookup requests.
            SetDropdowns();
        }

        /// <summary>
        /// Designer-only constructor: outside design mode it leaves every list null and registers
        /// no messages, so runtime code must use the other constructor.
        /// </summary>
        public SparesDetailsScrollCollection(INavigationContext navigationContext) : base(navigationContext, false)
        {
            // Sample unit prices used for the first and last design-time rows.
            int unitPrice = 25;
            int unitPrice2 = 500;

            if (IsInDesignMode)
            {
                IsAdvancedFilterApplied = true;

                SparePartRequest = new SearchSparePartRequestViewModel(navigationContext);
                SparePartRequest.PartName = "Part";
                SparePartRequest.MakerReferenceNumber = "Ref";
                SparePartRequest.PlateSheetNumber = "Ref";
                SparePartRequest.DrawingPosition = "Ref";
                SparePartRequest.PartTypeId = "GLAS00000001";

                SparePartRequest.PartTypeValue = "NH2";

                Criticality = new SpecialisedObservableCollection<SpareCriticality>(NavigationContext, EnumsHelper.GetValues<SpareCriticality>());
                SelectedCriticality = Criticality.Last();

                AlternativePartNumbers = new List<MaintenanceAttributeLookup>()
                {
                    new MaintenanceAttributeLookup()
                    {
                        AttributeId = "GLAS00000001",
                        AttributeName = "NATO"
                    }
                };

                RobStatus = new SpecialisedObservableCollection<MultiSelectDropdownWrapper<ROBStatus>>(NavigationContext);

                // In the designer every ROB status starts selected, unlike SetDropdowns, which
                // leaves them all unselected.
                foreach (var robStatus in EnumsHelper.GetValues<ROBStatus>())
                {
                    RobStatus.Add(new MultiSelectDropdownWrapper<ROBStatus>(NavigationContext)
                    {
                        Item = robStatus,
                        IsSelected = true,
                        OnSelected = () => OnRobStatusSelected()
                    });
                }
                // The dropdown shows its count from SelectedItemCount, which is only updated by
                // explicit assignment such as this one or OnRobStatusSelected.
                RobStatus.SelectedItemCount = RobStatus.Count(x => x.IsSelected);

                DangerousGoods = Enum.GetValues(typeof(DangerousInGoods))
                    .OfType<DangerousInGoods>().ToList();
                SelectedDangerousGoods = DangerousInGoods.All;

                IncludeStockReport = Enum.GetValues(typeof(IncludeInStockReport))
                    .OfType<IncludeInStockReport>().ToList();
                SelectedIncludeStockReport = IncludeInStockReport.All;

                this.Add(new SearchSparePartResponseViewModel(new SearchSparePartResponse()
                {
                    ComponentName = "Main Engine",
                    VesselInventoryName = "O ring",
                    MakerReferenceNumber = "036963",
                    DrawingPosition = "E43123",
                    MeasurementUnit = "pc",
                    RemainingOnBoard = 36,
                    TechnicalMinimumStock = 3,
                    EstimatedPrice = unitPrice,
                    MappedComponentsCount = 1,
                    IsCertificateRequired = false,
                    IsDangerousGoods = false,
                        PendingSparesCount=3,
                    IsCritical = true,
                    IsTechnicalCritical = true,
                    VivId = "CPSS00002119"
                }, NavigationContext));

                var result2 = new SearchSparePartResponse()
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
                    PendingSparesCount =2,
                    MinimumStock=0,
                    VivId = "CPSS00000747"

                };

                this.Add(new SearchSparePartResponseViewModel(result2, NavigationContext));

                var result3 = new SearchSparePartResponse()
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
                    VivId ="CPSS00004025"
                };

                this.Add(new SearchSparePartResponseViewModel(result3, NavigationContext));

                var result4 = new SearchSparePartResponse()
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
                        PendingSparesCount =1,
                    MinimumStock = 2,
                    VivId = "CPSS00004305"
                };

                this.Add(new SearchSparePartResponseViewModel(result4, NavigationContext));


                var result5 = new SearchSparePartResponse()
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
                    PendingSparesCount = 2,
                    MinimumStock = 2,
                    VivId ="CPSS00006568"
                };

                this.Add(new SearchSparePartResponseViewModel(result5, NavigationContext));

                this.Add(new SearchSparePartResponseViewModel(new SearchSparePartResponse()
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
                    EstimatedPrice = unitPrice2,
                    MappedComponentsCount = 4,
                    PendingSparesCount = 5,
                    IsTechnicalCritical=true,
                    IsCertificateRequired=true,
                    IsDangerousGoods=true,
                    VivId = "GLAS08309306"
                }, NavigationContext));
            }
        }

        /// <summary>
        /// Runs on a single-selection change: refreshes commands and host callbacks, then raises
        /// SelectedItemChanged.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            RaiseCommandChanges();

            if (SelectedItemChanged != null)
            {
                SelectedItemChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Hands the host a list copy of the selected items, so later changes to the selection do
        /// not alter the list it received.
        /// </summary>
        protected override void OnSelectedItemsChanged(IEnumerable<SearchSparePartResponseViewModel> items)
        {
            if (OnSelectedItemsChange != null)
            {
                OnSelectedItemsChange(items.ToList());
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Called by the base scroll collection for each page. A query runs only when a vessel id
        /// is set and the initial-load flag is off; otherwise, or when the call is cancelled or
        /// returns no rows, it clears the flag and returns an empty result.
        /// </summary>
        protected override async System.Threading.Tasks.Task<ScrollResult<List<SearchSparePartResponseViewModel>>> GetItems(PagedRequest request, System.Threading.CancellationToken token)
        {
            // Example: right after construction _vesselId is null and _isInitialLoad is true, so
            // the first call returns empty and clears the flag, and a later Refresh after a vessel
            // is set performs the real query.
            if (!string.IsNullOrWhiteSpace(_vesselId) && !_isInitialLoad)
            {
                PagedResponse<List<SearchSparePartResponse>> result = null;
                SearchSparePartRequest searchRequest = SetRequestParameters();

                // AddIsBusy and RemoveIsBusy are paired in try/finally so the busy count falls
                // back even when the call throws or is cancelled.
                AddIsBusy();
                try
                {
                    if (searchRequest != null)
                    {
                        searchRequest.PageNumber = request.PageNumber;
                        // Page size is fixed at 1000 whatever the base collection asked for; only
                        // the page number is taken from the paged request.
                        searchRequest.PageSize = 1000;

                        
                        result = await VMService.DataService.VesselPMSService.GetSparePartsPaged(searchRequest, token);
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (result != null && result.Result != null && result.Result.Any())
                {
                    // Copies the current vessel id onto every returned record before it is
                    // wrapped.
                    result.Result.ForEach(x => x.VesId = _vesselId);

                    // Each item gets OnSelectedSpareChanged as its callback; the last argument is
                    // passed as true for every row.
                    var data = result.Result.Select(x => new SearchSparePartResponseViewModel(x, NavigationContext, OnSelectedSpareChanged, true)).ToList();

                    // Reselects the spare named by _vesselInventoryId, for example the id received
                    // in a Messenger refresh, so it stays highlighted after the reload.
                    var selected = data.Where(x => x.VivId == _vesselInventoryId).FirstOrDefault();

                    if (selected != null)
                    {
                        selected.IsSelected = true;
                        SelectedItem = selected;
                    }
                    // Paging totals come from the service response, so the base collection knows
                    // whether more pages remain.
                    return new ScrollResult<List<SearchSparePartResponseViewModel>>(data, result.TotalPages,
                        result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }
            // Reached on the skipped first load and on any empty or failed query; in both cases
            // the next load will call the service.
            _isInitialLoad = false;
            return ScrollResult<List<SearchSparePartResponseViewModel>>.EmptyResult();
        }

        private void RefreshSpares(bool result)
        {
            if (result)
            {
                Refresh();
            }
        }

        /// <summary>
        /// Maps current filter state to a service request. The tri-state filters start at -1 and
        /// are set to 1 only when their flag is on; this method never sends 0 for them.
        /// </summary>
        private SearchSparePartRequest SetRequestParameters()
        {
            SearchSparePartRequest request = new SearchSparePartRequest()
            {
                VesId = _vesselId,
                PtrId = _componentId,
                PgrId = _categoryId,
                TopSystemAreaId = _topSystemAreaId,
                PartName = SparePartRequest.PartName,
                MakerReferenceNumber = SparePartRequest.MakerReferenceNumber,
                PlateSheetNumber = SparePartRequest.PlateSheetNumber,
                DrawingPosition = SparePartRequest.DrawingPosition,
                BarcodeText = null,
                IsFullTextSearch = true,
                TechnicalCritical = -1,
                OperationalCritical = -1,
                Critical = -1,
                ROBLessThanMin = -1,
                ROBLessThanOprMin = -1,
                ROBGreaterThanZero = -1,
                RobBelowAllocatedQuantity = null,
                IsDangerousGoods = -1,
                IsCertificateRequired = -1,
                IsIncludeInStockReport = -1,
                IsOperationalMinStock = SparePartRequest.IsOperationalMinStock,
            };

            // The criticality key value from the enum helper is converted to a short;
            // ResetCollection and ClearSearch set the selection to 0.
            request.Critical =
                Convert.ToInt16(EnumsHelper.GetKeyValue(SelectedCriticality));

            if (RobBelowTechnicalMin)
                request.ROBLessThanMin = 1;
            if (RobBelowOperationalMin)
                request.ROBLessThanOprMin = 1;
            if (RobGreaterThanZero)
                request.ROBGreaterThanZero = 1;

            // RobBelowAllocatedQuantity is sent as true when set and otherwise stays null rather
            // than false.
            if (Convert.ToBoolean(SparePartRequest.RobBelowAllocatedQuantity))
                request.RobBelowAllocatedQuantity = true;

            // Stock-report, part type, dangerous goods, certificate, location and barcode filters
            // are sent only while the advanced panel is on; with it off they keep the defaults
            // above even if values remain in the request view model.
            if (IsAdvancedFilterApplied)
            {
                request.IsIncludeInStockReport =
                    Convert.ToInt16(EnumsHelper.GetKeyValue(SelectedIncludeStockReport));
                request.PartTypeId = SparePartRequest.PartTypeId;
                request.PartTypeValue = SparePartRequest.PartTypeValue;
                request.IsDangerousGoods = SparePartRequest != null ?
                    (SparePartRequest.IsDangerousGoodsSearch ? 1 : -1) : -1;

                request.IsCertificateRequired = SparePartRequest != null ?
                    (SparePartRequest.IsCertificateRequiredSearch ? 1 : -1) : -1;
                request.LocationId = _locationId;
                request.BarcodeText = SparePartRequest.BarcodeText;
            }


            // The id lists are created only when at least one item is ticked, so with nothing
            // ticked the request carries null rather than an empty list.
            if (OperationalMinimumTypeList != null && OperationalMinimumTypeList.Any(x => x.IsSelected))
            {
                request.MlaIdsOperationType = new List<string>();
                request.MlaIdsOperationType.AddRange(OperationalMinimumTypeList.Where(x => x.IsSelected).Select(x => x.Item.AttributeId));
            }

            if (PartTypeList != null && PartTypeList.Any(x => x.IsSelected))
            {
                request.MlaIdsType = new List<string>();
                request.MlaIdsType.AddRange(PartTypeList.Where(x => x.IsSelected).Select(x => x.Item.AttributeId));
            }

            // Example: NotOrderedSpares null sends -1; a value of 1 sends 1.
            request.NotOrderedSpares = NotOrderedSpares ?? -1;

            return request;
        }

        /// <summary>
        /// Callback from LocationLookup; a null selection or a selection without an entity clears
        /// the location filter.
        /// </summary>
        private void OnSelectedLocationChanged(BaseScrollItem<Lookup> selectedLocation)
        {
            _locationId = ((selectedLocation != null && selectedLocation.Entity != null) ?
                selectedLocation.Entity.Identifier : null);
        }

        /// <summary>
        /// Fills the criticality, ROB status, dangerous goods and stock report choices from their
        /// enums, defaulting the last two to All.
        /// </summary>
        private void SetDropdowns()
        {
            Criticality = new SpecialisedObservableCollection<SpareCriticality>(NavigationContext, EnumsHelper.GetValues<SpareCriticality>());

            RobStatus = new SpecialisedObservableCollection<MultiSelectDropdownWrapper<ROBStatus>>(NavigationContext);
            foreach (var robStatus in EnumsHelper.GetValues<ROBStatus>())
            {
                RobStatus.Add(new MultiSelectDropdownWrapper<ROBStatus>(NavigationContext)
                {
                    Item = robStatus,
                    OnSelected = () => OnRobStatusSelected()
                });
            }

            DangerousGoods = Enum.GetValues(typeof(DangerousInGoods))
                .OfType<DangerousInGoods>().ToList();
            SelectedDangerousGoods = DangerousInGoods.All;

            IncludeStockReport = Enum.GetValues(typeof(IncludeInStockReport))
                .OfType<IncludeInStockReport>().ToList();
            SelectedIncludeStockReport = IncludeInStockReport.All;

            // Not awaited: the constructor returns before the lookups arrive, and the lists stay
            // null until then, which SetRequestParameters tolerates.
            GetMaintenanceAttributeDetailAsync();
        }

        private async System.Threading.Tasks.Task GetMaintenanceAttributeDetailAsync()
        {
            // One token is shared by both lookup requests, which run concurrently.
            var token = CreateCurrentCancelationToken();

            await System.Threading.Tasks.Task.WhenAll(new System.Threading.Tasks.Task[]
            {
                GetMaintenanceAttributeDetail(token),
                GetPartTypeList(token)
            });
        }

        /// <summary>
        /// Fetches two lookup codes in one call and splits the rows by LookupCode into operational
        /// impact choices and alternative part numbers.
        /// </summary>
        private async System.Threading.Tasks.Task GetMaintenanceAttributeDetail(System.Threading.CancellationToken token)
        {
            MaintenanceAttributeDetailRequest request = new MaintenanceAttributeDetailRequest();
            request.LookupCodes = new List<string>()
            {
                EnumsHelper.GetKeyValue(MaintenanceAttributeLookupCode.OperationalImpact),
                EnumsHelper.GetKeyValue(MaintenanceAttributeLookupCode.AlternativePartNumber),
            };

            List<MaintenanceAttributeLookup> result = null;

            AddIsBusy();
            try
            {
                // A cancelled call leaves result null, so neither list is replaced.
                result = await VMService.DataService.SSMarineAPI.GetMaintenanceAttributeDetail(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                // Each list is replaced only when rows with its code came back; otherwise the
                // earlier list is kept.
                if (result.Any(x => x.LookupCode == EnumsHelper.GetKeyValue(MaintenanceAttributeLookupCode.OperationalImpact)))
                {
                    var operationalMinimumTypeList = result.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(MaintenanceAttributeLookupCode.OperationalImpact));

                    // Options are sorted by AttributeId, and ticking one updates the count and the
                    // dependent commands.
                    OperationalMinimumTypeList = new SpecialisedObservableCollection<MultiSelectItemWrapper<MaintenanceAttributeLookup>>(NavigationContext, operationalMinimumTypeList.Select(x =>
                    new MultiSelectItemWrapper<MaintenanceAttributeLookup>()
                    {
                        Item = x,
                        OnSelected = () => OnSelectedOperationalImpactChanged()
                    }).OrderBy(x => x.Item.AttributeId));
                }

                if (result.Any(x => x.LookupCode == EnumsHelper.GetKeyValue(MaintenanceAttributeLookupCode.AlternativePartNumber)))
                {
                    AlternativePartNumbers = result.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(MaintenanceAttributeLookupCode.AlternativePartNumber)).ToList();
                }
            }
        }

        /// <summary>
        /// Keeps the dropdown's SelectedItemCount in step with the ticked ROB statuses.
        /// </summary>
        private void OnRobStatusSelected()
        {
            if (RobStatus != null && RobStatus.Any())
            {
                RobStatus.SelectedItemCount = RobStatus.Count(x => x.IsSelected);
            }

            if (_searchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Clears the basic and advanced search fields and sets _isInitialLoad, so the next load
        /// after this returns an empty page. Unlike ClearSearch it also unticks ROB statuses but
        /// leaves the three ROB flags and the location untouched.
        /// </summary>
        public void ResetCollection()
        {
            if (SparePartRequest != null)
            {
                SparePartRequest.PartName = null;
                SparePartRequest.MakerReferenceNumber = null;
                SparePartRequest.PlateSheetNumber = null;
                SparePartRequest.DrawingPosition = null;
                SelectedCriticality = 0;

                if (RobStatus != null && RobStatus.Any())
                {
                    RobStatus.ToList().ForEach(x => x.IsSelected = false);
                }

                if (IsAdvancedFilterApplied)
                {
                    SparePartRequest.PartTypeId = null;
                    SparePartRequest.PartTypeValue = null;
                    SelectedIncludeStockReport = IncludeInStockReport.All;
                }
            }

            _isInitialLoad = true;
        }

        /// <summary>
        /// Any change on the request view model re-raises the search command's can-execute state,
        /// using the backing field so the command is not created here.
        /// </summary>
        private void SparePartRequest_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            if (_searchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// A manual search drops the pending reselection id and reloads only when the request view
        /// model validates.
        /// </summary>
        private void SearchSpares()
        {
            _vesselInventoryId = null;
            if (SparePartRequest != null && SparePartRequest.Validate())
            {
                Refresh();
            }
        }

        /// <summary>
        /// Passed to every response item built in GetItems as its selection callback; its body is
        /// empty.
        /// </summary>
        public void OnSelectedSpareChanged()
        {

        }
        /// <summary>
        /// Resets filters without reloading; the list changes only on the next search.
        /// </summary>
        private void ClearSearch()
        {
            RobBelowOperationalMin = false;
            RobBelowTechnicalMin = false;
            RobGreaterThanZero = false;
            if (SparePartRequest != null)
            {
                SparePartRequest.PartName = null;
                SparePartRequest.MakerReferenceNumber = null;
                SparePartRequest.PlateSheetNumber = null;
                SparePartRequest.DrawingPosition = null;
                SelectedCriticality = 0;
                SparePartRequest.RobBelowAllocatedQuantity = null;

                if (IsAdvancedFilterApplied)
                {
                    SparePartRequest.PartTypeId = null;
                    SparePartRequest.PartTypeValue = null;
                    SparePartRequest.IsDangerousGoodsSearch = false;
                    SparePartRequest.IsCertificateRequiredSearch = false;
                    SparePartRequest.IsOperationalMinStock = false;
                    SelectedIncludeStockReport = IncludeInStockReport.All;
                    SparePartRequest.BarcodeText = null;

                    if (LocationLookup != null)
                    {
                        // _locationId is cleared only through the lookup's selection callback;
                        // this line does not reset it directly.
                        LocationLookup.SelectedItem = null;
                    }
                }
            }
        }

        /// <summary>
        /// Messenger handler: remembers the spare id so GetItems reselects it, lets the host update
        /// its summary first, then reloads.
        /// </summary>
        private void RefreshDetails(string spareId)
        {
            _vesselInventoryId = spareId;

            if (UpdateSummaryStats != null)
            {
                UpdateSummaryStats();
            }

            Refresh();
        }

        /// <summary>
        /// Called when the tree selection changes; writes the backing fields directly, so no
        /// property-change notifications are raised for these three values.
        /// </summary>
        public void RefreshSparesDetails(string syaId, string categoryId, string componentId)
        {
            _topSystemAreaId = syaId;
            // A system area takes precedence over a category: for example syaId "A" with
            // categoryId "C" stores a null category, while a blank syaId keeps "C".
            _categoryId = string.IsNullOrWhiteSpace(syaId) ? categoryId : null;
            _componentId = componentId;
            Refresh();
        }

        /// <summary>
        /// Shared step after any selection or filter change: informs the host, then re-evaluates
        /// the search and retrieve commands.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (OnSparesSelected != null)
            {
                OnSparesSelected();
            }

            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }

            // The property getter creates the command on first access, so this check is always
            // true and the command exists after the first call.
            if (RetrieveSparesCommand != null)
            {
                RetrieveSparesCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Prepares filters for a landing-page drill-down without reloading; it clears
        /// _isInitialLoad so the next Refresh queries immediately. RobStatus must already be filled
        /// by SetDropdowns.
        /// </summary>
        public void GetLandingPageDetails(string vesselId, ROBStatus? selectedStatus, string vesselInventoryId, int criticality)
        {
            _vesselId = vesselId;
            _vesselInventoryId = vesselInventoryId;
            // Only criticality 1 maps to enum value 1; any other input, such as -1, maps to 0.
            SelectedCriticality = (criticality == 1 ? (SpareCriticality)1 : 0);
            // A null status clears both ROB flags; technical-min is set only with criticality 1,
            // operational-min only with criticality -1, and any other pairing leaves both flags as
            // they were.
            if (selectedStatus == null)
            {
                RobBelowTechnicalMin = false;
                RobBelowOperationalMin = false;
            }
            else if (criticality == 1 && selectedStatus == ROBStatus.BelowTechnicalMin)
            {
                RobBelowTechnicalMin = true;
                RobBelowOperationalMin = false;
            }
            else if (criticality == -1 && selectedStatus == ROBStatus.BelowOperationalMin)
            {
                RobBelowOperationalMin = true;
                RobBelowTechnicalMin = false;
            }
            _isInitialLoad = false;
            // Ticks only the status matching selectedStatus; a null status leaves every entry
            // unticked.
            RobStatus.ToList().ForEach(x => x.IsSelected = x.Item == selectedStatus);
        }

        private bool CanRetrieveSpares()
        {
            return true;
        }

        private void NavigateRetrieveSpares()
        {
            // Passes this collection's ID, the token RefreshSpares listens on for a bool message.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToRetrieveSparesView(NavigationContext, SelectedVessel, ID);
        }

        private void NavigateUnassignedSparesView()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateUnassignedSparesView(NavigationContext, _selectedVessel);
        }

        /// <summary>
        /// Builds a one-button menu whose Retrieve dropdown offers deleted spares and unassigned
        /// spares, each bound to its navigation command.
        /// </summary>
        private MenuItem GetRetrieveActions()
        {
            var tabActions = new MenuItem();

            var dropDownButton = new MenuItemDropDownButton("Retrieve", "RetrieveGeometry", new MenuItem("Deleted Spares", "Deleted Spares", "ArrowRightGeometry", RetrieveSparesCommand), new MenuItem("Unassigned Spares", "Unassigned Spares", "ArrowRightGeometry", UnassignedSparesCommand))
            {
                DisplaySize = DisplaySize.Large
            };
            tabActions.Items.Add(dropDownButton);

            return tabActions;
        }

        /// <summary>
        /// Tick handler for operational impact options; keeps the shown count equal to the number
        /// ticked.
        /// </summary>
        private void OnSelectedOperationalImpactChanged()
        {
            RaiseCommandChanges();
            if (OperationalMinimumTypeList != null)
            {
                OperationalMinimumTypeList.SelectedItemCount = OperationalMinimumTypeList.Count(s => s.IsSelected);
            }
        }

        /// <summary>
        /// Tick handler for part type options; keeps the shown count equal to the number ticked.
        /// </summary>
        private void OnSelectedPartTypeChanged()
        {
            RaiseCommandChanges();
            if (PartTypeList != null)
            {
                PartTypeList.SelectedItemCount = PartTypeList.Count(s => s.IsSelected);
            }
        }

        /// <summary>
        /// Loads part type values from the core vessel service; a cancelled or empty response
        /// leaves PartTypeList unchanged.
        /// </summary>
        private async System.Threading.Tasks.Task GetPartTypeList(System.Threading.CancellationToken token)
        {
            List<PartTypeLookup> response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<VesselMaintenanceAttributeLookupCode>() { VesselMaintenanceAttributeLookupCode.SparePartTypeValues }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                // Options are sorted by AttributeId, matching the ordering used for operational
                // impact choices.
                PartTypeList = new SpecialisedObservableCollection<MultiSelectItemWrapper<PartTypeLookup>>(NavigationContext, response.Select(x =>
                new MultiSelectItemWrapper<PartTypeLookup>()
                {
                    Item = x,
                    OnSelected = () => this.OnSelectedPartTypeChanged()
                })
                .OrderBy(x => x.Item.AttributeId));
            }
        }

        /// <summary>
        /// Releases handlers, lists and commands so the view model can be collected; the handler is
        /// detached before SparePartRequest is cleaned up and nulled.
        /// </summary>
        public override void Cleanup()
        {
            if (SparePartRequest != null)
            {
                SparePartRequest.PropertyChanged -= SparePartRequest_PropertyChanged;
                this.SparePartRequest.Cleanup();
                SparePartRequest = null;
            }

            if (_criticality != null)
            {
                _criticality.Cleanup();
                _criticality = null;
            }

            if (_robStatus != null)
            {
                _robStatus.Cleanup();
                _robStatus = null;
            }

            if (_alternativePartNumbers != null)
            {
                _alternativePartNumbers.Clear();
                _alternativePartNumbers = null;
            }

            if (_searchCommand != null)
            {
                _searchCommand = null;
            }

            if (_clearCommand != null)
            {
                _clearCommand = null;
            }

            if (_retrieveSparesCommand != null)
            {
                _retrieveSparesCommand = null;
            }

            if (OnSparesSelected != null)
            {
                OnSparesSelected = null;
            }

            if (OnSelectedItemsChange != null)
            {
                OnSelectedItemsChange = null;
            }

            if (UpdateSummaryStats != null)
            {
                UpdateSummaryStats = null;
            }

            if (Criticality != null)
            {
                Criticality.Clear();
                Criticality = null;
            }

            if (IncludeStockReport != null)
            {
                IncludeStockReport.Clear();
                IncludeStockReport = null;
            }

            if (DangerousGoods != null)
            {
                DangerousGoods.Clear();
                DangerousGoods = null;
            }

            if (_operationalMinimumTypeList != null)
            {
                _operationalMinimumTypeList.Cleanup();
                _operationalMinimumTypeList = null;
            }

            if (_partTypeList != null)
            {
                _partTypeList.Cleanup();
                _partTypeList = null;
            }

            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }

            if (SelectedItemChanged != null)
            {
                // Removes every subscriber one by one before clearing the event, so external
                // handlers no longer hold references.
                foreach (var forDel in SelectedItemChanged.GetInvocationList())
                {
                    SelectedItemChanged -= (EventHandler)forDel;
                }
                SelectedItemChanged = null;
            }

            // Unregisters both Messenger subscriptions made in the constructor, using the same
            // tokens, before the base cleanup runs last.
            Messenger.Default.Unregister<bool>(this, ID, RefreshSpares);
            Messenger.Default.Unregister<string>(this, Constant.SparesToken, RefreshDetails);
            base.Cleanup();
        }
    }
}
