/*
 * Loads inspection overview planning rows for one vessel from the vessel service API into a
 * collection of row view models, and exports a RadGridView that displays them to an Excel workbook
 * the user picks through a save dialog. The constructor stores the request and vessel id and then
 * refreshes; the token-based Refresh wraps each response in a view model, selects the first row
 * and re-raises command state. An export first fetches the vessel header detail, then switches the
 * thread culture to the grid's language, builds and writes the workbook, and restores the culture
 * in a finally block. The sheet holds a vessel header block in rows 4 to 8, the column header row
 * at row 10 and the data rows below it.
 */
namespace EvraTo.Framework.Inspection.ViewModel.Data
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;
    using Telerik.Windows.Data;
    using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
    using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
    using Telerik.Windows.Documents.Spreadsheet.Model;
    using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
    using EvraTo.Contracts.Custom.Inspections;
    using EvraTo.Framework.Common.Module.ViewModel.Marine;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource.Helpers;

    /// <summary>
    /// Row view models are held by the base collection; the fields below keep the planning request,
    /// a cached vessel header view model and the culture to put back after an export.
    /// </summary>
    public class DashboardPlanningDetailCollection : BaseEntityCollection<InspectionOverviewPlanningResponseViewModel>
    {
        /// <summary>
        /// The _request.
        /// </summary>
        private InspectionOverviewPlanningRequest _request;

        /// <summary>
        /// The _vessel header.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        /// <summary>
        /// Gets or sets the vessel id.
        /// </summary>
        /// <value>The vessel id.</value>
        public string VesselId
        {
            get { return this._vesselId; }

            // MvvmLight's Set stores the value and raises a property change only when the value
            // actually differs.
            set { this.Set(() => this.VesselId, ref this._vesselId, value); }
        }

        public RelayCommand<RadGridView> ExportToExcelCommand
        {
            get
            {
                // The command is built on first access and then cached, so the view and
                // RaiseCommandChanges share one instance; CanExportToExcel decides whether it can
                // run.
                return this._exportToExcelCommand
                       ?? (this._exportToExcelCommand = new RelayCommand<RadGridView>(this.ExportToExcel, this.CanExportToExcel));
            }
        }

        /// <summary>
        /// Non-null only between a SetCulture call that really changed the thread culture and the
        /// matching RestoreCulture; null means there is nothing to put back.
        /// </summary>
        private CultureInfo cultureToRestore;

        /// <summary>
        /// The _vessel name.
        /// </summary>
        private string _vesselName;

        /// <summary>
		/// The _vessel id.
		/// </summary>
		private string _vesselId;

        /// <summary>
        /// The export to excel command.
        /// </summary>
        private RelayCommand<RadGridView> _exportToExcelCommand;
      
        public DashboardPlanningDetailCollection(INavigationContext context, InspectionOverviewPlanningRequest req, string vesselId)
            : base(context)
        {
            // The request must be stored before Refresh runs, because the token overload reads it
            // for the API call.
            this._request = req;
            // VesselId is set before loading, so the export command's CanExecute sees it from the
            // start.
            this.VesselId = vesselId;
            this.Refresh();
        }

        protected override async Task Refresh(CancellationToken token)
        {
            // Stays null when the call is cancelled, and that skips the population step below.
            List<InspectionOverviewPlanningResponse> response = null;
            // The busy count is decremented in finally, so it stays balanced whether the call
            // succeeds, is cancelled or throws; exceptions other than cancellation still leave the
            // method.
            this.AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselServiceCoreAPI.GetInspectionOverviewPlanningDetail(this._request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // A null or empty result leaves the collection as it is: no rows are added and
            // commands are not re-raised.
            if (response != null && response.Any())
            {
                var data = response.Select(x => new InspectionOverviewPlanningResponseViewModel(x, this.NavigationContext)).ToList();
                // For example, a response of three rows yields three view models, and the first of
                // them becomes SelectedItem.
                this.SelectedItem = data.FirstOrDefault();
                this.AddRange(new List<InspectionOverviewPlanningResponseViewModel>(data));
                // Lets bound controls re-query CanExecute of the export command and of the base
                // collection's commands.
                this.RaiseCommandChanges();
            }
        }

        /// <summary>
        /// The raise command changes.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            // The getter creates the command on first access, so this check also instantiates it
            // when needed.
            if (this.ExportToExcelCommand != null)
            {
                this.ExportToExcelCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        private void GetDummyCollection()
        {
            this.Add(new InspectionOverviewPlanningResponseViewModel(
                                                                     new InspectionOverviewPlanningResponse
                                                                     {
                                                                         InspectionType = "Port State Control",
                                                                         OccuredDate = new DateTime(2020, 7, 1),
                                                                         NextDueDate = new DateTime(2020, 8, 1),
                                                                         FromLocation = "Atlantic",
                                                                         ToLocation = "Pasific",
                                                                         CompanyName = "Act company services",
                                                                         DefaultInterval = 1
                                                                     },
                                                                     this.NavigationContext,
                                                                     false));

            this.Add(new InspectionOverviewPlanningResponseViewModel(
                                                                     new InspectionOverviewPlanningResponse
                                                                     {
                                                                         InspectionType = "Port State Control",
                                                                         OccuredDate = new DateTime(2020, 7, 1),
                                                                         NextDueDate = new DateTime(2020, 8, 1),
                                                                         FromLocation = "Atlantic",
                                                                         ToLocation = "Pasific",
                                                                         CompanyName = "Act company services",
                                                                         DefaultInterval = 1
                                                                     },
                                                                     this.NavigationContext,
                                                                     false));
        }

        private bool CanExportToExcel(RadGridView dataGrid)
        {
            // A missing grid or a blank or whitespace VesselId disables export, since the vessel
            // header lookup in GetVesselHeaderDetail is keyed on VesselId.
            return dataGrid != null && !string.IsNullOrWhiteSpace(this.VesselId);
        }

        private async void ExportToExcel(RadGridView dataGrid)
        {
            // Awaited first so that the vessel detail is already loaded when SetHeaderDetail reads
            // it during workbook construction.
            await this.GetVesselHeaderDetail();
            // Switched before CreateWorkbook because AddDataRows converts values with ToString,
            // which formats dates and numbers with the thread's current culture.
            this.SetCulture(dataGrid);
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            SaveFileDialog dialog = new SaveFileDialog();
            // The file name uses the short date of the current culture, and hours, minutes and
            // seconds are separated by dashes. A '/' or '\' in the short date becomes '-'.
            dialog.FileName = $"Inspection_Manager_Planning_Details_{DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")} {DateTime.Now.Hour}-{DateTime.Now.Minute}-{DateTime.Now.Second}";
            // The null argument formats as empty text, so the filter reads " Excel Files|*"
            // followed by the provider's first supported extension.
            dialog.Filter = string.Format("{0} Excel Files|*{1}", null, formatProvider.SupportedExtensions.First());
            try
            {
                // Any result other than Cancel goes on to write; OpenFile creates or truncates the
                // chosen file, and the using block closes it after Export.
                if (dialog.ShowDialog() != DialogResult.Cancel)
                {
                    using (Stream stream = dialog.OpenFile())
                    {
                        // The workbook is built only after a file is chosen, so a cancelled dialog
                        // costs no sheet construction.
                        Workbook workbook = this.CreateWorkbook(dataGrid);
                        formatProvider.Export(workbook, stream);
                    }
                }
                else
                {
                    // Clearing the name makes the success alert and the file launch below skip a
                    // cancelled save.
                    dialog.FileName = string.Empty;
                }
            }
            finally
            {
                // The culture is restored on the save and the cancel paths, and also when the
                // export throws.
                this.RestoreCulture(dataGrid);
            }
            // A non-empty FileName at this point means the save path finished, because an
            // exception during the export leaves the method before this check.
            if (dialog != null && !string.IsNullOrEmpty(dialog.FileName))
            {
                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Data exported succesfully");
                // Starting a process with a file path opens the file in the application associated
                // with its extension.
                Process.Start(dialog.FileName);
            }
        }

        private async Task GetVesselHeaderDetail()
        {
            // One header view model is created lazily with this collection's ID and reused across
            // exports.
            if (this._vesselHeaderDetail == null)
            {
                this._vesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);
            }

            // VesselId is reassigned on every call, so a changed vessel is picked up before
            // RefreshDetail.
            this._vesselHeaderDetail.VesselId = this.VesselId;
            this.AddIsBusy();
            await this._vesselHeaderDetail.RefreshDetail();
            if (this._vesselHeaderDetail != null && this._vesselHeaderDetail.VesselDetail != null)
            {
                // _vesselName changes only when detail came back; otherwise it keeps its earlier
                // value.
                this._vesselName = this._vesselHeaderDetail.VesselDetail.Name;
            }

            this.RemoveIsBusy();
        }

        /// <summary>
        /// Sets the culture of the currently executing thread based on the selected language in grid.
        /// </summary>
        private void SetCulture(RadGridView dataGrid)
        {
            // When the grid does not respect its localization language, the thread culture is left
            // alone and cultureToRestore stays null.
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo newCulture = dataGrid.Language.GetSpecificCulture();
                // Culture names are compared case-insensitively; a thread that is already on the
                // grid's culture skips the swap, so RestoreCulture then finds nothing to do.
                bool shouldUpdateLocale = !string.Equals(Thread.CurrentThread.CurrentCulture.Name, newCulture.Name, StringComparison.OrdinalIgnoreCase);
                if (shouldUpdateLocale)
                {
                    // The previous culture is saved only when a swap actually happens.
                    this.cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = newCulture;
                }
            }
        }

        /// <summary>
        /// Restores the original culture of the thread.
        /// </summary>
        private void RestoreCulture(RadGridView dataGrid)
        {
            if (this.cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = this.cultureToRestore;
                // Clearing the field makes a second RestoreCulture call do nothing and keeps the
                // next export from restoring an old culture.
                this.cultureToRestore = null;
            }
        }

        private Workbook CreateWorkbook(RadGridView grid)
        {
            var workbook = new Workbook();

            //// Style the header cells
            var headerStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            // Styles are registered under names that AddHeaderRow and AddDataRows later apply with
            // SetStyleName, so those names must match exactly.
            headerStyle = SpreadsheetHelper.SetGridHeaderRowStyle(headerStyle);

            //// Style the data cells
            var dataRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            dataRowStyle = SpreadsheetHelper.SetGridDataRowStyle(dataRowStyle);

            //// Style the wrapped data cells
            var wrapTextRowStyle = workbook.Styles.Add("GridWrapDataRowStyle", CellStyleCategory.Custom, true);
            wrapTextRowStyle = SpreadsheetHelper.SetGridDataRowStyle(wrapTextRowStyle);


            wrapTextRowStyle.BeginUpdate();//Block style changes.
            wrapTextRowStyle.IsWrapped = true;
            wrapTextRowStyle.HorizontalAlignment = RadHorizontalAlignment.Left;
            var fontFamily = new ThemableFontFamily(new System.Windows.Media.FontFamily("Arial"));//Same as UI
            wrapTextRowStyle.FontFamily = fontFamily;
            wrapTextRowStyle.EndUpdate();//Enable style changes notification and fire one event for all above stying changes. 

            var worksheet = workbook.Worksheets.Add();
            worksheet.Name = "Inspection Manager Planning";
            // Disabling history stops the workbook from recording each of the cell edits below as
            // an undoable step.
            workbook.History.IsEnabled = false;

            // Only bound columns are exported, ordered by DisplayIndex, so the sheet follows the
            // on-screen order even after the user reorders columns.
            var columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            worksheet = SpreadsheetHelper.AddImageHeader(worksheet, columns.Count);
            // The group descriptor count is passed along because header and data cells are shifted
            // right by one column per grouping level.
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);
            worksheet = SpreadsheetHelper.SetFormatForColumn(worksheet, columns);

            int startRowIndex = 0;
            int startColumnIndex = 0;

            // When headers are shown, startRowIndex becomes 1, which AddDataRows adds to its base
            // row of 10; with two items the data then fill rows 11 and 12.
            if (grid.ShowColumnHeaders)
            {
                this.AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                startRowIndex += 1;
            }

            // startColumnIndex stays 0 here, and the vessel header block is written to columns 0
            // and 1.
            this.SetHeaderDetail(worksheet, startRowIndex, startColumnIndex, grid.Items, columns);
            this.AddDataRows(workbook, worksheet, startRowIndex, grid.GroupDescriptors.Count, grid.Items, columns);

            return workbook;
        }

        /// <summary>
    /// The add header row.
    /// </summary>
    /// <param name="workbook">
    /// The workbook.
    /// </param>
    /// <param name="worksheet">
    /// The worksheet.
    /// </param> 
    /// <param name="numberOfGroupDescriptors">
    /// The number of group descriptors.
    /// </param>
    /// <param name="columns">
    /// The columns.
    /// </param>
    private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            // Header cells are shifted right by one column per group descriptor, as the data cells
            // are.
            int startColumnIndex = numberOfGroupDescriptors;

            // The header row is fixed at sheet row 10, below the vessel header block; a height of
            // 30.75 points converts to 41 pixels.
            worksheet.Rows[10].SetHeight(new RowHeight(PointToPixelConverter(30.75), isCustom: true));

            for (int i = 0; i < columns.Count; i++)
            {

                if (columns[i].Header is TextBlock)
                {
                    worksheet.Cells[10, startColumnIndex + i].SetValue((columns[i].Header as TextBlock).Text);
                }
                else if (columns[i].Header is Grid)
                {
                    worksheet.Cells[10, startColumnIndex + i].SetValue("PORTAL LOGIN");    //in case of header is grid then add manual header
                }
                else
                {
                    // A null header writes an empty string; any other header object writes its
                    // ToString text.
                    worksheet.Cells[10, startColumnIndex + i].SetValue((columns[i].Header ?? String.Empty).ToString());
                }

                worksheet.Cells[10, startColumnIndex + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        private double PointToPixelConverter(double point)
        {
            // At 96 pixels and 72 points per inch, pixels equal points divided by 0.75; for
            // example 15 points gives 20 pixels and 20.75 points about 27.67.
            double pixel = (point / 0.75);
            return pixel;
        }

        /// <summary>
        /// The set header detail.
        /// </summary>
        /// <param name="worksheet">
        /// The worksheet.
        /// </param>
        /// <param name="startRowIndex">
        /// The start row index.
        /// </param>
        /// <param name="startColumnIndex">
        /// The start column index.
        /// </param>
        /// <param name="items">
        /// The items.
        /// </param>
        /// <param name="columns">
        /// The columns.
        /// </param>
        private void SetHeaderDetail(Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            // Rows 4 to 9 get fixed heights for the title, the four label rows and a 35.5-point
            // gap above header row 10.
            worksheet.Rows[4].SetHeight(new RowHeight(PointToPixelConverter(20.75), isCustom: true));
            worksheet.Rows[5].SetHeight(new RowHeight(PointToPixelConverter(20.75), isCustom: true));
            worksheet.Rows[6].SetHeight(new RowHeight(PointToPixelConverter(15), isCustom: true));
            worksheet.Rows[7].SetHeight(new RowHeight(PointToPixelConverter(15.75), isCustom: true));
            worksheet.Rows[8].SetHeight(new RowHeight(PointToPixelConverter(20.75), isCustom: true));
            worksheet.Rows[9].SetHeight(new RowHeight(PointToPixelConverter(35.50), isCustom: true));

            // Column 0 holds the labels; 96.36 points converts to about 128.5 pixels.
            worksheet.Columns[0].SetWidth(new ColumnWidth(PointToPixelConverter(96.36), isCustom: false));

            // The title is merged across columns 0 and 1 of row 4; font sizes go through the same
            // converter, so 16 points becomes about 21.33.
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 1)].Merge();
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 1)].SetIsBold(true);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 1)].SetFontSize(PointToPixelConverter(16));
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 1)].SetValue("Inspection Manager Planning Details");
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 1)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 1)].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 0)].Merge();
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 0)].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 0)].SetValue("Vessel Name");
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
           
            worksheet.Cells[new CellIndex(5, 1), new CellIndex(5, 1)].SetFontSize(PointToPixelConverter(9));
            // Each vessel value falls back to an empty string when the header view model or its
            // detail is missing, for example when the detail lookup returned nothing.
            worksheet.Cells[new CellIndex(5, 1), new CellIndex(5, 1)].SetValue(this._vesselHeaderDetail != null && this._vesselHeaderDetail.VesselDetail != null ? this._vesselHeaderDetail.VesselDetail.Name : "");
            worksheet.Cells[new CellIndex(5, 1), new CellIndex(5, 1)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(5, 1), new CellIndex(5, 1)].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            // Rows 6 to 8 repeat the same pattern: a bold label in column 0 and the matching
            // vessel detail value in column 1.
            worksheet.Cells[6, 0].SetIsBold(true);
            worksheet.Cells[6, 0].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[6, 0].SetValue("IMO Number");
            worksheet.Cells[6, 0].SetVerticalAlignment(RadVerticalAlignment.Top);
            worksheet.Cells[6, 0].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            worksheet.Cells[6, 1].SetIsBold(false);
            worksheet.Cells[6, 1].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[6, 1].SetValue(this._vesselHeaderDetail != null && this._vesselHeaderDetail.VesselDetail != null ? this._vesselHeaderDetail.VesselDetail.Imo : "");
            worksheet.Cells[6, 1].SetVerticalAlignment(RadVerticalAlignment.Top);
            worksheet.Cells[6, 1].SetHorizontalAlignment(RadHorizontalAlignment.Right);

            worksheet.Cells[7, 0].SetIsBold(true);
            worksheet.Cells[7, 0].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[7, 0].SetValue("Type");
            worksheet.Cells[7, 0].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[7, 0].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            worksheet.Cells[7, 1].SetIsBold(false);
            worksheet.Cells[7, 1].SetFontSize(PointToPixelConverter(9));
            worksheet.Cells[7, 1].SetValue(this._vesselHeaderDetail != null && this._vesselHeaderDetail.VesselDetail != null ? this._vesselHeaderDetail.VesselDetail.Type : "");
            worksheet.Cells[7, 1].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[7, 1].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            worksheet.Cells[8, 0].SetIsBold(true);
            worksheet.Cells[8, 0].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[8, 0].SetValue("Status");
            worksheet.Cells[8, 0].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[8, 0].SetHorizontalAlignment(RadHorizontalAlignment.Left);
           
            worksheet.Cells[8, 1].SetIsBold(false);
            worksheet.Cells[8, 1].SetFontSize(PointToPixelConverter(9));
            worksheet.Cells[8, 1].SetValue(this._vesselHeaderDetail != null && this._vesselHeaderDetail.VesselDetail != null ? this._vesselHeaderDetail.VesselDetail.Status : "");
            worksheet.Cells[8, 1].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[8, 1].SetHorizontalAlignment(RadHorizontalAlignment.Left);
        }

        /// <summary>
        /// The add data rows.
        /// </summary>
        /// <param name="workbook">
        /// The workbook.
        /// </param>
        /// <param name="worksheet">
        /// The worksheet.
        /// </param>
        /// <param name="startRowIndex">
        /// The start row index.
        /// </param>
        /// <param name="startColumnIndex">
        /// The start column index.
        /// </param>
        /// <param name="items">
        /// The items.
        /// </param>
        /// <param name="columns">
        /// The columns.
        /// </param>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            for (int i = 0; i < items.Count; i++)
            {

                worksheet.Rows[12+i].SetHeight(new RowHeight(PointToPixelConverter(20), isCustom: true));

                for (int j = 0; j < columns.Count; j++)
                {
                    // The value is the one the column's binding resolves for the item, not the
                    // text of the rendered cell.
                    object val = columns[j].GetValueForItem(items[i]);
                    // Base row 10 is the header row; adding startRowIndex puts item 0 at row 11
                    // when the header was written and at row 10 when it was not.
                    int rowIndex = startRowIndex + i + 10; //(ref of header index);
                    // startColumnIndex here carries the group descriptor count, matching the shift
                    // used in AddHeaderRow.
                    int columnIndex = startColumnIndex + j;

                    if (val == null)
                    {
                        // Null writes an empty string so that the cell still receives the data
                        // style below.
                        worksheet.Cells[rowIndex, columnIndex].SetValue(string.Empty);
                    }
                    else if (!Equals(val.GetType(), typeof(bool)))
                    {
                        // Non-boolean values use ToString, so dates and numbers follow the culture
                        // that SetCulture applied.
                        worksheet.Cells[rowIndex, columnIndex].SetValue(val.ToString());
                    }
                    else
                    {
                        // Booleans are written as Yes or No instead of True or False.
                        worksheet.Cells[rowIndex, columnIndex].SetValue((bool)val ? "Yes" : "No");
                    }

                    worksheet.Cells[rowIndex, columnIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }
        public override void Cleanup()
        {
            if (this._exportToExcelCommand != null)
            {
                // Dropping the reference means a later access to ExportToExcelCommand builds a new
                // command.
                this._exportToExcelCommand = null;
            }

            base.Cleanup();
        }
    }
}
