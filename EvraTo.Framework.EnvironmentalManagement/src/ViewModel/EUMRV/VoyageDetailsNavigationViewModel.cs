/*
 * Loads EU MRV voyage summary rows and the vessel header for the vessel given in an
 * EumrvNavParameter, shows them for binding, opens voyage reporting for a chosen row and exports
 * the bound grid to an xlsx file. RefreshAsync runs the voyage query and the header refresh at the
 * same time under one busy scope, and CanClose refuses while any busy scope is open. The grid
 * reaches the view model through an attached property whose callback stores it in a static field,
 * and the export reads columns, groups and items from that field. The sheet layout is fixed:
 * vessel header rows 4 to 6, group header row 7, column header row 8, data from row 9
 * (zero-based).
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.Data;
using EvraTo.Framework.Resource.Controls;
using System.Linq;
using System.Collections;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using Telerik.Windows.Controls;
using System.Collections.Generic;
using Telerik.Windows.Controls.GridView;
using System.Windows;
using System.Windows.Media;
using System;
using EvraTo.Framework.Resource.Helpers;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.Framework.Common.Module.ViewModel.Voyage;
using System.Globalization;
using EvraTo.DataServices.Shared.Contracts.Vessel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV
{
    public class VoyageDetailsNavigationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set by RefreshAsync and read by GetVoyageDetails for the request's vessel, EvhId and
        /// performance point. It is null after a refresh with any other parameter type and after
        /// Cleanup.
        /// </summary>
        EumrvNavParameter _parameter;
        # region Property

        /// <summary>
        /// Each successful load replaces this with a new collection instead of changing it in
        /// place. A null, empty or cancelled load leaves the previous collection bound.
        /// </summary>
        private EumrvVoyageDetailCollection _eumrvVoyageDetails;
        public EumrvVoyageDetailCollection EumrvVoyageDetails
        {
            get { return _eumrvVoyageDetails; }
            set { Set(() => EumrvVoyageDetails, ref _eumrvVoyageDetails, value); }
        }

        /// <summary>
        /// Copied from the navigation parameter on every refresh that receives an
        /// EumrvNavParameter.
        /// </summary>
        private bool _isAnchorage;
        public bool IsAnchorage
        {
            get { return _isAnchorage; }
            set { Set(() => IsAnchorage, ref _isAnchorage, value); }
        }

        /// <summary>
        /// Created on the first refresh and reused afterwards. Only its VesselId changes between
        /// refreshes.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        #endregion Property

        /// <summary>
        /// Registered under the name "DataGrid", with this view model type as owner. The change
        /// callback ignores the new value and stores the element the property is set on, so it only
        /// captures a grid when it is attached to the VGridView itself.
        /// </summary>
        public static readonly DependencyProperty VGridViewProperty =
            DependencyProperty.RegisterAttached("DataGrid", typeof(VGridView), typeof(VoyageDetailsNavigationViewModel), new FrameworkPropertyMetadata(OnDataGridChanged));

        public static void SetDataGrid(DependencyObject element, VGridView value)
        {
            element.SetValue(VGridViewProperty, value);
        }

        public static VGridView GetDataGrid(DependencyObject element)
        {
            return (VGridView)element.GetValue(VGridViewProperty);
        }

        /// <summary>
        /// Static, so every instance of this view model shares the element whose attached property
        /// changed last. SetCulture and ExportToExcel read it. It becomes null if the property is
        /// attached to anything that is not a VGridView.
        /// </summary>
        static VGridView dataGrid = null;
        public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs eventArgs)
        {
            dataGrid = obj as VGridView;
        }

        private RelayCommand _exportToExcelCommand;
        public RelayCommand ExportToExcelCommand
        {
            get
            {
                // Created on first access. Cleanup sets the field to null, so the next access
                // after Cleanup builds a new command.
                return _exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand(ExportToExcel));
            }
        }

        private RelayCommand<EUMRVVoyageDetailViewModel> _navigateVoyageReportingCommand;
        public RelayCommand<EUMRVVoyageDetailViewModel> NavigateVoyageReportingCommand
        {
            get
            {
                // The command parameter is the row view model. NavigateVoyageReport ignores a null
                // row.
                return _navigateVoyageReportingCommand ?? (_navigateVoyageReportingCommand = new RelayCommand<EUMRVVoyageDetailViewModel>(NavigateVoyageReport));
            }
        }

        # region Methods

        /// <summary>
        /// In design mode an empty collection is created so the designer has something to bind. At
        /// run time the collection stays null until the first load returns rows.
        /// </summary>
        public VoyageDetailsNavigationViewModel() : base("Voyage Details", "Voyage Details", new ResourceIcon(""))
        {
            if (IsInDesignMode)
            {
                EumrvVoyageDetails = new EumrvVoyageDetailCollection();
            }
        }

        /// <summary>
        /// A parameter of another type turns the call into a no-op apart from clearing _parameter.
        /// The current cancellation token is released and a new one is created before the loads
        /// start. Only the voyage query receives the token, not the header refresh. The outer busy
        /// scope stays open until both tasks finish, and RemoveIsBusy runs even when one of them
        /// throws.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            _parameter = parameter as EumrvNavParameter;
            if (_parameter != null)
            {
                IsAnchorage = _parameter.IsAnchorage;
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                try
                {
                    // Both tasks run at the same time. If either one faults, the exception comes
                    // out of this await after the finally block has run.
                    await Task.WhenAll(GetVoyageDetails(token), GetVesselHeaderDetail(_parameter.VesselId));
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Any open busy scope blocks closing, including the nested ones in both loaders.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }

        /// <summary>
        /// A cancelled request is swallowed and leaves response null, so the displayed rows stay
        /// unchanged. Any other exception propagates to RefreshAsync. Its busy scope closes before
        /// the rows are built.
        /// </summary>
        private async Task GetVoyageDetails(CancellationToken token)
        {
            List<EvraTo.Contracts.DtoClasses.EUMRVVoyageTypes.EUMRVVoyageDetail> response = null;
            AddIsBusy();

            try
            {
                var request = new EumrvPerformanceDetailRequest();
                request.VesselId = _parameter.VesselId;
                request.EvhId = _parameter.EvhId;
                request.PerformancePoint = _parameter.PerformancePoint;

                response = await VMService.DataService.VesselEUMRVService.GetEUMRVVoyageSummary(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                // Rows with a blank GroupId all get one shared new id, one above the highest
                // numeric id. For example, ids "1", "3", blank, blank give both blank rows "4". If
                // no row has an id, every row gets "1". Non-blank ids must parse as integers, or
                // int.Parse throws.
                var isNullGroupId = response.Any(obj => string.IsNullOrWhiteSpace(obj.GroupId));
                if (isNullGroupId)
                {
                    var tempList = response.Where(obj => !string.IsNullOrWhiteSpace(obj.GroupId)).Select(obj => int.Parse(obj.GroupId)).ToList();
                    var maxGroupNum = tempList != null && tempList.Any() ? tempList.Max() : 0;
                    maxGroupNum = ++maxGroupNum;
                    response.Where(obj => string.IsNullOrWhiteSpace(obj.GroupId)).ToList().ForEach(obj => obj.GroupId = maxGroupNum.ToString());
                }
                // Index numbers the rows from 1 in the order the service returned them.
                EumrvVoyageDetails = new EumrvVoyageDetailCollection(NavigationContext);
                var index = 1;
                foreach (var voyageDetail in response)
                {
                    EumrvVoyageDetails.Add(new EUMRVVoyageDetailViewModel(voyageDetail, NavigationContext) { Index = index });
                    index++; 
                }
            }
        }

        /// <summary>
        /// VesselId must be set before RefreshDetail so the refresh reads the new vessel. The
        /// header view model is created once, with this view model's ID, and reused.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;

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

        private void OnItemsPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// The voyage list filter is widened by one month on each side of the row's dates. The
        /// start is one month before the arrival day. The end is one month after the departure day,
        /// or after the arrival day when departure is missing. Both are null when arrival is
        /// missing, whatever the departure is. AddMonths clamps the day, so an arrival on day 31
        /// after a 30-day month starts on day 30.
        /// </summary>
        private void NavigateVoyageReport(EUMRVVoyageDetailViewModel voyageDetail)
        {
            if (voyageDetail != null)
            {
                IVoyageReportingNavigation voyageNavigation = VMService.ModuleNavigationService.VoyageReporting;
                voyageNavigation.NavigateStart(new VoyageListParameter()
                {
                    FilterStartDate = voyageDetail.EvdArrivalDate != null ? voyageDetail.EvdArrivalDate.Value.Date.AddMonths(-1) : null,
                    FilterEndDate = voyageDetail.EvdDepartureDate != null ? voyageDetail.EvdDepartureDate.Value.Date.AddMonths(1) : voyageDetail.EvdArrivalDate == null ? null : voyageDetail.EvdArrivalDate.Value.Date.AddMonths(1),
                    VesselDetail = new VesselPreview { Id = voyageDetail.VesId },
                    VesselId = voyageDetail.VesId,
                    PosId = voyageDetail.PosId
                });
            }
        }

        /// <summary>
        /// The thread culture switches to the grid's language before any value is written and
        /// switches back after the file is written. A cancelled dialog clears FileName, which skips
        /// the success alert and Process.Start. After a save, the exported file is opened by path.
        /// </summary>
        private void ExportToExcel()
        {
            SetCulture();

            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            // '/' and '\' in the short date become '-'. The time is not zero-padded, so 9:05:03
            // becomes "9-5-3". The filter uses the first extension the xlsx provider supports.
            SaveFileDialog saveFileDialog = new SaveFileDialog { FileName = string.Format("VoyageResults_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second), Filter = string.Format("{0} Excel Files|*{1}", null, formatProvider.SupportedExtensions.First()) };

            if (saveFileDialog.ShowDialog() != DialogResult.Cancel)
            {
                using (Stream stream = saveFileDialog.OpenFile())
                {
                    Workbook workbook = CreateWorkbook(dataGrid);
                    formatProvider.Export(workbook, stream);
                }
            }
            else
            {
                saveFileDialog.FileName = string.Empty;
            }
            RestoreCulture();

            if (saveFileDialog != null && !string.IsNullOrEmpty(saveFileDialog.FileName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported succesfully");
                Process.Start(saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// Columns are taken in display order. Hidden columns are dropped, except the one whose
        /// header equals "GROUP ID". Undo history is turned off because the workbook is only built
        /// and exported. Without column headers, the data starts at row 7 and there are no group or
        /// column header rows.
        /// </summary>
        private Workbook CreateWorkbook(RadGridView grid)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();
            workbook.History.IsEnabled = false;
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            // Header is compared as an object with the string, so a TextBlock header never matches
            // "GROUP ID".
            columns.RemoveAll(x => !x.IsVisible && !x.Header.Equals("GROUP ID"));
            worksheet = SpreadsheetHelper.AddImageHeader(worksheet, columns.Count);
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);
            worksheet = SetFormatForColumn(worksheet, columns);

            int worksheetStartRow = 4;
            SetVesselHeaderDetails(worksheet, worksheetStartRow, 0, grid.Items, columns);
            worksheetStartRow = 7;
            if (grid.ShowColumnHeaders)
            {
                AddGroupHeaderRow(workbook, worksheet, worksheetStartRow, 0, GetGroupHeaderDetails(grid, columns));
                worksheetStartRow = 8;
                AddHeaderRow(workbook, worksheet, worksheetStartRow, columns);
                worksheetStartRow = 9;
            }
            AddDataRows(workbook, worksheet, worksheetStartRow, 0, grid.Items, columns);

            return workbook;
        }

        /// <summary>
        /// Maps each column group name to its header text and to how many exported columns belong
        /// to it. For example, two columns in group F and one in group C give F to (header, 2) and
        /// C to (header, 1). GroupBy yields the groups in the order their first column appears. The
        /// result is null when the grid defines no column groups, and AddGroupHeaderRow then writes
        /// nothing.
        /// </summary>
        private Dictionary<string, Tuple<string, int>> GetGroupHeaderDetails(RadGridView grid, IList<GridViewBoundColumnBase> columns)
        {
            Dictionary<string, Tuple<string, int>> groups = null;
            if (grid.ColumnGroups != null && grid.ColumnGroups.Count > 0)
            {
                var headerByGroupName = grid.ColumnGroups.ToDictionary(obj => obj.Name, obj => obj.Header);
                groups = columns.GroupBy(obj => obj.ColumnGroupName).ToDictionary(obj => obj.Key, obj => new Tuple<string, int>(headerByGroupName[obj.Key].ToString(), obj.ToList().Count));
            }
            return groups;
        }

        /// <summary>
        /// Each group becomes one merged cell as wide as its column count. Starting at column 0,
        /// counts 2 and 1 merge columns 0 to 1 and then column 2 to 2. The merged cells only line
        /// up with the columns below them when each group's columns sit next to each other in
        /// display order. The style is reused if it already exists, so this method and AddHeaderRow
        /// share one named style.
        /// </summary>
        private void AddGroupHeaderRow(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, Dictionary<string, Tuple<string, int>> groups)
        {
            if (groups != null && groups.Count > 0)
            {
                worksheet.Rows[startRowIndex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));
                var from = new CellIndex(startRowIndex, 0);
                var to = new CellIndex(startRowIndex, 0);
                CellStyle headerRowStyle = workbook.Styles.Contains("GridHeaderRowStyle") ? workbook.Styles.GetByName("GridHeaderRowStyle") : workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
                headerRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(headerRowStyle);
                foreach (var group in groups)
                {
                    from = new CellIndex(startRowIndex, startColumnIndex);
                    to = new CellIndex(startRowIndex, startColumnIndex += group.Value.Item2 - 1);
                    worksheet.Cells[from, to].SetValue(group.Value.Item1);
                    worksheet.Cells[from, to].SetStyleName("GridHeaderRowStyle");
                    worksheet.Cells[from, to].SetFontSize(PointToPixelConverter(11));
                    worksheet.Cells[from, to].Merge();
                    startColumnIndex++;
                }
                startRowIndex++;
            }
        }

        /// <summary>
        /// Column i of the sheet matches columns[i]. The "@" format stores every value as text. 8
        /// points is written as 10.67 pixels. The GROUP ID column is never hidden in the sheet,
        /// even when it is hidden in the grid. Left and Right alignment are copied; every other
        /// TextAlignment, Justify included, becomes Center.
        /// </summary>
        public Worksheet SetFormatForColumn(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            ThemableFontFamily columnFontFamily = new ThemableFontFamily(new FontFamily("Arial"));
            for (int i = 0; i < columns.Count; ++i)
            {
                worksheet.Columns[i].SetFontFamily(columnFontFamily);
                worksheet.Columns[i].SetFormat(new CellValueFormat("@"));
                worksheet.Columns[i].SetIsWrapped(true);
                worksheet.Columns[i].SetFontSize(PointToPixelConverter(8.0));
                if (!columns[i].Header.Equals("GROUP ID"))
                {
                    worksheet.Columns[i].SetHidden(!columns[i].IsVisible);
                }
                var t = columns[i].TextAlignment;
                if (t == System.Windows.TextAlignment.Left)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                }
                else if (t == System.Windows.TextAlignment.Right)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                }
                else
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                }
            }
            return worksheet;
        }

        /// <summary>
        /// Rows 4 to 9 get fixed heights, and the title and labels sit at fixed cells, whatever the
        /// start arguments are. "Voyage Details" fills merged columns 0 to 2 of row 4. The vessel
        /// name sits in merged columns 4 to 12 of row 4, and the type in the same columns of row 5.
        /// The IMO value is in column 1 of row 5, with format "0". With no header view model only
        /// the title is written, and a missing VesselDetail writes empty values.
        /// </summary>
        private void SetVesselHeaderDetails(Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            worksheet.Rows[4].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[5].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[6].SetHeight(new RowHeight(PointToPixelConverter(15), true));
            worksheet.Rows[7].SetHeight(new RowHeight(PointToPixelConverter(15.75), true));
            worksheet.Rows[8].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[9].SetHeight(new RowHeight(PointToPixelConverter(35.5), true));

            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].Merge();
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetIsBold(true);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetFontSize(PointToPixelConverter(11));
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetValue("Voyage Details");
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            if (VesselHeaderDetail != null)
            {
                worksheet.Cells[new CellIndex(4, 3)].SetIsBold(true);
                worksheet.Cells[new CellIndex(4, 3)].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[new CellIndex(4, 3)].SetValue("Vessel Name");
                worksheet.Cells[new CellIndex(4, 3)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(4, 3)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                worksheet.Cells[new CellIndex(4, 4), new CellIndex(4, 12)].Merge();
                worksheet.Cells[new CellIndex(4, 4), new CellIndex(4, 12)].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[new CellIndex(4, 4), new CellIndex(4, 12)].SetValue(VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : "");
                worksheet.Cells[new CellIndex(4, 4), new CellIndex(4, 12)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(4, 4), new CellIndex(4, 12)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                worksheet.Cells[5, 0].SetIsBold(true);
                worksheet.Cells[5, 0].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[5, 0].SetValue("IMO Number");
                worksheet.Cells[5, 0].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[5, 0].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                worksheet.Cells[5, 1].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[5, 1].SetValue(VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Imo : "");
                worksheet.Cells[5, 1].SetFormat(new CellValueFormat("0"));
                worksheet.Cells[5, 1].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[5, 1].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                worksheet.Cells[5, 3].SetIsBold(true);
                worksheet.Cells[5, 3].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[5, 3].SetValue("Vessel Type");
                worksheet.Cells[5, 3].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[5, 3].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                worksheet.Cells[5, 4, 5, 12].Merge();
                worksheet.Cells[5, 4, 5, 12].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[5, 4, 5, 12].SetValue(VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Type : "");
                worksheet.Cells[5, 4, 5, 12].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[5, 4, 5, 12].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            }
        }

        /// <summary>
        /// Writes one sheet row per grid item, in the grid's item order, with each cell value read
        /// through the column's GetValueForItem. All values are stored as strings, and null becomes
        /// empty. The GROUP ID value gets a "V" prefix, so group 4 is written as "V4". The style is
        /// added on each call, not looked up first.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            CellStyle rowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            rowStyle = SpreadsheetHelper.SetGridDataRowStyle(rowStyle);
            for (int itemsIndex = 0; itemsIndex < items.Count; itemsIndex++)
            {
                worksheet.Rows[startRowIndex + itemsIndex].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                for (int columnsIndex = 0; columnsIndex < columns.Count; columnsIndex++)
                {
                    object value = columns[columnsIndex].GetValueForItem(items[itemsIndex]);
                    int worksheetRowStartIndex = startRowIndex + itemsIndex;
                    int worksheetColumnStartIndex = startColumnIndex + columnsIndex;
                    if (columns[columnsIndex].Header.Equals("GROUP ID"))
                    {
                        worksheet.Cells[worksheetRowStartIndex, worksheetColumnStartIndex].SetValue("V" + value.ToString());
                    }
                    else
                    {
                        worksheet.Cells[worksheetRowStartIndex, worksheetColumnStartIndex].SetValue(value != null ? value.ToString() : string.Empty);

                    }
                    worksheet.Cells[worksheetRowStartIndex, worksheetColumnStartIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        /// A TextBlock header writes its Text. Any other header writes its ToString. The CHARTER ID
        /// column also gets a width of 200.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int rowindex, IList<GridViewBoundColumnBase> columns)
        {
            int columnIndex = 0;
            worksheet.Rows[rowindex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));
            CellStyle headerRowStyle = workbook.Styles.Contains("GridHeaderRowStyle") ? workbook.Styles.GetByName("GridHeaderRowStyle") : workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            headerRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(headerRowStyle);
            for (int i = 0; i < columns.Count; ++i)
            {
                if (columns[i].Header is System.Windows.Controls.TextBlock)
                {
                    worksheet.Cells[rowindex, columnIndex + i].SetValue((columns[i].Header as System.Windows.Controls.TextBlock).Text);
                }
                else
                {
                    worksheet.Cells[rowindex, columnIndex + i].SetValue(columns[i].Header.ToString());
                    if (columns[i].Header.Equals("CHARTER ID"))
                    {
                        worksheet.Columns[rowindex, columnIndex + i].SetWidth(new ColumnWidth(200, true));
                    }
                }
                worksheet.Cells[rowindex, columnIndex + i].SetStyleName("GridHeaderRowStyle");
            }
        }
        /// <summary>
        /// Converts points to pixels at 0.75 points per pixel, the 96-DPI ratio. For example, 30.75
        /// points gives 41 pixels and 11 points gives about 14.67 pixels.
        /// </summary>
        private double PointToPixelConverter(double point)
        {
            return (point / 0.75);
        }

        /// <summary>
        /// Holds the culture to put back, and only when SetCulture actually switched it.
        /// RestoreCulture clears it again, so a RestoreCulture call without a switch does nothing.
        /// </summary>
        CultureInfo cultureToRestore;
        /// <summary>
        /// Reads the static dataGrid, so a grid must be attached before an export. The thread
        /// culture changes only when the grid respects its localization language and that culture's
        /// name differs from the current one, ignoring case.
        /// </summary>
        private void SetCulture()
        {
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo culture = null;

                culture = dataGrid.Language.GetSpecificCulture();

                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, culture.Name,
                                  System.StringComparison.OrdinalIgnoreCase))
                {
                    cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            }

        }
        private void RestoreCulture()
        {
            if (cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = cultureToRestore;
                cultureToRestore = null;
            }
        }

        /// <summary>
        /// Child view models are cleaned up and released before the base cleanup runs. The export
        /// command is dropped so a later access creates a new one.
        /// </summary>
        public override void Cleanup()
        {
            _parameter = null;
            if (EumrvVoyageDetails != null)
            {
                EumrvVoyageDetails.Cleanup();
                EumrvVoyageDetails = null;
            }
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            _exportToExcelCommand = null;
           
            base.Cleanup();
        }
        #endregion
    }
}
