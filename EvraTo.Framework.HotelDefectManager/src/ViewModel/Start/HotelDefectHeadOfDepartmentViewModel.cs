/*
 * Drives an overview screen of hotel defects for one vessel. It loads the vessel header, next port
 * position, statistics, a system-area and component tree, and the filtered defect work-order list,
 * and it can export the visible grid to a spreadsheet or print a report for the selected defects.
 * RefreshAsync reads the navigation parameters, builds the side filter and calls
 * GetVesselDefectsAsync, which does a full load when the vessel changes or the view comes from the
 * dashboard, and otherwise reloads only the work orders. Choosing a tree node goes through the
 * SelectedCategoryComponent setter, which copies the node into the work-order query and reloads
 * the list. A 15-minute timer, restarted after every list load, polls for defects created since
 * that load, and LoadView reloads when any were found.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.GridView.Styling;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModelBase.Shared;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModelBase.Shared;
using EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel.Menu;
using HotelDefectWorkBasketResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager.HotelDefectWorkBasketResponseViewModel;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;
using Default = EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start
{
    /// <summary>
    /// View model that owns the filter, tree, list, details, statistics and position child view
    /// models and releases each of them in Cleanup.
    /// </summary>
    public class HotelDefectHeadOfDepartmentViewModel : BaseNavigationViewModel
    {
        #region variables
        /// <summary>
        /// _priorities and _statuses hold the HdaId values chosen in the side filter;
        /// SetAdditionalFilters rebuilds them before each work-order load and SetSearchParameters
        /// copies them into the query, so that order must be kept.
        /// </summary>
        private List<string> _priorities;
        private List<string> _statuses;
        private List<string> _categories;
        /// <summary>
        /// One-shot guard for SelectDefaultSystemArea: false lets the next call pick the first
        /// child node, after which it stays true until RefreshAsync or GetVesselDefects resets it.
        /// </summary>
        private bool isVesselChanged;
        /// <summary>
        /// _vesselId is the vessel whose header, position and statistics are currently loaded;
        /// GetVesselDefectsAsync compares it with SelectedVessel to choose between a full load and
        /// a list-only reload. _hdwId names a work order to select once after the next refresh.
        /// </summary>
        private string _vesselId, _hdwId;

        /// <summary>
        /// Set before a load that must query for components with stale counters;
        /// CheckIfComponentCounterUpdated runs the query only while it is true and then clears it.
        /// </summary>
        bool _checkComponentCounters;
        /// <summary>
        /// Result of the last counter check, copied into DefectWorkOrders before each load and
        /// after each refresh; it starts true, so a list loaded without a check is not flagged.
        /// </summary>
        private bool _isComponentCounterUpdated = true;
        /// <summary>
        /// Culture in force before an export switched the thread to the grid's language; null means
        /// there is nothing to restore.
        /// </summary>
        private CultureInfo cultureToRestore;
        private CellBorder borderBlack;
        private ComponentCategoryTreeResponseViewModel _selectedTreeComponent;
        private VesselUserMain _user;
        /// <summary>
        /// Start parameter passed from the vessel dashboard under the SharedObject key;
        /// InitialiseDefectFilter uses it only while IsFromDashboard is set.
        /// </summary>
        private HotelDefectManagerStartParameter _filter;
        private List<ComponentHierarchyResponse> _componentHierarchy;
        private string _selectedSystemAreaId, _selectedComponentId;
        /// <summary>
        /// Polls for new defects; it is created in Initialise but first started by ResetTimer once
        /// a list has loaded.
        /// </summary>
        private DispatcherTimer _timer;
        /// <summary>
        /// Navigation parameters from the last RefreshAsync, kept so LoadView can repeat the same
        /// refresh.
        /// </summary>
        private Dictionary<string, object> _parameters;
        /// <summary>
        /// Start of the window counted by GetNewlyCreatedDefectCount; ResetTimer sets it to now
        /// whenever the list is refreshed.
        /// </summary>
        private DateTime? _loadDate;
        /// <summary>
        /// Vessel-specific switch read by CheckNewSystemAreaComponentTreeApplicable and passed to
        /// the tree refresh; it is false when the vessel has no such attribute or no value.
        /// </summary>
        private bool _useTreeWithComponentHierarchy;
        #endregion

        #region DependencyProperty
        /// <summary>
        /// Attached property through which the view hands its grid to the view model; the change
        /// callback stores the grid in the static dataGrid that the export code reads.
        /// </summary>
        public static readonly DependencyProperty VGridViewPropertyVessel = DependencyProperty.RegisterAttached(
           "DataGrid", typeof(VGridView), typeof(HotelDefectHeadOfDepartmentViewModel), new FrameworkPropertyMetadata(
              OnDataGridChanged));

        /// <summary>
        /// Static, so every instance of this view model shares it: the grid attached last is the
        /// one that CanExport checks and the export writes out.
        /// </summary>
        static VGridView dataGrid = null;

        public static void SetDataGrid(DependencyObject element, VGridView value)
        {
            element.SetValue(VGridViewPropertyVessel, value);
        }

        public static VGridView GetDataGrid(DependencyObject element)
        {
            return (VGridView)element.GetValue(VGridViewPropertyVessel);
        }

        public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            dataGrid = obj as VGridView;
        }
        #endregion
        #region Properties
        private ProgressIndicator _progress;

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        private bool _isFromDashboard;

        /// <summary>
        /// True while handling an entry from the vessel dashboard; RefreshStartParameter clears it
        /// after the first list load.
        /// </summary>
        public bool IsFromDashboard
        {
            get { return _isFromDashboard; }
            set { Set(() => IsFromDashboard, ref _isFromDashboard, value); }
        }


        private HotelDefectManagerSideFilterViewModel _defectsFilterView;

        public HotelDefectManagerSideFilterViewModel DefectsFilterView
        {
            get { return _defectsFilterView; }
            set
            {
                Set(() => DefectsFilterView, ref _defectsFilterView, value);
            }
        }


        private MenuItem _actionGroup;
        public MenuItem ActionGroup
        {
            get
            {
                // Built on first read and then reused for the life of the view model.
                return _actionGroup ?? (_actionGroup = CreateActionGroup());
            }
        }

        private MenuItem _reportsGroup;

        public MenuItem ReportsGroup
        {
            // Built on first read and cached; Cleanup disposes and clears it.
            get { return _reportsGroup ?? (_reportsGroup = CreateReportGroup()); }
        }

        private SpecialisedObservableCollection<HotelDefectWorkOrderStatisticViewModel> _headerStatistics;

        public SpecialisedObservableCollection<HotelDefectWorkOrderStatisticViewModel> HeaderStatistics
        {
            get { return _headerStatistics; }
            set { Set(() => HeaderStatistics, ref _headerStatistics, value); }
        }

        private UserMenuItem _selectedVessel;

        /// <summary>
        /// The vessel in view: its Identifier drives every load, and its DisplayText feeds the
        /// position placeholder and the work-order query.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        private bool _isSystemAreaTreeOpen = true;

        public bool IsSystemAreaTreeOpen
        {
            get { return _isSystemAreaTreeOpen; }
            set { Set(() => IsSystemAreaTreeOpen, ref _isSystemAreaTreeOpen, value); }
        }
        private List<SystemAreaHierarchyResponseViewModel> _systemAreaHierarchyList;

        public List<SystemAreaHierarchyResponseViewModel> SystemAreaHierarchyList
        {
            get { return _systemAreaHierarchyList; }
            set { Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value); }
        }

        private bool _isAssignedToMe;

        public bool IsAssignedToMe
        {
            get { return _isAssignedToMe; }
            set { Set(() => IsAssignedToMe, ref _isAssignedToMe, value); }
        }



        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private HotelDefectWorkOrderCollectionViewModel _defectWorkOrders;

        public HotelDefectWorkOrderCollectionViewModel DefectWorkOrders
        {
            get { return _defectWorkOrders; }
            set { Set(() => DefectWorkOrders, ref _defectWorkOrders, value); }
        }

        private VesselPostionViewModel _vesselNextPosition;

        public VesselPostionViewModel VesselNextPosition
        {
            get { return _vesselNextPosition; }
            set
            {
                // Set returns true only when the value changed, and only then does the dependent
                // RemainingDaysStatus text need a change notification.
                if (Set(() => VesselNextPosition, ref _vesselNextPosition, value))
                {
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
                    // Zero or negative days reads Arrived; 1 gives "1 Day to go"; 3 gives "3 Days
                    // to go".
                    return VesselNextPosition.Entity.RemainingDaysforArrival <= 0 ? "Arrived"
                        : VesselNextPosition.Entity.RemainingDaysforArrival == 1 ? String.Format("{0} Day to go", VesselNextPosition.Entity.RemainingDaysforArrival)
                        : String.Format("{0} Days to go", VesselNextPosition.Entity.RemainingDaysforArrival);
                }
                // Empty while no position is loaded, which includes the time during which
                // GetVesselPosition has cleared the old one.
                return "";

            }

        }

        /// <summary>
        /// Breadcrumb for the selected node, in descending Index order; null when the service
        /// returned nothing or the request was cancelled.
        /// </summary>
        public List<ComponentHierarchyResponseViewModel> ComponentAreaHierarchyList
        {
            get { return _componentAreaHierarchyList; }
            set { Set(() => ComponentAreaHierarchyList, ref _componentAreaHierarchyList, value); }
        }

        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;

        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }
            set
            {
                // A changed node is copied into the work-order query first, and then its children
                // and the list are reloaded; the task of GetChildComponents is not awaited, so the
                // setter returns before that load ends.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    SetCategoryComponent();
                    GetChildComponents();
                }
            }
        }

        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get { return _categoryComponent; }
            set { Set(() => CategoryComponent, ref _categoryComponent, value); }
        }

        private List<ComponentHierarchyResponseViewModel> _componentAreaHierarchyList;


        private HotelDefectWorkOrderDetailsViewModel _defectWorkOrderDetail;

        public HotelDefectWorkOrderDetailsViewModel DefectWorkOrderDetail
        {
            get { return _defectWorkOrderDetail; }
            set { Set(() => DefectWorkOrderDetail, ref _defectWorkOrderDetail, value); }
        }


        private bool _isShowDetails;

        public bool IsShowDetails
        {
            get { return _isShowDetails; }
            set { Set(() => IsShowDetails, ref _isShowDetails, value); }
        }

        private HotelDefectTaskListViewModel _defectTaskLists;

        public HotelDefectTaskListViewModel DefectTaskLists
        {
            get { return _defectTaskLists; }
            set { Set(() => DefectTaskLists, ref _defectTaskLists, value); }
        }

        /// <summary>
        /// Number of defects created since the last list load, set by the poll; LoadView reloads
        /// when it is above zero.
        /// </summary>
        private int _newDefectCount;

        public int NewDefectCount
        {
            get { return _newDefectCount; }
            set { Set(() => NewDefectCount, ref _newDefectCount, value); }
        }
        #endregion

        /// <summary>
        /// Registers three message handlers keyed by this view model's ID, so only senders that use
        /// the same token reach it; Cleanup unregisters the same three. In design mode it fills in
        /// sample data instead of calling services.
        /// </summary>
        public HotelDefectHeadOfDepartmentViewModel()
            : base("HOD Overview", "HOD Overview", new ResourceIcon(Constant.MasterGeometry))
        {
            // A component message from the tree opens the add-defect navigation for that
            // component.
            Messenger.Default.Register<HDMComponentDetailResponseViewModel>(this, ID, OpenAddDefectDialog);
            // A string message carries a work-order id to select after the list reloads; a bool
            // message reloads only when it is true.
            Messenger.Default.Register<string>(this, ID, RefreshDefectList);
#pragma warning disable CS0618 // Type or member is obsolete
            Messenger.Default.Register<bool>(this, ID, RefreshDefectList);

            if (IsInDesignMode)
            {
                INavigationContext navigationContext = Default.NavigationContext.DesignContext();
                VesselNextPosition = new VesselPostionViewModel(new VesselPosition { FromPort = "Singapore OPL", CountryName = "Singapore", RemainingDaysforArrival = 3, DateOfArrival = DateTime.Now, Status = "ACT" }, navigationContext);
                IsSystemAreaTreeOpen = false;
                DefectWorkOrders = new HotelDefectWorkOrderCollectionViewModel();
                IsAssignedToMe = true;

                SystemAreaHierarchyList = new List<SystemAreaHierarchyResponseViewModel>
                {
                    new SystemAreaHierarchyResponseViewModel(new SystemAreaHierarchyResponse{SystemArea="Main Propulsion"},navigationContext),
                    new SystemAreaHierarchyResponseViewModel(new SystemAreaHierarchyResponse{SystemArea="Main Engine"},navigationContext)
                };
            }
#pragma warning restore CS0618 // Type or member is obsolete
        }

        #region Overrides
        protected override void Initialise()
        {
            // Fifteen-minute poll for new defects; the timer is not started here, because
            // ResetTimer starts it after the first list load.
            _timer = new DispatcherTimer { Interval = TimeSpan.FromMinutes(15) };
            _timer.Tick += DispatcherTimer_Tick;

            base.Initialise();
        }

        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            GetNewlyCreatedDefectCount();
        }
        /// <summary>
        /// Re-evaluates can-execute for the commands that depend on the grid, the selection or the
        /// vessel. Only commands that already exist are touched, but reading
        /// NavigateToMaintenanceHistoryCommand creates that one, so its check always passes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_exportCommand != null)
            {
                _exportCommand.RaiseCanExecuteChanged();
            }

            if (_printHotelDefectManagerDetailsReportCommand != null)
            {
                _printHotelDefectManagerDetailsReportCommand.RaiseCanExecuteChanged();
            }

            if (NavigateToMaintenanceHistoryCommand != null)
            {
                NavigateToMaintenanceHistoryCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region All Methods

        /// <summary>
        /// Order matters: the parameters set SelectedVessel and IsFromDashboard, which
        /// InitialiseDefectFilter reads; the user lookup must finish before the list query copies
        /// its UsrId; and the filter's selected vessel is defaulted so a later Apply sees the same
        /// vessel.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            // Lets SelectDefaultSystemArea pick a default node again during this refresh.
            isVesselChanged = false;
            InitialiseDefectFilter();

            if (IsVesselView)
            {
                await GetCurrentUser();
            }

            if (DefectsFilterView != null && (DefectsFilterView.SelectedMenuItem == null))
            {
                DefectsFilterView.SelectedMenuItem = SelectedVessel;
            }

            // Every full refresh checks for components whose counters have not been updated.
            _checkComponentCounters = true;

            await GetVesselDefectsAsync();
            IsAssignedToMe = true;
        }


        #region Excel Export
        private bool CanExport()
        {
            // Export needs the grid registered through the attached property and at least one work
            // order.
            return dataGrid != null && DefectWorkOrders != null && DefectWorkOrders.Any();
        }

        private void ExportDefectList()
        {
            // The thread culture is switched to the grid's language for the export and restored
            // afterwards, on both the saved and the cancelled path.
            SetCulture();
            IWorkbookFormatProvider exportProvider = new XlsxFormatProvider();

            // The default name joins the short date, with slashes and backslashes turned into
            // dashes, to the unpadded hour, minute and second, so 9:05:07 gives 9-5-7. The filter
            // offers the first extension that the XLSX provider reports.
            var sfd = new System.Windows.Forms.SaveFileDialog
            {
                FileName = string.Format("HMM_ HOD Overview_{0} {1}-{2}-{3}",
                DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second),
                Filter = string.Format("{0} Excel Files|{1}", null, "*" + exportProvider.SupportedExtensions.First())
            };

            // Any result other than Cancel writes the workbook built from the registered grid to
            // the chosen stream.
            if (sfd.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
            {
                using (Stream output = sfd.OpenFile())
                {
                    Workbook workbook = CreateWorkbook(dataGrid);
                    exportProvider.Export(workbook, output);
                }
            }
            else
            {
                // Clearing the name on cancel is what suppresses the success alert and the opening
                // of a file below.
                sfd.FileName = string.Empty;
            }

            RestoreCulture();

            if (sfd != null && !string.IsNullOrEmpty(sfd.FileName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Data exported succesfully");
                // Opens the saved workbook with the program the shell associates with its
                // extension.
                System.Diagnostics.Process.Start(sfd.FileName);
            }
        }

        /// <summary>
        /// Builds one sheet: image header, column widths and formats, the summary block in rows 4
        /// to 8, the header in row 9 and one data row per grid item from row 10. Header and data
        /// cells shift right by one column per group descriptor.
        /// </summary>
        private Workbook CreateWorkbook(RadGridView grid)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = null;

            worksheet = workbook.Worksheets.Add();

            // Undo history is switched off so that the bulk writes below are not recorded.
            workbook.History.IsEnabled = false;

            // Only visible bound columns are exported, in on-screen display order, and the column
            // named GridViewDataColumnSpecifics is left out; the same list drives widths, formats,
            // headers and cell values, so their indexes line up.
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().Where(c => c.IsVisible && c.Name != "GridViewDataColumnSpecifics").OrderBy(c => c.DisplayIndex).ToList();

            worksheet = worksheet.AddImageHeader(columns.Count);
            // The header row and the data rows are offset by the number of group descriptors. The
            // column widths are not: SetWidthOfColumns sizes from column 0.
            worksheet = worksheet.SetWidthOfColumns(grid.GroupDescriptors.Count, columns);
            worksheet = worksheet.SetFormatForColumn(columns);

            worksheet.Name = "HMM_HOD_Overview";

            // The summary block is written after the widths and formats and before the grid rows.
            worksheet = SetSummaryWorksheetData(workbook, worksheet);

            int startRowIndex = 0;
            // Without column headers, row 9 stays empty and the data still begins at row 10.
            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                startRowIndex = 1;
            }

            AddDataRows(workbook, worksheet, startRowIndex, grid.GroupDescriptors.Count, grid.Items, columns);


            return workbook;
        }

        /// <summary>
        /// Fills rows 4 to 8 with the title, vessel name, IMO number, vessel type and filter
        /// period; row heights are given in points and converted to pixels.
        /// </summary>
        private Worksheet SetSummaryWorksheetData(Workbook workbook, Worksheet summaryWorksheet)
        {
            // Example: 20.75 points becomes about 27.67 pixels, and 15 points becomes 20 pixels.
            summaryWorksheet.Rows[4].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            summaryWorksheet.Rows[5].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            summaryWorksheet.Rows[6].SetHeight(new RowHeight(PointToPixelConverter(15), true));
            summaryWorksheet.Rows[7].SetHeight(new RowHeight(PointToPixelConverter(15.75), true));
            #region Title            
            summaryWorksheet.Cells[4, 0, 4, 2].Merge();
            summaryWorksheet.Cells[4, 0, 4, 2].SetIsBold(true);
            summaryWorksheet.Cells[4, 0, 4, 2].SetFontSize(PointToPixelConverter(11));
            // The title carries the work-order count, so 42 loaded orders read as "Hotel Defect
            // Manager - HOD Overview (42)". DefectWorkOrders must be non-null here, which the
            // export command's CanExport check requires.
            summaryWorksheet.Cells[4, 0, 4, 2].SetValue("Hotel Defect Manager - HOD Overview (" + DefectWorkOrders.ItemsCount.ToString() + ")");
            summaryWorksheet.Cells[4, 0, 4, 2].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[4, 0, 4, 2].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            summaryWorksheet.Cells[4, 3].SetIsBold(true);
            summaryWorksheet.Cells[4, 3].SetFontSize(PointToPixelConverter(10));
            summaryWorksheet.Cells[4, 3].SetValue("Vessel Name");
            summaryWorksheet.Cells[4, 3].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[4, 3].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            summaryWorksheet.Cells[4, 4, 4, 12].Merge();
            summaryWorksheet.Cells[4, 4, 4, 12].SetFontSize(PointToPixelConverter(10));
            // Each vessel field passes null when the header detail or its vessel record has not
            // loaded.
            summaryWorksheet.Cells[4, 4, 4, 12].SetValue(VesselHeaderDetail == null || VesselHeaderDetail.VesselDetail == null ? null : VesselHeaderDetail.VesselDetail.Name);
            summaryWorksheet.Cells[4, 4, 4, 12].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[4, 4, 4, 12].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            // The fourth CellBorders argument is the bottom edge, so rows 4 and 6 get a bottom
            // line across columns 0 to 12 drawn with borderBlack.
            summaryWorksheet.Cells[4, 0, 4, 12].SetBorders(new CellBorders(null, null, null, borderBlack, null, null, null, null));

            summaryWorksheet.Cells[6, 0, 6, 12].SetBorders(new CellBorders(null, null, null, borderBlack, null, null, null, null));
            #endregion

            #region Hotel Defect Manager DD Header
            summaryWorksheet.Cells[5, 0].SetIsBold(true);
            summaryWorksheet.Cells[5, 0].SetFontSize(PointToPixelConverter(10));
            summaryWorksheet.Cells[5, 0].SetValue("IMO Number");
            summaryWorksheet.Cells[5, 0].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[5, 0].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            summaryWorksheet.Cells[5, 1].SetFontSize(PointToPixelConverter(10));
            summaryWorksheet.Cells[5, 1].SetValue(VesselHeaderDetail == null || VesselHeaderDetail.VesselDetail == null ? null : VesselHeaderDetail.VesselDetail.Imo);
            // Format "0" shows the IMO as a whole number without separators or decimals.
            summaryWorksheet.Cells[5, 1].SetFormat(new CellValueFormat("0"));
            summaryWorksheet.Cells[5, 1].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[5, 1].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            summaryWorksheet.Cells[5, 3].SetIsBold(true);
            summaryWorksheet.Cells[5, 3].SetFontSize(PointToPixelConverter(10));
            summaryWorksheet.Cells[5, 3].SetValue("Vessel Type");
            summaryWorksheet.Cells[5, 3].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[5, 3].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            summaryWorksheet.Cells[5, 4, 5, 12].Merge();
            summaryWorksheet.Cells[5, 4, 5, 12].SetFontSize(PointToPixelConverter(10));
            summaryWorksheet.Cells[5, 4, 5, 12].SetValue(VesselHeaderDetail == null || VesselHeaderDetail.VesselDetail == null ? null : VesselHeaderDetail.VesselDetail.Type);
            summaryWorksheet.Cells[5, 4, 5, 12].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[5, 4, 5, 12].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            summaryWorksheet.Cells[6, 0].SetIsBold(true);
            summaryWorksheet.Cells[6, 0].SetFontSize(PointToPixelConverter(10));
            summaryWorksheet.Cells[6, 0].SetValue("Period");
            summaryWorksheet.Cells[6, 0].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[6, 0].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            summaryWorksheet.Cells[6, 1, 6, 2].SetFontSize(PointToPixelConverter(10));
            summaryWorksheet.Cells[6, 1, 6, 2].Merge();
            // The period is written only when both filter dates are set; otherwise the merged cell
            // stays empty.
            if (DefectsFilterView != null && DefectsFilterView.Filter != null)
            {
                if (DefectsFilterView.Filter.StartDate.HasValue && DefectsFilterView.Filter.EndDate.HasValue)
                {
                    summaryWorksheet.Cells[6, 1, 6, 2].SetValue(DefectsFilterView.Filter.StartDate.Value.ToShortDateString() + " To " + DefectsFilterView.Filter.EndDate.Value.ToShortDateString());
                }
            }
            summaryWorksheet.Cells[6, 1, 6, 2].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[6, 1, 6, 2].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            #endregion
            // Row 8 is a spacer between the summary and the header row.
            summaryWorksheet.Rows[8].SetHeight(new RowHeight(PointToPixelConverter(22.50), true));
            return summaryWorksheet;
        }

        /// <summary>
        /// Writes one uppercased caption per exported column into row 9, starting after any group
        /// descriptor columns, and applies a shared header style to each caption.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            int startColumnIndex = numberOfGroupDescriptors;
            worksheet.Rows[9].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));

            #region data
            // The named style is added to the workbook once, and each header cell refers to it by
            // name.
            CellStyle style = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            style = style.SetGridHeaderRowStyle();
            string previousGroup = Convert.ToString(columns[0].ColumnGroupName) ?? string.Empty;

            for (int i = 0; i < columns.Count; i++)
            {
                // Header text comes from a TextBlock header, from the first TextBlock inside a
                // Grid header, or else from the header's ToString, tried in that order.
                if (columns[i].Header is System.Windows.Controls.TextBlock)
                {
                    worksheet.Cells[9, startColumnIndex + i].SetValue(((System.Windows.Controls.TextBlock)columns[i].Header).Text.ToUpper());
                }
                else if (columns[i].Header is System.Windows.Controls.Grid)
                {
                    System.Windows.Controls.Grid g = columns[i].Header as System.Windows.Controls.Grid;
                    worksheet.Cells[9, startColumnIndex + i].SetValue(g.FindChildByType<System.Windows.Controls.TextBlock>().Text.ToUpper());
                }
                else
                {
                    worksheet.Cells[9, startColumnIndex + i].SetValue((columns[i].Header).ToString().ToUpper());
                }
                worksheet.Cells[9, startColumnIndex + i].SetStyleName("GridHeaderRowStyle");
            }
            #endregion
        }

        /// <summary>
        /// Divides by 0.75 because one pixel at 96 DPI is three quarters of a point; for example,
        /// 30.75 points becomes 41 pixels.
        /// </summary>
        private double PointToPixelConverter(double point)
        {
            return point / 0.75;
        }

        /// <summary>
        /// Writes each item's column values into rows 10 onward, one row per item in grid order,
        /// shifted right by startColumnIndex; every cell gets a wrapping data style.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            #region data
            // The data style is created once per workbook and switched to wrap text inside a
            // BeginUpdate/EndUpdate pair, so the change is applied as one update.
            CellStyle wrapStyle = workbook.Styles.Add("GridWrapDataRowStyle", CellStyleCategory.Custom, true);
            wrapStyle = wrapStyle.SetGridDataRowStyle();
            wrapStyle.BeginUpdate();

            wrapStyle.IsWrapped = true;
            wrapStyle.EndUpdate();


            for (int i = 0; i < items.Count; i++)
            {
                // The row index is i + 10 because row 9 holds the column headers and the rows
                // above it hold the summary.
                worksheet.Rows[i + 10].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                for (int j = 0; j < columns.Count; j++)
                {
                    object value = columns[j].GetValueForItem(items[i]);

                    int row = i + 10;
                    int column = startColumnIndex + j;

                    double result = 0;

                    // A boxed DateTime matches DateTime?, so dates stay date cells; a null value
                    // matches neither test above the text branch and ends up there.
                    if (value is DateTime?)
                    {
                        worksheet.Cells[row, column].SetValue((DateTime)value);
                    }
                    else if (double.TryParse(Convert.ToString(value), out result))
                    {
                        worksheet.Cells[row, column].SetValue(result);
                    }
                    else
                    {
                        worksheet.Cells[row, column].SetValue(Convert.ToString(value) ?? string.Empty);
                    }

                    worksheet.Cells[row, column].SetStyleName("GridWrapDataRowStyle");
                }
            }
            #endregion

        }

        /// <summary>
        /// Switches the thread culture only when the grid respects its localization language and
        /// that culture's name differs from the current one, ignoring case; the previous culture is
        /// stored for RestoreCulture.
        /// </summary>
        private void SetCulture()
        {
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                var gridCulture = dataGrid.Language.GetSpecificCulture();

                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, gridCulture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = gridCulture;
                }
            }
        }
        private void RestoreCulture()
        {
            // Restores only when SetCulture actually switched, and clears the stored culture so a
            // second call does nothing.
            if (cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = cultureToRestore;
                cultureToRestore = null;
            }
        }
        #endregion


        /// <summary>
        /// Opens the work-done editor only for defects that have a ReferenceHdwId, passing the
        /// selected vessel, the defect's PtrId and that reference.
        /// </summary>
        private void NavigateToViewWODetails(HotelDefectWorkBasketResponseViewModel defect)
        {
            if (defect != null && !string.IsNullOrWhiteSpace(defect.ReferenceHdwId))
            {
                VMService.ModuleNavigationService.HotelDefectManager.NavigateEditReportWorkDone(NavigationContext, ID, SelectedVessel.Identifier, defect.PtrId, defect.ReferenceHdwId, true);
            }
        }

        /// <summary>
        /// In vessel view the vessel comes from the module's current vessel details; otherwise it
        /// comes from the UserMenuItemParam entry, which the indexer requires to be present
        /// whenever parameters are given.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            _parameters = parameter as Dictionary<string, object>;
            if (IsVesselView)
            {
                if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    SelectedVessel = new UserMenuItem { Identifier = VMService.ModuleService.VesselDetails.VesselId, UserMenuItemType = UserMenuItemType.Vessel };
                }

            }

            if (_parameters != null)
            {
                if (!IsVesselView)
                {
                    SelectedVessel = _parameters["UserMenuItemParam"] as UserMenuItem;
                    if (SelectedVessel != null)
                    {
                        // Storing the id here makes the later comparison in GetVesselDefectsAsync
                        // treat this vessel as already loaded.
                        _vesselId = SelectedVessel.Identifier;
                    }
                }
                // A missing IsFromVesselDashboard key means false, and a missing or mistyped
                // SharedObject gives a null filter.
                IsFromDashboard = _parameters.ContainsKey("IsFromVesselDashboard") ? Convert.ToBoolean(_parameters["IsFromVesselDashboard"]) : false;
                _filter = _parameters.ContainsKey("SharedObject") ? _parameters["SharedObject"] as HotelDefectManagerStartParameter : null;
            }
        }

        /// <summary>
        /// Builds a fresh side filter on every refresh: the dashboard's start parameter when coming
        /// from the dashboard, and otherwise a range from midnight today to 30 days later with all
        /// defects shown. The filter's apply action reloads through GetVesselDefects.
        /// </summary>
        private void InitialiseDefectFilter()
        {
            //_filter contains start parameter if from vessel dashboard
            HotelDefectManagerStartParameter filter = new HotelDefectManagerStartParameter();
            if (IsFromDashboard && _filter != null)
            {
                filter = _filter;
            }
            else
            {
                // Only the date part of now is kept, so the range starts at midnight and EndDate
                // falls exactly 30 days after that midnight.
                filter.StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                filter.EndDate = filter.StartDate.Value.AddDays(30);
                filter.ShowAllDefects = true;
            }
            DefectsFilterView = new HotelDefectManagerSideFilterViewModel(NavigationContext, filter, true);
            DefectsFilterView.ApplyFilterAction = () => GetVesselDefects();
        }


        /// <summary>
        /// Opens the add/edit defect navigation for the component sent by message, with an empty
        /// start parameter and the currently loaded vessel id.
        /// </summary>
        private void OpenAddDefectDialog(HDMComponentDetailResponseViewModel selectedComponent)
        {
            VMService.ModuleNavigationService.HotelDefectManager.NavigateAddEditHotelDefectNavigationView(NavigationContext, _vesselId, selectedComponent, ID, new HotelDefectManagerStartParameter(), false, false);
        }


        private MenuItem CreateActionGroup()
        {
            MenuItem group = new MenuItem();

            // Refresh button bound to RefreshCommand, which forces a counter check before
            // reloading.
            group.Items.Add(new MenuItem(Constant.Refresh, Constant.Refresh, Constant.RefreshGeometry, RefreshCommand) { DisplaySize = DisplaySize.Large });
            return group;
        }

        private MenuItem CreateReportGroup()
        {
            MenuItem group = new MenuItem();

            // A single report entry, enabled by CanPrintHotelDefectManagerDetailsReport once at
            // least one work order is selected.
            MenuItemDropDownButton reports = new MenuItemDropDownButton("Hotel Defect Manager", "PrintGeometry",
                new MenuItem("Individual Hotel Defect", "Individual Hotel Defect", null, PrintHotelDefectManagerDetailsReportCommand))
            {
                DisplaySize = DisplaySize.Large
            };

            group.Items.Add(reports);

            return group;
        }

        /// <summary>
        /// Reloads the tree children and breadcrumb of the selected node first and only then the
        /// work orders, so the list query sees the node's updated hierarchy.
        /// </summary>
        private async Task GetChildComponents()
        {
            if (SelectedCategoryComponent != null)
            {
                await GetChildComponentsAsync();
                await GetDefectWorkOrders();
            }
        }

        private async Task GetChildComponentsAsync()
        {
            // Uses the token of the load in progress rather than creating a new one.
            CancellationToken token = GetCurrentCancellationToken();
            if (SelectedVessel != null && SelectedCategoryComponent != null)
            {
                AddIsBusy();
                try
                {
                    // Child nodes and breadcrumb load in parallel; cancellation of either is
                    // swallowed, and the busy count is always released.
                    await Task.WhenAll(
                        SelectedCategoryComponent.RefreshHDMComponentSystemAreaTree(SelectedVessel.Identifier, token, useTreeWithComponentHierarchy: _useTreeWithComponentHierarchy),
                        GetComponentAreaHierarcyPath(token)
                        );

                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        private void SetCategoryComponent()
        {
            // Copies the selected node into the work-order query: CategoryId becomes SystemAreaId
            // (blank becomes null) and SyaId becomes TopSystemAreaId. ParentComponentId, when
            // present, replaces ComponentId, so a node with ComponentId C2 and parent C1 queries
            // C1.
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
        /// Builds the breadcrumb for the selected node. Callers reach it only with a node selected,
        /// and the final branch reads the node's SyaId without a null check.
        /// </summary>
        private async Task GetComponentAreaHierarcyPath(CancellationToken cancelToken)
        {
            _componentHierarchy = null;
            // A node with a component id is looked up by that component alone; otherwise the
            // lookup uses its category together with its parent component.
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
            // Nodes without a SyaId get their breadcrumb from the service; nodes with one get a
            // single-entry breadcrumb built locally from the node's name and SyaId.
            if (SelectedCategoryComponent != null && string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId))
            {
                try
                {
                    // No request is made when both ids are blank, which leaves _componentHierarchy
                    // null and the breadcrumb cleared.
                    if (!string.IsNullOrWhiteSpace(_selectedSystemAreaId) || !string.IsNullOrWhiteSpace(_selectedComponentId))
                    {
                        ComponentCategoryTreeRequest treeRequest = new ComponentCategoryTreeRequest()
                        {
                            CategoryId = _selectedSystemAreaId,
                            ComponentId = _selectedComponentId,
                            VesselId = _vesselId,
                            FunctionalArea = SystemAreaFunctionalType.Hull
                        };
                        // The request is fixed to the Hull functional area and uses the currently
                        // loaded vessel id.
                        _componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentBreadcrumb(treeRequest, cancelToken);
                    }
                }
                catch (OperationCanceledException) { }

                if (_componentHierarchy != null && _componentHierarchy.Any())
                {
                    if (_defectWorkOrders != null)
                    {
                        // The raw hierarchy is also given to the work-order collection when that
                        // collection exists.
                        _defectWorkOrders.ComponentHierarchy = _componentHierarchy;
                    }
                    ComponentAreaHierarchyList = _componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)).ToList();
                    // Entries are shown in descending Index order, so an entry with Index 3 comes
                    // before one with Index 1.
                    ComponentAreaHierarchyList = ComponentAreaHierarchyList.OrderByDescending(x => x.Index).ToList();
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
                    ComponentAreaHierarchyList = new List<ComponentHierarchyResponseViewModel>
                    {
                        new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse{Name = SelectedCategoryComponent.Name, TopSystemAreaId = SelectedCategoryComponent.SyaId}, NavigationContext)
                    };
                }
            }
        }

        /// <summary>
        /// Clears the old position first so the view empties while loading, then keeps the entry
        /// with the earliest DateOfArrival among the vessel's current positions.
        /// </summary>
        private async Task GetVesselPosition(CancellationToken cancelToken)
        {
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
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselPositions = await VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new string[] { _vesselId }, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (vesselPositions != null && vesselPositions.Any())
                nextPosition = vesselPositions.OrderBy(x => x.DateOfArrival).FirstOrDefault();

            // A position view model is built only when the vessel has both an id and display text;
            // if no position was found, it falls back to one built from the vessel id and name.
            // GetVesselHeaderDetail fills DisplayText in parallel, so it may still be blank here,
            // and then VesselNextPosition stays null.
            if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier) && !string.IsNullOrWhiteSpace(SelectedVessel.DisplayText))
                VesselNextPosition = nextPosition != null ? new VesselPostionViewModel(nextPosition, NavigationContext) : new VesselPostionViewModel(NavigationContext, SelectedVessel.Identifier, SelectedVessel.DisplayText);
        }

        /// <summary>
        /// Runs on every selection change in the list. The details panel shows only when exactly
        /// one work order is selected, and that selection is broadcast with this navigation
        /// context's ID as the token.
        /// </summary>
        private void OnSelectedItemChanged()
        {
            if (DefectWorkOrderDetail == null)
            {
                // Created on first use here; GetDefectWorkOrders also replaces it on every load.
                DefectWorkOrderDetail = new HotelDefectWorkOrderDetailsViewModel(NavigationContext, false, SelectedVessel.Identifier, false);
            }

            if (DefectWorkOrders != null && DefectWorkOrders.SelectedItems != null && DefectWorkOrders.SelectedItems.Count == 1 && DefectWorkOrders.SelectedItem != null)
            {
                IsShowDetails = true;
                Messenger.Default.Send(new SelectionMessage<HotelDefectWorkBasketResponseViewModel>(DefectWorkOrders.SelectedItem, NavigationContext != null ? NavigationContext.ID : null, null));
            }
            else
            {
                IsShowDetails = false;
                DefectWorkOrderDetail.IsVisible = false;
            }
            // The selection drives the can-execute state of the export and print commands.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Tears down the old statistics before fetching, so the header empties during the load;
        /// they are replaced only when the service returns at least one entry.
        /// </summary>
        private async Task GetHeaderStatistics(CancellationToken token)
        {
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
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    statisticsList = await VMService.DataService.VesselHDMService.GetHDMStatistics(_vesselId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (statisticsList != null && statisticsList.Any())
            {
                HeaderStatistics = new SpecialisedObservableCollection<HotelDefectWorkOrderStatisticViewModel>(NavigationContext, statisticsList.Select(x => new HotelDefectWorkOrderStatisticViewModel(x, NavigationContext, false)));
            }
        }

        /// <summary>
        /// Reuses the header view model across vessels and points it at _vesselId before
        /// refreshing; _vesselId must already hold the new vessel, which GetVesselDefectsAsync sets
        /// before the parallel loads.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            // Fills a blank vessel display name from the loaded vessel record; the position and
            // the work-order query read that name later.
            if (SelectedVessel != null && string.IsNullOrWhiteSpace(SelectedVessel.DisplayText))
            {
                SelectedVessel.DisplayText = VesselHeaderDetail == null || VesselHeaderDetail.VesselDetail == null ? null : VesselHeaderDetail.VesselDetail.Name;
            }
            RemoveIsBusy();

        }

        /// <summary>
        /// Apply action of the side filter. It acts only when a vessel is chosen in the filter,
        /// closes the vessel list and asks for a counter check only when the chosen vessel differs
        /// from the current one; the load task is not awaited.
        /// </summary>
        private void GetVesselDefects()
        {
            if (DefectsFilterView != null && DefectsFilterView.SelectedMenuItem != null && (DefectsFilterView.SelectedMenuItem.UserMenuItemType == UserMenuItemType.Vessel))
            {
                DefectsFilterView.IsVesselsOpen = false;
                _checkComponentCounters = SelectedVessel == null || SelectedVessel.Identifier != DefectsFilterView.SelectedMenuItem.Identifier;
                SelectedVessel = DefectsFilterView.SelectedMenuItem;
                isVesselChanged = false;
                GetVesselDefectsAsync();
            }

        }

        /// <summary>
        /// Queries once per flagged load for components whose counters have not been updated; if
        /// any are returned, the counters dialog opens, and the outcome is kept in
        /// _isComponentCounterUpdated.
        /// </summary>
        private async Task CheckIfComponentCounterUpdated(CancellationToken cancelToken)
        {
            if (_checkComponentCounters)
            {
                // SelectedVessel must be non-null here; GetVesselDefectsAsync checks it before
                // calling, and RefreshListingAsync relies on a vessel already being loaded.
                NonUpdatedCounterComponentRequest request = new NonUpdatedCounterComponentRequest { VesselId = SelectedVessel.Identifier, IsFromHotelMaintenance = true };

                AddIsBusy();
                List<NonUpdatedCounterComponentResponse> componentList = null;
                try
                {
                    componentList = await VMService.DataService.VesselServiceCoreAPI.GetNonUpdatedCounterComponent(request, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                if (componentList != null && componentList.Any())
                {
                    VMService.ModuleNavigationService.HotelDefectManager.NavigateCommonCounterNotUpdatedDialog(NavigationContext, componentList);
                    _isComponentCounterUpdated = false;
                }
                else
                {
                    _isComponentCounterUpdated = true;
                }
            }

            // The details view model is set to true whatever the check returned.
            if (DefectWorkOrderDetail != null)
            {
                DefectWorkOrderDetail.IsComponentCounterUpdated = true;
            }
            // Clearing the flag makes later reloads skip the query until RefreshAsync,
            // RefreshListing or a vessel change sets it again.
            _checkComponentCounters = false;
        }

        /// <summary>
        /// Reads the Priority and Status multi-selections from the side filter into HdaId lists;
        /// each checked item must be a MenuItemCheckbox of HotelDefectAttributeDetail for the cast
        /// to succeed.
        /// </summary>
        private void SetAdditionalFilters()
        {
            _priorities = null;
            _statuses = null;

            MenuItemMultiSelection priority = (MenuItemMultiSelection)(DefectsFilterView.Filters.FirstOrDefault(x => (x is MenuItemMultiSelection) && ((MenuItemMultiSelection)x).Label == Constant.PriorityFilterName));
            if (priority != null && priority.Items != null && priority.Items.Any())
            {
                // Priorities restrict the query only when some, but not all, are checked: 2 of 5
                // checked gives a list of two ids, while 5 of 5 leaves _priorities null.
                if (priority.Items.Count != priority.Items.Where(x => x.IsChecked).Count())
                {
                    _priorities = priority.Items.Where(x => x.IsChecked == true).Select(y => ((MenuItemCheckbox<HotelDefectAttributeDetail>)y).Entity.HdaId).ToList();
                }
            }

            MenuItemMultiSelection status = (MenuItemMultiSelection)(DefectsFilterView.Filters.FirstOrDefault(x => (x is MenuItemMultiSelection) && ((MenuItemMultiSelection)x).Label == Constant.StatusFilterName));
            if (status != null && status.Items != null && status.Items.Any())
            {
                // Statuses are always taken as the checked list, so all checked gives every id and
                // none checked gives an empty list.
                _statuses = status.Items.Where(x => x.IsChecked == true).Select(y => ((MenuItemCheckbox<HotelDefectAttributeDetail>)y).Entity.HdaId).ToList();
            }
        }
        /// <summary>
        /// Central load: it replaces the shared cancellation token, runs the counter check, and
        /// then either reloads everything for a new vessel or a dashboard entry, or reloads only
        /// the work orders.
        /// </summary>
        private async Task GetVesselDefectsAsync()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            if (SelectedVessel != null)
            {
                await CheckIfComponentCounterUpdated(token);
                if ((!SelectedVessel.Identifier.Equals(_vesselId)) || IsFromDashboard)
                {
                    // The id is stored before the parallel loads because they all read _vesselId.
                    _vesselId = SelectedVessel.Identifier;
                    // Position, header detail, tree switch and statistics load in parallel; the
                    // tree has to wait for them because it needs the vessel name and the tree
                    // switch.
                    await Task.WhenAll(
                        GetVesselPosition(token),
                        GetVesselHeaderDetail(),
                        CheckNewSystemAreaComponentTreeApplicable(token),
                        GetHeaderStatistics(token)
                        );
                    // The work orders are not loaded directly on this path: selecting the first
                    // child node in InitialiseCategoryComponent triggers the setter, which loads
                    // them. If the root has no children, no list load happens here.
                    await InitialiseCategoryComponent();
                    InitialiseHotelDefectTaskListView();
                }
                else
                {
                    await GetDefectWorkOrders();
                }
            }
            else
            {
                // With no vessel chosen, the filter's vessel list is opened so the user can pick
                // one.
                DefectsFilterView.IsVesselsOpen = true;
            }
        }

        /// <summary>
        /// Replaces the tree with a single root named after the vessel that makes no API call
        /// itself, loads its children and then selects the first child.
        /// </summary>
        private async Task InitialiseCategoryComponent()
        {

            ComponentCategoryTreeResponseViewModel categoryComponent = new ComponentCategoryTreeResponseViewModel(
                new ComponentCategoryTreeResponse() { Name = VesselHeaderDetail == null || VesselHeaderDetail.VesselDetail == null ? null : VesselHeaderDetail.VesselDetail.Name, HasChild = true },
                NavigationContext,
                new ComponentCategoryTreeParameters() { FunctionalAreaType = SystemAreaFunctionalType.Hull }
                , shouldAccessApi: false);

            if (CategoryComponent == null)
            {
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
            }
            CategoryComponent.Cleanup();
            CategoryComponent.Add(categoryComponent);

            // The root is assigned to the backing field so the setter's copy-and-reload does not
            // run for it; only the change notification is raised.
            _selectedCategoryComponent = CategoryComponent.FirstOrDefault();
            RaisePropertyChanged(() => SelectedCategoryComponent);

            await GetChildComponentsAsync();

            if (_selectedCategoryComponent.ChildCategoryComponent != null && _selectedCategoryComponent.ChildCategoryComponent.Any())
            {
                // Assigning through the property runs SetCategoryComponent and GetChildComponents
                // for that child, which also loads the work orders.
                SelectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault();
            }
        }

        private void InitialiseHotelDefectTaskListView()
        {
            // Created once, with the vessel id known at that time; later vessel changes keep this
            // first instance.
            if (DefectTaskLists == null)
            {
                DefectTaskLists = new HotelDefectTaskListViewModel(NavigationContext, VesselHeaderDetail == null || VesselHeaderDetail.VesselDetail == null ? null : VesselHeaderDetail.VesselDetail.Id);
            }
        }

        /// <summary>
        /// Loads the work-order list for the current filter and node; it does nothing until the
        /// vessel header view model exists.
        /// </summary>
        private async Task GetDefectWorkOrders()
        {
            if (VesselHeaderDetail != null)
            {
                // Event handlers are attached only when the collection is created, so repeated
                // reloads do not attach them twice.
                if (DefectWorkOrders == null)
                {
                    DefectWorkOrders = new HotelDefectWorkOrderCollectionViewModel(NavigationContext, VesselHeaderDetail.VesselDetail == null ? null : VesselHeaderDetail.VesselDetail.Id, VesselHeaderDetail.VesselDetail == null ? null : VesselHeaderDetail.VesselDetail.Name, ID, false);
                    DefectWorkOrders.OnSelectedItemsChanged += OnSelectedItemChanged;
                    DefectWorkOrders.OnRefreshComplete += RefreshStartParameter;
                    DefectWorkOrders.OnStatisticsChanged += RefreshStats;
                }
                // Order matters: SetAdditionalFilters fills _priorities and _statuses, which
                // SetSearchParameters then copies, before the node fields are applied.
                DefectWorkOrders.IsComponentCounterUpdated = _isComponentCounterUpdated;
                SetAdditionalFilters();
                SetSearchParameters();
                SetCategoryComponent();
                // A new details view model is made on every load, and its details menu entries are
                // appended to a freshly generated overview context menu.
                DefectWorkOrderDetail = new HotelDefectWorkOrderDetailsViewModel(NavigationContext, false, SelectedVessel.Identifier, false);
                if (DefectWorkOrders != null && DefectWorkOrders.ContextMenu != null && DefectWorkOrderDetail != null && DefectWorkOrderDetail.ShowDetailsMenu != null)
                {
                    DefectWorkOrders.OverviewContextMenu.Clear();
                    DefectWorkOrders.OverviewContextMenu = DefectWorkOrders.GetOverviewContexMenu();
                    DefectWorkOrders.OverviewContextMenu.AddRange(DefectWorkOrderDetail.ShowDetailsMenu.ToList());
                }

                if (VesselHeaderDetail != null)
                {
                    // Vessel name and id from the header detail overwrite the values that
                    // SetSearchParameters took from SelectedVessel.
                    DefectWorkOrders.VesselName = VesselHeaderDetail.VesselDetail == null ? null : VesselHeaderDetail.VesselDetail.Name;
                    DefectWorkOrders.VesselId = VesselHeaderDetail.VesselDetail == null ? null : VesselHeaderDetail.VesselDetail.Id;
                }
                await DefectWorkOrders.GetHotelDefectWorkOrdersAsync();
            }
        }

        private void RefreshStats()
        {
            // The statistics reload runs on the current token and is not awaited.
            GetHeaderStatistics(GetCurrentCancellationToken());
        }

        /// <summary>
        /// Runs when the list finishes loading. It selects a work order named by the dashboard
        /// filter or by a refresh message, clears the dashboard state, pushes the counter result
        /// into the list and restarts the new-defect poll.
        /// </summary>
        private void RefreshStartParameter()
        {
            if (IsFromDashboard && DefectsFilterView != null && DefectsFilterView.Filter != null && !string.IsNullOrWhiteSpace(DefectsFilterView.Filter.HdwId) && DefectWorkOrders.Any(x => x.HdwId == DefectsFilterView.Filter.HdwId))
            {
                //find item from vessel dashboard widget click; Show in details only
                DefectWorkOrders.Where(x => x.HdwId == DefectsFilterView.Filter.HdwId).ToList().ForEach(x => x.IsSelected = true);
                DefectWorkOrders.SelectedItem = DefectWorkOrders.Where(x => x.HdwId == DefectsFilterView.Filter.HdwId).FirstOrDefault();

                if (SelectedCategoryComponent != null && SelectedCategoryComponent.ChildCategoryComponent != null && SelectedCategoryComponent.ChildCategoryComponent.Any())
                {
                    if (DefectsFilterView.Filter != null)
                    {
                        // The dashboard HdwId is cleared only when the node has children;
                        // otherwise it stays in the filter, and SetSearchParameters copies it into
                        // later loads.
                        DefectsFilterView.Filter.HdwId = null;
                    }
                }
            }
            // Reset after the first load, so later calls to GetVesselDefectsAsync take the
            // list-only path unless the vessel changes.
            IsFromDashboard = false;
            if (!IsFromDashboard && !string.IsNullOrWhiteSpace(_hdwId) && DefectWorkOrders.Any(x => x.HdwId == _hdwId)) //Navigate to view's WO from dialog  
            {
                DefectWorkOrders.Where(x => x.HdwId == _hdwId).ToList().ForEach(x => x.IsSelected = true);
                DefectWorkOrders.SelectedItem = DefectWorkOrders.Where(x => x.HdwId == _hdwId).FirstOrDefault();
                // Cleared after use so that this selection happens only once.
                _hdwId = null;
            }
            if (DefectWorkOrders != null)
            {
                DefectWorkOrders.IsComponentCounterUpdated = _isComponentCounterUpdated;
                DefectWorkOrders.RaiseCommandChanges();
            }
            UpdateNewDefectsCount();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Restarts the poll window at now and then queries at once, which counts only defects
        /// created since that reset.
        /// </summary>
        private void UpdateNewDefectsCount()
        {
            ResetTimer();
            GetNewlyCreatedDefectCount();
        }

        /// <summary>
        /// Selects the first child of the current node once per refresh, guarded by
        /// isVesselChanged.
        /// </summary>
        private void SelectDefaultSystemArea()
        {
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
        /// Copies the side filter into the work-order query. The vessel comes from SelectedVessel,
        /// the user id is sent only when a vessel user was loaded, and responsibility ranks only
        /// when a subset is chosen: 3 of 8 sends three ids, 8 of 8 sends null.
        /// </summary>
        private void SetSearchParameters()
        {
            if (DefectsFilterView != null && DefectsFilterView.Filter != null && DefectWorkOrders != null)
            {
                DefectWorkOrders.FromDate = DefectsFilterView.Filter.StartDate;
                DefectWorkOrders.HdwId = DefectsFilterView.Filter.HdwId;
                DefectWorkOrders.ToDate = DefectsFilterView.Filter.EndDate;
                DefectWorkOrders.IsCritical = DefectsFilterView.Filter.IsCritical;
                DefectWorkOrders.IsTemporaryFix = DefectsFilterView.Filter.IsTemporaryFix;
                DefectWorkOrders.ShowTechnicalDefect = DefectsFilterView.Filter.ShowTechnicalDefect;
                DefectWorkOrders.ShowRequireTechnicalDefect = DefectsFilterView.Filter.ShowRequireTechnicalDefect;
                DefectWorkOrders.ShowAllDefects = DefectsFilterView.Filter.ShowAllDefects;
                DefectWorkOrders.ShowDue = DefectsFilterView.Filter.ShowDue;
                DefectWorkOrders.ShowOverdue = DefectsFilterView.Filter.ShowOverdue;
                DefectWorkOrders.Unassigned = DefectsFilterView.Filter.Unassigned;
                DefectWorkOrders.Priority = _priorities;
                DefectWorkOrders.Status = _statuses;
                DefectWorkOrders.HasDeletedDefects = DefectsFilterView.Filter.HasDeletedDefects;

                DefectWorkOrders.VesselName = SelectedVessel.DisplayText;
                DefectWorkOrders.VesselId = SelectedVessel.Identifier;
                DefectWorkOrders.UserId = _user != null && !string.IsNullOrWhiteSpace(_user.UsrId) ? _user.UsrId : null;
                DefectWorkOrders.ResponsibilityRankIds = DefectsFilterView != null && DefectsFilterView.ResponsibilityIdList != null && (DefectsFilterView.ResponsibilityIdList.Count != DefectsFilterView.TotalResponsibilities) ? DefectsFilterView.ResponsibilityIdList : null;

                // ShowRequireTechnicalDefect is reset after copying, so it affects this load only.
                if (DefectsFilterView.Filter.ShowRequireTechnicalDefect)
                {
                    DefectsFilterView.Filter.ShowRequireTechnicalDefect = false;
                }
            }
        }

        /// <summary>
        /// Stores the work-order id to select once the reload finishes; the reload is skipped until
        /// a list exists, but the id is kept for the next refresh.
        /// </summary>
        private void RefreshDefectList(string hdwId)
        {
            _hdwId = hdwId;
            if (DefectWorkOrders != null)
            {
                RefreshListingAsync();
            }
        }
        private void RefreshDefectList(bool response)
        {
            if (response)
            {
                if (DefectWorkOrders != null)
                {
                    RefreshListingAsync();
                }
            }
        }

        /// <summary>
        /// Loads the current vessel user through the service locator, and its UsrId becomes the
        /// query's UserId; a cancelled request leaves _user as it was.
        /// </summary>
        private async Task GetCurrentUser()
        {
            AddIsBusy();
            try
            {
                _user = await ServiceLocator.Current.GetInstance<IDataService>().SSSharedAPI.GetCurrentVeselUser(GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            RemoveIsBusy();
        }

        /// <summary>
        /// Reload without rebuilding the tree or header: counter check, statistics, then the list,
        /// each awaited in turn on the current token. DefectWorkOrders must already exist.
        /// </summary>
        private async Task RefreshListingAsync()
        {
            await CheckIfComponentCounterUpdated(GetCurrentCancellationToken());
            await GetHeaderStatistics(GetCurrentCancellationToken());
            await DefectWorkOrders.GetHotelDefectWorkOrdersAsync();
        }

        /// <summary>
        /// Moves the start of the poll window to now and restarts the 15-minute interval; before
        /// Initialise the timer is null, and only the date moves.
        /// </summary>
        private void ResetTimer()
        {
            _loadDate = DateTime.Now;
            if (_timer != null)
            {
                _timer.Stop();
                _timer.Start();
            }
        }



        #region Commands

        private GalaSoft.MvvmLight.Command.RelayCommand _exportCommand;
        public RelayCommand ExportCommand
        {
            get
            {
                // Enabled by CanExport; RaiseCommandChanges re-evaluates it when the list or the
                // selection changes.
                return _exportCommand ?? (_exportCommand = new RelayCommand(
                    ExportDefectList, CanExport));
            }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand =>
            _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshListing));

        /// <summary>
        /// Forces a counter check, then reloads without awaiting.
        /// </summary>
        private void RefreshListing()
        {
            _checkComponentCounters = true;
            RefreshListingAsync();
        }

        /// <summary>
        /// Needs a vessel with an id and the module permission; the non-short-circuit &amp;
        /// evaluates the permission lookup even when no vessel is selected.
        /// </summary>
        private bool CanNavigateToMaintenanceHistory()
        {
            bool permission = VMService.ModuleService.GetSecurityKey("HotelDefectManager", "B0B1F907-78A2-42A0-B9ED-3B3FCD2A9D08").Permission;

            return (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier)) & permission;

        }

        private GalaSoft.MvvmLight.Command.RelayCommand _navigateToMaintenanceHistoryCommand;

        public RelayCommand NavigateToMaintenanceHistoryCommand =>_navigateToMaintenanceHistoryCommand ?? (_navigateToMaintenanceHistoryCommand =
                                   new RelayCommand(NavigateToMaintenanceHistory, CanNavigateToMaintenanceHistory));

        private void NavigateToMaintenanceHistory()
        {
            VMService.ModuleNavigationService.HotelDefectManager.NavigateToHotelDefectMaintenanceHistory(SelectedVessel, true);
        }

        /// <summary>
        /// Counts defects created between _loadDate and now for the loaded vessel and shows the
        /// count; it replaces the shared cancellation token first, as a full load does.
        /// </summary>
        private async Task GetNewlyCreatedDefectCount()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    NewDefectCount = await VMService.DataService.VesselHDMService.GetNewCreatedDefectCount(new GetNewCreatedDefectCountRequest { VesselId = _vesselId, FromDate = _loadDate, ToDate = DateTime.Now }, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Bound to LoadPageCommand: when new defects were counted, it stops the poll and repeats
        /// the last refresh with the stored parameters, and the count is reset to zero either way.
        /// The poll restarts when that refresh's list load finishes.
        /// </summary>
        private void LoadView()
        {
            if (NewDefectCount > 0)
            {
                if (_timer != null)
                {
                    _timer.Stop();
                }
                RefreshAsync(_parameters);
            }
            NewDefectCount = 0;
        }


        #endregion

        /// <summary>
        /// Reads one vessel-specific attribute. The tree uses the component hierarchy only when the
        /// attribute exists and its bit is set, so a missing attribute, a missing bit or a
        /// cancelled request all give false.
        /// </summary>
        private async Task CheckNewSystemAreaComponentTreeApplicable(CancellationToken token)
        {
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest { VesselId = _vesselId, AttributeType = new List<VesselSpecificAttributeType> { VesselSpecificAttributeType.UseTreeWithComponentInstance } }, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UseTreeWithComponentInstance)))
            {
                VesselSpecificAttribute specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UseTreeWithComponentInstance));
                if (specificAttribute != null && specificAttribute.ValueBit.HasValue)
                {
                    _useTreeWithComponentHierarchy = specificAttribute.ValueBit.Value;
                }
                else
                {
                    _useTreeWithComponentHierarchy = false;
                }
            }
            else
            {
                _useTreeWithComponentHierarchy = false;
            }
        }

        /// <summary>
        /// Creates the progress indicator once and subscribes to its completion, so it is released
        /// when the report finishes.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {

            CleanupProgess();

        }
        /// <summary>
        /// Printing needs at least one selected work order and a vessel with an id.
        /// </summary>
        private bool CanPrintHotelDefectManagerDetailsReport()
        {
            return DefectWorkOrders != null && DefectWorkOrders.SelectedItems != null && DefectWorkOrders.SelectedItemCount > 0 && SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier);
        }

        private void PrintHotelDefectManagerDetailsReport()
        {
            PrintHotelDefectManagerDetailsReportAsync();
        }

        /// <summary>
        /// Prints one PDF report for all selected work orders: their ids are joined with commas, so
        /// ids A and B become "A,B", and they are passed together with the loaded vessel id.
        /// </summary>
        private async Task PrintHotelDefectManagerDetailsReportAsync()
        {
            var hdwIds = string.Join(",", DefectWorkOrders.SelectedItems.Select(x => x.HdwId).ToList());

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {

                // The report definition is looked up by the report key; a null result shows a
                // warning instead.
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.HotelDefectManagerDetailsReport), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDFDocument;

                    foreach (ReportParameter reportParameter in reportRequest.ReportParameters)
                    {
                        // Parameters are matched by substring of their names, so every parameter
                        // whose name contains @VesselId or @HdwId is filled.
                        if (reportParameter.ParameterName.Contains("@VesselId"))
                        {
                            reportParameter.ValueToSet = new List<object>() { _vesselId };
                        }

                        if (reportParameter.ParameterName.Contains("@HdwId"))
                        {
                            reportParameter.ValueToSet = new List<object>() { hdwIds };
                        }
                    }

                    CreateProgess();
                    // The indicator is passed to the export and released both on completion and in
                    // finally.
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// Unsubscribes before dropping the reference; the null check makes repeated calls do
        /// nothing.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }
        #endregion

        #region relay commands
        private RelayCommand _loadPageCommand;
        public RelayCommand LoadPageCommand =>
            _loadPageCommand ?? (_loadPageCommand = new RelayCommand(LoadView));
        private GalaSoft.MvvmLight.Command.RelayCommand<HotelDefectWorkBasketResponseViewModel> _navigateViewWODetailsCommand;

        public RelayCommand<HotelDefectWorkBasketResponseViewModel> NavigateViewWODetailsCommand
        {
            // Passes the clicked defect to NavigateToViewWODetails, which ignores defects that
            // have no reference id.
            get { return _navigateViewWODetailsCommand ?? (_navigateViewWODetailsCommand = new RelayCommand<HotelDefectWorkBasketResponseViewModel>((defect) => NavigateToViewWODetails(defect))); }
        }

        private RelayCommand _printHotelDefectManagerDetailsReportCommand;
        public RelayCommand PrintHotelDefectManagerDetailsReportCommand => _printHotelDefectManagerDetailsReportCommand ??
          (_printHotelDefectManagerDetailsReportCommand = new RelayCommand(PrintHotelDefectManagerDetailsReport, CanPrintHotelDefectManagerDetailsReport));

        #endregion
        #region Housekeeping         
        /// <summary>
        /// Unregisters the constructor's three message handlers with the same tokens, cleans up and
        /// drops the child view models, stops the timer and drops the cached commands before the
        /// base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<HDMComponentDetailResponseViewModel>(this, ID, OpenAddDefectDialog);
            Messenger.Default.Unregister<string>(this, ID, RefreshDefectList);
            Messenger.Default.Unregister<bool>(this, ID, RefreshDefectList);

            if (_priorities != null)
            {
                _priorities.Clear();
                _priorities = null;
            }

            if (_statuses != null)
            {
                _statuses.Clear();
                _statuses = null;
            }
            if (_categories != null)
            {
                _categories.Clear();
                _categories = null;
            }

            if (_selectedTreeComponent != null)
            {
                _selectedTreeComponent.Cleanup();
                _selectedTreeComponent = null;
            }

            if (_categoryComponent != null)
            {
                _categoryComponent.Cleanup();
                _categoryComponent = null;
            }

            if (_componentAreaHierarchyList != null)
            {
                _componentAreaHierarchyList.ForEach(x => x.Cleanup());
                _componentAreaHierarchyList.Clear();
                _componentAreaHierarchyList = null;
            }

            if (_defectTaskLists != null)
            {
                _defectTaskLists.Cleanup();
                _defectTaskLists = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }
            if (_vesselNextPosition != null)
            {
                _vesselNextPosition.Cleanup();
                _vesselNextPosition = null;
            }

            if (_defectWorkOrders != null)
            {
                _defectWorkOrders.Cleanup();
                _defectWorkOrders = null;
            }

            if (_defectWorkOrderDetail != null)
            {
                _defectWorkOrderDetail.Cleanup();
                _defectWorkOrderDetail = null;
            }

            if (_headerStatistics != null)
            {
                _headerStatistics.Cleanup();
                _headerStatistics = null;
            }

            if (_selectedCategoryComponent != null)
            {
                _selectedCategoryComponent.Cleanup();
                _selectedCategoryComponent = null;
            }

            if (_defectsFilterView != null)
            {
                _defectsFilterView.Cleanup();
                _defectsFilterView = null;
            }

            // Stopping the timer ends the polling once the view is closed.
            if (_timer != null)
            {
                _timer.Stop();
                _timer = null;
            }

            if (_reportsGroup != null)
            {
                _reportsGroup.Cleanup();
                _reportsGroup = null;
            }

            _refreshCommand = null;
            _printHotelDefectManagerDetailsReportCommand = null;
            _navigateToMaintenanceHistoryCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
