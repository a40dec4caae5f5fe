/*
 * Backs a history tab that lists job requests for one vessel, closed within a date window, and
 * lets the user open a request or export the grid to an Excel workbook. Setting either closed
 * date, or calling Refresh, runs RefreshList: it clears the collection, then starts
 * GetPendingRequests without awaiting it. That method fetches added jobs and then edited jobs, and
 * each batch is appended to Requests. A shared version counter stops a superseded fetch from
 * appending its results. Export builds a Telerik workbook from the grid's bound columns and items,
 * switching the thread culture to the grid's language for the duration.
 */
using GalaSoft.MvvmLight.Command;
using global::EvraTo.Contracts.Custom.PlannedMaintenance;
using global::EvraTo.DataServices.Shared.Contracts.Common;
using global::EvraTo.DataServices.Shared.Enumerations;
using global::EvraTo.DataServices.Shared.Enumerations.Common;
using global::EvraTo.DataServices.Shared.Enumerations.Vessel;
using global::EvraTo.Framework.Common.Model;
using global::EvraTo.Framework.Common.Model.Icons;
using global::EvraTo.Framework.Common.Module.Patterns.Tabs;
using global::EvraTo.Framework.Common.Module.ViewModelBase;
using global::EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using global::EvraTo.Framework.Common.Services;
using global::EvraTo.Framework.Common.ViewModel;
using global::EvraTo.Framework.Common.ViewModel.Menu;
using global::EvraTo.Framework.Resource.Controls;
using global::EvraTo.Framework.Resource.Helpers;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using PMSRequestStatus = EvraTo.DataServices.Shared.Enumerations.Vessel.PMSRequestStatus;
using PMSRequestType = EvraTo.Contracts.Custom.PlannedMaintenance.PMSRequestType;
using PendingJobResponse = EvraTo.Contracts.Custom.PlannedMaintenance.PendingJobResponse;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PendingRequests.JobRequests
{
    public class JobRequestHistoryTabViewModel : TabItemViewModel
    {
        #region Fields
        /// <summary>
        /// Vessel passed in by the creator; GetVesselId falls back to its Identifier when no vessel
        /// view supplies an id.
        /// </summary>
        private UserMenuItem _selectedVessel = null;
        /// <summary>
        /// Holds the thread culture replaced by SetCulture so RestoreCulture can put it back; null
        /// when no switch was made.
        /// </summary>
        private CultureInfo _cultureToRestore;
        private bool _hasVesselName = false;
        private List<MenuItem> _contextMenu;
        /// <summary>
        /// Created once by InitialiseRequests and reused across refreshes; ClearRequests empties it
        /// rather than replacing it.
        /// </summary>
        private SpecialisedObservableCollection<PendingJobResponseViewModel> _requests;
        private PendingJobResponseViewModel _selectedRequest;
        private DateTime? _closedDateFrom;
        private DateTime? _closedDateTo;
        private string _header;
        private RelayCommand _viewCommand;
        private RelayCommand<VGridView> _exportToExcelCommand;
        /// <summary>
        /// Incremented once per refresh in GetPendingRequests; each fetch captures it and appends
        /// results only if it is unchanged, so a fetch started before a newer refresh leaves the
        /// list alone.
        /// </summary>
        private int _refreshVersion;
        #endregion

        #region Properties
        public bool HasVesselName
        {
            get { return _hasVesselName; }
            set { Set<bool>(() => HasVesselName, ref _hasVesselName, value); }
        }

        public List<MenuItem> ContextMenu
        {
            get
            {
                // Built on first access and cached, so the menu's View item shares the single
                // ViewCommand instance.
                return _contextMenu ?? (_contextMenu = InitialiseContextMenu());
            }
        }

        public SpecialisedObservableCollection<PendingJobResponseViewModel> Requests
        {
            get { return _requests; }
            set { Set(() => Requests, ref _requests, value); }
        }

        public PendingJobResponseViewModel SelectedRequest
        {
            get { return _selectedRequest; }
            set
            {
                // Set returns false when the value is unchanged, so command state is re-evaluated
                // only on a real selection change.
                if (Set(() => SelectedRequest, ref _selectedRequest, value))
                {
                    OnSelectedRequestChanged();
                }
            }
        }

        public DateTime? ClosedDateFrom
        {
            get { return _closedDateFrom; }
            set
            {
                // Every real change reloads the whole list from the service with the new window.
                if (Set(() => ClosedDateFrom, ref _closedDateFrom, value))
                {
                    RefreshList();
                }
            }
        }

        public DateTime? ClosedDateTo
        {
            get { return _closedDateTo; }
            set
            {
                if (Set(() => ClosedDateTo, ref _closedDateTo, value))
                {
                    RefreshList();
                }
            }
        }

        /// <summary>
        /// Holds the grid header
        /// </summary>
        public string Header
        {
            get { return _header; }
            set
            {
                Set<string>(() => Header, ref _header, value);
            }
        }

        /// <summary>
        /// To view the selected request
        /// </summary> 
        public RelayCommand ViewCommand
        {
            get
            {
                return _viewCommand ?? (_viewCommand = new RelayCommand(View, CanView));
            }
        }

        /// <summary>
        /// To export the grid to Excel
        /// </summary> 
        public RelayCommand<VGridView> ExportToExcelCommand
        {
            get
            {
                return _exportToExcelCommand
                    ?? (_exportToExcelCommand = new RelayCommand<VGridView>(ExportToExcel, CanExportToExcel));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The vessel context comes from the module's vessel view when present, else from
        /// selectedVessel.
        /// </summary>
        public JobRequestHistoryTabViewModel(INavigationContext context, UserMenuItem selectedVessel)
              : base(context, "HISTORY", false)
        {
            _selectedVessel = selectedVessel;
            HasVesselName = string.IsNullOrWhiteSpace(GetVesselId());
        }

        /// <summary>
        /// Design-time constructor using a design navigation context; it loads no data.
        /// </summary>
        public JobRequestHistoryTabViewModel()
          : base(global::EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "HISTORY", false)
        {
            if (IsInDesignMode)
            {

            }
        }
        /// <summary>
        /// Resets the window to the last 12 months ending now and reloads once. The fields are
        /// written directly, bypassing the setters, so the two date changes don't start two
        /// reloads; the change notifications are then raised by hand so bound date pickers update.
        /// </summary>
        public override void Refresh(object parameter)
        {
            _closedDateFrom = DateTime.Now.AddMonths(-12);
            _closedDateTo = DateTime.Now;
            RaisePropertyChanged(() => ClosedDateFrom);
            RaisePropertyChanged(() => ClosedDateTo);
            RefreshList();
        }
        #endregion

        #region Methods
        /// <summary>
        /// To refresh the job request history list
        /// </summary>
        private void RefreshList()
        {
            // Order matters: the old items are cleaned up and removed, the collection is ensured
            // to exist, and only then is the fetch started, so new results land in an empty list.
            ClearRequests();
            InitialiseRequests();
            // Fire-and-forget: the task is discarded and RefreshList returns before any data
            // arrives.
            _ = GetPendingRequests();
        }

        private void ClearRequests()
        {
            if (_requests != null)
            {
                // Items are cleaned up before removal so each view model releases its resources;
                // Clear keeps the same collection instance bound to the grid.
                _requests.CleanupItems();
                _requests.Clear();
            }
        }

        /// <summary>
        /// Initialises the context menu
        /// </summary>
        /// <returns></returns>
        private List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> menu = new List<MenuItem>();
            menu.Add(new MenuItem()
            {
                Label = "View",
                Command = ViewCommand,
                Icon = new ResourceIcon("ViewGeometry")
            });
            return menu;
        }

        private void InitialiseRequests()
        {
            // Only the first call creates the collection; the property setter raises change
            // notification so the grid binds to it.
            if (_requests == null)
                Requests = new SpecialisedObservableCollection<PendingJobResponseViewModel>(this.NavigationContext);
        }

        private async Task GetPendingRequests()
        {
            // Claims a new version for this refresh. Fetches capture this value, so a later
            // refresh raises the counter and makes this run's pending results stale.
            int version = ++_refreshVersion;
            await GetAddedJobs();
            // If another refresh began while added jobs were loading, edited jobs are not fetched
            // for this now-superseded run.
            if (version != _refreshVersion)
                return;
            await GetEditedJobs();
            // Re-evaluates command state after loading, so the export command becomes enabled once
            // the list has items.
            RaiseCommandChanges();
        }

        /// <summary>
        /// To Get Edited Jobs
        /// </summary>
        /// <returns></returns>
        private async Task GetEditedJobs()
        {
            // Busy state is added here and always removed in the finally block, even on
            // cancellation.
            AddIsBusy();
            // Reads the version without incrementing it; GetPendingRequests already claimed it for
            // this refresh.
            int version = _refreshVersion;
            List<PendingJobResponse> response = new List<PendingJobResponse>();
            PendingJobRequest request = GetRequestParameter();
            // Swaps in a fresh cancellation token through the base class; the token is checked
            // between pages and passed to each service call.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            int? totalPages = null;
            int pageNumber = 1;
            try
            {
                if (request != null)
                {
                    // Pages are requested until the page count reported by the first response is
                    // passed. For example, TotalPages 3 fetches pages 1, 2 and 3 and stops when
                    // pageNumber reaches 4. A null response sets totalPages to 0, which ends the
                    // loop at once. If a response reports no page count, totalPages stays null and
                    // paging continues until a null result or cancellation.
                    while ((totalPages == null || pageNumber <= totalPages) && !token.IsCancellationRequested)
                    {
                        request.PageNumber = pageNumber;
                        // Each page asks for up to 2000 rows; the rows are collected locally and
                        // appended to Requests only after the loop.
                        request.PageSize = 2000;
                        var result = await VMService.DataService.SSMarinePMSJobAPI.GetWorkOrderUpdatePendingList(request, token);
                        if (result != null && result.Result != null)
                        {
                            response.AddRange(result.Result);
                            // Only the first page's count is used, so a count that changes during
                            // paging does not alter the number of pages requested.
                            if (totalPages == null)
                                totalPages = result.TotalPages;

                        }
                        else
                            totalPages = 0;

                        // Increment page number for next request
                        pageNumber++;
                    }
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // Results are added only after busy state is released. A cancelled fetch, or one
            // superseded by a newer refresh, adds nothing.
            if (version == _refreshVersion && !token.IsCancellationRequested && response != null && response.Any())
            {
                Requests.AddRange(response.Select(req => new PendingJobResponseViewModel(req, this.NavigationContext)));
            }
        }

        /// <summary>
        /// To Get Added Jobs
        /// </summary>
        /// <returns></returns>
        private async Task GetAddedJobs()
        {
            // Same pattern as GetEditedJobs but with a single unpaged call: take the busy state,
            // capture the version, replace the token, fetch, then append only if still current.
            AddIsBusy();
            int version = _refreshVersion;
            List<PendingJobResponse> requests = null;
            PendingJobRequest requestParameter = GetRequestParameter();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                // A cancelled call throws OperationCanceledException, which is swallowed; requests
                // then stays null and nothing is added.
                if (requestParameter != null)
                    requests = await VMService.DataService.SSMarinePMSJobAPI.GetPendingJobRequestList(requestParameter, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled, empty or superseded fetch adds nothing and leaves the list unchanged.
            if (version == _refreshVersion && requests != null && requests.Any())
            {
                // Added jobs are appended first; edited jobs follow them in the same collection,
                // so the grid shows both kinds of request together.
                Requests.AddRange(requests.Select(req => new PendingJobResponseViewModel(req, this.NavigationContext)));
            }
        }

        private void OnSelectedRequestChanged()
        {
            RaiseCommandChanges();
        }

        private void RaiseCommandChanges()
        {
            // Commands are created lazily, so a null field means nothing is bound yet and there is
            // nothing to notify.
            if (_viewCommand != null)
                _viewCommand.RaiseCanExecuteChanged();

            if (_exportToExcelCommand != null)
                _exportToExcelCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// To get the request parameter
        /// </summary>
        /// <returns></returns>
        private PendingJobRequest GetRequestParameter()
        {
            // Always marks the call as a history request; the closed-date bounds are passed as
            // they stand and may be null if Refresh has not run yet.
            return new PendingJobRequest
            {
                IsHistoryRequest = true,
                VesselId = GetVesselId(),
                CloseFromDate = _closedDateFrom,
                CloseToDate = _closedDateTo
            };
        }

        /// <summary>
        /// To get the vessel Id
        /// </summary>
        /// <returns></returns>
        private string GetVesselId()
        {
            // A vessel view with a non-blank vessel id takes precedence over the vessel passed to
            // the constructor; if neither yields an id, the result is null.
            if (IsVesselView && VMService.ModuleService.VesselDetails != null
              && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
            {
                return VMService.ModuleService.VesselDetails.VesselId;
            }
            return _selectedVessel?.Identifier;
        }

        private bool CanApproveRejectRequest()
        {
            // True whenever a request is selected.
            return _selectedRequest != null;
        }

        private void ApproveRejectRequest()
        {
            // Returns early when nothing is selected.
            if (_selectedRequest == null)
                return;
        }

        private bool CanView()
        {
            // Enables View and the menu item only while a request is selected.
            return _selectedRequest != null;
        }

        private void View()
        {
            if (_selectedRequest != null)
            {
                // Requests whose source type equals the Job key open the work-order process
                // screen; all others are routed by whether a request id exists.
                if (!string.IsNullOrWhiteSpace(_selectedRequest.SourceTypeId)
                    && _selectedRequest.SourceTypeId == EnumsHelper.GetKeyValue(PMSRequestType.Job))
                {
                    PMSNavigationParameter parameter = new PMSNavigationParameter()
                    {
                        VesselId = _selectedRequest.VesselId,
                        ParentId = this.ID,
                        WorkOrderId = _selectedRequest.SourceId,
                        ComponentId = _selectedRequest.ComponentId,
                        RequestId = _selectedRequest.RequestId
                    };
                    // A pending request opens in edit mode (IsInViewMode false); any other status
                    // opens read-only.
                    if (!string.IsNullOrWhiteSpace(_selectedRequest.StatusId)
                    && _selectedRequest.StatusId == EnumsHelper.GetKeyValue(PMSRequestStatus.Pending))
                    {
                        parameter.IsInViewMode = false;
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateToProcessDeleteWorkOrder(this.NavigationContext, parameter);
                    }
                    else
                    {
                        parameter.IsInViewMode = true;
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateToProcessDeleteWorkOrder(this.NavigationContext, parameter);
                    }
                }
                else
                {
                    // Requests with an id go to the process-request screen with the parameters
                    // from GetParameters; those without one open the add/edit job screen for the
                    // selected job.
                    if (!string.IsNullOrWhiteSpace(_selectedRequest.RequestId))
                    {
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateProcessRequest(this.NavigationContext,
                        GetParameters());
                    }
                    else
                    {
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddEditJob(_selectedRequest.VesselName, _selectedRequest.VesselId, _selectedRequest.JobId,
                        null, this.ID, false, true,
                        this.NavigationContext, false, true, false, false);
                    }
                }
            }
        }

        /// <summary>
        /// To Get Parameters
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, object> GetParameters()
        {
            // Keys are read by name by the target screen, so renaming one here changes what it
            // receives. History mode is always on, and the selected view model itself is passed
            // along under SelectedRequest.
            Dictionary<string, object> parameter = new Dictionary<string, object>
            {
                { "VesselId", _selectedRequest.VesselId},
                {"ParentId", ID },
                {"IsInViewMode", false },
                {"SelectedRequest",_selectedRequest },
                {"IsInHistoryMode", true },
                {"JobId",_selectedRequest.JobId}
            };
            return parameter;
        }

        /// <summary>
        /// To get the vessel details
        /// </summary>
        /// <returns></returns>
        private UserMenuItem GetSelectedVessel()
        {
            if (_selectedRequest != null)
            {
                // Builds a vessel menu item from the selected request's vessel name and id;
                // returns null when nothing is selected.
                return new UserMenuItem
                {
                    DisplayText = _selectedRequest.VesselName,
                    Identifier = _selectedRequest.VesselId,
                    UserMenuItemType = UserMenuItemType.Vessel
                };
            }
            return null;
        }

        /// <summary>
        /// Can Export to Excel
        /// </summary>
        /// <param name="dataGrid"></param>
        /// <returns></returns>
        private bool CanExportToExcel(VGridView dataGrid)
        {
            // Export needs the grid passed as the command parameter and at least one loaded
            // request; RaiseCommandChanges re-evaluates this after each load.
            return dataGrid != null && Requests != null && Requests.Any();
        }

        /// <summary>
        /// Export to Excel
        /// </summary>
        /// <param name="dataGrid"></param>
        private void ExportToExcel(VGridView dataGrid)
        {
            // The culture is switched before the workbook is built, so values converted to text by
            // CreateWorkbook use the grid's language.
            SetCulture(dataGrid);

            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            SaveFileDialog storageDialog = new SaveFileDialog
            {
                FileName = string.Format("Job Request History Export_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"),
                   DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second),
                Filter = string.Format("{0} Excel Files|*{1}", "", formatProvider.SupportedExtensions.First()),
            };

            if (storageDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                // Clearing the name on cancel is what stops the success alert and file launch
                // below.
                storageDialog.FileName = string.Empty;
            }
            else
            {
                // The workbook is only built once the user has chosen a file, and the stream is
                // disposed after export.
                using (Stream output = storageDialog.OpenFile())
                {
                    Workbook workbook = CreateWorkbook(dataGrid);
                    formatProvider.Export(workbook, output);
                }
            }

            RestoreCulture(dataGrid);
            if (storageDialog != null && !string.IsNullOrEmpty(storageDialog.FileName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, Convert.ToString("Data exported succesfully"));
                // Opens the saved file with the application associated with its extension.
                Process.Start(storageDialog.FileName);
            }
        }

        /// <summary>
        /// Set Culture
        /// </summary>
        /// <param name="dataGrid"></param>
        private void SetCulture(VGridView dataGrid)
        {
            //sets the culture for the export duration and keeps the current one in a field to be restored after export is over
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                // The grid's language is turned into a specific culture; the thread culture is
                // replaced only when the names differ, ignoring case.
                CultureInfo culture = dataGrid.Language.GetSpecificCulture();
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, culture.Name,
                    StringComparison.OrdinalIgnoreCase))
                {
                    // The previous culture is stored only when a switch actually happens, so
                    // RestoreCulture is a no-op otherwise.
                    _cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        /// <summary>
        /// Restore culture
        /// </summary>
        /// <param name="dataGrid"></param>
        private void RestoreCulture(VGridView dataGrid)
        {
            if (_cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                // Cleared after restoring so a second call does not restore again.
                _cultureToRestore = null;
            }
        }

        /// <summary>
        /// Create work book
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        private Telerik.Windows.Documents.Spreadsheet.Model.Workbook CreateWorkbook(VGridView grid)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet1 = workbook.Worksheets.Add();
            // Undo history is turned off for the workbook.
            workbook.History.IsEnabled = false;

            // Only bound columns are exported, in on-screen display order, and any column whose
            // header text is "Specifics" is skipped. The same filtered list drives widths,
            // formats, headers and data, so column positions line up across all of them.
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).Where(c => c.Header.ToString() != "Specifics").ToList();
            worksheet1 = SpreadsheetHelper.AddImageHeader(worksheet1, columns.Count);
            worksheet1 = SpreadsheetHelper.SetWidthOfColumns(worksheet1, grid.GroupDescriptors.Count, columns);
            worksheet1 = SpreadsheetHelper.SetFormatForColumn(worksheet1, columns);

            // Layout: rows 4 and 5 hold the titles written by SetHeader, row 7 holds group
            // headers, row 8 holds column headers, and data starts at row 9. When column headers
            // are hidden, data starts at row 7 instead.
            int rowIndex = 4;
            SetHeader(worksheet1);
            rowIndex = 7;
            if (grid.ShowColumnHeaders)
            {
                // Group headers start at column index 2.
                AddGroupHeaderRow(workbook, worksheet1, rowIndex, 2, GetGroupHeaderDetails(grid, columns));
                rowIndex = 8;
                AddHeaderRow(workbook, worksheet1, rowIndex, columns);
                rowIndex = 9;
            }
            AddDataRows(workbook, worksheet1, rowIndex, 0, grid.Items, columns);
            return workbook;
        }

        /// <summary>
        /// Add group header row
        /// </summary>
        /// <param name="workbook"></param>
        /// <param name="worksheet"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="startColumnIndex"></param>
        /// <param name="groups"></param>
        private void AddGroupHeaderRow(Workbook workbook, Worksheet worksheet,
            int startRowIndex, int startColumnIndex, Dictionary<string, Tuple<string, int>> groups)
        {
            if (groups != null && groups.Count > 0)
            {
                // 30.75 points becomes 41 pixels through PointToPixelConverter (30.75 / 0.75).
                worksheet.Rows[startRowIndex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));
                CellStyle gridHeaderRowStyle;
                // The style is looked up by name when it already exists, because adding a second
                // style with the same name would clash; AddHeaderRow uses the same check.
                if (!workbook.Styles.Contains("GridHeaderRowStyle"))
                {
                    gridHeaderRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
                } else
                {
                    gridHeaderRowStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
                }
                gridHeaderRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(gridHeaderRowStyle);

                // Thin black left and right borders are added to the shared header style after the
                // helper has configured it.
                CellBorder border = new CellBorder(CellBorderStyle.Thin, new ThemableColor(System.Windows.Media.Color.FromArgb(255, 0, 0, 0)));
                gridHeaderRowStyle.LeftBorder = border;
                gridHeaderRowStyle.RightBorder = border;

                foreach (var group in groups)
                {
                    CellIndex startIndex = new CellIndex(startRowIndex, startColumnIndex);
                    // Each group spans as many cells as it has columns; the compound assignment
                    // moves startColumnIndex to the group's last cell. For example, starting at 2,
                    // a three-column group covers 2 to 4, the increment below moves to 5, and a
                    // two-column group then covers 5 to 6.
                    CellIndex endIndex = new CellIndex(startRowIndex, startColumnIndex += (group.Value.Item2 - 1));
                    worksheet.Cells[startIndex, endIndex].SetValue(group.Value.Item1);

                    worksheet.Cells[startIndex, endIndex].SetStyleName("GridHeaderRowStyle");
                    worksheet.Cells[startIndex, endIndex].SetFontSize(PointToPixelConverter(11));
                    // The value and style are set on the whole range before merging, so the merged
                    // cell keeps the group title and formatting.
                    worksheet.Cells[startIndex, endIndex].Merge();

                    startColumnIndex++;
                }

            }

        }

        /// <summary>
        /// Get group header details
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="columns"></param>
        /// <returns></returns>
        private Dictionary<string, Tuple<string, int>> GetGroupHeaderDetails(VGridView grid, IList<GridViewBoundColumnBase> columns)
        {
            // Returns null when the grid has no column groups; AddGroupHeaderRow then writes
            // nothing.
            Dictionary<string, Tuple<string, int>> groupheaders = null;
            if (grid.ColumnGroups != null && grid.ColumnGroups.Count > 0)
            {
                // Maps each group's name to its header. ToDictionary throws if two groups share a
                // name.
                Dictionary<string, object> headerByGroupName = grid.ColumnGroups.ToDictionary(obj => obj.Name, obj => obj.Header);
                // Columns are grouped by group name and columns without a group are dropped; each
                // entry holds the group's header text and its column count. The indexer throws
                // KeyNotFoundException if a column names a group the grid does not define.
                groupheaders = columns.GroupBy(obj => obj.ColumnGroupName).Where(obj => !string.IsNullOrWhiteSpace(obj.Key)).
                    ToDictionary(obj => obj.Key, obj => new Tuple<string, int>(headerByGroupName[obj.Key].ToString(), obj.ToList().Count));
            }
            return groupheaders;
        }

        /// <summary>
        /// Add header row
        /// </summary>
        /// <param name="workbook"></param>
        /// <param name="worksheet"></param>
        /// <param name="rowindex"></param>
        /// <param name="columns"></param>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int rowindex, IList<GridViewBoundColumnBase> columns)
        {
            int colIndex = 0;

            worksheet.Rows[rowindex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));
            CellStyle gridHeaderRowStyle;
            if (!workbook.Styles.Contains("GridHeaderRowStyle"))
            {
                gridHeaderRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            } else
            {
                gridHeaderRowStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
            }
            gridHeaderRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(gridHeaderRowStyle);

            for (int i = 0; i < columns.Count; i++)
            {
                // Headers that are TextBlocks export their Text; anything else exports its
                // ToString() value.
                if (columns[i].Header is System.Windows.Controls.TextBlock)
                {
                    worksheet.Cells[rowindex, colIndex + i].SetValue((columns[i].Header as System.Windows.Controls.TextBlock).Text);
                } else
                {
                    worksheet.Cells[rowindex, colIndex + i].SetValue(columns[i].Header.ToString());
                }
                // Applies the header style prepared above to every header cell in the row.
                worksheet.Cells[rowindex, colIndex + i].SetStyleName("GridHeaderRowStyle");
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
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            // The style is added without a prior existence check; the workbook is created fresh in
            // CreateWorkbook for each export.
            CellStyle gridDataRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            gridDataRowStyle = SpreadsheetHelper.SetGridDataRowStyle(gridDataRowStyle);

            for (int rowIndex = 0; rowIndex < items.Count; rowIndex++)
            {
                if (rowIndex == 0)
                {
                    // The first item's row is sized at 40 points and every later one at 20 points,
                    // indexed by item position.
                    worksheet.Rows[rowIndex].SetHeight(new RowHeight(PointToPixelConverter(40), true));
                } else
                {
                    worksheet.Rows[rowIndex].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                }
                for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
                {
                    // Each cell's value is read through the column's own binding for that item, so
                    // it matches the column's bound data.
                    object cellvalue = columns[columnIndex].GetValueForItem(items[rowIndex]);
                    int spreadsheetRowIndex = startRowIndex + rowIndex;
                    int spreadsheetColumnIndex = startColumnIndex + columnIndex;
                    // Null or blank values leave the cell empty and unstyled; everything else is
                    // written as text via ToString(), so numbers and dates are exported as strings
                    // formatted in the current culture.
                    if (cellvalue != null && !string.IsNullOrWhiteSpace(cellvalue.ToString()))
                    {
                        worksheet.Cells[spreadsheetRowIndex, spreadsheetColumnIndex].SetValue(cellvalue.ToString());
                        worksheet.Cells[spreadsheetRowIndex, spreadsheetColumnIndex].SetStyleName("GridDataRowStyle");
                    }
                }
            }
        }

        /// <summary>
        /// To set Header for the Worksheet
        /// </summary>
        /// <param name="worksheet"></param>
        private void SetHeader(Worksheet worksheet)
        {
            // Fixed row heights for the title and header area; for example, 20.75 points becomes
            // about 27.67 pixels.
            worksheet.Rows[4].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[5].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[6].SetHeight(new RowHeight(PointToPixelConverter(15), true));
            worksheet.Rows[7].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[8].SetHeight(new RowHeight(PointToPixelConverter(35.50), true));
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].Merge();
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetIsBold(true);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetFontSize(PointToPixelConverter(13));
            // The first title row shows the Header property value across merged columns 0 to 2.
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetValue(this._header);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].Merge();
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetIsBold(true);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetFontSize(PointToPixelConverter(13));
            // The second title shows the number of loaded requests; for example, 42 items give
            // "Job Request History (42)". It counts Requests, not the grid's items.
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetValue("Job Request History (" + Convert.ToString(Requests != null ? Requests.Count() : 0) + ")");
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
        }

        /// <summary>
        /// For point to pixel converter
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        private double PointToPixelConverter(double point)
        {
            // Treats one pixel as 0.75 points, so for example 15 points gives 20 pixels and 11
            // points about 14.67.
            return point / 0.75;
        }

        public override void Cleanup()
        {
            if (_requests != null)
            {
                // The collection cleans up its items, and the selected request is cleaned up
                // separately below.
                _requests.Cleanup();
                _requests = null;
            }

            if (_selectedRequest != null)
            {
                _selectedRequest.Cleanup();
                _selectedRequest = null;
            }

            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }

            if (_contextMenu != null)
            {
                if (_contextMenu.Any())
                {
                    // Each menu item is cleaned up before the list is cleared.
                    _contextMenu.ForEach(item => item.Cleanup());
                }
                _contextMenu.Clear();
                _contextMenu = null;
            }

            // The commands are dropped so lazy getters would build new ones; the base cleanup runs
            // last, after this class's own state is released.
            _viewCommand = null;

            if (_exportToExcelCommand != null)
            {
                _exportToExcelCommand = null;
            }

            if (_cultureToRestore != null)
            {
                _cultureToRestore = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
