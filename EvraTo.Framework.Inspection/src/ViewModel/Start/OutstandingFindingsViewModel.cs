/*
 * Shows outstanding inspection findings for one vessel, a vessel list or a fleet, enriches them
 * with each vessel's technical office and fleet, and exports the visible grid to a styled
 * spreadsheet. Refresh takes the navigation parameter, resets the optional-column choices and
 * refreshes the scroll collection of findings. When that refresh completes, the office and fleet
 * lookups start and write their names onto the loaded findings. Export switches the thread culture
 * to the grid's language, builds a workbook from the grid's bound columns and items, then restores
 * the culture before opening the saved file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Documents;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.InspectionManager;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;
using System.Collections;
using EvraTo.Framework.Common.Model;
using System.Windows.Controls;
using static EvraTo.Framework.Inspection.ViewModel.Data.Enumerations;
using System.Windows.Forms;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using System.Windows.Media;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Framework.Inspection.ViewModel.Data;
using System.Globalization;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Inspection.ViewModel.Start
{
    public class OutstandingFindingsViewModel : BaseNavigationViewModel
    {        
        /// <summary>
        /// Filled from the navigation parameter and copied into the request when the findings
        /// collection is first built.
        /// </summary>
        private List<string> _vesselIds;             
        private string _menuType;
        private string _identifier;
        private string _vesselId;
        /// <summary>
        /// Holds the thread culture that was active before export switched it; it stays null unless
        /// SetCulture actually changed the culture.
        /// </summary>
        private CultureInfo _cultureToRestore;
        private OutstandingFindingsScrollCollection _findings;
        private string _header;
        private SpecialisedObservableCollection<InspectionManagerAdditionalColumnsWrapper> _additionalColumnsWrapper;
        private bool _isTechnicalOfficeVisible;
        private bool _isTechnicalFleetVisible;
        private bool _isChapInspRefNoVisible;

        public OutstandingFindingsScrollCollection Findings
        {
            get { return _findings; }
            set { Set(() => Findings, ref _findings, value); }
        }

        /// <summary>
        /// Has no setter; ExtractNavigationParameters writes the field and raises the change
        /// itself.
        /// </summary>
        public string Header
        {
            get { return _header; }
        }

        public SpecialisedObservableCollection<InspectionManagerAdditionalColumnsWrapper> AdditionalColumnsWrapper
        {
            get { return _additionalColumnsWrapper; }
            set { Set(() => AdditionalColumnsWrapper, ref _additionalColumnsWrapper, value); }
        }

        public bool IsTechnicalOfficeVisible
        {
            get { return _isTechnicalOfficeVisible; }
            set { Set(() => IsTechnicalOfficeVisible, ref _isTechnicalOfficeVisible, value); }
        }

        public bool IsTechnicalFleetVisible
        {
            get { return _isTechnicalFleetVisible; }
            set { Set(() => IsTechnicalFleetVisible, ref _isTechnicalFleetVisible, value); }
        }

        public bool IsChapInspRefNoVisible
        {
            get { return _isChapInspRefNoVisible; }
            set { Set(() => IsChapInspRefNoVisible, ref _isChapInspRefNoVisible, value); }
        }

        private RelayCommand<VGridView> _exportToExcelCommand;
        /// <summary>
        /// Created lazily; it can run only while a grid is supplied and at least one finding is
        /// loaded.
        /// </summary>
        public RelayCommand<VGridView> ExportToExcelCommand
        { get { return _exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand<VGridView>(ExportToExcel, CanExportToExcel)); } }


        private RelayCommand<object> _additionalColumnCheckUncheckedCommand;
        public RelayCommand<object> AdditionalColumnCheckUncheckedCommand
        {
            // Bound to the check and uncheck of an optional column, passing the changed column
            // wrapper as the parameter.
            get { return _additionalColumnCheckUncheckedCommand ?? (_additionalColumnCheckUncheckedCommand = new RelayCommand<object>(SetSelectedColumnsNumber)); }
        }

        public OutstandingFindingsViewModel() : base("O/S Findings & Actions", "O/S Findings & Action", null)
        {
            if (IsInDesignMode)
            {
            }
        }

        protected override void Refresh(object parameter)
        {
            // Parameters must be read first because building the findings request depends on them.
            ExtractNavigationParameters(parameter);

            // Rebuilds the column wrappers on every refresh, so every optional column starts
            // unselected again.
            SetAdditionalColumns();

            GetOutstandingFindings();
        }

        /// <summary>
        /// Skips the export command until it has been created by first access, so reading the
        /// property here doesn't create it early.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_exportToExcelCommand != null)
            {
                ExportToExcelCommand.RaiseCanExecuteChanged();                
            }

            base.RaiseCommandChanges();
        }

        private void ExtractNavigationParameters(object parameter)
        {
            // Any other parameter type leaves the values from the previous navigation in place.
            if (parameter is InspectionNavigationParameter)
            {
                InspectionNavigationParameter pm = (InspectionNavigationParameter)parameter;
                _vesselIds = pm.VesselIds;                
                _menuType = pm.MenuType;
                _identifier = pm.FleetId;
                _vesselId = pm.VesselId;
                _header = pm.Title;
                RaisePropertyChanged(() => Header);
            }
        }

        private void GetOutstandingFindings()
        {
            // The request is built only when no collection exists yet; later refreshes reuse the
            // existing collection and the request it was built with.
            if (_findings == null)
            {
                var request = new OutstandingFindingRequest()
                {
                    VesselId = _vesselId,
                    MenuType = _menuType,
                    Identifier = _identifier,
                    VesselIds = _vesselIds
                };

                Findings = new OutstandingFindingsScrollCollection(NavigationContext, request)
                {
                    OnRefreshComplete = () => GetVesselTechnicalDetails()
                };
            }

            Findings.Refresh();
        }

        private void GetVesselTechnicalDetails()
        {
            // Re-evaluates the export command now that the findings count may have changed.
            RaiseCommandChanges();

            if (Findings != null && Findings.Any())
            {
                // The returned task is not awaited, so this method returns while the lookups are
                // still running; busy state is handled inside the async method.
                var technicalOfficeAndFleetTask = GetVesselTechnicalDetailsAsync();
            }
        }

        private async Task GetVesselTechnicalDetailsAsync()
        {
            // Paired with RemoveIsBusy in the finally block, so the busy count drops even if a
            // lookup throws.
            AddIsBusy();
            // The previous token is released before a new one is created, so each run uses its own
            // token.
            ReleaseCurrentCancelationToken();

            var cancelToken = CreateCurrentCancelationToken();
            var request = new VesselTechnicalDetailRequest()
            {
                VesselIds = Findings.Select(x => x.VesselId).Distinct().ToList()
            };

            try
            {
                var uncompleteTask = new[]
                {
                    GetVesselTechnicalOffice(request, cancelToken),
                    GetVesselTechnicalFleet(request, cancelToken)
                };

                // Office and fleet are fetched concurrently and each writes a different property,
                // so their completion order doesn't matter.
                await Task.WhenAll(uncompleteTask);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetVesselTechnicalOffice(VesselTechnicalDetailRequest request, CancellationToken cancelToken)
        {
            List<VesselTechnicalDetailResponse> response = null;

            try
            {
                response = await VMService.DataService.SSMarineAPI.GetVesselTechnicalOffice(request, cancelToken);
            }
            catch (OperationCanceledException)
            { }

            if (response != null && response.Any())
            {
                // Each returned vessel sets the office name on every finding with the same
                // VesselId; vessels not in the response keep their current value.
                response.ToList().ForEach(x =>
                {
                    var resultToUpdate = Findings.Where(y => y.VesselId == x.VesselId);

                    if (resultToUpdate != null && resultToUpdate.Any())
                    {                        
                        resultToUpdate.ToList().ForEach(f => f.TechnicalOffice = x.TechnicalOfficeName);
                    }
                });
            }
        }

        private async Task GetVesselTechnicalFleet(VesselTechnicalDetailRequest request, CancellationToken cancelToken)
        {
            List<VesselTechnicalDetailResponse> response = null;

            try
            {
                response = await VMService.DataService.SSMarineAPI.GetVesselTechnicalFleet(request, cancelToken);
            }
            catch (OperationCanceledException)
            { }

            if (response != null && response.Any())
            {
                // Every finding for a returned vessel receives that vessel's fleet name; if the
                // response lists a vessel twice, the later entry wins.
                response.ToList().ForEach(x =>
                {
                    var resultToUpdate = Findings.Where(y => y.VesselId == x.VesselId);

                    if (resultToUpdate != null && resultToUpdate.Any())
                    {

                        resultToUpdate.ToList().ForEach(f => f.TechnicalFleet = x.TechnicalFleetName);
                    }
                });
            }
        }

        private bool CanExportToExcel(VGridView dataGrid)
        {
            return dataGrid != null &&
                Findings != null &&
                Findings.Any();
        }


        /// <summary>
        /// The culture is switched before anything is written, so values formatted through ToString
        /// during the export follow the grid's language.
        /// </summary>
        private void ExportToExcel(VGridView dataGrid)
        {
            SetCulture(dataGrid);

            IWorkbookFormatProvider xlsx = new XlsxFormatProvider();
            SaveFileDialog dialog = new SaveFileDialog()
            {
                FileName = string.Format("Outstanding Findings & Actions_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second),
                Filter = string.Format("{0} Excel Files|*{1}", null, xlsx.SupportedExtensions.First())
            };

            // The finally block restores the culture even if the dialog, the file stream or the
            // export throws.
            try
            {
                if (dialog.ShowDialog() != DialogResult.Cancel)
                {
                    //Telerik export - Telerik.Windows.Documents
                    using (System.IO.Stream stream = dialog.OpenFile())
                    {
                        Workbook workbook = CreateWorkbook(dataGrid);

                        xlsx.Export(workbook, stream);
                    }
                }
                else
                {
                    // Clearing the name on cancel stops the success alert and the file opening
                    // below.
                    dialog.FileName = string.Empty;
                }
            }
            finally
            {
                RestoreCulture(dataGrid);
            }

            // Only reached when no exception was thrown, so the alert and the opening happen only
            // after a completed save.
            if (dialog != null && !string.IsNullOrEmpty(dialog.FileName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported succesfully");
                //----open the resulting file
                ProcessStartInfo sInfo = new ProcessStartInfo(dialog.FileName);
                // Opens the saved file with whatever the shell associates with its extension.
                Process.Start(sInfo);
            }
        }

        private void SetAdditionalColumns()
        {
            // One wrapper per OSFindingAdditionalColumns value, all starting unselected.
            AdditionalColumnsWrapper = new SpecialisedObservableCollection<InspectionManagerAdditionalColumnsWrapper>(EnumsHelper.GetValues<OSFindingAdditionalColumns>().Select(x => new InspectionManagerAdditionalColumnsWrapper()
            {
                IsSelected = false,
                AdditionalColumn = x,
            }).ToList());
        }

        private void SetSelectedColumnsNumber(object item)
        {
            // A non-wrapper or null item leaves column null, and the method then changes nothing.
            var column = (InspectionManagerAdditionalColumnsWrapper)null;

            if (item != null)
            {
                column = item as InspectionManagerAdditionalColumnsWrapper;
            }

            if (AdditionalColumnsWrapper != null && column != null)
            {
                // The count is recomputed from all wrappers rather than adjusted by one, so it
                // stays correct whatever the order of checks and unchecks.
                AdditionalColumnsWrapper.SelectedItemCount = AdditionalColumnsWrapper.Where(x => x.IsSelected).Count();
                                
                // The nullable cast yields null when AdditionalColumn is not this enum, so none of
                // the branches match for other values.
                if((column.AdditionalColumn as OSFindingAdditionalColumns?) == OSFindingAdditionalColumns.TechnicalFleet)
                {
                    IsTechnicalFleetVisible = column.IsSelected;
                }
                else if ((column.AdditionalColumn as OSFindingAdditionalColumns?) == OSFindingAdditionalColumns.TechnicalOffice)
                {
                    IsTechnicalOfficeVisible = column.IsSelected;
                }
                else if ((column.AdditionalColumn as OSFindingAdditionalColumns?) == OSFindingAdditionalColumns.ChapInspRefNo)
                {
                    IsChapInspRefNoVisible = column.IsSelected;
                }
            }
        }

        #region Export Management - Technical Office/Fleet

        private Workbook CreateWorkbook(VGridView grid)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();
            // Turning off undo history stops the workbook from recording every cell change made
            // while it is built.
            workbook.History.IsEnabled = false;

            // The Links column is left out of the export, and columns follow the on-screen order
            // given by DisplayIndex, not their declaration order.
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>()
                .Where(c => c.Header.ToString() != "Links")
                .OrderBy(c => c.DisplayIndex)
                .ToList();

            worksheet = SpreadsheetHelper.AddImageHeader(worksheet, columns.Count);
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);
            worksheet = SpreadsheetHelper.SetFormatForColumn(worksheet, columns);

            // This value is overwritten below before it is read.
            int startRowIndex = 4;

            SetHeader(worksheet);

            // Rows 4 and 5 hold the title and count written by SetHeader; grid content starts at
            // row 7.
            startRowIndex = 7;

            // With column headers shown, the group header goes on row 7, column captions on row 8
            // and data from row 9; otherwise data starts at row 7.
            if (grid.ShowColumnHeaders)
            {
                // Group headers begin at column 5, not column 0.
                AddGroupHeaderRow(workbook, worksheet, startRowIndex, 5, GetGroupHeaderDetails(grid, columns));

                startRowIndex = 8;

                AddHeaderRow(workbook, worksheet, startRowIndex, columns);

                startRowIndex = 9;
            }

            AddDataRows(workbook, worksheet, startRowIndex, 0, grid.Items, columns);

            return workbook;
        }

        private void SetHeader(Worksheet worksheet)
        {
            // Heights are given in points and converted to pixels; for example 15 points become
            // 20.
            worksheet.Rows[4].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[5].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[6].SetHeight(new RowHeight(PointToPixelConverter(15), true));
            worksheet.Rows[7].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[8].SetHeight(new RowHeight(PointToPixelConverter(35.50), true));

            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].Merge();
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetIsBold(true);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetFontSize(PointToPixelConverter(13));
            // Title row: merged cells A to C in row 4 show the header taken from the navigation
            // parameter.
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetValue(_header);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].Merge();
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetIsBold(true);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetFontSize(PointToPixelConverter(13));
            // Count row: shows the number of loaded findings, or 0 when the collection is null.
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetValue("Outstanding Findings & Actions (" + Convert.ToString(_findings?.Count() ?? 0) + ")");
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
        }

        /// <summary>
        /// Returns null when the grid has no column groups, and AddGroupHeaderRow then writes
        /// nothing.
        /// </summary>
        private Dictionary<string, Tuple<string, int>> GetGroupHeaderDetails(VGridView grid, IList<GridViewBoundColumnBase> columns)
        {
            Dictionary<string, Tuple<string, int>> details = null;
            if (grid.ColumnGroups != null && grid.ColumnGroups.Count > 0)
            {
                // ToDictionary throws if two column groups share a name.
                var headerByGroupName = grid.ColumnGroups.ToDictionary(obj => obj.Name, obj => obj.Header);

                // Columns with no group name are dropped; for example three columns in group G
                // give an entry with G's header text and a span of 3. Every group name used by a
                // column must exist in ColumnGroups, or the lookup throws.
                details = columns.GroupBy(obj => obj.ColumnGroupName)
                    .Where(obj => !string.IsNullOrWhiteSpace(obj.Key))
                    .ToDictionary(
                        obj => obj.Key,
                        obj =>
                            new Tuple<string, int>(headerByGroupName[obj.Key].ToString(), obj.ToList().Count));
            }

            return details;
        }

        private void AddGroupHeaderRow(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, Dictionary<string, Tuple<string, int>> groups)
        {
            if (groups != null && groups.Count > 0)
            {
                worksheet.Rows[startRowIndex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));

                CellStyle gridHeaderRowStyle;
                // The style is created only once per workbook and reused afterwards, because
                // adding a name that already exists is not possible.
                if (!workbook.Styles.Contains("GridHeaderRowStyle"))
                {
                    gridHeaderRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
                }
                else
                {
                    gridHeaderRowStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
                }

                gridHeaderRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(gridHeaderRowStyle);

                // Medium black left and right borders mark where each merged group starts and
                // ends. AddHeaderRow looks up the same style name, so both header rows share one
                // style.
                CellBorder border = new CellBorder(CellBorderStyle.Medium, new ThemableColor(Color.FromArgb(255, 0, 0, 0)));
                gridHeaderRowStyle.LeftBorder = border;
                gridHeaderRowStyle.RightBorder = border;

                foreach (KeyValuePair<string, Tuple<string, int>> group in groups)
                {
                    CellIndex fromCellIndex = new CellIndex(startRowIndex, startColumnIndex);
                    // The compound assignment moves the index to the group's last column; from
                    // column 5 a span of 3 merges columns 5 to 7.
                    CellIndex toCellIndex = new CellIndex(startRowIndex, startColumnIndex += group.Value.Item2 - 1);

                    worksheet.Cells[fromCellIndex, toCellIndex].SetValue(group.Value.Item1);
                    worksheet.Cells[fromCellIndex, toCellIndex].SetStyleName("GridHeaderRowStyle");
                    worksheet.Cells[fromCellIndex, toCellIndex].SetFontSize(PointToPixelConverter(11));
                    worksheet.Cells[fromCellIndex, toCellIndex].Merge();

                    // Moves past the merged block so the next group starts right after it, at
                    // column 8 in that example.
                    startColumnIndex += 1;
                }
            }
        }

        /// <summary>
        /// Header captions start at column 0 and take one cell per exported column, in the given
        /// order.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int rowindex, IList<GridViewBoundColumnBase> columns)
        {
            int startColumnIndex = 0;
            worksheet.Rows[rowindex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));

            CellStyle gridHeaderRowStyle;
            if (!workbook.Styles.Contains("GridHeaderRowStyle"))
            {
                gridHeaderRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            }
            else
            {
                gridHeaderRowStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
            }

            gridHeaderRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(gridHeaderRowStyle);

            for (int i = 0; i < columns.Count; i++)
            {
                // A TextBlock header is written as its Text, because ToString on the control would
                // not return the caption.
                if (columns[i].Header is TextBlock)
                {
                    worksheet.Cells[rowindex, startColumnIndex + i].SetValue((columns[i].Header as TextBlock).Text);
                }
                else
                {
                    worksheet.Cells[rowindex, startColumnIndex + i].SetValue(columns[i].Header.ToString());
                }

                worksheet.Cells[rowindex, startColumnIndex + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            // Added without checking for an existing style, so this must run only once per
            // workbook; CreateWorkbook makes a new workbook each time.
            CellStyle gridDataRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            gridDataRowStyle = SpreadsheetHelper.SetGridDataRowStyle(gridDataRowStyle);

            for (int row = 0; row < items.Count; row++)
            {
                worksheet.Rows[startRowIndex + row].SetHeight(new RowHeight(PointToPixelConverter(20), true));

                for (int col = 0; col < columns.Count; col++)
                {
                    // Each value is read through the column's own binding, so the cell shows the
                    // same field as the grid column for that row.
                    object value = columns[col].GetValueForItem(items[row]);

                    int rowCoord = startRowIndex + row;
                    int colCoord = startColumnIndex + col;

                    // Every value is written as text; a null becomes an empty cell.
                    worksheet.Cells[rowCoord, colCoord].SetValue(value != null ? value.ToString() : string.Empty);
                    worksheet.Cells[rowCoord, colCoord].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        /// One point is 1/72 inch and one pixel is 1/96 inch at 96 DPI, so pixels equal points
        /// divided by 0.75; for example 20.75 points give about 27.67.
        /// </summary>
        private double PointToPixelConverter(double point)
        {
            return point / .75d;
        }

        #endregion

        #region Culture

        private void SetCulture(VGridView dataGrid)
        {
            // The culture changes only when the grid respects its localization language and that
            // language's specific culture differs from the current one by name.
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo culture = dataGrid.Language.GetSpecificCulture();

                if (!string.Equals(System.Threading.Thread.CurrentThread.CurrentCulture.Name, culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    this._cultureToRestore = System.Threading.Thread.CurrentThread.CurrentCulture;
                    System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        /// <summary>
        /// The grid argument is not used; the method restores the saved culture only if SetCulture
        /// stored one, then clears it so a second call does nothing.
        /// </summary>
        private void RestoreCulture(VGridView dataGrid)
        {
            if (this._cultureToRestore != null)
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = this._cultureToRestore;
                this._cultureToRestore = null;
            }
        }
        #endregion        

        /// <summary>
        /// Cleans up the findings collection and the column wrappers and drops the column command
        /// before the base class cleans up.
        /// </summary>
        public override void Cleanup()
        {
            if (_findings != null)
            {
                _findings.Cleanup();
                _findings = null;
            }

            if (_additionalColumnsWrapper != null)
            {
                _additionalColumnsWrapper.Cleanup();
                _additionalColumnsWrapper = null;
            }

            _additionalColumnCheckUncheckedCommand = null;

            base.Cleanup();
        }
    }
}
