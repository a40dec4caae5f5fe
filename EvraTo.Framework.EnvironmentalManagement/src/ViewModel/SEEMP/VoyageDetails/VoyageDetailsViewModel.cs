/*
 * Backs a page that shows the voyage detail rows for one navigation parameter, together with a
 * vessel header, and can export the bound grid to an xlsx workbook. RefreshAsync takes the
 * parameter, rebuilds the header and the row collection, and loads the vessel header in parallel
 * with the rows. ExportList then reads the static grid recorded through the attached property. It
 * builds the sheet from that grid's columns and items, adding the header and vessel details kept
 * by the last refresh. The grid must be attached before export runs. SetCulture and RestoreCulture
 * share the saved culture field and are meant to be called as a pair.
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
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.Data;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.VoyageDetails
{
    public class VoyageDetailsViewModel : BaseNavigationViewModel
    {
        #region Declarations

        /// <summary>
        /// Last parameter taken by RefreshAsync. A later refresh whose parameter is neither a
        /// string nor a SeempNavParameter leaves it unchanged. VesselParameterSetup reads it as
        /// well.
        /// </summary>
        SeempNavParameter _seempParameter;
        VesselHeaderDetailViewModel _vesselHeaderDetail;
        SeempHeaderResponseViewModel _seempHeader;
        SeempVoyageDetailCollection _seempVoyageDetails;

        RelayCommand _vesselParameterCommand;
        RelayCommand _exportCommand;
        RelayCommand<SEEMPVoyageDetailViewModel> _navigateVoyageReportingCommand;

        /// <summary>
        /// Non-null only between a SetCulture call that actually switched the thread culture and
        /// the matching RestoreCulture call.
        /// </summary>
        CultureInfo cultureToRestore;
        #endregion

        #region Property Declaration

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public SeempHeaderResponseViewModel SeempHeader
        {
            get { return _seempHeader; }
            set { Set(() => SeempHeader, ref _seempHeader, value); }
        }

        public SeempVoyageDetailCollection SeempVoyageDetails
        {
            get { return _seempVoyageDetails; }
            set { Set(() => SeempVoyageDetails, ref _seempVoyageDetails, value); }
        }

        /// <summary>
        /// Attached property registered under the name "DataGrid", with OnDataGridChanged as its
        /// change callback.
        /// </summary>
        public static readonly DependencyProperty VGridViewPropertyVessel =
           DependencyProperty.RegisterAttached("DataGrid", typeof(VGridView),
           typeof(VoyageDetailsViewModel), new FrameworkPropertyMetadata(OnDataGridChanged));

        /// <summary>
        /// Static, so every instance shares one grid: the element the property was last changed on.
        /// SetCulture and CreateWorkbook dereference it, so export depends on it having been set.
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

        /// <summary>
        /// Records the element the property is set on (obj), not the new value in args. If obj is
        /// not a VGridView, the field becomes null.
        /// </summary>
        public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            dataGrid = obj as VGridView;
        }

        #endregion

        #region Command

        public RelayCommand VesselParameterCommand
        {
            get
            {
                // Created on first access and reused afterwards. The can-execute check always
                // returns true, so the command is never disabled; VesselParameterSetup does its
                // own vessel id check instead.
                return _vesselParameterCommand ?? (_vesselParameterCommand = new RelayCommand(VesselParameterSetup, CanVesselParameterSetup));
            }
        }

        public RelayCommand ExportCommand
        {
            get
            {
                // No can-execute predicate, so export is always available once bound.
                return _exportCommand ?? (_exportCommand = new RelayCommand(ExportList));
            }
        }

        public RelayCommand<SEEMPVoyageDetailViewModel> NavigateVoyageReportingCommand
        {
            get
            {
                // The command parameter is the clicked row's detail view model. A null parameter
                // is ignored by NavigateVoyageReport.
                return _navigateVoyageReportingCommand ?? (_navigateVoyageReportingCommand = new RelayCommand<SEEMPVoyageDetailViewModel>(NavigateVoyageReport));
            }
        }

        #endregion

        public VoyageDetailsViewModel()
            : base("Voyage Details", "Voyage Details", new ResourceIcon("AccountMaintenanceGeometry"))
        {
            // In the designer, no navigation parameter arrives, so a placeholder collection is
            // created instead of running a refresh.
            if (IsInDesignMode)
            {
                LoadDummyData();
            }
        }

        /// <summary>
        /// Picks the parameter from either form. A string is parsed by ContextDataHelper into a
        /// fresh SeempNavParameter; a SeempNavParameter is used as is; anything else, including
        /// null, keeps the previous one.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            if (parameter != null && parameter is string)
            {
                _seempParameter = ContextDataHelper.GetAllSourceParameters(new SeempNavParameter(), parameter as string) as SeempNavParameter;
            }
            else if (parameter is SeempNavParameter)
            {
                _seempParameter = parameter as SeempNavParameter;
            }

            // The old collection is cleaned up before being replaced below. If no parameter is
            // available, it stays cleaned up but still assigned.
            if (SeempVoyageDetails != null)
            {
                SeempVoyageDetails.Cleanup();
            }
            // Runs even when _seempParameter is null, recording the page tags and navigation
            // details with whatever parameter is current.
            SetURL(
                new EvraTo.Framework.Common.Model.PageSourceParameters()
                {
                    PageTags = ContextDataHelper.GenerateSourceTags(_seempParameter),
                    NavigationDetails = new EvraTo.Framework.Common.Model.PageSourceNavigationDetails()
                    {
                        ModuleName = "EnvironmentalManagement",
                        ViewName = "VoyageDetailsView",
                        Param = _seempParameter
                    }
                });
            if (_seempParameter != null)
            {
                // SeempHeader is null when the parameter carries no header, which changes the
                // export title in SetVesselHeaderDetails.
                SeempHeader = _seempParameter.SeempHeader != null ? new SeempHeaderResponseViewModel(_seempParameter.SeempHeader, NavigationContext) : null;
                SeempVoyageDetails = new SeempVoyageDetailCollection(_seempParameter.SphId, false, NavigationContext);

                // Drops the previous refresh's token before creating one for this refresh. Only
                // the collection refresh receives the token; the vessel header load does not.
                ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();
                AddIsBusy();
                // Both loads run concurrently. GetVesselHeaderDetail adds its own busy count,
                // nested inside this one.
                await Task.WhenAll(GetVesselHeaderDetail(_seempParameter.VesselId), SeempVoyageDetails.RefreshItems(token));
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Uses 72 points per inch against 96 pixels per inch, so pixels = points × 96 / 72 =
        /// points / 0.75. For example, 15 pt becomes 20 px and 20 pt becomes about 26.67 px.
        /// </summary>
        double PointToPixelConverter(double point)
        {
            return point / 0.75;
        }

        /// <summary>
        /// Acts only when the grid respects its localization language. The thread culture is
        /// switched to the grid language's specific culture, and the old culture is saved only if
        /// the names differ (compared case-insensitively). When no switch is made, RestoreCulture
        /// does nothing. Date strings and ToString calls during export then follow the grid's
        /// culture.
        /// </summary>
        void SetCulture()
        {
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
        /// Clearing the field makes a second call a no-op.
        /// </summary>
        void RestoreCulture()
        {
            if (cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = cultureToRestore;
                cultureToRestore = null;
            }
        }
        /// <summary>
        /// Switches culture, asks for a target file, writes the workbook and restores the culture.
        /// On success it shows an alert and opens the saved file.
        /// </summary>
        void ExportList()
        {
            SetCulture();
            IWorkbookFormatProvider provider = new XlsxFormatProvider();
            SaveFileDialog saveDialog = new SaveFileDialog();
            // Slashes and backslashes in the short date become dashes so the name holds no path
            // separators. The time parts are not zero-padded, so 9:05:07 gives "9-5-7".
            saveDialog.FileName = string.Format("VoyageDetails_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            // The null argument formats as empty, so the filter text starts with a space followed
            // by "Excel Files". The pattern uses the provider's first supported extension.
            saveDialog.Filter = string.Format("{0} Excel Files|*{1}", null, provider.SupportedExtensions.First());

            // Any dialog result other than Cancel is taken as accepted.
            if (saveDialog.ShowDialog() != DialogResult.Cancel)
            {
                using (Stream output = saveDialog.OpenFile())
                {
                    var workbook = CreateWorkbook(dataGrid);
                    provider.Export(workbook, output);
                }
            }
            else
            {
                // Emptying the file name is what skips the success alert and Process.Start below.
                saveDialog.FileName = string.Empty;
            }
            // Runs on both paths, before the alert and before the file is opened.
            RestoreCulture();
            if (saveDialog != null && !string.IsNullOrEmpty(saveDialog.FileName))
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Info, "Data exported succesfully");
                // Hands the saved path to Process.Start so the exported file is opened.
                Process.Start(saveDialog.FileName);
            }
        }

        /// <summary>
        /// Builds the sheet layout. Rows from 4 hold the title and vessel details, row 7 holds
        /// column group headers, row 8 holds column headers, and data starts at row 9. Without
        /// column headers, data starts at row 7 instead. Undo history is turned off while the sheet
        /// is built.
        /// </summary>
        Workbook CreateWorkbook(RadGridView grid)
        {
            Workbook result = new Workbook();

            Worksheet worksheet = result.Worksheets.Add();
            result.History.IsEnabled = false;
            var columns = grid.Columns
                .OfType<GridViewBoundColumnBase>()
                .OrderBy(c => c.DisplayIndex)
                .ToList();
            // Keeps the visible columns plus a hidden column whose Header equals the string "GROUP
            // ID". SetFormatForColumn skips hiding that column, so it shows in the sheet.
            columns.RemoveAll(x => ((x.IsVisible == false) && (x.Header.Equals("GROUP ID") == false)));

            worksheet = SpreadsheetHelper.AddImageHeader(worksheet, columns.Count);

            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);
            worksheet = SetFormatForColumn(worksheet, columns);

            // SetVesselHeaderDetails writes fixed rows 4 to 9 regardless of the start values
            // passed to it.
            int headerStartRow = 4;
            int dataStartRow = 0;

            SetVesselHeaderDetails(worksheet, headerStartRow, 0, grid.Items, columns);

            dataStartRow = 7;
            if (grid.ShowColumnHeaders)
            {
                // Order matters for row heights. SetVesselHeaderDetails sets rows 7, 8 and 9 to
                // 15.75, 20.75 and 35.5 pt. When groups exist, the group header resets row 7 to
                // 30.75 pt, the header row resets row 8 to 40.75 pt, and the first data row resets
                // row 9 to 20 pt.
                AddGroupHeaderRow(result, worksheet, dataStartRow, 0, GetGroupHeaderDetails(grid, columns));
                dataStartRow = 8;
                AddHeaderRow(result, worksheet, dataStartRow, columns);
                dataStartRow = 9;
            }
            AddDataRows(result, worksheet, dataStartRow, 0, grid.Items, columns);

            return result;
        }


        /// <summary>
        /// Writes one sheet row per grid item, starting at startRowIndex, and one cell per exported
        /// column. Every value is written as a string: a BunkeringFuelAdditionalColumn contributes
        /// its CellValue text, null becomes empty, and anything else uses ToString. Each row is set
        /// to 20 pt.
        /// </summary>
        void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            CellStyle gridDataRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            gridDataRowStyle = SpreadsheetHelper.SetGridDataRowStyle(gridDataRowStyle);

            for (int i = 0; i < items.Count; i++)
            {
                int rowIndex = startRowIndex + i;

                worksheet.Rows[rowIndex].SetHeight(new RowHeight(PointToPixelConverter(20), true));

                for (int j = 0; j < columns.Count; j++)
                {
                    object value = columns[j].GetValueForItem(items[i]);
                    int columnIndex = startColumnIndex + j;

                    if (value is BunkeringFuelAdditionalColumn)
                    {
                        worksheet.Cells[rowIndex, columnIndex].SetValue(((BunkeringFuelAdditionalColumn)value).CellValue.ToString());
                    }
                    else
                    {
                        worksheet.Cells[rowIndex, columnIndex].SetValue(value != null ? value.ToString() : string.Empty);
                    }

                    worksheet.Cells[rowIndex, columnIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        /// Uses the TextBlock's Text when the header is a TextBlock, otherwise the header's
        /// ToString. The style is looked up or created because AddGroupHeaderRow may already have
        /// added it to the workbook.
        /// </summary>
        void AddHeaderRow(Workbook workbook, Worksheet worksheet, int rowindex, IList<GridViewBoundColumnBase> columns)
        {
            int startColumnindex = 0;
            worksheet.Rows[rowindex].SetHeight(new RowHeight(PointToPixelConverter(40.75), true));

            CellStyle style;
            if (!workbook.Styles.Contains("GridHeaderRowStyle"))
                style = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            else
                style = workbook.Styles.GetByName("GridHeaderRowStyle");

            style = SpreadsheetHelper.SetGridHeaderRowStyle(style);

            for (int i = 0; i < columns.Count; i++)
            {
                if (columns[i].Header is TextBlock)
                {
                    worksheet.Cells[rowindex, startColumnindex + i].SetValue((columns[i].Header as TextBlock).Text);
                }
                else
                    worksheet.Cells[rowindex, startColumnindex + i].SetValue(columns[i].Header.ToString());

                worksheet.Cells[rowindex, startColumnindex + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Returns null when the grid has no column groups. Otherwise it maps each group name to
        /// its header text and the number of exported columns in that group. For example, columns A
        /// and B in group "Fuel" and C in "Pos" give Fuel→(header, 2) and Pos→(header, 1).
        /// </summary>
        Dictionary<string, Tuple<string, int>> GetGroupHeaderDetails(RadGridView grid, IList<GridViewBoundColumnBase> columns)
        {
            Dictionary<string, Tuple<string, int>> returnResult = null;
            if (grid.ColumnGroups != null && grid.ColumnGroups.Count > 0)
            {
                Dictionary<string, object> headerByGroupName = grid.ColumnGroups.ToDictionary(obj => obj.Name, obj => obj.Header);

                returnResult = columns.GroupBy(obj => obj.ColumnGroupName).ToDictionary(obj => obj.Key, obj => new Tuple<string, int>(headerByGroupName[obj.Key].ToString(), obj.ToList().Count));
            }
            return returnResult;
        }

        /// <summary>
        /// Merges one span per group, starting at startColumnIndex. The += inside endCell moves the
        /// index to the span's last column, and the ++ after it moves to the next group's first
        /// column. For example, counts 2 and 1 from column 0 merge 0–1, then 2–2. The spans match
        /// the columns only when each group's columns are adjacent in display order.
        /// </summary>
        void AddGroupHeaderRow(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, Dictionary<string, Tuple<string, int>> groups)
        {
            if (groups != null && groups.Count > 0)
            {
                worksheet.Rows[startRowIndex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));
                CellStyle style;
                if (!workbook.Styles.Contains("GridHeaderRowStyle"))
                    style = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
                else
                    style = workbook.Styles.GetByName("GridHeaderRowStyle");

                style = SpreadsheetHelper.SetGridHeaderRowStyle(style);

                foreach (var group in groups)
                {
                    CellIndex startCell = new CellIndex(startRowIndex, startColumnIndex);
                    CellIndex endCell = new CellIndex(startRowIndex, startColumnIndex += (group.Value.Item2 - 1));
                    worksheet.Cells[startCell, endCell].SetValue(group.Value.Item1);
                    worksheet.Cells[startCell, endCell].SetStyleName("GridHeaderRowStyle");
                    worksheet.Cells[startCell, endCell].SetFontSize(PointToPixelConverter(11));
                    worksheet.Cells[startCell, endCell].Merge();
                    startColumnIndex++;
                }
                startRowIndex++;
            }

        }

        /// <summary>
        /// Row 4 holds the title merged over columns 0–2, then the "Vessel Name" label at column 3
        /// with the name merged over 4–12. Row 5 holds the IMO label and value in columns 0–1, then
        /// the type label and value in 3 and 4–12. Vessel cells are written only when
        /// VesselHeaderDetail exists; a missing VesselDetail yields empty strings.
        /// </summary>
        void SetVesselHeaderDetails(Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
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
            // Without a SeempHeader the title is written without the period. It is
            // null when the navigation parameter carried no header.
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetValue(SeempHeader != null ? "Voyage Details (" + SeempHeader.FromDate.ToShortDateString() + " to " + SeempHeader.ToDate.ToShortDateString() + ")" : "Voyage Details");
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
                // Format "0" shows a numeric value with no decimals or separators.
                worksheet.Cells[5, 1].SetFormat(new CellValueFormat("0"));
                worksheet.Cells[5, 1].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[5, 1].SetHorizontalAlignment(RadHorizontalAlignment.Left);

                worksheet.Cells[5, 3].SetIsBold(true);
                worksheet.Cells[5, 3].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[5, 3].SetValue("Vessel Type");
                worksheet.Cells[5, 3].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[5, 3].SetHorizontalAlignment(RadHorizontalAlignment.Left);

                worksheet.Cells[new CellIndex(5, 4), new CellIndex(5, 12)].Merge();
                worksheet.Cells[new CellIndex(5, 4), new CellIndex(5, 12)].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[new CellIndex(5, 4), new CellIndex(5, 12)].SetValue(VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Type : "");
                worksheet.Cells[new CellIndex(5, 4), new CellIndex(5, 12)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(5, 4), new CellIndex(5, 12)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            }
        }

        /// <summary>
        /// For each exported column index, sets Arial 8 pt (10.67 px), text format "@" so written
        /// strings stay text, and wrapping. The grid's visibility is copied, except for "GROUP ID".
        /// Left and Right alignment are kept; any other alignment becomes centred.
        /// </summary>
        public Worksheet SetFormatForColumn(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            ThemableFontFamily fontFamily = new ThemableFontFamily(new FontFamily("Arial"));
            for (int j = 0; j < columns.Count; j++)
            {
                worksheet.Columns[j].SetFontFamily(fontFamily);
                worksheet.Columns[j].SetFormat(new CellValueFormat("@"));
                worksheet.Columns[j].SetIsWrapped(true);
                worksheet.Columns[j].SetFontSize(PointToPixelConverter(8));
                if (columns[j].Header.Equals("GROUP ID") == false)
                {
                    worksheet.Columns[j].SetHidden(!columns[j].IsVisible);
                }

                var align = columns[j].TextAlignment;
                if (align == TextAlignment.Left)
                    worksheet.Columns[j].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                else if (align == TextAlignment.Right)
                    worksheet.Columns[j].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                else
                    worksheet.Columns[j].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            }
            return worksheet;
        }

        /// <summary>
        /// Builds a filter window around the row's position dates. It starts one month before the
        /// first date and ends one month after the second date, or after the first date if there is
        /// no second. A missing first date leaves the start null, and if both are missing the end
        /// is null too.
        /// </summary>
        private void NavigateVoyageReport(SEEMPVoyageDetailViewModel voyageDetail)
        {
            if (voyageDetail != null)
            {

                IVoyageReportingNavigation voyageNavigation = VMService.ModuleNavigationService.VoyageReporting;
                voyageNavigation.NavigateStart(new VoyageListParameter
                {
                    FilterStartDate = voyageDetail.SvdPosDate1?.Date.AddMonths(-1),

                    FilterEndDate = voyageDetail.SvdPosDate2 != null ? voyageDetail.SvdPosDate2.Value.Date.AddMonths(1) : (voyageDetail.SvdPosDate1 != null ? voyageDetail.SvdPosDate1.Value.Date.AddMonths(1) : null),

                    VesselDetail = new VesselPreview() { Id = voyageDetail.VesId },
                    VesselId = voyageDetail.VesId,
                    PosId = voyageDetail.PosId,
                });
            }
        }


        /// <summary>
        /// Always true, so the command's enabled state never changes.
        /// </summary>
        private bool CanVesselParameterSetup()
        {
            return true;
        }

        /// <summary>
        /// Navigates only when the last parameter has a non-blank vessel id; otherwise it does
        /// nothing.
        /// </summary>
        void VesselParameterSetup()
        {
            if (_seempParameter != null && !string.IsNullOrWhiteSpace(_seempParameter.VesselId))
            {
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToSEEMPVesselParameterView(NavigationContext, _seempParameter.VesselId);
            }
        }

        void LoadDummyData()
        {
            if (SeempVoyageDetails == null)
            {
                SeempVoyageDetails = new SeempVoyageDetailCollection(false);
            }
        }

        /// <summary>
        /// Creates the header view model once and reuses it across refreshes, changing only its
        /// VesselId. After Cleanup it is null, so the next call creates a new one.
        /// </summary>
        async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Cleans up and drops both child view models so a later RefreshAsync builds new ones. The
        /// vessel header is cleared through its field, so no property change is raised for it,
        /// unlike SeempVoyageDetails. base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (SeempVoyageDetails != null)
            {
                SeempVoyageDetails.Cleanup();
                SeempVoyageDetails = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            base.Cleanup();
        }
    }
}
