/*
 * Builds the work basket screen state and exports its grid to Excel. The constructor sets a
 * one-month Gantt window, the time scale and the thick export borders. It builds the context menu
 * and starts a menu-access check, and in design mode it also fills sample work orders, a vessel
 * position and timeline behaviours so the designer shows content. Initialise later adds the work
 * order side panel and its menu, and RaiseCommandChanges makes the bound commands re-query
 * CanExecute. ExportWorkBasket asks for a file, fills a workbook through CreateWorkbook from the
 * grid's visible bound columns, writes it as xlsx and opens it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Media;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.Scheduling;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Theming;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.HierarchyExplorer;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Resource.Helpers;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.View;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    public partial class WorkBasketViewModel : BaseNavigationViewModel
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="WorkBasketViewModel" /> class.
        /// </summary>
        public WorkBasketViewModel() : base(Localization.Resources.Views.PlannedMaintenance.WorkBasket_View_Title
                                              , Localization.Resources.Views.PlannedMaintenance.WorkBasket_View_SubTitle
                                              , new ResourceIcon("PlannedMaintenanceGeometry"))
        {
            RegisterMessengers();
            // Start of the Report range - First day of the current month.
            VisibleRange = new GanttChartVisibleRange(new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1)
                , new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 23, 59, 59).AddMonths(1).AddDays(-1));

            // The Gantt time ruler places a tick every fifteen minutes.
            GanttTimeRulerTickInterval = TimeRulerTickInterval.FiveteenMinutes;

            // Each pixel stands for 45 minutes of the timeline, so a 31-day month (44,640 minutes)
            // is about 992 pixels wide.
            PixelLength =TimeSpan.FromMinutes(45);

            // The white and black thick borders are built once here and kept in fields, instead of
            // being created again wherever they are needed.
            borderWhite = new CellBorder(CellBorderStyle.Thick,
                    new ThemableColor(Color.FromArgb(255, 255, 255, 255)));
            borderBlack = new CellBorder(CellBorderStyle.Thick,
                   new ThemableColor(Color.FromArgb(255, 0, 0, 0)));

            // Initialise later appends the side-details menu to ContextMenu, so the menu bound
            // here comes before those entries.
            BindContextMenu();

            // The returned task is not awaited, so the access check may still be running when the
            // constructor returns; nothing here depends on its result.
            var task = CheckWorkPlanningMenuAccess();

            // Everything in this block runs only in the designer and replaces the runtime defaults
            // with fixed sample data.
            if (IsInDesignMode)
            {
                // The design range runs from day 1 of this month to seven months from now, and the
                // start then moves back ten days; viewed on the 15th, it starts ten days before
                // the 1st and ends on the 15th seven months later.
                VisibleRange = new GanttChartVisibleRange(new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1), (DateTime.Now.AddMonths(7)));
                VisibleRange.Start = VisibleRange.Start.AddDays(-10);

                WorkOrders =
                    new SpecialisedObservableCollection<WorkBasketJobDetailViewModel>();
                // A much larger time per pixel (23 hours) lets the seven-month design range fit on
                // screen.
                PixelLength = TimeSpan.FromHours(23);
                // The parameterless side-details view model is hidden, so the design surface shows
                // only the grid and chart.
                WorkOrderJobDetailView = new WorkOrderSideDetailsViewModel() { IsVisible = false };
                // The sample responses differ in status, criticality and frequency unit so the
                // designer shows several row variations; only job1 carries a reschedule count and
                // original due date.
                var job1 = new WorkBasketDetailResponse
                {
                    ComponentName = "Component 1",
                    JobName = "Job 1",
                    Type = "LSC",
                    Frequency = 2,
                    FrequencyType = "Months",
                    FrequencyTypeShortCode = "M",
                    DueDate = DateTime.Now.AddDays(-5),
                    IsCritical = true,
                    Status = "WO",
                    RescheduleCount = 1,
                    OriginalDueDate = DateTime.Now.AddDays(-10)
                };

                var spareReconcileJob1 = new WorkBasketDetailResponse
                {
                    ComponentName = "Component 1",
                    JobName = "Job 2",
                    Type = "LSC",
                    DueDate = DateTime.Now.AddDays(-5),
                    IsCritical = true,
                    Status = "SCMP",
                    Frequency = 4,
                    FrequencyTypeShortCode = "W",
                };

                var createSpareJob2 = new WorkBasketDetailResponse
                {
                    ComponentName = "Component 1",
                    JobName = "Job 3",
                    Type = "LSC",
                    DueDate = DateTime.Now,
                    Status = "OCMP",
                    Frequency = 400,
                    FrequencyTypeShortCode = "H",
                    WorkOrderIndicationTypeId = "SYST00000035",
                };

                var proposeJob2 = new WorkBasketDetailResponse
                {
                    ComponentName = "Component 2",
                    JobName = "Job 1",
                    Type = "LSC",
                    DueDate = DateTime.Now,
                    Status = "CLS",
                    Frequency = 10000,
                    FrequencyTypeShortCode = "REV",
                };


                var reWriteJob2 = new WorkBasketDetailResponse
                {
                    ComponentName = "Component 2",
                    JobName = "Job 2",
                    Type = "LSC",
                    DueDate = DateTime.Now,
                    Status = "SJ/ST",
                    Frequency = 10,
                    FrequencyTypeShortCode = "EVT",
                };

                var jsa1 = new WorkBasketDetailResponse
                {
                    ComponentName = "Component 2",
                    JobName = "Job 3",
                    Type = "LSC",
                    DueDate = DateTime.Now,
                    IsCritical = true,
                    Status = "SDEF",
                    Frequency = 12,
                    FrequencyTypeShortCode = "W",
                };

                // Each sample row is given the current month's first and last day plus the visible
                // range. RaiseCommandChanges is passed as a delegate, so the row can make the
                // screen's commands re-query their state.
                var rsw1 = new RecurrenceWorkBasketJobDetailViewModel(NavigationContext, job1, @"Test Title",
                    new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
                    new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month)),
                    null,
                    RaiseCommandChanges, VisibleRange.Start, VisibleRange.End);

                var rsw2 = new RecurrenceWorkBasketJobDetailViewModel(NavigationContext, spareReconcileJob1, null,
                    new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
                    new DateTime(DateTime.Now.Year, DateTime.Now.Month,
                        DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month)),
                    null,
                    RaiseCommandChanges, VisibleRange.Start, VisibleRange.End);

                var rsw3 = new RecurrenceWorkBasketJobDetailViewModel(NavigationContext, createSpareJob2, null,
                    new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
                    new DateTime(DateTime.Now.Year, DateTime.Now.Month,
                        DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month)),
                    null,
                    RaiseCommandChanges, VisibleRange.Start, VisibleRange.End);

                var rsw4 = new RecurrenceWorkBasketJobDetailViewModel(NavigationContext, proposeJob2, @"Test Title2",
                    new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
                    new DateTime(DateTime.Now.Year, DateTime.Now.Month,
                        DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month)),
                    null,
                    RaiseCommandChanges, VisibleRange.Start, VisibleRange.End);

                var rsw5 = new RecurrenceWorkBasketJobDetailViewModel(NavigationContext, reWriteJob2, null,
                    new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
                    new DateTime(DateTime.Now.Year, DateTime.Now.Month,
                        DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month)),
                    null,
                    RaiseCommandChanges, VisibleRange.Start, VisibleRange.End);

                var rsw6 = new RecurrenceWorkBasketJobDetailViewModel(NavigationContext, jsa1, null,
                    new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
                    new DateTime(DateTime.Now.Year, DateTime.Now.Month,
                        DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month)),
                    null,
                    RaiseCommandChanges, VisibleRange.Start, VisibleRange.End);

                // Rows appear in the order they are added, so the first sample job is at the top.
                WorkOrders.Add(rsw1);
                WorkOrders.Add(rsw2);
                WorkOrders.Add(rsw3);
                WorkOrders.Add(rsw4);
                WorkOrders.Add(rsw5);
                WorkOrders.Add(rsw6);

                // Selecting the first row gives the designer a selected item, which drives
                // selection-dependent bindings.
                SelectedWorkOrder = WorkOrders.FirstOrDefault();
                // The backing field is set directly to match the six sample rows added above.
                _totalWorkOrders = 6;
                SelectedVessel = new UserMenuItem();

                ComponentSystemAreaTree = new ComponentSystemAreaHierarchyViewModel();
                // A single sample position is enough to show one port marker on the time ruler.
                Positions = new VesselPostionCollection
                {
                    new VesselPostionDetailViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(),
                        new EvraTo.DataServices.Shared.Contracts.Vessel.VesselPosition()
                        {
                            DateOfArrival = DateTime.Now,
                            FromPort = "Singapore"
                        })
                    { ToPortIsHub = true }
                };
                // The ruler behaviour receives the same Positions collection instance, so it reads
                // the same entries that the Positions property holds.
                TimeRulerCustomBehavior = new TimeRulerCustomBehavior()
                {
                    PositionList = Positions
                };
                TimeLineRecurrenceBehavior = new TimeLineRecurrenceBehavior(new DateRange(VisibleRange.Start, VisibleRange.End), 2500);

                VesselHeaderDetail = new VesselHeaderDetailViewModel();
            }
        }

        /// <summary>
        /// The command is created on the first read and cached. Any read of this property,
        /// including the null check in RaiseCommandChanges, therefore returns an instance.
        /// </summary>
        public RelayCommand ExportWorkBasketCommand => _exportWorkBasketCommand ?? (_exportWorkBasketCommand =
                                                           new RelayCommand(ExportWorkBasket,
                                                               CanExportWorkBasket));

        #region Methods

        /// <summary>
        /// Uses NavigationContext and _vesselId, so both must be set before this runs. The Gantt
        /// flag is set through its field, so this assignment itself raises no property-change
        /// notification.
        /// </summary>
        protected override void Initialise()
        {
            WorkOrderJobDetailView = new WorkOrderSideDetailsViewModel(NavigationContext, _vesselId, false);
            _isGanttChartVisible = true;

            if (WorkOrderJobDetailView != null)
            {
                // Appends the side panel's details entries after the items that BindContextMenu
                // already placed in ContextMenu.
                ContextMenu.AddRange(WorkOrderJobDetailView.ShowDetailsMenu);
            }
        }

        /// <summary>
        /// Some checks read backing fields, so commands that were never read are not created just
        /// to be refreshed. Other checks read properties; where such a property creates its command
        /// on first read, as ExportWorkBasketCommand does, the check always passes. Each existing
        /// command then re-queries CanExecute so button and menu states follow the current
        /// selection and data.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_postponeWorkOrderCommand != null)
            {
                PostponeWorkOrderCommand.RaiseCanExecuteChanged();
            }
            if (_reactivationWOCommand != null)
            {
                ReactivationWOCommand.RaiseCanExecuteChanged();
            }
            if (_mapJsaCommand != null)
            {
                MapJsaCommand.RaiseCanExecuteChanged();
            }
            if (_editJobCommand != null)
            {
                EditJobCommand.RaiseCanExecuteChanged();
            }
            if (_unmapJsaCommand != null)
            {
                UnmapJsaCommand.RaiseCanExecuteChanged();
            }
            if (_reportWorkDoneCommand != null)
            {
                ReportWorkDoneCommand.RaiseCanExecuteChanged();
            }
            if (CompleteWorkDoneCommand != null)
            {
                CompleteWorkDoneCommand.RaiseCanExecuteChanged();
            }
            if (CloseWorkCommand != null)
            {
                CloseWorkCommand.RaiseCanExecuteChanged();
            }
            if (ViewWorkOrderCommand != null)
            {
                ViewWorkOrderCommand.RaiseCanExecuteChanged();
            }
            if (RescheduleWorkOrderCommand != null)
            {
                RescheduleWorkOrderCommand.RaiseCanExecuteChanged();
            }
            if (ReOpenWorkOrderCommand != null)
            {
                ReOpenWorkOrderCommand.RaiseCanExecuteChanged();
            }
            if (ApproveRescheduleWorkOrderCommand != null)
            {
                ApproveRescheduleWorkOrderCommand.RaiseCanExecuteChanged();
            }
            if (ChangeResponsibilityCommand != null)
            {
                ChangeResponsibilityCommand.RaiseCanExecuteChanged();
            }
            if (ExportWorkBasketCommand != null)
            {
                ExportWorkBasketCommand.RaiseCanExecuteChanged();
            }
            if (_refreshWorkBasket != null)
            {
                _refreshWorkBasket.RaiseCanExecuteChanged();
            }
            if (_surveyScheduleCommand != null)
            {
                _surveyScheduleCommand.RaiseCanExecuteChanged();
            }
            if (_pendingRequestCommand != null)
            {
                _pendingRequestCommand.RaiseCanExecuteChanged();
            }
            if (_awaitingApprovalCommand != null)
            {
                _awaitingApprovalCommand.RaiseCanExecuteChanged();
            }
            if (_editDefectWorkOrderCommand != null)
            {
                _editDefectWorkOrderCommand.RaiseCanExecuteChanged();
            }
            if (_toggleGanttChartCommand != null)
            {
                _toggleGanttChartCommand.RaiseCanExecuteChanged();
            }
            if (_printWorkBasketDetailsReportCommand != null)
            {
                _printWorkBasketDetailsReportCommand.RaiseCanExecuteChanged();
            }
            if (_printWorkBasketListingReportCommand != null)
            {
                _printWorkBasketListingReportCommand.RaiseCanExecuteChanged();
            }
            if (_printWorkBasketListDetailReportCommand != null)
            {
                _printWorkBasketListDetailReportCommand.RaiseCanExecuteChanged();
            }
            if (_spareForecastReportCommand != null)
            {
                _spareForecastReportCommand.RaiseCanExecuteChanged();
            }
            if (_workOrderPlanningCommand != null)
            {
                _workOrderPlanningCommand.RaiseCanExecuteChanged();
            }
            if (_printShipsWorkOrderReportCommand != null)
            {
                _printShipsWorkOrderReportCommand.RaiseCanExecuteChanged();
            }

            if (PlanWorkOrderCommand != null)
            {
                PlanWorkOrderCommand.RaiseCanExecuteChanged();
            }
            if (DeleteWorkOrderCommand != null)
            {
                DeleteWorkOrderCommand.RaiseCanExecuteChanged();
            }
            if (AllocateSpareCommand != null)
            {
                AllocateSpareCommand.RaiseCanExecuteChanged();
            }
            if (PrintRoundJobCommand != null)
            {
                PrintRoundJobCommand.RaiseCanExecuteChanged();
            }
            if (RejectRWDCommand != null)
            {
                RejectRWDCommand.RaiseCanExecuteChanged();
            }
            if (ReportPerformanceRangeWOCommand != null)
            {
                ReportPerformanceRangeWOCommand.RaiseCanExecuteChanged();
            }

            if (ProcessReportedPerformanceRangeWOCommand != null)
            {
                ProcessReportedPerformanceRangeWOCommand.RaiseCanExecuteChanged();
            }
            if (RescheduleViaMocCommand != null)
            {
                RescheduleViaMocCommand.RaiseCanExecuteChanged();
            }
            if (AdditionalColumnCheckUncheckedCommand != null)
            {
                AdditionalColumnCheckUncheckedCommand.RaiseCanExecuteChanged();
            }
            if (ViewHseAssessmentCommand != null)
            {
                ViewHseAssessmentCommand.RaiseCanExecuteChanged();
            }
            // The check reads the field but the call goes through the property, which returns that
            // same existing instance.
            if (_viewInactiveComponentWorkOrdersCommand != null)
            {
                ViewInactiveComponentWorkOrdersCommand.RaiseCanExecuteChanged();
            }
            if (_defectManagerDetailsReportCommand != null)
            {
                DefectManagerDetailsReportCommand.RaiseCanExecuteChanged();
            }
            if (_bulkPostponementCommand != null)
            {
                BulkPostponementCommand.RaiseCanExecuteChanged();
            }
            if (_printWorkBasketRescheduleRequestCommand != null)
            {
                PrintWorkBasketRescheduleRequestCommand.RaiseCanExecuteChanged();
            }
            if (EditReportEformCommand != null)
            {
                EditReportEformCommand.RaiseCanExecuteChanged();
            }
            if (LinkRequisitionCommand != null)
            {
                LinkRequisitionCommand.RaiseCanExecuteChanged();
            }
            if (UnLinkRequisitionCommand != null)
            {
                UnLinkRequisitionCommand.RaiseCanExecuteChanged();
            }
            if (CreateRequisitionCommand != null)
            {
                CreateRequisitionCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Export is allowed only once a grid has been attached to dataGrid and there is at least
        /// one work order; an empty or null WorkOrders disables it.
        /// </summary>
        private bool CanExportWorkBasket()
        {
            return dataGrid != null && WorkOrders != null && WorkOrders.Any();
        }

        /// <summary>
        /// SetCulture and RestoreCulture bracket the dialog and workbook export, so the file is
        /// produced under the culture SetCulture applies.
        /// </summary>
        private void ExportWorkBasket()
        {
            SetCulture();

            #region SelectionDialog

            // The xlsx provider chooses the output format and supplies the file extension used in
            // the dialog filter.
            IWorkbookFormatProvider format = new XlsxFormatProvider();
            var saveFileDialog = new SaveFileDialog();

            // The default name puts the short date, with slashes and backslashes changed to dashes
            // because they are invalid in file names, before the hour, minute and second without
            // zero padding; at 9:05:07 the time part reads 9-5-7.
            saveFileDialog.FileName = string.Format("WorkBasket_{0} {1}-{2}-{3}",
                DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"),
                DateTime.Now.Hour,
                DateTime.Now.Minute, DateTime.Now.Second);

            // The null argument formats as an empty string, so the label begins with a space,
            // followed by the provider's first supported extension as the pattern.
            saveFileDialog.Filter = string.Format("{0} Excel Files|*{1}", null, format.SupportedExtensions.First());

            // Any result other than Cancel proceeds. The stream from OpenFile is disposed when the
            // using block ends, which closes the written file.
            if (saveFileDialog.ShowDialog() != DialogResult.Cancel)
            {
                using (var stream = saveFileDialog.OpenFile())
                {
                    var workbook = CreateWorkbook(dataGrid);
                    format.Export(workbook, stream);
                }
            }
            else
            {
                // Clearing FileName on cancel is what keeps the success alert and the file launch
                // below from running.
                saveFileDialog.FileName = string.Empty;
            }

            #endregion

            RestoreCulture();

            // The dialog is never null at this point, so only a non-empty FileName decides whether
            // the alert and launch happen.
            if (saveFileDialog != null && !string.IsNullOrEmpty(saveFileDialog.FileName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Data exported succesfully");
                // Process.Start on the saved path opens the new file with whatever program the
                // system associates with its extension.
                System.Diagnostics.Process.Start(saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// Builds a single-sheet workbook mirroring the grid: bound columns only, in on-screen
        /// display order, with hidden columns dropped before any sizing or formatting is applied.
        /// </summary>
        private Workbook CreateWorkbook(RadGridView grid)
        {
            var workbook = new Workbook();
            var sheet = workbook.Worksheets.Add();
            // Undo history is turned off so filling the cells does not record an undo step for
            // each change.
            workbook.History.IsEnabled = false;
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>()
                .OrderBy(c => c.DisplayIndex).ToList();

            // Hidden columns are removed after ordering, so the column count and positions passed
            // on match what the user sees.
            columns.RemoveAll(x => !x.IsVisible);

            // Each helper returns the sheet, and the result is reassigned so that later steps work
            // on the returned instance.
            sheet = SpreadsheetHelper.AddImageHeader(sheet, columns.Count);
            sheet = SpreadsheetHelper.SetWidthOfColumns(sheet, grid.GroupDescriptors.Count, columns);
            sheet = SpreadsheetHelper.SetFormatForColumn(sheet, columns);
            // The row index becomes 1 when a header row is written and stays 0 otherwise; the
            // header detail and data rows are placed from this index.
            var currentRowIndex = 0;
            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, sheet, grid.GroupDescriptors.Count, columns);
                currentRowIndex = 1;
            }
            // Header detail reads grid.Items, the grid's item view, while the data rows below read
            // grid.ItemsSource.
            SetHeaderDetail(sheet, currentRowIndex, 0, grid.Items, columns);
            // ItemsSource is cast with as, so a source that is not an IList reaches AddDataRows as
            // null.
            AddDataRows(workbook, sheet, currentRowIndex, grid.GroupDescriptors.Count, grid.ItemsSource as IList, columns);
            return workbook;
        }

        #endregion
    }
}
