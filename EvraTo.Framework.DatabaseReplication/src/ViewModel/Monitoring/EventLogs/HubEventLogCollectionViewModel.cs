/*
 * Backs a scrolling, paged list of event log entries with selection-driven commands to mark
 * entries reviewed, add comments, delete them, and export the visible grid to an Excel workbook.
 * Pages are fetched from the replication API using the search filter set through SetFilters, and
 * each result is wrapped in an EventLogDetailViewModel. Review and delete share one pattern: mark
 * busy, swap in a fresh cancellation token, call the API with the selected ids and site id, then
 * alert and refresh on success. Export relies on a grid captured in a static field by an attached
 * property, so that property must be set on the grid before export runs. The thread culture is
 * switched to the grid's language for the duration of the export.
 */
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.EventLogs
{
    /// <summary>
    /// List view model whose commands are re-evaluated after every page load and every selection
    /// change, both of which go through RaiseCommandChanges.
    /// </summary>
    public class HubEventLogCollectionViewModel : BaseScrollCollection<EventLogDetailViewModel>
    {
        /// <summary>
        /// SetFilters writes the backing field directly, so that path raises no property change
        /// notification, while this setter does.
        /// </summary>
        public EventLogSearchRequest EventLogSearchFilter { get => _eventLogSearchFilter; set => Set(() => EventLogSearchFilter, ref _eventLogSearchFilter, value); }
        private EventLogSearchRequest _eventLogSearchFilter;

        private SpecialisedObservableCollection<MenuItem> _contextMenu;
        /// <summary>
        /// Built on first access and released in Cleanup, after which the next access builds a new
        /// menu.
        /// </summary>
        public SpecialisedObservableCollection<MenuItem> ContextMenu { get => _contextMenu ?? (_contextMenu = InitialiseContextMenu()); }

        private RelayCommand _addCommentCommand;
        public RelayCommand AddCommentCommand
        {
            get
            {
                return _addCommentCommand ?? (_addCommentCommand = new RelayCommand(AddComment, CanAddComment));
            }
        }
        private RelayCommand _reviewCommand;
        public RelayCommand ReviewCommand
        {
            get
            {
                return _reviewCommand ?? (_reviewCommand = new RelayCommand(ReviewComment, CanReviewComment));
            }
        }
        private RelayCommand _deleteCommand;
        public RelayCommand DeleteCommand
        {
            get
            {
                return _deleteCommand ?? (_deleteCommand = new RelayCommand(DeleteComment, CanDeleteComment));
            }
        }
        private RelayCommand _exportCommand;
        public RelayCommand ExportCommand
        {
            get
            {
                return _exportCommand ?? (_exportCommand = new RelayCommand(Export, CanExport));
            }
        }
        /// <summary>
        /// The selection-changed callback parameter is accepted but not stored. RaiseCommandChanges
        /// runs as the refresh-completion callback, which also clears the busy mark that GetItems
        /// sets.
        /// </summary>
        public HubEventLogCollectionViewModel(INavigationContext context, Action onHubEventLogSelectionChanged)
            : base(context, false)
        {
            AutoPage = true;
            OnRefreshComplete = RaiseCommandChanges;
        }

        private bool CanExport()
        {
            // Export needs at least one loaded item and no operation in progress.
            return Items != null && Items.Any() && !IsBusy;
        }

        /// <summary>
        /// Registered under the name "DataGrid" so it pairs with the SetDataGrid and GetDataGrid
        /// accessors below.
        /// </summary>
        public static readonly DependencyProperty VGridViewProperty =
            DependencyProperty.RegisterAttached("DataGrid", typeof(VGridView), typeof(HubEventLogCollectionViewModel), new FrameworkPropertyMetadata(OnDataGridChanged));

        /// <summary>
        /// Static, so it holds the last grid captured by any instance, and all instances export
        /// from that same grid.
        /// </summary>
        private static VGridView dataGrid=null;
        public static void SetDataGrid(DependencyObject element, VGridView value)
        {
            element.SetValue(VGridViewProperty, value);
        }

        public static VGridView GetDataGrid(DependencyObject element)
        {
            return (VGridView)element.GetValue(VGridViewProperty);
        }        
        public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs eventArgs)
        {
            // Stores the element the property is set on, not the new value; it becomes null if
            // that element is not a VGridView.
            dataGrid = obj as VGridView;
        }

        private void Export()
        {
            ExportReplicationRoomDetails();
        }


        /// <summary>
        /// Passed to the comment dialog as its completion callback so the list reloads after a
        /// save.
        /// </summary>
        private void RefreshParentAfterSave()
        {
            Refresh();
        }

        private bool CanAddComment()
        {
            // Every selected row must carry an entity; one row with a null Entity disables the
            // command for the whole selection.
            return SelectedItems != null && SelectedItems.Any() && !SelectedItems.Any(x => x.Entity == null);
        }

        private bool CanReviewComment()
        {
            // Also needs at least one unreviewed entry, e.g. two selected rows with one reviewed
            // stays enabled, but two reviewed rows disable it.
            return SelectedItems != null && SelectedItems.Any() && !SelectedItems.Any(x => x.Entity == null) && SelectedItems.Any(x => !x.Entity.IsReviewed);
        }

        private bool CanDeleteComment()
        {
            return SelectedItems != null && SelectedItems.Any() && !SelectedItems.Any(x => x.Entity == null);
        }

        private void AddComment()
        {
            if (SelectedItems != null && !SelectedItems.Any(x => x.Entity == null))
            {
                // Site id falls back to 0 when no filter is set or its SiteId is null; the same
                // rule is used for review and delete.
                VMService.ModuleNavigationService.DatabaseReplication.NavigateEventLogDialog(NavigationContext, SelectedItems.Select(x => x.EventLogId).ToList(), _eventLogSearchFilter != null ? _eventLogSearchFilter.SiteId.GetValueOrDefault() : 0, RefreshParentAfterSave);
            }
        }

        private void ReviewComment()
        {
            if (SelectedItems != null)
            {
                // The task is not awaited, so the command returns at once and the outcome is
                // reported by the alerts inside ReviewedEventLogdAsync.
                var task = ReviewedEventLogdAsync();
            }
        }

        private void DeleteComment()
        {
            if (CanDeleteComment())
            {
                VMService.DialogService.Confirm("Are you sure you want to delete the selected item?",
                    (confirmed) =>
                    {
                        // A null result from the dialog counts as not confirmed, so only an
                        // explicit yes deletes.
                        if (confirmed.HasValue && confirmed.Value) { var task = DeleteEventLogdAsync(); }
                    });
            }
        }

        private async Task ReviewedEventLogdAsync()
        {
            AddIsBusy();
            // The previous token is released before a new one is created, so this call runs under
            // its own token.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            // Starts false so a cancelled call or an empty selection ends in the failure alert
            // rather than the success one.
            var response = false;
            try
            {
                if (SelectedItems != null && SelectedItems.Any())
                {
                    var _user = await VMService.UserSessionData.GetCurrentUser();
                    EventLogsCommentRequest request = new EventLogsCommentRequest
                    {
                        eventLogIds = SelectedItems.Select(x => x.EventLogId).ToList(),
                        userId = _user != null ? _user.UserId : "",
                        SiteId = _eventLogSearchFilter != null ? _eventLogSearchFilter.SiteId.GetValueOrDefault() : 0
                    };
                    response = await VMService.DataService.ReplicationCoreAPI.MarkLogsAsReviewed(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // Evaluated after the finally block, so the busy mark is already cleared when the
            // alert is shown.
            if (response)
            {
                VMService.DialogService.AlertOnUI(MessageType.Confirmation, "Event logs reviewed successfully.");
                // Reloads the list so the reviewed state of the entries is shown from the server.
                Refresh();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Event logs review failed!");
            }
        }

        private async Task DeleteEventLogdAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            var response = false;
            try
            {
                if (SelectedItems != null && SelectedItems.Any())
                {
                    // Unlike the review request, no user id is set here.
                    EventLogsCommentRequest request = new EventLogsCommentRequest
                    {
                        eventLogIds = SelectedItems.Select(x => x.EventLogId).ToList(),
                        SiteId = _eventLogSearchFilter != null ? _eventLogSearchFilter.SiteId.GetValueOrDefault() : 0
                    };
                    response = await VMService.DataService.ReplicationCoreAPI.DeleteEventLogs(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (response)
            {
                VMService.DialogService.AlertOnUI(MessageType.Confirmation, "Event logs deleted successfully.");
                Refresh();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Event logs deletion failed!");
            }
        }

        /// <summary>
        /// Creates the context menu.
        /// </summary>
        private SpecialisedObservableCollection<MenuItem> InitialiseContextMenu()
        {
            SpecialisedObservableCollection<MenuItem> menu = new SpecialisedObservableCollection<MenuItem>();
            menu.Add(new MenuItem() { Label = "Mark as Reviewed", Command = ReviewCommand, Icon = new ResourceIcon("MarkAsReviewedGeometry") });
            menu.Add(new MenuItem() { Label = "Add Comment", Command = AddCommentCommand, Icon = new ResourceIcon("AddCommentGeometry") });
            menu.Add(new MenuItem() { Label = "Delete", Command = DeleteCommand, Icon = new ResourceIcon("DeleteGeometry"), EllipseSize = 16 });
            menu.Add(new MenuItem() { Label = "Export", Command = ExportCommand, Icon = new ResourceIcon("ExportGeometry") });
            return menu;
        }


        public void SetFilters(EventLogSearchRequest eventLogSearchFilter)
        {
            _eventLogSearchFilter = eventLogSearchFilter;
        }
        /// <summary>
        /// Raises all command property changes.
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Clears the busy mark added in GetItems once a page has loaded or the selection
            // changes.
            if (IsBusy)
            {
                RemoveIsBusy();
            }

            if (AddCommentCommand != null) { AddCommentCommand.RaiseCanExecuteChanged(); }
            if (ReviewCommand != null) { ReviewCommand.RaiseCanExecuteChanged(); }
            if (DeleteCommand != null) { DeleteCommand.RaiseCanExecuteChanged(); }
            // Uses the field instead of ExportCommand so the export command is not created just to
            // be notified; the other three getters create their commands if needed.
            if (_exportCommand != null) { _exportCommand.RaiseCanExecuteChanged(); }
        }
        /// <summary>
        /// Gets a page of event logs from the server with provided paging request
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="token">The token.</param>
        /// <returns>ScrollResult&lt;List&lt;EventLogDetailViewModel&gt;&gt;.</returns>
        protected override async Task<ScrollResult<List<EventLogDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Marks busy only once, so loading a page while another operation is busy does not add
            // a second mark.
            if (!IsBusy)
            {
                AddIsBusy();
            }
            PagedResponse<List<EventLogDetail>> siteEventLog = null;
            try
            {
                // The JSON round trip copies the base paging properties by name into the API's
                // request type, and then the current filter is attached as the request entity.
                var pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<EventLogSearchRequest>>(JsonConvert.SerializeObject(request));
                pagedRequest.RequestEntity = _eventLogSearchFilter;
                siteEventLog = await VMService.DataService.ReplicationCoreAPI.GetEventLogDetailPaged(pagedRequest, token);
            }
            catch (OperationCanceledException) { }

            // A null response, a null Result, or an empty list all produce EmptyResult.
            if (siteEventLog != null && siteEventLog.Result != null && siteEventLog.Result.Any())
            {
                List<EventLogDetailViewModel> vms = siteEventLog.Result.Select(x => new EventLogDetailViewModel(x, NavigationContext)).ToList();
                // Paging totals are passed through from the server response so the base class can
                // decide whether more pages remain.
                return new ScrollResult<List<EventLogDetailViewModel>>(vms, siteEventLog.TotalPages, siteEventLog.TotalRecords, siteEventLog.PageSize, siteEventLog.PageNumber);
            }
            return ScrollResult<List<EventLogDetailViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemsChanged(IEnumerable<EventLogDetailViewModel> items)
        {
            base.OnSelectedItemsChanged(items);
            // Selection drives every can-execute predicate here, so each change re-evaluates all
            // four commands.
            RaiseCommandChanges();
        }

        public override void Refresh()
        {
            // Refresh turns automatic paging back on, while Reset turns it off before resetting.
            AutoPage = true;
            base.Refresh();
        }

        public override void Reset()
        {
            AutoPage = false;
            base.Reset();
        }

        /// <summary>
        /// Cleans up this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Drops the filter, the menu and the four commands; the commands are re-created lazily
            // if accessed again.
            if (_eventLogSearchFilter != null)
            {
                _eventLogSearchFilter = null;
            }

            if (_contextMenu != null)
            {
                _contextMenu.CleanupItems();
                _contextMenu.Cleanup();
                _contextMenu = null;
            }

            _addCommentCommand = null;
            _exportCommand = null;
            _reviewCommand = null;
            _deleteCommand = null;
            base.Cleanup();
        }



        private void ExportReplicationRoomDetails()
        {
            // Switches the thread culture to the grid's language first, because cell values are
            // written as strings via ToString, which formats with the current culture.
            SetCulture();
            var workbookFormatProvider = new XlsxFormatProvider();
            SaveFileDialog dialog = new SaveFileDialog();
            // Slashes from the short date are turned into dashes, and hour, minute and second are
            // not zero-padded, so 9:05:07 gives the suffix "_9-5-7".
            dialog.FileName = string.Format("EventLogs_{0}_{1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            // The filter pattern is taken from the provider's first supported extension.
            dialog.Filter = string.Format("{0} Excel Files|*{1}", null, workbookFormatProvider.SupportedExtensions.First());
            if (dialog.ShowDialog() != DialogResult.Cancel)
            {
                using (Stream output = dialog.OpenFile())
                {
                    var workbook = CreateWorkbook(dataGrid);
                    workbookFormatProvider.Export(workbook, output);
                }
            }
            else
            {
                // Clearing the name on cancel makes the check after RestoreCulture skip the
                // success alert and the file open.
                dialog.FileName = string.Empty;
            }
            RestoreCulture();
            if (dialog != null && !string.IsNullOrEmpty(dialog.FileName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Confirmation, "Data Exported Successfully");
                // Opens the saved workbook with the program the shell associates with its
                // extension.
                System.Diagnostics.Process.Start(dialog.FileName);
            }
        }

        /// <summary>
        /// Builds a single-sheet workbook mirroring the grid's visible bound columns in display
        /// order, with an optional header row followed by one row per grid item.
        /// </summary>
        private Workbook CreateWorkbook(RadGridView grid)
        {
            var workbook = new Workbook();
            var worksheet = workbook.Worksheets.Add();
            // Undo history is turned off, since the workbook is only built for export.
            workbook.History.IsEnabled = false;
            var columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            // Hidden columns are removed after ordering, so the sheet columns follow on-screen
            // order without gaps.
            columns.RemoveAll(x => x.IsVisible == false);
            int rowIndex = 0;
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);
            worksheet = SpreadsheetHelper.SetFormatForColumn(worksheet, columns);
            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, worksheet, rowIndex, columns);
                // With headers shown the data starts on row 1; otherwise it starts on row 0.
                rowIndex = 1;
            }
            AddDataRows(workbook, worksheet, rowIndex, 0, grid.Items, columns);
            return workbook;
        }


        private void SetWorkBookHeader(Workbook workbook, Worksheet worksheet, int rowIndex, int count)
        {
            // Merges row 0 from column 0 through column count, which is count plus one cells, and
            // styles it as a bold left-aligned title.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, count)].Merge();
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, count)].SetFontSize(PointToPixelConverter(11));
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, count)].SetIsBold(true);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, count)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, count)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
        }

        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int rowindex, IList<GridViewBoundColumnBase> columns)
        {
            int startColumnIndex = 0;
            worksheet.Rows[rowindex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));
            // Reuses the named style when the workbook already has it and creates it otherwise,
            // then applies the helper's header formatting.
            var gridHeaderRowStyle = workbook.Styles.Contains("GridHeaderRowStyle") ? workbook.Styles.GetByName("GridHeaderRowStyle") : workbook.Styles.Add("GridHeaderRowStyle");
            gridHeaderRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(gridHeaderRowStyle);
            for (int i = 0; i < columns.Count; i++)
            {
                // A TextBlock header is exported as its text; any other header object is exported
                // via ToString.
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
            // Added without an existence check; CreateWorkbook calls this once on a new workbook.
            var gridDataRowStyle = workbook.Styles.Add("GridDataRowStyle");
            gridDataRowStyle = SpreadsheetHelper.SetGridDataRowStyle(gridDataRowStyle);
            for (int j = 0; j < items.Count; j++)
            {
                worksheet.Rows[startRowIndex + j].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                for (int i = 0; i < columns.Count; i++)
                {
                    // Reads the bound value for the item; null becomes an empty string, and every
                    // other value is written as its text form.
                    object o = columns[i].GetValueForItem(items[j]);
                    int currentRow = startRowIndex + j;
                    int currentColumnIndex = startColumnIndex + i;
                    worksheet.Cells[currentRow, currentColumnIndex].SetValue(o != null ? o.ToString() : string.Empty);
                    worksheet.Cells[currentRow, currentColumnIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }

        private double PointToPixelConverter(double point)
        {
            // Converts points to pixels at 0.75 points per pixel, e.g. 30.75 pt gives 41, 20 pt
            // gives about 26.67, and 11 pt gives about 14.67.
            return point / 0.75;
        }
        /// <summary>
        /// Holds the culture to put back after export; it stays null when no switch was made.
        /// </summary>
        private CultureInfo cultureToRestore;
        private void SetCulture()
        {
            // Reads the static grid, so the DataGrid attached property must have been set before
            // export.
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo culture = null;
                culture = dataGrid.Language.GetSpecificCulture();
                // Only switches when the names differ, ignoring case, so an export in the grid's
                // own culture leaves nothing to restore.
                if (!Thread.CurrentThread.CurrentCulture.Name.Equals(culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        private void RestoreCulture()
        {
            // Does nothing when SetCulture made no switch, and clears the saved culture so a later
            // export starts fresh.
            if (cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = cultureToRestore;
                cultureToRestore = null;
            }
        }
    }
}
