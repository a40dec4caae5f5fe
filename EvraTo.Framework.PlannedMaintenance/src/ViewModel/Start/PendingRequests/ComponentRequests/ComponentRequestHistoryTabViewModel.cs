/*
 * Backs a history tab that loads closed component requests for one vessel or for all vessels
 * within a closed-date window, shows them in a grid, opens the selected request, and exports the
 * grid to an xlsx workbook. Refresh resets the window to the last twelve months and starts
 * GetPendingRequests. Changing either date through its property also starts a reload. Each load
 * replaces Requests with a new collection and then re-evaluates both commands. Export switches the
 * thread culture to the grid's language, builds a workbook with title rows, an optional
 * group-header row, a column-header row and data rows, writes it to a chosen file, restores the
 * culture and opens the file.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using System.Windows.Forms;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PendingRequests.ComponentRequests
{
    public class ComponentRequestHistoryTabViewModel : TabItemViewModel
    {
        #region Field
        /// <summary>
        /// Vessel passed to the constructor; GetVesselId falls back to its Identifier when the
        /// vessel-view details give no id.
        /// </summary>
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Thread culture replaced by SetCulture; it is non-null only between a switch in
        /// SetCulture and the matching RestoreCulture.
        /// </summary>
        private CultureInfo _cultureToRestore;
        /// <summary>
        /// True when no vessel id could be resolved at construction, so the list can span vessels
        /// and needs a vessel column.
        /// </summary>
        private bool _hasVesselName;

        /// <summary>
        /// Built on first read of ContextMenu, not in the constructor.
        /// </summary>
        private List<MenuItem> _contextMenu;
        /// <summary>
        /// Replaced as a whole on every load rather than edited in place.
        /// </summary>
        private SpecialisedObservableCollection<PendingComponentResponseViewModel> _requests;
        private PendingComponentResponseViewModel _selectedRequest;

        private RelayCommand _viewCommand;
        private RelayCommand<VGridView> _exportToExcelCommand;
        #endregion

        #region Property
        /// <summary>
        /// Gets or sets a value indicating whether to display the Vessel Name column
        /// </summary>
        public bool HasVesselName
        {
            get { return _hasVesselName; }
            set { Set(() => HasVesselName, ref _hasVesselName, value); }
        }

        /// <summary>
        /// Gets the context menu.
        /// </summary>
        public List<MenuItem> ContextMenu
        {
            // The first read builds the list, which also creates ViewCommand through its getter.
            get { return _contextMenu ?? (_contextMenu = InitialiseContextMenu()); }
        }

        /// <summary>
        /// Gets or sets the requests.
        /// </summary>
        public SpecialisedObservableCollection<PendingComponentResponseViewModel> Requests
        {
            get { return _requests; }
            set { Set(() => Requests, ref _requests, value); }
        }

        /// <summary>
        /// Gets or sets the selected request.
        /// </summary>
        public PendingComponentResponseViewModel SelectedRequest
        {
            get { return _selectedRequest; }
            set
            {
                // Set returns true only when the value actually changed, so command states are
                // re-evaluated only on a real selection change.
                if (Set(() => SelectedRequest, ref _selectedRequest, value))
                    OnSelectedRequestChanged();
            }
        }

        /// <summary>
        /// Read directly by GetRequestParameter as CloseFromDate.
        /// </summary>
        private DateTime? _closedDateFrom;
        /// <summary>
        /// Gets or sets the 'ClosedDateFrom' property.
        /// </summary>
        public DateTime? ClosedDateFrom
        {
            get { return _closedDateFrom; }
            set
            {
                if (Set(() => ClosedDateFrom, ref _closedDateFrom, value))
                {
                    // The reload is started without awaiting; the returned task is kept in a local
                    // only.
                    var task = GetPendingRequests();
                }
            }
        }

        /// <summary>
        /// Read directly by GetRequestParameter as CloseToDate.
        /// </summary>
        private DateTime? _closedDateTo;
        /// <summary>
        /// Gets or sets the 'ClosedDateTo' property.
        /// </summary>
        public DateTime? ClosedDateTo
        {
            get { return _closedDateTo; }
            set
            {
                if (Set(() => ClosedDateTo, ref _closedDateTo, value))
                {
                    // Same fire-and-forget reload as ClosedDateFrom, so editing both dates starts
                    // two loads in sequence.
                    var task = GetPendingRequests();
                }
            }
        }

        private string _header;
        /// <summary>
        /// Gets or sets the Header.
        /// </summary>
        public string Header
        {
            get { return _header; }
            set { Set(() => Header, ref _header, value); }
        }

        /// <summary>
        /// Gets the view command.
        /// </summary>
        public RelayCommand ViewCommand
        {
            // CanView enables the command only while a request is selected.
            get { return _viewCommand ?? (_viewCommand = new RelayCommand(View, CanView)); }
        }

        /// <summary>
        /// Proeprty representing the command to export to excel
        /// </summary>
        public RelayCommand<VGridView> ExportToExcelCommand
        {
            get
            {
                // CanExportToExcel receives the grid passed as the command parameter, so the
                // binding must supply the VGridView.
                return _exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand<VGridView>(this.ExportToExcel, this.CanExportToExcel));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initialises a new instance of the <see cref="ComponentRequestHistoryTabViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="selectedVessel">The selected vessel.</param>
        public ComponentRequestHistoryTabViewModel(INavigationContext context, UserMenuItem selectedVessel)
            : base(context, "HISTORY", false)
        {
            // Must be assigned before GetVesselId runs on the next line, because that method falls
            // back to this field.
            _selectedVessel = selectedVessel;
            // Example: outside vessel view with a null selectedVessel, GetVesselId returns null,
            // so HasVesselName is true.
            this.HasVesselName = string.IsNullOrWhiteSpace(GetVesselId());
        }

        /// <summary>
        /// Contructor this is used only for design time
        /// </summary>
        public ComponentRequestHistoryTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "HISTORY", false)
        {
            // Design-time construction does nothing beyond the base call.
            if (IsInDesignMode) { }
        }
        #endregion

        #region Parents methods
        /// <summary>
        /// Used to referesh content 
        /// </summary>
        public override void Refresh(object parameter)
        {
            // Backing fields are written instead of the setters so that one reload runs here
            // rather than one per setter; e.g. the window becomes the twelve months ending now.
            this._closedDateFrom = DateTime.Now.AddMonths(-12);
            this._closedDateTo = DateTime.Now;
            // Raised by hand because the setters were bypassed, so bound date pickers still show
            // the new window.
            this.RaisePropertyChanged(() => this.ClosedDateFrom);
            this.RaisePropertyChanged(() => this.ClosedDateTo);
            // Started without awaiting, like the date setters.
            var task = GetPendingRequests();
        }

        /// <summary>
        /// Initialises the context menu.
        /// </summary>
        /// <returns>List of menu items</returns>
        private List<MenuItem> InitialiseContextMenu()
        {
            var contextMenu = new List<MenuItem>();
            // Single entry wired to ViewCommand, so its enabled state follows CanView.
            contextMenu.Add(new MenuItem
            {
                Label = "View",
                Command = this.ViewCommand,
                Icon = new ResourceIcon("ViewGeometry"),
            });
            return contextMenu;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Gets the pending requests.
        /// </summary>
        /// <returns></returns>
        private async Task GetPendingRequests()
        {
            // Busy count is raised here and lowered in the finally block, so it stays balanced
            // when the call is cancelled.
            this.AddIsBusy();
            List<PendingComponentResponse> componentRequest = null;
            // The parameter reads the date fields at this moment, so a later date change needs its
            // own load.
            PendingComponentRequest request = this.GetRequestParameter();
            // The previous token is released before a new one is created, so each load runs under
            // its own token.
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                if (request != null)
                {
                    // Service call for the current request; the result is assigned only if it
                    // completes.
                    componentRequest = await this.VMService.DataService.VesselServiceCoreAPI.GetPendingComponentRequestList(request, token);
                }
            }
            catch (OperationCanceledException ex)
            {
                // if the operation is cancelled do nothing;
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // A null or empty result still yields a non-null, empty collection, so bindings and
            // CanExportToExcel never see null after a load.
            if (componentRequest != null && componentRequest.Any())
            {
                // Each response is wrapped in its own view model sharing this tab's navigation
                // context.
                this.Requests = new SpecialisedObservableCollection<PendingComponentResponseViewModel>(this.NavigationContext, componentRequest.Select(req => new PendingComponentResponseViewModel(req, this.NavigationContext)));
            }
            else
            {
                this.Requests = new SpecialisedObservableCollection<PendingComponentResponseViewModel>(this.NavigationContext);
            }

            // Export depends on Requests having items, so both commands are re-evaluated after
            // every load.
            this.RaiseCommandChanges();
        }

        #region Events
        /// <summary>
        /// Events to be called when property change event is raised
        /// </summary>
        private void OnSelectedRequestChanged()
        {
            // View depends on the selection, so a selection change must refresh the commands.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        private void RaiseCommandChanges()
        {
            // The commands are created lazily; if a getter was never read nothing is bound to
            // them, so there is nothing to notify.
            if (this._viewCommand != null)
            {
                this._viewCommand.RaiseCanExecuteChanged();
            }

            if (this._exportToExcelCommand != null)
            {
                this._exportToExcelCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        #region Menu commands
        /// <summary>
        /// Gets the request parameter.
        /// </summary>
        /// <returns></returns>
        private PendingComponentRequest GetRequestParameter()
        {
            // IsHistoryRequest is always true here, and the date bounds come straight from the
            // backing fields, null included.
            return new PendingComponentRequest
            {
                IsHistoryRequest = true,
                VesselId = this.GetVesselId(),
                CloseFromDate = _closedDateFrom,
                CloseToDate = _closedDateTo
            };
        }

        /// <summary>
        /// Gets the vessel identifier.
        /// </summary>
        /// <returns></returns>
        private string GetVesselId()
        {
            // A vessel view with a non-blank VesselId in the module details takes precedence over
            // the constructor vessel.
            if (IsVesselView && this.VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(this.VMService.ModuleService.VesselDetails.VesselId))
            {
                return this.VMService.ModuleService.VesselDetails.VesselId;
            }

            // Returns null when neither source gives an id.
            return this._selectedVessel != null ? this._selectedVessel.Identifier : null;
        }

        /// <summary>
        /// Determines whether the selected request can be approved or rejected.
        /// </summary>
        /// <returns>If can execute</returns>
        private bool CanApproveRejectRequest()
        {
            // True only while a request is selected.
            return this._selectedRequest != null;
        }

        /// <summary>
        /// Approves the reject request.
        /// </summary>
        private void ApproveRejectRequest()
        {
            // Opens the component add/edit screen for the selected request's component, passing a
            // vessel item built from that request.
            if (this._selectedRequest != null)
            {
                this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(this.ID, null, this._selectedRequest.ComponentId, null, this.GetSelectedVessel(), null, false, false, true);
            }
        }

        /// <summary>
        /// Determines whether the selected request can be viewed.
        /// </summary>
        /// <returns></returns>
        private bool CanView()
        {
            // Mirrors the guard inside View, so the command is disabled exactly when View would do
            // nothing.
            return this._selectedRequest != null;
        }

        /// <summary>
        /// Views the selected request.
        /// </summary>
        private void View()
        {
            // A blank VprId sends the user to the component add/edit screen; a non-blank one opens
            // the process-request dialog below.
            if (this._selectedRequest != null && string.IsNullOrWhiteSpace(this._selectedRequest.VprId))
            {
                // Same call as ApproveRejectRequest except that the first boolean flag is true
                // here.
                this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(this.ID, null, this._selectedRequest.ComponentId, null, this.GetSelectedVessel(), null, true, false, true);
            }
            else if (this._selectedRequest != null && !string.IsNullOrWhiteSpace(this._selectedRequest.VprId))
            {
                // The dialog is opened in view mode and is keyed by the request's VprId, component
                // id and vessel id.
                PMSNavigationParameter param = new PMSNavigationParameter { ComponentId = this._selectedRequest.ComponentId, RequestId = this._selectedRequest.VprId, VesselId = this._selectedRequest.VesselId, IsInViewMode = true };
                this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateToUpdateComponentProcessRequestDialog(this.NavigationContext, param);
            }
        }

        /// <summary>
        /// Gets the selected vessel.
        /// </summary>
        /// <returns></returns>
        private UserMenuItem GetSelectedVessel()
        {
            if (_selectedRequest != null)
            {
                // Built from the request's own vessel name and id rather than _selectedVessel, so
                // navigation targets the request's vessel even when the list spans vessels.
                UserMenuItem item = new UserMenuItem();
                item.DisplayText = this._selectedRequest.VesselName;
                item.Identifier = this._selectedRequest.VesselId;
                item.UserMenuItemType = UserMenuItemType.Vessel;
                return item;
            }
            // With no selection there is no vessel to pass.
            return null;
        }

        /// <summary>
        /// Determines whether the grid can be exported.
        /// </summary>
        /// <param name="dataGrid">The data grid.</param>
        private bool CanExportToExcel(VGridView dataGrid)
        {
            // Enabled only with a grid and at least one loaded request.
            return dataGrid != null && Requests!=null && Requests.Any();
        }

        /// <summary>
        /// Exports to excel.
        /// </summary>
        /// <param name="dataGrid">The data grid.</param>
        private void ExportToExcel(VGridView dataGrid)
        {
            // Must run before the file name and workbook are built so dates and values format in
            // the grid's culture.
            SetCulture(dataGrid);

            var provider = new XlsxFormatProvider();
            var dialog = new SaveFileDialog
            {
                FileName = $"Component Request History Export_{DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")} {DateTime.Now.Hour}-{DateTime.Now.Minute}-{DateTime.Now.Second}",
                Filter = string.Format("{0} Excel Files|*{1}", null, provider.SupportedExtensions.First())
            };
            // Any result other than Cancel writes the file.
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
            {
                // The using block closes the stream before Process.Start opens the file.
                using (var stream = dialog.OpenFile())
                {
                    var workbook = CreateWorkbook(dataGrid);
                    provider.Export(workbook, stream);
                }
            }
            else
            {
                // Blanking the name on cancel is what skips the success alert and the launch
                // below.
                dialog.FileName = string.Empty;
            }
            // Returns the thread to its earlier culture before the alert is shown.
            RestoreCulture(dataGrid);
            if (dialog != null && !string.IsNullOrEmpty(dialog.FileName))
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported succesfully");
                // Opens the saved workbook at the chosen path.
                Process.Start(dialog.FileName);
            }
        }

        /// <summary>
        /// Sets the culture.
        /// </summary>
        /// <param name="dataGrid">The data grid.</param>
        private void SetCulture(VGridView dataGrid)
        {
            // Switches only when the grid respects its localization language and the thread
            // culture name differs (case-insensitive); otherwise _cultureToRestore stays null.
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                var culture = dataGrid.Language.GetSpecificCulture();
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    this._cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        /// <summary>
        /// Restores the culture.
        /// </summary>
        /// <param name="dataGrid">The data grid.</param>
        private void RestoreCulture(VGridView dataGrid)
        {
            // Acts only after a switch, and clearing the field makes a second call a no-op.
            if (this._cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = this._cultureToRestore;
                this._cultureToRestore = null;
            }
        }

        /// <summary>
        /// Creates the workbook.
        /// </summary>
        /// <param name="grid">The grid.</param>
        /// <returns></returns>
        private Workbook CreateWorkbook(VGridView grid)
        {
            // Initialize our export
            var workbook = new Workbook();
            // All content goes to this single worksheet.
            var worksheet = workbook.Worksheets.Add();
            // Turning history off keeps the many cell edits below out of the workbook's undo
            // stack.
            workbook.History.IsEnabled = false;

            // Only bound columns are exported, in on-screen display order, leaving out the column
            // whose header text is "Specifics".
            var columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).Where(c => c.Header.ToString() != "Specifics").ToList();
            // The helpers return the worksheet they edit and are handed the filtered column count
            // or list, so widths and formats line up with exported columns.
            worksheet = SpreadsheetHelper.AddImageHeader(worksheet, columns.Count);
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);
            worksheet = SpreadsheetHelper.SetFormatForColumn(worksheet, columns);
            // Row layout: rows 4–5 hold titles, row 7 group headers and row 8 column headers, with
            // data from row 9; without column headers data starts at row 7.
            int index = 4;
            SetHeader(worksheet);
            index = 7;
            if (grid.ShowColumnHeaders)
            {
                // Group headers start at column 2, and nothing is written when the grid has no
                // column groups.
                AddGroupHeaderRow(workbook, worksheet, index, 2, GetGroupHeaderDetails(grid, columns));
                index = 8;
                AddHeaderRow(workbook, worksheet, index, columns);
                index = 9;
            }
            // grid.Items supplies the rows in the grid's current item order.
            AddDataRows(workbook, worksheet, index, 0, grid.Items, columns);

            return workbook;
        }

        /// <summary>
        /// Add Group Head Details
        /// </summary>
        /// <param name="workbook">The Workbook</param>
        /// <param name="worksheet">The Worksheet</param>
        /// <param name="startRowIndex">Row Index</param>
        /// <param name="startColumnIndex">Column id</param>
        /// <param name="groups">List of Groups</param>
        private void AddGroupHeaderRow(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, Dictionary<string, Tuple<string, int>> groups)
        {
            if (groups != null && groups.Count > 0)
            {
                // 30.75 pt converts to 41 px through PointToPixelConverter.
                worksheet.Rows[startRowIndex].SetHeight(new RowHeight(this.PointToPixelConverter(30.75), true));
                #region Grid-Header Row Style
                Telerik.Windows.Documents.Spreadsheet.Model.CellIndex start;
                Telerik.Windows.Documents.Spreadsheet.Model.CellIndex end;
                CellStyle style;
                // The named style is created once per workbook and reused; AddHeaderRow repeats
                // this check, so either method may run first.
                if (!workbook.Styles.Contains("GridHeaderRowStyle"))
                {
                    style = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
                }
                else
                {
                    style = workbook.Styles.GetByName("GridHeaderRowStyle");
                }
                style = SpreadsheetHelper.SetGridHeaderRowStyle(style);
                // Thin black left and right borders are set on the named style itself rather than
                // on individual cells.
                CellBorder border = new CellBorder(CellBorderStyle.Thin, new Telerik.Windows.Documents.Spreadsheet.Model.ThemableColor(Color.FromArgb(0xFF, 0x00, 0x00, 0x00)));
                style.LeftBorder = border;
                style.RightBorder = border;
                #endregion
                foreach (var group in groups)
                {
                    start = new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(startRowIndex, startColumnIndex);
                    // The compound assignment moves startColumnIndex to the group's last column;
                    // e.g. from 2, groups of 3 and 2 columns span 2–4 and then 5–6.
                    end = new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(startRowIndex, startColumnIndex += (group.Value.Item2 - 1));
                    //Set Text
                    worksheet.Cells[start, end].SetValue(group.Value.Item1);
                    //Set Style to cell
                    worksheet.Cells[start, end].SetStyleName("GridHeaderRowStyle");
                    //Set Font Size
                    worksheet.Cells[start, end].SetFontSize(this.PointToPixelConverter(11));
                    //Merge Cells
                    worksheet.Cells[start, end].Merge();
                    // Steps past the merged range so the next group starts in the following
                    // column.
                    startColumnIndex++;
                }
            }
        }

        /// <summary>
        /// Gets the header for
        /// </summary>
        /// <param name="grid">The Grid</param>
        /// <returns>Key Value pair String String</returns>
        private Dictionary<string, Tuple<string, int>> GetGroupHeaderDetails(VGridView grid, IList<GridViewBoundColumnBase> columns)
        {
            Dictionary<string, Tuple<string, int>> result = null;
            if (grid.ColumnGroups != null && grid.ColumnGroups.Count > 0)
            {
                // Group names must be unique among grid.ColumnGroups, or ToDictionary throws.
                var headerByGroupName = grid.ColumnGroups.ToDictionary(obj => obj.Name, obj => obj.Header);
                // Columns with a blank group name are dropped; every other column's group name
                // must be a key here, or the indexer throws.
                result = columns
                        .GroupBy(obj => obj.ColumnGroupName)
                        .Where(obj => !string.IsNullOrWhiteSpace(obj.Key))
                        .ToDictionary(obj => obj.Key, obj => new Tuple<string, int>(headerByGroupName[obj.Key].ToString(), obj.ToList().Count));
            }
            // Null when the grid has no column groups, which AddGroupHeaderRow treats as nothing
            // to write.
            return result;
        }

        /// <summary>
        /// Adds the header row.
        /// </summary>
        /// <param name="workbook">The workbook.</param>
        /// <param name="worksheet">The worksheet.</param>
        /// <param name="rowindex">The rowindex.</param>
        /// <param name="columns">The columns.</param>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int rowindex, IList<GridViewBoundColumnBase> columns)
        {
            // Column headers are written from column 0.
            int startcol = 0;
            // Same 41 px height as the group-header row.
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
            style = SpreadsheetHelper.SetGridHeaderRowStyle(style);
            for (int i = 0; i < columns.Count; i++)
            {
                // A TextBlock header exports its Text; any other header exports its ToString
                // result.
                if (columns[i].Header is TextBlock)
                {
                    worksheet.Cells[rowindex, startcol + i].SetValue((columns[i].Header as TextBlock).Text);
                }
                else
                {
                    worksheet.Cells[rowindex, startcol + i].SetValue(columns[i].Header.ToString());
                }
                worksheet.Cells[rowindex, startcol + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Adds the data rows.
        /// </summary>
        /// <param name="workbook">The workbook.</param>
        /// <param name="worksheet">The worksheet.</param>
        /// <param name="startRowIndex">Start index of the row.</param>
        /// <param name="startColumnIndex">Start index of the column.</param>
        /// <param name="items">The items.</param>
        /// <param name="columns">The columns.</param>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, System.Collections.IList items, IList<GridViewBoundColumnBase> columns)
        {
            // Added without a Contains check, so this method relies on being called once per
            // workbook.
            var style = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            style = SpreadsheetHelper.SetGridDataRowStyle(style);
            for (int i = 0; i < items.Count; i++)
            {
                if (i == 0)
                {
                    worksheet.Rows[i].SetHeight(new RowHeight(this.PointToPixelConverter(40), true));
                }
                else
                {
                    worksheet.Rows[i].SetHeight(new RowHeight(this.PointToPixelConverter(20), true));
                }

                for (int j = 0; j < columns.Count; j++)
                {
                    // The column resolves the value for the item, so exported values follow the
                    // grid's column bindings.
                    var cellValue = columns[j].GetValueForItem(items[i]);
                    int rowindex = startRowIndex + i;
                    int columnindex = startColumnIndex + j;
                    // Null or whitespace values leave the cell empty and unstyled.
                    if (cellValue != null && !string.IsNullOrWhiteSpace(cellValue.ToString()))
                    {
                        // Values are written as strings, so numbers and dates land as text,
                        // formatted in the culture set by SetCulture.
                        worksheet.Cells[rowindex, columnindex].SetValue(cellValue.ToString());
                        worksheet.Cells[rowindex, columnindex].SetStyleName("GridDataRowStyle");
                    }
                }
            }
        }

        /// <summary>
        /// Sets the PMS Detail ITEMs Header report.
        /// </summary>
        /// <param name="worksheet">The worksheet.</param>
        private void SetHeader(Worksheet worksheet)
        {
            // Row 6 is a narrow spacer; rows 7 and 8 get 30.75 pt later when the group-header and
            // header rows run, because those calls come after this one.
            worksheet.Rows[4].SetHeight(new RowHeight(this.PointToPixelConverter(20.75), true));
            worksheet.Rows[5].SetHeight(new RowHeight(this.PointToPixelConverter(20.75), true));
            worksheet.Rows[6].SetHeight(new RowHeight(this.PointToPixelConverter(15), true));
            worksheet.Rows[7].SetHeight(new RowHeight(this.PointToPixelConverter(20.75), true));
            worksheet.Rows[8].SetHeight(new RowHeight(this.PointToPixelConverter(35.50), true));

            // Row 4, columns 0–2, is merged into one bold, centered 13 pt cell holding the Header
            // property.
            worksheet.Cells[new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(4, 0), new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(4, 2)].Merge();
            worksheet.Cells[new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(4, 0), new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(4, 2)].SetIsBold(true);
            worksheet.Cells[new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(4, 0), new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(4, 2)].SetFontSize(this.PointToPixelConverter(13));
            worksheet.Cells[new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(4, 0), new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(4, 2)].SetValue(this._header);
            worksheet.Cells[new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(4, 0), new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(4, 2)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(4, 0), new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(4, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(5, 0), new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(5, 2)].Merge();
            worksheet.Cells[new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(5, 0), new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(5, 2)].SetIsBold(true);
            worksheet.Cells[new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(5, 0), new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(5, 2)].SetFontSize(this.PointToPixelConverter(13));
            // The count comes from Requests, not the grid's items; e.g. twelve loaded requests
            // give "Component Request History (12)".
            worksheet.Cells[new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(5, 0), new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(5, 2)].SetValue("Component Request History (" + Convert.ToString((this.Requests != null ? this.Requests.Count() : 0)) + ")");
            worksheet.Cells[new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(5, 0), new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(5, 2)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(5, 0), new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(5, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
        }

        /// <summary>
        /// Points to pixel converter.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns></returns>
        private double PointToPixelConverter(double point)
        {
            // One point is four thirds of a pixel at 96 dpi, so 30.75 pt gives 41 px and 11 pt
            // about 14.67 px.
            return point / 0.75;
        }

        #endregion
        #endregion

        #region Cleanup
        /// <summary>
        /// Doing cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Each wrapped request view model is cleaned up before the collection reference is
            // dropped.
            if (_requests != null)
            {
                _requests.Cleanup();
                _requests = null;
            }

            if (_selectedRequest != null)
            {
                // The selected request is cleaned up as well before its reference is cleared.
                _selectedRequest.Cleanup();
                _selectedRequest = null;
            }

            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }

            if (_contextMenu != null)
            {
                // Clearing the list drops the menu item's reference to ViewCommand.
                this._contextMenu.Clear();
                this._contextMenu = null;
            }

            if (this._cultureToRestore != null)
            {
                this._cultureToRestore = null;
            }

            if (_exportToExcelCommand != null)
            {
                _exportToExcelCommand = null;
            }

            // Command fields are nulled before the base cleanup runs.
            _viewCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
