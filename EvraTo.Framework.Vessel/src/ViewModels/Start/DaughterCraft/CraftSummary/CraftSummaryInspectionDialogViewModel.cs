/*
 * Loads the outstanding inspection findings for one vessel, shows them in a list filtered to all,
 * overdue or outstanding findings, and exports the visible grid to an Excel workbook. RefreshAsync
 * reads the vessel id and starting filter from its parameter, then runs the vessel header load and
 * the findings load side by side. The findings load rebuilds Inspections, copies it into a master
 * collection, computes the per-filter counts and applies the starting filter. Each filter command
 * then refills Inspections from that master copy, so the two collections must stay separate. The
 * export builds a workbook from the grid's bound columns and items.
 */
namespace EvraTo.Framework.Vessel.ViewModels.Start.DaughterCraft.CraftSummary
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using GalaSoft.MvvmLight.Command;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;
    using Telerik.Windows.Data;
    using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
    using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
    using Telerik.Windows.Documents.Spreadsheet.Model;
    using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
    using EvraTo.Framework.Common.ModuleNavigation.Vessel;
    using EvraTo.Framework.Common.Module.ViewModel.Marine;
    using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Marine.InspectionManager;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource.Controls;
    using EvraTo.Framework.Resource.Helpers;

    public class CraftSummaryInspectionDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set by RefreshAsync before either load starts; a blank value makes the findings load
        /// skip the API call.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Master copy of every loaded finding, which the filter commands read from. Inspections
        /// holds only the filtered view and is cleared on each filter change.
        /// </summary>
        private SpecialisedObservableCollection<Common.Module.ViewModel.Marine.DaughterCraft.InspOutstandingFindingDetailResponseViewModel> _inspectionsForFilter;
        /// <summary>
        /// Non-null only between SetCulture and RestoreCulture, and only when SetCulture actually
        /// swapped the thread culture.
        /// </summary>
        private CultureInfo _cultureToRestore;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private SpecialisedObservableCollection<Common.Module.ViewModel.Marine.DaughterCraft.InspOutstandingFindingDetailResponseViewModel> _inspections;
        private bool _isAllInspectionFilterSelected;
        private int _allInspectionCount;
        private bool _isOverdueInspectionFilterSelected;
        private int _overdueInspectionCount;
        private bool _isOutstandingInspectionFilterSelected;
        private int _OutstandingInspectionCount;
        /// <summary>
        /// Number shown for the active filter, copied from one of the three distinct-finding
        /// counts. It can differ from the row count when rows share a FindingId.
        /// </summary>
        private int _inspectionCount;
        private string _header;
        private RelayCommand _allInspectionFilterCommand;
        private RelayCommand _overdueInspectionFilterCommand;
        private RelayCommand _outstandingInspectionFilterCommand;
        private RelayCommand<VGridView> _exportToExcelCommand;

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        public SpecialisedObservableCollection<Common.Module.ViewModel.Marine.DaughterCraft.InspOutstandingFindingDetailResponseViewModel> Inspections
        {
            get => _inspections;
            set => Set(() => Inspections, ref _inspections, value);
        }

        public bool IsAllInspectionFilterSelected
        {
            get => _isAllInspectionFilterSelected;
            set => Set(() => IsAllInspectionFilterSelected, ref _isAllInspectionFilterSelected, value);
        }

        public int AllInspectionCount
        {
            get => _allInspectionCount;
            set => Set(() => AllInspectionCount, ref _allInspectionCount, value);
        }

        public bool IsOverdueInspectionFilterSelected
        {
            get => _isOverdueInspectionFilterSelected;
            set => Set(() => IsOverdueInspectionFilterSelected, ref _isOverdueInspectionFilterSelected, value);
        }

        public int OverdueInspectionCount
        {
            get => _overdueInspectionCount;
            set => Set(() => OverdueInspectionCount, ref _overdueInspectionCount, value);
        }

        public bool IsOutstandingInspectionFilterSelected
        {
            get => _isOutstandingInspectionFilterSelected;
            set => Set(() => IsOutstandingInspectionFilterSelected, ref _isOutstandingInspectionFilterSelected, value);
        }

        public int OutstandingInspectionCount
        {
            get => _OutstandingInspectionCount;
            set => Set(() => OutstandingInspectionCount, ref _OutstandingInspectionCount, value);
        }

        public int InspectionCount
        {
            get => _inspectionCount;
            set => Set(() => InspectionCount, ref _inspectionCount, value);
        }

        public string Header
        {
            get => _header;
            set => Set(() => Header, ref _header, value);
        }

        /// <summary>
        /// Each command is created on first read and cached. Cleanup nulls the fields, so a later
        /// read builds a new command.
        /// </summary>
        public RelayCommand AllInspectionFilterCommand
        {
            get
            {
                return _allInspectionFilterCommand ?? (_allInspectionFilterCommand = new RelayCommand(AllInspectionFilter));
            }
        }

        public RelayCommand OverdueInspectionFilterCommand
        {
            get
            {
                return _overdueInspectionFilterCommand ?? (_overdueInspectionFilterCommand = new RelayCommand(OverdueInspectionFilter));
            }
        }

        public RelayCommand OutstandingInspectionFilterCommand
        {
            get
            {
                return _outstandingInspectionFilterCommand ?? (_outstandingInspectionFilterCommand = new RelayCommand(OutstandingInspectionFilter));
            }
        }

        public RelayCommand<VGridView> ExportToExcelCommand
        {
            get
            {
                return _exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand<VGridView>(ExportToExcel));
            }
        }

        public CraftSummaryInspectionDialogViewModel()
            : base("Inspection", "Inspection")
        {
        }

        /// <summary>
        /// Only a VesselListParameter triggers a load; any other parameter, or null, leaves the
        /// current state as it is.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null && parameter is VesselListParameter)
            {
                VesselListParameter param = parameter as VesselListParameter;
                _vesselId = param.VesselId;

                // Read by the findings load once data arrives, to choose between the overdue
                // filter and the outstanding filter.
                IsOverdueInspectionFilterSelected = param.IsOverdue;

                ReleaseCurrentCancelationToken();

                // The token is taken after releasing the current one and is passed only to the
                // findings API call.
                var token = GetCurrentCancellationToken();

                // Both loads run concurrently; each adds and removes its own busy mark, so the
                // busy state lasts until the slower one ends.
                await Task.WhenAll(GetVesselHeaderDetail(), GetOutstandingFindingByVesselId(token));
            }
        }

        /// <summary>
        /// Reuses the existing header view model across refreshes and only changes its vessel id
        /// before reloading it.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;

            // RemoveIsBusy sits in finally so the busy mark is removed even when RefreshDetail
            // throws.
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

        private async Task GetOutstandingFindingByVesselId(System.Threading.CancellationToken token)
        {
            // The previous list is cleaned up and dropped first, so bindings never show the old
            // vessel's findings while the new request is running.
            if (Inspections != null)
            {
                Inspections.Cleanup();
                Inspections = null;
            }

            List<InspOutstandingFindingDetailResponse> response = null;

            AddIsBusy();

            try
            {
                // With a blank vessel id, response stays null and the code falls through to the
                // empty branch.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // A cancelled request is swallowed by the catch below. Response then stays
                    // null, and the empty branch runs.
                    response = await VMService.DataService.InspectionManagerAPI.GetOutstandingFindingByVesselId(_vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                // Each response item is wrapped in its own view model, which becomes the shared
                // instance held by both the visible list and the master copy.
                Inspections = new SpecialisedObservableCollection<Common.Module.ViewModel.Marine.DaughterCraft.InspOutstandingFindingDetailResponseViewModel>(NavigationContext, response.Select(x => new Common.Module.ViewModel.Marine.DaughterCraft.InspOutstandingFindingDetailResponseViewModel(x, NavigationContext, false)));

                // Must run before SetFilterCounts and the filter call, because both read only the
                // master copy.
                AddAllInspectionsForFilter();

                SetFilterCounts();

                // The first view is always overdue or outstanding, never all. The overdue flag
                // from the parameter picks between them.
                if (IsOverdueInspectionFilterSelected)
                    OverdueInspectionFilter();
                else
                    OutstandingInspectionFilter();
            }
            else
            {
                Inspections = new SpecialisedObservableCollection<Common.Module.ViewModel.Marine.DaughterCraft.InspOutstandingFindingDetailResponseViewModel>(NavigationContext);

                // The master copy and counts are reset too, so the filters show no findings of a
                // previous load.
                AddAllInspectionsForFilter();

                AllInspectionCount = 0;
                OverdueInspectionCount = 0;
                OutstandingInspectionCount = 0;
                InspectionCount = 0;
            }
        }

        /// <summary>
        /// Builds a new collection holding the same item instances as Inspections. Later Clear
        /// calls on Inspections therefore leave the master list intact. When Inspections is null or
        /// empty, the master copy ends up empty.
        /// </summary>
        private void AddAllInspectionsForFilter()
        {
            _inspectionsForFilter = new SpecialisedObservableCollection<Common.Module.ViewModel.Marine.DaughterCraft.InspOutstandingFindingDetailResponseViewModel>(NavigationContext);

            if (Inspections != null && Inspections.Any())
            {
                foreach (var item in Inspections)
                {
                    _inspectionsForFilter.Add(item);
                }
            }
        }

        /// <summary>
        /// Counts distinct FindingId values, not rows. With rows whose ids are 1, 1 and 2, where
        /// only the two rows with id 1 are overdue, the result is all = 2 and overdue = 1. With an
        /// empty master copy, the counts keep their previous values.
        /// </summary>
        private void SetFilterCounts()
        {
            if (_inspectionsForFilter != null && _inspectionsForFilter.Any())
            {
                AllInspectionCount = _inspectionsForFilter.Select(x => x.FindingId).Distinct().Count();

                OverdueInspectionCount = _inspectionsForFilter.Where(x => x.IsFindingOverDue).Select(x => x.FindingId).Distinct().Count();

                OutstandingInspectionCount = _inspectionsForFilter.Where(x => x.IsFindingOutstanding).Select(x => x.FindingId).Distinct().Count();
            }
        }

        /// <summary>
        /// All three filters follow the same pattern: set the one selected flag, then rebuild
        /// Inspections from the master copy. When the master copy is empty, only the flags change
        /// and the list and InspectionCount are left as they were.
        /// </summary>
        private void AllInspectionFilter()
        {
            IsAllInspectionFilterSelected = true;
            IsOverdueInspectionFilterSelected = false;
            IsOutstandingInspectionFilterSelected = false;

            if (_inspectionsForFilter != null && _inspectionsForFilter.Any())
            {
                // Clearing and refilling the same collection keeps the object the view is bound
                // to, instead of replacing it.
                Inspections.Clear();
                Inspections.AddRange(_inspectionsForFilter);

                InspectionCount = AllInspectionCount;
            }
        }

        private void OverdueInspectionFilter()
        {
            IsAllInspectionFilterSelected = false;
            IsOverdueInspectionFilterSelected = true;
            IsOutstandingInspectionFilterSelected = false;

            if (_inspectionsForFilter != null && _inspectionsForFilter.Any())
            {
                Inspections.Clear();
                // Selects rows by IsFindingOverDue, the same predicate SetFilterCounts used for
                // OverdueInspectionCount.
                Inspections.AddRange(_inspectionsForFilter.Where(x => x.IsFindingOverDue));

                InspectionCount = OverdueInspectionCount;
            }
        }

        private void OutstandingInspectionFilter()
        {
            IsAllInspectionFilterSelected = false;
            IsOverdueInspectionFilterSelected = false;
            IsOutstandingInspectionFilterSelected = true;

            if (_inspectionsForFilter != null && _inspectionsForFilter.Any())
            {
                Inspections.Clear();
                // Selects rows by IsFindingOutstanding, the same predicate used for
                // OutstandingInspectionCount.
                Inspections.AddRange(_inspectionsForFilter.Where(x => x.IsFindingOutstanding));

                InspectionCount = OutstandingInspectionCount;
            }
        }

        /// <summary>
        /// Asks for a target file, writes the workbook to it, and then opens the saved file with
        /// the shell's associated program.
        /// </summary>
        private void ExportToExcel(VGridView dataGrid)
        {
            // Switches the thread culture to the grid's language first, so values formatted during
            // export follow the grid's culture.
            SetCulture(dataGrid);

            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();

            // The default name carries the current short date, with slashes and backslashes turned
            // into dashes, then the hour, minute and second. The filter uses the first extension
            // the format provider reports.
            SaveFileDialog dialog = new SaveFileDialog
            {
                FileName = string.Format("Daughter Craft_Inspection Findings_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second),
                Filter = string.Format("{0} Excel Files|*{1}", null, formatProvider.SupportedExtensions.First())
            };

            // Any result other than Cancel counts as confirmation. OpenFile creates or overwrites
            // the chosen file, and the using block closes it after the export.
            if (dialog.ShowDialog() != DialogResult.Cancel)
            {
                using (Stream output = dialog.OpenFile())
                {
                    Workbook workbook = CreateWorkbook(dataGrid);
                    formatProvider.Export(workbook, output);
                }
            }
            else
            {
                // Clearing the name on cancel is how the check further down skips both the success
                // alert and the file launch.
                dialog.FileName = string.Empty;
            }

            // Runs whether or not the user cancelled, so the thread culture changed by SetCulture
            // is put back.
            RestoreCulture(dataGrid);

            if (dialog != null && !string.IsNullOrEmpty(dialog.FileName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported succesfully");
                System.Diagnostics.Process.Start(dialog.FileName);
            }
        }

        /// <summary>
        /// Changes the culture only when the grid respects its localization language and the names
        /// differ, ignoring case. Otherwise _cultureToRestore stays null and RestoreCulture does
        /// nothing.
        /// </summary>
        private void SetCulture(VGridView dataGrid)
        {
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo gridCulture = dataGrid.Language.GetSpecificCulture();
                if (!System.Threading.Thread.CurrentThread.CurrentCulture.Name.Equals(gridCulture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    this._cultureToRestore = System.Threading.Thread.CurrentThread.CurrentCulture;
                    System.Threading.Thread.CurrentThread.CurrentCulture = gridCulture;
                }
            }
        }

        /// <summary>
        /// Clears the saved culture after restoring it, so a second call does nothing.
        /// </summary>
        private void RestoreCulture(VGridView dataGrid)
        {
            if (this._cultureToRestore != null)
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = this._cultureToRestore;
                this._cultureToRestore = null;
            }
        }

        /// <summary>
        /// Row layout, zero-based: the title rows at 4 and 5, the group header at 7, the column
        /// headers at 8 and the data from 9. When the grid hides its column headers, the data
        /// starts at 7 instead.
        /// </summary>
        private Workbook CreateWorkbook(VGridView grid)
        {
            Workbook workbook = new Workbook();

            Worksheet worksheet = workbook.Worksheets.Add();

            // Turning off history keeps the many cell edits below out of the workbook's undo
            // stack.
            workbook.History.IsEnabled = false;

            // Only bound columns are exported, ordered by DisplayIndex so the sheet's column order
            // matches the grid's on-screen order.
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();

            worksheet = worksheet.AddImageHeader(columns.Count);

            worksheet = worksheet.SetWidthOfColumns(grid.GroupDescriptors.Count, columns);

            worksheet = worksheet.SetFormatForColumn(columns);

            var dataStartRowIndex = 4;

            SetHeader(worksheet);

            // This overwrites the earlier value of 4, because SetHeader always uses rows 4 to 6.
            dataStartRowIndex = 7;

            if (grid.ShowColumnHeaders)
            {
                AddGroupHeaderRow(workbook, worksheet, dataStartRowIndex, 0, GetGroupHeaderDetails(grid, columns));
                dataStartRowIndex = 8;
                AddHeaderRow(workbook, worksheet, dataStartRowIndex, columns);
                dataStartRowIndex = 9;
            }

            // Exports grid.Items, the grid's own item list, so what is written follows the grid's
            // view of the data.
            this.AddDataRows(workbook, worksheet, dataStartRowIndex, 0, grid.Items, columns);

            return workbook;
        }

        /// <summary>
        /// Sets row heights for rows 4 to 8, including the two header rows that CreateWorkbook may
        /// fill later, then writes two bold titles merged across columns 0 to 2.
        /// </summary>
        private void SetHeader(Worksheet worksheet)
        {
            // Heights are given in points and converted, so 20.75 becomes about 27.67 and 15
            // becomes 20.
            worksheet.Rows[4].SetHeight(new RowHeight(this.PointToPixelConverter(20.75), true));
            worksheet.Rows[5].SetHeight(new RowHeight(this.PointToPixelConverter(20.75), true));
            worksheet.Rows[6].SetHeight(new RowHeight(this.PointToPixelConverter(15), true));
            worksheet.Rows[7].SetHeight(new RowHeight(this.PointToPixelConverter(20.75), true));
            worksheet.Rows[8].SetHeight(new RowHeight(this.PointToPixelConverter(35.50), true));

            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].Merge();
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetIsBold(true);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetFontSize(this.PointToPixelConverter(13));
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetValue(this._header);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].Merge();
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetIsBold(true);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetFontSize(this.PointToPixelConverter(13));
            // Shows the vessel name when the header detail is loaded and uses a fixed label
            // otherwise. The count is that of Inspections, the currently filtered list, so with
            // three overdue rows shown the title ends in (3).
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetValue(this.VesselHeaderDetail != null && this.VesselHeaderDetail.VesselDetail != null ? this.VesselHeaderDetail.VesselDetail.Name + " : Inspection Findings (" + Convert.ToString(this.Inspections != null ? this.Inspections.Count() : 0) + ")" : "Daughter Craft : Inspection Findings (" + Convert.ToString(this.Inspections != null ? this.Inspections.Count() : 0) + ")");
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
        }

        /// <summary>
        /// Writes one merged, styled cell per column group, laid out left to right from
        /// startColumnIndex. A null or empty dictionary writes nothing.
        /// </summary>
        private void AddGroupHeaderRow(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, Dictionary<string, Tuple<string, int>> groups)
        {
            if (groups != null && groups.Count > 0)
            {
                worksheet.Rows[startRowIndex].SetHeight(new RowHeight(this.PointToPixelConverter(30.75), true));

                CellIndex groupHeaderStartIndex;
                CellIndex groupHeaderEndIndex;

                CellStyle style;

                // The style name is shared with AddHeaderRow, and whichever method runs first
                // creates it. The check prevents adding the same name twice.
                if (!workbook.Styles.Contains("GridHeaderRowStyle"))
                {
                    style = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
                }
                else
                {
                    style = workbook.Styles.GetByName("GridHeaderRowStyle");
                }

                style = style.SetGridHeaderRowStyle();

                CellBorder border = new CellBorder(CellBorderStyle.Thin, new ThemableColor(System.Windows.Media.Color.FromArgb(255, 0, 0, 0)));

                style.LeftBorder = border;
                style.RightBorder = border;

                foreach (KeyValuePair<string, Tuple<string, int>> group in groups)
                {
                    groupHeaderStartIndex = new CellIndex(startRowIndex, startColumnIndex);
                    // The end index advances by the group's width minus one, and the increment
                    // below steps past it. With groups of widths 2 and 3 starting at 0, the spans
                    // are 0-1 and 2-4. Columns without a group get no cell here and do not shift
                    // the next group.
                    groupHeaderEndIndex = new CellIndex(startRowIndex, startColumnIndex += (group.Value.Item2 - 1));
                    worksheet.Cells[groupHeaderStartIndex, groupHeaderEndIndex].SetValue(group.Value.Item1);

                    worksheet.Cells[groupHeaderStartIndex, groupHeaderEndIndex].SetStyleName("GridHeaderRowStyle");
                    worksheet.Cells[groupHeaderStartIndex, groupHeaderEndIndex].SetFontSize(this.PointToPixelConverter(11));
                    worksheet.Cells[groupHeaderStartIndex, groupHeaderEndIndex].Merge();

                    startColumnIndex++;
                }
            }
        }

        /// <summary>
        /// Returns null when the grid has no column groups, which makes AddGroupHeaderRow write
        /// nothing.
        /// </summary>
        private Dictionary<string, Tuple<string, int>> GetGroupHeaderDetails(VGridView grid, IList<GridViewBoundColumnBase> columns)
        {
            Dictionary<string, Tuple<string, int>> groups = null;

            if (grid.ColumnGroups != null && grid.ColumnGroups.Count > 0)
            {
                Dictionary<string, object> headerByGroupName = grid.ColumnGroups.ToDictionary(obj => obj.Name, obj => obj.Header);

                // Groups the exported columns by group name, drops blank names, and maps each
                // group to its header text and column count. A column naming a group that is
                // absent from ColumnGroups makes the lookup throw.
                groups = columns
                    .GroupBy(obj => obj.ColumnGroupName)
                    .Where(obj => !string.IsNullOrWhiteSpace(obj.Key))
                    .ToDictionary(
                    obj => obj.Key,
                    obj => new Tuple<string, int>(headerByGroupName[obj.Key].ToString(), obj.ToList().Count));
            }

            return groups;
        }

        /// <summary>
        /// Writes one header cell per exported column on the given row, using the same shared
        /// header style as the group row.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int rowindex, IList<GridViewBoundColumnBase> columns)
        {
            int columnIndex = 0;

            worksheet.Rows[rowindex].SetHeight(new RowHeight(this.PointToPixelConverter(30.75), true));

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

            for (int c = 0; c < columns.Count; c++)
            {
                // A TextBlock header contributes its Text; any other header is written through
                // ToString.
                if (columns[c].Header is TextBlock)
                {
                    worksheet.Cells[rowindex, columnIndex + c].SetValue((columns[c].Header as TextBlock).Text);
                }
                else
                {
                    worksheet.Cells[rowindex, columnIndex + c].SetValue(columns[c].Header.ToString());
                }

                worksheet.Cells[rowindex, columnIndex + c].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Writes every item under every exported column as text, using the column's own value
        /// lookup so the cells match what the grid binds.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, System.Collections.IList items, IList<GridViewBoundColumnBase> columns)
        {
            // Added without an existence check. That works because CreateWorkbook builds a new
            // workbook on each export.
            CellStyle style = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            style = style.SetGridDataRowStyle();

            for (int i = 0; i < items.Count; i++)
            {
                if (i == 0)
                {
                    // The first data row is taller: 40 points becomes about 53.33, while later
                    // rows at 20 points become about 26.67.
                    worksheet.Rows[startRowIndex + i].SetHeight(new RowHeight(this.PointToPixelConverter(40.0), true));
                }
                else
                {
                    worksheet.Rows[startRowIndex + i].SetHeight(new RowHeight(this.PointToPixelConverter(20.0), true));
                }
                for (int j = 0; j < columns.Count; j++)
                {
                    object dataValue = columns[j].GetValueForItem(items[i]);
                    int currentRow = startRowIndex + i;
                    int currentColumn = startColumnIndex + j;
                    // Values go in as strings through Convert.ToString, which is affected by the
                    // culture SetCulture may have set, so no cell keeps a numeric or date type.
                    worksheet.Cells[currentRow, currentColumn].SetValue(Convert.ToString(dataValue));
                    worksheet.Cells[currentRow, currentColumn].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        /// Divides by 0.75, so 15 becomes 20 and 30.75 becomes 41.
        /// </summary>
        private double PointToPixelConverter(double point)
        {
            return point / 0.75;
        }

        /// <summary>
        /// Cleans up and drops the header view model and both collections. Nulling the command
        /// fields lets their getters build fresh commands if the view model is used again.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_inspections != null)
            {
                _inspections.Cleanup();
                _inspections = null;
            }

            if (_inspectionsForFilter != null)
            {
                _inspectionsForFilter.Cleanup();
                _inspectionsForFilter = null;
            }

            _allInspectionFilterCommand = null;
            _outstandingInspectionFilterCommand = null;
            _overdueInspectionFilterCommand = null;

            base.Cleanup();
        }
    }
}
