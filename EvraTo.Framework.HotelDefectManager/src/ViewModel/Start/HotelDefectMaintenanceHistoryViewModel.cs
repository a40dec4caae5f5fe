/*
 * Runs a hotel maintenance history screen for one vessel: it picks the vessel from the module's
 * vessel details or from a navigation parameter dictionary, loads position, header details,
 * statistics and a vessel tree flag in parallel, and only then builds the work order list and a
 * system area tree. Picking a tree node reloads that node's children and breadcrumb path and then
 * refreshes the list. A string message sent with this instance's ID carries a work order id to
 * reselect after the next refresh. Export copies the grid into an xlsx workbook under the grid's
 * culture, and Cleanup unregisters the message handler and releases every child view model.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using Telerik.Windows.Documents.Spreadsheet.Utilities;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Shared;
using EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;
using Constant = EvraTo.Framework.Resource.Helpers.SpreadsheetHelper.Constant;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start
{
    /// <summary>
    /// Declares no ID, NavigationContext, VMService, busy counter or cancellation token helpers
    /// itself; it takes them from BaseNavigationViewModel, and every loader here uses the
    /// AddIsBusy/RemoveIsBusy pair and the shared current token.
    /// </summary>
    public class HotelDefectMaintenanceHistoryViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set only by SetCulture, and only when the thread culture differs from the grid's
        /// language. RestoreCulture puts it back and clears it, so null means there is nothing to
        /// restore.
        /// </summary>
        CultureInfo cultureToRestore;
        /// <summary>
        /// A thin dark grey border. SetSummaryWorksheetData passes it as the bottom edge to
        /// underline summary rows 4 and 6 of the export.
        /// </summary>
        private CellBorder borderBlack = new CellBorder(CellBorderStyle.Thin, new ThemableColor(System.Windows.Media.Color.FromRgb(79, 79, 80)));

        /// <summary>
        /// Work order id received through the messenger. RefreshListById uses it after a list
        /// refresh and then clears it, so a received id selects rows once.
        /// </summary>
        string _hdwId;
        /// <summary>
        /// Guards SelectDefaultSystemArea so the first child node is auto-selected only once per
        /// tree load. RefreshAsync and GetVesselDefects reset it to false before a new load.
        /// </summary>
        bool isVesselChanged = false;
        /// <summary>
        /// Set by GetComponentAreaHierarcyPath and sent as CategoryId in the breadcrumb request. It
        /// is null whenever the selected node carries its own ComponentId.
        /// </summary>
        string _selectedSystemAreaId;
        /// <summary>
        /// Set by GetComponentAreaHierarcyPath: the node's ComponentId, or else its
        /// ParentComponentId. It is sent as ComponentId in the breadcrumb request.
        /// </summary>
        string _selectedComponentId;

        /// <summary>
        /// Vessel the tree was last built for. GetDefectWorkOrders compares it with
        /// SelectedVessel.Identifier to choose between rebuilding the tree and just refreshing the
        /// list. It is also the VesselId in breadcrumb requests.
        /// </summary>
        string _vesselId = null;
        /// <summary>
        /// Last breadcrumb result. It is reset to null at the start of every
        /// GetComponentAreaHierarcyPath, so an earlier node's path never carries over.
        /// </summary>
        private List<ComponentHierarchyResponse> _componentHierarchy = null;
        /// <summary>
        /// Vessel attribute flag set by CheckNewSysteamAreaComponentTreeApplicable and passed to
        /// RefreshHDMComponentSystemAreaTree. It falls back to false when the attribute is missing,
        /// null or the call is cancelled.
        /// </summary>
        private bool _useTreeWithComponentHierarchy = false;
        /// <summary>
        /// One-shot flag from the navigation parameters. It forces a tree rebuild in
        /// GetDefectWorkOrders, which then sets it back to false.
        /// </summary>
        bool _isFromDashboard = false;

        public bool IsFromDashboard
        {
            get { return _isFromDashboard; }
            set
            {
                Set(() => IsFromDashboard, ref _isFromDashboard, value);
            }
        }
        /// <summary>
        /// Built on first read of ActionGroup; CreateActionGroup also assigns this field.
        /// </summary>
        private MenuItemGroup _actionGroup;

        /// <summary>
        /// Action group available for report work done
        /// </summary>
        public MenuItemGroup ActionGroup { get { return _actionGroup ?? (_actionGroup = CreateActionGroup()); } }

        private SpecialisedObservableCollection<Object> _additionalFilterCollection;
        /// <summary>
        /// Vessels Filter
        /// </summary>
        public SpecialisedObservableCollection<Object> AdditionalFilterCollection
        {
            get
            {
                return _additionalFilterCollection;
            }
            set
            {
                Set(() => AdditionalFilterCollection, ref _additionalFilterCollection, value);
            }
        }

        /// <summary>
        /// Responsibility tree button filter
        /// </summary>
        private PathButtonTreeDropDownFilterViewModel _responsibilityTreeFilter;
        public PathButtonTreeDropDownFilterViewModel ResponsibilityTreeFilter
        {
            get
            {
                return _responsibilityTreeFilter;
            }
            set
            {
                Set(() => ResponsibilityTreeFilter, ref _responsibilityTreeFilter, value);
            }
        }

        /// <summary>
        /// Driven by OnSelectedItemChanged: true while the list has a selected work order, false
        /// otherwise.
        /// </summary>
        public bool IsShowDetails
        {
            get
            {
                return _isShowDetails;
            }
            set
            {
                Set(() => IsShowDetails, ref _isShowDetails, value);
            }
        }
        bool _isShowDetails = false;

        /// <summary>
        /// WorkOrders Collection
        /// </summary>
        public HotelDefectMaintainenceHistoryCollectionViewModel DefectWorkOrders
        {
            get
            {
                return _defectWorkOrders;
            }
            set
            {
                Set(() => DefectWorkOrders, ref _defectWorkOrders, value);
            }
        }
        /// <summary>
        /// Created once in GetDefectWorkOrders, after the vessel header has loaded. It is then
        /// reused for later vessels, with only its vessel name and id updated; its events are wired
        /// at creation.
        /// </summary>
        HotelDefectMaintainenceHistoryCollectionViewModel _defectWorkOrders = null;

        /// <summary>
        /// WorkOrders Header Statistics Collection
        /// </summary>
        public SpecialisedObservableCollection<HotelDefectWorkOrderStatisticViewModel> HeaderStatistics
        {
            get
            {
                return _headerStatistics;
            }
            set
            {
                Set(() => HeaderStatistics, ref _headerStatistics, value);
            }
        }

        /// <summary>
        /// Comes from the module's vessel details, from the navigation parameter, or from the side
        /// filter's vessel picker. While it is null, GetVesselDefectsAsync only opens the picker.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }
        UserMenuItem _selectedVessel = null;

        /// <summary>
        /// Starts open; only the design-time branch of the constructor closes it.
        /// </summary>
        public bool IsSystemAreaTreeOpen { get => _isSystemAreaTreeOpen;
            set => Set(() => IsSystemAreaTreeOpen, ref _isSystemAreaTreeOpen, value); }
        bool _isSystemAreaTreeOpen = true;

        /// <summary>
        /// RefreshAsync sets this to true after each load completes.
        /// </summary>
        public bool IsAssignedToMe
        {
            get => _isAssignedToMe;
            set => Set(() => IsAssignedToMe, ref _isAssignedToMe, value);
        }
        bool _isAssignedToMe = false;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }
        VesselHeaderDetailViewModel _vesselHeaderDetail = null;

        /// <summary>
        /// Built in the constructor by InitialiseDefectFilter. Its ApplyFilterAction calls
        /// GetVesselDefects, so applying the side filter reloads the screen.
        /// </summary>
        public HotelDefectManagerSideFilterViewModel DefectsFilterView
        {
            get { return _defectsFilterView; }
            set { Set(() => DefectsFilterView, ref _defectsFilterView, value); }
        }
        HotelDefectManagerSideFilterViewModel _defectsFilterView;

        public EvraTo.Framework.Common.Module.ViewModel.Vessel.VesselPostionViewModel VesselNextPosition
        {
            get
            {
                return _vesselNextPosition;
            }
            set
            {
                // Set returns true only when the value actually changes. RemainingDaysStatus is
                // derived from this property, so it is re-announced only then.
                if (Set(() => VesselNextPosition, ref _vesselNextPosition, value))
                {
                    RaisePropertyChanged(() => RemainingDaysStatus);
                }
            }
        }

        /// <summary>
        /// Component Area Hierarchy tree view details.
        /// </summary>
        public List<ComponentHierarchyResponseViewModel> ComponentAreaHierarchyList
        {
            get
            {
                return _componentAreaHierarchyList;
            }
            set
            {
                Set(() => ComponentAreaHierarchyList, ref _componentAreaHierarchyList, value);
            }
        }

        /// <summary>
        /// Maps days to arrival to text. For example, 0 or -2 gives "Arrived", 1 gives "1 Day to
        /// go" and 3 gives "3 Days to go". It is an empty string when there is no position or no
        /// entity.
        /// </summary>
        public string RemainingDaysStatus
        {
            get
            {
                return VesselNextPosition != null && VesselNextPosition.Entity != null
                ? VesselNextPosition.Entity.RemainingDaysforArrival <= 0
                ? "Arrived"
                        : VesselNextPosition.Entity.RemainingDaysforArrival == 1
                    ? $"{VesselNextPosition.Entity.RemainingDaysforArrival} Day to go"
                        : $"{VesselNextPosition.Entity.RemainingDaysforArrival} Days to go"
                        : "";
            }
        }

        EvraTo.Framework.Common.Module.ViewModel.Vessel.VesselPostionViewModel _vesselNextPosition = null;

        List<ComponentHierarchyResponseViewModel> _componentAreaHierarchyList;

        /// <summary>
        /// Selected system area component tree list details
        /// </summary>
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get
            {
                return _selectedCategoryComponent;
            }
            set
            {
                // A new node starts GetChildComponents, which loads children, the breadcrumb path
                // and the list. Assigning the node already selected does nothing, because Set
                // returns false.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    // Not awaited, so the setter returns at once and the load continues on later
                    // continuations. SelectDefaultSystemArea assigning the first child starts a
                    // second round this way.
                    _ = GetChildComponents();
                }
            }
        }

        /// <summary>
        /// System category area list to select the system.
        /// </summary>
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get
            {
                return _categoryComponent;
            }
            set
            {
                Set(() => CategoryComponent, ref _categoryComponent, value);
            }
        }

        /// <summary>
        /// Defect Details
        /// </summary>
        public HotelDefectMaintenanceHistoryDetailViewModel HotelDefectMaintenanceHistoryDetail
        {
            get
            {
                return _hotelDefectMaintenanceHistoryDetail;
            }
            set
            {
                Set(() => HotelDefectMaintenanceHistoryDetail, ref _hotelDefectMaintenanceHistoryDetail, value);
            }
        }


        /// <summary>
        /// Hold the Data grid instance
        /// </summary>
        public static readonly DependencyProperty VGridViewPropertyVessel =
            DependencyProperty.RegisterAttached("DataGrid", typeof(EvraTo.Framework.Resource.Controls.VGridView), typeof(HotelDefectMaintenanceHistoryViewModel),
                  new FrameworkPropertyMetadata(new PropertyChangedCallback(OnDataGridChanged)));
        /// <summary>
        /// Static, so every instance of this view model shares it; the grid that last received the
        /// attached property is the one CanExport and ExportDefectList use.
        /// </summary>
        private static EvraTo.Framework.Resource.Controls.VGridView dataGrid = null;
        /// <summary>
        /// For Setting Data Grid
        /// </summary>
        /// <param name="element"></param>
        /// <param name="value"></param>
        public static void SetDataGrid(DependencyObject element, EvraTo.Framework.Resource.Controls.VGridView value)
        {
            // Setting the attached property runs OnDataGridChanged, which captures the grid for
            // export.
            element.SetValue(VGridViewPropertyVessel, value);
        }

        /// <summary>
        /// For Getting Data Grid
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static EvraTo.Framework.Resource.Controls.VGridView GetDataGrid(DependencyObject element)
        {
            return (EvraTo.Framework.Resource.Controls.VGridView)element.GetValue(VGridViewPropertyVessel);
        }
        /// <summary>
        /// For on Data Grid Changed
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="args"></param>
        public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // Stores the element the property is attached to, not the property's new value, so the
            // property must be set on the grid itself. Any other element type makes dataGrid null
            // and disables export.
            dataGrid = obj as EvraTo.Framework.Resource.Controls.VGridView;
        }

        /// <summary>
        /// Export command that invokes ExportDefectList Method
        /// </summary>
        public RelayCommand ExportCommand
        {
            get
            {
                // CanExport is checked again each time RaiseCommandChanges runs, which
                // RefreshListById does after every completed list refresh.
                return _exportCommand ?? (_exportCommand = new RelayCommand(ExportDefectList, () => { return CanExport(); }));
            }
        }

        /// <summary>
        /// Refresh Command
        /// </summary>
        public RelayCommand RefreshCommand
        {
            get
            {
                // Reloads statistics and the list using the current filter and tree selection,
                // without rebuilding the tree.
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(() => RefreshListing()));
            }
        }

        /// <summary>
        /// Navigate to Head of Department Command
        /// </summary>
        public RelayCommand NavigateToHODOverviewCommand
        {
            get
            {
                // Enabled only when a vessel is selected and the security permission is granted;
                // see CanNavigateToHODOverview.
                return _navigateToHODOverviewCommand ?? (_navigateToHODOverviewCommand = new RelayCommand(NavigateToHODOverview, () => { return CanNavigateToHODOverview(); }));
            }
        }

        /// <summary>
        /// Navigate to View Hotel Defect Details.
        /// </summary>
        public RelayCommand<HotelDefectMaintenanceHistoryResponseViewModel> NavigateViewWODetailsCommand
        {
            get
            {
                // The command parameter is the clicked history row; NavigateToViewWODetails
                // ignores rows without a reference defect id.
                return _navigateViewWODetailsCommand ?? (_navigateViewWODetailsCommand = new RelayCommand<HotelDefectMaintenanceHistoryResponseViewModel>(NavigateToViewWODetails));
            }
        }

        private RelayCommand _exportCommand;
        private RelayCommand _refreshCommand;
        private RelayCommand _navigateToHODOverviewCommand;
        private RelayCommand<HotelDefectMaintenanceHistoryResponseViewModel> _navigateViewWODetailsCommand;
        SpecialisedObservableCollection<HotelDefectWorkOrderStatisticViewModel> _headerStatistics;
        private HotelDefectMaintenanceHistoryDetailViewModel _hotelDefectMaintenanceHistoryDetail;
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;

        /// <summary>
        /// Registers for messages before building the side filter with its default date range. In
        /// design mode it fills sample position and breadcrumb data so the designer has something
        /// to show.
        /// </summary>
        public HotelDefectMaintenanceHistoryViewModel() : base("Hotel Maintenance History", "Hotel Maintenance History", new ResourceIcon("RequestRevisionGeometry"))
        {
            // The ID token limits delivery to string messages sent for this instance. Cleanup must
            // unregister with the same token and handler.
            Messenger.Default.Register<string>(this, ID, RefreshDefectList);
            InitialiseDefectFilter();
            if (IsInDesignMode)
            {
                if (IsInDesignMode)
                {
                    INavigationContext navContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                    VesselNextPosition = new EvraTo.Framework.Common.Module.ViewModel.Vessel.VesselPostionViewModel(new VesselPosition() { FromPort = "Singapore OPL", CountryName = "Singapore", RemainingDaysforArrival = 3, DateOfArrival = DateTime.Now, Status = "ACT" }, navContext);
                    IsSystemAreaTreeOpen = false;
                    DefectWorkOrders = new HotelDefectMaintainenceHistoryCollectionViewModel();
                    ComponentAreaHierarchyList = new List<ComponentHierarchyResponseViewModel>() { new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse() { Name = "Main Propulsion" }, navContext),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse() { Name = "Main Engine" }, navContext)};
                }
            }
        }

        /// <summary>
        /// Raise the Can Execute for All the commands for View Model
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Runs after every list refresh (via RefreshListById), so the export and navigation
            // buttons follow the current rows and vessel.
            if (_exportCommand != null)
            {
                _exportCommand.RaiseCanExecuteChanged();
            }

            if (NavigateToHODOverviewCommand != null)
            {
                _navigateToHODOverviewCommand.RaiseCanExecuteChanged();
            }
        }


        /// <summary>
        /// Takes the vessel from the module in vessel view, otherwise from the navigation
        /// parameter. It then seeds the side filter, loads everything, and finally sets
        /// IsAssignedToMe.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (IsVesselView)
            {
                // Uses the module's vessel only when its id is non-blank; otherwise SelectedVessel
                // keeps its previous value.
                if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    _vesselId = VMService.ModuleService.VesselDetails.VesselId;
                    // The menu item has an id but no display text. GetVesselHeaderDetail fills
                    // DisplayText in later from the loaded vessel name.
                    SelectedVessel = new UserMenuItem() { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Vessel };
                }
            }
            else
            {
                ExtractParameters(parameter);
            }
            // Lets SelectDefaultSystemArea pick a first child again once the new tree's children
            // arrive.
            isVesselChanged = false;
            // Seeds the side filter's selection only when the user hasn't chosen one, so an
            // existing choice is kept.
            if (DefectsFilterView != null && DefectsFilterView.SelectedMenuItem == null)
            {
                DefectsFilterView.SelectedMenuItem = SelectedVessel;
            }
            await GetVesselDefectsAsync();
            IsAssignedToMe = true;
        }

        /// <summary>
        /// Extract the list of parameters
        /// </summary>
        /// <param name="parameter"></param>
        void ExtractParameters(object parameter)
        {
            // Any parameter that is not a Dictionary<string, object> is ignored. The dictionary
            // must contain UserMenuItemParam, because the indexer throws KeyNotFoundException
            // without it. IsFromVesselDashboard is optional and defaults to false.
            Dictionary<string, object> parameterDictionary = parameter as Dictionary<string, object>;

            if (parameterDictionary != null)
            {
                IsFromDashboard = parameterDictionary.ContainsKey("IsFromVesselDashboard") ? Convert.ToBoolean(parameterDictionary["IsFromVesselDashboard"]) : false;
                SelectedVessel = parameterDictionary["UserMenuItemParam"] as UserMenuItem;
                if (SelectedVessel != null)
                {
                    // A vessel id set here matches SelectedVessel later. GetDefectWorkOrders then
                    // rebuilds the tree only if none exists yet or the dashboard flag is set.
                    _vesselId = SelectedVessel.Identifier;
                }
            }
        }

        /// <summary>
        /// Update the DefectWorkOrders with HdwId and Refresh the List
        /// </summary>
        /// <param name="hdwId"></param>
        private void RefreshDefectList(string hdwId)
        {
            // The id is stored even when the list doesn't exist yet. RefreshListById uses it after
            // the next completed refresh.
            _hdwId = hdwId;
            if (DefectWorkOrders != null)
            {
                RefreshListing();
            }
        }

        /// <summary>
        /// Initialise the Filter - For First time Load
        /// </summary>
        void InitialiseDefectFilter()
        {
            // Default side filter: due and overdue shown. EndDate is today at midnight (time part
            // dropped) and StartDate is 30 days before it.
            HotelDefectManagerStartParameter parameter = new HotelDefectManagerStartParameter();
            parameter.ShowDue = true;
            parameter.ShowOverdue = true;
            parameter.EndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            parameter.StartDate = parameter.EndDate.Value.AddDays(-30);
            DefectsFilterView = new HotelDefectManagerSideFilterViewModel(NavigationContext, parameter, false);
            // Applying the side filter calls GetVesselDefects, which accepts only vessel menu
            // items.
            this.DefectsFilterView.ApplyFilterAction = GetVesselDefects;
        }

        /// <summary>
        /// Set the Search Parameters for Filter.
        /// </summary>
        void SetSearchParameters()
        {
            // Copies the side filter into the collection before it loads. A missing start or end
            // date becomes DateTime.MinValue through GetValueOrDefault. Callers must already have
            // created DefectWorkOrders.
            if (DefectsFilterView != null && DefectsFilterView.Filter != null)
            {
                DefectWorkOrders.FromDate = DefectsFilterView.Filter.StartDate.GetValueOrDefault();
                DefectWorkOrders.ToDate = DefectsFilterView.Filter.EndDate.GetValueOrDefault();
                DefectWorkOrders.IsCritical = DefectsFilterView.Filter.IsCritical;
                DefectWorkOrders.IsTemporaryFix = DefectsFilterView.Filter.IsTemporaryFix;
            }
        }

        /// <summary>
        /// Refresh all the list on UI.
        /// </summary>
        private void RefreshListing()
        {
            // The statistics load is not awaited, so it runs alongside the list refresh on the
            // current shared token.
            GetHeaderStatistics(GetCurrentCancellationToken());
            DefectWorkOrders.Refresh();
        }

        /// <summary>
        /// Can Navigate back to HOD Overview Screen
        /// </summary>
        /// <returns></returns>
        bool CanNavigateToHODOverview()
        {
            // Reads the module permission for a fixed security key each time the command's
            // CanExecute is evaluated, so permission changes show on the next RaiseCommandChanges.
            bool isOverridePermission = VMService.ModuleService.GetSecurityKey("HotelDefectManager", "2509E74A-43B4-43F7-88F1-5827ECEAA77B").Permission;
            return SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier) && isOverridePermission;
        }

        /// <summary>
        /// Navigate to Head of Department service
        /// </summary>
        void NavigateToHODOverview()
        {
            // Opens the head of department view for the same vessel with the current month preset
            // from GetDefaultDefectParameter.
            VMService.ModuleNavigationService.HotelDefectManager.NavigateToHeadOfDepartmentView(SelectedVessel, GetDefaultDefectParameter(), true);
        }

        /// <summary>
        /// Add the predefined filters for Header Detial
        /// </summary>
        /// <returns></returns>
        private static HotelDefectManagerStartParameter GetDefaultDefectParameter()
        {
            // Covers the current calendar month. The start is day 1, and the end is day 1 of the
            // next month minus one day, so a 30-day month ends on day 30. AddMonths also handles
            // the year change from the last month.
            HotelDefectManagerStartParameter startParameter = new HotelDefectManagerStartParameter();
            startParameter.StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            startParameter.EndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddDays(-1);
            startParameter.ShowAllDefects = true;
            startParameter.IsFromDashBoard = true;
            return startParameter;
        }

        /// <summary>
        /// Takes a new shared token, then runs four loads at once. It only builds the list after
        /// all of them finish, because GetDefectWorkOrders needs the vessel header detail.
        /// </summary>
        private async Task GetVesselDefectsAsync()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            if (SelectedVessel != null)
            {
                // The header detail load gets no token, so it is not cancelled along with the
                // other three.
                await Task.WhenAll(GetVesselPosition(token), GetVesselHeaderDetail(SelectedVessel.Identifier), GetHeaderStatistics(token), CheckNewSysteamAreaComponentTreeApplicable(SelectedVessel.Identifier, token));
            }
            else
            {
                // With no vessel selected, the vessel picker opens. GetDefectWorkOrders then acts
                // only if a header from an earlier vessel still exists.
                DefectsFilterView.IsVesselsOpen = true;
            }
            GetDefectWorkOrders();
        }
        /// <summary>
        /// Accepts only vessel-type menu items. Picking any other node leaves the current vessel
        /// loaded and the picker open.
        /// </summary>
        private void GetVesselDefects()
        {
            if (DefectsFilterView != null && DefectsFilterView.SelectedMenuItem != null && DefectsFilterView.SelectedMenuItem.UserMenuItemType == UserMenuItemType.Vessel)
            {
                DefectsFilterView.IsVesselsOpen = false;
                SelectedVessel = DefectsFilterView.SelectedMenuItem;
                // Resets the default-child guard so the new vessel's tree auto-selects its first
                // child.
                isVesselChanged = false;

                _ = GetVesselDefectsAsync();
            }
        }

        /// <summary>
        /// Get the list of Hotel Defect Workoerder for the selected vessle
        /// </summary>
        private void GetDefectWorkOrders()
        {
            // Does nothing until a vessel header has loaded, since the list and tree root both
            // take the vessel name and id from it.
            if (VesselHeaderDetail != null)
            {
                if (DefectWorkOrders == null)
                {
                    // The collection is built once with the header's vessel id and name and this
                    // view's ID. Later vessels reuse it.
                    DefectWorkOrders = new HotelDefectMaintainenceHistoryCollectionViewModel(NavigationContext, VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Id : null, VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : null, ID, true);
                    // Selection changes toggle the details pane, and each completed refresh runs
                    // RefreshListById to reselect a messaged work order.
                    DefectWorkOrders.SelectedItemChanged += OnSelectedItemChanged;
                    DefectWorkOrders.OnRefreshComplete += RefreshListById;
                }
                // Filter dates and tree selection must be on the collection before any Refresh
                // below, or it would load with stale criteria.
                SetSearchParameters();
                SetCategoryComponent();
                // A fresh detail view model is created on every load, which resets its visibility.
                HotelDefectMaintenanceHistoryDetail = new HotelDefectMaintenanceHistoryDetailViewModel(NavigationContext, false);
                if (DefectWorkOrders != null && DefectWorkOrders.ContextMenu != null && HotelDefectMaintenanceHistoryDetail != null && HotelDefectMaintenanceHistoryDetail.ShowDetailsMenu != null)
                {
                    // The existing menu is emptied before the history context menu from the
                    // collection replaces it.
                    DefectWorkOrders.ContextMenu.Clear();
                    DefectWorkOrders.ContextMenu = DefectWorkOrders.GetHistoryContextMenu();
                }
                // Rebuilds the tree when the vessel changed, no tree exists yet, or the screen
                // came from the dashboard; otherwise it just refreshes the list. The rebuild path
                // does not call Refresh itself, because setting SelectedCategoryComponent starts
                // GetChildComponents, which refreshes the list.
                if (!SelectedVessel.Identifier.Equals(_vesselId) || CategoryComponent == null || IsFromDashboard)
                {
                    _vesselId = SelectedVessel.Identifier;
                    // The root is named after the vessel and marked HasChild so it can load
                    // children, limited to the Maintenance functional area.
                    ComponentCategoryTreeResponseViewModel root = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : null, HasChild = true }, NavigationContext, new ComponentCategoryTreeParameters { FunctionalAreaType = SystemAreaFunctionalType.Maintenance }, false);
                    // When the root's children load, SelectDefaultSystemArea moves the selection
                    // to the first child.
                    root.OnChildCategoryComponentLoaded += SelectDefaultSystemArea;
                    if (CategoryComponent == null)
                    {
                        CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                    }

                    // Cleared before the single root is added, so the tree only ever holds one
                    // root.
                    CategoryComponent.Cleanup();
                    CategoryComponent.Add(root);
                    // Selecting the new root starts GetChildComponents through the property
                    // setter.
                    SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
                    if (DefectWorkOrders != null)
                    {
                        // The reused collection was created for an earlier vessel, so its name and
                        // id are updated here.
                        DefectWorkOrders.VesselName = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : null;
                        DefectWorkOrders.VesselId = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Id : null;
                    }
                }
                else
                {
                    DefectWorkOrders.Refresh();
                }

            }
            // Cleared even when no header has loaded, so the dashboard flag affects at most one
            // load.
            IsFromDashboard = false;

        }

        /// <summary>
        /// Refresh the sync changes to report work done and remove from the list.
        /// </summary>
        private void RefreshListById()
        {
            // Runs after each list refresh. If a messaged id is pending and present, every row
            // with that HdwId is marked selected and the first becomes SelectedItem. The id is
            // then cleared; if no row matches, it stays pending for a later refresh.
            if (!string.IsNullOrWhiteSpace(_hdwId) && DefectWorkOrders.Any(x => x.HdwId == _hdwId))
            {
                DefectWorkOrders.Where(x => x.HdwId == _hdwId).ToList().ForEach(x => x.IsSelected = true);
                DefectWorkOrders.SelectedItem = DefectWorkOrders.Where(x => x.HdwId == _hdwId).FirstOrDefault();
                _hdwId = null;
            }
            // Re-evaluates export and navigation availability now that the row count and vessel
            // may have changed.
            RaiseCommandChanges();
        }
        /// <summary>
        /// Set the Category Component based on the Selected value.
        /// </summary>
        private void SetCategoryComponent()
        {
            // Maps the tree selection to list criteria. A blank CategoryId becomes null, and a
            // ParentComponentId, when present, replaces ComponentId. For example, a node with
            // ComponentId A and ParentComponentId B filters the list by B.
            if (SelectedCategoryComponent != null && DefectWorkOrders != null)
            {
                DefectWorkOrders.SelectedCategoryComponent = SelectedCategoryComponent;
                DefectWorkOrders.SystemAreaId = !string.IsNullOrWhiteSpace(SelectedCategoryComponent.CategoryId) ? SelectedCategoryComponent.CategoryId : null;
                DefectWorkOrders.ComponentId = SelectedCategoryComponent.ComponentId;
                DefectWorkOrders.TopSystemAreaId = SelectedCategoryComponent.SyaId;
                if (!string.IsNullOrWhiteSpace(SelectedCategoryComponent.ParentComponentId))
                {
                    DefectWorkOrders.ComponentId = SelectedCategoryComponent.ParentComponentId;
                }

            }
        }

        /// <summary>
        /// Select the Default System Area for the Defect List based on Vessel Module
        /// </summary>
        private void SelectDefaultSystemArea()
        {
            // Runs when the root's children have loaded. The first time after a reset it moves the
            // selection to the first child, if any; later raises of the event leave the user's
            // selection alone. The guard is set even when there are no children.
            if (!isVesselChanged)
            {
                if (SelectedCategoryComponent.ChildCategoryComponent != null && SelectedCategoryComponent.ChildCategoryComponent.Any())
                {
                    SelectedCategoryComponent = SelectedCategoryComponent.ChildCategoryComponent.FirstOrDefault();
                }
                isVesselChanged = true;
            }
        }

        /// <summary>
        /// Update a event to Update Status change flag on Selected item change.
        /// </summary>
        private void OnSelectedItemChanged()
        {
            // Makes sure a detail view model exists, then shows the details pane only while a work
            // order is selected. With no selection it also hides the detail view.
            if (HotelDefectMaintenanceHistoryDetail == null)
            {
                HotelDefectMaintenanceHistoryDetail = new HotelDefectMaintenanceHistoryDetailViewModel(NavigationContext, false);
            }
            if (DefectWorkOrders != null && DefectWorkOrders.SelectedItem != null)
            {
                IsShowDetails = true;
            }
            else
            {
                IsShowDetails = false;
                HotelDefectMaintenanceHistoryDetail.IsVisible = false;
            }
        }

        /// <summary>
        /// Get next position of vessel and remaining days
        /// </summary>
        /// <returns></returns>
        async Task GetVesselPosition(CancellationToken cancelToken)
        {
            // Clears the old position before fetching, so the previous vessel's arrival info isn't
            // shown during the load. A cancellation is swallowed, which leaves no positions.
            AddIsBusy();
            List<VesselPosition> vesselPositions = null;
            VesselPosition nextPosition = null;
            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }
            try
            {
                if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
                {
                    vesselPositions = await VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new string[] { SelectedVessel.Identifier }, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (vesselPositions != null && vesselPositions.Any())
                nextPosition = vesselPositions.OrderBy(x => x.DateOfArrival).FirstOrDefault();
            // Without a fetched position, a placeholder built from the vessel's id and name is
            // used. If DisplayText is still blank at this point, no position is set at all.
            if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier) && !string.IsNullOrWhiteSpace(SelectedVessel.DisplayText))
                VesselNextPosition = nextPosition != null ? new EvraTo.Framework.Common.Module.ViewModel.Vessel.VesselPostionViewModel(nextPosition, NavigationContext) :
                        new EvraTo.Framework.Common.Module.ViewModel.Vessel.VesselPostionViewModel(NavigationContext, SelectedVessel.Identifier, SelectedVessel.DisplayText);


        }

        /// <summary>
        /// Get Header Statistics
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        async Task GetHeaderStatistics(CancellationToken token)
        {
            // Tears down the previous statistics first so the header empties while loading.
            // Cancelled, null or empty results leave HeaderStatistics null.
            if (HeaderStatistics != null)
            {
                HeaderStatistics.Cleanup();
                HeaderStatistics.Clear();
                HeaderStatistics = null;
            }
            List<HotelDefectWorkOrderStatistic> statisticsList = null;
            AddIsBusy();
            try
            {
                // Requires a selected vessel, because its Identifier is read here.
                statisticsList = await VMService.DataService.VesselHDMService.GetMaintenanceHistoryStats(SelectedVessel.Identifier, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (statisticsList != null && statisticsList.Any())
            {

                HeaderStatistics = new SpecialisedObservableCollection<HotelDefectWorkOrderStatisticViewModel>(NavigationContext, statisticsList.Select(x => new HotelDefectWorkOrderStatisticViewModel(x, NavigationContext, false, true)));

            }
        }

        /// <summary>
        /// Get the Vessel Header detail for the given vessel
        /// </summary>
        /// <param name="vesselId">Vessel Id</param>
        /// <returns></returns>
        async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created once and reused. Only its vessel id changes before
            // each RefreshDetail.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            // Fills in the name for vessels that arrived with only an id, such as the one
            // RefreshAsync builds in vessel view.
            if (SelectedVessel != null && string.IsNullOrWhiteSpace(SelectedVessel.DisplayText))
            {
                SelectedVessel.DisplayText = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : null;
            }
            RemoveIsBusy();

        }

        /// <summary>
        /// Create Action Group
        /// </summary>
        /// <returns></returns>
        MenuItemGroup CreateActionGroup()
        {
            // The group gets one item, Refresh, bound to RefreshCommand.
            _actionGroup = new MenuItemGroup("");

            EvraTo.Framework.Common.ViewModel.Menu.MenuItem printItem = new EvraTo.Framework.Common.ViewModel.Menu.MenuItem(EvraTo.Framework.Resource.Helpers.SpreadsheetHelper.Constant.Print, EvraTo.Framework.Resource.Helpers.SpreadsheetHelper.Constant.Print, EvraTo.Framework.Resource.Helpers.SpreadsheetHelper.Constant.PrintGeometry) { DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.LargeText };
            EvraTo.Framework.Common.ViewModel.Menu.MenuItem refreshItem = new EvraTo.Framework.Common.ViewModel.Menu.MenuItem(EvraTo.Framework.Resource.Helpers.SpreadsheetHelper.Constant.Refresh, EvraTo.Framework.Resource.Helpers.SpreadsheetHelper.Constant.Refresh, EvraTo.Framework.Resource.Helpers.SpreadsheetHelper.Constant.RefreshGeometry, RefreshCommand, null) { DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.LargeText };

            _actionGroup.Items.Add(refreshItem);
            return _actionGroup;
        }

        /// <summary>
        /// For Getting Child component based on the selected System area..
        /// </summary>
        /// <returns></returns>
        async Task GetChildComponents()
        {
            // Releases the shared token before taking the current one for this node's loads. The
            // tree and breadcrumb calls then use the same base-class token as the other loaders.
            if (SelectedCategoryComponent != null)
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                if (SelectedVessel != null && SelectedCategoryComponent != null)
                {
                    AddIsBusy();
                    // Loads the node's children (using the vessel's tree flag) and the breadcrumb
                    // path at the same time.
                    await Task.WhenAll(SelectedCategoryComponent.RefreshHDMComponentSystemAreaTree(SelectedVessel.Identifier, token, false, _useTreeWithComponentHierarchy, false), GetComponentAreaHierarcyPath(token));
                    RemoveIsBusy();
                }
                // Copies the new selection to the collection only after both loads finish, then
                // reloads the list for it.
                SetCategoryComponent();

                if (DefectWorkOrders != null)
                {
                    DefectWorkOrders.Refresh();
                }

            }
        }
        /// <summary>
        /// For getting Component area Hierarchy path based on the selected System Area Id.
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        async Task GetComponentAreaHierarcyPath(CancellationToken cancelToken)
        {
            // Chooses breadcrumb ids. A component node sends only its ComponentId. Any other node
            // sends its CategoryId with its ParentComponentId. Top system area nodes (non-blank
            // SyaId) skip the service and show a single crumb with their own name.
            _componentHierarchy = null;

            if (SelectedCategoryComponent != null)
            {
                if (!string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId))
                {
                    _selectedComponentId = SelectedCategoryComponent.ComponentId;
                    _selectedSystemAreaId = null;
                }
                else
                {
                    _selectedSystemAreaId = SelectedCategoryComponent.CategoryId;
                    _selectedComponentId = SelectedCategoryComponent.ParentComponentId;
                }
            }
            if (SelectedCategoryComponent != null && string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId))
            {
                try
                {
                    // The breadcrumb call is skipped when both ids are blank, which leaves
                    // ComponentAreaHierarchyList null.
                    if (!string.IsNullOrWhiteSpace(_selectedSystemAreaId) || !string.IsNullOrWhiteSpace(_selectedComponentId))
                    {
                        ComponentCategoryTreeRequest treeRequest = new ComponentCategoryTreeRequest()
                        {
                            CategoryId = _selectedSystemAreaId,
                            ComponentId = _selectedComponentId,
                            VesselId = _vesselId,
                            FunctionalArea = SystemAreaFunctionalType.Maintenance
                        };
                        _componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentBreadcrumb(treeRequest, cancelToken);
                    }
                }
                catch (OperationCanceledException) { }
                if (_componentHierarchy != null && _componentHierarchy.Any())
                {

                    ComponentAreaHierarchyList = new List<ComponentHierarchyResponseViewModel>(
                     _componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                    // Sorted by descending Index, so items with Index 0, 1 and 2 come out as 2, 1,
                    // 0.
                    ComponentAreaHierarchyList = ComponentAreaHierarchyList
                                               .OrderByDescending(x => x.Index).ToList();
                }
                else
                {
                    ComponentAreaHierarchyList = null;
                }
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId))
                {
                    ComponentAreaHierarchyList = new List<ComponentHierarchyResponseViewModel>() { new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse { Name = SelectedCategoryComponent.Name, TopSystemAreaId = SelectedCategoryComponent.SyaId }, NavigationContext) };
                }
            }
        }
        /// <summary>
        /// Navigate to Defect Details
        /// </summary>
        /// <param name="defect"></param>
        private void NavigateToViewWODetails(HotelDefectMaintenanceHistoryResponseViewModel defect)
        {
            // Rows without a reference defect id are ignored. Otherwise the edit work done view
            // opens for the row's PtrId and reference id on the selected vessel.
            if (defect != null && !string.IsNullOrWhiteSpace(defect.ReferenceHotelDefectId))
            {
                VMService.ModuleNavigationService.HotelDefectManager.NavigateEditReportWorkDone(NavigationContext, ID, SelectedVessel.Identifier, defect.PtrId, defect.ReferenceHotelDefectId, true);
            }
        }
        /// <summary>
        /// Verify the Availability of Flag TreeWithComponentHierarchyEnabled
        /// </summary>
        /// <param name="vesselId"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            // Asks the vessel service for the single TreeWithComponentHierarchyEnabled attribute.
            // The flag becomes the attribute's ValueBit and defaults to false when the vessel id
            // is blank, the call is cancelled, the attribute is absent or its ValueBit is null.
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest() { VesselId = vesselId, AttributeType = new List<VesselSpecificAttributeType> { VesselSpecificAttributeType.TreeWithComponentHierarchyEnabled } }, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // Matches on the lookup code from EnumsHelper for the attribute type; the first match
            // decides the flag.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.TreeWithComponentHierarchyEnabled)))
            {
                var specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.TreeWithComponentHierarchyEnabled));
                if (specificAttribute != null && specificAttribute.ValueBit != null)
                {
                    _useTreeWithComponentHierarchy = (bool)specificAttribute.ValueBit;
                }
                else
                {
                    _useTreeWithComponentHierarchy = false; // if Null then to use old method.
                }
            }
            else
            {
                _useTreeWithComponentHierarchy = false;
            }
        }

        #region Export related Methods
        /// <summary>
        /// Enable Exporting only if the grid is set and the collection has some record
        /// </summary>
        /// <returns></returns>
        private bool CanExport()
        {
            // Needs a captured grid and at least one row; this also guarantees the non-null grid
            // and collection that SetCulture and SetSummaryWorksheetData read.
            return dataGrid != null
               && DefectWorkOrders != null
               && DefectWorkOrders.Any();
        }

        /// <summary>
        /// Export the data to the user specified path in xlsx format
        /// </summary>
        private void ExportDefectList()
        {
            // Switches to the grid's culture before building cells, so dates and number parsing
            // follow the grid. The culture is restored whether or not the user saves.
            SetCulture();

            IWorkbookFormatProvider defaultProvider = new XlsxFormatProvider();
            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            // Slashes and backslashes in the short date are replaced with dashes, because they
            // can't appear in file names; hour, minute and second make repeated exports distinct.
            saveFileDialog.FileName = string.Format("HMM_Maintenance History_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            saveFileDialog.Filter = string.Format("{0} Excel Files|*{1}", null, defaultProvider.SupportedExtensions.First());

            // The workbook is built and written only when the dialog is not cancelled. The using
            // block closes the stream before the file is opened below.
            if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
            {
                using (Stream stream = saveFileDialog.OpenFile())
                {
                    Workbook workbook = CreateWorkbook(dataGrid);
                    defaultProvider.Export(workbook, stream);
                }
            }
            else
            {
                // Clearing the name on cancel skips the success alert and the file open below.
                saveFileDialog.FileName = string.Empty;
            }
            RestoreCulture();
            if (saveFileDialog != null && !string.IsNullOrEmpty(saveFileDialog.FileName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported succesfully");
                // Opens the saved file with the program the shell associates with xlsx.
                Process.Start(saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// Exports the visible bound columns (except the specifics column) in display order.
        /// Helpers add the image header, widths and column formats; the summary fills rows 4 to 8,
        /// the header row 9 and the data rows from 10. History is disabled so cell writes are not
        /// recorded for undo.
        /// </summary>
        private Workbook CreateWorkbook(RadGridView grid)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();
            workbook.History.IsEnabled = false;
            var columns = grid.Columns.OfType<GridViewBoundColumnBase>().Where(c => c.IsVisible && c.Name != "GridViewDataColumnSpecifics").OrderBy(c => c.DisplayIndex).ToList();
            worksheet = EvraTo.Framework.Resource.Helpers.SpreadsheetHelper.AddImageHeader(worksheet, columns.Count);
            worksheet = EvraTo.Framework.Resource.Helpers.SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);
            worksheet = EvraTo.Framework.Resource.Helpers.SpreadsheetHelper.SetFormatForColumn(worksheet, columns);
            worksheet.Name = "HMM_History";
            worksheet = SetSummaryWorksheetData(workbook, worksheet);
            int startRowIndex = 0;
            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                startRowIndex = 1;
            }
            // The group descriptor count is the column offset for the data cells, matching the
            // header offset in AddHeaderRow.
            AddDataRows(workbook, worksheet, startRowIndex, grid.GroupDescriptors.Count, grid.Items, columns);

            return workbook;
        }

        /// <summary>
        /// For Set the SummaryWorksheetData
        /// </summary>
        /// <param name="workbook"></param>
        /// <param name="summaryWorksheet"></param>
        /// <returns></returns>
        Worksheet SetSummaryWorksheetData(Workbook workbook, Worksheet summaryWorksheet)
        {
            // Row heights are given in points and converted to pixels; for example, 15 pt becomes
            // 20 px.
            summaryWorksheet.Rows[4].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            summaryWorksheet.Rows[5].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            summaryWorksheet.Rows[6].SetHeight(new RowHeight(PointToPixelConverter(15), true));
            summaryWorksheet.Rows[7].SetHeight(new RowHeight(PointToPixelConverter(15.75), true));

            summaryWorksheet.Cells[4, 0, 4, 2]
                .Merge();
            summaryWorksheet.Cells[4, 0, 4, 2].SetIsBold(true);
            summaryWorksheet.Cells[4, 0, 4, 2].SetFontSize(PointToPixelConverter(11));
            // The title carries the list's item count, for example "Hotel Defect Manager -
            // Maintenance History (25)".
            summaryWorksheet.Cells[4, 0, 4, 2]
                            .SetValue("Hotel Defect Manager - Maintenance History" + " (" + DefectWorkOrders.ItemsCount.ToString() + ")");
            summaryWorksheet.Cells[4, 0, 4, 2].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[4, 0, 4, 2].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            summaryWorksheet.Cells[4, 3].SetIsBold(true);
            summaryWorksheet.Cells[4, 3].SetFontSize(PointToPixelConverter(10));
            summaryWorksheet.Cells[4, 3]
                .SetValue("Vessel Name");
            summaryWorksheet.Cells[4, 3].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[4, 3].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            // The vessel name is merged across columns 4 to 12, the width the summary borders
            // span.
            summaryWorksheet.Cells[4, 4, 4, 12].Merge();
            summaryWorksheet.Cells[4, 4, 4, 12].SetFontSize(PointToPixelConverter(10));
            summaryWorksheet.Cells[4, 4, 4, 12].SetValue(VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : null);
            summaryWorksheet.Cells[4, 4, 4, 12].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[4, 4, 4, 12].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            // Underlines the title row across columns 0 to 12; the same border closes the period
            // row below.
            summaryWorksheet.Cells[4, 0, 4, 12].SetBorders(new CellBorders(null, null, null, borderBlack, null, null, null, null));

            summaryWorksheet.Cells[6, 0, 6, 12].SetBorders(new CellBorders(null, null, null, borderBlack, null, null, null, null));

            summaryWorksheet.Cells[5, 0].SetIsBold(true);
            summaryWorksheet.Cells[5, 0].SetFontSize(PointToPixelConverter(10));
            summaryWorksheet.Cells[5, 0]
                .SetValue("IMO Number");
            summaryWorksheet.Cells[5, 0].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[5, 0].SetHorizontalAlignment(RadHorizontalAlignment.Center);


            summaryWorksheet.Cells[5, 1].SetFontSize(PointToPixelConverter(10));
            summaryWorksheet.Cells[5, 1]
                .SetValue(VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Imo : "");
            // The "0" format shows the IMO number as a whole number with no decimals.
            summaryWorksheet.Cells[5, 1].SetFormat(new CellValueFormat("0"));
            summaryWorksheet.Cells[5, 1].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[5, 1].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            summaryWorksheet.Cells[5, 3].SetIsBold(true);
            summaryWorksheet.Cells[5, 3].SetFontSize(PointToPixelConverter(10));
            summaryWorksheet.Cells[5, 3]
                .SetValue("Vessel Type");
            summaryWorksheet.Cells[5, 3].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[5, 3].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            summaryWorksheet.Cells[5, 4, 5, 12].Merge();
            summaryWorksheet.Cells[5, 4, 5, 12].SetFontSize(PointToPixelConverter(10));
            summaryWorksheet.Cells[5, 4, 5, 12].SetValue(VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Type : "");
            summaryWorksheet.Cells[5, 4, 5, 12].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[5, 4, 5, 12].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            summaryWorksheet.Cells[6, 0].SetIsBold(true);
            summaryWorksheet.Cells[6, 0].SetFontSize(PointToPixelConverter(10));
            summaryWorksheet.Cells[6, 0]
                .SetValue("Period");
            summaryWorksheet.Cells[6, 0].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[6, 0].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            summaryWorksheet.Cells[6, 1, 6, 2].SetFontSize(PointToPixelConverter(10));
            summaryWorksheet.Cells[6, 1, 6, 2].Merge();
            // The period is written only when both filter dates are set; otherwise the merged cell
            // stays blank.
            if (DefectsFilterView != null && DefectsFilterView.Filter != null)
            {
                if (DefectsFilterView.Filter.StartDate.HasValue && DefectsFilterView.Filter.EndDate.HasValue)
                {
                    summaryWorksheet.Cells[6, 1, 6, 2]
                       .SetValue(DefectsFilterView.Filter.StartDate.Value.ToShortDateString() + " To " + DefectsFilterView.Filter.EndDate.Value.ToShortDateString());
                }
            }
            summaryWorksheet.Cells[6, 1, 6, 2].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[6, 1, 6, 2].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            // Row 8 is a taller spacer between the summary and the column headers in row 9.
            summaryWorksheet.Rows[8].SetHeight(new RowHeight(PointToPixelConverter(22.5), true));
            return summaryWorksheet;
        }
        /// <summary>
        /// Add the Header Row
        /// </summary>
        /// <param name="workbook"></param>
        /// <param name="worksheet"></param>
        /// <param name="numberOfGroupDescriptors"></param>
        /// <param name="columns"></param>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            // Headers go in row 9, shifted right by the group descriptor count so they line up
            // with data cells. Text comes from a TextBlock header, the first TextBlock inside a
            // Grid header, or ToString, and is upper-cased. There must be at least one column,
            // since columns[0] is read.
            int numberOfColumnsPerGroup = numberOfGroupDescriptors;
            int headerRowIndex = 9;

            worksheet.Rows[9].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));
            // Each export builds a new workbook, so the style name is added only once per
            // workbook.
            CellStyle newStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            newStyle = EvraTo.Framework.Resource.Helpers.SpreadsheetHelper.SetGridHeaderRowStyle(newStyle);
            string columnGroupName = Convert.ToString(columns[0].ColumnGroupName) ?? string.Empty;
            for (int i = 0; i < columns.Count; i++)
            {
                if (columns[i].Header is System.Windows.Controls.TextBlock)
                {
                    worksheet.Cells[headerRowIndex, numberOfColumnsPerGroup + i]
                              .SetValue((columns[i].Header as System.Windows.Controls.TextBlock).Text.ToUpper());
                }
                else if (columns[i].Header is System.Windows.Controls.Grid)
                {
                    var grid = columns[i].Header as System.Windows.Controls.Grid;
                    worksheet.Cells[headerRowIndex, numberOfColumnsPerGroup + i]
                              .SetValue(grid.FindChildByType<System.Windows.Controls.TextBlock>().Text.ToUpper());
                }
                else
                {
                    worksheet.Cells[headerRowIndex, numberOfColumnsPerGroup + i]
                              .SetValue(columns[i].Header.ToString().ToUpper());
                }                
                worksheet.Cells[headerRowIndex, numberOfColumnsPerGroup + i]
                      .SetStyleName("GridHeaderRowStyle");
            }
        }
        /// <summary>
        /// Change point to pixel value
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        private double PointToPixelConverter(double point)
        {
            // Divides by 0.75 because a point is 0.75 of a pixel at 96 dpi; for example, 22.5 pt
            // gives 30 px.
            return point / .75;
        }
        /// <summary>
        /// Add the Data Rows
        /// </summary>
        /// <param name="workbook"></param>
        /// <param name="worksheet"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="startColumnIndex"></param>
        /// <param name="items"></param>
        /// <param name="columns"></param>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            // Every data cell shares one wrapped style. Item i goes in row 10 + i with a 20 pt
            // height, and column j in startColumnIndex + j.
            CellStyle newDataRowStyle = workbook.Styles.Add("GridWrapDataRowStyle", CellStyleCategory.Custom, true);
            newDataRowStyle = EvraTo.Framework.Resource.Helpers.SpreadsheetHelper.SetGridDataRowStyle(newDataRowStyle);

            newDataRowStyle.BeginUpdate();
            newDataRowStyle.IsWrapped = true;
            newDataRowStyle.EndUpdate();
            for (int i = 0; i < items.Count; i++)
            {
                worksheet.Rows[10 + i].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                for (int j = 0; j < columns.Count; j++)
                {
                    object value = columns[j].GetValueForItem(items[i]);
                    int aRowIndex = i + 10;
                    int aColoumnIndex = startColumnIndex + j;
                    double doubleValue = 0;
                    // Matches only a non-null DateTime, so these cells get a real date value.
                    if (value is DateTime?)
                    {
                        worksheet.Cells[aRowIndex, aColoumnIndex].SetValue((DateTime)value);
                    }
                    else if (double.TryParse(Convert.ToString(value), out doubleValue))
                    {
                        worksheet.Cells[aRowIndex, aColoumnIndex].SetValue(doubleValue);
                    }
                    else
                    {
                        // Anything else is written as text, and a null value becomes an empty
                        // string.
                        worksheet.Cells[aRowIndex, aColoumnIndex].SetValue(Convert.ToString(value) ?? string.Empty);
                    }
                    worksheet.Cells[aRowIndex, aColoumnIndex]
                              .SetStyleName("GridWrapDataRowStyle");
                    
                }
            }
        }

        /// <summary>
        /// For Set Culture
        /// </summary>
        private void SetCulture()
        {
            // Acts only when the grid respects its localization language. It saves the thread
            // culture only if it differs from the grid's, so RestoreCulture is a no-op otherwise.
            // It reads dataGrid, which CanExport has already ensured is set.
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo cultureInfo = null;
                cultureInfo = dataGrid.Language.GetSpecificCulture();
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, cultureInfo.Name, StringComparison.OrdinalIgnoreCase))
                {
                    cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = cultureInfo;
                }
            }
        }

        /// <summary>
        /// For Restore Culture
        /// </summary>
        private void RestoreCulture()
        {
            // Restores only a culture SetCulture saved, then clears it so a second call does
            // nothing.
            if (cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = cultureToRestore;
                cultureToRestore = null;
            }
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Unregisters first so no message arrives during teardown. It then cleans up and nulls
        /// each child view model, drops the command instances so they would be created anew, and
        /// calls the base Cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<string>(this, ID, RefreshDefectList);
            if (ActionGroup != null)
                ActionGroup.Cleanup();

            if (AdditionalFilterCollection != null)
            {
                AdditionalFilterCollection.Cleanup();
                AdditionalFilterCollection = null;
            }
            if (ResponsibilityTreeFilter != null)
            {
                ResponsibilityTreeFilter.Cleanup();
                ResponsibilityTreeFilter = null;
            }

            if (DefectWorkOrders != null)
            {
                DefectWorkOrders.Cleanup();
                DefectWorkOrders = null;
            }
            if (_headerStatistics != null)
            {
                _headerStatistics.Cleanup();
                _headerStatistics = null;
            }
            if (SelectedVessel != null)
            {
                SelectedVessel = null;
            }
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }
            if (ComponentAreaHierarchyList != null)
            {
                ComponentAreaHierarchyList.Clear();
                ComponentAreaHierarchyList = null;
            }
            if (SelectedCategoryComponent != null)
            {
                SelectedCategoryComponent.Cleanup();
                SelectedCategoryComponent = null;
            }
            if (CategoryComponent != null)
            {
                CategoryComponent.Cleanup();
                CategoryComponent = null;
            }
            if (HotelDefectMaintenanceHistoryDetail != null)
            {
                HotelDefectMaintenanceHistoryDetail.Cleanup();
                HotelDefectMaintenanceHistoryDetail = null;
            }
            _navigateViewWODetailsCommand = null;
            _refreshCommand = null;
            _navigateToHODOverviewCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
