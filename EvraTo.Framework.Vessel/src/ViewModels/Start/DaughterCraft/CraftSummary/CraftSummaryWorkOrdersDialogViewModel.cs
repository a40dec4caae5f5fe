/*
 * Loads a daughter craft's header details, vessel configuration and work-order list, and shows
 * them with three mutually exclusive filters: all, overdue and due. RefreshAsync loads the header
 * and configuration in parallel. It then builds WorkOrders, whose OnRefreshComplete callback
 * copies the loaded rows into an unfiltered snapshot, computes the filter counts and applies the
 * initial filter. Filter commands refill WorkOrders from that snapshot. Row commands open the work
 * basket or an HSE assessment, using the configuration flags to choose the assessment screen.
 * ExportToExcel builds an .xlsx workbook from a grid under the grid's culture, saves it through a
 * file dialog and opens it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.Vessel.ViewModels.Start.Data.DaughterCraft;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Forms;

namespace EvraTo.Framework.Vessel.ViewModels.Start.DaughterCraft.CraftSummary
{
    public class CraftSummaryWorkOrdersDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Set only by RefreshAsync and read by every request, export title and navigation, so each
        /// action works on the vessel from the last refresh.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Unfiltered copy of the last loaded rows; each filter clears WorkOrders and refills it
        /// from here, so the full list survives switching filters.
        /// </summary>
        private CraftSummaryWorkBasketCollectionViewModel _workOrdersForFilter;
        /// <summary>
        /// Non-null only between SetCulture and RestoreCulture, and only when SetCulture actually
        /// changed the thread culture.
        /// </summary>
        private CultureInfo _cultureToRestore;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private CraftSummaryWorkBasketCollectionViewModel _workOrders;
        private bool _isAllWorkOrderFilterSelected;
        private int _allWorkOrderCount;
        private bool _isOverdueWorkOrderFilterSelected;
        private int _overdueWorkOrderCount;
        private bool _isDueWorkOrderFilterSelected;
        private int _dueWorkOrderCount;
        private bool _pmsWorkOrdersCanUseRiskAssessment;
        private string _header;
        private bool _enableHseAndSafetyPrecautionsInSWO;
        #endregion

        #region Properties

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        public CraftSummaryWorkBasketCollectionViewModel WorkOrders
        {
            get => _workOrders;
            set => Set(() => WorkOrders, ref _workOrders, value);
        }

        /// <summary>
        /// The three Is*FilterSelected flags are set together by the filter methods, so exactly one
        /// is true after any filter runs.
        /// </summary>
        public bool IsAllWorkOrderFilterSelected
        {
            get => _isAllWorkOrderFilterSelected;
            set => Set(() => IsAllWorkOrderFilterSelected, ref _isAllWorkOrderFilterSelected, value);
        }

        public int AllWorkOrderCount
        {
            get => _allWorkOrderCount;
            set => Set(() => AllWorkOrderCount, ref _allWorkOrderCount, value);
        }

        /// <summary>
        /// Also set from the navigation parameter in RefreshAsync before data arrives, where it
        /// chooses the filter applied once the list loads.
        /// </summary>
        public bool IsOverdueWorkOrderFilterSelected
        {
            get => _isOverdueWorkOrderFilterSelected;
            set => Set(() => IsOverdueWorkOrderFilterSelected, ref _isOverdueWorkOrderFilterSelected, value);
        }
        public int OverdueWorkOrderCount
        {
            get => _overdueWorkOrderCount;
            set => Set(() => OverdueWorkOrderCount, ref _overdueWorkOrderCount, value);
        }

        public bool IsDueWorkOrderFilterSelected
        {
            get => _isDueWorkOrderFilterSelected;
            set => Set(() => IsDueWorkOrderFilterSelected, ref _isDueWorkOrderFilterSelected, value);
        }
        public int DueWorkOrderCount
        {
            get => _dueWorkOrderCount;
            set => Set(() => DueWorkOrderCount, ref _dueWorkOrderCount, value);
        }

        /// <summary>
        /// Copied from the vessel configuration; false when the configuration could not be loaded,
        /// which sends HSE navigation to the view-only path.
        /// </summary>
        public bool PmsWorkOrdersCanUseRiskAssessment
        {
            get => _pmsWorkOrdersCanUseRiskAssessment;
            set => Set(() => PmsWorkOrdersCanUseRiskAssessment, ref _pmsWorkOrdersCanUseRiskAssessment, value);
        }

        /// <summary>
        /// SetHeader writes this value into the merged title cells of row 4 of an export.
        /// </summary>
        public string Header
        {
            get
            {
                return _header;
            }

            set
            {
                Set(() => Header, ref _header, value);
            }
        }

        /// <summary>
        /// Combined with IsShipWorkOrder in NavigateToHseAssessment to let ship work orders use the
        /// link screen even when PmsWorkOrdersCanUseRiskAssessment is false.
        /// </summary>
        public bool EnableHseAndSafetyPrecautionsInSWO
        {
            get
            {
                return _enableHseAndSafetyPrecautionsInSWO;
            }

            set
            {
                Set(() => EnableHseAndSafetyPrecautionsInSWO, ref _enableHseAndSafetyPrecautionsInSWO, value);
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Subscribes to bool messages sent with this view model's ID as token so other screens can
        /// ask for a reload; Cleanup removes the same registration.
        /// </summary>
        public CraftSummaryWorkOrdersDialogViewModel() : base("Work Orders", "Work Orders")
        {
            Messenger.Default.Register<bool>(this, ID, RefreshListing);
        }

        /// <summary>
        /// Ignores any parameter that is not a VesselListParameter, leaving the current data in
        /// place.
        /// </summary>
        public async override Task RefreshAsync(Object parameter)
        {
            if (parameter != null && parameter is VesselListParameter)
            {
                var param = parameter as VesselListParameter;
                _vesselId = param.VesselId;
                IsOverdueWorkOrderFilterSelected = param.IsOverdue;
                // Releases the previous token before taking a new one, so a configuration request
                // from an earlier refresh is not reused by this one.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                // Header and configuration are awaited before the list is requested, so the HSE
                // flags already hold this vessel's values when rows can be clicked.
                await Task.WhenAll(GetVesselHeaderDetail(), GetVesselConfigurationDetails(token));
                var request = GetWorkBasketDetailRequest();
                // AddAllWorkOrdersForFilter copies whatever WorkOrders holds at the moment it
                // runs, so it is handed over as the collection's OnRefreshComplete callback
                // instead of being called here, where the collection would still be empty.
                WorkOrders = new CraftSummaryWorkBasketCollectionViewModel(NavigationContext) { OnRefreshComplete = AddAllWorkOrdersForFilter };
                WorkOrders.RefreshCollection(request);
            }
        }

        /// <summary>
        /// Asks for current-month overdue, previous-months overdue and due rows together;
        /// RefreshListing reuses this request so a reload returns the same set.
        /// </summary>
        private WorkBasketDetailRequest GetWorkBasketDetailRequest()
        {
            return new WorkBasketDetailRequest { VesselId = _vesselId, ShowCurrentMonthOverdue = true, ShowPreviousMonthsOverdue = true, ShowDue = true };
        }

        /// <summary>
        /// Creates the header view model once and reuses it on later refreshes, only changing its
        /// vessel id before reloading.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            // AddIsBusy and RemoveIsBusy are paired through finally so the busy state is released
            // even when RefreshDetail throws.
            AddIsBusy();
            try
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// A blank vessel id skips the service call, and a cancelled call is swallowed; in both
        /// cases vesselConfiguration stays null and both flags become false.
        /// </summary>
        private async Task GetVesselConfigurationDetails(CancellationToken cancellationToken)
        {
            VesselConfigurationDetails vesselConfiguration = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselConfiguration = await VMService.DataService.VesselServiceCoreAPI.GetVesselConfigurationDetailsByVesselId(_vesselId, cancellationToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // Other exceptions leave through the finally block before these lines, so the flags
            // keep their previous values in that case.
            PmsWorkOrdersCanUseRiskAssessment = vesselConfiguration != null && vesselConfiguration.PMSWorkOrdersCanUseRiskAssessment;
            EnableHseAndSafetyPrecautionsInSWO = vesselConfiguration != null && vesselConfiguration.EnableHseAndSafetyPrecautionsInSWO;
        }

        private void GetWorkOrderDetails(WorkBasketDetailRequest request)
        {
            WorkOrders = new CraftSummaryWorkBasketCollectionViewModel(NavigationContext);
            WorkOrders.RefreshCollection(request);
        }

        /// <summary>
        /// Rebuilds the snapshot, then recomputes the counts and reapplies a filter. Overdue is
        /// applied when IsOverdueWorkOrderFilterSelected is true; any other state, including All,
        /// falls back to Due.
        /// </summary>
        private void AddAllWorkOrdersForFilter()
        {
            _workOrdersForFilter = new CraftSummaryWorkBasketCollectionViewModel(NavigationContext);
            if (WorkOrders != null && WorkOrders.Any())
            {
                foreach (WorkBasketDetailResponseViewModel item in WorkOrders)
                    _workOrdersForFilter.Add(item);
            }
            SetFilterCounts();

            if (IsOverdueWorkOrderFilterSelected)
                OverdueWorkOrderFilter();
            else
                DueWorkOrderFilter();
        }

        /// <summary>
        /// With an empty snapshot the counts are not reset and keep the values from the previous
        /// load.
        /// </summary>
        private void SetFilterCounts()
        {
            if (_workOrdersForFilter != null && _workOrdersForFilter.Any())
            {
                AllWorkOrderCount = _workOrdersForFilter.Count();
                // Overdue and due test independent flags, so one row can be counted in both. For
                // example, 10 rows with 4 overdue, 7 due and 1 flagged both ways give counts 10, 4
                // and 7.
                OverdueWorkOrderCount = _workOrdersForFilter.Where(x => x.IsOverduePeriodVisible || x.IsOverDueVisible).Count();
                DueWorkOrderCount = _workOrdersForFilter.Where(x => x.IsDue).Count();
            };
        }

        #endregion

        #region Commands



        private RelayCommand _allWorkOrderFilterCommand;
        public RelayCommand AllWorkOrderFilterCommand
        {
            get
            {
                // Each command is created on first access and cached; Cleanup nulls some of these
                // fields, so a later access builds a new instance.
                return _allWorkOrderFilterCommand ?? (_allWorkOrderFilterCommand = new RelayCommand(AllWorkOrderFilter));
            }
        }

        private RelayCommand _overdueWorkOrderFilterCommand;
        public RelayCommand OverdueWorkOrderFilterCommand
        {
            get
            {
                return _overdueWorkOrderFilterCommand ?? (_overdueWorkOrderFilterCommand = new RelayCommand(OverdueWorkOrderFilter));
            }
        }

        private RelayCommand _dueWorkOrderFilterCommand;
        public RelayCommand DueWorkOrderFilterCommand
        {
            get
            {
                return _dueWorkOrderFilterCommand ?? (_dueWorkOrderFilterCommand = new RelayCommand(DueWorkOrderFilter));
            }
        }

        /// <summary>
        /// When the snapshot is empty, WorkOrders is left untouched rather than cleared. The same
        /// rule holds for the other two filters.
        /// </summary>
        private void AllWorkOrderFilter()
        {
            IsAllWorkOrderFilterSelected = true;
            IsOverdueWorkOrderFilterSelected = false;
            IsDueWorkOrderFilterSelected = false;

            if (_workOrdersForFilter != null && _workOrdersForFilter.Any())
            {
                // Clears and refills the same collection instance instead of assigning a new one,
                // so views bound to WorkOrders keep their binding.
                WorkOrders.Clear();
                WorkOrders.AddRange(_workOrdersForFilter);
            }
        }

        private void OverdueWorkOrderFilter()
        {
            IsAllWorkOrderFilterSelected = false;
            IsOverdueWorkOrderFilterSelected = true;
            IsDueWorkOrderFilterSelected = false;

            if (_workOrdersForFilter != null && _workOrdersForFilter.Any())
            {
                WorkOrders.Clear();
                WorkOrders.AddRange(_workOrdersForFilter.Where(x => x.IsOverduePeriodVisible || x.IsOverDueVisible));
            }
        }

        private void DueWorkOrderFilter()
        {
            IsAllWorkOrderFilterSelected = false;
            IsOverdueWorkOrderFilterSelected = false;
            IsDueWorkOrderFilterSelected = true;

            if (_workOrdersForFilter != null && _workOrdersForFilter.Any())
            {
                WorkOrders.Clear();
                WorkOrders.AddRange(_workOrdersForFilter.Where(x => x.IsDue));
            }
        }

        private RelayCommand<object> _navigateWorkBasketCommand;
        public RelayCommand<object> NavigateWorkBasketCommand
        {
            get
            {
                return _navigateWorkBasketCommand ?? (_navigateWorkBasketCommand = new RelayCommand<object>(NavigateWorkBasket));
            }
        }

        private RelayCommand<VGridView> _exportToExcelCommand;
        public RelayCommand<VGridView> ExportToExcelCommand
        {
            get => _exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand<VGridView>(ExportToExcel));
        }

        /// <summary>
        /// Only an exact WorkBasketDetailResponseViewModel opens the work basket; a null item,
        /// another type or a subclass does nothing.
        /// </summary>
        private void NavigateWorkBasket(object selectedItem)
        {
            UserMenuItem menuItem = new UserMenuItem { Identifier = _vesselId };
            DateTime date = DateTime.Now;
            DateTime firstDate = new DateTime(date.Year, date.Month, 1);
            DateTime secondDate = firstDate.AddMonths(1).AddDays(-1);
            if (selectedItem != null && selectedItem.GetType() == typeof(WorkBasketDetailResponseViewModel))
            {
                var workOrder = selectedItem as WorkBasketDetailResponseViewModel;
                // The range is the calendar month of the due date, or the current month when there
                // is no due date. A due date on the 17th of a 30-day month gives FromDate the 1st,
                // and ToDate the 1st plus one month minus one day, the 30th.
                var request = new WorkBasketDetailRequest
                {
                    FromDate = workOrder != null && workOrder.DueDate != null ? new DateTime(workOrder.DueDate.GetValueOrDefault().Year, workOrder.DueDate.GetValueOrDefault().Month, 1) : firstDate,
                    VesselId = _vesselId,
                    Criticality = -1
                };

                // Navigation needs a non-blank WorkOrderId; without one the range is built but
                // nothing is opened.
                if (request != null && workOrder != null && !string.IsNullOrWhiteSpace(workOrder.WorkOrderId))
                {
                    request.ToDate = request.FromDate.Value.AddMonths(1).AddDays(-1);
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkBasket(menuItem, request, workOrder.WorkOrderId, false);
                }
            }
        }

        /// <summary>
        /// Called through the messenger and by the HSE SaveAction. It does nothing until
        /// RefreshAsync has created WorkOrders, or when the message carries false.
        /// </summary>
        private void RefreshListing(bool isRefresh)
        {
            if (isRefresh && WorkOrders != null)
            {
                WorkOrders.RefreshCollection(GetWorkBasketDetailRequest());
            }
        }

        private RelayCommand<WorkBasketDetailResponseViewModel> _navigateToHseAssessmentCommand;
        public RelayCommand<WorkBasketDetailResponseViewModel> NavigateToHseAssessmentCommand
        {
            get => _navigateToHseAssessmentCommand ?? (_navigateToHseAssessmentCommand = new RelayCommand<WorkBasketDetailResponseViewModel>(NavigateToHseAssessment));
        }

        private void NavigateToHseAssessment(WorkBasketDetailResponseViewModel selectedWorkOrder)
        {
            // Only ship work orders or rows with a schedule task id can open an assessment; other
            // rows are ignored.
            if (selectedWorkOrder != null && (selectedWorkOrder.IsShipWorkOrder || !string.IsNullOrWhiteSpace(selectedWorkOrder.ScheduleTaskId)))
            {
                // The link screen is used when the vessel allows risk assessment on PMS work
                // orders, or for ship work orders when HSE precautions are enabled; every other
                // row gets the view screen.
                if (_pmsWorkOrdersCanUseRiskAssessment || (selectedWorkOrder.IsShipWorkOrder && _enableHseAndSafetyPrecautionsInSWO))
                {
                    var navParam = new PMSNavigationParameter
                    {
                        ScheduleTaskId = selectedWorkOrder.ScheduleTaskId,
                        VesselId = _vesselId,
                        ComponentId = selectedWorkOrder.ComponentId,
                        SystemAreaId = selectedWorkOrder.SystemAreaId,
                        WorkOrderId = selectedWorkOrder.WorkOrderId,
                        SourceId = selectedWorkOrder.WorkOrderId,
                        SourceTypeId = EnumsHelper.GetKeyValue(RiskAssessmentSource.WorkOrder),
                        SafetyPrecautionSourceTypeId = EnumsHelper.GetKeyValue(SafetyPrecautionSource.None),
                        SaveAction = () => { RefreshListing(true); }
                    };
                    VMService.ModuleNavigationService.Common.NavigateToLinkHSEAssessment(NavigationContext, navParam);
                }
                else
                {
                    var navParam = new PMSNavigationParameter
                    {
                        ScheduleTaskId = selectedWorkOrder.ScheduleTaskId,
                        VesselId = _vesselId,
                        ComponentId = selectedWorkOrder.ComponentId,
                        SystemAreaId = selectedWorkOrder.SystemAreaId,
                        WorkOrderId = selectedWorkOrder.WorkOrderId,
                        ParentId = ID
                    };
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateToViewHSEAssessment(NavigationContext, navParam);
                }
            }
        }

        #endregion

        #region Export

        /// <summary>
        /// Switches the thread culture before building the workbook and restores it afterwards, so
        /// values turned into text by Convert.ToString follow the grid's language.
        /// </summary>
        private void ExportToExcel(VGridView dataGrid)
        {
            SetCulture(dataGrid);
            IWorkbookFormatProvider provider = new XlsxFormatProvider();
            SaveFileDialog dialog;
            // Slashes and backslashes from the short date are replaced with dashes because they
            // cannot appear in a file name; hour, minute and second are appended unpadded.
            dialog = new SaveFileDialog { FileName = string.Format("Daughter Craft_Work Orders_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second), Filter = string.Format("{0} Excel Files|*{1}", null, provider.SupportedExtensions.First()) };
            if (dialog.ShowDialog() != DialogResult.Cancel)
            {
                using (Stream stream = dialog.OpenFile())
                {
                    Workbook workbook = CreateWorkbook(dataGrid);
                    provider.Export(workbook, stream);
                }
            }
            else
            {
                // A cancelled dialog clears FileName, which is how the check below skips the
                // success alert and the file launch.
                dialog.FileName = string.Empty;
            }
            RestoreCulture(dataGrid);
            if (dialog != null && !string.IsNullOrEmpty(dialog.FileName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported succesfully");
                // Opens the saved workbook with the application the operating system associates
                // with its extension.
                Process.Start(dialog.FileName);
            }
        }

        /// <summary>
        /// Changes the culture only when the grid respects its localization language and the name
        /// differs from the current culture, ignoring case.
        /// </summary>
        private void SetCulture(VGridView dataGrid)
        {
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo culture = dataGrid.Language.GetSpecificCulture();
                if (!Thread.CurrentThread.CurrentCulture.Name.Equals(culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        private void RestoreCulture(VGridView dataGrid)
        {
            // Nulling the field makes a second call a no-op, and does nothing when SetCulture did
            // not change the culture.
            if (_cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }

        /// <summary>
        /// Exports only bound columns, in on-screen DisplayIndex order. The fixed layout puts title
        /// lines in rows 4 and 5, group headers in row 7, column headers in row 8 and data from row
        /// 9. When column headers are hidden, data starts at row 7.
        /// </summary>
        private Workbook CreateWorkbook(VGridView grid)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();
            // Turning off undo history keeps the workbook from recording every cell change made
            // while filling it.
            workbook.History.IsEnabled = false;

            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            worksheet = worksheet.AddImageHeader(columns.Count);
            worksheet = worksheet.SetWidthOfColumns(grid.GroupDescriptors.Count, columns);
            worksheet = worksheet.SetFormatForColumn(columns);

            int currentRow = 4;

            SetHeader(worksheet);

            currentRow = 7;
            if (grid.ShowColumnHeaders)
            {
                AddGroupHeaderRow(workbook, worksheet, currentRow, 1, GetGroupHeaderDetails(grid, columns));
                currentRow = 8;
                AddHeaderRow(workbook, worksheet, currentRow, columns);
                currentRow = 9;
            }
            // Rows come from the grid's Items rather than WorkOrders, so the export holds what the
            // grid itself exposes.
            AddDataRows(workbook, worksheet, currentRow, 0, grid.Items, columns);

            return workbook;
        }

        private void SetHeader(Worksheet worksheet)
        {
            // Heights are given in points and converted to pixels; rows 7 and 8 match the group
            // and column header rows written later.
            worksheet.Rows[4].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[5].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[6].SetHeight(new RowHeight(PointToPixelConverter(15), true));
            worksheet.Rows[7].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[8].SetHeight(new RowHeight(PointToPixelConverter(35.5), true));

            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].Merge();
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetIsBold(true);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetFontSize(PointToPixelConverter(13));
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetValue(_header);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].Merge();
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetIsBold(true);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetFontSize(PointToPixelConverter(13));
            // Shows the vessel name and the number of rows currently in WorkOrders, after
            // filtering. With 12 rows this reads "<name> : Work Orders (12)", and "Daughter Craft
            // : Work Orders (12)" before the header detail has loaded.
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetValue(VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name + " : Work Orders (" + Convert.ToString(WorkOrders != null ? WorkOrders.Count() : 0) + ")" : "Daughter Craft : Work Orders (" + Convert.ToString(WorkOrders != null ? WorkOrders.Count() : 0) + ")");
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
        }

        /// <summary>
        /// Writes nothing when groups is null or empty, which is what GetGroupHeaderDetails returns
        /// for a grid without column groups.
        /// </summary>
        private void AddGroupHeaderRow(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, Dictionary<string, Tuple<string, int>> groups)
        {
            if (groups != null && groups.Count > 0)
            {
                worksheet.Rows[startRowIndex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));

                CellStyle style;
                // The style is created once per workbook and shared with AddHeaderRow, which looks
                // it up by the same name.
                if (!workbook.Styles.Contains("GridHeaderRowStyle"))
                {
                    style = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
                }
                else
                {
                    style = workbook.Styles.GetByName("GridHeaderRowStyle");
                }
                style = style.SetGridHeaderRowStyle();
                // Opaque black thin left and right borders separate neighbouring merged group
                // cells.
                CellBorder gap = new CellBorder(CellBorderStyle.Thin, new ThemableColor(Color.FromArgb(255, 0, 0, 0)));
                style.LeftBorder = gap;
                style.RightBorder = gap;

                CellIndex start, end;
                foreach (var item in groups)
                {
                    start = new CellIndex(startRowIndex, startColumnIndex);
                    // Each group spans its column count: end moves to start plus count minus one,
                    // and the increment below steps past it. Starting at column 1 with counts 2
                    // and 3, the groups cover columns 1–2 and 3–5, and the next group would begin
                    // at 6.
                    end = new CellIndex(startRowIndex, startColumnIndex += item.Value.Item2 - 1);
                    worksheet.Cells[start, end].SetValue(item.Value.Item1);
                    worksheet.Cells[start, end].SetStyleName("GridHeaderRowStyle");
                    worksheet.Cells[start, end].SetFontSize(PointToPixelConverter(11));
                    worksheet.Cells[start, end].Merge();
                    startColumnIndex++;
                }
            }
        }

        /// <summary>
        /// Counts how many exported columns belong to each named group and pairs that count with
        /// the group's header text; columns with a blank group name are left out.
        /// </summary>
        private Dictionary<string, Tuple<string, int>> GetGroupHeaderDetails(VGridView grid, IList<GridViewBoundColumnBase> columns)
        {
            Dictionary<string, Tuple<string, int>> groups = null;
            if (grid.ColumnGroups != null && grid.ColumnGroups.Count > 0)
            {
                // ToDictionary throws on duplicate group names, and the lookup below throws
                // KeyNotFoundException when a column names a group missing from ColumnGroups.
                var headerByGroupName = grid.ColumnGroups.ToDictionary(obj => obj.Name, obj => obj.Header);
                groups = (from column in columns
                          group column by column.ColumnGroupName into gr
                          where !string.IsNullOrWhiteSpace(gr.Key)
                          select new { Name = gr.Key, Header = headerByGroupName[gr.Key].ToString(), Count = gr.ToList().Count }).ToDictionary(t => t.Name, t => new Tuple<string, int>(t.Header, t.Count));
            }
            return groups;
        }

        /// <summary>
        /// currentColumn stays 0, so the column headers line up with the data cells, which also
        /// start at column 0.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int rowindex, IList<GridViewBoundColumnBase> columns)
        {
            int currentColumn = 0;
            worksheet.Rows[rowindex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));
            CellStyle style;
            if (!workbook.Styles.Contains("GridHeaderRowStyle"))
            {
                style = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            }
            else
            {
                style = workbook.Styles.GetByName("GridHeaderRowStyle");
            }
            style = style.SetGridHeaderRowStyle();
            for (int index = 0; index < columns.Count; index++)
            {
                // TextBlock headers are exported by their Text, because ToString on the control
                // would not give the visible caption; other headers use ToString.
                if (columns[index].Header is TextBlock)
                {
                    worksheet.Cells[rowindex, currentColumn + index].SetValue((columns[index].Header as TextBlock).Text);
                }
                else
                {
                    worksheet.Cells[rowindex, currentColumn + index].SetValue(columns[index].Header.ToString());
                }

                worksheet.Cells[rowindex, currentColumn + index].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Every value is written as text through Convert.ToString, which gives an empty string for
        /// null; numbers and dates therefore appear as formatted under the culture chosen by
        /// SetCulture.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            // Each export builds a new workbook, so this style name has not been added before in
            // it.
            CellStyle columnStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            columnStyle = columnStyle.SetGridDataRowStyle();
            // The first data row is 40 points tall and every later row 20 points.
            for (int index1 = 0; index1 < items.Count; index1++)
            {
                //row height
                if (index1 == 0)
                {
                    // Row height is set on the target row of the item.
                    worksheet.Rows[startRowIndex + index1].SetHeight(new RowHeight(PointToPixelConverter(40), true));
                }
                else
                {
                    worksheet.Rows[startRowIndex + index1].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                }

                for (int index2 = 0; index2 < columns.Count; index2++)
                {
                    // GetValueForItem reads the column's bound value for the row item, so the
                    // output follows the column's binding rather than the item's property names.
                    object cellValue = columns[index2].GetValueForItem(items[index1]);
                    int cellRowIndex = startRowIndex + index1;
                    int cellColumnIndex = startColumnIndex + index2;
                    worksheet.Cells[cellRowIndex, cellColumnIndex].SetValue(Convert.ToString(cellValue));
                    worksheet.Cells[cellRowIndex, cellColumnIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        /// Divides by 0.75 because a pixel at 96 DPI is three quarters of a 72-per-inch point: 15
        /// points give 20 pixels and 20.75 give about 27.67.
        /// </summary>
        private double PointToPixelConverter(double point)
        {
            double pixel = point / 0.75;
            return pixel;
        }
        #endregion

        /// <summary>
        /// Unregisters the messenger subscription so reload messages no longer reach this instance.
        /// Only the HSE and filter commands are dropped; the export and work-basket commands keep
        /// their cached instances.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            Messenger.Default.Unregister<bool>(this, ID, RefreshListing);
            _navigateToHseAssessmentCommand = null;
            _allWorkOrderFilterCommand = null;
            _dueWorkOrderFilterCommand = null;
            _overdueWorkOrderFilterCommand = null;
            base.Cleanup();
        }
    }
}
