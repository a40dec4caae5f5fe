/*
 * Backs a paged, server-filtered grid of failed replication records and the actions a user can
 * take on the selected rows. Pages are fetched through GetItems, using the filter last passed to
 * SetFilters, and each record is wrapped for display. Selection changes and refresh completion
 * re-evaluate every command's CanExecute, and each status action sends the selected rows' table
 * IDs and primary keys to the replication API, then refreshes on success. Export depends on a grid
 * having been captured first through the DataGrid attached property. It then writes that grid's
 * visible bound columns to an xlsx file while the thread culture is switched to the grid's
 * language.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.DatabaseReplication.Data;
using EvraTo.Framework.Resource.Controls;
using CorePaged = EvraTo.DataServices.Shared.Contracts;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;
using Telerik.Windows.Documents.Spreadsheet;
using EvraTo.Framework.Resource.Helpers;
using Telerik.Windows.Controls.GridView;
using System.IO;
using Telerik;
using System.Collections;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Diagnostics;
using Newtonsoft.Json;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;




namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.FailedRecord
{
    /// <summary>
    /// Failed Record Collection view Model
    /// </summary>
    public class FailedRecordCollectionViewModel : BaseScrollCollection<FailedRecordDetailsViewModelWrapper>
    {

        #region Fields

        /// <summary>
        /// Chooses the direction of every update: true sends "In" with the on-vessel statuses,
        /// false sends "Out" with the archived statuses.
        /// </summary>
        private bool _isOnVesselSelected;
        /// <summary>
        /// Sent as the RequestEntity of every page request, so changing it affects the next fetch.
        /// </summary>
        private FailedRecordFilter _failedRecordSearchFilter;
        private SpecialisedObservableCollection<MenuItem> _contextMenu;

        /// <summary>
        /// Command fields are created lazily by their property getters and set back to null in
        /// Cleanup, so the next access after Cleanup builds a fresh command.
        /// </summary>
        private RelayCommand _markedAsProcessedCommand;
        private RelayCommand _reFlagForNextExportCommand;
        private RelayCommand _markAsIgnoredCommand;
        private RelayCommand _viewHistoryForFailedRecordCommand;
        private RelayCommand _forceRecordRequestCommand;
        private RelayCommand _exportCommand;
        /// <summary>
        /// Non-null only between SetCulture and RestoreCulture, and only when SetCulture actually
        /// replaced the thread culture.
        /// </summary>
        private CultureInfo cultureToRestore;

        /// <summary>
        /// Registered under the name "DataGrid" and read and written through SetDataGrid and
        /// GetDataGrid; each change is routed to OnDataGridChanged, which captures the grid used by
        /// export.
        /// </summary>
        public static readonly DependencyProperty VGridViewProperty =
            DependencyProperty.RegisterAttached("DataGrid", typeof(VGridView), typeof(FailedRecordCollectionViewModel),
            new FrameworkPropertyMetadata(OnDataGridChanged));
        /// <summary>
        /// Static, so it is shared by every instance of this view model: the grid attached most
        /// recently is the one that SetCulture and CreateWorkbook read.
        /// </summary>
        private static VGridView dataGrid = null;


        #endregion

        /// <summary>
        /// Indicates whether the data is for on vessel or onshore
        /// </summary>
        public bool IsOnVesselSelected
        {
            // The context menu copies this value into each item's IsVisible when the menu is first
            // built, so changing it later does not change menu visibility.
            get
            {
                return _isOnVesselSelected;
            }
            set
            {
                // Set raises PropertyChanged only when the value actually changes.
                Set(() => IsOnVesselSelected, ref _isOnVesselSelected, value);
            }
        }

        /// <summary>
        /// Fialed Record Filter
        /// </summary>
        public FailedRecordFilter FailedRecordSearchFilter
        {
            // Exposed for binding; SetFilters writes the backing field directly and raises no
            // change notification.
            get
            {
                return _failedRecordSearchFilter;
            }

            set
            {
                Set(() => FailedRecordSearchFilter, ref _failedRecordSearchFilter, value);
            }
        }

        /// <summary>
        /// Contextual menu items for Failed Record Grid/TreeList
        /// </summary>
        public SpecialisedObservableCollection<MenuItem> ContextMenu
        {
            // Built on first access and cached until Cleanup clears it.
            get
            {
                return _contextMenu ?? (_contextMenu = InitialiseContextMenu());
            }
        }

        /// <summary>
        /// Command to mark Failed Record status to Marked as procssed
        /// </summary>
        public RelayCommand MarkedAsProcessedCommand
        {
            get
            {
                // CanSetMarkedAsProcessed is re-queried whenever RaiseCommandChanges runs, which
                // happens after a refresh and after a selection change.
                return _markedAsProcessedCommand ?? (_markedAsProcessedCommand = new RelayCommand(SetMarkedAsProcessed, CanSetMarkedAsProcessed));
            }
        }

        /// <summary>
        /// Command to re-flag failed Record(s) when the selected records are with status process
        /// </summary>
        public RelayCommand ReFlagForNextExportCommand
        {
            get
            {
                // Only enabled on vessel, and only when every selected record already has the
                // Reflagged status.
                return _reFlagForNextExportCommand ?? (_reFlagForNextExportCommand = new RelayCommand(SetReFlagForNextExport, CanSetReFlagForNextExport));
            }
        }

        /// <summary>
        /// Command to view the history of the selected Failed Record
        /// </summary>
        public RelayCommand ViewHistoryForFailedRecordCommand
        {
            get
            {
                // Enabled only when exactly one record is selected, because the history dialog
                // takes a single table and key.
                return _viewHistoryForFailedRecordCommand ?? (_viewHistoryForFailedRecordCommand = new RelayCommand(ViewHistoryForFailedRecord, CanViewHistoryForFailedRecordCommand));
            }
        }

        /// <summary>
        /// Command to force a request for the selected Failed Record(s)
        /// </summary>
        public RelayCommand ForceRecordRequestCommand
        {
            get
            {
                // Enabled only when the on-vessel view is not selected and at least one selected
                // record has a pending request.
                return _forceRecordRequestCommand ?? (_forceRecordRequestCommand = new RelayCommand(ForceRecordRequest, CanForceRecordRequest));
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context"></param>
        /// <param name="onFailedRecordSelectionChanged"></param>
        public FailedRecordCollectionViewModel(INavigationContext context, Action onFailedRecordSelectionChanged)
            : base(context, false)
        {
            // In the designer, two sample rows are added so the grid layout can be previewed
            // without any service calls.
            if (IsInDesignMode)
            {
                Items.Add(new FailedRecordDetailsViewModelWrapper()
                {
                    VesselID = "GLAS00003173",
                    VesselName = "ALYARMOUK",
                    VesselShortName = "ALYAR",
                    TableName = "COMPSERV",
                    UniqueIdentifierField = "CMS_ID",
                    UniqueIdentifierValue = "MONT00003186",
                    PrimaryKeyValues = "CMP_ID: ALCE00105036, CMT_ID: AGEN",
                    ReferenceFailedTable = "COMPANY",
                    FailedDate = DateTime.Now,
                    ErrorMsg = "2627",
                    OperationType = "Insertion",
                    RequestSend = "Yes",
                    FailedRecordStatus = "Processed",
                    RetryCount = 5
                });

                Items.Add(new FailedRecordDetailsViewModelWrapper()
                {
                    VesselID = "GLAS00000010",
                    VesselName = "SALARIUM",
                    VesselShortName = "NANTI",
                    TableName = "COMPANY",
                    UniqueIdentifierField = "CMP_ID",
                    UniqueIdentifierValue = "FRIG00087623",
                    PrimaryKeyValues = "CMP_ID: FRIG00087623",
                    FailedDate = DateTime.Now,
                    ErrorMsg = "0",
                    OperationType = "Updation",
                    RequestSend = "No",
                    FailedRecordStatus = "Unprocessed",
                    RetryCount = 2
                });
            }
            // Turns on automatic paging in the base collection; Cleanup turns it off again.
            AutoPage = true;
            // After each refresh the items and selection may have changed, so every command's
            // enabled state is re-evaluated.
            OnRefreshComplete += RaiseCommandChanges;
        }

        /// <summary>
        /// Command to Export the Data
        /// </summary>
        public RelayCommand ExportCommand
        {
            get
            {
                // CanExport is re-evaluated through RaiseCommandChanges like the other commands.
                return _exportCommand ?? (_exportCommand = new RelayCommand(Export,
                       CanExport));
            }
        }


        /// <summary>
        /// returns true if there is any data in the filtered grid
        /// </summary>
        /// <returns></returns>
        private bool CanExport()
        {
            // Also false while a fetch or force request holds the busy state, so an export cannot
            // start during loading.
            return Items != null && Items.Any() && !IsBusy;
        }


        /// <summary>
        /// To export the filtered results from grid to excel sheet.
        /// </summary>
        private void Export()
        {
            // Exports whatever the attached grid holds, not the Items collection directly.
            ExportFailedRecordList();
        }

        /// <summary>
        /// Returns true if one Failed Record is selected 
        /// </summary>
        /// <returns></returns>
        private bool CanViewHistoryForFailedRecordCommand()
        {
            // Both checks are needed: SelectedItem can be set while several rows are selected, and
            // Count must be exactly 1.
            return SelectedItem != null && SelectedItems.Count() == 1;
        }

        /// <summary>
        /// Command to view the hisotry for selected the Failed Record
        /// </summary>
        private void ViewHistoryForFailedRecord()
        {
            // TableID.Value throws if the selected record has no table ID, so history can only be
            // opened for rows that carry one.
            if (SelectedItem != null)
            {
                VMService.ModuleNavigationService.DatabaseReplication.NavigateToShowHistoryForFailedRecordsDialog(NavigationContext, SelectedItem.SiteId, SelectedItem.VesselName, SelectedItem.TableID.Value, SelectedItem.TableName, SelectedItem.UniqueIdentifierValue);
            }
        }

        /// <summary>
        /// Returns ture if we can selected Failed Record(s) to Marked as Processed
        /// </summary>
        /// <returns></returns>
        private bool CanSetMarkedAsProcessed()
        {
            // True when at least one selected row is both flagged IsSelected and has a pending
            // request; the update itself still sends every selected row.
            return SelectedItems != null && SelectedItems.Any(x => (x.IsSelected && (x.IsRequestPending)));
        }

        /// <summary>
        /// Returns ture if we can selected Failed Record(s) to Re- flag for Next Export
        /// </summary>
        /// <returns></returns>
        private bool CanSetReFlagForNextExport()
        {
            // All records must be Reflagged; an empty selection fails because of the Any check,
            // even though All on an empty sequence would be true.
            return (IsOnVesselSelected && SelectedItems != null && SelectedItems.Any() && SelectedItems.All(x => x.FailedRecordStatusId == int.Parse(EnumsHelper.GetKeyValue(FailedRecordStatus.Reflagged))));
        }

        /// <summary>
        /// Command to mark the Failed Record as Processed
        /// </summary>
        private void SetMarkedAsProcessed()
        {
            // Re-checks the predicate because the command may run without a fresh CanExecute
            // query; the task is discarded, so any failure is reported only through the alerts
            // inside it.
            if (CanSetMarkedAsProcessed())
                _ = SetMarkedAsProcessedAsync();
        }

        /// <summary>
        /// Sends one status update covering every selected row. It then shows a success alert and
        /// refreshes, or shows an error alert when the API returns false or the call is cancelled.
        /// </summary>
        private async Task SetMarkedAsProcessedAsync()
        {
            bool result = false;
            // Releases the currently held cancellation token before a new one is created for this
            // request.
            ReleaseCurrentCancelationToken();
            UpdateFailedRecordInfo updateFailedRecordInfo = new UpdateFailedRecordInfo();
            // On vessel, the target status is Processed; onshore, the same action archives the
            // records instead.
            updateFailedRecordInfo.FailedRecordStatusId = IsOnVesselSelected ? int.Parse(EnumsHelper.GetKeyValue(FailedRecordStatus.Processed)) : int.Parse(EnumsHelper.GetKeyValue(FailedRecordStatus.Archived));
            updateFailedRecordInfo.IsINOrOut = IsOnVesselSelected ? "In" : "Out";
            // A record with no table ID is sent with TableId 0, because GetValueOrDefault does not
            // throw.
            updateFailedRecordInfo.TableAndPkInfo = SelectedItems.Select(s => new FailedRecordTableAndPkInfo() { PrimaryKey = s.UniqueIdentifierValue, TableId = s.TableID.GetValueOrDefault() }).ToList();
            // Created before the await, so this request holds the current token.
            var token = CreateCurrentCancelationToken();
            try
            {
                // When no user session exists, UserId is left at its default and the update is
                // still sent.
                var _user = await VMService.UserSessionData.GetCurrentUser();
                if (_user != null)
                {
                    updateFailedRecordInfo.UserId = _user.UserId;
                }
                result = await VMService.DataService.ReplicationCoreAPI.UpdateFailedRecordStatus(updateFailedRecordInfo, token);
            }
            catch (OperationCanceledException)
            {
                // Do Nothing Operation Canceled
            }
            // A cancelled request leaves result false, so cancellation also shows the error alert.
            if (result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Conflicts are marked as processed successfully.");
                // A refresh reloads the pages, so rows whose status changed reflect the server
                // state.
                Refresh();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Conflicts mark as processed failed.");
            }
        }

        /// <summary>
        /// Returns true if we can apply Force Record Request
        /// </summary>
        /// <returns></returns>
        private bool CanForceRecordRequest()
        {
            // Restricted to the onshore view, so the request built below always uses "Out" when
            // the command is enabled.
            return !IsOnVesselSelected && SelectedItems != null && SelectedItems.Any(x => (x.IsRequestPending));
        }

        /// <summary>
        /// Command to mark the Failed Record as force send request
        /// </summary>
        private void ForceRecordRequest()
        {
            // Does not re-check CanForceRecordRequest and relies on the command's CanExecute gate;
            // the task is discarded.
            _ = ForceRecordRequestAsync();
        }

        /// <summary>
        /// Command to mark the Failed  as force send request
        /// </summary>
        private async Task ForceRecordRequestAsync()
        {
            // Sends every selected row, including any whose request is not pending.
            var FailedRecordTablesInfo = new FailedRecordTablesInfo();
            FailedRecordTablesInfo.TableAndPkInfo = SelectedItems.Select(s => new FailedRecordTableAndPkInfo() { PrimaryKey = s.UniqueIdentifierValue, TableId = s.TableID.GetValueOrDefault() }).ToList();
            FailedRecordTablesInfo.IsINOrOut = IsOnVesselSelected ? "In" : "Out";
            bool result = false;
            // The busy state is held for the whole call and released in finally, so CanExport and
            // the base collection see the view as busy until the request ends or throws.
            AddIsBusy();
            try
            {
                var _user = await VMService.UserSessionData.GetCurrentUser();
                // An empty user ID is sent when no user session exists, whereas the status updates
                // leave UserId unset in that case.
                FailedRecordTablesInfo.UserId = (_user != null) ? _user.UserId : "";
                // Creates a new token without releasing the current one first.
                result = await VMService.DataService.ReplicationCoreAPI.ForceFailedRecordsRequest(FailedRecordTablesInfo, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
                // Do Nothing Operation Canceled
            }
            finally
            {
                RemoveIsBusy();
            }
            // Cancellation leaves result false and is reported as a failure.
            if (result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Conflicts marked as force request successfully.");
                Refresh();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Conflicts marked as force request failed.");
            }
        }

        /// <summary>
        /// Command to Set the ReFlagRecord for next sychronization
        /// </summary>
        private void SetReFlagForNextExport()
        {
            // Only records still in Reflagged status are passed to the dialog, by their
            // FailedRecordId. Because the predicate requires every selected row to be Reflagged,
            // this filter keeps the whole selection.
            if (CanSetReFlagForNextExport())
            {
                // The dialog calls RefreshParentAfterSave when it saves, so the grid reloads with
                // the new statuses.
                VMService.ModuleNavigationService.DatabaseReplication.NavigateReFlagForNextExportDialog(NavigationContext,
                        SelectedItems.Where(x => (x.Entity.FailedRecordStatusId == int.Parse(EnumsHelper.GetKeyValue(FailedRecordStatus.Reflagged)))).Select(x => x.Entity.FailedRecordId).ToList(),
                        RefreshParentAfterSave);
            }
        }

        /// <summary>
        /// Refresh Parent-Grid after save
        /// </summary>
        private void RefreshParentAfterSave()
        {
            // Used as the dialog's callback so the parent grid's pages are reloaded after the
            // re-flag save.
            Refresh();
        }

        /// <summary>
        /// Command to mark a Failed Record as ignored
        /// </summary>
        public RelayCommand MarkAsIgnoredCommand
        {
            get
            {
                // Shares its enabling rule with MarkedAsProcessedCommand; only the target status
                // differs.
                return _markAsIgnoredCommand ?? (_markAsIgnoredCommand = new RelayCommand(
                       SetMarkAsIgnored, CanSetMarkAsIgnored));
            }
        }

        /// <summary>
        /// Returns ture if we can selected Failed Record(s) to mark as ignored
        /// </summary>
        /// <returns></returns>
        private bool CanSetMarkAsIgnored()
        {
            // Same condition as CanSetMarkedAsProcessed: at least one selected row with IsSelected
            // set and a pending request.
            return SelectedItems != null && SelectedItems.Any(x => (x.IsSelected && (x.IsRequestPending)));
        }

        /// <summary>
        /// Command to mark a Failed record as ignored
        /// </summary>
        private void SetMarkAsIgnored()
        {
            // The predicate is checked here and again inside the async method before anything is
            // sent.
            if (CanSetMarkAsIgnored())
                _ = SetMarkAsIgnoredAsync();
        }

        /// <summary>
        /// Command to mark the Failed Record as Ignored
        /// </summary>
        private async Task SetMarkAsIgnoredAsync()
        {
            // Rechecked because the selection may change between the command firing and this task
            // running.
            if (CanSetMarkAsIgnored())
            {
                bool result = false;
                ReleaseCurrentCancelationToken();
                UpdateFailedRecordInfo updateFailedRecordInfo = new UpdateFailedRecordInfo();
                // On vessel, records become Ignored; onshore, they become IgnoredArchived.
                updateFailedRecordInfo.FailedRecordStatusId = IsOnVesselSelected ? int.Parse(EnumsHelper.GetKeyValue(FailedRecordStatus.Ignored)) : int.Parse(EnumsHelper.GetKeyValue(FailedRecordStatus.IgnoredArchived));
                updateFailedRecordInfo.IsINOrOut = IsOnVesselSelected ? "In" : "Out";
                updateFailedRecordInfo.TableAndPkInfo = SelectedItems.Select(s => new FailedRecordTableAndPkInfo() { PrimaryKey = s.UniqueIdentifierValue, TableId = s.TableID.GetValueOrDefault() }).ToList();
                // The token for this request replaces the one released just above.
                var token = CreateCurrentCancelationToken();
                try
                {
                    var _user = await VMService.UserSessionData.GetCurrentUser();
                    if (_user != null)
                    {
                        updateFailedRecordInfo.UserId = _user.UserId;
                    }
                    result = await VMService.DataService.ReplicationCoreAPI.UpdateFailedRecordStatus(updateFailedRecordInfo, token);
                }
                catch (OperationCanceledException)
                {
                    // Do Nothing Operation Canceled
                }
                // Cancellation and a false API result both lead to the error alert.
                if (result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Conflicts are marked as ignored successfully.");
                    Refresh();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Conflict mark as ignored failed.");
                }
            }
        }

        /// <summary>
        /// Builds the six grid context actions, each bound to its lazily created command. Every
        /// item takes IsVisible from IsOnVesselSelected at build time, so in the onshore view the
        /// whole menu is hidden, including Export and Force Record Request.
        /// </summary>
        SpecialisedObservableCollection<MenuItem> InitialiseContextMenu()
        {
            SpecialisedObservableCollection<MenuItem> result = new SpecialisedObservableCollection<MenuItem>();
            result.Add(new MenuItem()
            {
                Label = "Marked as Processed",
                Command = MarkedAsProcessedCommand,
                Icon = new ResourceIcon("AuthorisedGeometry"),
                IsVisible = IsOnVesselSelected
            });
            result.Add(new MenuItem()
            {
                Label = "Re-flag for Next Export",
                Command = ReFlagForNextExportCommand,
                Icon = new ResourceIcon("ReFlagForNextExportGeometry"),
                IsVisible = IsOnVesselSelected
            });
            result.Add(new MenuItem()
            {
                Label = "Mark as Ignored",
                Command = MarkAsIgnoredCommand,
                Icon = new ResourceIcon("MarkAsIgnoredGeometry"),
                IsVisible = IsOnVesselSelected
            });

            result.Add(new MenuItem()
            {
                Label = "View History",
                Command = ViewHistoryForFailedRecordCommand,
                Icon = new ResourceIcon("HistoryGeometry"),
                IsVisible = IsOnVesselSelected
            });
            result.Add(new MenuItem()
            {
                Label = "Force Record Request",
                Command = ForceRecordRequestCommand,
                Icon = new ResourceIcon("ForceRecordGeometry"),
                IsVisible = IsOnVesselSelected
            });
            // Export is shown under the same visibility rule as the status actions.
            result.Add(new MenuItem()
            {
                Label = "Export",
                Command = ExportCommand,
                Icon = new ResourceIcon("ExcelExportGeometry"),
                IsVisible = IsOnVesselSelected
            });
            return result;
        }

        /// <summary>
        /// Sets the filter for failed record while doing server-side paging and filtering
        /// </summary>
        public void SetFilters(FailedRecordFilter failedRecordFilter)
        {
            // Writes the field without raising PropertyChanged and without triggering a fetch; the
            // new filter is used by the next GetItems call.
            _failedRecordSearchFilter = failedRecordFilter;
        }

        /// <summary>
        /// Sets the can execute for commands upon refresh
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Each command is checked for null because it exists only after its property was first
            // read; commands that do not exist yet are simply skipped.
            if (_markedAsProcessedCommand != null)
            {
                _markedAsProcessedCommand.RaiseCanExecuteChanged();
            }
            if (_reFlagForNextExportCommand != null)
            {
                _reFlagForNextExportCommand.RaiseCanExecuteChanged();
            }
            if (_markAsIgnoredCommand != null)
            {
                _markAsIgnoredCommand.RaiseCanExecuteChanged();
            }
            if (_viewHistoryForFailedRecordCommand != null)
            {
                _viewHistoryForFailedRecordCommand.RaiseCanExecuteChanged();
            }
            if (_forceRecordRequestCommand != null)
            {
                _forceRecordRequestCommand.RaiseCanExecuteChanged();
            }
            if (_exportCommand != null)
            {
                _exportCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Gets the failed record details based on search filter
        /// </summary>
        protected override async Task<ScrollResult<List<FailedRecordDetailsViewModelWrapper>>> GetItems(CorePaged.PagedRequest request, CancellationToken token)
        {
            // Stays null if the call is cancelled, which leads to the empty result below.
            PagedResponse<List<FailedRecordDetail>> failedRecordList = null;
            // Paired with RemoveIsBusy in finally, so the busy state is released even when the API
            // throws; exceptions other than cancellation still propagate to the caller.
            AddIsBusy();
            try
            {
                // Newtonsoft copies the paging fields of the base request into the typed request
                // by matching property names, through a serialise and deserialise round trip.
                var pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<FailedRecordFilter>>(JsonConvert.SerializeObject(request));
                // The filter is attached after conversion, so a null filter is sent as a null
                // RequestEntity.
                pagedRequest.RequestEntity = _failedRecordSearchFilter;
                failedRecordList = await this.VMService.DataService.ReplicationCoreAPI.GetFailedRecordListPaged(pagedRequest, token);
            }
            catch (OperationCanceledException)
            {
                // OperationCanceledException : Do Nothing Operartion Cenceled
            }
            finally
            {
                RemoveIsBusy();
            }
            // A null response, a null Result or an empty page all fall through to EmptyResult.
            if (failedRecordList != null && failedRecordList.Result != null && failedRecordList.Result.Any())
            {
                // Each detail is wrapped with the navigation context; the third argument is false
                // for every row.
                var data = failedRecordList.Result.Select(x => new FailedRecordDetailsViewModelWrapper(x, NavigationContext, false)).ToList();
                // Paging metadata is passed through unchanged from the server response.
                return new ScrollResult<List<FailedRecordDetailsViewModelWrapper>>(data,
                        failedRecordList.TotalPages,
                        failedRecordList.TotalRecords,
                        failedRecordList.PageSize,
                        failedRecordList.PageNumber);
            }

            return ScrollResult<List<FailedRecordDetailsViewModelWrapper>>.EmptyResult();
        }

        protected override void OnSelectedItemsChanged(IEnumerable<FailedRecordDetailsViewModelWrapper> items)
        {
            // Command states are refreshed before the base class handles the new selection.
            RaiseCommandChanges();
            base.OnSelectedItemsChanged(items);
        }

        /// <summary>
        /// Releases dependency objects
        /// </summary>
        public override void Cleanup()
        {
            // Setting the property to null raises PropertyChanged once before teardown.
            if (FailedRecordSearchFilter != null)
            {
                FailedRecordSearchFilter = null;
            }
            if (_contextMenu != null)
            {
                // The menu's items hold references to the commands, so the menu is cleaned up
                // before the command fields are cleared.
                _contextMenu.Cleanup();
                _contextMenu = null;
            }

            _markedAsProcessedCommand = null;
            _markAsIgnoredCommand = null;
            _viewHistoryForFailedRecordCommand = null;
            _forceRecordRequestCommand = null;
            _reFlagForNextExportCommand = null;
            _exportCommand = null;
            // Paging is stopped before base cleanup so no further pages are requested.
            AutoPage = false;
            base.Cleanup();
        }

        #region Export Grid Attached Properties

        /// <summary>
        /// Standard attached-property accessors used from XAML to attach a grid to an element.
        /// </summary>
        public static void SetDataGrid(DependencyObject element, VGridView value)
        {
            element.SetValue(VGridViewProperty, value);
        }
        public static VGridView GetDataGrid(DependencyObject element)
        {
            return (VGridView)element.GetValue(VGridViewProperty);
        }
        /// <summary>
        /// Stores the element the property is set on, not the new value, so the property must be
        /// attached to a VGridView itself; otherwise the captured grid becomes null.
        /// </summary>
        public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs eventArgs)
        {
            dataGrid = obj as VGridView;
        }

        /// <summary>
        /// To Export Failed Record List
        /// </summary>
        private void ExportFailedRecordList()
        {
            // Must run before the workbook is built so that cell values are converted to text
            // under the grid's culture.
            SetCulture();
            IWorkbookFormatProvider provider = new XlsxFormatProvider();
            System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
            // The short date has its slashes and backslashes replaced with dashes so it can be
            // used in a file name. The time parts are not zero-padded, so 9:05:07 gives the suffix
            // 9-5-7.
            dialog.FileName = string.Format("FailedRecords_{0}_{1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            // The null argument formats as an empty string, so the filter label begins with a
            // space and the pattern uses the provider's first supported extension.
            dialog.Filter = string.Format("{0} Excel Files|*{1}",
                                              null, provider.SupportedExtensions.First());
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
            {

                // OpenFile creates or overwrites the file the user chose, and the using block
                // closes the stream after export.
                using (Stream stream = dialog.OpenFile())
                {
                    // Reads from the static grid captured through the attached property, not from
                    // Items.
                    Workbook workbook = CreateWorkbook(dataGrid);

                    provider.Export(workbook, stream);


                }
            }
            else
            {
                // Clearing FileName on cancel is what suppresses the success alert and the file
                // launch below.
                dialog.FileName = string.Empty;
            }
            // Restored before the alert so the UI thread returns to its previous culture.
            RestoreCulture();

            if (dialog != null && !string.IsNullOrEmpty(dialog.FileName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data Exported Successfully");
                // Process.Start is given the file path, so the exported file is opened after the
                // success alert.
                Process.Start(dialog.FileName);
            }
        }



        /// <summary>
        /// Create the workbook for sheet.
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        private Workbook CreateWorkbook(RadGridView grid)
        {

            // Turning history off avoids recording undo steps for every cell written below.
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();
            workbook.History.IsEnabled = false;
            // Only bound columns can produce values per item; they are put in on-screen order, and
            // hidden ones are removed so the sheet matches what the user sees.
            IList<GridViewBoundColumnBase> boundColumns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            boundColumns.RemoveAll(x => x.IsVisible == false);
            var rowIndex = 0;
            // Column widths are set with the group descriptor count passed along.
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, Convert.ToInt32(grid.GroupDescriptors.Count), boundColumns);
            worksheet = SpreadsheetHelper.SetFormatForColumn(worksheet, boundColumns);
            if (grid.ShowColumnHeaders)
            {

                this.AddHeaderRow(workbook, worksheet, rowIndex, boundColumns);
                // Data starts on row 1 when a header was written, otherwise on row 0.
                rowIndex = 1;
            }
            // grid.Items is the grid's current item view, so the export follows the rows it holds.
            this.AddDataRows(workbook, worksheet, rowIndex, 0, grid.Items, boundColumns);

            return workbook;
        }

        /// <summary>
        /// Set Work Book Header
        /// </summary>
        /// <param name="workbook"></param>
        /// <param name="worksheet"></param>
        /// <param name="rowIndex"></param>
        /// <param name="count"></param>
        private void SetWorkBookHeader(Workbook workbook, Worksheet worksheet, int rowIndex, int count)
        {
            // Merges row 0 from column 0 to column count inclusive, so count + 1 cells, and
            // formats the merged cell as a bold, centred 11-point title.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, count)].Merge();
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, count)].SetFontSize(PointToPixelConverter(11));
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, count)].SetIsBold(true);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, count)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, count)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
        }

        /// <summary>
        /// Method to add the header
        /// </summary>
        /// <param name="workbook"></param>
        /// <param name="worksheet"></param>
        /// <param name="rowindex"></param>
        /// <param name="columns"></param>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int rowindex, IList<GridViewBoundColumnBase> columns)
        {
            int columnIndex = 0;
            // 30.75 points converts to 41 pixels through PointToPixelConverter.
            worksheet.Rows[rowindex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));
            CellStyle gridHeaderStyle;
            // The named style is reused if it exists, so repeated calls on the same workbook do
            // not add it twice.
            if (!workbook.Styles.Contains("GridHeaderRowStyle"))
            {
                gridHeaderStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            }
            else
            {
                gridHeaderStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
            }
            gridHeaderStyle = SpreadsheetHelper.SetGridHeaderRowStyle(gridHeaderStyle);
            for (int j = 0; j < columns.Count; j++)
            {
                // A TextBlock header contributes its Text; any other header is written through
                // ToString.
                if (columns[j].Header is TextBlock)
                    worksheet.Cells[rowindex, columnIndex + j].SetValue((columns[j].Header as TextBlock).Text);
                else
                    worksheet.Cells[rowindex, columnIndex + j].SetValue((columns[j].Header).ToString());
                worksheet.Cells[rowindex, columnIndex + j].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Add the data to work sheet.
        /// </summary>
        /// <param name="workbook"></param>
        /// <param name="worksheet"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="startColumnIndex"></param>
        /// <param name="items"></param>
        /// <param name="columns"></param>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            // Added without checking for an existing style, so one call per workbook is expected,
            // which CreateWorkbook keeps.
            CellStyle gridCellStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            gridCellStyle = SpreadsheetHelper.SetGridDataRowStyle(gridCellStyle);
            for (int i = 0; i < items.Count; i++)
            {
                // 20 points becomes about 26.67 pixels. The height is set on row i, counted from
                // row 0 rather than from startRowIndex.
                worksheet.Rows[i].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                for (int j = 0; j < columns.Count; j++)
                {

                    // GetValueForItem evaluates the column's binding against the item, so
                    // formatted and nested bindings resolve as in the grid.
                    object value = columns[j].GetValueForItem(items[i]);

                    int rowIndex = startRowIndex + i;
                    int columnIndex = startColumnIndex + j;

                    // Every value is written as text, and null becomes an empty cell; numbers and
                    // dates are therefore stored as strings shaped by the current culture.
                    worksheet.Cells[rowIndex, columnIndex].SetValue(value != null ? value.ToString() : string.Empty);

                    //// Added style to the Cells
                    worksheet.Cells[rowIndex, columnIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        /// Convert the Point to Pixel
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        private double PointToPixelConverter(double point)
        {
            // Where 1 WPF pixel = 0.75 points. So the Point is Converted to Pixel
            return (point * 1 / (0.75));
        }

        /// <summary>
        /// Get the culture name from applied language.
        /// To make the export independent of the language or culture name.
        /// </summary>
        private void SetCulture()
        {
            // Only when the grid honours its localisation language; otherwise the thread culture
            // is left alone and nothing is stored for restore.
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo culture = null;
                culture = dataGrid.Language.GetSpecificCulture();
                // The culture is swapped only when the names differ, compared ignoring case, so
                // cultureToRestore stays null when they already match.
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    this.cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        /// <summary>
        /// Restore the culture after export
        /// </summary>
        private void RestoreCulture()
        {
            // Does nothing when SetCulture made no change; clearing the field keeps a later export
            // from restoring a stale culture.
            if (cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = cultureToRestore;
                cultureToRestore = null;
            }
        }

        #endregion
    }
}
