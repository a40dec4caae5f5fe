/*
 * Backs a list of landing forms for one vessel. It reads a navigation parameter and the side-panel
 * filters, loads every matching landing form from the vessel PMS service in pages of 500, and
 * keeps one form selected. Refresh rebuilds the side filter view, and the view's ApplyFilterAction
 * feeds FilterChangedAsync, which settles the vessel id, updates the awaiting-return count and
 * reloads the list. Menu commands open dialogs to add, receive, cancel or view item history, and
 * print two PDF reports for the selected form. Dialogs reach back through messenger tokens built
 * from the parent navigation id and this view model's ID, and Cleanup must unregister these with
 * the same tokens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.LandingForm;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Data;
using LandingFormType = EvraTo.Framework.InventoryLandingForm.ViewModel.Data.LandingFormType;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start
{
    /// <summary>
    /// Side list of landing forms. _vesselId is the state that most requests and commands depend
    /// on. While it is blank, GetItems sends no request, and the expected-return, history and
    /// refresh commands cannot execute.
    /// </summary>
    public class InventoryLandingFormStartItemsViewModel : SideListViewModel<LandingFormDetailResponseViewModel>
    {
        #region Variables
        /// <summary>
        /// Parameter taken in Refresh. FilterChangedAsync reads it later, and the add commands pass
        /// its landing items on to the add dialog.
        /// </summary>
        private LandingFormNavigationParameter _navigationParameter;
        /// <summary>
        /// Vessel whose forms are listed. It is set from the navigation parameter and then from the
        /// side view's selected vessel in FilterChangedAsync.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Form id to reselect after the next load. It comes from the navigation parameter or from
        /// a refresh message. If that id is not among the results, the first item is selected
        /// instead.
        /// </summary>
        string _selectedLandingFormId;
        private MenuItem _menuItemExpectedReturnItems;
        /// <summary>
        /// Item list delivered by the messenger to CreateReceiveForm and passed to the receive
        /// dialog. It stays null until such a message arrives.
        /// </summary>
        private List<ExpectedReceiveItemResponseViewModel> _receiveItems;
        private MenuItem _menuItemCancelLandingForm;
        private MenuItem _menuItemItemHistory;
        private MenuItem _menuItemRefresh;
        private string _parentNavigationId;
        MenuItem _printLandingFormItem;
        InventoryLandingFormSideViewModel _sideView;
        private MenuItem _addActions;
        private MenuItemGroup _otherActions;
        /// <summary>
        /// Backs the badge count on the awaiting-return menu item.
        /// </summary>
        private int _expectedReturnItemsCount;
        string _searchText;
        private MenuItem _printLandingForm;

        #endregion

        #region Properties

        public InventoryLandingFormSideViewModel SideView
        {
            get { return _sideView; }
            set
            {
                Set(() => SideView, ref _sideView, value);
            }
        }
        public MenuItem AddActions
        {
            get
            {
                // Built on first read and then cached, so the menu and its command bindings are
                // created only once.
                return _addActions ?? (_addActions = GetAddActions());
            }
        }
        public MenuItemGroup OtherActions
        {
            get
            {
                // Cached like AddActions. The awaiting-return entry inside it takes the count
                // current at creation, and GetExpectedReturnItemsCount updates that entry
                // afterwards.
                return _otherActions ?? (_otherActions = GetOtherActions());
            }
        }
        public int ExpectedReturnItemsCount
        {
            get { return _expectedReturnItemsCount; }
            set
            {
                Set(() => ExpectedReturnItemsCount, ref _expectedReturnItemsCount, value);
            }
        }
        public bool ShowExpectedItemsCount
        {
            get
            {
                // Derived from the count: 0 hides the badge and 3 shows it. No change notification
                // is raised here when the count changes.
                return ExpectedReturnItemsCount > 0;
            }
        }
        /// <summary>
        /// Sent as Description in the landing form request. Refresh copies it from the navigation
        /// parameter.
        /// </summary>
        public string SearchText
        {
            get { return _searchText; }
            set
            {
                Set(() => SearchText, ref _searchText, value);
            }
        }
        public MenuItem PrintLandingForm
        {
            get
            {
                // Created on first read and cached. Cleanup releases it and sets the field back to
                // null.
                return _printLandingForm ?? (_printLandingForm = GetPrintLandingForm());
            }
        }
        /// <summary>
        /// Indicator for the running report export. It is null when no export is in progress.
        /// </summary>
        ProgressIndicator _progress;
        #endregion

        #region Commands

        RelayCommand _addLandingFormCommand;
        RelayCommand _addLandingForCalibrationCommand;
        RelayCommand _addLandingToWarehouseCommand;
        RelayCommand _addLandingForSamplesCommand;

        RelayCommand _addReceiveItemCommand;
        RelayCommand _viewExpectedReturnItemCommand;
        RelayCommand _cancelLandingFormCommand;

        RelayCommand _viewItemsHistoryCommand;

        RelayCommand _refreshCommand;

        RelayCommand _searchLandingFormCommand;

        RelayCommand _printLandingFormCommand;
        RelayCommand _PrintLandingReportCommand;

        #endregion

        #region Properties
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set
            {
                Set(() => Progress, ref _progress, value);
            }
        }
        #endregion


        #region Commands
        public RelayCommand AddLandingFormCommand
        {
            get
            {
                // Each command is created lazily on first access and then reused. The four add
                // commands and the receive command have CanExecute methods that always return
                // true.
                return _addLandingFormCommand ?? (_addLandingFormCommand = new RelayCommand(AddLandingForm, CanAddLandingForm));
            }
        }
        public RelayCommand AddLandingForCalibrationCommand
        {
            get
            {
                return _addLandingForCalibrationCommand ?? (_addLandingForCalibrationCommand = new RelayCommand(AddLandingForCalibration, CanAddLandingForCalibration));
            }
        }
        public RelayCommand AddLandingToWarehouseCommand
        {
            get
            {
                return _addLandingToWarehouseCommand ?? (_addLandingToWarehouseCommand = new RelayCommand(AddLandingToWarehouse, CanAddLandingToWarehouse));
            }
        }
        public RelayCommand AddLandingForSamplesCommand
        {
            get
            {
                return _addLandingForSamplesCommand ?? (_addLandingForSamplesCommand = new RelayCommand(AddLandingForSamples, CanAddLandingForSamples));
            }
        }
        public RelayCommand AddReceiveItemCommand
        {
            get
            {
                return _addReceiveItemCommand ?? (_addReceiveItemCommand = new RelayCommand(AddReceiveItem, CanAddReceiveItem));
            }
        }
        public RelayCommand ViewExpectedReturnItemCommand
        {
            get
            {
                return _viewExpectedReturnItemCommand ?? (_viewExpectedReturnItemCommand = new RelayCommand(ViewExpectedReturnItems, CanViewExpectedReturnItems));
            }
        }
        public RelayCommand CancelLandingFormCommand
        {
            get
            {
                return _cancelLandingFormCommand ?? (_cancelLandingFormCommand = new RelayCommand(CancelLandingForm, CanCancelLandingForm));
            }
        }
        public RelayCommand ViewItemsHistoryCommand
        {
            get
            {
                return _viewItemsHistoryCommand ?? (_viewItemsHistoryCommand = new RelayCommand(ViewItemsHistory, CanViewItemsHistory));
            }
        }

        public RelayCommand RefreshCommand
        {
            get
            {
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshView, CanRefreshView));
            }
        }

        public RelayCommand SearchLandingFormCommand
        {
            get
            {
                return _searchLandingFormCommand ?? (_searchLandingFormCommand = new RelayCommand(SearchLandingForms, CanSearchLandingForms));
            }
        }

        public RelayCommand PrintLandingFormCommand
        {
            get
            {
                return _printLandingFormCommand ?? (_printLandingFormCommand = new RelayCommand(PrintLandingFormDetails, CanPrintLandingForm));
            }
        }
        public RelayCommand PrintLandingReportCommand
        {
            get
            {
                return _PrintLandingReportCommand ?? (_PrintLandingReportCommand = new RelayCommand(PrintLandingReport, CanPrintLandingReport));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Registers three messenger handlers, and Cleanup unregisters them with the same tokens.
        /// The first takes a refresh request keyed by the parent navigation id. The second takes a
        /// receive-item list keyed by this ID. The third takes a cancel result keyed by this ID
        /// plus a suffix.
        /// </summary>
        public InventoryLandingFormStartItemsViewModel(INavigationContext context, string parentNavigationId) : base(context, "Landing Form")
        {
            _parentNavigationId = parentNavigationId;
            // The string message carries a landing form id, which is reselected after the reload.
            Messenger.Default.Register<string>(this, _parentNavigationId + "RefreshLandingForm", RefreshList);
            Messenger.Default.Register<List<ExpectedReceiveItemResponseViewModel>>(this, this.ID, CreateReceiveForm);
            // This bool message is handled by RefreshListing: true reloads the list, and false
            // only clears the dirty flags.
            Messenger.Default.Register<bool>(this, this.ID + "CancelLandingFormToken", RefreshListing);
        }
        /// <summary>
        /// Designer constructor. It uses a design-time navigation context and adds two sample rows
        /// only when IsInDesignMode is true.
        /// </summary>
        public InventoryLandingFormStartItemsViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Landing Form")
        {
            if (IsInDesignMode)
            {
                Add(new LandingFormDetailResponseViewModel(new Contracts.Custom.LandingForm.LandingFormDetailResponse()
                { Description = "LO Analysis", LandingDate = DateTime.Now.Date, ActivityShortCode = "ACT", Activity = "Activity", CountryName = "India", LandingPortName = "Mumbai" }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
                Add(new LandingFormDetailResponseViewModel(new Contracts.Custom.LandingForm.LandingFormDetailResponse()
                { Description = "LO Sampling", LandingDate = DateTime.Now.Date.AddDays(10), ActivityShortCode = "ACT", Activity = "Activity", CountryName = "India", LandingPortName = "Goa" }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
            }
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Entry point with a navigation parameter, and the order matters. Dirty flags are cleared
        /// first. Then the side filter view is rebuilt and its filters are awaited, so they exist
        /// before any filter values are read. Finally the parameter's search text, vessel and
        /// preselected form are applied, and FilterChanged runs.
        /// </summary>
        public async override void Refresh(object parameter)
        {
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            // If the transformed parameter is null, the side view is still rebuilt, but this
            // method triggers no filter change.
            _navigationParameter = ViewModelLocator.ParameterTransform.Transform(parameter);
            // A new side view is created on every call, with this view's ID and the current
            // parameter.
            InitialiseSideFilters();
            if (_sideView != null)
            {
                // Awaited before FilterChanged, because the later load reads SideView.Filters for
                // the status and type selections.
                await _sideView.GetFilters();
            }
            if (_navigationParameter != null)
            {
                SearchText = _navigationParameter.SearchText;
                _vesselId = _navigationParameter.VesselId;
                if (SideView != null)
                {
                    this.SideView.SelectedVessel = _navigationParameter.SelectedVessel;
                }
                // A form id arriving from another view is applied once. The flag is cleared so
                // that later refreshes with the same parameter object do not apply it again.
                if (_navigationParameter.IsNavigationFromDifferentView && !string.IsNullOrWhiteSpace(_navigationParameter.LfdId))
                {
                    _selectedLandingFormId = _navigationParameter.LfdId;
                    _navigationParameter.IsNavigationFromDifferentView = false;
                }
                FilterChanged(_navigationParameter);
            }
        }
        /// <summary>
        /// Clears the list, fetches every page of matching forms in pages of 500, adds the rows
        /// itself and selects one. The scroll result it returns is always empty; the rows reach the
        /// list only through AddRange.
        /// </summary>
        protected async override Task<ScrollResult<List<LandingFormDetailResponseViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            Reset();
            AddIsBusy();
            List<LandingFormDetailResponse> response = null;
            // GetStatusFilter returns null when every status is checked. Each port flag is null
            // unless exactly one of the two port options is on.
            LandingFormDetailRequest searchRequest = new LandingFormDetailRequest
            {
                VesselId = _vesselId,
                StatusIds = GetStatusFilter(),
                TypeIds = GetLandingTypeFilter(),
                GetLandingFormWithPort = GetLandingFormsWithPortFlag(),
                GetLandingFormWithoutPort = GetLandingFormsWithoutPortFlag(),
                Description = SearchText
            };
            try
            {
                // With no vessel, no request is sent and response stays null, so the list remains
                // empty after Reset.
                if (!String.IsNullOrWhiteSpace(_vesselId))
                {
                    response = await SharedFunctions.GetTotalItemsByPagedServiceAsync<LandingFormDetailResponse>(500, pageRequest => VMService.DataService.VesselPMSService.GetLandingFormPreviewPaged(new CorePagedRequest<LandingFormDetailRequest>(pageRequest, searchRequest), token));
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Busy is removed whether the load finished, was cancelled or threw. A
                // cancellation leaves response null and adds no rows.
                RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                // Each row gets RefreshList as its RefreshView callback, so a row can trigger a
                // reload that reselects a given form id.
                AddRange(response.Select(x => new LandingFormDetailResponseViewModel(x, NavigationContext, false) { RefreshView = RefreshList }));
                if (Items != null && Items.Any())
                {
                    // SetStartMarkDirty runs on every loaded row after all rows have been added.
                    Items.ToList().ForEach(x => x.SetStartMarkDirty());
                }
                // Example: with _selectedLandingFormId set to A and loaded ids B and A, A is
                // selected. If A is absent, B, the first item, is selected.
                if (!String.IsNullOrWhiteSpace(_selectedLandingFormId) && Items.Any(l => l.LfdId == _selectedLandingFormId))
                {
                    SelectedItem = Items.FirstOrDefault(l => l.LfdId == _selectedLandingFormId);
                }
                else
                {
                    SelectedItem = Items.FirstOrDefault();
                }
            }
            return ScrollResult<List<LandingFormDetailResponseViewModel>>.EmptyResult();
        }
        /// <summary>
        /// Command availability depends on SelectedItem, so CanExecute is re-raised and the page
        /// URL rebuilt before the base handling runs.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
            SetURL();
            base.OnSelectedItemChanged();
        }
        /// <summary>
        /// Publishes navigation details for the selected form. The parameters reopen this view on
        /// the same vessel, with SearchText set to the form's reference number and every status,
        /// type and port option requested. Source tags are built from the vessel and form ids.
        /// Nothing is published unless both a form and a side-view vessel are selected.
        /// </summary>
        void SetURL()
        {
            if (SelectedItem != null && _sideView != null && _sideView.SelectedVessel != null)
            {
                Dictionary<string, object> keyValues = new Dictionary<string, object>();
                keyValues.Add("LandingFormIdentier", SelectedItem.LfdId);
                keyValues.Add("VesselId", SelectedItem.VesselId);
                keyValues.Add("VesselName", _sideView.SelectedVessel.DisplayText);
                keyValues.Add("SearchText", SelectedItem.ReferenceNumber);
                keyValues.Add("IsSelectAllStatus", true);
                keyValues.Add("IsSelectAllType", true);
                keyValues.Add("GetLandingFormsWithPort", true);
                keyValues.Add("GetLandingFormsWithoutPort", true);
                var sourceData = new
                {
                    VesselId = SelectedItem.VesselId,
                    LandingformId = SelectedItem.LfdId,
                };

                SetURL(new PageSourceParameters
                {
                    PageTags = ContextDataHelper.GenerateSourceTags(sourceData),
                    NavigationDetails = new PageSourceNavigationDetails()
                    {
                        ModuleName = "InventoryLandingForm",
                        ViewName = "InventoryLandingFormStartView",
                        Param = keyValues
                    }
                });
            }
        }
        /// <summary>
        /// Handler for refresh messages and row callbacks. It stores the form id to reselect, then
        /// reloads the count and the list.
        /// </summary>
        void RefreshList(string lfdId)
        {
            _selectedLandingFormId = lfdId;
            RefreshView();
        }
        /// <summary>
        /// Hooks FilterChanged to the side view's apply action. The vessel list starts open only
        /// when this is not a vessel view.
        /// </summary>
        void InitialiseSideFilters()
        {
            SideView = new InventoryLandingFormSideViewModel(_navigationParameter, NavigationContext, ID);
            SideView.ApplyFilterAction += FilterChanged;
            SideView.IsVesselsOpen = !IsVesselView;
        }
        /// <summary>
        /// Starts the async work without awaiting it, so callers return before the reload finishes.
        /// </summary>
        void FilterChanged(LandingFormNavigationParameter parameter)
        {
            FilterChangedAsync(parameter);
        }
        /// <summary>
        /// When this is a vessel view, or the side-view vessel differs from _vesselId, the id is
        /// taken from the side view, the vessel list is closed, and the count is awaited before the
        /// list reloads. Otherwise only the list reloads. Afterwards, landing items in the
        /// navigation parameter open the add dialog; failing that, a pending expected-items request
        /// opens that popup.
        /// </summary>
        async Task FilterChangedAsync(LandingFormNavigationParameter parameter)
        {
            if (_sideView != null && _sideView.SelectedVessel != null)
            {
                // Example: if the current id is V1 and the side view now shows V2, the id becomes
                // V2 and the count is refreshed. If it is still V1 outside a vessel view, only
                // Refresh runs.
                if (IsVesselView || _vesselId != _sideView.SelectedVessel.Identifier)
                {
                    _vesselId = _sideView.SelectedVessel.Identifier;
                    SideView.IsVesselsOpen = false;
                    await GetExpectedReturnItemsCount();
                    RefreshListing(true);
                }
                else
                {
                    Refresh();
                    if (_navigationParameter != null && _navigationParameter.IsNavigationFromDifferentView)
                    {
                        SideView.IsVesselsOpen = false;
                    }
                }
            }
            if (_navigationParameter != null)
            {
                // Landing items take precedence over the expected-items popup, so at most one of
                // the two dialogs opens per call.
                if (_navigationParameter.LandingItems != null && _navigationParameter.LandingItems.Any())
                {
                    AddLandingForm();
                }
                else if (_navigationParameter.IsOpenExpectedItemsReturnPopup && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    // This requires a vessel id. The flag is cleared afterwards so that later
                    // filter changes do not reopen the popup.
                    ViewExpectedReturnItems();
                    _navigationParameter.IsOpenExpectedItemsReturnPopup = false;
                }
            }
            // The vessel id or the selection may have changed, and both affect command
            // availability.
            RaiseCommandChanges();
        }
        /// <summary>
        /// Clears this view's dirty flag, and the navigation context's flag if it is set. A false
        /// argument only clears the flags and does not reload.
        /// </summary>
        void RefreshListing(bool refresh)
        {
            ClearIsDirty();
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                NavigationContext.ClearIsDirty();
            }
            if (refresh)
            {
                Refresh();
            }
        }
        /// <summary>
        /// Builds the Add drop-down with four entries: calibration/repair, warehouse, samples and
        /// receive item. AddLandingFormCommand is not among them.
        /// </summary>
        private MenuItem GetAddActions()
        {
            MenuItem root = new MenuItem();
            MenuItemDropDownButton addOwnMenu = new MenuItemDropDownButton("Add", "PlusGeometry", new MenuItem("Landing for Calibration/Repair", "Landing for Calibration/Repair", "MaintenanceGeometry", AddLandingForCalibrationCommand), new MenuItem("Landing to Warehouse", "Landing to Warehouse", "MaintenanceGeometry", AddLandingToWarehouseCommand), new MenuItem("Landing Samples", "Landing Samples", "MaintenanceGeometry", AddLandingForSamplesCommand), new MenuItem("Receive Item", "Receive Item", "MaintenanceGeometry", AddReceiveItemCommand)) { DisplaySize = DisplaySize.ListView };
            root.Items.Add(addOwnMenu);
            return root;
        }
        /// <summary>
        /// Builds the secondary menu and keeps field references to its items. This lets
        /// GetExpectedReturnItemsCount update the awaiting-return entry's count and badge later.
        /// </summary>
        private MenuItemGroup GetOtherActions()
        {
            _otherActions = new MenuItemGroup("");
            _menuItemExpectedReturnItems = new MenuItem("Awaiting Return to Vessel", "Landed items marked as return to vessel", "ReceiptOfOrderGeometry", ViewExpectedReturnItemCommand) { Count = ExpectedReturnItemsCount, ShowCount = ShowExpectedItemsCount, DisplaySize = DisplaySize.ListView };
            _otherActions.Items.Add(_menuItemExpectedReturnItems);
            _menuItemItemHistory = new MenuItem("Items History", "Items History", "ReceiptOfOrderGeometry", ViewItemsHistoryCommand) { DisplaySize = DisplaySize.ListView };
            _otherActions.Items.Add(_menuItemItemHistory);
            _menuItemCancelLandingForm = new MenuItem("Cancel", "Cancel", "RejectLandingGeometry", CancelLandingFormCommand) { DisplaySize = DisplaySize.ListView };
            _otherActions.Items.Add(_menuItemCancelLandingForm);
            _menuItemRefresh = new MenuItem("Refresh", "Refresh", "RefreshGeometry", RefreshCommand) { DisplaySize = DisplaySize.ListView };
            _otherActions.Items.Add(_menuItemRefresh);
            return _otherActions;
        }
        bool CanAddLandingForm()
        {
            return true;
        }
        /// <summary>
        /// Opens the add/edit dialog without a landing type. Landing items are passed along only
        /// when a navigation parameter exists.
        /// </summary>
        void AddLandingForm()
        {
            VMService.ModuleNavigationService.InventoryLandingForm.NavigateAddEditLandingFormDialog(NavigationContext, new LandingFormNavigationParameter { ParentId = _parentNavigationId, VesselId = _vesselId, LandingItems = _navigationParameter == null ? null : _navigationParameter.LandingItems });
        }
        bool CanAddLandingForCalibration()
        {
            return true;
        }
        void AddLandingForCalibration()
        {
            // Opens the same dialog as AddLandingForm, with the landing type preset to
            // calibration. The next two methods differ only in the landing type key.
            VMService.ModuleNavigationService.InventoryLandingForm.NavigateAddEditLandingFormDialog(NavigationContext, new LandingFormNavigationParameter { ParentId = _parentNavigationId, VesselId = _vesselId, LandingItems = _navigationParameter == null ? null : _navigationParameter.LandingItems, LandingTypeId = EnumsHelper.GetKeyValue(LandingFormType.LandingForCalibration) });
        }
        bool CanAddLandingToWarehouse()
        {
            return true;
        }
        void AddLandingToWarehouse()
        {
            VMService.ModuleNavigationService.InventoryLandingForm.NavigateAddEditLandingFormDialog(NavigationContext, new LandingFormNavigationParameter { ParentId = _parentNavigationId, VesselId = _vesselId, LandingItems = _navigationParameter == null ? null : _navigationParameter.LandingItems, LandingTypeId = EnumsHelper.GetKeyValue(LandingFormType.LandingToWarehouse) });
        }
        bool CanAddLandingForSamples()
        {
            return true;
        }
        void AddLandingForSamples()
        {
            VMService.ModuleNavigationService.InventoryLandingForm.NavigateAddEditLandingFormDialog(NavigationContext, new LandingFormNavigationParameter { ParentId = _parentNavigationId, VesselId = _vesselId, LandingItems = _navigationParameter == null ? null : _navigationParameter.LandingItems, LandingTypeId = EnumsHelper.GetKeyValue(LandingFormType.LandingForSamplesOrOthers) });
        }
        bool CanAddReceiveItem()
        {
            return true;
        }
        void AddReceiveItem()
        {
            // Opens the receive dialog with the last item list supplied by the messenger, or null
            // if none has arrived.
            VMService.ModuleNavigationService.InventoryLandingForm.NavigateReceiveLandingItemDialog(NavigationContext, new LandingFormNavigationParameter { ParentId = _parentNavigationId, VesselId = _vesselId, ReceiveItems = _receiveItems });
        }
        /// <summary>
        /// Replaces the current cancellation token and asks the service how many items are expected
        /// back for _vesselId. It then copies the count to the menu entry if the menu exists. With
        /// no vessel id, or on cancellation, the previous count is kept.
        /// </summary>
        async Task GetExpectedReturnItemsCount()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            var request = new ExpectedReceiveItemRequest() { VesselId = _vesselId };
            try
            {
                if (!String.IsNullOrWhiteSpace(_vesselId))
                {
                    ExpectedReturnItemsCount = await VMService.DataService.VesselPMSService.GetExpectedReceiveItemsCount(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // The menu entry holds its own Count and ShowCount values, so they are set here
            // directly. Before OtherActions is first read there is no entry; the menu takes the
            // count when it is built.
            if (_menuItemExpectedReturnItems != null)
            {
                _menuItemExpectedReturnItems.Count = ExpectedReturnItemsCount;
                _menuItemExpectedReturnItems.ShowCount = ExpectedReturnItemsCount > 0;
            }
        }
        bool CanViewExpectedReturnItems()
        {
            return (!string.IsNullOrWhiteSpace(_vesselId));
        }
        void ViewExpectedReturnItems()
        {
            // ParentId is this ID, which is the token CreateReceiveForm listens on.
            // CreateReceiveForm = true is passed on to the dialog.
            LandingFormNavigationParameter navigationParameter = new LandingFormNavigationParameter() { VesselId = _vesselId, ParentId = ID, CreateReceiveForm = true };
            VMService.ModuleNavigationService.InventoryLandingForm.NavigateExpectedItemsBackDialog(NavigationContext, navigationParameter);
        }
        /// <summary>
        /// Re-evaluates CanExecute for the commands that depend on the vessel id or the selected
        /// item. Reading each property creates its command if it does not yet exist.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (ViewExpectedReturnItemCommand != null)
            {
                ViewExpectedReturnItemCommand.RaiseCanExecuteChanged();
            }
            if (CancelLandingFormCommand != null)
            {
                CancelLandingFormCommand.RaiseCanExecuteChanged();
            }
            if (ViewItemsHistoryCommand != null)
            {
                ViewItemsHistoryCommand.RaiseCanExecuteChanged();
            }
            if (RefreshCommand != null)
            {
                RefreshCommand.RaiseCanExecuteChanged();
            }
            if (PrintLandingFormCommand != null)
            {
                PrintLandingFormCommand.RaiseCanExecuteChanged();
            }
            if (PrintLandingReportCommand != null)
            {
                PrintLandingReportCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Handler for an item list sent on this ID. It stores the list and immediately opens the
        /// receive dialog with it.
        /// </summary>
        void CreateReceiveForm(List<ExpectedReceiveItemResponseViewModel> receiveItems)
        {
            _receiveItems = receiveItems;
            AddReceiveItem();
        }
        /// <summary>
        /// Returns null when there is no 'Status' multi-selection or when all its entries are
        /// checked. Otherwise it returns the attribute ids of the checked entries. Example: with 4
        /// statuses, 2 checked gives 2 ids, 4 checked gives null, and none checked gives an empty
        /// list.
        /// </summary>
        List<string> GetStatusFilter()
        {
            List<string> status = null;
            if (SideView != null && SideView.Filters != null && SideView.Filters.Items != null && SideView.Filters.Items.Any())
            {
                MenuItemMultiSelection statusFilters = (MenuItemMultiSelection)SideView.Filters.Items.FirstOrDefault(x => x is MenuItemMultiSelection && x.Label == "Status");
                if (statusFilters != null)
                {
                    if (statusFilters.Items.Count() != statusFilters.Items.Count(x => x.IsChecked))
                    {
                        // Each checked entry is cast to
                        // MenuItemCheckbox<MaintenanceAttributeLookup> to read its attribute id.
                        status = statusFilters.Items.Where(x => x.IsChecked).Select(y => ((MenuItemCheckbox<MaintenanceAttributeLookup>)y).Entity.AttributeId).ToList();
                    }
                }
            }
            return status;
        }
        /// <summary>
        /// A form can be cancelled only when one is selected and its status id equals the key of
        /// LandingFormStatus.New.
        /// </summary>
        bool CanCancelLandingForm()
        {
            return (SelectedItem != null
                && SelectedItem.StatusId == EnumsHelper.GetKeyValue(LandingFormStatus.New));
        }
        void CancelLandingForm()
        {
            // ParentId is this ID, the prefix of the token that the constructor registers for
            // RefreshListing.
            var navigationParameter = new LandingFormNavigationParameter()
            {
                ParentId = ID,
                VesselId = _vesselId,
                LfdId = SelectedItem.LfdId
            };
            VMService.ModuleNavigationService.InventoryLandingForm.NavigateToCancelLandingForm(NavigationContext, navigationParameter);
        }
        bool CanViewItemsHistory()
        {
            return (!string.IsNullOrWhiteSpace(_vesselId));
        }
        void ViewItemsHistory()
        {
            // History is per vessel, so only the vessel id and this ID are passed, not the
            // selected form.
            var navigationParameter = new LandingFormNavigationParameter()
            {
                ParentId = ID,
                VesselId = _vesselId
            };
            VMService.ModuleNavigationService.InventoryLandingForm.NavigateToLandingFormItemHistory(NavigationContext, navigationParameter);
        }
        bool CanRefreshView()
        {
            return (!string.IsNullOrWhiteSpace(_vesselId));
        }
        /// <summary>
        /// Not awaited. It refreshes the expected-return count first and then reloads the list.
        /// </summary>
        void RefreshView()
        {
            RefreshViewAsync();
        }
        async Task RefreshViewAsync()
        {
            await GetExpectedReturnItemsCount();
            RefreshListing(true);
        }
        /// <summary>
        /// Unlike GetStatusFilter, this returns the checked type ids even when all are checked. It
        /// returns null only when there is no 'Type' multi-selection, and an empty list when
        /// nothing is checked.
        /// </summary>
        List<string> GetLandingTypeFilter()
        {
            List<string> landingTypeIds = null;
            if (SideView != null && SideView.Filters != null && SideView.Filters.Items != null && SideView.Filters.Items.Any())
            {
                MenuItemMultiSelection typeFilters = (MenuItemMultiSelection)SideView.Filters.Items.FirstOrDefault(x => x is MenuItemMultiSelection && x.Label == "Type");
                if (typeFilters != null)
                {
                        landingTypeIds = typeFilters.Items.Where(x => x.IsChecked).Select(y => ((MenuItemCheckbox<MaintenanceAttributeLookup>)y).Entity.AttributeId).ToList();
                }
            }
            return landingTypeIds;
        }
        /// <summary>
        /// Returns true only when 'with port' is on and 'without port' is off; every other
        /// combination gives null. Example: with both on, both flags are null, so neither is sent
        /// as true.
        /// </summary>
        bool? GetLandingFormsWithPortFlag()
        {
            if (SideView != null && SideView.LandingPageFilter != null)
            {
                return (SideView.LandingPageFilter.GetLandingFormsWithPort && !SideView.LandingPageFilter.GetLandingFormsWithoutPort ? true : null);
            }
            return null;
        }
        /// <summary>
        /// Mirror of GetLandingFormsWithPortFlag: true only when 'without port' is the single
        /// option on.
        /// </summary>
        bool? GetLandingFormsWithoutPortFlag()
        {
            if (SideView != null && SideView.LandingPageFilter != null)
            {
                return (SideView.LandingPageFilter.GetLandingFormsWithoutPort && !SideView.LandingPageFilter.GetLandingFormsWithPort ? true : null);
            }
            return null;
        }
        bool CanSearchLandingForms()
        {
            return true;
        }
        /// <summary>
        /// Reloads with the current SearchText and filters, after clearing the dirty flags.
        /// </summary>
        void SearchLandingForms()
        {
            RefreshListing(true);
        }
        /// <summary>
        /// Builds the print drop-down with two entries, landing form and landing report, each bound
        /// to its own command.
        /// </summary>
        private MenuItem GetPrintLandingForm()
        {
            _printLandingForm = new MenuItem();
            MenuItemDropDownButton addOwnMenu = new MenuItemDropDownButton("Landing Form Detail Report", "PrintGeometry", new MenuItem("Landing Form", "Landing Form", null, PrintLandingFormCommand), new MenuItem("Landing Report", "Landing Report", null, PrintLandingReportCommand)) { DisplaySize = DisplaySize.ListView };
            _printLandingForm.Items.Add(addOwnMenu);
            return _printLandingForm;
        }
        /// <summary>
        /// Both print commands require a selected form with non-blank form and vessel ids.
        /// </summary>
        bool CanPrintLandingForm()
        {
            return SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.LfdId) && !string.IsNullOrWhiteSpace(SelectedItem.VesselId);
        }
        void PrintLandingFormDetails()
        {
            PrintLandingFormDetailsAsync();
        }
        bool CanPrintLandingReport()
        {
            return SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.LfdId) && !string.IsNullOrWhiteSpace(SelectedItem.VesselId);
        }
        void PrintLandingReport()
        {
            PrintLandingReportAsync();
        }
        async Task PrintLandingReportAsync()
        {
            try
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.RptLnd_LandingReport_688), token);
                if (reportRequest != null && SelectedItem != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.Pdf;
                    // Matching uses Contains, not equality. If a name held both markers, the form
                    // id would be set last and would win.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@VES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { SelectedItem.VesselId };
                        }
                        if (reportParameter.ParameterName.Contains("@LFD_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { SelectedItem.LfdId };
                        }
                    }
                    CreateProgress();
                    // Progress is created just before the export and passed in. The finally block
                    // clears it whether the export ends, is cancelled or throws.
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found.");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                CleanupProgress();
            }
        }
        /// <summary>
        /// Same steps as PrintLandingReportAsync, but with the landing form report key.
        /// </summary>
        async Task PrintLandingFormDetailsAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.RptLnd_LandingForm_646), token);
                if (reportRequest != null && SelectedItem != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.Pdf;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@VES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { SelectedItem.VesselId };
                        }
                        if (reportParameter.ParameterName.Contains("@LFD_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { SelectedItem.LfdId };
                        }
                    }
                    CreateProgress();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found.");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                CleanupProgress();
            }
        }
        #endregion
        #region Progress Managemnet
        /// <summary>
        /// Reuses an existing indicator. Only a newly created one gets the completion handler, so
        /// the handler is never attached twice.
        /// </summary>
        void CreateProgress()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }
        /// <summary>
        /// When the indicator completes it is cleared, just as the finally blocks of the print
        /// methods clear it.
        /// </summary>
        void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgress();
        }
        /// <summary>
        /// Unhooks the handler before dropping the reference, so a second call finds Progress null
        /// and does nothing.
        /// </summary>
        void CleanupProgress()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }
        #endregion

        /// <summary>
        /// Unregisters the three messenger handlers with exactly the tokens used in the
        /// constructor. It then releases the print menus and drops cached command instances before
        /// the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<string>(this, _parentNavigationId + "RefreshLandingForm", RefreshList);
            Messenger.Default.Unregister<List<ExpectedReceiveItemResponseViewModel>>(this, this.ID, CreateReceiveForm);
            Messenger.Default.Unregister<bool>(this, this.ID + "CancelLandingFormToken", RefreshListing);
            if (_menuItemExpectedReturnItems != null)
            {
                _menuItemExpectedReturnItems = null;
            }
            if (_printLandingFormItem != null)
            {
                _printLandingFormItem.Cleanup();
                _printLandingFormItem = null;
            }
            if (_printLandingForm != null)
            {
                _printLandingForm.Cleanup();
                _printLandingForm = null;
            }
            _printLandingFormCommand = null;
            _PrintLandingReportCommand = null;
            _addLandingFormCommand = null;
            _addReceiveItemCommand = null;
            _viewExpectedReturnItemCommand = null;
            _cancelLandingFormCommand = null;
            _viewItemsHistoryCommand = null;
            _refreshCommand = null;
            _searchLandingFormCommand = null;
            base.Cleanup();
        }
    }
}
