/*
 * Shows the defects of one vessel for a defect request passed in by navigation, and exports the
 * shown grid to an Excel file. RefreshAsync unpacks the navigation parameter into fields, awaits
 * the vessel header lookup, then builds or reuses the defect collection and refreshes it. Export
 * sets the thread culture from the grid's language, asks for a save path, builds a workbook with a
 * title block, a column header row and one row per grid item, writes it as xlsx, restores the
 * culture and opens the saved file. Cleanup releases the child view models, the defect collection
 * and the commands.
 */
using GalaSoft.MvvmLight.Command;
using Unity;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Collections;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Forms;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using System.Threading;
using System.Diagnostics;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Common.Module.ViewModel.DefectManager
{
    /// <summary>
    /// Defect Module Work Orders View Model
    /// </summary>
    public class DefectWorkOrdersViewModel : BaseNavigationViewModel
    {
        #region Private Members

        /// <summary>
        /// Defect request from the last navigation parameter; InitialiseDefectList hands it to the
        /// collection and CanExportDefects needs it to be non-null.
        /// </summary>
        private EvraTo.Contracts.Custom.Common.DefectWorkOrderDetailRequest _request;

        private string _vesselId;

        /// <summary>
        /// Request the current Defects collection was built with, compared by reference against
        /// _request to decide whether the collection must be rebuilt.
        /// </summary>
        private EvraTo.Contracts.Custom.Common.DefectWorkOrderDetailRequest _defectsRequest;

        /// <summary>
        /// Thread culture saved by SetCulture, only when it actually changed the culture; null
        /// otherwise, so RestoreCulture then does nothing.
        /// </summary>
        private CultureInfo _cultureToRestore;

        /// <summary>
        /// Set only when the header detail is a DrydockDetailResponseViewModel; other headers leave
        /// both dates as they were. Printed in row 5 of the export.
        /// </summary>
        private DateTime? _fromDate;

        private DateTime? _toDate;

        private VesselPreviewViewModel _vesselHeaderDetail;
        /// <summary>
        /// Replaced on every refresh by GetVesselHeaderDetail; its Name labels the exported sheet.
        /// </summary>
        public VesselPreviewViewModel VesselHeaderDetail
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
        /// Will hold the view model that represents the header detail view
        /// </summary>
        private BaseViewModel _headerDetail;
        public BaseViewModel HeaderDetail
        {
            get { return _headerDetail; }
            set { Set(() => HeaderDetail, ref _headerDetail, value); }
        }

        /// <summary>
        /// Will hold the list of defects
        /// </summary>
        private DefectWorkOrderDetailEntityCollection _defects;
        public DefectWorkOrderDetailEntityCollection Defects
        {
            get { return _defects; }
            set
            {
                Set(() => Defects, ref _defects, value);
            }
        }

        /// <summary>
        /// Will hold the dry dock/open approval request "Important Note"
        /// </summary>
        private string _importantNote;
        public string ImportantNote
        {
            get
            {
                return _importantNote;
            }
            set
            {
                Set(() => ImportantNote, ref _importantNote, value);
            }
        }

        private RelayCommand _navigateVesselCommand;
        /// <summary>
        /// Created on first read and dropped by Cleanup.
        /// </summary>
        public RelayCommand NavigateVesselCommand
        {
            get
            {
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }

        private RelayCommand<RadGridView> _exportDefectsCommand;

        public RelayCommand<RadGridView> ExportDefectsCommand
        {
            get
            {
                // CanExportDefects is the can-execute check; RaiseCommandChanges asks the UI to
                // query it again.
                return _exportDefectsCommand ?? (_exportDefectsCommand = new RelayCommand<RadGridView>(ExportDefects, CanExportDefects));
            }
        }
        #endregion

        #region Constructor

        public DefectWorkOrdersViewModel() : base("View Defects", "View Defects", null)
        {
            if (IsInDesignMode)
            {
                //// Code runs in Blend --> create design time data.
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Parameters are extracted first so _vesselId is set before the header lookup, and the
        /// defect list is only built once that lookup has finished.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractNavigationParameters(parameter);

            await GetVesselHeaderDetail();

            InitialiseDefectList();
        }

        /// <summary>
        /// To check whether window can be closed or not
        /// and is used while closing a window
        /// </summary>
        /// <returns>return true if window can be closed otherwise false</returns>
        public override bool CanClose()
        {
            // Closing is refused while a busy marker is active, e.g. during the vessel header
            // lookup.
            return !IsBusy;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// A parameter that is not a CommonViewNavigationParameter, including null, leaves every
        /// field unchanged.
        /// </summary>
        private void ExtractNavigationParameters(object parameter)
        {
            //Handle View/Update of Defects
            var extractedParameter = parameter as CommonViewNavigationParameter;
            if (extractedParameter != null)
            {
                _vesselId = extractedParameter.VesselId;
                _request = extractedParameter.DefectListRequest;
                HeaderDetail = extractedParameter.HeaderDetail;
                ImportantNote = extractedParameter.ImportantNote;

                if ((HeaderDetail as DrydockDetailResponseViewModel) != null)
                {
                    var drydockDetailResponseViewModel = HeaderDetail as DrydockDetailResponseViewModel;

                    if (drydockDetailResponseViewModel != null)
                    {
                        // Estimated drydock start and end become the From/To dates printed in the
                        // export.
                        _fromDate = drydockDetailResponseViewModel.EstimatedStartDate;
                        _toDate = drydockDetailResponseViewModel.EstimatedEndDate;
                    }
                }
            }
        }

        private async Task GetVesselHeaderDetail()
        {
            // Busy marker is removed in finally, so the busy count is restored even when the
            // lookup throws.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            VesselPreview vesselDetail = null;
            // Cancellation is swallowed and leaves vesselDetail null, which produces an empty
            // header view model below; any other exception propagates once finally has run.
            try
            {
                //Get vessel name for header
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // Skipped for a null or blank vessel id, which also yields the empty header
                    // view model.
                    vesselDetail = await VMService.DataService
                                .VesselServiceCoreAPI.GetVesselHeaderDetail(_vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
                // Nothing to handle
            }
            finally
            {
                RemoveIsBusy();
            }

            //mapping in view model so that we dont bind hard data model to view
            if (vesselDetail != null)
                VesselHeaderDetail = new VesselPreviewViewModel(vesselDetail, NavigationContext);
            else
                VesselHeaderDetail = new VesselPreviewViewModel(NavigationContext);
        }

        /// <summary>
        /// Refresh runs on both paths, so a repeated refresh with the same request reloads the
        /// existing collection instead of creating a new one.
        /// </summary>
        private void InitialiseDefectList()
        {
            // The collection is created once per request and reused on later refreshes with the
            // same request. A navigation with a different request rebuilds it.
            if (Defects == null || !ReferenceEquals(_defectsRequest, _request))
            {
                // The replaced collection is cleaned up before it is dropped.
                if (Defects != null)
                {
                    Defects.Cleanup();
                }
                Defects = new DefectWorkOrderDetailEntityCollection(NavigationContext, _request);
                _defectsRequest = _request;
            }
            Defects.Refresh();
        }
        /// <summary>
        /// Does nothing when no vessel id was passed in.
        /// </summary>
        private void NavigateVessel()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(_vesselId);
            }
        }
        #endregion

        #region To Export to Spreadsheet Methods

        /// <summary>
        /// Determines if the current grid can be exported
        /// to Excel. Requires a vessel, a defect request and a grid.
        /// </summary>
        /// <param name="dataGrid">The current datagrid to check</param>
        /// <returns></returns>
        public bool CanExportDefects(RadGridView dataGrid)
        {
            // Only null checks: an empty vessel id still allows the export.
            return _vesselId != null && _request != null && dataGrid != null;
        }
        /// <summary>
        /// Exports the specified data grid to Excel.
        /// </summary>
        public void ExportDefects(RadGridView dataGrid)
        {
            // Culture is switched before the file name and workbook are built, because both format
            // dates and cell values with the current thread culture.
            SetCulture(dataGrid);
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            // Name is the short date with '/' and '\' turned into '-', then hour-minute-second
            // without padding, e.g. 14:07:09 gives "14-7-9". The null format argument renders as
            // empty, so the filter text begins with a space.
            var saveFileDialog = new SaveFileDialog()
            {
                FileName = string.Format("Defects_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace('/', '-').Replace('\\', '-'), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second),
                Filter = string.Format("{0} Excel Files|*{1}", null, formatProvider.SupportedExtensions.First())
            };
            // Any dialog result other than Cancel is treated as a confirmed save.
            if (saveFileDialog.ShowDialog() != DialogResult.Cancel)
            {
                using (var stream = saveFileDialog.OpenFile())
                {
                    var book = this.CreateWorkbook(dataGrid);
                    formatProvider.Export(book, stream);
                }
            }
            else
            {
                // Clearing the name marks a cancelled save, so the success alert and file opening
                // below are skipped.
                saveFileDialog.FileName = string.Empty;
            }
            // Runs whether or not a file was saved, before the alert is shown.
            RestoreCulture(dataGrid);
            if (saveFileDialog != null && !String.IsNullOrEmpty(saveFileDialog.FileName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported succesfully");
                // Opens the saved workbook with the program associated with its extension.
                Process.Start(saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// Changes the culture of the UI thread, so the correct culture info is used.
        /// </summary>
        private void SetCulture(RadGridView dataGrid)
        {
            // When the grid does not respect its localization language, the export keeps the
            // thread's current culture.
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo newCulture = dataGrid.Language.GetSpecificCulture();

                var threadCulture = Thread.CurrentThread.CurrentCulture;
                // Culture names are compared case-insensitively; when they match nothing is
                // stored, so RestoreCulture leaves the thread alone.
                if (!string.Equals(threadCulture.Name, newCulture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    Thread.CurrentThread.CurrentCulture = newCulture;
                    _cultureToRestore = threadCulture;
                }
            }
        }

        /// <summary>
        /// Creates the workbook for the Excel document.
        /// </summary>
        private Workbook CreateWorkbook(RadGridView grid)
        {
            Workbook book = new Workbook();
            Worksheet sheet = book.Worksheets.Add();
            // No undo history is recorded while the sheet is filled.
            book.History.IsEnabled = false;

            // Only bound columns are exported, in their on-screen order; other column types are
            // left out.
            var columns = grid.Columns
                    .OfType<GridViewBoundColumnBase>()
                    .OrderBy(c => c.DisplayIndex)
                    .ToList();

            sheet = SpreadsheetHelper.AddImageHeader(sheet, columns.Count);
            sheet = SpreadsheetHelper.SetWidthOfColumns(sheet, grid.GroupDescriptors.Count, columns);
            // Runs before SetFleetHeaders, which then sets the first five columns to its own fixed
            // width.
            sheet = SpreadsheetHelper.SetFormatForColumn(sheet, columns);

            // Rows are zero-based: title block in rows 4 and 5, column headers in row 7, data from
            // row 8. Without column headers the data starts at row 7. SetFleetHeaders writes to
            // fixed rows whatever start index it is given.
            int currentIndex = 4;
            SetFleetHeaders(sheet, currentIndex, 0, grid.Items, columns);
            currentIndex = 7;

            if (grid.ShowColumnHeaders)
            {
                this.AddHeaderRow(book, sheet, currentIndex, columns);
                currentIndex = 8;
            }
            this.AddDataRows(book, sheet, currentIndex, 0, grid.Items, columns);
            return book;
        }

        /// <summary>
        /// Determines the grid header values.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int rowindex, IList<GridViewBoundColumnBase> columns)
        {
            // Headers always start in the first column, matching the data rows' start column of 0.
            int currentIndex = 0;
            // 30.75 points becomes 41 pixels through PointToPixelConverter.
            worksheet.Rows[rowindex].SetHeight(new RowHeight(this.PointToPixelConverter(30.75d), true));
            CellStyle gridHeaderRowStyle;
            // The style is looked up by name when it already exists, so adding it twice is
            // avoided.
            if (!workbook.Styles.Contains("GridHeaderRowStyle"))
            {
                gridHeaderRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            }
            else
            {
                gridHeaderRowStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
            }
            gridHeaderRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(gridHeaderRowStyle);
            for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
            {
                // A TextBlock header exports its Text; any other header exports its ToString
                // result.
                if (columns[columnIndex].Header is TextBlock)
                {
                    worksheet.Cells[rowindex, currentIndex + columnIndex].SetValue(((TextBlock)columns[columnIndex].Header).Text);
                }
                else
                {
                    worksheet.Cells[rowindex, currentIndex + columnIndex].SetValue(columns[columnIndex].Header.ToString());
                }
                worksheet.Cells[rowindex, currentIndex + columnIndex].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Determines the rows values.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            CellStyle gridDataRowStyle;
            gridDataRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            gridDataRowStyle = SpreadsheetHelper.SetGridDataRowStyle(gridDataRowStyle);
            for (int itemIndex = 0; itemIndex < items.Count; itemIndex++)
            {
                // Each data row is 20 points high, i.e. about 26.7 pixels.
                worksheet.Rows[startRowIndex + itemIndex].SetHeight(new RowHeight(this.PointToPixelConverter(20.0d), true));
                for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
                {
                    // Value comes from the column binding for this item; null becomes an empty
                    // string, and every value is written as text formatted with the current
                    // culture.
                    var o = columns[columnIndex].GetValueForItem(items[itemIndex]);
                    var currentRowIndex = startRowIndex + itemIndex;
                    var currentColumnIndex = startColumnIndex + columnIndex;
                    worksheet.Cells[currentRowIndex, currentColumnIndex].SetValue(o != null ? o.ToString() : string.Empty);
                    worksheet.Cells[currentRowIndex, currentColumnIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        /// Gives rows 4 to 9 fixed heights and columns 0 to 4 a width of 150 points (200 pixels),
        /// then writes the vessel label in row 4 and the defect count and date range in row 5.
        /// </summary>
        private void SetFleetHeaders(Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            worksheet.Rows[4].SetHeight(new RowHeight(this.PointToPixelConverter(20.75d), true));

            worksheet.Rows[5].SetHeight(new RowHeight(this.PointToPixelConverter(20.75d), true));

            worksheet.Rows[6].SetHeight(new RowHeight(this.PointToPixelConverter(15.0d), true));

            worksheet.Rows[7].SetHeight(new RowHeight(this.PointToPixelConverter(15.75d), true));

            worksheet.Rows[8].SetHeight(new RowHeight(this.PointToPixelConverter(20.75d), true));

            worksheet.Rows[9].SetHeight(new RowHeight(this.PointToPixelConverter(35.5d), true));

            worksheet.Columns[0].SetWidth(new ColumnWidth(this.PointToPixelConverter(150.0d), true));
            worksheet.Columns[1].SetWidth(new ColumnWidth(this.PointToPixelConverter(150.0d), true));
            worksheet.Columns[2].SetWidth(new ColumnWidth(this.PointToPixelConverter(150.0d), true));
            worksheet.Columns[3].SetWidth(new ColumnWidth(this.PointToPixelConverter(150.0d), true));
            worksheet.Columns[4].SetWidth(new ColumnWidth(this.PointToPixelConverter(150.0d), true));

            // Row 4, columns 0 to 2 are merged into one cell holding "Vessel - " plus the header
            // name.
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].Merge();
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetIsBold(true);
            // 13 points is passed through the converter, giving about 17.3.
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetFontSize(PointToPixelConverter(13.0));
            string vesselLabel = "Vessel - " + VesselHeaderDetail.Name;
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetValue(vesselLabel);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Left);


            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetIsBold(true);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetFontSize(PointToPixelConverter(13.0));
            // Row 5 is not merged: the count goes in column 0 and the dates in columns 1 and 2.
            // The count is 0 when no collection exists.
            worksheet.Cells[new CellIndex(5, 0)].SetValue("Defects (" + Convert.ToString(Defects != null ? Defects.Count() : 0) + ")");

            // Dates are printed only when a header detail is present and the date has a value.
            if (HeaderDetail != null)
            {
                if (_fromDate.HasValue)
                {
                    worksheet.Cells[new CellIndex(5, 1)].SetValue("From Date: " + Convert.ToString(_fromDate.Value.ToShortDateString()));
                }
                if (_toDate.HasValue)
                {
                    worksheet.Cells[new CellIndex(5, 2)].SetValue("To Date: " + Convert.ToString(_toDate.Value.ToShortDateString()));
                }
            }

            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
        }


        /// <summary>
        /// Restores culture of UI thread, to the one before executing ExportToExcel.
        /// </summary>
        private void RestoreCulture(RadGridView dataGrid)
        {
            // Null when SetCulture made no change, so only a culture that was actually replaced is
            // put back, and the field is cleared for the next export.
            if (_cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }

        /// <summary>
        /// One pixel is 0.75 points, so points are divided by 0.75, e.g. 15 points gives 20 pixels.
        /// </summary>
        private double PointToPixelConverter(double point)
        {
            return point / 0.75d;
        }
        #endregion

        #region Base Override Methods
        /// <summary>
        /// The export command is only notified if it has already been created.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_exportDefectsCommand != null)
            {
                ExportDefectsCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Releases the request, the child view models, the defect collection and both commands;
        /// the vessel id, dates and note are kept.
        /// </summary>
        public override void Cleanup()
        {
            if (_request != null)
            {
                _request = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_headerDetail != null)
            {
                _headerDetail.Cleanup();
                _headerDetail = null;
            }

            if (_defects != null)
            {
                _defects.Cleanup();
                _defects = null;
            }

            _navigateVesselCommand = null;
            _exportDefectsCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
