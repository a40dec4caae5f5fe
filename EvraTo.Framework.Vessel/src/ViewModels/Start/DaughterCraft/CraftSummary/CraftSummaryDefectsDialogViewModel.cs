/*
 * Drives a dialog that shows one vessel's defects in a grid and can export that grid to an xlsx
 * file. RefreshAsync first awaits the vessel header detail, then starts a chain: the overdue
 * request's completion callback starts the open request, whose completion callback merges both
 * lists into _defectsForFilter. The merge sets the three filter counts and applies the overdue or
 * open filter to the bound Defects collection. The three filter commands refill that same
 * collection from the shared _overdueDefects, _openDefects and _defectsForFilter fields. Export
 * switches the thread culture to the grid's, writes a workbook with banner, header and data rows,
 * then restores the culture.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.Vessel.ViewModels.Start.Data.DaughterCraft;

namespace EvraTo.Framework.Vessel.ViewModels.Start.DaughterCraft.CraftSummary
{
    public class CraftSummaryDefectsDialogViewModel : BaseNavigationViewModel
    {
        #region private members
        /// <summary>
        /// Vessel id from the last accepted refresh parameter, used by the header detail and by
        /// both defect requests.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Merged list of every open defect plus each overdue defect with IsOverDueVisible whose
        /// DwoId is not already present. It stays null until the first merge runs, and the filter
        /// methods check for that.
        /// </summary>
        private CraftSummaryDefectCollectionViewModel _defectsForFilter;
        /// <summary>
        /// Replaced by a new collection on every GetOverdueDefects call, so it always holds the
        /// latest request's results.
        /// </summary>
        private CraftSummaryDefectCollectionViewModel _overdueDefects;
        /// <summary>
        /// Replaced by a new collection on every GetOpenDefects call; the merge reads it together
        /// with _overdueDefects.
        /// </summary>
        private CraftSummaryDefectCollectionViewModel _openDefects;
        /// <summary>
        /// Holds the culture that SetCulture replaced, and only when it actually switched the
        /// thread culture. RestoreCulture puts it back and clears it, so null means there is
        /// nothing to restore.
        /// </summary>
        private CultureInfo _cultureToRestore;
        #endregion

        #region public members
        /// <summary>
        /// Created on first use in GetVesselHeaderDetail and reused on later refreshes, with only
        /// its VesselId changed. SetHeader reads its vessel name for the export banner.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set<VesselHeaderDetailViewModel>(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        /// <summary>
        /// Collection bound to the grid. It is created once in the constructor, and the filter
        /// methods clear and refill this same instance rather than assigning a new one.
        /// </summary>
        public CraftSummaryDefectCollectionViewModel Defects
        {
            get { return _defects; }
            set { Set<CraftSummaryDefectCollectionViewModel>(() => Defects, ref _defects, value); }
        }

        /// <summary>
        /// The filter methods set exactly one of the three selection flags to true and the other
        /// two to false.
        /// </summary>
        public bool IsAllDefectFilterSelected
        {
            get { return _isAllDefectFilterSelected; }
            set { Set<bool>(() => IsAllDefectFilterSelected, ref _isAllDefectFilterSelected, value); }
        }

        /// <summary>
        /// Set by SetFilterCounts to the size of the merged list.
        /// </summary>
        public int AllDefectCount
        {
            get { return _allDefectCount; }
            set { Set<int>(() => AllDefectCount, ref _allDefectCount, value); }
        }

        /// <summary>
        /// Also assigned from the refresh parameter's IsOverdue, and AddAllDefectsForFilter reads
        /// it to choose which filter to apply once loading ends.
        /// </summary>
        public bool IsOverdueDefectFilterSelected
        {
            get { return _isOverdueDefectFilterSelected; }
            set { Set<bool>(() => IsOverdueDefectFilterSelected, ref _isOverdueDefectFilterSelected, value); }
        }

        /// <summary>
        /// Counts only overdue items with IsOverDueVisible, matching what OverdueDefectFilter
        /// shows.
        /// </summary>
        public int OverdueDefectCount
        {
            get { return _overdueDefectCount; }
            set { Set<int>(() => OverdueDefectCount, ref _overdueDefectCount, value); }
        }

        public bool IsOpenDefectFilterSelected
        {
            get { return _isOpenDefectFilterSelected; }
            set { Set<bool>(() => IsOpenDefectFilterSelected, ref _isOpenDefectFilterSelected, value); }
        }

        /// <summary>
        /// Counts every item of the open collection.
        /// </summary>
        public int OpenDefectCount
        {
            get { return _openDefectCount; }
            set { Set<int>(() => OpenDefectCount, ref _openDefectCount, value); }
        }

        /// <summary>
        /// SetHeader reads the backing field and writes it into the merged banner cells of row 4 in
        /// the export.
        /// </summary>
        public string Header
        {
            get { return _header; }
            set { Set<string>(() => Header, ref _header, value); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private CraftSummaryDefectCollectionViewModel _defects;

        private bool _isAllDefectFilterSelected;
        private int _allDefectCount;

        private bool _isOverdueDefectFilterSelected;
        private int _overdueDefectCount;

        private bool _isOpenDefectFilterSelected;
        private int _openDefectCount;

        private string _header;
        #endregion

        #region commands
        private RelayCommand _allDefectFilterCommand;
        /// <summary>
        /// Each command is created on first access and cached, so bindings keep the same instance.
        /// </summary>
        public RelayCommand AllDefectFilterCommand
        {
            get
            {
                return _allDefectFilterCommand ?? (_allDefectFilterCommand = new RelayCommand(AllDefectFilter));
            }
        }

        private RelayCommand _overdueDefectFilterCommand;
        public RelayCommand OverdueDefectFilterCommand
        {
            get
            {
                return _overdueDefectFilterCommand ?? (_overdueDefectFilterCommand = new RelayCommand(OverdueDefectFilter));
            }
        }

        private RelayCommand _openDefectFilterCommand;
        public RelayCommand OpenDefectFilterCommand
        {
            get
            {
                return _openDefectFilterCommand ?? (_openDefectFilterCommand = new RelayCommand(OpenDefectFilter));
            }
        }
        private RelayCommand<VGridView> _exportToExcelCommand;
        /// <summary>
        /// The view passes the grid to export as the command parameter.
        /// </summary>
        public RelayCommand<VGridView> ExportToExcelCommand
        {
            get
            {
                return _exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand<VGridView>(ExportToExcel));
            }
        }

        #endregion

        #region constructor
        /// <summary>
        /// Defects is marked busy as soon as it is created. The busy state lasts until
        /// AddAllDefectsForFilter calls Defects.RemoveIsBusy at the end of the loading chain.
        /// </summary>
        public CraftSummaryDefectsDialogViewModel()
            : base("Defects", "Defects", null)
        {
            Defects = new CraftSummaryDefectCollectionViewModel(NavigationContext);
            Defects.AddIsBusy();
        }

        #endregion

        #region base methods
        public override async Task RefreshAsync(object parameter)
        {
            // Any other parameter type, or null, leaves every field and the displayed data
            // unchanged.
            if (parameter != null && parameter is VesselListParameter)
            {
                VesselListParameter param = parameter as VesselListParameter;
                _vesselId = param.VesselId;
                IsOverdueDefectFilterSelected = param.IsOverdue;

                // Drops the previous cancellation token and takes a fresh one before this
                // refresh's work starts.
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                await Task.WhenAll(GetVesselHeaderDetail());

                // Runs only after the header detail has been awaited, and starts the overdue →
                // open → merge chain.
                GetOverdueDefects();
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Gets the vessel header detail.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            // The header view model is built once and reused. The busy counter is incremented
            // before RefreshDetail and decremented in finally, so it is released even if the
            // refresh throws.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;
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
        /// First step of the loading chain. It requests overdue defects with a fixed status list,
        /// the same list the open request uses. Its completion callback is GetOpenDefects, so the
        /// open request starts only after this collection reports completion.
        /// </summary>
        private void GetOverdueDefects()
        {
            var request = new EvraTo.Contracts.Custom.DefectManager.DefectWorkBasketResquest
            {
                VesselId = _vesselId,
                IsOverdue = true,
                Status = new List<string> { "GLAS00000029", "GLAS00000033", "GLAS00000046", "GLAS00000032", "GLAS00000030" }
            };

            AddIsBusy();
            _overdueDefects = new CraftSummaryDefectCollectionViewModel(NavigationContext)
            {
                OnRefreshComplete = GetOpenDefects,
            };

            _overdueDefects.RefreshCollection(request);
            RemoveIsBusy();
        }

        /// <summary>
        /// Second step, with the same statuses but without IsOverdue. Its completion callback is
        /// AddAllDefectsForFilter, which needs both collections to be present.
        /// </summary>
        private void GetOpenDefects()
        {
            var request = new EvraTo.Contracts.Custom.DefectManager.DefectWorkBasketResquest
            {
                VesselId = _vesselId,
                Status = new List<string> { "GLAS00000029", "GLAS00000033", "GLAS00000046", "GLAS00000032", "GLAS00000030" }
            };

            AddIsBusy();
            _openDefects = new CraftSummaryDefectCollectionViewModel(NavigationContext)
            {
                OnRefreshComplete = AddAllDefectsForFilter,
            };

            _openDefects.RefreshCollection(request);
            RemoveIsBusy();
        }

        /// <summary>
        /// Last step of the chain. It rebuilds the merged list, updates the counts, applies a
        /// filter and clears the busy state set in the constructor.
        /// </summary>
        private void AddAllDefectsForFilter()
        {
            _defectsForFilter = new CraftSummaryDefectCollectionViewModel(NavigationContext);

            // If either source collection is missing, the combined list stays empty.
            // SetFilterCounts then leaves the counts untouched.
            if (_openDefects != null && _overdueDefects != null)
            {
                // Open items go in first, so duplicate checks compare the overdue items against
                // them.
                foreach (var item in _openDefects)
                {
                    _defectsForFilter.Add(item);
                }

                foreach (var item in _overdueDefects)
                {
                    // Example: open DwoIds {A, B}, overdue {B, C visible, D not visible}. The
                    // result is A, B, C, so the all count is 3. Each Any call scans the whole list
                    // built so far.
                    if (!_defectsForFilter.Any(x => x.DwoId == item.DwoId) && item.IsOverDueVisible)
                    {
                        _defectsForFilter.Add(item);
                    }
                }
            }

            SetFilterCounts();

            // The initial view follows the refresh parameter, overdue or open; the all-defects
            // view is never chosen automatically here.
            if (IsOverdueDefectFilterSelected)
            {
                OverdueDefectFilter();
            }
            else
            {
                OpenDefectFilter();
            }

            // Pairs with the AddIsBusy call in the constructor.
            Defects.RemoveIsBusy();
        }

        /// <summary>
        /// With the example from the merge (open {A, B}, overdue {B, C visible, D not}),
        /// AllDefectCount is 3, OverdueDefectCount is 2 (B and C) and OpenDefectCount is 2.
        /// </summary>
        private void SetFilterCounts()
        {
            // Counts are set whenever the combined list and both sources exist, so an empty
            // result resets them to zero.
            if (_defectsForFilter != null && _openDefects != null && _overdueDefects != null)
            {
                AllDefectCount = _defectsForFilter.Count();
                OverdueDefectCount = _overdueDefects.Where(x => x.IsOverDueVisible).Count();
                OpenDefectCount = _openDefects.Count();
            }
        }

        /// <summary>
        /// Shows the merged list and leaves SelectedItem unchanged.
        /// </summary>
        private void AllDefectFilter()
        {
            IsAllDefectFilterSelected = true;
            IsOverdueDefectFilterSelected = false;
            IsOpenDefectFilterSelected = false;

            // The selection flags switch even when there is no data, but the grid contents are
            // replaced only once the combined list exists.
            if (_defectsForFilter != null && Defects != null)
            {
                Defects.Clear();
                Defects.AddRange(_defectsForFilter);
            }
        }

        private void OverdueDefectFilter()
        {
            IsAllDefectFilterSelected = false;
            IsOverdueDefectFilterSelected = true;
            IsOpenDefectFilterSelected = false;

            // Also requires the merged list, so before the chain ends only the selection flags
            // change.
            if (_defectsForFilter != null && _overdueDefects != null && Defects != null)
            {
                Defects.Clear();
                Defects.AddRange(_overdueDefects.Where(x => x.IsOverDueVisible));
                // Selects the first item, or sets null when the filtered list is empty.
                Defects.SelectedItem = Defects.FirstOrDefault();
            }
        }

        private void OpenDefectFilter()
        {
            IsAllDefectFilterSelected = false;
            IsOverdueDefectFilterSelected = false;
            IsOpenDefectFilterSelected = true;

            if (_defectsForFilter != null && _openDefects != null && Defects != null)
            {
                Defects.Clear();
                // The open view shows the open collection exactly as loaded, with no visibility
                // filter.
                Defects.AddRange(_openDefects);
                Defects.SelectedItem = Defects.FirstOrDefault();
            }
        }

        /// <summary>
        /// Method to export data to excel
        /// </summary>
        /// <param name="dataGrid"></param>
        private void ExportToExcel(VGridView dataGrid)
        {
            // Cell text in the workbook comes from ToString calls, so switching to the grid's
            // culture first makes dates and numbers follow the grid's language.
            SetCulture(dataGrid);

            var worbookFormatProvider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider();
            // The date's slashes and backslashes become dashes so the name can be used as a file
            // name. The time parts are not zero-padded: 09:05:03 gives "9-5-3". The filter uses
            // the format provider's first supported extension.
            SaveFileDialog dlg = new SaveFileDialog
            {
                FileName = string.Format("Daughter Craft_Defects_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second),
                Filter = string.Format("{0} Excel Files|*{1}", string.Empty, worbookFormatProvider.SupportedExtensions.First())
            };

            // Any result other than Cancel writes the workbook to the chosen file.
            if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
            {
                using (var stream = dlg.OpenFile())
                {
                    var workbook = CreateWorkbook(dataGrid);
                    worbookFormatProvider.Export(workbook, stream);
                }
            }
            else
            {
                // Clearing the name on cancel makes the check below skip the alert and the launch.
                dlg.FileName = string.Empty;

            }
            RestoreCulture(dataGrid);

            // Process.Start with a file path opens the file in the application associated with its
            // extension.
            if (dlg != null && !string.IsNullOrEmpty(dlg.FileName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Data exported succesfully");
                System.Diagnostics.Process.Start(dlg.FileName);
            }
        }
        /// <summary>
        /// Acts only when the grid respects its localization language and that culture differs by
        /// name (ignoring case) from the thread's current one. Otherwise _cultureToRestore stays
        /// null and RestoreCulture does nothing.
        /// </summary>
        private void SetCulture(VGridView dataGrid)
        {
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                var dataGridCulture = dataGrid.Language.GetSpecificCulture();
                var currentCulture = Thread.CurrentThread.CurrentCulture;

                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, dataGridCulture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    Thread.CurrentThread.CurrentCulture = dataGridCulture;
                    _cultureToRestore = currentCulture;
                }
            }
        }


        private void RestoreCulture(VGridView dataGrid)
        {
            if (_cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }

        /// <summary>
        /// Creates the resulting workbook.
        /// </summary>
        /// <returns>The watkbook which will be saved.</returns>
        private Telerik.Windows.Documents.Spreadsheet.Model.Workbook CreateWorkbook(VGridView grid)
        {
            // Row layout, zero-based: the helpers add the image header and the column widths and
            // formats, and SetHeader fills rows 4–5. With column headers on, group headers go on
            // row 7, column headers on row 8 and data starts at row 9. Without them, data starts
            // at row 7.
            Telerik.Windows.Documents.Spreadsheet.Model.Workbook workbook = new Telerik.Windows.Documents.Spreadsheet.Model.Workbook();
            Telerik.Windows.Documents.Spreadsheet.Model.Worksheet worksheet = workbook.Worksheets.Add();
            // Turns off undo recording while the workbook is filled.
            workbook.History.IsEnabled = false;
            // Only bound columns are exported, ordered by DisplayIndex so the sheet's column order
            // matches the grid as displayed.
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();

            worksheet = SpreadsheetHelper.AddImageHeader(worksheet, columns.Count);
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);
            worksheet = SpreadsheetHelper.SetFormatForColumn(worksheet, columns);
            int startRowIndex = 4;

            SetHeader(worksheet);

            startRowIndex = 7;
            if (grid.ShowColumnHeaders)
            {
                this.AddGroupHeaderRow(workbook, worksheet, startRowIndex, 1, GetGroupHeaderDetails(grid, columns));
                startRowIndex = 8;

                this.AddHeaderRow(workbook, worksheet, startRowIndex, columns);
                startRowIndex = 9;
            }

            // The data rows come from the grid's Items and start at column 0, while group headers
            // start at column 1.
            this.AddDataRows(workbook, worksheet, startRowIndex, 0, grid.Items, columns);

            return workbook;
        }

        private void SetHeader(Telerik.Windows.Documents.Spreadsheet.Model.Worksheet worksheet)
        {
            // Row heights are given in points and converted to pixels. Example: 20.75 pt / 0.75 ≈
            // 27.67 px.
            worksheet.Rows[4].SetHeight(new Telerik.Windows.Documents.Spreadsheet.Model.RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[5].SetHeight(new Telerik.Windows.Documents.Spreadsheet.Model.RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[6].SetHeight(new Telerik.Windows.Documents.Spreadsheet.Model.RowHeight(PointToPixelConverter(15), true));
            worksheet.Rows[7].SetHeight(new Telerik.Windows.Documents.Spreadsheet.Model.RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[8].SetHeight(new Telerik.Windows.Documents.Spreadsheet.Model.RowHeight(PointToPixelConverter(35.50), true));

            worksheet.Cells[new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(4, 0), new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(4, 2)].Merge();
            worksheet.Cells[new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(4, 0), new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(4, 2)].SetIsBold(true);
            worksheet.Cells[new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(4, 0), new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(4, 2)].SetFontSize(PointToPixelConverter(13));
            worksheet.Cells[new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(4, 0), new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(4, 2)].SetValue(_header);
            worksheet.Cells[new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(4, 0), new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(4, 2)].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Center);
            worksheet.Cells[new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(4, 0), new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(4, 2)].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Center);

            worksheet.Cells[new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(5, 0), new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(5, 2)].Merge();
            worksheet.Cells[new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(5, 0), new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(5, 2)].SetIsBold(true);
            worksheet.Cells[new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(5, 0), new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(5, 2)].SetFontSize(PointToPixelConverter(13));
            // Example: a vessel named X with 12 items in Defects gives "X : Defects (12)". Without
            // vessel detail it reads "Daughter Craft : Defects (12)".
            worksheet.Cells[new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(5, 0), new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(5, 2)].SetValue((VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null) ? VesselHeaderDetail.VesselDetail.Name + " : Defects (" + Convert.ToString(Defects != null ? Defects.Count() : 0) + ")" : "Daughter Craft : Defects (" + Convert.ToString(Defects != null ? Defects.Count() : 0) + ")");
            worksheet.Cells[new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(5, 0), new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(5, 2)].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Center);
            worksheet.Cells[new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(5, 0), new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(5, 2)].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Center);
        }

        /// <summary>
        /// Does nothing when groups is null or empty. Each group merges Item2 adjacent cells in the
        /// row, starting at startColumnIndex.
        /// </summary>
        private void AddGroupHeaderRow(Telerik.Windows.Documents.Spreadsheet.Model.Workbook workbook, Telerik.Windows.Documents.Spreadsheet.Model.Worksheet worksheet, int startRowIndex, int startColumnIndex, Dictionary<string, Tuple<string, int>> groups)
        {
            if (groups != null && groups.Count > 0)
            {
                worksheet.Rows[startRowIndex].SetHeight(new Telerik.Windows.Documents.Spreadsheet.Model.RowHeight(PointToPixelConverter(30.75), true));
                Telerik.Windows.Documents.Spreadsheet.Model.CellIndex topLeftCell;
                Telerik.Windows.Documents.Spreadsheet.Model.CellIndex bottomRigthCell;

                Telerik.Windows.Documents.Spreadsheet.PropertySystem.CellStyle styleCategory1;
                // The style is looked up by name if it already exists. AddHeaderRow uses the same
                // name, so either method may be the one that creates it.
                if (!workbook.Styles.Contains("GridHeaderRowStyle"))
                {
                    styleCategory1 = workbook.Styles.Add("GridHeaderRowStyle", Telerik.Windows.Documents.Spreadsheet.PropertySystem.CellStyleCategory.Custom);
                }
                else
                {
                    styleCategory1 = workbook.Styles.GetByName("GridHeaderRowStyle");
                }
                styleCategory1 = SpreadsheetHelper.SetGridHeaderRowStyle(styleCategory1);

                // Thin black left and right borders are set on the shared style object itself, not
                // on single cells.
                Telerik.Windows.Documents.Spreadsheet.Model.CellBorder border = new Telerik.Windows.Documents.Spreadsheet.Model.CellBorder(Telerik.Windows.Documents.Spreadsheet.Model.CellBorderStyle.Thin, new Telerik.Windows.Documents.Spreadsheet.Model.ThemableColor(System.Windows.Media.Color.FromArgb(255, 0, 0, 0)));
                styleCategory1.LeftBorder = border;
                styleCategory1.RightBorder = border;

                foreach (KeyValuePair<string, Tuple<string, int>> group in groups)
                {
                    topLeftCell = new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(startRowIndex, startColumnIndex);
                    // The compound assignment moves startColumnIndex to the group's last column,
                    // and the ++ below moves it to the next group's first. Example: starting at 1,
                    // a 3-column group spans 1–3, and the next group starts at 4.
                    bottomRigthCell = new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(startRowIndex, startColumnIndex += (group.Value.Item2 - 1));

                    worksheet.Cells[topLeftCell, bottomRigthCell].SetValue(group.Value.Item1);
                    worksheet.Cells[topLeftCell, bottomRigthCell].SetStyleName("GridHeaderRowStyle");
                    worksheet.Cells[topLeftCell, bottomRigthCell].SetFontSize(PointToPixelConverter(11));
                    worksheet.Cells[topLeftCell, bottomRigthCell].Merge();

                    startColumnIndex++;
                }
            }
        }

        /// <summary>
        /// Returns null when the grid has no column groups. Otherwise it maps each group name used
        /// by the bound columns to its header text and column count, skipping columns with a blank
        /// group name. Example: groups "G1", "G1", "", "G2" give G1 → 2 and G2 → 1. The indexer
        /// throws if a column names a group the grid does not define.
        /// </summary>
        private Dictionary<string, Tuple<string, int>> GetGroupHeaderDetails(VGridView grid, IList<GridViewBoundColumnBase> columns)
        {
            Dictionary<string, Tuple<string, int>> result = null;

            if (grid.ColumnGroups != null && grid.ColumnGroups.Count > 0)
            {
                var headerByGroupName = grid.ColumnGroups.ToDictionary(obj => obj.Name, obj => obj.Header);

                result = columns.GroupBy(obj => obj.ColumnGroupName).Where(obj => !string.IsNullOrWhiteSpace(obj.Key)).ToDictionary(obj => obj.Key, obj => new Tuple<string, int>(headerByGroupName[obj.Key].ToString(), obj.ToList().Count));
            }

            return result;
        }

        /// <summary>
        /// Headers that are TextBlocks contribute their Text; any other header contributes its
        /// ToString result. Cells start at column 0.
        /// </summary>
        private void AddHeaderRow(Telerik.Windows.Documents.Spreadsheet.Model.Workbook workbook, Telerik.Windows.Documents.Spreadsheet.Model.Worksheet worksheet, int rowindex, IList<GridViewBoundColumnBase> columns)
        {
            int startColumnIndex = 0;
            worksheet.Rows[rowindex].SetHeight(new Telerik.Windows.Documents.Spreadsheet.Model.RowHeight(PointToPixelConverter(30.75), true));

            Telerik.Windows.Documents.Spreadsheet.PropertySystem.CellStyle styleCategory1;
            if (!workbook.Styles.Contains("GridHeaderRowStyle"))
            {
                styleCategory1 = workbook.Styles.Add("GridHeaderRowStyle", Telerik.Windows.Documents.Spreadsheet.PropertySystem.CellStyleCategory.Custom);
            }
            else
            {
                styleCategory1 = workbook.Styles.GetByName("GridHeaderRowStyle");
            }
            styleCategory1 = SpreadsheetHelper.SetGridHeaderRowStyle(styleCategory1);

            for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
            {
                if (columns[columnIndex].Header is System.Windows.Controls.TextBlock)
                {
                    worksheet.Cells[rowindex, startColumnIndex + columnIndex].SetValue((columns[columnIndex].Header as System.Windows.Controls.TextBlock).Text);
                }
                else
                {
                    worksheet.Cells[rowindex, startColumnIndex + columnIndex].SetValue(columns[columnIndex].Header.ToString());
                }
                worksheet.Cells[rowindex, startColumnIndex + columnIndex].SetStyleName("GridHeaderRowStyle");
            }
        }


        private void AddDataRows(Telerik.Windows.Documents.Spreadsheet.Model.Workbook workbook, Telerik.Windows.Documents.Spreadsheet.Model.Worksheet worksheet, int startRowIndex, int startColumnIndex,
            System.Collections.IList items, IList<GridViewBoundColumnBase> columns)
        {
            // Each export builds a new workbook, so this style is added once per workbook.
            Telerik.Windows.Documents.Spreadsheet.PropertySystem.CellStyle styleCategory1 = workbook.Styles.Add("GridDataRowStyle", Telerik.Windows.Documents.Spreadsheet.PropertySystem.CellStyleCategory.Custom);
            styleCategory1 = SpreadsheetHelper.SetGridDataRowStyle(styleCategory1);

            for (int dataRowIndex = 0; dataRowIndex < items.Count; dataRowIndex++)
            {
                // The first data row is 40 pt high and every later row is 20 pt.
                if (dataRowIndex == 0)
                {
                    worksheet.Rows[startRowIndex + dataRowIndex].SetHeight(new Telerik.Windows.Documents.Spreadsheet.Model.RowHeight(PointToPixelConverter(40), true));
                }
                else
                {
                    worksheet.Rows[startRowIndex + dataRowIndex].SetHeight(new Telerik.Windows.Documents.Spreadsheet.Model.RowHeight(PointToPixelConverter(20), true));
                }

                for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
                {
                    object cellValue = columns[columnIndex].GetValueForItem(items[dataRowIndex]);
                    // Null values leave the cell empty and without the data style.
                    if (cellValue != null)
                    {
                        int rowIndex = startRowIndex + dataRowIndex;
                        int colIndex = startColumnIndex + columnIndex;
                        // The value is stored as text from ToString under the thread culture,
                        // which SetCulture may have switched.
                        worksheet.Cells[rowIndex, colIndex].SetValue(cellValue.ToString());
                        worksheet.Cells[rowIndex, colIndex].SetStyleName("GridDataRowStyle");
                    }
                }
            }
        }

        /// <summary>
        /// A point is 1/72 inch and a pixel at 96 DPI is 1/96 inch, so pixels = points / 0.75.
        /// Example: 15 pt → 20 px.
        /// </summary>
        private double PointToPixelConverter(double point)
        {
            return point / 0.75;
        }

        /// <summary>
        /// Cleans up and nulls each owned view model, including the three filter collections. After
        /// this the filter methods' null guards skip refilling. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_defects != null)
            {
                _defects.Cleanup();
                _defects = null;
            }

            if (_overdueDefects != null)
            {
                _overdueDefects.Cleanup();
                _overdueDefects = null;
            }

            if (_openDefects != null)
            {
                _openDefects.Cleanup();
                _openDefects = null;
            }

            if (_defectsForFilter != null)
            {
                _defectsForFilter.Cleanup();
                _defectsForFilter = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
