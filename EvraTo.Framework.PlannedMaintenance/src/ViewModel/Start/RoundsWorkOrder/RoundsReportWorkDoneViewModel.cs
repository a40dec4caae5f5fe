/*
 * Reports work done on a rounds work order. On refresh it loads the vessel header, the work order
 * detail and a vessel-specific batch size at the same time, and only then builds the schedule task
 * collection from the loaded work order. Users select tasks and can copy one shared remark into
 * the selected tasks. Saving validates, prepares the dirty selected tasks with remarks, and sends
 * them in batches grouped by task Index while updating a progress value. When every selected task
 * is reported, the page notifies its parent and closes. A static attached property captures the
 * grid, and export reads that grid to write an xlsx workbook under the grid's culture.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RoundsWorkOrder
{
    /// <summary>
    /// View Model for Round Report Work Order
    /// </summary>
    [Obsolete("Wizard is created to report Round job")]
    public class RoundsReportWorkDoneViewModel : BaseNavigationViewModel
    {
        #region Private Field

        /// <summary>
        /// Holds the thread culture that SetCulture replaced, so RestoreCulture can put it back.
        /// Null means no switch happened and there is nothing to restore.
        /// </summary>
        private CultureInfo cultureToRestore;

        /// <summary>
        /// Border decorator Black color.
        /// </summary>
        private CellBorder borderBlack;

        /// <summary>
        /// Set from the navigation parameter in RefreshAsync. When it is blank, export is disabled
        /// and the work order detail is not fetched.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Used together with the vessel id to fetch the work order detail. When either is blank,
        /// an empty work order view model is built instead.
        /// </summary>
        private string _workOrderId;

        /// <summary>
        /// Used as the Messenger token when true is sent after a successful save, so only
        /// recipients registered with this token receive the notice.
        /// </summary>
        private string _parentId;

        /// <summary>
        /// Passed on to the job description page by ViewJobDescription.
        /// </summary>
        private string _jobId;

        private List<RoundsJobParameter> _parameters;

        /// <summary>
        /// private variable for _componentId
        /// </summary>
        private string _componentId;

        /// <summary>
        /// private variable for _systemAreaId
        /// </summary>
        private string _systemAreaId;

        private string _vesselName;

        /// <summary>
        /// Holds the last non-null value of the shared remark text before it changed.
        /// CopyRemarksAndFindings overwrites only remarks equal to this value or null, so remarks a
        /// user edited by hand survive a change of the shared text.
        /// </summary>
        private string _prevRemarksAndFindings;

        /// <summary>
        /// The batch size of round work order report work done records used for update
        /// </summary>
        private int _updateRoundWorkOrderRWDBatchSize;

        #endregion Private Field

        #region Public Property

        /// <summary>
        /// Replaced on every GetWorkOrderDetails call. After a refresh it is never null, because an
        /// empty view model is built when the fetch returns nothing or is cancelled.
        /// </summary>
        private RoundsReportWorkOrderViewModel _workOrderDetails;
        /// <summary>
        /// Gets or sets Work order detail
        /// </summary>
        public RoundsReportWorkOrderViewModel WorkOrderDetails
        {
            get
            {
                return _workOrderDetails;
            }
            set
            {
                // MvvmLight's Set stores the value and raises PropertyChanged only when the new
                // value differs from the old one.
                Set(() => WorkOrderDetails, ref _workOrderDetails, value);
            }
        }


        /// <summary>
        /// Built only after all loads in RefreshAsync finish, because it needs the fetched work
        /// order details. Before that it is null, except in design mode.
        /// </summary>
        private RoundsScheduleTaskCollectionViewModel _roundsScheduleTask;
        /// <summary>
        /// Gets or sets List of Round Schedule tasks for Work Order
        /// </summary>
        public RoundsScheduleTaskCollectionViewModel RoundsScheduleTask
        {
            get
            {
                return _roundsScheduleTask;
            }
            set
            {
                Set(() => RoundsScheduleTask, ref _roundsScheduleTask, value);
            }
        }



        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Gets or sets the details of vessel header filter
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        /// <summary>
        /// Holds three fixed entries built in RefreshAsync. Their IsSelected flags are turned into
        /// the Position, Maker and Model visibility properties by SetSelectedColumnsNumber.
        /// </summary>
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> _additionalColumns;
        /// <summary>
        /// Gets or Sets Collection of Additional column
        /// </summary>
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> AdditionalColumns
        {
            get
            {
                return _additionalColumns;
            }
            set
            {
                Set(() => AdditionalColumns, ref _additionalColumns, value);
            }
        }

        /// <summary>
        /// Driven by the Maker entry of AdditionalColumns, through SetSelectedColumnsNumber.
        /// </summary>
        private bool _isMakerVisible;
        /// <summary>
        /// Gets or sets  the Maker Column visibility
        /// </summary>
        public bool IsMakerVisible
        {
            get
            {
                return _isMakerVisible;
            }
            set
            {
                Set(() => IsMakerVisible, ref _isMakerVisible, value);
            }
        }

        /// <summary>
        /// Driven by the Model entry of AdditionalColumns, through SetSelectedColumnsNumber.
        /// </summary>
        private bool _isModelVisible;
        /// <summary>
        /// Gets or sets the Model Column visibility
        /// </summary>
        public bool IsModelVisible
        {
            get
            {
                return _isModelVisible;
            }
            set
            {
                Set(() => IsModelVisible, ref _isModelVisible, value);
            }
        }

        /// <summary>
        /// Copied from the navigation parameter. In view mode the title changes, and a successful
        /// export closes the page.
        /// </summary>
        private bool _isInViewMode;
        /// <summary>
        /// Gets or sets the Work order is open in view mode.
        /// True when work done is reported and want to see it
        /// </summary>
        public bool IsInViewMode
        {
            get
            {
                return _isInViewMode;
            }
            set
            {
                Set(() => IsInViewMode, ref _isInViewMode, value);
            }
        }

        /// <summary>
        /// Starts true after refresh, because the Position entry is preselected.
        /// </summary>
        private bool _isPositionColumnVisible;
        /// <summary>
        /// Gets or sets Position Column Visibility
        /// </summary>
        public bool IsPositionColumnVisible
        {
            get
            {
                return _isPositionColumnVisible;
            }
            set
            {
                Set(() => IsPositionColumnVisible, ref _isPositionColumnVisible, value);
            }
        }

        private bool _copyAllRemarksAndFindings;
        /// <summary>
        /// Gets or sets Copy all remarks and findings
        /// </summary>
        public bool CopyAllRemarksAndFindings
        {
            get
            {
                return _copyAllRemarksAndFindings;
            }
            set
            {
                // Set returns true only when the value actually changed, so assigning the same
                // value again neither clears nor copies a second time.
                if (Set(() => CopyAllRemarksAndFindings, ref _copyAllRemarksAndFindings, value))
                {
                    // Unchecking clears only the shared text; remarks already copied into tasks
                    // keep their current values.
                    if (value == false)
                    {
                        ClearRemarksAndFindings();
                    }
                    else
                    {
                        CopyRemarksAndFindings();
                    }
                }
            }
        }

        private string _copyAllRemarksAndFindingsText;
        /// <summary>
        /// Gets or sets Copy all Remarks and Findings text
        /// </summary>
        public string CopyAllRemarksAndFindingsText
        {
            get
            {
                return _copyAllRemarksAndFindingsText;
            }
            set
            {
                // The previous text is remembered whenever there was one. Copying uses it to
                // recognise remarks that still hold the old copied text.
                if (_copyAllRemarksAndFindingsText != null)
                {
                    _prevRemarksAndFindings = _copyAllRemarksAndFindingsText;
                }
                Set(() => CopyAllRemarksAndFindingsText, ref _copyAllRemarksAndFindingsText, value);
            }
        }

        /// <summary>
        /// Has no setter; ReportWorkDoneAsync sets the field and raises PropertyChanged itself when
        /// batching starts.
        /// </summary>
        private bool _showUpdateStatusColumn;
        public bool ShowUpdateStatusColumn
        {
            get { return _showUpdateStatusColumn; }
        }
        /// <summary>
        /// The number of selected tasks passed to one save. It is compared with the number of tasks
        /// marked as reported to decide whether the save succeeded.
        /// </summary>
        private int _totalWorkOrdersToReport;
        public int TotalWorkOrdersToReport
        {
            get { return _totalWorkOrdersToReport; }
        }
        /// <summary>
        /// Holds a whole-number percentage, set after each batch in ReportWorkDoneAsync.
        /// </summary>
        private double _progressBarValue;
        public double ProgressBarValue
        {
            get { return _progressBarValue; }
            set
            {
                Set(() => ProgressBarValue, ref _progressBarValue, value);
            }
        }

        #endregion Public Property

        #region GridView Attached Property

        /// <summary>
        /// The change callback stores the attached grid in a static field. Export depends on that
        /// field, since CanExport requires it to be non-null.
        /// </summary>
        public static readonly DependencyProperty VGridViewPropertyVessel =
           DependencyProperty.RegisterAttached("DataGrid", typeof(VGridView),
           typeof(RoundsReportWorkDoneViewModel),
           new FrameworkPropertyMetadata(OnDataGridChanged));
        public static void SetDataGrid(DependencyObject element, VGridView value)
        {
            element.SetValue(VGridViewPropertyVessel, value);
        }
        public static VGridView GetDataGrid(DependencyObject element)
        {
            return (VGridView)element.GetValue(VGridViewPropertyVessel);
        }

        /// <summary>
        /// Static, so it is shared by every instance of this view model; the grid attached most
        /// recently is the one exported.
        /// </summary>
        private static VGridView dataGrid = null;
        /// <summary>
        /// An object that is not a VGridView stores null, which disables export.
        /// </summary>
        public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            dataGrid = obj as VGridView;
        }


        #endregion GridView Attached Property

        #region Relay Command

        private RelayCommand _exportCommand;
        public RelayCommand ExportCommand
        {
            // Created on first access. CanExport is re-evaluated when the schedule task collection
            // changes.
            get { return _exportCommand ?? (_exportCommand = new RelayCommand(ExportDetails, CanExport)); }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // CanReportWorkDone is re-evaluated through RaiseCommandChanges, which runs on work
            // order property changes and on task value changes.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(ReportWorkDone, CanReportWorkDone)); }
        }

        private RelayCommand _additionalColumnCheckUnchecked;
        public RelayCommand AdditionalColumnCheckUnchecked
        {
            // Each check or uncheck of an additional column recomputes the selected count and the
            // three column visibility flags.
            get { return _additionalColumnCheckUnchecked ?? (_additionalColumnCheckUnchecked = new RelayCommand(SetSelectedColumnsNumber)); }
        }

        private RelayCommand _viewOfficeJobDescriptionCommand;
        public RelayCommand ViewOfficeJobDescriptionCommand
        {
            get { return _viewOfficeJobDescriptionCommand ?? (_viewOfficeJobDescriptionCommand = new RelayCommand(ViewJobDescription)); }
        }

        #endregion Relay Command

        #region .Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="RoundsReportWorkDoneViewModel" /> class.
        /// </summary>
        public RoundsReportWorkDoneViewModel()
            : base("Round Job - Report Work Done", "Round Job - Report Work Done", null)
        {
            // In the designer, sample data is shown and no services are called.
            if (IsInDesignMode)
            {
                var context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                WorkOrderDetails = new RoundsReportWorkOrderViewModel(
                    new RoundsReportWorkOrder()
                    {
                        JobId = "1",
                        JobName = "Rounds WO",
                        DueDate = new DateTime(2018, 10, 10),
                        JobType = "Adjust",
                        DueDateIntervalType = "Months",
                        DueDateIntervalTypeId = "SYST00000001",
                        DueInterval = 1,
                        WorkDoneDate = new DateTime(2018, 10, 11)
                    },
                    context);
                RoundsScheduleTask = new RoundsScheduleTaskCollectionViewModel();
            }
        }

        #endregion .Ctor

        #region Public Overridden Methods

        /// <summary>
        /// Refresh the Round Report Work Order Data
        /// </summary>
        /// <param name="parameter">Navigation parameter</param>
        /// <returns>Asynchronous task</returns>
        public override async Task RefreshAsync(object parameter)
        {
            // A parameter of any other type leaves the ids from the previous refresh in place; on
            // the first refresh they stay null.
            var navigationParameter = parameter as PMSNavigationParameter;
            if (navigationParameter != null)
            {
                _vesselId = navigationParameter.VesselId;
                _parentId = navigationParameter.ParentId;
                _workOrderId = navigationParameter.WorkOrderId;
                _jobId = navigationParameter.JobId;
                _componentId = navigationParameter.ComponentId;
                _systemAreaId = navigationParameter.SystemAreaId;
                _vesselName = navigationParameter.VesselName;
                IsInViewMode = navigationParameter.IsInViewMode;
            }

            // Builds the fixed list of optional columns; only Position starts selected, so Maker
            // and Model are hidden by default.
            var additionalColumns = new List<Lookup> { new Lookup
            {
                Description = "Position",
                Identifier = "Position"
            },
            new Lookup
            {
                Description = "Maker",
                Identifier = "Maker"
            },
            new Lookup
            {
                Description = "Model",
                Identifier = "Model"
            }};

            AdditionalColumns = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(NavigationContext, additionalColumns.Select(x => new MultiSelectDropdownItemViewModel<Lookup>() { Entity = x }).ToList());

            // The list above always contains Position, so FirstOrDefault finds it here.
            AdditionalColumns.FirstOrDefault(x => x.Entity.Identifier == "Position").IsSelected = true;
            // Applies the initial selection: the count becomes 1, Position is shown, and Maker and
            // Model are hidden.
            SetSelectedColumnsNumber();

            if (IsInViewMode)
            {
                Title = "View Round Job";
            }

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // A fresh token is passed to the work order and attribute loads; the header load does
            // not take one.
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                
                // The three loads run at the same time. The finally block decrements the busy
                // count even when one of them throws.
                await Task.WhenAll(GetVesselHeaderDetail(), GetWorkOrderDetails(cancelToken),GetVesselSpecificAttributes(cancelToken));
            }
            finally
            {
                RemoveIsBusy();
            }

            // Created after the loads so it receives the fetched work order. OnValueChanged
            // re-evaluates Save, and OnSelectedChanged reapplies the shared remark whenever a
            // task's selection changes.
            RoundsScheduleTask = new RoundsScheduleTaskCollectionViewModel(NavigationContext, navigationParameter, _workOrderDetails)
            {
                OnValueChanged = RaiseCommandChanges,
                OnSelectedChanged = CopyRemarksAndFindings,
            };
            // Subscribed before Refresh, so the export command's availability follows the items as
            // they arrive.
            RoundsScheduleTask.CollectionChanged += RoundsScheduleTask_CollectionChanged;
            RoundsScheduleTask.Refresh();
        }

        #region Bindng Event

        /// <summary>
        /// Raises Command Change
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Arguments</param>
        private void RoundsScheduleTask_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The getter creates the command on first use, so this check always passes.
            if (ExportCommand != null)
            {
                ExportCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion Bindng Event

        /// <summary>
        /// Raises command changes
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Refreshes Save's enabled state first, then lets the base class raise its own command
            // changes.
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #region Can navigate

        /// <summary>
        /// Returns value indicating whether the page can navigate forward
        /// </summary>
        /// <returns>True if can close</returns>
        public override bool CanClose()
        {
            // Closing is refused until work order details exist and while they are busy.
            return WorkOrderDetails != null &&
                   !WorkOrderDetails.IsBusy;
        }

        #endregion Can navigate

        #endregion Public Overridden Methods

        #region Private Methods

        /// <summary>
        /// Determines whether this instance can export.
        /// </summary>
        /// <returns>True if can export the selected records</returns>
        private bool CanExport()
        {
            // Export needs an attached grid, a vessel id and at least one schedule task.
            return dataGrid != null && !string.IsNullOrWhiteSpace(_vesselId) &&
                   RoundsScheduleTask != null && RoundsScheduleTask.Any();
        }

        /// <summary>
        /// Exports the scheduled task details.
        /// </summary>
        private void ExportDetails()
        {
            // The culture is switched before the file name is built, so the short date in the name
            // follows the grid's culture. SetCulture reads dataGrid, which CanExport has already
            // required to be non-null.
            SetCulture();

            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();

            SaveFileDialog dlg = new SaveFileDialog();
            // Slashes and backslashes in the short date are replaced with dashes so the name is a
            // valid file name. Hours, minutes and seconds are not zero-padded, so a time of
            // 9:05:07 gives "9-5-7".
            dlg.FileName = string.Format("Vessel_RoundJobs_ScheduleTasks_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            // The null argument formats as empty text. The extension comes from the provider's
            // first supported extension.
            dlg.Filter = string.Format("{0} Excel Files|*{1}", null, formatProvider.SupportedExtensions.First());

            // Any dialog result other than Cancel is taken as confirmation.
            if (dlg.ShowDialog() != DialogResult.Cancel)
            {
                using (Stream output = dlg.OpenFile())
                {
                    // The workbook is written inside the using block, so the file stream is closed
                    // once the export ends.
                    var workbook = CreateWorkbook(dataGrid);
                    formatProvider.Export(workbook, output);
                }
            }
            else
            { dlg.FileName = string.Empty; }

            // Runs on both the save and the cancel path, restoring the culture only if SetCulture
            // changed it.
            RestoreCulture();

            // A cancelled dialog has its file name cleared, so the message and the opening of the
            // file happen only after a file was written.
            if (dlg != null && !string.IsNullOrEmpty(dlg.FileName))
            {
                //Show message
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported succesfully");
                Process.Start(dlg.FileName);
                // In view mode nothing else needs saving, so the page closes after a successful
                // export.
                if (IsInViewMode)
                {
                    CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// Builds the sheet as follows. Rows 4 to 8 hold header details, row 9 holds column group
        /// names, row 10 holds column headers, and data starts at row 11 when headers are shown.
        /// Undo history is turned off so building the sheet records no undo steps.
        /// </summary>
        private Workbook CreateWorkbook(Telerik.Windows.Controls.RadGridView grid)
        {
            Workbook workbook = new Workbook();
            Worksheet summaryWorksheet = workbook.Worksheets.Add();
            workbook.History.IsEnabled = false;

            // Get visible columns and exclude Actions column.
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            columns.RemoveAll(x => !x.IsVisible || x.Name == "GridViewColumnActions");

            // The helpers receive the filtered column list, so hidden columns and the Actions
            // column get no width or format.
            summaryWorksheet = SpreadsheetHelper.AddImageHeader(summaryWorksheet, columns.Count);

            summaryWorksheet = SpreadsheetHelper.SetWidthOfColumns(summaryWorksheet, grid.GroupDescriptors.Count, columns);

            summaryWorksheet = SpreadsheetHelper.SetFormatForColumn(summaryWorksheet, columns);

            // Header details are written whether or not the grid shows column headers.
            AddHeaderDetails(workbook, summaryWorksheet);

            // AddDataRows adds this value to 10: with headers shown the first item lands in row
            // 11; without them it lands in row 10.
            int rowIndex = 0;

            if (grid.ShowColumnHeaders)
            {
                AddGroupHeaderRow(workbook, summaryWorksheet, columns);
                AddHeaderRow(workbook, summaryWorksheet, grid.GroupDescriptors.Count, columns);
                rowIndex = 1;
            }

            // Add data
            AddDataRows(workbook, summaryWorksheet, rowIndex, grid.GroupDescriptors.Count, grid.Items, columns);

            return workbook;
        }

        /// <summary>
        /// Merges row 9 across each run of columns that share a ColumnGroupName, walking the groups
        /// in order of first appearance. The count uses every column with that name, so columns of
        /// one group are expected to sit next to each other.
        /// </summary>
        private void AddGroupHeaderRow(Workbook workbook, Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            int columnIndex = 0;
            // A height of 30.75 points becomes 41 pixels.
            worksheet.Rows[9].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));

            List<string> groupNames = new List<string>();
            groupNames.AddRange(columns.Select(x => x.ColumnGroupName).Distinct());

            // Set cell style
            var gridGroupHeaderRowCellStyle = workbook.Styles.Add("GridGroupHeaderRowStyle", CellStyleCategory.Custom);
            // BeginUpdate and EndUpdate apply the style changes as one update. A new workbook is
            // built for each export, so this style name is added once per workbook.
            gridGroupHeaderRowCellStyle.BeginUpdate();
            gridGroupHeaderRowCellStyle = SpreadsheetHelper.SetGridHeaderRowStyle(gridGroupHeaderRowCellStyle);
            gridGroupHeaderRowCellStyle.LeftBorder = borderBlack;
            gridGroupHeaderRowCellStyle.EndUpdate();

            foreach (var groupName in groupNames)
            {
                // Count minus one is the offset of the group's last column from its first.
                var columnCount = columns.Where(x => x.ColumnGroupName == groupName).Count() - 1;

                // Adjustment for null group name
                if (groupName == null)
                {
                    // Trace: columns [null, null, A, A, A] give null an offset of 2-1-1 = 0, so it
                    // covers column 0 only. Group A then gets offset 2 and covers columns 1 to 3,
                    // and the next group starts at column 4.
                    columnCount--;
                }

                worksheet.Cells[9, columnIndex, 9, columnIndex + columnCount].Merge();
                // A group named "Date" gets a blank merged cell; every other name is shown as is.
                worksheet.Cells[9, columnIndex, 9, columnIndex + columnCount].SetValue(groupName == "Date" ? "" : groupName);
                worksheet.Cells[9, columnIndex, 9, columnIndex + columnCount].SetStyleName("GridGroupHeaderRowStyle");

                // The next group starts in the column after this group's last column.
                columnIndex = columnIndex + columnCount + 1;
            }

        }

        /// <summary>
        /// Writes three rows of work order and vessel details into fixed cells of rows 4 to 6. A
        /// label stays blank whenever its data is missing, so the layout does not shift.
        /// </summary>
        private void AddHeaderDetails(Workbook workbook, Worksheet summaryWorksheet)
        {

            // A height of 20.75 points converts to about 27.7 pixels.
            summaryWorksheet.Rows[4].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            summaryWorksheet.Rows[5].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            summaryWorksheet.Rows[6].SetHeight(new RowHeight(PointToPixelConverter(15), true));
            summaryWorksheet.Rows[7].SetHeight(new RowHeight(PointToPixelConverter(15.75), true));
            summaryWorksheet.Rows[8].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));

            //Page header - 1st
            summaryWorksheet.Cells[4, 0, 4, 2].Merge();
            summaryWorksheet.Cells[4, 0, 4, 2].SetIsBold(true);
            summaryWorksheet.Cells[4, 0, 4, 2].SetFontSize(PointToPixelConverter(11));
            summaryWorksheet.Cells[4, 0, 4, 2].SetValue("Rounds Work Order - Report Work Done");
            summaryWorksheet.Cells[4, 0, 4, 2].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[4, 0, 4, 2].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            summaryWorksheet.Cells[4, 3].SetIsBold(true);
            summaryWorksheet.Cells[4, 3].SetFontSize(PointToPixelConverter(10));
            // The label and its value share the same null check, so both stay blank until the
            // vessel detail has loaded.
            summaryWorksheet.Cells[4, 3].SetValue(this.VesselHeaderDetail != null && this.VesselHeaderDetail.VesselDetail != null ? "Vessel Name" : "");
            summaryWorksheet.Cells[4, 3].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[4, 3].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            summaryWorksheet.Cells[4, 4, 4, 10].Merge();
            summaryWorksheet.Cells[4, 4, 4, 10].SetFontSize(PointToPixelConverter(10));
            summaryWorksheet.Cells[4, 4, 4, 10].SetValue(this.VesselHeaderDetail != null && this.VesselHeaderDetail.VesselDetail != null ? this.VesselHeaderDetail.VesselDetail.Name : "");
            summaryWorksheet.Cells[4, 4, 4, 10].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[4, 4, 4, 10].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            //page header - 2nd
            summaryWorksheet.Cells[5, 0].SetIsBold(true);
            summaryWorksheet.Cells[5, 0].SetFontSize(PointToPixelConverter(10));
            summaryWorksheet.Cells[5, 0].SetValue(this.VesselHeaderDetail != null && this.VesselHeaderDetail.VesselDetail != null ? "IMO Number" : "");
            summaryWorksheet.Cells[5, 0].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[5, 0].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            summaryWorksheet.Cells[5, 1].SetFontSize(PointToPixelConverter(10));
            summaryWorksheet.Cells[5, 1].SetValue(this.VesselHeaderDetail != null && this.VesselHeaderDetail.VesselDetail != null ? this.VesselHeaderDetail.VesselDetail.Imo : "");
            // The "0" format shows the IMO number as a plain whole number, without decimals or
            // digit grouping.
            summaryWorksheet.Cells[5, 1].SetFormat(new CellValueFormat("0"));
            summaryWorksheet.Cells[5, 1].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[5, 1].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            summaryWorksheet.Cells[5, 3].SetIsBold(true);
            summaryWorksheet.Cells[5, 3].SetFontSize(PointToPixelConverter(10));
            summaryWorksheet.Cells[5, 3].SetValue(this.VesselHeaderDetail != null && this.VesselHeaderDetail.VesselDetail != null ? "Vessel Type" : "");
            summaryWorksheet.Cells[5, 3].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[5, 3].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            summaryWorksheet.Cells[5, 4, 5, 10].Merge();
            summaryWorksheet.Cells[5, 4, 5, 10].SetFontSize(PointToPixelConverter(10));
            summaryWorksheet.Cells[5, 4, 5, 10].SetValue(this.VesselHeaderDetail != null && this.VesselHeaderDetail.VesselDetail != null ? this.VesselHeaderDetail.VesselDetail.Type : "");
            summaryWorksheet.Cells[5, 4, 5, 10].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[5, 4, 5, 10].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            //page header - 3rd
            summaryWorksheet.Cells[6, 0, 6, 2].Merge();
            summaryWorksheet.Cells[6, 0, 6, 2].SetIsBold(true);
            summaryWorksheet.Cells[6, 0, 6, 2].SetFontSize(PointToPixelConverter(10));
            // The job name takes the merged cells 0 to 2 of row 6, under the report title.
            summaryWorksheet.Cells[6, 0, 6, 2].SetValue(WorkOrderDetails != null ? WorkOrderDetails.JobName : "");
            summaryWorksheet.Cells[6, 0, 6, 2].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[6, 0, 6, 2].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            summaryWorksheet.Cells[6, 3].SetIsBold(true);
            summaryWorksheet.Cells[6, 3].SetFontSize(PointToPixelConverter(10));
            summaryWorksheet.Cells[6, 3].SetValue(WorkOrderDetails != null ? "Job Type" : "");
            summaryWorksheet.Cells[6, 3].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[6, 3].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            summaryWorksheet.Cells[6, 4].SetFontSize(PointToPixelConverter(10));
            summaryWorksheet.Cells[6, 4].SetValue(WorkOrderDetails != null ? WorkOrderDetails.JobType : "");
            summaryWorksheet.Cells[6, 4].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[6, 4].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            summaryWorksheet.Cells[6, 5].SetIsBold(true);
            summaryWorksheet.Cells[6, 5].SetFontSize(PointToPixelConverter(10));
            summaryWorksheet.Cells[6, 5].SetValue(WorkOrderDetails != null ? "Interval" : "");
            summaryWorksheet.Cells[6, 5].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[6, 5].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            summaryWorksheet.Cells[6, 6].Merge();
            summaryWorksheet.Cells[6, 6].SetFontSize(PointToPixelConverter(10));
            // Joins the interval and its unit; for example, 1 and "Months" give "1 Months".
            summaryWorksheet.Cells[6, 6].SetValue(WorkOrderDetails != null ? WorkOrderDetails.DueInterval + " " + WorkOrderDetails.DueDateIntervalType : "");
            summaryWorksheet.Cells[6, 6].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[6, 6].SetHorizontalAlignment(RadHorizontalAlignment.Center);
        }

        /// <summary>
        /// Clearing the field afterwards makes a second call do nothing.
        /// </summary>
        private void RestoreCulture()
        {
            if (cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = cultureToRestore;
                cultureToRestore = null;
            }
        }

        /// <summary>
        /// Writes upper-case header text into row 10, one cell per exported column.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            // Header cells start after one column for each grouping level, which matches the
            // startColumnIndex passed to AddDataRows.
            int columnIndex = numberOfGroupDescriptors;

            worksheet.Rows[10].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));

            // Set cell style
            var gridHeaderRowCellStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom);
            gridHeaderRowCellStyle = SpreadsheetHelper.SetGridHeaderRowStyle(gridHeaderRowCellStyle);

            string groupName = Convert.ToString(columns[0].ColumnGroupName) ?? string.Empty;
            CellIndex groupNameStart = new CellIndex(11, columnIndex);

            for (int i = 0; i < columns.Count; i++)
            {
                // A header may be a TextBlock, a Grid holding a TextBlock, or any other object.
                // Each case is reduced to its text in upper case.
                if (columns[i].Header is System.Windows.Controls.TextBlock)
                {
                    worksheet.Cells[10, columnIndex + i].SetValue((columns[i].Header as System.Windows.Controls.TextBlock).Text.ToUpper());
                }
                else if (columns[i].Header is Grid)
                {
                    var header = columns[i].Header as Grid;
                    // For a Grid header, the text of the TextBlock found inside the Grid is used.
                    worksheet.Cells[10, columnIndex + i].SetValue(header.FindChildByType<System.Windows.Controls.TextBlock>().Text.ToUpper());
                }
                else
                {
                    worksheet.Cells[10, columnIndex + i].SetValue(columns[i].Header.ToString().ToUpper());
                }
                worksheet.Cells[10, columnIndex + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Writes one sheet row per grid item and one cell per exported column, typing each value
        /// as a date, a number or text.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            // Add cell formatting
            var gridDataRowCellStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom);
            gridDataRowCellStyle = SpreadsheetHelper.SetGridDataRowStyle(gridDataRowCellStyle);

            for (int rowIndex = 0; rowIndex < items.Count; rowIndex++)
            {
                // Row heights are set from row 11 on, while values start at startRowIndex + 10;
                // the two match when column headers are shown.
                worksheet.Rows[11 + rowIndex].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
                {
                    // The value is read through the column's own binding for this item.
                    object cellValue = columns[columnIndex].GetValueForItem(items[rowIndex]);

                    // Example: with headers shown and one group descriptor, the first item's first
                    // column goes to row 11, column 1.
                    int rowIdx = startRowIndex + rowIndex + 10;
                    int columnIdx = startColumnIndex + columnIndex;

                    double doubleValue = 0;

                    // A boxed DateTime passes this test and null does not, so a null date falls
                    // through to the text branch as an empty string.
                    if (cellValue is DateTime?)
                    {
                        worksheet.Cells[rowIdx, columnIdx].SetValue((DateTime)cellValue);
                    }
                    else if (Double.TryParse(Convert.ToString(cellValue), out doubleValue))
                    {
                        worksheet.Cells[rowIdx, columnIdx].SetValue(doubleValue);
                    }
                    else if (cellValue is ParameterGenericColumn)
                    {
                        worksheet.Cells[rowIdx, columnIdx].SetValue(((ParameterGenericColumn)cellValue).DataMemberBinding);
                    }
                    else
                    {
                        // Convert.ToString returns an empty string for null, so empty cells get an
                        // empty value.
                        worksheet.Cells[rowIdx, columnIdx].SetValue(Convert.ToString(cellValue) ?? string.Empty);
                    }

                    worksheet.Cells[rowIdx, columnIdx].SetStyleName("GridDataRowStyle");
                }
            }
        }
        /// <summary>
        /// Converts points to pixels at 96 DPI, where one point is 1.333 pixels; for example, 15
        /// points become 20 pixels.
        /// </summary>
        private double PointToPixelConverter(double point)
        {
            return point / 0.75;
        }

        /// <summary>
        /// Change the culture
        /// </summary>
        /// <remarks>This can be used to localize the output to a given culture</remarks>
        private void SetCulture()
        {
            // The culture is switched only when the grid respects its localization language and
            // the names differ, ignoring case. Otherwise cultureToRestore stays null.
            if (dataGrid.IsLocalizationLanguageRespected == true)
            {
                CultureInfo ci = null;
                ci = dataGrid.Language.GetSpecificCulture();

                if (!String.Equals(Thread.CurrentThread.CurrentCulture.Name, ci.Name, StringComparison.OrdinalIgnoreCase))
                {
                    this.cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = ci;
                }
            }
        }

        /// <summary>
        /// Gets the Planned maintenance system EquipmentWork Order
        /// </summary>
        /// <param name="cancelToken">Cancelation token</param>
        /// <returns>Asynchronous task</returns>
        private async Task GetWorkOrderDetails(CancellationToken cancelToken)
        {
            // Stays null when either id is blank or the fetch is cancelled; an empty view model is
            // then built below.
            RoundsReportWorkOrder workOrderDetail = null;

            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    workOrderDetail = await VMService.DataService.VesselPMSService.GetRoundsWODetailForReport(_vesselId, _workOrderId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                /* Noop */
            }
            finally
            {
                RemoveIsBusy();
            }

            if (workOrderDetail != null)
            {
                WorkOrderDetails = new RoundsReportWorkOrderViewModel(workOrderDetail, NavigationContext);
            }
            else
            {
                WorkOrderDetails = new RoundsReportWorkOrderViewModel(NavigationContext);
            }

            // Both branches above assign a new instance, so this block always runs.
            if (WorkOrderDetails != null)
            {
                // The default work done date is applied before the handlers are attached.
                WorkOrderDetails.SetDefaultWorkDoneDate();
                WorkOrderDetails.PropertyChanged += WorkOrderDetails_PropertyChanged;
                WorkOrderDetails.SaveExecuted += WorkOrderDetails_SaveExecuted;
            }
        }

        /// <summary>
        /// Invokes On Work Order Details Save event
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Argument</param>
        private void WorkOrderDetails_SaveExecuted(object sender, EvraTo.Framework.Common.Events.EventArgs<bool> e)
        {
            // Only a true payload counts as a successful save; the parent is then notified through
            // the _parentId token and the page closes.
            if (e != null && e.Data==true)
            {
                Messenger.Default.Send(true , _parentId);
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Invokes the on Work Order details propert change event
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Argurments</param>
        private void WorkOrderDetails_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any property change on the work order can change IsDirty, so Save's enabled state is
            // recomputed.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Gets the Vessel header details
        /// </summary>
        /// <returns>Asynchronous task</returns>
        private async Task GetVesselHeaderDetail()
        {
            // Created once and reused across refreshes; only its vessel id changes before each
            // load.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Determines wetther this instance can report work done
        /// </summary>
        /// <returns>True if can report work done</returns>
        private bool CanReportWorkDone()
        {
            // Save is enabled when the work order is dirty or when at least one schedule task is
            // selected.
            return (WorkOrderDetails != null && WorkOrderDetails.IsDirty) ||
                (RoundsScheduleTask != null && RoundsScheduleTask.Any(scheduleTask => scheduleTask.IsSelected == true));

        }

        /// <summary>
        /// Invokes the Round work repoet work done
        /// </summary>
        private void ReportWorkDone()
        {
            bool isValid = true;
            // Validation starts from the work order; a missing work order makes the save invalid.
            isValid = WorkOrderDetails != null && WorkOrderDetails.Validate();

            // When the collection's selected count equals its item count, each task's IsSelected
            // is set to true so the per-item flags agree with the count.
            var isAllsscheduleTasksSelected = RoundsScheduleTask.ItemsCount == RoundsScheduleTask.SelectedItemCount;
            if (isAllsscheduleTasksSelected)
            {
                RoundsScheduleTask.ToList().ForEach(st => st.IsSelected = true);
            }
            // With no task selected, an error is shown and nothing is sent.
            if (RoundsScheduleTask != null && !RoundsScheduleTask.Any(st => st.IsSelected == true))
            {
                isValid = false;
                VMService.DialogService.AlertOnUI(MessageType.Error, "Atleast one work order should be selected with remark and findings.");
            }
            else
            {
                // The non-short-circuit & runs Validate on every task, so each invalid task
                // reports its own errors even after an earlier task has failed.
                RoundsScheduleTask.ToList().ForEach(st => isValid = st.Validate() & isValid);
                if (isValid)
                {
                    // Only tasks that are dirty, selected and have non-blank remarks are sent.
                    // Selected tasks with blank remarks are left out of this save.
                    var scheduleTask = RoundsScheduleTask.Where(x => x.IsDirty && x.IsSelected && !string.IsNullOrWhiteSpace(x.Remarks)).ToList();
                    if (scheduleTask != null && scheduleTask.Any())
                    {
                        //Setting Work done date on schedule work order
                        scheduleTask.ForEach(x =>
                        {
                            // Every task sent takes the work done date entered on the work order.
                            x.WorkDoneDate = WorkOrderDetails.WorkDoneDate;
                            x.SetParametersToSave();
                            // The entity's ships work order list is rebuilt from the view models
                            // only when there are items; otherwise it is left as it is.
                            if (x.ShipsWorkOrder != null && x.ShipsWorkOrder.Any())
                            {
                                //Set work order id null for newly created work order items
                                x.ShipsWorkOrder.Where(y => !string.IsNullOrWhiteSpace(y.WorkOrderId) && y.WorkOrderId.StartsWith("TempSWOId_"))
                                    .ToList().ForEach(z => z.WorkOrderId = null);
                                //save ships work order entity
                                x.Entity.ShipsWorkOrder = x.ShipsWorkOrder.Select(swo => swo.Entity).ToList();
                            }

                        });
                        // The task is started and not awaited; ReportWorkDoneAsync handles its own
                        // busy state, its success message and the closing of the page.
                        var task = ReportWorkDoneAsync(scheduleTask);
                    }
                }
            }
        }

        /// <summary>
        /// Reports the work done.
        /// </summary>
        /// <param name="scheduleTask">Schedule tasks to report</param>
        /// <returns>Asynchronous task</returns>
        private async Task ReportWorkDoneAsync(List<RoundsScheduleTaskViewModel> scheduleTask)
        {
            // Stays false unless every selected task is marked as reported.
            bool isRoundJobReported = false;

            try
            {
                if (scheduleTask != null && scheduleTask.Any())
                {
                    AddIsBusy();
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();
                    UpdateResponse<RoundsReportWorkOrder> response = null;


                    // Batching runs only when the size loaded from the vessel attribute is above
                    // zero. When it is zero, because the attribute is missing or not an integer,
                    // no request is sent and the page stays open.
                    if (_updateRoundWorkOrderRWDBatchSize > 0)
                    {
                        _showUpdateStatusColumn = true;
                        RaisePropertyChanged(() => ShowUpdateStatusColumn);
                        int counter = 1;
                        int fromIndex = 0;
                        int toIndex=0;
                        int totalRoundJobsReported = 0;

                        // The list passed in holds only selected tasks, so this is its length.
                        _totalWorkOrdersToReport =  scheduleTask.Count(y => y.IsSelected == true);
                        RaisePropertyChanged(()=>TotalWorkOrdersToReport);

                        // The batch count is rounded up from the highest task Index. For example,
                        // a highest Index of 25 with a batch size of 10 gives (25 + 9) / 10 = 3 batches.
                        var batches = (scheduleTask.Max(x => x.Index) + (_updateRoundWorkOrderRWDBatchSize - 1)) / _updateRoundWorkOrderRWDBatchSize;

                        // Cancellation stops the loop before the next batch is sent.
                        while (counter <= batches && !cancelToken.IsCancellationRequested)
                        {
                            // Windows are 1-based and inclusive: with a batch size of 10, batch 1
                            // covers Index 1 to 10 and batch 2 covers 11 to 20. A task with Index
                            // 0 or below falls in no window.
                            fromIndex = toIndex + 1;
                            toIndex = _updateRoundWorkOrderRWDBatchSize * counter;

                            // A window with no selected tasks sends nothing, but progress still
                            // advances.
                            var roundJobsToBeReported = scheduleTask?.Where(y => y.Index >= fromIndex && y.Index <= toIndex && y.IsSelected == true);

                            if (roundJobsToBeReported != null && roundJobsToBeReported.Any())
                            {
                                //Saving filtered Round JobsWork Order
                                WorkOrderDetails.Entity.ScheduleTasks = roundJobsToBeReported.Select(x => x.Entity).ToList();
                                // Each batch reuses the same work order entity, with its task list
                                // replaced by the current window.
                                if(WorkOrderDetails != null)
                                {
                                    response = await VMService.DataService.VesselPMSService.ReportRoundWorkOrder(WorkOrderDetails.Entity, false, cancelToken);
                                }
                            }

                            //Mark jobs reported
                            if(response != null && response.OperationSuccess)
                            {
                                // Tasks of a failed batch stay unmarked, so the final count falls
                                // short and the save does not count as complete.
                                roundJobsToBeReported.ToList().ForEach(x => x.IsJobReported = true);
                            }

                            //Get's percentage progress
                            ProgressBarValue = (int)((counter / ((double)batches)) * 100.0);

                            // Resetting the response keeps one batch's success from marking the
                            // next window when that window sends no request. The progress set just
                            // above is truncated: with 3 batches it reads 33, 66 and then 100.
                            response = null;
                            counter++;
                        }

                        // Counts reported tasks across the whole schedule task collection, not
                        // just the list that was sent.
                        totalRoundJobsReported = RoundsScheduleTask.Count(y => y.IsJobReported == true);
                        // Success means every selected task that was passed in ended up marked as
                        // reported.
                        isRoundJobReported = _totalWorkOrdersToReport == totalRoundJobsReported ;
                    }

                }
            }
            catch (OperationCanceledException)
            {
                // A cancelled save counts as not reported, so no message is shown and the page
                // stays open.
                isRoundJobReported = false;
                /* Noop */
            }
            finally
            {
                RemoveIsBusy();
            }

            // On success, the parent is notified through the _parentId token and the page closes.
            if (isRoundJobReported)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Report work done successfully." );
                Messenger.Default.Send(true, _parentId);
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Sets the number of selected columns
        /// </summary>
        private void SetSelectedColumnsNumber()
        {
            // Recomputes the selected count and maps each identifier to its visibility flag.
            // Identifiers other than the three handled here are ignored.
            if (AdditionalColumns != null)
            {
                 AdditionalColumns.SelectedItemCount = AdditionalColumns.Where(x => x.IsSelected).Count();
             

                
                foreach (var column in AdditionalColumns.ToList())
                {
                    switch (column.Entity.Identifier)
                    {
                        case "Position":
                            IsPositionColumnVisible = column.IsSelected;
                            break;
                       
                        case "Model":
                            IsModelVisible = column.IsSelected;
                            break;
                        case "Maker":
                            IsMakerVisible = column.IsSelected;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Views the Office Job description
        /// </summary>
        private void ViewJobDescription()
        {
            // Opens the job description page with the description and guideline text of the loaded
            // work order and the job id from navigation.
            var parameter = new PMSNavigationParameter()
            {
                JobDescription = WorkOrderDetails.JobDescription,
                JobGuidelineText = WorkOrderDetails.GuidelineText,
                JobId = _jobId
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToViewJobDescription(NavigationContext, parameter);
        }

        /// <summary>
        /// Copies remarks and findings.
        /// </summary>
        private void CopyRemarksAndFindings()
        {
            // Copying needs the checkbox on, non-blank shared text and at least one selected task.
            if (CopyAllRemarksAndFindings && !string.IsNullOrWhiteSpace(CopyAllRemarksAndFindingsText) && RoundsScheduleTask != null && RoundsScheduleTask.Any(x => x.IsSelected))
            {
                // Example: with previous text "Checked" and new text "Checked OK", selected tasks
                // holding "Checked" or null get the new text, while a task holding "Leak found"
                // keeps it. An empty-string remark is not null, so it is not overwritten.
                RoundsScheduleTask.Where(x => x.IsSelected && ((x.Remarks == _prevRemarksAndFindings) || x.Remarks == null)).ToList().ForEach(rm => rm.SetRemark(CopyAllRemarksAndFindingsText));
            }
        }

        /// <summary>
        /// Clear Remarks and Findings
        /// </summary>
        private void ClearRemarksAndFindings()
        {
            // Going through the setter stores the old text as _prevRemarksAndFindings before it is
            // cleared.
            CopyAllRemarksAndFindingsText = null;
        }

        /// <summary>
        /// Gets the list of vessel specific attributes
        /// </summary>
        /// <param name="token">Cancellation token</param>
        /// <returns>Asynchronous task</returns>
        private async Task GetVesselSpecificAttributes(CancellationToken token)
        {
            // Loads only the batch size attribute that ReportWorkDoneAsync uses to split the save.
            AddIsBusy();
            List<VesselAttributeSpecificValue> attributes = null;
            List<VesselSpecificAttributeType> vesselSpecificAttributes = new List<VesselSpecificAttributeType>()
            {
                 VesselSpecificAttributeType.RoundsWorkDonebatchSize
            };

            try
            {
                attributes = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributeValues(
                new GetVesselSpecificAttributeValuesRequest()
                {
                    VesselId = _vesselId,
                    Attributes = vesselSpecificAttributes
                }, token);

            }
            catch (OperationCanceledException)
            {
                /* Noop */
            }
            finally
            {
                RemoveIsBusy();
            }

            if (attributes != null)
            {
                // The attribute is matched by its key value; when it is missing, the batch size
                // keeps its current value.
                VesselAttributeSpecificValue updateRoundWorkOrderRWDBatchSizeAttribute = attributes.FirstOrDefault(x => x.VlkId == VesselSpecificAttributeType.RoundsWorkDonebatchSize.GetKeyValue());
                if (updateRoundWorkOrderRWDBatchSizeAttribute != null)
                {
                    // The vessel-specific value is preferred, with the global value as fallback. A
                    // value that fails to parse sets the batch size to 0, which turns off sending.
                    int.TryParse(updateRoundWorkOrderRWDBatchSizeAttribute.VesselSpecificValue ?? updateRoundWorkOrderRWDBatchSizeAttribute.GlobalValue, out _updateRoundWorkOrderRWDBatchSize);

                }
            }

        }

        #endregion Private Methods

        #region IDisposable

        /// <summary>
        /// Cleans this instance resouce
        /// </summary>
        public override void Cleanup()
        {
            // The handlers are detached before the child view model is cleaned up, so its later
            // events no longer reach this view model.
            if (WorkOrderDetails != null)
            {
                WorkOrderDetails.PropertyChanged -= WorkOrderDetails_PropertyChanged;
                WorkOrderDetails.SaveExecuted -= WorkOrderDetails_SaveExecuted;
                WorkOrderDetails.Cleanup();
                WorkOrderDetails = null;
            }

            if (RoundsScheduleTask != null)
            {
                RoundsScheduleTask.Cleanup();
                RoundsScheduleTask = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            // The backing field is cleaned and nulled directly, so no property change is raised
            // for it.
            if (_additionalColumns != null)
            {
                _additionalColumns.Cleanup();
                _additionalColumns = null;
            }

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            if (AdditionalColumns != null)
            {
                AdditionalColumns.Cleanup();
                AdditionalColumns = null;
            }

            // These fields are nulled directly; the commands are created again if their getters
            // are used after cleanup.
            _copyAllRemarksAndFindingsText = null;
            _saveCommand = null;
            _additionalColumnCheckUnchecked = null;
            base.Cleanup();
        }

        #endregion IDisposable
    }
}
