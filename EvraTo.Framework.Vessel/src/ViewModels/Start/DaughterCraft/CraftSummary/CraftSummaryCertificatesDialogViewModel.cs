/*
 * Loads the certificates of one vessel into a dialog, lets the user switch between all, overdue
 * and in-range views, and exports the grid shown to an Excel file. RefreshAsync reads the vessel
 * id and the starting filter from a VesselListParameter, then loads the vessel header and the
 * certificate list side by side. The loaded list is copied into _certificatesForFilter, which
 * stays fixed while the three filter methods refill the bound Certificates collection from it and
 * flip the selection flags. Export switches the thread culture to the grid's language, builds a
 * workbook row by row from the grid's bound columns and items, saves it through a file dialog and
 * then puts the culture back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using DialogResult = System.Windows.Forms.DialogResult;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;

namespace EvraTo.Framework.Vessel.ViewModels.Start.DaughterCraft.CraftSummary
{
    /// <summary>
    /// View model of the certificates dialog. Certificates is the list the view binds to, and each
    /// refresh or filter switch replaces or refills it.
    /// </summary>
    public class CraftSummaryCertificatesDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Vessel Id
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Certificates for filter
        /// </summary>
        private SpecialisedObservableCollection<CertificateDetailResponseViewModel> _certificatesForFilter = null;

        /// <summary>
        /// Culture to Restore
        /// </summary>
        private System.Globalization.CultureInfo _cultureToRestore = null;

        #endregion

        #region Properties

        /// <summary>
        /// Vessel header ViewModel
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Filled by GetVesselHeaderDetail alongside the certificate load. Its VesselDetail name
        /// becomes the second title line of the export, and a fixed text stands in while it is
        /// still null.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Gets or sets the certificates.
        /// </summary>
        /// <value>
        /// The certificates.
        /// </value>
        private SpecialisedObservableCollection<CertificateDetailResponseViewModel> _certificates;
        /// <summary>
        /// Holds only the view currently shown. The three filter methods clear and refill this same
        /// instance from _certificatesForFilter, while a refresh replaces it with a new collection.
        /// Its count at export time is printed in the sheet title.
        /// </summary>
        public SpecialisedObservableCollection<CertificateDetailResponseViewModel> Certificates
        {
            get { return _certificates; }
            set { Set(() => Certificates, ref _certificates, value); }
        }

        /// <summary>
        /// Is All Certificate filter selected or not
        /// </summary>
        private bool _isAllCertificateFilterSelected;
        /// <summary>
        /// The filter methods set the three selection flags as a group, so exactly one is true
        /// after any of them runs. RefreshAsync also seeds the overdue flag before loading, and
        /// that value picks the starting filter.
        /// </summary>
        public bool IsAllCertificateFilterSelected
        {
            get { return _isAllCertificateFilterSelected; }
            set { Set(() => IsAllCertificateFilterSelected, ref _isAllCertificateFilterSelected, value); }
        }

        /// <summary>
        /// All Certificate count
        /// </summary>
        private int _allCertificateCount;
        /// <summary>
        /// The three counts are computed once per successful load from the full list, not from the
        /// filtered view, so they stay the same while the user switches filters.
        /// </summary>
        public int AllCertificateCount
        {
            get { return _allCertificateCount; }
            set { Set(() => AllCertificateCount, ref _allCertificateCount, value); }
        }

        /// <summary>
        /// Is Overdue Certificate filter selected or not
        /// </summary>
        private bool _isOverdueCertificateFilterSelected;
        public bool IsOverdueCertificateFilterSelected
        {
            get { return _isOverdueCertificateFilterSelected; }
            set { Set(() => IsOverdueCertificateFilterSelected, ref _isOverdueCertificateFilterSelected, value); }
        }

        /// <summary>
        /// Overdue Certificate count
        /// </summary>
        private int _overdueCertificateCount;
        public int OverdueCertificateCount
        {
            get { return _overdueCertificateCount; }
            set { Set(() => OverdueCertificateCount, ref _overdueCertificateCount, value); }
        }

        /// <summary>
        /// Is In-Range Certificate filter selected or not
        /// </summary>
        private bool _isInRangeCertificateFilterSelected;
        public bool IsInRangeCertificateFilterSelected
        {
            get { return _isInRangeCertificateFilterSelected; }
            set { Set(() => IsInRangeCertificateFilterSelected, ref _isInRangeCertificateFilterSelected, value); }
        }

        /// <summary>
        /// In-Range Certificate count
        /// </summary>
        private int _inRangeCertificateCount;
        public int InRangeCertificateCount
        {
            get { return _inRangeCertificateCount; }
            set { Set(() => InRangeCertificateCount, ref _inRangeCertificateCount, value); }
        }

        /// <summary>
        /// Header
        /// </summary>
        private string _header;
        /// <summary>
        /// Used as the text of the first title row in the exported sheet.
        /// </summary>
        public string Header
        {
            get { return _header; }
            set { Set(() => Header, ref _header, value); }
        }

        #endregion

        #region Commands

        /// <summary>
        /// All Certificate Filter Command
        /// </summary>
        private RelayCommand _allCertificateFilterCommand;
        public RelayCommand AllCertificateFilterCommand
        {
            get
            {
                // Each command is built on first access and cached. Cleanup drops the filter
                // commands, so a later access builds new ones.
                return _allCertificateFilterCommand ?? (_allCertificateFilterCommand = new RelayCommand(AllCertificateFilter));
            }
        }

        /// <summary>
        /// Overdue Certificate Filter Command
        /// </summary>
        private RelayCommand _overdueCertificateFilterCommand;
        public RelayCommand OverdueCertificateFilterCommand
        {
            get
            {
                return _overdueCertificateFilterCommand ?? (_overdueCertificateFilterCommand = new RelayCommand(OverdueCertificateFilter));
            }
        }

        /// <summary>
        /// In-Range Certificate Filter Command
        /// </summary>

        private RelayCommand _inRangeCertificateFilterCommand;
        public RelayCommand InRangeCertificateFilterCommand
        {
            get
            {
                return _inRangeCertificateFilterCommand ?? (_inRangeCertificateFilterCommand = new RelayCommand(InRangeCertificateFilter));
            }
        }

        /// <summary>
        /// Export To Excel Command
        /// </summary>
        private RelayCommand<VGridView> _exportToExcelCommand;
        /// <summary>
        /// The grid to export arrives as the command parameter. The export therefore reflects that
        /// grid's columns and items rather than this view model's lists.
        /// </summary>
        public RelayCommand<VGridView> ExportToExcelCommand
        {
            get
            {
                return _exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand<VGridView>(ExportToExcel));
            }
        }

        #endregion

        #region Constructor

        public CraftSummaryCertificatesDialogViewModel() : base("Certificates", "Certificates")
        {
        }

        #endregion

        #region Base Implementation

        /// <summary>
        /// Refresh
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public async override Task RefreshAsync(object parameter)
        {
            // Any other parameter type leaves the dialog unchanged.
            if (parameter != null && parameter is VesselListParameter)
            {
                var param = parameter as VesselListParameter;
                _vesselId = param.VesselId;
                // Must be set before the load starts, because GetCertificateListByVessel reads
                // this flag to choose the overdue or in-range filter once data arrives.
                IsOverdueCertificateFilterSelected = param.IsOverdue;
                // The current token is released and a fresh one taken on every refresh. Only the
                // certificate load receives it; the header load runs without one.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                // Both loads run concurrently and the method completes when both do. A failure in
                // either surfaces from this await.
                await Task.WhenAll(GetVesselHeaderDetail(), GetCertificateListByVessel(token));
            }
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Backing fields are cleared directly rather than through the properties, so no change
            // notifications are raised during teardown. base.Cleanup runs last, after the children
            // are cleaned.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_certificates != null)
            {
                _certificates.Cleanup();
                _certificates = null;
            }
            if (_certificatesForFilter != null)
            {
                _certificatesForFilter.Cleanup();
                _certificatesForFilter = null;
            }
            _allCertificateFilterCommand = null;
            _inRangeCertificateFilterCommand = null;
            _overdueCertificateFilterCommand = null;
            base.Cleanup();
        }

        #endregion


        #region Get Data

        /// <summary>
        /// Get Vessel Header Detail
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            // The header view model is created once and reused across refreshes; only its vessel
            // id changes.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            // AddIsBusy and RemoveIsBusy are paired through finally, so the pairing holds even
            // when the refresh throws.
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
        /// Get Certificate List By Vessel Id
        /// </summary>
        private async Task GetCertificateListByVessel(CancellationToken token)
        {
            // The old collection is cleaned up before the new request, so an earlier vessel's rows
            // do not stay bound while it runs.
            if (Certificates != null)
            {
                Certificates.Cleanup();
                Certificates = null;
            }
            List<CertificateDetailResponse> response = null;
            AddIsBusy();
            try
            {
                // With a blank vessel id no request is made, response stays null and the dialog
                // ends with an empty list.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // Cancellation through the token is swallowed below, which leaves response
                    // null. Any other exception passes out after the busy marker is removed.
                    response = await this.VMService.DataService.SSCertificateManagerAPI.GetCertificateListByVessel(_vesselId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // The else branch runs when the response is null, was cancelled or is empty.
            if (response != null && response.Any())
            {
                // Certificates that are neither overdue nor in range are dropped here, so the all
                // view holds only those two kinds. For example, five returned rows with two
                // overdue, two in range and one neither give four kept rows.
                Certificates = new SpecialisedObservableCollection<CertificateDetailResponseViewModel>(NavigationContext, response.Select(x => new CertificateDetailResponseViewModel(x, NavigationContext)).Where(x => x.IsOverdueCertificate || x.IsInRangeCertificate).ToList());
                // Order matters here. The master copy must be taken from the freshly built
                // Certificates before the counts are computed and before a filter clears
                // Certificates.
                AddAllCertificatesForFilter();
                SetFilterCounts();

                // Continuing the example, an overdue start shows the two overdue rows; otherwise
                // the two in-range rows are shown. Either way the first shown row is selected.
                if (IsOverdueCertificateFilterSelected)
                {
                    OverdueCertificateFilter();
                }
                else
                {
                    InRangeCertificateFilter();
                }
            }
            else
            {
                // An empty collection is bound so the view never sees null after a load. The
                // filter list and the counts are not touched on this path.
                Certificates = new SpecialisedObservableCollection<CertificateDetailResponseViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Add all certificates
        /// </summary>
        private void AddAllCertificatesForFilter()
        {
            // Builds a separate collection holding the same item objects as Certificates, so
            // clearing Certificates in a filter does not lose the rows.
            _certificatesForFilter = new SpecialisedObservableCollection<CertificateDetailResponseViewModel>(NavigationContext);

            if (Certificates != null && Certificates.Any())
            {
                foreach (CertificateDetailResponseViewModel cert in Certificates)
                {
                    _certificatesForFilter.Add(cert);
                }
            }
        }

        #endregion

        #region Certificates Filter

        /// <summary>
        /// Sets the filter counts.
        /// </summary>
        private void SetFilterCounts()
        {
            // Counts are written only when the master list has items. With the example above, All
            // is 4 and Overdue and InRange are 2 each, assuming no certificate is flagged as both.
            if (_certificatesForFilter != null && _certificatesForFilter.Any())
            {
                AllCertificateCount = _certificatesForFilter.Count();
                OverdueCertificateCount = _certificatesForFilter.Where(x => x.IsOverdueCertificate).Count();
                InRangeCertificateCount = _certificatesForFilter.Where(x => x.IsInRangeCertificate).Count();
            }
        }

        /// <summary>
        /// All Certificate Filter
        /// </summary>
        private void AllCertificateFilter()
        {
            // Shows every kept certificate again. Unlike the other two filters, it leaves the
            // selected item as it was.
            IsAllCertificateFilterSelected = true;
            IsOverdueCertificateFilterSelected = false;
            IsInRangeCertificateFilterSelected = false;

            // When the master list is empty, only the flags change and Certificates is left
            // untouched.
            if (_certificatesForFilter != null && _certificatesForFilter.Any())
            {
                // Clear and AddRange reuse the bound instance, so the view stays bound to the same
                // collection.
                Certificates.Clear();
                Certificates.AddRange(_certificatesForFilter);
            }
        }

        /// <summary>
        /// Overdue Certificate Filter
        /// </summary>
        private void OverdueCertificateFilter()
        {
            IsAllCertificateFilterSelected = false;
            IsOverdueCertificateFilterSelected = true;
            IsInRangeCertificateFilterSelected = false;

            if (_certificatesForFilter != null && _certificatesForFilter.Any())
            {
                Certificates.Clear();
                Certificates.AddRange(_certificatesForFilter.Where(x => x.IsOverdueCertificate));
                // Selects the first overdue certificate, or null when none are overdue.
                Certificates.SelectedItem = Certificates.FirstOrDefault();
            }
        }

        /// <summary>
        /// In-Range Certificate Filter
        /// </summary>
        private void InRangeCertificateFilter()
        {
            IsAllCertificateFilterSelected = false;
            IsOverdueCertificateFilterSelected = false;
            IsInRangeCertificateFilterSelected = true;

            if (_certificatesForFilter != null && _certificatesForFilter.Any())
            {
                Certificates.Clear();
                Certificates.AddRange(_certificatesForFilter.Where(x => x.IsInRangeCertificate));
                // Works like the overdue filter but keys on IsInRangeCertificate. An empty result
                // leaves the selection null.
                Certificates.SelectedItem = Certificates.FirstOrDefault();
            }
        }

        #endregion

        #region Excel Export

        /// <summary>
        /// Excel Export Command of a particular grid
        /// </summary>
        /// <param name="dataGrid"></param>
        private void ExportToExcel(VGridView dataGrid)
        {
            // The culture is switched before anything is formatted. This way the date in the file
            // name and the ToString cell values follow the grid's language.
            SetCulture(dataGrid);
            Telerik.Windows.Documents.Spreadsheet.FormatProviders.IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            SaveFileDialog sfd = new SaveFileDialog();
            // The current culture's short date pattern may contain slashes or backslashes, which
            // file names cannot hold, so both become dashes. Hour, minute and second are appended
            // without padding, so 9:05:03 gives 9-5-3.
            sfd.FileName = string.Format("Daughter Craft_Certificates_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            // The null argument formats as empty text, so the filter label reads " Excel Files".
            // Its pattern uses the first extension that XlsxFormatProvider reports, such as
            // *.xlsx.
            sfd.Filter = string.Format("{0} Excel Files|*{1}", null, formatProvider.SupportedExtensions.First());

            // Any result other than Cancel saves the file. The stream from OpenFile is disposed by
            // the using block once the workbook is written.
            if (sfd.ShowDialog() != DialogResult.Cancel)
            {
                using (Stream output = sfd.OpenFile())
                {
                    // The workbook is built only after the user picks a file, from the grid's
                    // state at that moment.
                    Workbook workbook = CreateWorkbook(dataGrid);
                    formatProvider.Export(workbook, output);
                }
            }
            else
            {
                // Clearing the name here is what makes the success alert and file opening below
                // skip a cancelled save.
                sfd.FileName = string.Empty;
            }
            // Runs on both the save and the cancel path, after the workbook has been built.
            RestoreCulture(dataGrid);

            if (sfd != null && !string.IsNullOrEmpty(sfd.FileName))
            {
                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Data exported succesfully");
                // Starts the saved file through the shell, which opens it in the program
                // registered for its extension.
                Process.Start(sfd.FileName);
            }
        }

        /// <summary>
        /// Sets the culture.
        /// </summary>
        /// <param name="dataGrid">The data grid.</param>
        private void SetCulture(VGridView dataGrid)
        {
            // Nothing changes unless the grid is set to respect its localization language.
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                System.Globalization.CultureInfo cultureToSet = dataGrid.Language.GetSpecificCulture();
                // Names are compared case-insensitively. When they already match,
                // _cultureToRestore stays null and RestoreCulture does nothing.
                if (!string.Equals(System.Threading.Thread.CurrentThread.CurrentCulture.Name, cultureToSet.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = System.Threading.Thread.CurrentThread.CurrentCulture;
                    System.Threading.Thread.CurrentThread.CurrentCulture = cultureToSet;
                }
            }
        }

        /// <summary>
        /// Restores the culture.
        /// </summary>
        /// <param name="dataGrid">The data grid.</param>
        private void RestoreCulture(VGridView dataGrid)
        {
            // Only a culture captured by SetCulture is put back. The field is then cleared, so a
            // second call does nothing.
            if (_cultureToRestore != null)
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }

        /// <summary>
        /// Create Excel Work Book
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        private Workbook CreateWorkbook(VGridView grid)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();
            // Undo history is turned off, so the many cell edits below are not recorded.
            workbook.History.IsEnabled = false;
            // Only bound columns are exported, ordered by DisplayIndex so the sheet columns follow
            // the order the user sees.
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();

            //Add Image Header
            worksheet = SpreadsheetHelper.AddImageHeader(worksheet, columns.Count);

            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);

            //Format columns
            worksheet = SpreadsheetHelper.SetFormatForColumn(worksheet, columns);

            //Add Header
            int startRowIndex = 4;
            SetHeader(worksheet);
            // Rows 4 and 5 hold the titles and row 6 is a spacer. Row 7 holds the column groups,
            // row 8 the column headers, and data starts at row 9. Without column headers, data
            // starts at row 7 instead.
            startRowIndex = 7;

            if (grid.ShowColumnHeaders)
            {
                // Group headers start at column 1, one column to the right of the header and data
                // rows, which start at column 0.
                AddGroupHeaderRow(workbook, worksheet, startRowIndex, 1, GetGroupHeaderDetails(grid, columns));
                startRowIndex = 8;
                AddHeaderRow(workbook, worksheet, startRowIndex, columns);
                startRowIndex = 9;
            }

            // Rows come from grid.Items, the grid's own item list, not from Certificates.
            AddDataRows(workbook, worksheet, startRowIndex, 0, grid.Items, columns);
            return workbook;
        }

        /// <summary>
        /// Set Header
        /// </summary>
        /// <param name="worksheet"></param>
        private void SetHeader(Worksheet worksheet)
        {
            // Heights are given in points and converted to pixels. For example, 20.75 points
            // becomes about 27.67 pixels and 15 becomes 20.
            worksheet.Rows[4].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[5].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[6].SetHeight(new RowHeight(PointToPixelConverter(15), true));
            worksheet.Rows[7].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[8].SetHeight(new RowHeight(PointToPixelConverter(35.5), true));

            //Craft Name
            worksheet.Cells[4, 0, 4, 2].Merge();
            // Columns 0 to 2 of row 4 are merged into one title cell that holds Header, bold at 13
            // points.
            worksheet.Cells[4, 0, 4, 2].SetIsBold(true);
            worksheet.Cells[4, 0, 4, 2].SetFontSize(PointToPixelConverter(13));
            worksheet.Cells[4, 0, 4, 2].SetValue(_header);
            worksheet.Cells[4, 0, 4, 2].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[4, 0, 4, 2].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            //Module Name
            worksheet.Cells[5, 0, 5, 2].Merge();
            worksheet.Cells[5, 0, 5, 2].SetIsBold(true);
            worksheet.Cells[5, 0, 5, 2].SetFontSize(PointToPixelConverter(13));
            // With header details loaded, this reads like "Name : Certificates (3)" when three
            // rows are shown. Otherwise "Daughter Craft" takes the place of the vessel name. The
            // count is that of the filtered view at export time.
            worksheet.Cells[5, 0, 5, 2].SetValue((VesselHeaderDetail != null) && (VesselHeaderDetail.VesselDetail != null) ?
                                                VesselHeaderDetail.VesselDetail.Name + " : Certificates (" + System.Convert.ToString(Certificates != null ? Certificates.Count() : 0) + ")" :
                                                 "Daughter Craft : Certificates (" + System.Convert.ToString(Certificates != null ? Certificates.Count() : 0) + ")");
            worksheet.Cells[5, 0, 5, 2].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[5, 0, 5, 2].SetHorizontalAlignment(RadHorizontalAlignment.Left);
        }

        /// <summary>
        /// Add the group header
        /// </summary>
        /// <param name="workbook"></param>
        /// <param name="worksheet"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="startColumnIndex"></param>
        /// <param name="groups"></param>
        private void AddGroupHeaderRow(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, Dictionary<string, Tuple<string, int>> groups)
        {
            // A null or empty group map writes nothing, not even the row height.
            // GetGroupHeaderDetails returns null when the grid has no column groups.
            if (groups != null && groups.Count > 0)
            {
                worksheet.Rows[startRowIndex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));

                CellIndex startCellIndex, endCellIndex;
                CellStyle gridHeadetRowStyle;
                // The named style is created on first use and looked up otherwise, so AddHeaderRow
                // can share it. The helper then reapplies the standard header look.
                if (!workbook.Styles.Contains("GridHeaderRowStyle"))
                {
                    gridHeadetRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
                }
                else
                {
                    gridHeadetRowStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
                }
                gridHeadetRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(gridHeadetRowStyle);
                // A thin black border on both sides of each cell separates neighbouring merged
                // group cells.
                CellBorder centerBorder = new CellBorder(CellBorderStyle.Thin, new ThemableColor(System.Windows.Media.Color.FromArgb(255, 000, 000, 000)));
                gridHeadetRowStyle.LeftBorder = centerBorder;
                gridHeadetRowStyle.RightBorder = centerBorder;

                foreach (var grp in groups)
                {
                    startCellIndex = new CellIndex(startRowIndex, startColumnIndex);
                    // The end column is written back into startColumnIndex, and the increment
                    // below moves one past it. For example, starting at column 1 with spans 2 and
                    // 3, the first group covers columns 1 to 2 and the second covers 3 to 5.
                    endCellIndex = new CellIndex(startRowIndex, startColumnIndex = startColumnIndex + (grp.Value.Item2 - 1)); //range selection within the specific row
                    worksheet.Cells[startCellIndex, endCellIndex].SetValue(grp.Value.Item1);
                    worksheet.Cells[startCellIndex, endCellIndex].SetStyleName("GridHeaderRowStyle");
                    worksheet.Cells[startCellIndex, endCellIndex].SetFontSize(PointToPixelConverter(11));
                    worksheet.Cells[startCellIndex, endCellIndex].Merge();
                    startColumnIndex++;
                }
            }
        }

        /// <summary>
        /// Get the group header details to set to Excel
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="columns"></param>
        /// <returns></returns>
        private Dictionary<string, Tuple<string, int>> GetGroupHeaderDetails(VGridView grid, IList<GridViewBoundColumnBase> columns)
        {
            Dictionary<string, Tuple<string, int>> groupHeaderItems = null; //key is group name, item-1 is group header value, item-2 is column span

            if (grid.ColumnGroups != null && grid.ColumnGroups.Count > 0)
            {
                // Maps each column group's name to its header object for the lookup below.
                var headerByGroupName = grid.ColumnGroups.ToDictionary(obj => obj.Name, obj => obj.Header);

                // Columns with a blank group name are left out. Each remaining group yields its
                // header text and the number of its columns, so three columns in one group give a
                // span of 3.
                groupHeaderItems = columns.GroupBy(obj => obj.ColumnGroupName).
                                            Where(obj => !string.IsNullOrWhiteSpace(obj.Key)).
                                            ToDictionary(obj => obj.Key,
                                                        obj => new Tuple<string, int>(headerByGroupName[obj.Key].ToString(), obj.ToList().Count));
            }
            // Stays null when the grid has no column groups.
            return groupHeaderItems;
        }

        /// <summary>
        /// Add header row
        /// </summary>
        /// <param name="worksheet"></param>
        /// <param name="rowindex"></param>
        /// <param name="columns"></param>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int rowindex, IList<GridViewBoundColumnBase> columns)
        {
            int startColumnIndex = 0;
            worksheet.Rows[rowindex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));

            CellStyle gridHeadetRowStyle;
            if (!workbook.Styles.Contains("GridHeaderRowStyle"))
            {
                gridHeadetRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            }
            else
            {
                gridHeadetRowStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
            }
            gridHeadetRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(gridHeadetRowStyle);

            for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
            {
                // A header given as a TextBlock contributes its Text; any other header is turned
                // into text with ToString.
                if (columns[columnIndex].Header is TextBlock)
                {
                    worksheet.Cells[rowindex, startColumnIndex + columnIndex].SetValue(((TextBlock)columns[columnIndex].Header).Text);
                }
                else
                {
                    worksheet.Cells[rowindex, startColumnIndex + columnIndex].SetValue(columns[columnIndex].Header.ToString());
                }
                worksheet.Cells[rowindex, startColumnIndex + columnIndex].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Add data rows
        /// </summary>
        /// <param name="workbook"></param>
        /// <param name="worksheet"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="startColumnIndex"></param>
        /// <param name="items"></param>
        /// <param name="columns"></param>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, System.Collections.IList items, IList<GridViewBoundColumnBase> columns)
        {
            // Each export builds a new workbook, so the data style is added fresh every time
            // without a lookup.
            CellStyle gridDataRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            gridDataRowStyle = SpreadsheetHelper.SetGridDataRowStyle(gridDataRowStyle);

            for (int rowIndex = 0; rowIndex < items.Count; rowIndex++)
            {
                // The first data row is 40 points tall and the rest are 20, which convert to about
                // 53.33 and 26.67 pixels.
                if (rowIndex == 0)
                {
                    worksheet.Rows[startRowIndex + rowIndex].SetHeight(new RowHeight(PointToPixelConverter(40), true));
                }
                else
                {
                    worksheet.Rows[startRowIndex + rowIndex].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                }
                for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
                {
                    // Each cell takes the column's value for the item and is written as text, with
                    // a null value becoming an empty string. With no items, the loop writes
                    // nothing.
                    object cellValue = columns[columnIndex].GetValueForItem(items[rowIndex]);
                    int index1 = startRowIndex + rowIndex;
                    int index2 = startColumnIndex + columnIndex;
                    worksheet.Cells[index1, index2].SetValue(cellValue != null ? cellValue.ToString() : string.Empty);
                    worksheet.Cells[index1, index2].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        /// Converts the specified point.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns>Return the value</returns>
        private double PointToPixelConverter(double point)
        {
            // Divides by 0.75 because a pixel at 96 DPI is 0.75 points. So 15 points gives 20
            // pixels and 30.75 gives 41.
            double pixel = point / 0.75;
            return pixel;
        }

        #endregion
    }
}
