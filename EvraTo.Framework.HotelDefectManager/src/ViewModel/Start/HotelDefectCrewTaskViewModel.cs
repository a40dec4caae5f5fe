/*
 * Runs the crew "My Tasks" screen for hotel defects. RefreshAsync finds the vessel, either from
 * the running vessel or from the navigation parameter dictionary, and rebuilds the side filter. It
 * then calls GetVesselDefectsAsync, which either reloads everything (position, header, statistics,
 * category tree and task list) or only the defect list. Selecting a tree node reloads that node's
 * subtree, its breadcrumb and the list. Loads share one current cancellation token and a busy
 * counter through AddIsBusy and RemoveIsBusy. Messages keyed by the view ID open the add-defect
 * view or refresh the list. A grid attached through a static property feeds an Excel export.
 */
#region Namespace

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.HDM;
using EvraTo.Framework.Common.Model.VesselDetails;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Shared;
using EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using static Telerik.Windows.Controls.ChildrenOfTypeExtensions;
using GridViewBoundColumnBase = Telerik.Windows.Controls.GridViewBoundColumnBase;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;
using HotelDefectWorkBasketResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager.HotelDefectWorkBasketResponseViewModel;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;


#endregion

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start
{
    /// <summary>
    /// Hotel Defect Manager
    /// </summary>
    public class HotelDefectCrewTaskViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// When true, the next CheckIfComponentCounterUpdated call asks the service for components
        /// whose counters are not updated, and that call clears the flag. RefreshAsync and
        /// RefreshListing set it, and GetVesselDefects sets it when the chosen vessel differs from
        /// the current one.
        /// </summary>
        private bool _checkComponentCounters;
        #region Export Summary Excel

        /// <summary>
        /// Thread culture saved by SetCulture before it switches to the grid language.
        /// RestoreCulture puts it back and clears it, so null means no switch is pending and
        /// restoring does nothing.
        /// </summary>
        private CultureInfo cultureToRestore;
        /// <summary>
        /// Bottom border that SetSummaryWorksheetData applies under the title row and under the
        /// period row of the export summary block.
        /// </summary>
        private CellBorder borderBlack;

        #endregion

        #region Fields

        /// <summary>
        /// Guard read by SelectDefaultSystemArea. RefreshAsync and GetVesselDefects reset it to
        /// false.
        /// </summary>
        private bool isVesselChanged;
        /// <summary>
        /// Defect id received through the string message. RefreshListById selects that row after
        /// the next list load and then clears the id.
        /// </summary>
        private string _hdwId;
        private object _parameter;
        /// <summary>
        /// Result of the last counter check: false when the service listed components with counters
        /// not updated, and true otherwise. It starts true, so it reads as up to date before any
        /// check has run.
        /// </summary>
        private bool _isComponentCounterUpdated = true;
        /// <summary>
        /// Current vessel user loaded by GetCurrentUser. It supplies UserId to the statistics
        /// request and UserId and RankId to the list search; while it is null, those ids are sent
        /// as null.
        /// </summary>
        private VesselUserMain _user;
        /// <summary>
        /// Id of the vessel whose data was last fully loaded. GetVesselDefectsAsync compares it
        /// with SelectedVessel to choose between a full and a list-only reload. The position,
        /// statistics, vessel attribute, breadcrumb and report calls all read it.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Priority and status id lists built by SetAdditionalFilters from the side filter's
        /// checked items and copied into the search by SetSearchParameters. A null priority list
        /// leaves priority unfiltered.
        /// </summary>
        private List<string> _priorities;
        private List<string> _statuses;
        private ComponentCategoryTreeResponseViewModel _selectedTreeComponent;
        /// <summary>
        /// Raw breadcrumb from the last GetComponentBreadcrumb call. It is reset to null at the
        /// start of each path lookup and is also handed to DefectWorkOrders.
        /// </summary>
        private List<ComponentHierarchyResponse> _componentHierarchy;
        /// <summary>
        /// Area and component ids derived from the selected tree node and sent in the breadcrumb
        /// request. When there is no selection, they keep their previous values.
        /// </summary>
        private string _selectedSystemAreaId;
        private string _selectedComponentId;
        /// <summary>
        /// Set by CheckNewSystemAreaComponentTreeApplicable from a vessel attribute and passed as
        /// the fourth argument of RefreshHDMComponentSystemAreaTree. It is false whenever the
        /// attribute is missing or the call fails.
        /// </summary>
        private bool _useTreeWithComponentHierarchy;
        /// <summary>
        /// Indicator for the individual defect report export. CreateProgess creates it and
        /// CleanupProgess releases it.
        /// </summary>
        private ProgressIndicator _progress;
        private List<ComponentHierarchyResponseViewModel> _componentAreaHierarchyList;
        private bool _isFromDashboard;
        private SpecialisedObservableCollection<StatisticsHeaderResponseViewModel> _headerStatistics;
        /// <summary>
        /// The system area tree starts open. Design mode closes it.
        /// </summary>
        private bool _isSystemAreaTreeOpen = true;
        private bool _isShowDetails;
        private bool _isAssignedToMe;
        private HotelDefectTaskListViewModel _defectTaskLists;
        private HotelDefectManagerSideFilterViewModel _defectsFilterView;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private UserMenuItem _selectedVessel;
        private OnboardCrewMemberDetail _onBoardCrewDetails;
        private VesselPostionViewModel _vesselNextPosition;
        private HotelDefectWorkOrderCollectionViewModel _defectWorkOrders;
        private HotelDefectWorkOrderDetailsViewModel _defectWorkOrderDetail;
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;

        #endregion

        /// <summary>
        /// Bound progress for the report export. It is null while no report is running.
        /// </summary>
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }
        /// <summary>
        /// Breadcrumb for the selected tree node, with the highest Index first. It is null when the
        /// service returns nothing for a node that is not a top system area.
        /// </summary>
        public List<ComponentHierarchyResponseViewModel> ComponentAreaHierarchyList
        {
            get { return _componentAreaHierarchyList; }
            set { Set(() => ComponentAreaHierarchyList, ref _componentAreaHierarchyList, value); }
        }

        /// <summary>
        /// Set from the navigation parameter. It forces one full reload in GetVesselDefectsAsync,
        /// and GetDefectWorkOrders clears it after each list load.
        /// </summary>
        public bool IsFromDashboard
        {
            get { return _isFromDashboard; }
            set { Set(() => IsFromDashboard, ref _isFromDashboard, value); }
        }

        /// <summary>
        /// Read-only text derived from VesselNextPosition. It is empty when no position or position
        /// entity is loaded, for example while GetVesselPosition is running.
        /// </summary>
        public string RemainingDaysStatus
        {
            get
            {
                string result = "";

                if (VesselNextPosition != null && VesselNextPosition.Entity != null)
                {
                    // Zero or negative days means "Arrived". One day uses the singular form. For
                    // example, 3 gives "3 Days to go" and 1 gives "1 Day to go".
                    result =
                        VesselNextPosition.Entity.RemainingDaysforArrival <= 0
                            ? "Arrived"
                            : VesselNextPosition.Entity.RemainingDaysforArrival == 1
                                ? string.Format("{0} Day to go",
                                    VesselNextPosition.Entity.RemainingDaysforArrival)
                                : string.Format("{0} Days to go",
                                    VesselNextPosition.Entity.RemainingDaysforArrival);
                }

                return result;
            }
        }

        /// <summary>
        /// Statistic tiles for the header. GetHeaderStatistics replaces them on each call, and they
        /// stay null when the call returns nothing.
        /// </summary>
        public SpecialisedObservableCollection<StatisticsHeaderResponseViewModel> HeaderStatistics
        {
            get { return _headerStatistics; }
            set { Set(() => HeaderStatistics, ref _headerStatistics, value); }
        }

        public bool IsSystemAreaTreeOpen
        {
            get { return _isSystemAreaTreeOpen; }
            set { Set(() => IsSystemAreaTreeOpen, ref _isSystemAreaTreeOpen, value); }
        }

        /// <summary>
        /// True only while exactly one defect is selected, as decided by OnSelectedItemChanged.
        /// </summary>
        public bool IsShowDetails
        {
            get { return _isShowDetails; }
            set { Set(() => IsShowDetails, ref _isShowDetails, value); }
        }

        /// <summary>
        /// Set to true at the end of every RefreshAsync and in design mode.
        /// </summary>
        public bool IsAssignedToMe
        {
            get { return _isAssignedToMe; }
            set { Set(() => IsAssignedToMe, ref _isAssignedToMe, value); }
        }

        /// <summary>
        /// Created only once, by InitialiseHotelDefectTaskListView, for the first vessel whose
        /// header detail is loaded. Later vessel changes keep the same instance.
        /// </summary>
        public HotelDefectTaskListViewModel DefectTaskLists
        {
            get { return _defectTaskLists; }
            set { Set(() => DefectTaskLists, ref _defectTaskLists, value); }
        }

        /// <summary>
        /// Side filter rebuilt by InitialiseDefectFilter on every refresh. Its ApplyFilterAction
        /// runs GetVesselDefects, and export reads its dates for the summary period.
        /// </summary>
        public HotelDefectManagerSideFilterViewModel DefectsFilterView
        {
            get { return _defectsFilterView; }
            set { Set(() => DefectsFilterView, ref _defectsFilterView, value); }
        }

        /// <summary>
        /// Created once and then refreshed for each vessel by GetVesselHeaderDetail. Its
        /// VesselDetail supplies the name, id, IMO number and type to the list, the tree root and
        /// the export.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Vessel that drives every load. It is set from the running vessel, from the parameter
        /// dictionary or from the item chosen in the filter.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    OnSelectedVesselChanged();
                }
            }
        }

        /// <summary>
        /// Crew detail for the logged-in user. GetLoginUserDetail fills it only in the vessel view.
        /// </summary>
        public OnboardCrewMemberDetail OnBoardCrewDetails
        {
            get { return _onBoardCrewDetails; }
            set { Set(() => OnBoardCrewDetails, ref _onBoardCrewDetails, value); }
        }

        public VesselPostionViewModel VesselNextPosition
        {
            get { return _vesselNextPosition; }
            set
            {
                // RemainingDaysStatus is computed from this property, so a change here must be
                // passed on to bindings of that property too.
                if (Set(() => VesselNextPosition, ref _vesselNextPosition, value))
                {
                    RaisePropertyChanged(() => RemainingDaysStatus);
                }
            }
        }

        /// <summary>
        /// Defect list collection. InitDefectWorkOrders creates it once, and later loads reuse it
        /// with new search parameters.
        /// </summary>
        public HotelDefectWorkOrderCollectionViewModel DefectWorkOrders
        {
            get { return _defectWorkOrders; }
            set { Set(() => DefectWorkOrders, ref _defectWorkOrders, value); }
        }

        /// <summary>
        /// Detail panel view model. GetDefectWorkOrders replaces it on each load, and
        /// OnSelectedItemChanged creates one if none exists.
        /// </summary>
        public HotelDefectWorkOrderDetailsViewModel DefectWorkOrderDetail
        {
            get { return _defectWorkOrderDetail; }
            set { Set(() => DefectWorkOrderDetail, ref _defectWorkOrderDetail, value); }
        }

        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }
            set
            {
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    // The task is started and not awaited. Selecting a node loads its subtree and
                    // then reloads the defect list for it.
                    var tsk = GetChildComponents();
                }
            }
        }

        /// <summary>
        /// Tree collection holding one root node named after the vessel.
        /// InitialiseCategoryComponent cleans it up and adds a new root on each full reload.
        /// </summary>
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get { return _categoryComponent; }
            set { Set(() => CategoryComponent, ref _categoryComponent, value); }
        }

        #region Commands

        /// <summary>
        /// Menu groups built lazily on the first read of ActionGroup and ReportsGroup.
        /// </summary>
        MenuItem _actionGroup,
                 _reportsGroup;

        /// <summary>
        /// Each command is created lazily on the first read of its property. Cleanup drops the
        /// refresh, print and maintenance-history commands.
        /// </summary>
        RelayCommand _exportCommand,
                     _refreshCommand,
                     _navigateToMaintenanceHistoryCommand;
        RelayCommand<HotelDefectWorkBasketResponseViewModel> _navigateViewWODetailsCommand;
        RelayCommand _printHotelDefectManagerDetailsReportCommand;

        /// <summary>
        /// Built once on first read. It holds a single small Refresh item bound to RefreshCommand.
        /// </summary>
        public MenuItem ActionGroup
        {
            get { return _actionGroup ?? (_actionGroup = CreateActionGroup()); }
        }

        /// <summary>
        /// Built once on first read with the print drop-down. Cleanup releases it, so the next read
        /// builds a new one.
        /// </summary>
        public MenuItem ReportsGroup
        {
            get { return _reportsGroup ?? (_reportsGroup = CreateReportGroup()); }
        }

        #endregion

        /// <summary>
        /// Standard accessor for the attached property. Setting the property from XAML stores the
        /// grid through OnDataGridChanged.
        /// </summary>
        public static void SetDataGrid(DependencyObject element, VGridView value)
        {
            element.SetValue(VGridViewPropertyVessel, value);
        }

        public static VGridView GetDataGrid(DependencyObject element)
        {
            return (VGridView)element.GetValue(VGridViewPropertyVessel);
        }

        /// <summary>
        /// This attached property hands the view's grid to the view model. It is held in a static
        /// field, so the last grid attached is used by every instance for export.
        /// </summary>
        public static readonly DependencyProperty VGridViewPropertyVessel =
            DependencyProperty.RegisterAttached("DataGrid", typeof(VGridView), typeof(HotelDefectCrewTaskViewModel),
            new FrameworkPropertyMetadata(OnDataGridChanged));
        /// <summary>
        /// Shared by every instance of the class. CanExport, SetCulture and ExportDefectList read
        /// it.
        /// </summary>
        private static VGridView dataGrid = null;
        /// <summary>
        /// Keeps the element whose property changed. An element that is not a VGridView sets the
        /// field to null.
        /// </summary>
        public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            dataGrid = obj as VGridView;
        }
        /// <summary>
        /// CanExport decides when this is enabled, and RaiseCommandChanges raises CanExecuteChanged
        /// so bound buttons query it again.
        /// </summary>
        public RelayCommand ExportCommand
        {
            get { return _exportCommand ?? (_exportCommand = new RelayCommand(ExportDefectList, CanExport)); }
        }

        /// <summary>
        /// It has no CanExecute, so the refresh button is always enabled.
        /// </summary>
        public RelayCommand RefreshCommand
        {
            get { return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshListing)); }
        }
        public RelayCommand NavigateToMaintenanceHistoryCommand
        {
            get { return _navigateToMaintenanceHistoryCommand ?? (_navigateToMaintenanceHistoryCommand = new RelayCommand(NavigateToMaintenanceHistory, CanNavigateToMaintenanceHistory)); }
        }

        /// <summary>
        /// Takes the defect row as its parameter. NavigateToViewWODetails ignores null rows and
        /// rows without a reference work id.
        /// </summary>
        public RelayCommand<HotelDefectWorkBasketResponseViewModel> NavigateViewWODetailsCommand
        {
            get
            {
                return _navigateViewWODetailsCommand ??
                       (_navigateViewWODetailsCommand =
                           new RelayCommand<HotelDefectWorkBasketResponseViewModel>(NavigateToViewWODetails));
            }
        }

        /// <summary>
        /// Enabled only while at least one defect is selected and a vessel with an id is chosen.
        /// </summary>
        public RelayCommand PrintHotelDefectManagerDetailsReportCommand
        {
            get
            {
                return _printHotelDefectManagerDetailsReportCommand ??
                       (_printHotelDefectManagerDetailsReportCommand =
                           new RelayCommand(PrintHotelDefectManagerDetailsReport, CanPrintHotelDefectManagerDetailsReport));
            }
        }

        /// <summary>
        /// Passes the title, header and task-list icon to the base class. Real data is loaded later
        /// by RefreshAsync; only design mode fills sample values here.
        /// </summary>
        public HotelDefectCrewTaskViewModel()
            : base("My Tasks", "My Tasks", new ResourceIcon(Constant.TaskListGeometry))
        {
            // Messages are keyed by this view's ID, so only messages aimed at this instance arrive
            // here. Each one is unregistered in Cleanup.
            Messenger.Default.Register<HDMComponentDetailResponseViewModel>(this, ID, OpenAddDefectDialog);
            Messenger.Default.Register<string>(this, ID, RefreshDefectList);
            Messenger.Default.Register<bool>(this, ID, RefreshDefectList);
            // Design mode builds sample data without calling any service. The sample position has
            // 3 remaining days, so RemainingDaysStatus shows "3 Days to go" in the designer.
            if (IsInDesignMode)
            {
                var ctx = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                DefectTaskLists = new HotelDefectTaskListViewModel();

                VesselNextPosition = new VesselPostionViewModel(new VesselPosition()
                {
                    FromPort = "Singapore OPL",
                    CountryName = "Singapore",
                    RemainingDaysforArrival = 3,
                    DateOfArrival = DateTime.Now,
                    Status = "ACT"
                }, ctx);

                IsSystemAreaTreeOpen = false;

                DefectWorkOrders = new HotelDefectWorkOrderCollectionViewModel(NavigationContext, "", "", "", true);

                IsAssignedToMe = true;
            }
        }

        /// <summary>
        /// Re-evaluates the enabled state of the export, print and maintenance-history commands. It
        /// is called after selection changes and after list refreshes.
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
                _navigateToMaintenanceHistoryCommand.RaiseCanExecuteChanged();
            }
        }

        #region Refresh
        /// <summary>
        /// Entry point for navigation and refresh. It fixes the vessel, rebuilds the filter, loads
        /// the user details in the vessel view, and then runs the defect load with the counter
        /// check forced on.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (IsVesselView)
            {
                // When the module has no vessel details, SelectedVessel keeps its previous value,
                // and GetVesselDefectsAsync opens the vessel picker if it is still null.
                if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    SelectedVessel = new UserMenuItem()
                    {
                        Identifier = VMService.ModuleService.VesselDetails.VesselId,
                        UserMenuItemType = UserMenuItemType.Vessel,
                    };
                }
            }
            else
            {
                // Outside the vessel view, the vessel and the dashboard flag come from the
                // parameter dictionary.
                ExtractParameters(parameter);
            }
            isVesselChanged = false;
            // Each refresh replaces the side filter, so dates or checked items changed by the user
            // are lost.
            InitialiseDefectFilter();

            if (IsVesselView)
            {
                // Earlier user-detail requests are cancelled before both lookups run in parallel.
                // The current user is needed by the statistics request and by the defect filters.
                ReleaseCurrentCancelationToken();

                var token = CreateCurrentCancelationToken();

                await Task.WhenAll(
                    GetLoginUserDetail(token),
                    GetCurrentUser(token));
            }

            // A new filter is created on each refresh, so its vessel selection is filled from the
            // current vessel.
            if (DefectsFilterView != null && DefectsFilterView.SelectedMenuItem == null)
            {
                DefectsFilterView.SelectedMenuItem = SelectedVessel;
            }
            // A full refresh always re-runs the component counter check.
            _checkComponentCounters = true;
            // Awaited so that IsAssignedToMe is set only after the whole load chain has finished.
            await GetVesselDefectsAsync();

            IsAssignedToMe = true;
        }



        #endregion

        #region Export

        /// <summary>
        /// Export needs the attached grid, because columns and rows are read from it, and at least
        /// one defect.
        /// </summary>
        private bool CanExport()
        {
            return dataGrid != null && DefectWorkOrders != null && DefectWorkOrders.Any();
        }

        /// <summary>
        /// Export Defect List
        /// </summary>
        private void ExportDefectList()
        {
            // The export switches the thread culture to the grid language, so dates and numbers
            // are formatted the grid's way. The culture is restored after the dialog whether or
            // not the user saved.
            SetCulture();
            // The Xlsx provider supplies the extension for the dialog filter, and its first
            // supported extension is used.
            Telerik.Windows.Documents.Spreadsheet.FormatProviders.IWorkbookFormatProvider formatProvider =
                new XlsxFormatProvider();

            // The default name joins a fixed prefix, the short date with slashes and backslashes
            // turned into dashes, and the hour, minute and second without padding. For example, a
            // date shown as d/m/y at 14:07:09 gives "HMM_My Tasks_d-m-y 14-7-9". The first filter
            // argument is null, which string.Format writes as empty text.
            var myDlg1 = new SaveFileDialog
            {
                FileName =
                    string.Format("HMM_My Tasks_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour,
                        DateTime.Now.Minute, DateTime.Now.Second),
                Filter = string.Format("{0} Excel Files|*{1}", null, formatProvider.SupportedExtensions.First())
            };

            // Any dialog result other than Cancel writes the file, so the workbook is built only
            // after a path has been chosen.
            if (myDlg1.ShowDialog() != DialogResult.Cancel)
            {
                // The using block closes the stream before the file is opened on the desktop
                // below.
                using (Stream output = myDlg1.OpenFile())

                {
                    // CreateWorkbook reads the shared grid while the export culture is active, so
                    // numbers parse and dates print under that culture.
                    var workbook = CreateWorkbook(dataGrid);
                    formatProvider.Export(workbook, output);
                }
            }
            else
            {
                // Clearing the name on cancel stops the success message and the file launch below.
                myDlg1.FileName = string.Empty;
            }

            // Restored before the alert and the file launch, so those run under the user's own
            // culture.
            RestoreCulture();

            // Process.Start with a file path opens the file in the program registered for its
            // extension.
            if (myDlg1 != null && !string.IsNullOrEmpty(myDlg1.FileName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Data exported succesfully");
                // opening the file in desktop
                Process.Start(myDlg1.FileName);
            }
        }

        /// <summary>
        /// Builds one worksheet containing an image header, column widths and formats taken from
        /// the grid, the summary block, an optional header row and one row for each grid item.
        /// </summary>
        private Workbook CreateWorkbook(Telerik.Windows.Controls.RadGridView grid)
        {

            var workbook = new Workbook();
            var worksheet = workbook.Worksheets.Add();

            // Undo history is turned off, so the many cell writes below are not recorded.
            workbook.History.IsEnabled = false;

            // Only visible bound columns are exported, in display order. The specifics column is
            // left out.
            var columns = grid.Columns.OfType<GridViewBoundColumnBase>().Where(c => c.IsVisible && c.Name != "GridViewDataColumnSpecifics").OrderBy(c => c.DisplayIndex).ToList();

            #region Format Worksheet

            worksheet = worksheet.AddImageHeader(columns.Count);

            // Widths are offset by the number of group descriptors, which matches the column shift
            // used in the header and data rows.
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);

            worksheet = SpreadsheetHelper.SetFormatForColumn(worksheet, columns);

            worksheet.Name = "HMM_My_Tasks";

            #endregion

            // The summary block takes up rows 4 to 8. Column headers go in row 9 and data begins
            // at row 10, which AddHeaderRow and AddDataRows hard-code.
            worksheet = SetSummaryWorksheetData(workbook, worksheet);

            Int32 startIndex = 0;
            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                startIndex = 1;
            }

            // The group descriptor count is passed as the start column, so each grouping in the
            // grid shifts every data cell one column to the right.
            AddDataRows(workbook, worksheet, startIndex, grid.GroupDescriptors.Count, grid.Items, columns);

            return workbook;
        }

        /// <summary>
        /// Writes a fixed layout. Row 4 holds the title with the defect count and the vessel name,
        /// row 5 the IMO number and vessel type, and row 6 the filter period. Each label sits in a
        /// bold cell, and the long values sit in merged ranges that reach column 12.
        /// </summary>
        private Worksheet SetSummaryWorksheetData(Workbook workbook, Worksheet summaryWorksheet)
        {



            // Heights are given in points and converted to pixels. For example, 20.75 pt becomes
            // about 27.67 px and 15 pt becomes 20 px.
            summaryWorksheet.Rows[4].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            summaryWorksheet.Rows[5].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            summaryWorksheet.Rows[6].SetHeight(new RowHeight(PointToPixelConverter(15), true));
            summaryWorksheet.Rows[7].SetHeight(new RowHeight(PointToPixelConverter(15.75), true));
            #region Title

            summaryWorksheet.Cells[4, 0, 4, 2].Merge();
            summaryWorksheet.Cells[4, 0, 4, 2].SetIsBold(true);
            summaryWorksheet.Cells[4, 0, 4, 2].SetFontSize(PointToPixelConverter(11));
            // The count is the list's ItemsCount. For example, an ItemsCount of 12 gives "Hotel
            // Defect Manager - My Tasks (12)".
            summaryWorksheet.Cells[4, 0, 4, 2].SetValue("Hotel Defect Manager - My Tasks (" + DefectWorkOrders.ItemsCount.ToString() + ")");
            summaryWorksheet.Cells[4, 0, 4, 2].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[4, 0, 4, 2].SetHorizontalAlignment(RadHorizontalAlignment.Center);


            summaryWorksheet.Cells[4, 3].SetIsBold(true);
            summaryWorksheet.Cells[4, 3].SetFontSize(PointToPixelConverter(10));
            summaryWorksheet.Cells[4, 3].SetValue("Vessel Name");
            summaryWorksheet.Cells[4, 3].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[4, 3].SetHorizontalAlignment(RadHorizontalAlignment.Center);



            summaryWorksheet.Cells[4, 4, 4, 12].Merge();
            summaryWorksheet.Cells[4, 4, 4, 12].SetFontSize(PointToPixelConverter(10));
            // The null checks cover header detail that has not loaded yet; in that case null is
            // passed as the value.
            summaryWorksheet.Cells[4, 4, 4, 12].SetValue(VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : null);
            summaryWorksheet.Cells[4, 4, 4, 12].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[4, 4, 4, 12].SetHorizontalAlignment(RadHorizontalAlignment.Center);



            // The borders argument sets only the bottom edge, which draws a line under row 4
            // across columns 0 to 12.
            summaryWorksheet.Cells[4, 0, 4, 12].SetBorders(new CellBorders(null, null, null, borderBlack, null, null, null, null));


            #endregion

            #region Vessel & Type

            // A bottom border under row 6 closes the summary block before the spacer row and the
            // column headers.
            summaryWorksheet.Cells[6, 0, 6, 12].SetBorders(new CellBorders(null, null, null, borderBlack, null, null, null, null));


            summaryWorksheet.Cells[5, 0].SetIsBold(true);
            summaryWorksheet.Cells[5, 0].SetFontSize(PointToPixelConverter(10));
            summaryWorksheet.Cells[5, 0].SetValue("IMO Number");
            summaryWorksheet.Cells[5, 0].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[5, 0].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            summaryWorksheet.Cells[5, 1].SetFontSize(PointToPixelConverter(10));
            summaryWorksheet.Cells[5, 1].SetValue(VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Imo : null);
            // The "0" format shows a numeric IMO value as a whole number, without separators or
            // decimals.
            summaryWorksheet.Cells[5, 1].SetFormat(new CellValueFormat("0"));
            summaryWorksheet.Cells[5, 1].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[5, 1].SetHorizontalAlignment(RadHorizontalAlignment.Center);


            summaryWorksheet.Cells[5, 3].SetIsBold(true);
            summaryWorksheet.Cells[5, 3].SetFontSize(PointToPixelConverter(10));
            summaryWorksheet.Cells[5, 3].SetValue("Vessel Type");
            summaryWorksheet.Cells[5, 3].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[5, 3].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            summaryWorksheet.Cells[5, 4, 5, 12].Merge();
            summaryWorksheet.Cells[5, 4, 5, 12].SetFontSize(PointToPixelConverter(10));
            summaryWorksheet.Cells[5, 4, 5, 12].SetValue(VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Type : null);
            summaryWorksheet.Cells[5, 4, 5, 12].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[5, 4, 5, 12].SetHorizontalAlignment(RadHorizontalAlignment.Center);


            summaryWorksheet.Cells[6, 0].SetIsBold(true);
            summaryWorksheet.Cells[6, 0].SetFontSize(PointToPixelConverter(10));
            summaryWorksheet.Cells[6, 0].SetValue("Period");
            summaryWorksheet.Cells[6, 0].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[6, 0].SetHorizontalAlignment(RadHorizontalAlignment.Center);


            summaryWorksheet.Cells[6, 1, 6, 2].SetFontSize(PointToPixelConverter(10));
            summaryWorksheet.Cells[6, 1, 6, 2].Merge();

            // The period is written only when both filter dates are set, using the short date
            // pattern of the current culture; otherwise the merged cell stays empty.
            if (DefectsFilterView != null && DefectsFilterView.Filter != null)
            {
                if (DefectsFilterView.Filter.StartDate.HasValue && DefectsFilterView.Filter.EndDate.HasValue)
                {
                    summaryWorksheet.Cells[6, 1, 6, 2].SetValue(DefectsFilterView.Filter.StartDate.Value.ToShortDateString() + " To " + DefectsFilterView.Filter.EndDate.Value.ToShortDateString());

                }
            }

            summaryWorksheet.Cells[6, 1, 6, 2].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[6, 1, 6, 2].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            // Row 8 is a taller spacer row between the summary block and the column headers in row
            // 9.
            summaryWorksheet.Rows[8].SetHeight(new RowHeight(PointToPixelConverter(22.5), true));

            #endregion

            return summaryWorksheet;
        }

        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, Int32 numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            // Header cells are shifted right by one column for each grid group descriptor, as the
            // data rows are.
            var rowIndex = numberOfGroupDescriptors;

            worksheet.Rows[9].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));
            // A named custom style is added to the workbook and then applied to each header cell
            // by name.
            var s = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            s = SpreadsheetHelper.SetGridHeaderRowStyle(s);

            var group = Convert.ToString(columns[0].ColumnGroupName) ?? string.Empty;

            // Header text is taken from a TextBlock header's text, from the first TextBlock found
            // inside a Grid header, or from ToString of any other header, and is always
            // upper-cased.
            for (var j = 0; j < columns.Count; j++)
            {
                if (columns[j].Header is TextBlock)
                {
                    worksheet.Cells[9, rowIndex + j].SetValue((columns[j].Header as TextBlock).Text.ToUpper());
                }
                else if (columns[j].Header is Grid)
                {
                    var grid = (Grid)columns[j].Header;

                    worksheet.Cells[9, rowIndex + j].SetValue(grid.FindChildByType<TextBlock>().Text.ToUpper());
                }
                else
                    worksheet.Cells[9, rowIndex + j].SetValue(columns[j].Header.ToString().ToUpper());
                worksheet.Cells[9, rowIndex + j].SetStyleName("GridHeaderRowStyle");
            }
        }

        private double PointToPixelConverter(double point)
        {
            // Heights are given in points and divided by 0.75 to get pixels. For example, 15 pt
            // becomes 20 px.
            return (point / 0.75);
        }

        /// <summary>
        /// Writes one row for each item and one cell for each exported column. Each value is read
        /// through the column's own binding with GetValueForItem, so displayed member paths are
        /// respected.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, Int32 startRowIndex, Int32 startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            // Every data cell shares one wrapped style, so long text grows within the 20 pt row
            // height set below rather than spilling into neighbouring cells.
            var s = workbook.Styles.Add("GridWrapDataRowStyle", CellStyleCategory.Custom, true);
            s = SpreadsheetHelper.SetGridDataRowStyle(s);
            s.BeginUpdate();
            s.IsWrapped = true;
            s.EndUpdate();

            for (var i = 0; i < items.Count; i++)
            {
                // Row indices start at 10 and run in item order. For example, item 0 goes in row
                // 10 and item 5 in row 15.
                worksheet.Rows[10 + i].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                for (var j = 0; j < columns.Count; j++)
                {
                    var val = columns[j].GetValueForItem(items[i]);
                    Int32 rowIndex = i + 10;
                    Int32 columnIndex = startColumnIndex + j;
                    Double number = 0;
                    // Date values keep their date type. Anything that parses as a double is
                    // written as a number, and everything else as text; null is written as empty
                    // text.
                    if (val is DateTime?)
                    {
                        worksheet.Cells[rowIndex, columnIndex].SetValue((DateTime)val);
                    }
                    else if (Double.TryParse(Convert.ToString(val), out number))
                    {
                        worksheet.Cells[rowIndex, columnIndex].SetValue(number);
                    }
                    else
                    {
                        worksheet.Cells[rowIndex, columnIndex].SetValue(Convert.ToString(val) ?? string.Empty);
                    }
                    worksheet.Cells[rowIndex, columnIndex].SetStyleName("GridWrapDataRowStyle");
                }
            }
        }

        /// <summary>
        /// Acts only when the grid respects its localization language. The grid's Language tag is
        /// turned into a specific culture and applied to the current thread.
        /// </summary>
        private void SetCulture()
        {
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo exportCulture = null;
                exportCulture = dataGrid.Language.GetSpecificCulture();

                // The culture is saved only when it actually changes, so RestoreCulture does
                // nothing otherwise.
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, exportCulture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    this.cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = exportCulture;
                }
            }
        }

        private void RestoreCulture()
        {
            if (this.cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = this.cultureToRestore;
                this.cultureToRestore = null;
            }
        }

        #endregion

        #region Retrieve & Get Data

        /// <summary>
        /// Loads the logged-in crew member for the current vessel using the crew ids held by the
        /// module service. A cancelled call leaves OnBoardCrewDetails as it was.
        /// </summary>
        private async Task GetLoginUserDetail(CancellationToken token)
        {
            // Each AddIsBusy is balanced by a RemoveIsBusy in the finally block, so cancellation
            // does not leave the view busy.
            AddIsBusy();

            var request = new OnboardCrewMemberDetailRequest()
            {
                CrewId = VMService.ModuleService.VesselUserDetail.CrewId,
                CrewIdTp = VMService.ModuleService.VesselUserDetail.CrwIdTp,
                VesselId = IsVesselView ? VMService.ModuleService.VesselDetails.VesselId : _vesselId
            };

            try
            {
                // The crew lookup is skipped when neither crew id is set.
                if (!string.IsNullOrWhiteSpace(request.CrewId) ||
                   !string.IsNullOrWhiteSpace(request.CrewIdTp))
                {
                    OnBoardCrewDetails = await VMService.DataService.VesselServiceCoreAPI.GetLoggedInCrewDetail(request, token);
                }
            }
            catch (OperationCanceledException ex)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Builds the breadcrumb for the selected tree node. GetChildComponentsAsync runs it in
        /// parallel with the node's subtree refresh.
        /// </summary>
        private async Task GetComponentAreaHierarcyPath(CancellationToken cancelToken)
        {
            _componentHierarchy = null;
            // A node with a ComponentId is treated as a component, which clears the area.
            // Otherwise the node's CategoryId is the area and its parent component, if any, is the
            // component.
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

            // Nodes with a SyaId are top system areas. They get a single-entry breadcrumb built
            // from the node itself instead of calling the service. The else branch below reads
            // SelectedCategoryComponent without a null check, so it expects a selection to be
            // present.
            if (SelectedCategoryComponent != null && string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId))
            {
                try
                {
                    // When neither id is set, no request is made and the breadcrumb list becomes
                    // null.
                    if (!string.IsNullOrWhiteSpace(_selectedSystemAreaId) || !string.IsNullOrWhiteSpace(_selectedComponentId))
                    {
                        var treeRequest = new ComponentCategoryTreeRequest()
                        {
                            CategoryId = _selectedSystemAreaId,
                            ComponentId = _selectedComponentId,
                            VesselId = _vesselId,
                            FunctionalArea = SystemAreaFunctionalType.Hotel

                        };

                        _componentHierarchy =
                            await
                                VMService.DataService.VesselServiceCoreAPI
                                    .GetComponentBreadcrumb(treeRequest, cancelToken);
                    }
                }
                catch (OperationCanceledException ex)
                {

                }

                if (_componentHierarchy != null && _componentHierarchy.Any())
                {
                    // The raw breadcrumb is also handed to the defect list, once the list exists.
                    if (_defectWorkOrders != null)
                    {
                        _defectWorkOrders.ComponentHierarchy = _componentHierarchy;
                    }
                    ComponentAreaHierarchyList =
                        new List<ComponentHierarchyResponseViewModel>(
                            _componentHierarchy.Select(
                                x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));

                    // The breadcrumb is ordered by Index from highest to lowest. For example,
                    // indices 0, 1, 2 are shown as 2, 1, 0.
                    ComponentAreaHierarchyList =
                        ComponentAreaHierarchyList.OrderByDescending(x => x.Index).ToList();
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

                    ComponentAreaHierarchyList = new List<ComponentHierarchyResponseViewModel>()
                    {
                        new ComponentHierarchyResponseViewModel
                            (new ComponentHierarchyResponse()
                            {
                                Name = SelectedCategoryComponent.Name,
                                TopSystemAreaId = SelectedCategoryComponent.SyaId
                            },
                            NavigationContext)
                    };
                }
            }
        }
        #endregion



        /// <summary>
        /// Opens the edit report-work-done view for the defect's PtrId and reference work id on the
        /// selected vessel, passing this view's ID.
        /// </summary>
        private void NavigateToViewWODetails(HotelDefectWorkBasketResponseViewModel defect)
        {
            if (defect != null && !string.IsNullOrWhiteSpace(defect.ReferenceHdwId))
            {
                VMService.ModuleNavigationService.HotelDefectManager.NavigateEditReportWorkDone(NavigationContext, ID,
                    SelectedVessel.Identifier, defect.PtrId, defect.ReferenceHdwId, true);
            }
        }

        /// <summary>
        /// A null or non-dictionary parameter is ignored, which leaves the vessel and the dashboard
        /// flag unchanged.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            var param = parameter as Dictionary<string, object>;

            if (param != null)
            {
                // The dashboard flag defaults to false when the key is absent. "UserMenuItemParam"
                // is indexed directly, so it must be present in the dictionary.
                IsFromDashboard = param.ContainsKey("IsFromVesselDashboard") ? Convert.ToBoolean(param["IsFromVesselDashboard"]) : false;
                SelectedVessel = param["UserMenuItemParam"] as UserMenuItem;

                if (SelectedVessel != null)
                {
                    _vesselId = SelectedVessel.Identifier;
                }

            }
        }

        private void InitialiseDefectFilter()
        {
            // A new start parameter is built on every call, so the filter always opens with these
            // defaults rather than the user's previous choices.
            var fparam = new HotelDefectManagerStartParameter();

            fparam.AssignedToMe = true;
            fparam.ReportedByMe = true;
            // The default filter covers today's midnight plus 30 days, with both assigned and
            // reported defects included.
            fparam.StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            fparam.EndDate = fparam.StartDate.Value.AddDays(30);
            fparam.ShowAllDefects = true;

            DefectsFilterView = new HotelDefectManagerSideFilterViewModel(NavigationContext, fparam, false);
            // Applying the filter goes through GetVesselDefects, which acts only when a
            // vessel-type menu item is chosen.
            DefectsFilterView.ApplyFilterAction = GetVesselDefects;
        }

        /// <summary>
        /// Subtree and breadcrumb loading is awaited first, so the list request uses ids the node
        /// has finished loading.
        /// </summary>
        private async Task GetChildComponents()
        {
            if (SelectedCategoryComponent != null)
            {
                await GetChildComponentsAsync();
                await GetDefectWorkOrders();
            }
        }
        #region Child Component Functions
        /// <summary>
        /// Reuses the current token rather than creating one, so it belongs to whichever load
        /// created that token.
        /// </summary>
        private async Task GetChildComponentsAsync()
        {
            var token = GetCurrentCancellationToken();

            if (SelectedVessel != null && SelectedCategoryComponent != null)
            {
                AddIsBusy();

                try
                {

                    // Both tasks run together. Cancelling either is swallowed, and the busy state
                    // is released in every case.
                    await Task.WhenAll(
                        SelectedCategoryComponent.RefreshHDMComponentSystemAreaTree(SelectedVessel.Identifier, token, false, _useTreeWithComponentHierarchy, false),
                        GetComponentAreaHierarcyPath(token)
                        );
                }
                catch (OperationCanceledException ex)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }
        #endregion



        private void OnSelectedVesselChanged()
        {
        }

        /// <summary>
        /// Callback for applying the filter. If no item is chosen, or the chosen item is not a
        /// vessel, nothing happens.
        /// </summary>
        private void GetVesselDefects()
        {
            if (DefectsFilterView != null && DefectsFilterView.SelectedMenuItem != null
                && DefectsFilterView.SelectedMenuItem.UserMenuItemType == UserMenuItemType.Vessel)
            {
                // The picker closes once a vessel is chosen. GetVesselDefectsAsync opens it again
                // only if no vessel is set.
                DefectsFilterView.IsVesselsOpen = false;
                // The counter check runs again only when the vessel picked in the filter differs
                // from the current one, or when there is no current vessel yet.
                _checkComponentCounters = SelectedVessel == null || SelectedVessel.Identifier != DefectsFilterView.SelectedMenuItem.Identifier;
                SelectedVessel = DefectsFilterView.SelectedMenuItem;
                isVesselChanged = false;
                // Started without awaiting, because the filter callback is synchronous.
                var tsk = GetVesselDefectsAsync();
            }
        }
        private async Task CheckIfComponentCounterUpdated(CancellationToken cancelToken)
        {

            // When counters are not up to date, a dialog lists the affected components. The flag
            // is always cleared afterwards, so the check runs at most once for each request.
            if (_checkComponentCounters)
            {
                // SelectedVessel is read without a check here. GetVesselDefectsAsync calls this
                // only with a vessel set.
                var request = new NonUpdatedCounterComponentRequest()
                {
                    VesselId = SelectedVessel.Identifier,
                    IsFromHotelMaintenance = true
                };

                AddIsBusy();
                List<NonUpdatedCounterComponentResponse> componentList = null;
                try
                {
                    componentList =
                        await
                            VMService.DataService.VesselServiceCoreAPI.GetNonUpdatedCounterComponent(
                                request, cancelToken);
                }
                catch (OperationCanceledException ex)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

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
            // The detail panel is marked as up to date whatever the check found; only
            // _isComponentCounterUpdated keeps the real result.
            if (DefectWorkOrderDetail != null)
            {
                DefectWorkOrderDetail.IsComponentCounterUpdated = true;
            }
            _checkComponentCounters = false;
        }

        private async Task GetVesselDefectsAsync()
        {

            // Any earlier load still running is cancelled before a new token is made, so that
            // results for a vessel the user has already left do not land in this view.
            ReleaseCurrentCancelationToken();

            var cancelToken = CreateCurrentCancelationToken();
            if (SelectedVessel != null)
            {
                // The counter check is awaited before either reload path starts.
                await CheckIfComponentCounterUpdated(cancelToken);
                // A full reload (position, header, tree setting, statistics, category tree and
                // task list) happens only when the vessel differs from the last one loaded, or
                // when the view was opened from the dashboard. Otherwise only the defect list is
                // fetched again. _vesselId is updated before the parallel calls because each of
                // them reads it.
                if (!SelectedVessel.Identifier.Equals(_vesselId) || IsFromDashboard)
                {
                    _vesselId = SelectedVessel.Identifier;

                    await Task.WhenAll(GetVesselPosition(cancelToken),
                                        GetVesselHeaderDetail(),
                                        CheckNewSystemAreaComponentTreeApplicable(cancelToken),
                                      GetHeaderStatistics(cancelToken));

                    // This runs after the WhenAll because the root tree node takes its name from
                    // VesselHeaderDetail, and the tree refresh reads
                    // _useTreeWithComponentHierarchy, and both are filled by that batch.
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
                // With no vessel chosen, the vessel picker is opened so that the user can choose
                // one. Nothing is loaded in this case.
                DefectsFilterView.IsVesselsOpen = true;
            }
        }



        /// <summary>
        /// The root node takes the vessel name, is marked HasChild, and uses the Hotel functional
        /// area. It is the single entry of CategoryComponent.
        /// </summary>
        private async Task InitialiseCategoryComponent()
        {
            ComponentCategoryTreeResponseViewModel categoryComponent = 
                new ComponentCategoryTreeResponseViewModel(
                    new ComponentCategoryTreeResponse()
                    {
                        Name=(VesselHeaderDetail!=null&&VesselHeaderDetail.VesselDetail!=null)? VesselHeaderDetail.VesselDetail.Name:null,
                        HasChild=true
                    }, NavigationContext,
                    new ComponentCategoryTreeParameters()
                    { FunctionalAreaType = SystemAreaFunctionalType.Hotel
                     
                    
                    }, false);

            if (CategoryComponent == null)
            {
                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
            }


            // The existing collection is cleaned up and reused rather than replaced, so bindings
            // to CategoryComponent keep the same instance.
            CategoryComponent.Cleanup();
            CategoryComponent.Add(categoryComponent);
            // The root is assigned to the field rather than the property so that the
            // SelectedCategoryComponent setter does not start GetChildComponents; the property
            // change is raised by hand on the next line, and the child tree is loaded once by the
            // awaited GetChildComponentsAsync below.
            _selectedCategoryComponent = CategoryComponent.FirstOrDefault();

            RaisePropertyChanged(() => SelectedCategoryComponent);

            await GetChildComponentsAsync();

            // Once the root's children are loaded, the first child becomes the selection through
            // the property setter, which loads that child's subtree and then its defect work
            // orders. If the root has no children, the root stays selected and no defect list is
            // requested here.
            if (_selectedCategoryComponent.ChildCategoryComponent != null && _selectedCategoryComponent.ChildCategoryComponent.Any())
            {
                SelectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault();
            }
        }

        /// <summary>
        /// Initialises the Hotel Task List view
        /// </summary>
        private void InitialiseHotelDefectTaskListView()
        {
            if (DefectTaskLists == null)
                DefectTaskLists = new HotelDefectTaskListViewModel(NavigationContext, VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Id : null);
        }

        /// <summary>
        /// Retrieves the Hotel Category Defecs
        /// </summary>
        /// <returns></returns>
        private async Task GetDefectWorkOrders()
        {
            // Nothing loads until the vessel header exists, because the collection is built from
            // its vessel id and name.
            if (VesselHeaderDetail != null)
            {
                // Creates the collection the first time a header exists. Later calls keep the same
                // instance and its handlers.
                InitDefectWorkOrders();

                // The detail view model is built anew on each load. The context menu is then
                // rebuilt from the my-task menu plus the detail menu, so entries from the previous
                // load are not kept.
                DefectWorkOrders.IsComponentCounterUpdated = true;

                // All three setters copy filter, tree and user values into the collection before
                // GetHotelDefectWorkOrdersAsync reads them.
                SetAdditionalFilters();
                SetSearchParameters();
                SetCategoryComponent();

                // Reads SelectedVessel without a check, so a vessel must be set before the list
                // loads.
                DefectWorkOrderDetail =
                    new HotelDefectWorkOrderDetailsViewModel(NavigationContext, false, SelectedVessel.Identifier, true);
                if (DefectWorkOrders != null && DefectWorkOrders.ContextMenu != null && DefectWorkOrderDetail != null && DefectWorkOrderDetail.ShowDetailsMenu != null)
                {
                    DefectWorkOrders.ContextMenu.Clear();
                    DefectWorkOrders.ContextMenu = DefectWorkOrders.GetMyTaskContextMenu();
                    DefectWorkOrders.ContextMenu.AddRange(DefectWorkOrderDetail.ShowDetailsMenu.ToList());
                }
                if (VesselHeaderDetail != null)
                {
                    // These replace the name and id that SetSearchParameters copied from
                    // SelectedVessel, so the header detail's values are the ones used.
                    DefectWorkOrders.VesselName = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : null;
                    DefectWorkOrders.VesselId = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Id : null;
                }
                await DefectWorkOrders.GetHotelDefectWorkOrdersAsync();

            }

            // This is cleared after every list load, so the dashboard flag forces at most one full
            // reload. The next call for the same vessel goes straight to GetDefectWorkOrders.
            IsFromDashboard = false;
        }

        private void InitDefectWorkOrders()
        {
            // The collection and its event handlers are created only once. Cleanup detaches the
            // same three handlers.
            if (DefectWorkOrders == null && _vesselHeaderDetail != null)
            {
                DefectWorkOrders = new HotelDefectWorkOrderCollectionViewModel(NavigationContext, _vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Id : null, _vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : null, ID, true);
                DefectWorkOrders.OnSelectedItemsChanged += OnSelectedItemChanged;
                DefectWorkOrders.OnRefreshComplete += RefreshListById;
                DefectWorkOrders.OnStatisticsChanged += RefreshStats;
            }
        }

        /// <summary>
        /// Fired by the list when its statistics change. It reloads the header statistics on the
        /// current token without awaiting.
        /// </summary>
        private void RefreshStats()
        {
            var tsk = GetHeaderStatistics(GetCurrentCancellationToken());
        }

        private void RefreshListById()
        {
            // _hdwId is the defect id received through the messenger. After a refresh, that row is
            // selected once and the id is cleared, so later refreshes do not move the selection.
            if (!string.IsNullOrWhiteSpace(_hdwId) && DefectWorkOrders.Any(x => x.HdwId == _hdwId))
            {
                DefectWorkOrders.Where(x => x.HdwId == _hdwId).ToList().ForEach(x => x.IsSelected = true);
                DefectWorkOrders.SelectedItem = DefectWorkOrders.Where(x => x.HdwId == _hdwId).FirstOrDefault();
                _hdwId = null;
            }
            // After every list refresh the collection is marked as up to date and its command
            // states are re-queried, so export and print follow the new rows and selection.
            if (DefectWorkOrders != null)
            {
                DefectWorkOrders.IsComponentCounterUpdated = true;
                DefectWorkOrders.RaiseCommandChanges();
            }

            RaiseCommandChanges();
        }

        private void SelectDefaultSystemArea()
        {
            // isVesselChanged stops repeated automatic selection. Refresh and vessel changes reset
            // it to false.
            if (!isVesselChanged)
            {
                if (SelectedCategoryComponent.ChildCategoryComponent != null && SelectedCategoryComponent.ChildCategoryComponent.Any())
                {
                    SelectedCategoryComponent = SelectedCategoryComponent.ChildCategoryComponent.FirstOrDefault();
                }

                isVesselChanged = true;
            }
        }

        #region Set Search Parameters

        /// <summary>
        /// Copies every filter field into the list collection. SelectedVessel must be set, because
        /// its name and id are read without a null check.
        /// </summary>
        private void SetSearchParameters()
        {
            if (DefectsFilterView != null && DefectsFilterView.Filter != null && DefectWorkOrders != null)
            {
                DefectWorkOrders.FromDate = DefectsFilterView.Filter.StartDate;
                DefectWorkOrders.ToDate = DefectsFilterView.Filter.EndDate;
                DefectWorkOrders.IsCritical = DefectsFilterView.Filter.IsCritical;
                DefectWorkOrders.IsTemporaryFix = DefectsFilterView.Filter.IsTemporaryFix;
                DefectWorkOrders.ShowTechnicalDefect = DefectsFilterView.Filter.ShowTechnicalDefect;
                DefectWorkOrders.ShowRequireTechnicalDefect = DefectsFilterView.Filter.ShowRequireTechnicalDefect;
                DefectWorkOrders.ShowAllDefects = DefectsFilterView.Filter.ShowAllDefects;
                DefectWorkOrders.ShowDue = DefectsFilterView.Filter.ShowDue;
                DefectWorkOrders.ShowOverdue = DefectsFilterView.Filter.ShowOverdue;
                DefectWorkOrders.AssignedToMe = DefectsFilterView.Filter.AssignedToMe;
                DefectWorkOrders.ReportedByMe = DefectsFilterView.Filter.ReportedByMe;
                DefectWorkOrders.HasDeletedDefects = DefectsFilterView.Filter.HasDeletedDefects;
                DefectWorkOrders.Priority = _priorities;
                DefectWorkOrders.Status = _statuses;
                DefectWorkOrders.VesselName = SelectedVessel.DisplayText;
                DefectWorkOrders.VesselId = SelectedVessel.Identifier;
                // Blank user or rank ids are sent as null rather than as empty strings.
                DefectWorkOrders.UserId = _user != null && !string.IsNullOrWhiteSpace(_user.UsrId) ? _user.UsrId : null;
                DefectWorkOrders.RankId = _user != null && !string.IsNullOrWhiteSpace(_user.RankId) ? _user.RankId : null;


                // ShowRequireTechnicalDefect is reset on the filter after it has been copied, so
                // it applies to this one load only.
                if (DefectsFilterView.Filter.ShowRequireTechnicalDefect)
                {
                    DefectsFilterView.Filter.ShowRequireTechnicalDefect = false;
                }
            }
        }

        private void SetCategoryComponent()
        {
            if (SelectedCategoryComponent != null && DefectWorkOrders != null)
            {
                DefectWorkOrders.SelectedCategoryComponent = SelectedCategoryComponent;
                // A blank CategoryId is turned into null; ComponentId and SyaId are passed as they
                // are. For example, a node with CategoryId "A", no ComponentId and
                // ParentComponentId "P" gives SystemAreaId "A" and ComponentId "P".
                DefectWorkOrders.SystemAreaId = !string.IsNullOrWhiteSpace(SelectedCategoryComponent.CategoryId) ? SelectedCategoryComponent.CategoryId : null;
                DefectWorkOrders.ComponentId = SelectedCategoryComponent.ComponentId;
                DefectWorkOrders.TopSystemAreaId = SelectedCategoryComponent.SyaId;

                // When the node has a parent component, that parent's id replaces ComponentId.
                // This matches the breadcrumb logic in GetComponentAreaHierarcyPath.
                if (!string.IsNullOrWhiteSpace(SelectedCategoryComponent.ParentComponentId))
                {
                    DefectWorkOrders.ComponentId = SelectedCategoryComponent.ParentComponentId;
                }
            }

        }

        private void SetAdditionalFilters()
        {
            _priorities = null;
            _statuses = null;

            // Filters are found by their label. A missing filter leaves the matching list null,
            // and each item of a filter that is found must be a MenuItemCheckbox of
            // HotelDefectAttributeDetail for the casts to succeed.
            var priorityfilter = DefectsFilterView.Filters.FirstOrDefault(x => x is MenuItemMultiSelection && (x as MenuItemMultiSelection).Label == Constant.PriorityFilterName) as MenuItemMultiSelection;

            if (priorityfilter != null && priorityfilter.Items != null && priorityfilter.Items.Any())
            {
                // A priority list is sent only when some but not all priorities are checked. When
                // all are checked, _priorities stays null, which leaves priority unfiltered.
                // Status, by contrast, always sends the checked list; that list can be empty when
                // nothing is checked.
                if (!(priorityfilter.Items.Count() == priorityfilter.Items.Where(x => x.IsChecked).Count()))
                {
                    // For example, with 4 priorities of which 2 are checked, the 2 HdaIds are
                    // sent; with all 4 checked, nothing is sent.
                    _priorities =
                        priorityfilter.Items.Where(x => x.IsChecked).Select(y => ((MenuItemCheckbox<HotelDefectAttributeDetail>)y).Entity.HdaId).ToList();
                }
            }

            var statusfilter = DefectsFilterView.Filters.FirstOrDefault(x => x is MenuItemMultiSelection && (x as MenuItemMultiSelection).Label == Constant.StatusFilterName) as MenuItemMultiSelection;

            if (statusfilter != null && statusfilter.Items != null && statusfilter.Items.Any())
            {
                _statuses =
                    statusfilter.Items.Where(x => x.IsChecked).Select(y => ((MenuItemCheckbox<HotelDefectAttributeDetail>)y).Entity.HdaId).ToList();
            }
        }

        #endregion

        private void OnSelectedItemChanged()
        {
            if (DefectWorkOrderDetail == null)
            {
                // Reads SelectedVessel without a check, so a vessel must already be set.
                DefectWorkOrderDetail =
                   new HotelDefectWorkOrderDetailsViewModel(NavigationContext, false, SelectedVessel.Identifier, true);
            }

            // Details are shown only when exactly one defect is selected. Selecting several, or
            // none, hides the detail panel.
            if (DefectWorkOrders != null && DefectWorkOrders.SelectedItems != null && DefectWorkOrders.SelectedItems.Count == 1 && DefectWorkOrders.SelectedItem != null)
            {
                IsShowDetails = true;
                // The single selected row is sent over the messenger, tagged with this navigation
                // context's ID, or with null when there is no context.
                Messenger.Default.Send<SelectionMessage<HotelDefectWorkBasketResponseViewModel>>(
                    new SelectionMessage<HotelDefectWorkBasketResponseViewModel>(DefectWorkOrders.SelectedItem, NavigationContext != null ? NavigationContext.ID : null, null));
            }
            else
            {
                IsShowDetails = false;
                DefectWorkOrderDetail.IsVisible = false;
            }
            RaiseCommandChanges();
        }

        #region Vessel Positions
        /// <summary>
        /// Retrieves the Vessel Next Position Details
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private async Task GetVesselPosition(CancellationToken cancelToken)
        {
            AddIsBusy();

            List<VesselPosition> vesselPositions = null;

            VesselPosition nextPosition = null;

            // The old position is cleaned up and cleared before the call, so RemainingDaysStatus
            // shows empty text while the request runs.
            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }

            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // Positions are requested for a one-element vessel array. For example,
                    // positions arriving in 5 days and in 2 days yield the one arriving in 2 days.
                    vesselPositions = await VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new[] { _vesselId }, cancelToken);
                }
            }
            catch (OperationCanceledException exOp)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // The earliest DateOfArrival among the returned positions counts as the next position.
            if (vesselPositions != null && vesselPositions.Any())
                nextPosition = vesselPositions.OrderBy(x => x.DateOfArrival).FirstOrDefault();

            // Without a known position, a placeholder view model is built from the vessel id and
            // name. When the vessel has no display text, VesselNextPosition stays null and
            // RemainingDaysStatus is empty.
            if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier) && !string.IsNullOrWhiteSpace(SelectedVessel.DisplayText))
                VesselNextPosition = nextPosition != null
                                                         ? new VesselPostionViewModel(nextPosition, NavigationContext)
                                                         : new VesselPostionViewModel(NavigationContext, SelectedVessel.Identifier, SelectedVessel.DisplayText);

        }


        #endregion

        /// <summary>
        /// Gets the current vessel user through the service locator's data service rather than
        /// VMService. A cancelled call leaves _user as it was.
        /// </summary>
        private async Task GetCurrentUser(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _user = await ServiceLocator.Current.GetInstance<IDataService>().SSSharedAPI.GetCurrentVeselUser(token);
            }
            catch (OperationCanceledException xo)
            {
            }
            RemoveIsBusy();
        }

        #region Headers and Statistics
        private async Task GetHeaderStatistics(CancellationToken token)
        {
            // The old collection is cleaned up and dropped first. If the call then returns
            // nothing, HeaderStatistics stays null.
            if (HeaderStatistics != null)
            {

                HeaderStatistics.Cleanup();
                HeaderStatistics.Clear();
                HeaderStatistics = null;

            }

            List<StatisticsHeaderResponse> result = null;
            List<HotelDefectWorkOrderStatistic> officeResponse = null;
            // In the vessel view the request uses the module's vessel id; elsewhere it uses
            // _vesselId. Its UserId is null until GetCurrentUser has run, which is why
            // RefreshAsync awaits the user first.
            StatisticHeaderRequest request = GetRequest();

            AddIsBusy();

            try
            {
                if (IsVesselView && request != null)
                {
                    result =
                                await VMService.DataService.SSMarineAPI.GetMyTasksStatisticsHeader(request, token);
                }
                else if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    officeResponse = await VMService.DataService.VesselHDMService.GetHDMStatistics(_vesselId, token);
                }
            }
            catch (OperationCanceledException ex)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Statistics come from two sources. The vessel view uses the per-user my-tasks header.
            // Other views use the office per-vessel statistics, which are mapped into the same
            // response shape.
            if (!IsVesselView && officeResponse != null && officeResponse.Any())
            {
                result = TransformResult(officeResponse);
            }

            if (result != null && result.Any())
            {
                HeaderStatistics = new SpecialisedObservableCollection<StatisticsHeaderResponseViewModel>(NavigationContext,
                    result.Select(x => new StatisticsHeaderResponseViewModel(x, NavigationContext, false)));
            }


        }

        /// <summary>
        /// Needs the module's VesselUserDetail, and in the vessel view also its VesselDetails,
        /// because both are read without checks.
        /// </summary>
        private StatisticHeaderRequest GetRequest()
        {
            return
                new StatisticHeaderRequest()
                {
                    CrewId = VMService.ModuleService.VesselUserDetail.CrewId,
                    CrewIdTp = VMService.ModuleService.VesselUserDetail.CrwIdTp,
                    VesselId = IsVesselView ? VMService.ModuleService.VesselDetails.VesselId : _vesselId,
                    UserId = _user != null ? _user.UsrId : null
                };
        }

        /// <summary>
        /// Maps the office statistics field by field (Count, Id and Statistic). Null or empty input
        /// gives null, which leaves the header empty.
        /// </summary>
        private List<StatisticsHeaderResponse> TransformResult(List<HotelDefectWorkOrderStatistic> officeResponse)
        {
            if (officeResponse != null && officeResponse.Any())
            {
                return officeResponse.Select(r => new StatisticsHeaderResponse()
                {
                    Count = r.Count,
                    Id = r.Id,
                    Statistic = r.Statistic
                }).ToList();
            }

            return null;
        }

        /// <summary>
        /// Reuses one header view model, points it at _vesselId, and awaits its refresh under the
        /// busy state.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;

            if (SelectedVessel != null && string.IsNullOrWhiteSpace(SelectedVessel.DisplayText))
            {
                SelectedVessel.DisplayText = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : null;
            }

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        #endregion

        /// <summary>
        /// Message handler that opens the add or edit hotel defect view for the sent component on
        /// _vesselId. It passes this view's ID and marks the start parameter as coming from the
        /// crew task screen.
        /// </summary>
        private void OpenAddDefectDialog(HDMComponentDetailResponseViewModel selectedComponent)
        {
            VMService.ModuleNavigationService.HotelDefectManager.NavigateAddEditHotelDefectNavigationView(
                NavigationContext, _vesselId, selectedComponent, ID, new HotelDefectManagerStartParameter()
                {
                    IsFromCrewTask = true,
                });
        }

        /// <summary>
        /// If a message arrives before the list exists, the id is only stored; RefreshListById uses
        /// it after a later load.
        /// </summary>
        private void RefreshDefectList(string hdwId)
        {
            _hdwId = hdwId;

            if (DefectWorkOrders != null)
            {
                var t = RefreshListingAsync();
            }
        }

        /// <summary>
        /// A false message is ignored. A true one reloads only when the list already exists.
        /// </summary>
        private void RefreshDefectList(bool response)
        {
            if (response)
            {
                if (DefectWorkOrders != null)
                {
                    var t = RefreshListingAsync();
                }
            }
        }

        #region Refresh Commands


        /// <summary>
        /// Runs the counter check, the statistics and the list reload one after another on the
        /// current token. DefectWorkOrders must already exist.
        /// </summary>
        private async Task RefreshListingAsync()
        {
            await CheckIfComponentCounterUpdated(GetCurrentCancellationToken());
            await GetHeaderStatistics(GetCurrentCancellationToken());
            await DefectWorkOrders.GetHotelDefectWorkOrdersAsync();
        }

        /// <summary>
        /// Refresh button handler. It forces the counter check and then reloads without changing
        /// the vessel, tree or filter.
        /// </summary>
        private void RefreshListing()
        {
            _checkComponentCounters = true;
            var load = RefreshListingAsync();
        }

        private bool CanNavigateToMaintenanceHistory()
        {
            // Opening maintenance history needs this module security permission and a selected
            // vessel with an id.
            bool isAuthorized = VMService.ModuleService.GetSecurityKey("HotelDefectManager", "B0B1F907-78A2-42A0-B9ED-3B3FCD2A9D08").Permission;

            return SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier) && isAuthorized;
        }

        /// <summary>
        /// Passes the selected vessel item and true to the maintenance history navigation.
        /// </summary>
        private void NavigateToMaintenanceHistory()
        {
            VMService.ModuleNavigationService.HotelDefectManager.NavigateToHotelDefectMaintenanceHistory(SelectedVessel, true);
        }
        #endregion
        private MenuItem CreateActionGroup()
        {
            var menu = new MenuItem();

            menu.Items.Add(new MenuItem(Constant.Refresh, Constant.Refresh, Constant.RefreshGeometry, RefreshCommand)
            {
                DisplaySize = DisplaySize.Small
            });

            return menu;
        }

        private MenuItem CreateReportGroup()
        {
            var menu = new MenuItem();

            // One drop-down holding a single "Individual Hotel Defect" entry bound to the print
            // command. The icon is passed as the string "PrintGeometry".
            var button = new MenuItemDropDownButton("Hotel Defect Manager", "PrintGeometry", new[] { new MenuItem("Individual Hotel Defect", "Individual Hotel Defect", null, PrintHotelDefectManagerDetailsReportCommand) })
            {
                DisplaySize = DisplaySize.Small
            };

            menu.Items.Add(button);

            return menu;
        }

        /// <summary>
        /// Asks only for the attribute type that controls the tree shape. A blank _vesselId skips
        /// the call entirely, which gives false.
        /// </summary>
        private async Task CheckNewSystemAreaComponentTreeApplicable(CancellationToken token)
        {
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;
            AddIsBusy();

            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselSpecificAttribute =
                        await
                            VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(
                                new GetVesselSpecificAttributesRequest
                                {
                                    VesselId = _vesselId,
                                    AttributeType =
                                        new List<VesselSpecificAttributeType>
                                        {
                                            VesselSpecificAttributeType.HDMUseTreeWithComponentHierarchy
                                        }
                                }, token);
                }
            }
            catch (OperationCanceledException ex)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The component-hierarchy tree is used only when the vessel attribute is present and
            // its bit is set. A missing attribute, a missing bit or a failed call all mean false.
            if (vesselSpecificAttribute != null &&
                vesselSpecificAttribute.Any(
                    x =>
                        x.VlkIdLookupCode ==
                        VesselSpecificAttributeType.HDMUseTreeWithComponentHierarchy.GetKeyValue()))
            {
                // Picks the first attribute matching the same lookup code that the Any test above
                // found.
                VesselSpecificAttribute specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.HDMUseTreeWithComponentHierarchy.GetKeyValue());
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

        #region Complete Job Library
        /// <summary>
        /// At most one indicator exists at a time. Its completion handler releases it, and the
        /// print finally block releases it as well.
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

        #endregion

        #region Private Commands
        private bool CanPrintHotelDefectManagerDetailsReport()
        {
            return DefectWorkOrders != null &&
                    DefectWorkOrders.SelectedItems != null && DefectWorkOrders.SelectedItemCount > 0 &&
                    SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier);
        }

        private void PrintHotelDefectManagerDetailsReport()
        {
            // Started without awaiting, because RelayCommand actions are synchronous.
            Task t = PrintHotelDefectManagerDetailsReportAsync();
        }
        private async Task PrintHotelDefectManagerDetailsReportAsync()
        {
            // The selected defect ids are joined with commas into one string and passed as the
            // single value of the @HdwId report parameter.
            string hdwIds = string.Join(",", DefectWorkOrders.SelectedItems.Select(x => x.HdwId).ToList());

            AddIsBusy();
            // Printing releases and recreates the shared current token, just as the loads do.
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();
            try
            {
                ReportLight reportRequest =

                    await
                        VMService.DataService.ReportMaintainerService.GetReportLightByFilename(
                            ReportMaster.IndividualHotelDefect
                                .GetKeyValue(), token);

                if (reportRequest != null)
                {
                    // The report is always exported as PDF.
                    reportRequest.ReportFormat = ReportExportTypes.PDF;

                    //Set values to the report parameters
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        //Filled the VesselId parameter value
                        if (reportParameter.ParameterName.Contains("@VesselId"))
                        {
                            reportParameter.ValueToSet = new List<object> { _vesselId };
                        }
                        // Names are matched with Contains, so any parameter whose name includes
                        // @HdwId receives the joined ids. For example, ids A and B give the single
                        // value "A,B".
                        if (reportParameter.ParameterName.Contains("@HdwId"))
                        {
                            reportParameter.ValueToSet = new List<object> { hdwIds };
                        }

                    }

                    //Create Progress Indicator for the Report Generation
                    CreateProgess();

                    //Export the Report
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    // When no report definition is found for the file name, an error is shown and
                    // nothing is exported.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found");
                }
            }

            catch (OperationCanceledException ex)
            {

            }
            finally
            {
                RemoveIsBusy();
                // Cleanup runs here as well as on ProgressComplete. CleanupProgess checks for
                // null, so a second call does nothing.
                CleanupProgess();
            }
        }

        /// <summary>
        /// Detaches the completion handler before dropping the indicator, so it no longer calls
        /// back into this view model.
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

        /// <summary>
        /// Messenger registrations and child event handlers are removed before the children are
        /// cleaned up, so no callbacks reach a half-disposed view model.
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
                _defectWorkOrders.OnSelectedItemsChanged -= OnSelectedItemChanged;
                _defectWorkOrders.OnRefreshComplete -= RefreshListById;
                _defectWorkOrders.OnStatisticsChanged -= RefreshStats;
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

            // Each breadcrumb view model is cleaned up before the list is cleared and dropped.
            if (ComponentAreaHierarchyList != null)
            {
                ComponentAreaHierarchyList.ForEach(x => x.Cleanup());
                ComponentAreaHierarchyList.Clear();
                ComponentAreaHierarchyList = null;
            }

            if (_reportsGroup != null)
            {
                _reportsGroup.Cleanup();
                _reportsGroup = null;
            }

            // Commands are set to null, so a later read would build new ones. The export and
            // row-navigation commands are kept.
            _componentHierarchy = null;
            _refreshCommand = null;
            _printHotelDefectManagerDetailsReportCommand = null;
            _navigateToMaintenanceHistoryCommand = null;
            // The base cleanup runs last, after this class has released its own children.
            base.Cleanup();
        }
    }
}
