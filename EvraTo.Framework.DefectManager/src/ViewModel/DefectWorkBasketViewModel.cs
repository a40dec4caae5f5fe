/*
 * Drives the defect work basket screen. It holds the selected vessel, defect work orders, filters,
 * statistics and vessel position as notifying properties for binding, and exposes relay commands,
 * created on first use, for navigation, printing, export and planning. The constructor subscribes
 * to messenger tokens so that other screens can ask it to refresh its listing or open defect
 * creation; in the designer it fills the properties with sample rows instead. On navigation,
 * RefreshAsync copies the incoming parameters into private fields, taking the vessel from the
 * parameters or from the module's current vessel, then loads the damage-form label and builds the
 * create-defect menu item. Selection changes on the vessel and category properties start follow-up
 * work, and RaiseCommandChanges re-evaluates the commands' can-execute state. A static attached
 * property lets a view hand its VGridView to the class, which keeps it in a shared static field.
 */
using GalaSoft.MvvmLight.Command;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Documents;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.ModuleNavigation;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.DefectManager.ViewModel.Data;
using EvraTo.Contracts.Custom.DefectManager;
using Telerik.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Resource;
using Convert = System.Convert;


namespace EvraTo.Framework.DefectManager.ViewModel
{
    public partial class DefectWorkBasketViewModel : BaseNavigationViewModel
    {

        List<string> _priorities;
        List<string> _statuses;
        List<string> _types;
        List<string> _categories;
        List<string> _defectSystemAreas;
        List<string> _voiRatings;
        bool _isComponentSelectionMandatory;
        bool _isGuaranteeClaim = false;
        ComponentCategoryTreeResponseViewModel _selectedTreeComponent;
        string _vesselId;
        bool _isInitialLoad = true;
        DefectWorkBasketResquest _defectWorkBasketRequest;
        string _defectWorkOrderId;
        System.Globalization.CultureInfo cultureToRestore;
        /// <summary>
        /// Static, so every instance shares these two borders; the constructor assigns them again
        /// each time an instance is created.
        /// </summary>
        private static CellBorder borderWhite;
        private static CellBorder borderBlack;
        List<ComponentHierarchyResponseViewModel> _areaPathList;
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }
        string _locatedDefectWorkOrderId;
        bool _isFromDashboard;
        bool _isFromTechnicalManagerDashboard;
        string _hierarchyTemplateId;
        bool _useTreeWithComponentHierarchy;
        bool _canCheckDefectRescheduleRules;
        bool _locateComponent;
        bool _defectRiskAndSafetyMandatory;
        ProgressIndicator _progress;
        bool _isSystemAreaTreeOpen = true;
        List<ComponentHierarchyResponseViewModel> _componentAreaHierarchyList;
        public List<ComponentHierarchyResponseViewModel> ComponentAreaHierarchyList
        {
            get { return _componentAreaHierarchyList; }
            set { Set(() => ComponentAreaHierarchyList, ref _componentAreaHierarchyList, value); }
        }
        string _systemAreaPath;
        public string SystemAreaPath
        {
            get { return _systemAreaPath; }
            set { Set(() => SystemAreaPath, ref _systemAreaPath, value); }
        }
        DefectTaskListViewModel _defectTaskLists;
        public DefectTaskListViewModel DefectTaskLists
        {
            get
            {
                return _defectTaskLists;
            }
            set
            {
                Set(() => DefectTaskLists, ref _defectTaskLists, value);
            }
        }

        DefectManagerSideFilterViewModel _defectsFilterView;
        public DefectManagerSideFilterViewModel DefectsFilterView
        {
            get { return _defectsFilterView; }
            set { Set(() => DefectsFilterView, ref _defectsFilterView, value); }
        }

        VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }
        UserMenuItem _selectedVessel;
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                // OnSelectedVesselChanged runs only when Set reports an actual change, so
                // assigning the same item again does nothing. Writing _selectedVessel directly, as
                // RefreshAsync does in the vessel view, skips both the notification and this call.
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    OnSelectedVesselChanged();
                }
            }
        }
        SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get { return _categoryComponent; }
            set { Set(() => CategoryComponent, ref _categoryComponent, value); }
        }
        ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }
            set
            {
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    // GetChildComponents is started but not awaited, so RaiseCommandChanges runs
                    // straight away, possibly before the child components have loaded.
                    var task = GetChildComponents();
                    RaiseCommandChanges();
                }
            }
        }

        VesselPostionViewModel _vesselNextPosition;
        public VesselPostionViewModel VesselNextPosition
        {
            get { return _vesselNextPosition; }
            set
            {
                if (Set(() => VesselNextPosition, ref _vesselNextPosition, value))
                {
                    // RemainingDaysStatus is computed from this property and has no backing field,
                    // so it is announced here whenever the position actually changes; otherwise
                    // bindings would keep showing the old text.
                    RaisePropertyChanged(() => RemainingDaysStatus);
                }
            }
        }
        public string RemainingDaysStatus
        {
            get
            {
                if (VesselNextPosition != null && VesselNextPosition.Entity != null)
                {
                    // A value of zero or less gives "Arrived", exactly 1 gives "1 Day to go", and
                    // any other count, such as 3, gives "3 Days to go". Without a position or its
                    // entity the text is empty.
                    return (VesselNextPosition.Entity.RemainingDaysforArrival <= 0 ? "Arrived" : (VesselNextPosition.Entity.RemainingDaysforArrival == 1 ? string.Format("{0} Day to go", VesselNextPosition.Entity.RemainingDaysforArrival) : string.Format("{0} Days to go", VesselNextPosition.Entity.RemainingDaysforArrival)));
                }
                else
                    return "";
            }
        }

        public bool IsSystemAreaTreeOpen
        {
            get { return _isSystemAreaTreeOpen; }
            set { Set(() => IsSystemAreaTreeOpen, ref _isSystemAreaTreeOpen, value); }
        }
        private MenuItem _printActions;
        public MenuItem PrintActions
        {
            // Built by GetPrintActions on first read and reused afterwards. The property has no
            // setter and raises no change notification.
            get { return _printActions ?? (_printActions = GetPrintActions()); }
        }
        private MenuItem _otherActions;
        public MenuItem OtherActions
        {
            // Built by GetOtherActions on first read and reused afterwards, in the same way as
            // PrintActions.
            get { return _otherActions ?? (_otherActions = GetOtherActions()); }
        }
        DefectWorkOrderCollectionViewModel _defectWorkOrders;
        public DefectWorkOrderCollectionViewModel DefectWorkOrders
        {
            get { return _defectWorkOrders; }
            set { Set(() => DefectWorkOrders, ref _defectWorkOrders, value); }
        }
        DefectWorkOrderDetailViewModel _defectWorkOrderDetail;
        /// <summary>
        /// Get or set the selected defect work order's details.
        /// </summary>
        public DefectWorkOrderDetailViewModel DefectWorkOrderDetail
        {
            get { return _defectWorkOrderDetail; }
            set
            {
                Set(() => DefectWorkOrderDetail, ref _defectWorkOrderDetail, value);
            }
        }
        bool _isShowDetails;
        public bool IsShowDetails
        {
            get { return _isShowDetails; }
            set { Set(() => IsShowDetails, ref _isShowDetails, value); }
        }
        string _damageFormLabel;
        public string DamageFormLabel
        {
            get { return _damageFormLabel; }
            set { Set(() => DamageFormLabel, ref _damageFormLabel, value); }
        }
        MenuItem _manageCreateDefect;
        /// <summary>
        /// Gets or sets the create defect menu item
        /// </summary>
        public MenuItem ManageCreateDefect
        {
            get { return _manageCreateDefect; }
            set { Set(() => ManageCreateDefect, ref _manageCreateDefect, value); }
        }
        SpecialisedObservableCollection<DefectWorkOrderStatisticViewModel> _defectStatisticList;
        public SpecialisedObservableCollection<DefectWorkOrderStatisticViewModel> DefectStatisticList
        {
            get { return _defectStatisticList; }
            set { Set(() => DefectStatisticList, ref _defectStatisticList, value); }
        }

        GuidanceDocumentDetailViewModel _guidanceDocumentDetail;
        /// <summary>
        /// Get or set the guidance document details
        /// </summary>
        public GuidanceDocumentDetailViewModel GuidanceDocumentDetail
        {
            get { return _guidanceDocumentDetail; }
            set { Set(() => GuidanceDocumentDetail, ref _guidanceDocumentDetail, value); }
        }
        public DefectWorkBasketViewModel()
            : base("Defect Manager", "Defect Manager", new ResourceIcon("DefectManagerGeometry"))
        {
            // Registered under the ID token, so only dictionary messages sent with that same token
            // reach NavigateAddDefect.
            Messenger.Default.Register<Dictionary<string, Object>>(this, ID, NavigateAddDefect);
            // Boolean messages on the ID token and on the three named tokens below all lead to
            // RefreshDefectListing, so any of those senders can ask this screen to reload its
            // list.
            Messenger.Default.Register<bool>(this, ID, RefreshDefectListing);
            Messenger.Default.Register<bool>(this, "DefectReportWorkDoneToken", RefreshDefectListing);
            Messenger.Default.Register<bool>(this, "GuaranteeClaimApproval", RefreshDefectListing);
            Messenger.Default.Register<bool>(this, "RejectDefectWorkOrder", RefreshDefectListing);
            // A boolean on the SelectedItemChanged token goes to OnChaningSelectedItem instead of
            // the refresh handler.
            Messenger.Default.Register<bool>(this, "SelectedItemChanged", OnChaningSelectedItem);

            // ARGB 255,255,255,255 is opaque white and 255,0,0,0 is opaque black; both borders use
            // the thin style.
            borderWhite = new CellBorder(CellBorderStyle.Thin, new Telerik.Windows.Documents.Spreadsheet.Model.ThemableColor(System.Windows.Media.Color.FromArgb(255, 255, 255, 255)));
            borderBlack = new CellBorder(CellBorderStyle.Thin, new Telerik.Windows.Documents.Spreadsheet.Model.ThemableColor(System.Windows.Media.Color.FromArgb(255, 0, 0, 0)));
            // Runs only in the designer. It fills the bound properties from a design context with
            // sample data so the layout can be previewed. At runtime the constructor only
            // registers messages and builds the borders.
            if (IsInDesignMode)
            {
                var context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                DefectTaskLists = new DefectTaskListViewModel();
                DefectsFilterView = new DefectManagerSideFilterViewModel(new DefectManagerStartParameter(), context);
                DefectsFilterView.IsVesselsOpen = true;
                // Setting this property also raises RemainingDaysStatus, so with 3 remaining days
                // the preview shows "3 Days to go".
                VesselNextPosition = new VesselPostionViewModel(new DataServices.Shared.Contracts.Vessel.VesselPosition() { FromPort = "Singapore OPL", CountryName = "Singapore", RemainingDaysforArrival = 3, DateOfArrival = DateTime.Now ,Status="ACT"},context);
                DamageFormLabel = Constant.Tec01;
                // The collection is built with the design context, the ID token and RefreshData as
                // its callback, then given a single sample row.
                var data = new DefectWorkOrderCollectionViewModel(context, null, null, null, ID, RefreshData);
                data.Add(new DefectWorkBasketResponseViewModel(new DefectWorkBasketResponse(), context) { DefectNumber = "D-001", DamageFormNumber = "9451616-01", Category = "Failure", DefectName = "Main Engine vault sparking.", SiteTypeDescription = "At Port", RequisitionCount = 2, Status = "WO", Priority = "Essential", AccountCode = "Acc-0012", GuaranteeClaimCode = "GCN-456", YardGuaranteeClaimNumber = "YGC-1236", StartDate = DateTime.Today, EstimatedCompleteDate = DateTime.Today.AddDays(45) });
                DefectWorkOrders = data;

                List<DefectWorkOrderStatistic> lstItems = new List<DefectWorkOrderStatistic>()
                {
                    new DefectWorkOrderStatistic(){Statistic="TEC01",Count=10},
                    new DefectWorkOrderStatistic(){Statistic="Guarantee Claim",Count=20},
                    new DefectWorkOrderStatistic(){Statistic="Layover",Count=30},
                    new DefectWorkOrderStatistic(){Statistic="Drydock",Count=40}

                };
                // Each sample statistic is wrapped in its view model in list order, giving four
                // entries with counts 10, 20, 30 and 40.
                DefectStatisticList = new SpecialisedObservableCollection<DefectWorkOrderStatisticViewModel>(context, lstItems.Select(x => new DefectWorkOrderStatisticViewModel(x, context)));
            }
        }
        /// <summary>
        /// When the view model is navigated to this method is called.
        /// </summary>
        /// <param name="parameter"></param>
        public override async Task RefreshAsync(object parameter)
        {
            // With a null parameter nothing is parsed and the fields keep whatever earlier
            // navigations stored; the label and menu steps at the end still run.
            if (parameter != null)
            {
                // The transformed parameters are read by key. A missing optional key leaves its
                // field null or false, and the as casts give null for values of another type.
                var _parameter = await ViewModelLocator.ParameterTransform.Transform(parameter);
                if (_parameter != null)
                {
                    if (IsVesselView)
                    {
                        // In the vessel view the vessel comes from UserMenuItemParam only when
                        // daughter craft apply and that key is present. Otherwise it falls back to
                        // the module's current vessel when that has a non-blank VesselId. If
                        // neither holds, the previous selection stays.
                        if (IsDaughterCraftApplicable && _parameter.ContainsKey("UserMenuItemParam"))
                            SelectedVessel = _parameter["UserMenuItemParam"] as UserMenuItem;
                        else if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                        {
                            // Only the backing field is written here, so no change notification is
                            // raised and OnSelectedVesselChanged does not run. The menu item is
                            // built from the vessel id with the Vessel item type.
                            _vesselId = VMService.ModuleService.VesselDetails.VesselId;
                            _selectedVessel = new UserMenuItem() { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Vessel };
                        }
                        _defectWorkBasketRequest = _parameter.ContainsKey("WorkBasketResquest") ? _parameter["WorkBasketResquest"] as EvraTo.Contracts.Custom.DefectManager.DefectWorkBasketResquest : null;
                        _defectWorkOrderId = _parameter.ContainsKey("DefectWorkOrderId") ? _parameter["DefectWorkOrderId"] as string : null;
                        // These flags are unboxed with a bool cast, so a key that is present must
                        // hold a boolean; an absent key gives false. The technical manager flag is
                        // not read in this branch and keeps its earlier value.
                        _isFromDashboard = _parameter.ContainsKey("IsFromVesselDashboard") ? (bool)_parameter["IsFromVesselDashboard"] : false;
                        _locateComponent = _parameter.ContainsKey("LocateComponent") ? (bool)_parameter["LocateComponent"] : false;
                    }
                    else
                    {
                        // Outside the vessel view the vessel is always taken from
                        // UserMenuItemParam, read without a ContainsKey check. Assigning it
                        // through the property triggers OnSelectedVesselChanged when the item
                        // differs.
                        SelectedVessel = _parameter["UserMenuItemParam"] as UserMenuItem;
                        _defectWorkBasketRequest = _parameter.ContainsKey("WorkBasketResquest") ? _parameter["WorkBasketResquest"] as EvraTo.Contracts.Custom.DefectManager.DefectWorkBasketResquest : null;
                        _defectWorkOrderId = _parameter.ContainsKey("DefectWorkOrderId") ? _parameter["DefectWorkOrderId"] as string : null;
                        _isFromDashboard = _parameter.ContainsKey("IsFromVesselDashboard") ? (bool)_parameter["IsFromVesselDashboard"] : false;
                        // Only this branch reads the IsFromTechnicalManager key.
                        _isFromTechnicalManagerDashboard = _parameter.ContainsKey("IsFromTechnicalManager") ? (bool)_parameter["IsFromTechnicalManager"] : false;
                        _locateComponent = _parameter.ContainsKey("LocateComponent") ? (bool)_parameter["LocateComponent"] : false;
                    }
                }

            }
            // A request marked select-all-status clears the stored filter view through its field,
            // without change notification. A null request, or an IsSelectAllStatus that is null or
            // false, leaves the filter view alone.
            if (_defectWorkBasketRequest != null && _defectWorkBasketRequest.IsSelectAllStatus.HasValue && _defectWorkBasketRequest.IsSelectAllStatus.Value)
            {
                _defectsFilterView = null;
            }
            // The damage-form label is awaited before the create-defect menu item is built, and
            // both steps run on every refresh.
            await GetDamageFormLabel();
            CreateDefectMenuItem();
        }

        #region Private Methods

        /// <summary>
        /// Raises the can-execute changes of the commands
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Reading NavigateCreateDefect, NavigateGuaranteeClaim, RefreshDefectsCommand and
            // ExportDefectWorkOrdersCommand goes through their getters, which create the command
            // when needed, so these four checks always pass.
            if (NavigateCreateDefect != null)
            {
                NavigateCreateDefect.RaiseCanExecuteChanged();
            }

            if (NavigateGuaranteeClaim != null)
            {
                NavigateGuaranteeClaim.RaiseCanExecuteChanged();
            }

            if (RefreshDefectsCommand != null)
            {
                RefreshDefectsCommand.RaiseCanExecuteChanged();
            }

            if (ExportDefectWorkOrdersCommand != null)
            {
                ExportDefectWorkOrdersCommand.RaiseCanExecuteChanged();
            }
            // The planning and reschedule commands are checked through their fields instead, so
            // they are skipped until something has read their properties.
            if (_planningCommand != null)
            {
                _planningCommand.RaiseCanExecuteChanged();
            }
            if (_defectManagerRescheduleRequestCommand != null)
            {
                _defectManagerRescheduleRequestCommand.RaiseCanExecuteChanged();
            }
            // The base class refreshes its own commands after the ones above.
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Initialise Data in the view model
        /// </summary>
        protected override void Initialise()
        {
            // Creates the detail view model only once; later calls keep the existing instance and
            // its state.
            if (DefectWorkOrderDetail == null)
            {
                DefectWorkOrderDetail = new DefectWorkOrderDetailViewModel(NavigationContext, false);
            }
        }
        #endregion

        /// <summary>
        /// Change the Dependency property Value
        /// </summary>
        /// <param name="element"></param>
        /// <param name="value"></param>
        public static void SetDataGrid(DependencyObject element, VGridView value)
        {
            // Writes the grid to the element's VGridViewProperty attached value.
            element.SetValue(VGridViewProperty, value);
        }

        /// <summary>
        /// Gets the Dependency property Value
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static VGridView GetDataGrid(DependencyObject element)
        {
            // The cast throws when the stored value is neither null nor a VGridView.
            return (VGridView)element.GetValue(VGridViewProperty);
        }

        /// <summary>
        /// Called when [data grid changed].
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="args">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // Keeps the object in the static dataGrid field, shared by all instances, so the most
            // recent call wins. An object that is not a VGridView sets the field to null.
            dataGrid = obj as VGridView;
        }
        #region Command definations

        /// <summary>
        /// Each command below is created on first read of its property and cached in its field,
        /// pairing an execute method with a can-execute check where one is given.
        /// </summary>
        RelayCommand _navigateCreateDefect;
        /// <summary>
        /// Relaycommand for Navigating to create defect
        /// </summary>
        public RelayCommand NavigateCreateDefect
        {
            get
            {
                return _navigateCreateDefect ??
                    (_navigateCreateDefect = new RelayCommand(NavigateToCreateDefect, CanNavigateToCreateDefect));
            }
        }
        RelayCommand _navigateGuaranteeClaim;
        /// <summary>
        /// Relaycommand for Navigating to defect guarantee claim
        /// </summary>
        public RelayCommand NavigateGuaranteeClaim
        {
            get
            {
                return _navigateGuaranteeClaim ??
                    (_navigateGuaranteeClaim = new RelayCommand(NavigateToGuaranteeClaim, CanNavigateToGuaranteeClaim));
            }
        }

        RelayCommand _refreshDefectsCommand;

        /// <summary>
        /// Refreshes the defects
        /// </summary>
        public RelayCommand RefreshDefectsCommand
        {
            get
            {
                return _refreshDefectsCommand ??
                  (_refreshDefectsCommand = new RelayCommand(Refresh, CanRefresh));
            }
        }

        RelayCommand _planningCommand;
        /// <summary>
        /// Gets the DefectManagerPlanningCommand command.
        /// </summary>
        public RelayCommand PlanningCommand
        {
            get
            {
                return _planningCommand ??
                  (_planningCommand = new RelayCommand(Planning, CanPlanning));
            }
        }
        RelayCommand _defectManagerListingReportCommand;
        /// <summary>
        /// Prints the listing report
        /// </summary>
        public RelayCommand DefectManagerListingReportCommand
        {
            get
            {
                return _defectManagerListingReportCommand ??
                  (_defectManagerListingReportCommand = new RelayCommand(PrintDefectManagerListingReport,
                                 CanPrintDefectManagerListingReport));
            }
        }

        RelayCommand _defectManagerDetailsReportCommand;
        /// <summary>
        /// Prints the details report
        /// </summary>
        public RelayCommand DefectManagerDetailsReportCommand
        {
            get
            {
                return _defectManagerDetailsReportCommand ??
                  (_defectManagerDetailsReportCommand = new RelayCommand(PrintDefectManagerDetailsReport,
                                 CanPrintDefectManagerDetailsReport));
            }
        }
        RelayCommand _exportDefectWorkOrdersCommand;
        /// <summary>
        /// Exports Defects
        /// </summary>
        public RelayCommand ExportDefectWorkOrdersCommand
        {
            get
            {
                return _exportDefectWorkOrdersCommand ??
                  (_exportDefectWorkOrdersCommand = new RelayCommand(ExportDefectWorkOrders,
                                 CanExportDefectWorkOrders));
            }
        }

        RelayCommand _viewVOIDetailsCommand;
        /// <summary>
        /// No can-execute check is given, so this command is always enabled.
        /// </summary>
        public RelayCommand ViewVOIDetailsCommand
        {
            get
            {
                return _viewVOIDetailsCommand ??
                  (_viewVOIDetailsCommand = new RelayCommand(ViewVOIDetails));
            }
        }

        RelayCommand _defectDamageDetailReportCommand;
        /// <summary>
        /// Prints the damage detail report
        /// </summary>
        public RelayCommand DefectDamageDetailReportCommand
        {
            get
            {
                return _defectDamageDetailReportCommand ??
                  (_defectDamageDetailReportCommand = new RelayCommand(PrintDefectDamageDetailReport,
                                 CanPrintDefectDamageDetailReport));
            }
        }
        RelayCommand _defectDamageListReportCommand;
        /// <summary>
        /// Prints the damage list report
        /// </summary>
        public RelayCommand DefectDamageListReportCommand
        {
            get
            {
                return _defectDamageListReportCommand ??
                  (_defectDamageListReportCommand = new RelayCommand(PrintDefectDamageListReport,
                                 CanPrintDefectDamageListReport));
            }
        }

        RelayCommand _navigateToGuidanceDocumentCommand;
        /// <summary>
        /// No can-execute check is given, so this command is always enabled.
        /// </summary>
        public RelayCommand NavigateToGuidanceDocumentCommand
        {
            get
            {
                return _navigateToGuidanceDocumentCommand ??
                    (_navigateToGuidanceDocumentCommand = new RelayCommand(NavigateToGuidanceDocument));
            }
        }
        RelayCommand _defectManagerRescheduleRequestCommand;
        /// <summary>
        /// Prints the reschedule request
        /// </summary>
        public RelayCommand DefectManagerRescheduleRequestCommand
        {
            get
            {
                return _defectManagerRescheduleRequestCommand ??
                  (_defectManagerRescheduleRequestCommand = new RelayCommand(PrintdefectManagerRescheduleRequest,
                                 CanPrintdefectManagerRescheduleRequest));
            }
        }
        #endregion
        #region Command Methods
        /// <summary>
        /// Planning needs a selected vessel. The command's enabled state only follows the selection
        /// when RaiseCommandChanges is called.
        /// </summary>
        private bool CanPlanning()
        {
            return SelectedVessel != null;
        }
        /// <summary>
        /// Navigates to the defect planning
        /// </summary>
        private void Planning()
        {
            // Checked again because Execute can be called without consulting CanPlanning.
            if (SelectedVessel != null)
            {
                // The planning screen receives the selected vessel's identifier and this screen's
                // ID as its ParentId.
                var parameter = new DefectManagerStartParameter()
                {
                    VesselId = SelectedVessel.Identifier,
                    ParentId = ID
                };
                VMService.ModuleNavigationService.DefectManager.NavigateToDefectManagerPlanning(NavigationContext, parameter);
            }
        }
        #endregion
    }
}
