/*
 * Loads a summary of daughter craft from the marine data API into a selectable list, opens other
 * modules for the selected craft, and exports the bound grid to an xlsx workbook. A refresh,
 * whether from RefreshAsync or the refresh command, gets a fresh cancellation token and then
 * rebuilds the list, selecting the first row. Each selection change re-queries the four navigation
 * commands, and all of them need a selected craft. The work basket, defects and inspection targets
 * also get the calendar month of CurrentDate as a date range. Export switches the thread culture
 * to the grid's language, builds the workbook from the grid's bound columns and items, and then
 * restores the culture through a shared field.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;
using EvraTo.Framework.Common.ModuleNavigation.Certificates;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using FProvider = System.Windows.Forms;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;


namespace EvraTo.Framework.Vessel.ViewModels.Start.DaughterCraft.CraftSummary
{
    public class CraftSummaryStartViewModel : BaseNavigationViewModel
    {
        #region Local Properties
        /// <summary>
        /// Holds the thread culture that SetCulture replaced. It is non-null only between a
        /// SetCulture that actually switched cultures and the following RestoreCulture, which puts
        /// it back and clears it.
        /// </summary>
        private CultureInfo _cultureToRestore;
        #endregion

        #region Public Properties
        /// <summary>
        /// Rows shown on the page. Each load replaces the whole collection instead of editing it,
        /// so it is null before the first load and while a load is running.
        /// </summary>
        public SpecialisedObservableCollection<DaughterCraftSummaryResponseViewModel> DaughterCraftSummaryList
        {
            get
            {
                return _daughterCraftSummaryList;
            }

            set
            {
                Set(() => DaughterCraftSummaryList, ref _daughterCraftSummaryList, value);
            }
        }

        /// <summary>
        /// Set to the local time at construction. Only its year and month are used, to build a
        /// first-to-last-day month range for the navigation targets.
        /// </summary>
        public DateTime CurrentDate
        {
            get
            {
                return _currentDate;
            }

            set
            {
                Set(() => CurrentDate, ref _currentDate, value);
            }
        }

        /// <summary>
        /// Text written into the merged title cells of row 4 of an exported sheet.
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

        public RelayCommand NavigateToCraftMovementStartViewCommand
        {
            get
            {
                // Commands are created on first read and cached. Cleanup clears the caches, so a
                // later read builds a new command.
                return _navigateToCraftMovementStartViewCommand ?? (_navigateToCraftMovementStartViewCommand = new RelayCommand(NavigateToCraftMovementStartView));
            }
        }

        public RelayCommand GoToWorkBasketCommand
        {
            get
            {
                // The predicate is evaluated again whenever RaiseCommandChanges runs, which
                // happens on every selection change.
                return _goToWorkBasketCommand ??
                        (_goToWorkBasketCommand = new RelayCommand(GoToWorkBasket, CanGoToWorkBasket));
            }
        }

        public RelayCommand GoToDefectsCommand
        {
            get
            {
                return _goToDefectsCommand ??
                        (_goToDefectsCommand = new RelayCommand(GoToDefects, CanGoToDefects));
            }
        }

        public RelayCommand GoToCertificatesCommand
        {
            get
            {
                return _goToCertificatesCommand ??
                        (_goToCertificatesCommand = new RelayCommand(GoToCertificates, CanGoToCertificates));
            }
        }

        public RelayCommand GoToInspectionManagerCommand
        {
            get
            {
                return _goToInspectionManagerCommand ??
                        (_goToInspectionManagerCommand = new RelayCommand(GoToInspectionManager, CanGoToInspectionManager));
            }
        }

        public RelayCommand RefreshCommand
        {
            get
            {
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshPage));
            }
        }

        /// <summary>
        /// Takes the grid itself as its parameter because the workbook is built from the grid's
        /// columns, column groups and items rather than from DaughterCraftSummaryList.
        /// </summary>
        public RelayCommand<VGridView> ExportToExcelCommand
        {
            get
            {
                return _exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand<VGridView>(ExportToExcel));
            }
        }

        #endregion

        #region Commands
        private SpecialisedObservableCollection<DaughterCraftSummaryResponseViewModel> _daughterCraftSummaryList;
        private DateTime _currentDate;
        private string _header;
        private RelayCommand _navigateToCraftMovementStartViewCommand;
        private RelayCommand _goToWorkBasketCommand;
        private RelayCommand _goToDefectsCommand;
        private RelayCommand _goToCertificatesCommand;
        private RelayCommand _goToInspectionManagerCommand;
        private RelayCommand _refreshCommand;
        private RelayCommand<VGridView> _exportToExcelCommand;
        #endregion


        #region constructor
        /// <summary>
        /// Passes the page title twice and the icon to the base navigation view model, then fixes
        /// the month used by the navigation commands.
        /// </summary>
        public CraftSummaryStartViewModel()
            : base("Daughter Craft Summary", "Daughter Craft Summary", new ResourceIcon("DaughterCraftGeometry"))
        {
            CurrentDate = DateTime.Now;
        }
        #endregion

        #region Override Methods

        /// <summary>
        /// Delegates to the private refresh, so each call runs under a newly issued cancellation
        /// token.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            await RefreshDaughterCraftSummary();
        }

        /// <summary>
        /// Only commands already created are notified. They are built lazily and cleared by
        /// Cleanup, hence the null checks. The navigate and refresh commands have no can-execute
        /// predicate and are not raised.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_goToWorkBasketCommand != null)
            {
                _goToWorkBasketCommand.RaiseCanExecuteChanged();
            }

            if (_goToDefectsCommand != null)
            {
                _goToDefectsCommand.RaiseCanExecuteChanged();
            }
            if (_goToCertificatesCommand != null)
            {
                _goToCertificatesCommand.RaiseCanExecuteChanged();
            }

            if (_goToInspectionManagerCommand != null)
            {
                _goToInspectionManagerCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion

        #region Private Methods
        private void NavigateToCraftMovementStartView()
        {
            VMService.ModuleNavigationService.Vessel.NavigateToCraftMovementStartView(NavigationContext);
        }
        /// <summary>
        /// Clears and drops the old list first, then calls the API while the busy counter is
        /// raised. It then builds either a populated list with the first row selected or an empty
        /// non-null list.
        /// </summary>
        private async Task GetDaughterCraftSummaryDetails(CancellationToken token)
        {
            // Dropping the list before the call makes every CanGo predicate false while the
            // request is in flight.
            if (DaughterCraftSummaryList != null)
            {
                DaughterCraftSummaryList.Clear();
                DaughterCraftSummaryList = null;
            }

            List<Common.Model.Marine.DaughterCraft.DaughterCraftSummaryResponse> response = null;
            // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy count goes
            // back down even when the call throws.
            AddIsBusy();
            try
            {
                // A cancelled request is swallowed and leaves response null, which falls through
                // to the empty-list branch. Any other exception leaves the list null and
                // propagates after the busy count is lowered.
                response = await VMService.DataService.SSMarineDaughterCraftAPI.GetDaughterCraftSummaryDetails(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Each response item is wrapped in a row view model that shares this
            // NavigationContext, and the selection callback is attached before the first row is
            // selected.
            if (response != null && response.Any())
            {
                DaughterCraftSummaryList = new SpecialisedObservableCollection<DaughterCraftSummaryResponseViewModel>(NavigationContext, response.Select(x => new DaughterCraftSummaryResponseViewModel(x, NavigationContext)))
                {
                    OnSelectedItemChanged = (x) => OnSelectedItemChange(x),
                };
                DaughterCraftSummaryList.SelectedItem = DaughterCraftSummaryList.FirstOrDefault();
            }
            else
            {
                // A null or empty response still yields an empty, non-null collection with nothing
                // selected, so the four navigation commands stay disabled.
                DaughterCraftSummaryList = new SpecialisedObservableCollection<DaughterCraftSummaryResponseViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// The current token is released before a new one is taken, so this load runs under its own
        /// token, separate from any earlier refresh.
        /// </summary>
        private async Task RefreshDaughterCraftSummary()
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            await GetDaughterCraftSummaryDetails(token);
        }

        /// <summary>
        /// The selected row itself is ignored. Any change simply re-evaluates the command
        /// predicates.
        /// </summary>
        private void OnSelectedItemChange(DaughterCraftSummaryResponseViewModel obj)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// False before the first load, during a load (the list is null), and when the list is
        /// empty (nothing is selected).
        /// </summary>
        private bool CanGoToWorkBasket()
        {
            return DaughterCraftSummaryList != null && DaughterCraftSummaryList.SelectedItem != null;
        }

        /// <summary>
        /// Builds a month range from CurrentDate. For month 4, fromdate is day 1 and todate is day
        /// 1 of month 5 minus one day, which is day 30; in a leap-year February it is day 29.
        /// </summary>
        private void GoToWorkBasket()
        {
            DateTime fromdate = new DateTime(CurrentDate.Year, CurrentDate.Month, 1);
            DateTime todate = fromdate.AddMonths(1).AddDays(-1);

            UserMenuItem userMenuItem = GetSelectedVesselMenuItem();
            WorkBasketDetailRequest w = new WorkBasketDetailRequest();
            w.ToDate = todate;
            w.FromDate = fromdate;
            // The craft id is sent as the vessel id. It is null only if nothing is selected, which
            // the can-execute predicate normally prevents.
            w.VesselId = DaughterCraftSummaryList?.SelectedItem != null ? DaughterCraftSummaryList.SelectedItem.CraftId : null;

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkBasket(userMenuItem, w);
        }

        private bool CanGoToDefects()
        {
            return DaughterCraftSummaryList != null && DaughterCraftSummaryList.SelectedItem != null;
        }

        /// <summary>
        /// Uses the same month range as GoToWorkBasket and sends the selected craft's id as
        /// VesselId in the defect request.
        /// </summary>
        private void GoToDefects()
        {
            DateTime currentdate = new DateTime(CurrentDate.Year, CurrentDate.Month, 1);
            DateTime todate = currentdate.AddMonths(1).AddDays(-1);

            UserMenuItem userMenuItem = GetSelectedVesselMenuItem();
            DefectWorkBasketResquest w = new DefectWorkBasketResquest();
            w.ToDate = todate;
            w.FromDate = currentdate;
            w.VesselId = DaughterCraftSummaryList?.SelectedItem != null ? DaughterCraftSummaryList.SelectedItem.CraftId : null;

            VMService.ModuleNavigationService.DefectManager.NavigateToDefectManager(userMenuItem, w);
        }

        private bool CanGoToCertificates()
        {
            return DaughterCraftSummaryList != null && DaughterCraftSummaryList.SelectedItem != null;
        }

        /// <summary>
        /// Passes only the selected craft as a menu-item filter. No date range is sent to
        /// certificates.
        /// </summary>
        private void GoToCertificates()
        {
            var parameter = new CertificatesStartParameter();
            parameter.Filter.UserMenuItem = GetSelectedVesselMenuItem();
            VMService.ModuleNavigationService.Certificates.NavigateVesselCertificates(parameter);
        }

        private bool CanGoToInspectionManager()
        {
            return DaughterCraftSummaryList != null && DaughterCraftSummaryList.SelectedItem != null;
        }

        /// <summary>
        /// Reads userMenuItem.Identifier directly, so it relies on CanGoToInspectionManager having
        /// confirmed a selection. Without one, GetSelectedVesselMenuItem returns null.
        /// </summary>
        private void GoToInspectionManager()
        {
            DateTime curdate = new DateTime(CurrentDate.Year, CurrentDate.Month, 1);
            DateTime todate = curdate.AddMonths(1).AddDays(-1);

            UserMenuItem userMenuItem = GetSelectedVesselMenuItem();

            // Opens inspections for the month range, using the DueSeven filter with overdue off
            // and marked as coming from the vessel dashboard.
            var requestInput = new InspectionsStartParameters(curdate, todate, userMenuItem.Identifier, null, null, userMenuItem, "", "")
            {
                InspectionFilter = InspectionsFilter.DueSeven,
                IsOverDue = false,
                IsFromVesselDashBoard = true,
                IsVesselClicked = false,
            };

            VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(requestInput);
        }

        /// <summary>
        /// Wraps the selected craft's name and id in a menu item of type DaughterCraft, or returns
        /// null when nothing is selected. Every navigation method builds its target from this.
        /// </summary>
        private UserMenuItem GetSelectedVesselMenuItem()
        {
            if (DaughterCraftSummaryList != null && DaughterCraftSummaryList.SelectedItem != null)
            {
                return new UserMenuItem()
                {
                    DisplayText = DaughterCraftSummaryList.SelectedItem.CraftName,
                    Identifier = DaughterCraftSummaryList.SelectedItem.CraftId,
                    UserMenuItemType = UserMenuItemType.DaughterCraft,
                };
            }
            else
                return null;
        }

        /// <summary>
        /// Starts the refresh without awaiting it, so the command returns at once and the list
        /// fills in when the call completes.
        /// </summary>
        private void RefreshPage()
        {
            var t = RefreshDaughterCraftSummary();
        }

        /// <summary>
        /// Order matters: the culture is switched, the user picks a file, the workbook is built and
        /// written, and the culture is restored. The alert and file launch follow only when a file
        /// name remains.
        /// </summary>
        private void ExportToExcel(VGridView dataGrid)
        {
            SetCulture(dataGrid);

            IWorkbookFormatProvider provider = new XlsxFormatProvider();
            FProvider.SaveFileDialog sdf = new FProvider.SaveFileDialog();
            // Default name is the title plus the current short date and h-m-s time. Example:
            // "Daughter Craft Summary_<date> 14-5-9". Any "/" or "\" in the short date becomes
            // "-".
            sdf.FileName = string.Format("Daughter Craft Summary_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            // A null format argument renders as empty text, so the filter becomes " Excel Files|*"
            // followed by the provider's first supported extension.
            sdf.Filter = string.Format("{0} Excel Files|*{1}", null, provider.SupportedExtensions.First());



            FProvider.SaveFileDialog dialog = sdf;

            // Any result other than Cancel writes the file.
            if (dialog.ShowDialog() != FProvider.DialogResult.Cancel)
            {
                // The stream is disposed as soon as the workbook has been exported, before the
                // file is opened below.
                using (Stream s = dialog.OpenFile())
                {
                    Workbook workbook = CreateWorkbook(dataGrid);

                    provider.Export(workbook, s);
                }
            }
            else
            {
                // Clearing the name on cancel is what makes the success check below skip the alert
                // and the file launch.
                dialog.FileName = string.Empty;
            }

            RestoreCulture(dataGrid);

            if (dialog != null && !string.IsNullOrEmpty(dialog.FileName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported succesfully");
                // Opens the saved workbook with the program associated with its extension.
                System.Diagnostics.Process.Start(dialog.FileName);
            }
        }

        /// <summary>
        /// Acts only when the grid respects its localization language. It turns the grid's language
        /// into a specific culture and switches the thread to it only if the culture names differ,
        /// ignoring case. Only then does it save the old culture, so RestoreCulture does nothing
        /// when no switch occurred.
        /// </summary>
        private void SetCulture(VGridView dataGrid)
        {
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                var uiCulture = dataGrid.Language.GetSpecificCulture();
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, uiCulture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = uiCulture;
                }
            }
        }

        /// <summary>
        /// The grid parameter is not used. The saved culture alone decides whether anything is
        /// restored.
        /// </summary>
        private void RestoreCulture(VGridView dataGrid)
        {
            if (_cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }

        /// <summary>
        /// Lays out a new single-sheet workbook in zero-based rows. The helper calls format the
        /// sheet first, rows 4 and 5 hold the titles, row 7 holds the group headers and row 8 the
        /// column headers, and data starts at row 9. When column headers are hidden, data starts at
        /// row 7. Bound columns are exported in DisplayIndex order.
        /// </summary>
        private Workbook CreateWorkbook(VGridView grid)
        {
            Workbook workbook = new Workbook();
            Worksheet sheet = workbook.Worksheets.Add();

            // Turning history off keeps the many cell edits from being recorded as undo steps.
            workbook.History.IsEnabled = false;

            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            sheet = SpreadsheetHelper.AddImageHeader(sheet, columns.Count);
            sheet = SpreadsheetHelper.SetWidthOfColumns(sheet, grid.GroupDescriptors.Count, columns);
			sheet = SpreadsheetHelper.SetFormatForColumn(sheet, columns);

            int currentRowIndex = 4;

            SetHeader(sheet);

            currentRowIndex = 7;



            if (grid.ShowColumnHeaders == true)
            {
                AddGroupHeaderRow(workbook, sheet, currentRowIndex, 1, GetGroupHeaderDetails(grid, columns));
                currentRowIndex = 8;

                AddHeaderRow(workbook, sheet, currentRowIndex, columns);
                currentRowIndex = 9;
            }

            // Uses grid.Items, so the exported rows are the items the grid currently exposes, not
            // DaughterCraftSummaryList.
            this.AddDataRows(workbook, sheet, currentRowIndex, 0, grid.Items, columns);

            return workbook;
        }

        /// <summary>
        /// Sets fixed heights for rows 4 to 8, given in points and converted by
        /// PointToPixelConverter. It then merges columns 0 to 2 in rows 4 and 5 for the header and
        /// the craft count; for example, 3 crafts give "Daughter Crafts (3)", and a null list gives
        /// 0.
        /// </summary>
        private void SetHeader(Worksheet worksheet)
        {
            worksheet.Rows[4].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[5].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[6].SetHeight(new RowHeight(PointToPixelConverter(15), true));
            worksheet.Rows[7].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[8].SetHeight(new RowHeight(PointToPixelConverter(35.5), true));

            worksheet.Cells[4, 0, 4, 2].Merge();
            worksheet.Cells[4, 0, 4, 2].SetIsBold(true);
            worksheet.Cells[4, 0, 4, 2].SetFontSize(PointToPixelConverter(13));
            worksheet.Cells[4, 0, 4, 2].SetValue(_header);
            worksheet.Cells[4, 0, 4, 2].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[4, 0, 4, 2].SetHorizontalAlignment(RadHorizontalAlignment.Left);


            worksheet.Cells[5, 0, 5, 2].Merge();
            worksheet.Cells[5, 0, 5, 2].SetIsBold(true);
            worksheet.Cells[5, 0, 5, 2].SetFontSize(PointToPixelConverter(13));
            worksheet.Cells[5, 0, 5, 2].SetValue("Daughter Crafts (" + Convert.ToString(DaughterCraftSummaryList != null ? DaughterCraftSummaryList.Count() : 0) + ")");
            worksheet.Cells[5, 0, 5, 2].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[5, 0, 5, 2].SetHorizontalAlignment(RadHorizontalAlignment.Left);
        }

        private void AddGroupHeaderRow(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex,
         Dictionary<string, Tuple<string, int>> groups)
        {

            // With no column groups, GetGroupHeaderDetails returns null and the row is left empty.
            if (groups != null && groups.Count > 0)
            {
                worksheet.Rows[startRowIndex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));
                CellIndex start, end;
                CellStyle stl;
                // The style name is shared with AddHeaderRow. Whichever method runs first adds the
                // style and the other one fetches it, so the name is added only once.
                if (!workbook.Styles.Contains("GridHeaderRowStyle"))
                {
                    stl = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
                }
                else
                {
                    stl = workbook.Styles.GetByName("GridHeaderRowStyle");
                }

                stl = SpreadsheetHelper.SetGridHeaderRowStyle(stl);

                // Thin black left and right borders on the header style mark where each merged
                // group block begins and ends.
                Telerik.Windows.Documents.Spreadsheet.Model.CellBorder border = new Telerik.Windows.Documents.Spreadsheet.Model.CellBorder(Telerik.Windows.Documents.Spreadsheet.Model.CellBorderStyle.Thin, new Telerik.Windows.Documents.Spreadsheet.Model.ThemableColor(Color.FromArgb(255, 0, 0, 0)));
                stl.LeftBorder = border;
                stl.RightBorder = border;

                // startColumnIndex advances inside the loop. Starting at 1 with groups of 3 and 2
                // columns, the first merge covers columns 1 to 3, the index moves to 4, and the
                // second merge covers columns 4 to 5.
                foreach (KeyValuePair<string, Tuple<string, int>> g in groups)
                {
                    start = new CellIndex(startRowIndex, startColumnIndex);
                    end = new CellIndex(startRowIndex, startColumnIndex = startColumnIndex + (g.Value.Item2 - 1));
                    worksheet.Cells[start, end].SetValue(g.Value.Item1);
                    worksheet.Cells[start, end].SetStyleName("GridHeaderRowStyle");
                    worksheet.Cells[start, end].SetFontSize(PointToPixelConverter(11));
                    worksheet.Cells[start, end].Merge();
                    startColumnIndex += 1;
                }
            }
        }

        /// <summary>
        /// Returns null when the grid has no column groups. Otherwise it maps each non-blank group
        /// name to its header text and the number of bound columns in that group; for example, two
        /// columns in a group whose header is "Status" give ("Status", 2). Every group name used by
        /// a column must exist in ColumnGroups, or the header lookup throws.
        /// </summary>
        private Dictionary<string, Tuple<string, int>> GetGroupHeaderDetails(VGridView grid, IList<GridViewBoundColumnBase> columns)
        {
            Dictionary<string, Tuple<string, int>> groups = null;

            if (grid.ColumnGroups != null && grid.ColumnGroups.Count > 0)
            {
                Dictionary<string, object> headerByGroupName = grid.ColumnGroups.ToDictionary(obj => obj.Name, obj => obj.Header);

                groups = columns.GroupBy(obj => obj.ColumnGroupName).Where(obj => !string.IsNullOrWhiteSpace(obj.Key))
                        .ToDictionary(obj => obj.Key, obj => new Tuple<string, int>(headerByGroupName[obj.Key].ToString(), obj.ToList().Count));
            }

            return groups;
        }

        /// <summary>
        /// Writes one header cell per exported column starting at column 0. A TextBlock header
        /// gives its Text, and any other header gives its ToString().
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int rowindex, IList<GridViewBoundColumnBase> columns)
        {
            int startColumnIndex = 0;

            worksheet.Rows[rowindex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));
            CellStyle stl;
            if (!workbook.Styles.Contains("GridHeaderRowStyle"))
            {
                stl = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            }
            else
            {
                stl = workbook.Styles.GetByName("GridHeaderRowStyle");
            }

            stl = SpreadsheetHelper.SetGridHeaderRowStyle(stl);

            for (int i = 0; i < columns.Count; i++)
            {
                if (columns[i].Header is System.Windows.Controls.TextBlock)
                {
                    worksheet.Cells[rowindex, startColumnIndex + i].SetValue((columns[i].Header as System.Windows.Controls.TextBlock).Text);
                }
                else
                {
                    worksheet.Cells[rowindex, startColumnIndex + i].SetValue(columns[i].Header.ToString());
                }

                worksheet.Cells[rowindex, startColumnIndex + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// The data style is added without a name check. This works because CreateWorkbook builds a
        /// fresh workbook on each call, so the style is added only once per workbook.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            CellStyle stl = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            stl = SpreadsheetHelper.SetGridDataRowStyle(stl);

            for (int i = 0; i < items.Count; i++)
            {
                // The first data row gets 40 px-converted height and later ones 20. Heights are
                // applied at startRowIndex + i, the row the item is written to.
                if (i == 0)
                {
                    worksheet.Rows[startRowIndex + i].SetHeight(new RowHeight(PointToPixelConverter(40), true));
                }
                else
                {
                    worksheet.Rows[startRowIndex + i].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                }

                for (int j = 0; j < columns.Count; j++)
                {
                    // Each value comes from the column's own binding for the item and is written
                    // as text, with null becoming an empty string. Every data cell is therefore a
                    // string rather than a number or date.
                    object cellValue = columns[j].GetValueForItem(items[i]);
                    var rowIndex = startRowIndex + i;
                    var columnIndex = startColumnIndex + j;
                    worksheet.Cells[rowIndex, columnIndex].SetValue(cellValue == null ? "" : cellValue.ToString());
                    worksheet.Cells[rowIndex, columnIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        /// Divides by 0.75 because one point is four thirds of a pixel at 96 DPI. For example, 15
        /// gives 20, and 20.75 gives about 27.67.
        /// </summary>
        private double PointToPixelConverter(double point)
        {
            return point / 0.75;
        }
        #endregion

        /// <summary>
        /// Cleans up and drops the row collection, then clears the cached commands so they and
        /// their delegates are released. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_daughterCraftSummaryList != null)
            {
                _daughterCraftSummaryList.Cleanup();
                _daughterCraftSummaryList = null;
            }

            _navigateToCraftMovementStartViewCommand = null;
            _goToWorkBasketCommand = null;
            _goToDefectsCommand = null;
            _goToCertificatesCommand = null;
            _goToInspectionManagerCommand = null;
            _refreshCommand = null;

            base.Cleanup();
        }
    }
}
