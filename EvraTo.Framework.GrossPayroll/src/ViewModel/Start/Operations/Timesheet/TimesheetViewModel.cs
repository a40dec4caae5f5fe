/*
 * Drives a crew timesheet tracking screen for one pay month. The client lookup and the month
 * picker feed a search for per-status vessel summaries. Picking a summary loads the vessel detail
 * rows in that status, and the rows the user selects drive the send, preview, regenerate, import,
 * rollback, revision and download actions. Send and preview open a dialog that hands back a queued
 * request id, and the matching queue notification later refreshes the summaries or opens the
 * produced file. Imports read an Excel workbook, check it against the selected row, validate it on
 * the server and then submit it. Most actions are refused while the navigation context is dirty,
 * Initialise must run before any collection exists, and Cleanup detaches the notification handler.
 */
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using Spire.Xls;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.ZENNOZA;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using Reference = EvraTo.DataServices.Shared.Enumerations.GrossPayroll.Reference;
using ReferencesheetExtraColumn = EvraTo.DataServices.Shared.Enumerations.GrossPayroll.ReferencesheetExtraColumn;
using EvraTo.Contracts.Custom.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Operations.Timesheet
{
    public class TimesheetViewModel : BaseNavigationViewModel
    {
        #region private vaiables

        /// <summary>
        /// True only while Initialise sets the default month, so the FromDate setter does not start
        /// a summary fetch before the lookups and collections are ready.
        /// </summary>
        private bool _isInitialLoad;
        /// <summary>
        /// Set by ReadExcelData from the first data row of the "Missing Crew" sheet.
        /// ImportTimesheet reads it after a successful import to warn that those crew must be added
        /// by hand.
        /// </summary>
        private bool _hasMissingCrewInTimesheetExcel;
        /// <summary>
        /// Id of the last request queued through the status dialog, delivered by the callback
        /// passed in SendTimesheet and ViewTimeSheet. TimesheetExported ignores every queue
        /// response whose ResponseId differs from it.
        /// </summary>
        private string _requestId;
        /// <summary>
        /// Pay id read from cell (2,1) of the imported sheet and passed to the import validation
        /// dialog.
        /// </summary>
        private string _payId;
        /// <summary>
        /// Tracker id read from cell (5,1) of the imported sheet. Import only proceeds when it
        /// equals the selected detail row's PtkId, and it is stamped on every imported row.
        /// </summary>
        private string _ptkId;
        /// <summary>
        /// Template version read from cell (1,1) of the imported sheet. It must equal the selected
        /// row's TimesheetTemplateVersion, and it stays 0 when the cell does not parse.
        /// </summary>
        private decimal _timesheetTemplateVersion;

        /// <summary>
        /// Rows parsed by ReadExcelData. They are kept between Import and the ImportTimesheet
        /// callback, because the validation dialog calls back later without passing them.
        /// </summary>
        private List<CrewTimesheetTrackerDetails> _listToImport;
        /// <summary>
        /// Cached user menu list. Once it is non-null, CheckCrewListAccess does not query the menus
        /// again for the life of this instance.
        /// </summary>
        private List<MenuDetail> _menus;
        /// <summary>
        /// True while a preview is in flight, so a successful queue response opens the file instead
        /// of reloading the summaries. SendTimesheet clears it and ViewTimeSheet sets it.
        /// </summary>
        private bool _skipRefresh;

        #endregion

        #region Public Variables      

        /// <summary>
        /// Status id of the last summary the user picked. After a reload,
        /// GetTimesheetVesselTrackerSummaries reselects the summary with this status, and the empty
        /// string set in Initialise means nothing is restored.
        /// </summary>
        private string _selectedVesselSummaryStatus;

        private bool _isTimesheetNotSentVisible = false;
        /// <summary>
        /// True when the selected summary is in PendingExport status. It enables send and preview
        /// and blocks editing.
        /// </summary>
        public bool IsExportPendingVisible
        {
            get => _isTimesheetNotSentVisible;
            set => Set(() => IsExportPendingVisible, ref _isTimesheetNotSentVisible, value);
        }

        private bool _isAwaitingSubmissionVisible = false;
        /// <summary>
        /// True when the selected summary is in Exported status. It enables import and regenerate
        /// and blocks editing.
        /// </summary>
        public bool IsExportedVisible 
        {
            get => _isAwaitingSubmissionVisible;
            set => Set(() => IsExportedVisible, ref _isAwaitingSubmissionVisible, value);
        }

        private bool _isApprovedVisible = false;
        public bool IsApprovedVisible
        {
            get => _isApprovedVisible;
            set => Set(() => IsApprovedVisible, ref _isApprovedVisible, value);
        }

        private bool _isRollbackVisible = false;
        /// <summary>
        /// Requires ReviewRequestPending status plus a security permission, as computed in
        /// SetButtonVisiblity. CanRollback also checks it.
        /// </summary>
        public bool IsRollbackVisible
        {
            get => _isRollbackVisible;
            set => Set(() => IsRollbackVisible, ref _isRollbackVisible, value);
        }

        private bool _isReviewPendingVisible = false;
        /// <summary>
        /// True for ReviewRequestPending and RejectedByOfficePendingExport summaries.
        /// </summary>
        public bool IsReviewPending
        {
            get => _isReviewPendingVisible;
            set => Set(() => IsReviewPending, ref _isReviewPendingVisible, value);
        }

        private PayrollClientLookupControlViewModel _clientLookup;
        public PayrollClientLookupControlViewModel ClientLookup
        {
            get => _clientLookup;
            set => Set(() => ClientLookup, ref _clientLookup, value);
        }

        private DateTime? _fromDate;
        public DateTime? FromDate
        {
            get => _fromDate;
            // Snaps any chosen date to the first of its month and sets _toDate to the last day of
            // that month. The end date is written to the field directly, so no ToDate change is
            // raised from here. For example, a value on the 17th of a 30-day month becomes day 1,
            // with _toDate on day 30.
            set
            {
                // Validate runs before the new value is stored, so the FromDate rule added in
                // Initialise sees the previous value.
                Validate();
                if (Set(() => FromDate, ref _fromDate, value))
                {
                    if (_fromDate.HasValue)
                    {
                        // This assignment goes back through this setter. When the incoming value
                        // was not already day 1, the nested call also passes the Set check and
                        // runs this block, while the innermost call stops because the value is
                        // unchanged.
                        FromDate = new DateTime(_fromDate.Value.Year, _fromDate.Value.Month, 1);
                        _toDate = new DateTime(_fromDate.Value.Year, _fromDate.Value.Month, DateTime.DaysInMonth(_fromDate.Value.Year, _fromDate.Value.Month));
                    }
                    // The fetch is started without being awaited. When the incoming value was not
                    // day 1, both the nested call and this outer call reach this line.
                    if (!_isInitialLoad && FromDate.HasValue)
                    {
                        UpdateVesselTrackerSummaries(false);
                    }
                }
            }
        }

        private DateTime? _toDate;
        public DateTime? ToDate
        {
            get => _toDate;
            set => Set(() => ToDate, ref _toDate, value);
        }

        private SpecialisedObservableCollection<TimesheetTrackerVesselSummaryViewModel> _timeSheetTrackerVesselSummaries;
        public SpecialisedObservableCollection<TimesheetTrackerVesselSummaryViewModel> TimeSheetTrackerVesselSummaries
        {
            get => _timeSheetTrackerVesselSummaries;
            set => Set(() => TimeSheetTrackerVesselSummaries, ref _timeSheetTrackerVesselSummaries, value);
        }

        private TimesheetTrackerVesselSummaryViewModel _selectedVesselSummary;
        public TimesheetTrackerVesselSummaryViewModel SelectedVesselSummary
        {
            get => _selectedVesselSummary;
            set
            {
                // A new selection is accepted only when the context exists and has no unsaved
                // changes. Otherwise the incoming value is discarded and the view is pushed back
                // to the current selection.
                if (NavigationContext != null && !NavigationContext.IsDirty)
                {
                    if (Set(() => SelectedVesselSummary, ref _selectedVesselSummary, value))
                    {
                        // Runs only when Set reports a real change, so choosing the same summary
                        // again does not reload its details.
                        OnSelectedVesselSummaryChanged(_selectedVesselSummary);
                    }
                }
                else
                {
                    OnSelectedVesselSummaryChanging();
                }
            }
        }

        private SpecialisedObservableCollection<TimesheetTrackerSearchResponseViewModel> _timesheetTrackerVesselDetails;
        public SpecialisedObservableCollection<TimesheetTrackerSearchResponseViewModel> TimesheetTrackerVesselDetails
        {
            get => _timesheetTrackerVesselDetails;
            set => Set(() => TimesheetTrackerVesselDetails, ref _timesheetTrackerVesselDetails, value);
        }

        private TimesheetTrackerSearchResponseViewModel _selectedTimesheetTrackerVesselDetail;
        public TimesheetTrackerSearchResponseViewModel SelectedTimesheetTrackerVesselDetail
        {
            get => _selectedTimesheetTrackerVesselDetail;
            set => Set(() => SelectedTimesheetTrackerVesselDetail, ref _selectedTimesheetTrackerVesselDetail, value);
        }

        private List<TimesheetTrackerSearchResponseViewModel> _selectedTimesheetTrackerVesselDetails;
        /// <summary>
        /// Plain list filled by SelectedItemChanged from the grid's multi-selection. It raises no
        /// change events of its own, so command states are refreshed by hand after each update.
        /// </summary>
        public List<TimesheetTrackerSearchResponseViewModel> SelectedTimesheetTrackerVesselDetails
        {
            get => _selectedTimesheetTrackerVesselDetails;
            set => Set(() => SelectedTimesheetTrackerVesselDetails, ref _selectedTimesheetTrackerVesselDetails, value);
        }

        private AddEditCrewTimesheetViewModel _addEditTimesheet;
        public AddEditCrewTimesheetViewModel AddEditTimeSheet
        {
            get => _addEditTimesheet;
            set => Set(() => AddEditTimeSheet, ref _addEditTimesheet, value);
        }

        private bool _isExpnaded;
        public bool IsExpanded
        {
            get => _isExpnaded;
            set => Set(() => IsExpanded, ref _isExpnaded, value);
        }

        private bool _isSideListExpanded = true;
        public bool IsSideListExpanded
        {
            get => _isSideListExpanded;
            set => Set(() => IsSideListExpanded, ref _isSideListExpanded, value);
        }

        /// <summary>
        /// Side list menu item properties
        /// </summary>
        private MenuItem _menuItems;
        public MenuItem MenuItems
        {
            get => _menuItems;
            set => Set(() => MenuItems, ref _menuItems, value);
        }

        private bool _isAddEditMaximised;
        public bool IsAddEditMaximised
        {
            get => _isAddEditMaximised;
            set => Set(() => IsAddEditMaximised, ref _isAddEditMaximised, value);
        }

        private bool _isImportStatusVisible;
        public bool IsImportStatusVisible
        {
            get => _isImportStatusVisible;
            set => Set(() => IsImportStatusVisible, ref _isImportStatusVisible, value);
        }

        private bool _hasCrewListAccess;
        public bool HasCrewListAccess
        {
            get => _hasCrewListAccess;
            set => Set(() => HasCrewListAccess, ref _hasCrewListAccess, value);
        }

        private bool _isMissingCrewVisible;
        public bool IsMissingCrewVisible
        {
            get => _isMissingCrewVisible;
            set => Set(() => IsMissingCrewVisible, ref _isMissingCrewVisible, value);
        }

        /// <summary>
        /// Context menu properties
        /// </summary>
        private List<MenuItem> _contextMenu;
        public List<MenuItem> ContextMenu
        {
            get => _contextMenu;
            set => Set(() => ContextMenu, ref _contextMenu, value);
        }
        #endregion

        #region COMMANDS

        private RelayCommand _editCommand;
        /// <summary>
        /// Every command is created on first access and cached. RaiseCommandChanges and Cleanup
        /// check or clear these backing fields, so a command that was never read is simply skipped.
        /// </summary>
        public RelayCommand EditCommand =>
            _editCommand ?? (_editCommand = new RelayCommand(Edit, CanEdit));

        private RelayCommand _openSideListCommand;
        public RelayCommand OpenSideListCommand =>
            _openSideListCommand ?? (_openSideListCommand = new RelayCommand(OpenSideList));

        private RelayCommand _sendTimesheetCommand;
        public RelayCommand SendTimesheetCommand =>
           _sendTimesheetCommand ?? (_sendTimesheetCommand = new RelayCommand(SendTimesheet, CanSendTimesheet));

        private RelayCommand _viewTimeSheetCommand;
        public RelayCommand ViewTimeSheetCommand =>
            _viewTimeSheetCommand ?? (_viewTimeSheetCommand = new RelayCommand(ViewTimeSheet, CanViewTimeSheet));

        private RelayCommand _sendReminderCommand;
        public RelayCommand SendReminderCommand =>
            _sendReminderCommand ?? (_sendReminderCommand = new RelayCommand(SendReminder, CanSendReminder));

        private RelayCommand _approveCommand;
        public RelayCommand ApproveCommand =>
            _approveCommand ?? (_approveCommand = new RelayCommand(Approve, CanApprove));

        private RelayCommand<IEnumerable<object>> _selectedItemChangedCommand;
        public RelayCommand<IEnumerable<object>> SelectedItemChangedCommand =>
            _selectedItemChangedCommand ?? (_selectedItemChangedCommand = new RelayCommand<IEnumerable<object>>(SelectedItemChanged));

        private RelayCommand _importCommand;
        public RelayCommand ImportCommand =>
            _importCommand ?? (_importCommand = new RelayCommand(Import, CanImport));

        private RelayCommand _requestForRevisionCommand;
        public RelayCommand RequestForRevisionCommand =>
            _requestForRevisionCommand ?? (_requestForRevisionCommand = new RelayCommand(RequestForRevision, CanRequestForRevision));

        private RelayCommand _rollbackCommand;
        public RelayCommand RollbackCommand =>
            _rollbackCommand ?? (_rollbackCommand = new RelayCommand(Rollback, CanRollback));

        private RelayCommand _downloadCommand;
        public RelayCommand DownloadCommand =>
            _downloadCommand ?? (_downloadCommand = new RelayCommand(Download, CanDownload));

        private RelayCommand<string> _downloadAttachmentCommand;
        public RelayCommand<string> DownloadAttachmentCommand =>
            _downloadAttachmentCommand ?? (_downloadAttachmentCommand = new RelayCommand<string>(DownloadAttachment));

        private RelayCommand _regenerateTimesheetCommand;
        /// <summary>
        /// Reuses SendTimesheet, so regenerate opens the same status dialog with the current
        /// selection. Only its enable rule differs: it needs the Exported status and does not
        /// require a PayId.
        /// </summary>
        public RelayCommand RegenerateTimesheetCommand =>
            _regenerateTimesheetCommand ?? (_regenerateTimesheetCommand = new RelayCommand(SendTimesheet, CanRegenerateTimesheet));

        #endregion

        public TimesheetViewModel() : base("Timesheet", "Timesheet", new ResourceIcon("WorkAndRestCrew")) { }

        #region EVENTS

        /// <summary>
        /// Runs when a selection change was refused. The field is nulled and a change is raised 100
        /// ms later with the old value restored, so a bound grid that has already moved its
        /// highlight is told the selection is still the old item.
        /// </summary>
        private async void OnSelectedVesselSummaryChanging()
        {
            var tempItem = _selectedVesselSummary;
            _selectedVesselSummary = null;
            await Task.Delay(100);
            _selectedVesselSummary = tempItem;
            RaisePropertyChanged(() => SelectedVesselSummary);
        }

        private void OpenSideList() => IsSideListExpanded = !IsSideListExpanded;

        /// <summary>
        /// Rebuilds the edit panel for the single selected detail row. Any previous panel is
        /// cleaned up first, and nothing opens when there is no pay month or no selected row.
        /// </summary>
        private void Edit()
        {
            if (AddEditTimeSheet != null)
            {
                AddEditTimeSheet.Cleanup();
                AddEditTimeSheet = null;
            }

            if (!FromDate.HasValue)
                return;

            if (SelectedTimesheetTrackerVesselDetail != null)
            {
                // The callbacks let the panel refresh command states, close itself, toggle full
                // screen and refresh the summaries after a save. FromDate tells it which month to
                // edit.
                AddEditTimeSheet = new AddEditCrewTimesheetViewModel(NavigationContext, SelectedTimesheetTrackerVesselDetail.Entity,
                    AddEditCommandChanged,
                    AddEditClosed,
                    FromDate.GetValueOrDefault(), OnAddEditMaximised, RefreshSideList)
                { };
                IsExpanded = true;
            }
        }

        private bool CanEdit()
        {
            // Editing is blocked for PendingExport and Exported summaries and while there are
            // unsaved changes.
            return SelectedTimesheetTrackerVesselDetail != null && !IsExportPendingVisible &&!IsExportedVisible
                && !NavigationContext.IsDirty;
        }

        private void AddEditCommandChanged()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Also called after every summary reload and every summary selection change, so the edit
        /// panel never outlives the list it was opened from.
        /// </summary>
        private void AddEditClosed()
        {
            IsExpanded = false;
            if (AddEditTimeSheet != null)
            {
                AddEditTimeSheet.Cleanup();
                AddEditTimeSheet = null;
            }
            IsAddEditMaximised = false;
        }

        private void SetRequestId(string requestId)
        {
            _requestId = requestId;
        }

        /// <summary>
        /// Opens the status dialog for every selected row. The Action callback stores the request
        /// id that TimesheetExported later matches, and clearing _skipRefresh makes the success
        /// response reload the summaries.
        /// </summary>
        private void SendTimesheet()
        {
            _skipRefresh = false;
            var parameters = new Dictionary<string, object>
            {
                {"Action", new Action<string>(requestId => SetRequestId(requestId)) },
                { "IsViewOnly",false },
                { "SelectedVessels", SelectedTimesheetTrackerVesselDetails }
            };
            VMService.ModuleNavigationService.GrossPayroll.NavigateToTimesheetSelectStatusDialogView(this.NavigationContext, parameters);

        }

        private bool CanSendTimesheet()
        {
            // Every selected row must carry a PayId, and the selected summary must be in
            // PendingExport status.
            return SelectedTimesheetTrackerVesselDetails != null && SelectedTimesheetTrackerVesselDetails.Any() && SelectedTimesheetTrackerVesselDetails.All(x => !string.IsNullOrWhiteSpace(x.PayId))
                   && !NavigationContext.IsDirty && IsExportPendingVisible;
        }

        private bool CanRegenerateTimesheet()
        {
            return SelectedTimesheetTrackerVesselDetails != null && SelectedTimesheetTrackerVesselDetails.Any() && !NavigationContext.IsDirty  && IsExportedVisible;
        }

        private bool CanViewTimeSheet()
        {
            // Preview works on exactly one selected row, which must have a PayId, in a
            // PendingExport summary.
            return SelectedTimesheetTrackerVesselDetails != null && SelectedTimesheetTrackerVesselDetails.Count == 1 && SelectedTimesheetTrackerVesselDetail != null &&
                !string.IsNullOrWhiteSpace(SelectedTimesheetTrackerVesselDetail.PayId) 
                && !NavigationContext.IsDirty && IsExportPendingVisible;
        }

        private void ViewTimeSheet()
        {
            // Marks the request as a preview, so a successful queue response opens the generated
            // file rather than refreshing the grid.
            _skipRefresh = true;
            var parameters = new Dictionary<string, object>
            {
                {"Action", new Action<string>(requestId => SetRequestId(requestId)) },
                { "IsViewOnly", true },
                { "SelectedVessels", SelectedTimesheetTrackerVesselDetails }
            };
            VMService.ModuleNavigationService.GrossPayroll.NavigateToTimesheetSelectStatusDialogView(this.NavigationContext, parameters);
        }

        private void SendReminder()
        {
        }

        private bool CanSendReminder()
        {
            return SelectedTimesheetTrackerVesselDetails != null && SelectedTimesheetTrackerVesselDetails.Any()
                   && !NavigationContext.IsDirty;
        }

        private void Approve()
        {
        }

        private bool CanApprove()
        {
            return SelectedTimesheetTrackerVesselDetails != null && SelectedTimesheetTrackerVesselDetails.Any()
                   && !NavigationContext.IsDirty;
        }

        /// <summary>
        /// Replaces the multi-selection with the detail view models found among the grid's selected
        /// items, ignoring items of other types. A null argument leaves the list as it was, but
        /// command states are still refreshed.
        /// </summary>
        private void SelectedItemChanged(IEnumerable<object> selectedItems)
        {
            if (selectedItems != null)
            {
                SelectedTimesheetTrackerVesselDetails.Clear();
                SelectedTimesheetTrackerVesselDetails.AddRange(selectedItems.OfType<TimesheetTrackerSearchResponseViewModel>().ToList());
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Callback handed to the client lookup, so changing the client reloads the summaries for
        /// that client.
        /// </summary>
        private async void SelectedClientChanged(BaseScrollItem<ClientSetUpResponseViewModel> selectedClient)
        {
            await UpdateVesselTrackerSummaries(false);
        }

        /// <summary>
        /// Reloads the summaries for the chosen client and month, keeping the previous status
        /// selection only when isOnSuccess is true, and then closes the edit panel. isOnSuccess
        /// also bypasses the dirty check, which is how refreshes after a successful save, import or
        /// rollback get through.
        /// </summary>
        private async Task UpdateVesselTrackerSummaries(bool isOnSuccess)
        {
            if (!NavigationContext.IsDirty || isOnSuccess)
            {
                // With no client chosen, the request goes out with an empty client list.
                List<string> clids = new List<string>();
                if (ClientLookup != null && ClientLookup.SelectedItem != null)
                {
                    clids.Add(ClientLookup.SelectedItem.Entity.ClientIdentifier);
                }

                await GetTimesheetVesselTrackerSummaries(
                new TimesheetTrackerSearchRequest
                {
                    FromDate = FromDate.GetValueOrDefault(),
                    ToDate = ToDate.GetValueOrDefault(),
                    CliIds = clids,
                }, GetCurrentCancellationToken(),
                isOnSuccess
            );

                AddEditClosed();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "The current record has un-saved changes! Please Save or Cancel to proceed.");
            }
        }

        /// <summary>
        /// Summary view models are created with false as their third constructor argument.
        /// </summary>
        public TimesheetTrackerVesselSummaryViewModel CreateTimesheetTrackerVesselSummaryVM(TimesheetTrackerVesselSummary timesheetTracker)
        {
            return new TimesheetTrackerVesselSummaryViewModel(timesheetTracker, NavigationContext, false);
        }

        public TimesheetTrackerSearchResponseViewModel CreateTimesheetTrackerVesselDetailsVM(TimesheetTrackerSearchResponse timesheetTracker)
        {
            TimesheetTrackerSearchResponseViewModel viewModel = new TimesheetTrackerSearchResponseViewModel(timesheetTracker, NavigationContext);
            // Each detail row can ask for a refresh through RefreshGrid. It also gets the crew
            // list permission as it stands at creation time, so rows built before
            // CheckCrewListAccess finishes keep false.
            viewModel.RefreshGrid += RefreshLists;
            viewModel.HasCrewListAccess = HasCrewListAccess;
            return viewModel;
        }

        /// <summary>
        /// RefreshGrid handler. The sender must be the detail view model that raised it, because
        /// its PtkId is used to reselect the same row after the reload.
        /// </summary>
        private async void RefreshLists(object sender, EventArgs e)
        {
            bool isAddEditOpen = AddEditTimeSheet != null;
            // Unless the RejectedByOfficePendingExport summary is already selected, the summaries
            // are reloaded and that summary is selected. The selection may become null when no
            // such summary is returned. Going through the setter starts a detail load only when
            // the context is not dirty.
            if (SelectedVesselSummary != null && SelectedVesselSummary.TimesheetStatusId != TimesheetTrackerStatus.RejectedByOfficePendingExport.GetKeyValue())
            {
                await UpdateVesselTrackerSummaries(false);
                SelectedVesselSummary = TimeSheetTrackerVesselSummaries.Where(x => x.TimesheetStatusId == TimesheetTrackerStatus.RejectedByOfficePendingExport.GetKeyValue()).FirstOrDefault();
            }
            await RefreshVesselDetsails((sender as TimesheetTrackerSearchResponseViewModel).PtkId);

            // The edit panel was closed by the reloads, so it is reopened for the reselected row.
            if (isAddEditOpen)
            {
                this.Edit();
            }
        }

        /// <summary>
        /// Reloads the details for the selected summary's status, then reselects the row with the
        /// given tracker id. Without a selected summary nothing is fetched, and the lookup runs
        /// against whatever rows are already loaded.
        /// </summary>
        private async Task RefreshVesselDetsails(string ptkId)
        {
            List<string> clids = new List<string>();
            if (ClientLookup != null && ClientLookup.SelectedItem != null && ClientLookup.SelectedItem.Entity != null)
                clids = new List<string>() { ClientLookup.SelectedItem.Entity.ClientIdentifier };
            List<string> statusIds = SelectedVesselSummary != null ? new List<string>() { SelectedVesselSummary.TimesheetStatusId } : new List<string>();
            if (SelectedVesselSummary != null && SelectedVesselSummary.Entity != null)
            {
                await GetTimesheetVesselTrackerDetailsAync(
                    new TimesheetTrackerSearchRequest()
                    {
                        CliIds = clids,
                        StatusIds = statusIds,
                        FromDate = FromDate.GetValueOrDefault(),
                        ToDate = ToDate.GetValueOrDefault()
                    },
                    GetCurrentCancellationToken()
                );
            }
            SelectedTimesheetTrackerVesselDetail = TimesheetTrackerVesselDetails.FirstOrDefault(x => x.PtkId == ptkId);
        }


        /// <summary>
        /// Fetches the per-status summaries and replaces the collection. When
        /// maintainPreviouslySelectedVesselSummaryDetails is true, the summary whose status matches
        /// _selectedVesselSummaryStatus is selected again.
        /// </summary>
        private async Task GetTimesheetVesselTrackerSummaries(TimesheetTrackerSearchRequest searchRequest, CancellationToken token, bool maintainPreviouslySelectedVesselSummaryDetails)
        {
            List<TimesheetTrackerVesselSummary> trackerVesselSummaries = null;

            // Returns before touching the collection, so without a month the old summaries stay on
            // screen.
            if (!FromDate.HasValue)
            {
                return;
            }

            // The busy marker is placed on the summary collection, which keeps the rest of the
            // screen usable during the fetch.
            TimeSheetTrackerVesselSummaries.AddIsBusy();
            try
            {
                trackerVesselSummaries = await VMService.DataService.GrossPayrollServiceCoreAPI.GetTimesheetTrackerVesselSummary(searchRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                TimeSheetTrackerVesselSummaries.RemoveIsBusy();
            }

            // The reset happens even when the call was cancelled or failed. A cancelled fetch
            // therefore leaves an empty list rather than the old one.
            TimeSheetTrackerVesselSummaries.Reset();

            if (trackerVesselSummaries != null && trackerVesselSummaries.Any())
            {
                TimeSheetTrackerVesselSummaries.AddRange(trackerVesselSummaries.Select(x => CreateTimesheetTrackerVesselSummaryVM(x)));

                // Logic to Maintain Previously Selected Vessel Summary Details after the Grid Refreshes
                if (maintainPreviouslySelectedVesselSummaryDetails && !string.IsNullOrEmpty(_selectedVesselSummaryStatus))
                {
                    var selectedVesselSummary = TimeSheetTrackerVesselSummaries.FirstOrDefault(x => x.TimesheetStatusId == _selectedVesselSummaryStatus);
                    if (selectedVesselSummary != null)
                    {
                        // Assigning through the property reloads that status's details, provided
                        // the context is not dirty.
                        SelectedVesselSummary = selectedVesselSummary;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the detail grid, then loads the rows matching the request. A missing month, a
        /// cancelled call or an empty result all leave the grid empty.
        /// </summary>
        private async Task GetTimesheetVesselTrackerDetailsAync(TimesheetTrackerSearchRequest searchRequest, CancellationToken token)
        {
            List<TimesheetTrackerSearchResponse> trackerVesselDetails = null;

            // The reset comes before the month check, so the grid is emptied even when nothing
            // will be fetched.
            TimesheetTrackerVesselDetails.Reset();

            if (!FromDate.HasValue)
            {
                return;
            }

            AddIsBusy();
            try
            {
                trackerVesselDetails = await VMService.DataService.GrossPayrollServiceCoreAPI.GetTimesheetTrackerVesselDetails(searchRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (trackerVesselDetails != null && trackerVesselDetails.Any())
            {
                TimesheetTrackerVesselDetails.Reset();
                TimesheetTrackerVesselDetails.AddRange(trackerVesselDetails.Select(x => CreateTimesheetTrackerVesselDetailsVM(x)));
            }
        }

        /// <summary>
        /// Loads the detail rows for the newly chosen summary's status and remembers that status
        /// for later reloads. A null summary just clears the details. In both cases the edit panel
        /// closes and the button, command and context menu states are recomputed.
        /// </summary>
        private async void OnSelectedVesselSummaryChanged(TimesheetTrackerVesselSummaryViewModel selectedVesselSummary)
        {
            if (!NavigationContext.IsDirty)
            {
                if (selectedVesselSummary != null)
                {
                    List<string> clids = new List<string>();
                    if (ClientLookup != null && ClientLookup.SelectedItem != null && ClientLookup.SelectedItem.Entity != null)
                        clids = new List<string>() { ClientLookup.SelectedItem.Entity.ClientIdentifier };
                    List<string> statusIds = new List<string>() { selectedVesselSummary.TimesheetStatusId };
                    _selectedVesselSummaryStatus = selectedVesselSummary.TimesheetStatusId;

                    if (selectedVesselSummary != null && selectedVesselSummary.Entity != null)
                    {
                        await GetTimesheetVesselTrackerDetailsAync(
                            new TimesheetTrackerSearchRequest()
                            {
                                CliIds = clids,
                                StatusIds = statusIds,
                                FromDate = FromDate.GetValueOrDefault(),
                                ToDate = ToDate.GetValueOrDefault()
                            },
                            GetCurrentCancellationToken()
                        );
                    }
                }
                else
                {
                    TimesheetTrackerVesselDetails.Clear();
                }
                AddEditClosed();
                // Button flags are set before the commands are re-evaluated, because several
                // CanExecute checks read IsExportPendingVisible, IsExportedVisible and
                // IsRollbackVisible.
                SetButtonVisiblity();
                RaiseCommandChanges();
                SetContextVisibility();
                IsAddEditMaximised = false;
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "The current record has un-saved changes! Please Save or Cancel to proceed." );
            }
        }

        /// <summary>
        /// Shows each context menu entry only for the statuses it applies to: send and preview for
        /// PendingExport, import and regenerate for Exported, and download for any status except
        /// PendingExport. The labels must match those created in InitialiseContextMenu, because
        /// each lookup result is used directly.
        /// </summary>
        private void SetContextVisibility()
        {
            if (ContextMenu != null && ContextMenu.Any())
            {
                ContextMenu.FirstOrDefault(x => x.Label == "Send Timesheet").IsVisible = SelectedVesselSummary != null && SelectedVesselSummary.TimesheetStatusId == TimesheetTrackerStatus.PendingExport.GetKeyValue();
                ContextMenu.FirstOrDefault(x => x.Label == "Preview Timesheet").IsVisible = SelectedVesselSummary != null && SelectedVesselSummary.TimesheetStatusId == TimesheetTrackerStatus.PendingExport.GetKeyValue();
                ContextMenu.FirstOrDefault(x => x.Label == "Import").IsVisible = SelectedVesselSummary != null && SelectedVesselSummary.TimesheetStatusId == TimesheetTrackerStatus.Exported.GetKeyValue();
                ContextMenu.FirstOrDefault(x => x.Label == "Regenerate Timesheet").IsVisible = SelectedVesselSummary != null && SelectedVesselSummary.TimesheetStatusId == TimesheetTrackerStatus.Exported.GetKeyValue();
                ContextMenu.FirstOrDefault(x => x.Label == "Download").IsVisible = SelectedVesselSummary != null && SelectedVesselSummary.TimesheetStatusId != TimesheetTrackerStatus.PendingExport.GetKeyValue();
            }
        }

        /// <summary>
        /// Derives every status-dependent flag from the selected summary's TimesheetStatusId. With
        /// no summary selected, every flag is false.
        /// </summary>
        private void SetButtonVisiblity()
        {
            IsExportPendingVisible = SelectedVesselSummary != null ? SelectedVesselSummary.TimesheetStatusId == TimesheetTrackerStatus.PendingExport.GetKeyValue() : false;
            IsExportedVisible = SelectedVesselSummary != null ? SelectedVesselSummary.TimesheetStatusId == TimesheetTrackerStatus.Exported.GetKeyValue() : false;
            IsReviewPending = SelectedVesselSummary != null ? SelectedVesselSummary.TimesheetStatusId == TimesheetTrackerStatus.ReviewRequestPending.GetKeyValue() ||
                            SelectedVesselSummary.TimesheetStatusId == TimesheetTrackerStatus.RejectedByOfficePendingExport.GetKeyValue() : false;
            IsApprovedVisible = SelectedVesselSummary != null ? SelectedVesselSummary.TimesheetStatusId == TimesheetTrackerStatus.Approved.GetKeyValue() : false;
            IsImportStatusVisible = SelectedVesselSummary != null ? SelectedVesselSummary.TimesheetStatusId == TimesheetTrackerStatus.ReviewRequestPending.GetKeyValue() ||
                            SelectedVesselSummary.TimesheetStatusId == TimesheetTrackerStatus.RejectedByOfficePendingExport.GetKeyValue() || SelectedVesselSummary.TimesheetStatusId == TimesheetTrackerStatus.Approved.GetKeyValue() : false;
            // The missing-crew area shows for any status other than PendingExport and Exported.
            IsMissingCrewVisible = SelectedVesselSummary != null && (SelectedVesselSummary.TimesheetStatusId != TimesheetTrackerStatus.PendingExport.GetKeyValue() && SelectedVesselSummary.TimesheetStatusId != TimesheetTrackerStatus.Exported.GetKeyValue());
            IsRollbackVisible = SelectedVesselSummary != null && SelectedVesselSummary.TimesheetStatusId == TimesheetTrackerStatus.ReviewRequestPending.GetKeyValue() && CommonFunctions.GetSecurityAccessPermission("8D64767A-893A-4FCD-A587-417B851A4EFB");
        }

        /// <summary>
        /// Handles queue notifications from the notification service. Only responses whose id
        /// matches the stored request id are handled. A successful send reloads the summaries and
        /// keeps the status selection, and a successful preview announces the download and opens
        /// the returned file.
        /// </summary>
        private async void TimesheetExported(object sender, CustomQueueResponse queueResponse)
        {
            if (_requestId == queueResponse.ResponseId && queueResponse.IsSuccess && !_skipRefresh)
            {
                CancellationToken token = GetCurrentCancellationToken();
                List<string> clids = new List<string>();
                if (ClientLookup != null && ClientLookup.SelectedItem != null && ClientLookup.SelectedItem.Entity != null)
                    clids = new List<string>() { ClientLookup.SelectedItem.Entity.ClientIdentifier };
                await GetTimesheetVesselTrackerSummaries(
                new TimesheetTrackerSearchRequest
                {
                    FromDate = FromDate.GetValueOrDefault(),
                    ToDate = ToDate.GetValueOrDefault(),
                    CliIds = clids
                }, token, true);
            }
            else if (_requestId == queueResponse.ResponseId && queueResponse.IsSuccess && _skipRefresh)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Timesheet downloaded successfully.");
                _skipRefresh = false;
                if (!string.IsNullOrWhiteSpace(queueResponse.FilePath))
                {
                    // Opens the file with the system's default handler for its type.
                    System.Diagnostics.Process.Start(queueResponse.FilePath);
                }
            }
            // A failed request for this screen reloads the details of the current summary, so the
            // grid reflects whatever the server left behind.
            if (_requestId == queueResponse.ResponseId && !queueResponse.IsSuccess)
            {
                if (SelectedVesselSummary != null)
                {
                    OnSelectedVesselSummaryChanged(SelectedVesselSummary);
                }
            }
        }

        #endregion

        /// <summary>
        /// Create all menu items for left sidebar
        /// </summary>
        private void CreateMenuItems()
        {
            // The sidebar holds a single Refresh entry.
            MenuItems = new MenuItem();
            MenuItems.Items.Add(new MenuItem("Refresh", "Refresh", "RefreshGeometry", new RelayCommand(RefreshSummaries))
            {
                DisplaySize = DisplaySize.Standard,
            });
        }

        /// <summary>
        /// Clears the dirty flag before reloading, so the dirty-guarded selection and commands work
        /// again afterwards. Any unsaved edit state is dropped.
        /// </summary>
        private async void RefreshSummaries()
        {
            if (this.NavigationContext != null)
            {
                this.NavigationContext.ClearIsDirty();
            }
            await RefreshAsync(null);
        }

        private CrewTimesheetTrackerDetailsViewModel CreateTimesheetTrackerDetialsVM(CrewTimesheetTrackerDetails entity)
        {
            return new CrewTimesheetTrackerDetailsViewModel(entity, NavigationContext);
        }

        /// <summary>
        /// Sends one validation request holding only the selected detail row's tracker id, or an
        /// empty request list when no row is selected. The returned crew rows come back wrapped as
        /// view models, and the list is empty on cancellation or no result.
        /// </summary>
        private async Task<List<CrewTimesheetTrackerDetailsViewModel>> ValidateImportedTimsheetAsync(CancellationToken token)
        {
            List<CrewTimesheetTrackerDetailsViewModel> crewTimesheets = new List<CrewTimesheetTrackerDetailsViewModel>();
            List< CrewTimesheetTrackerDetails> response = null;

            List<ValidateImportedTimesheetsRequest> timesheetsRequests = new List<ValidateImportedTimesheetsRequest>();
            if (SelectedTimesheetTrackerVesselDetail != null)
            {
                timesheetsRequests.Add(new ValidateImportedTimesheetsRequest()
                {
                    PtkId = SelectedTimesheetTrackerVesselDetail.PtkId
                });
            }
            AddIsBusy();
            try
            {
                response = await VMService.DataService.GrossPayrollServiceCoreAPI.ValidateImportedTimesheets(timesheetsRequests, token);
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
                crewTimesheets.AddRange(response.Select(x => CreateTimesheetTrackerDetialsVM(x)));
            }

            return crewTimesheets;
        }

        /// <summary>
        /// Opens the revision dialog with the current multi-selection.
        /// </summary>
        private void RequestForRevision()
        {
            if (SelectedTimesheetTrackerVesselDetails != null && SelectedTimesheetTrackerVesselDetails.Any())
            {
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("List", SelectedTimesheetTrackerVesselDetails);
                VMService.ModuleNavigationService.GrossPayroll.NavigateToRequestForRevisionDialogView(this.NavigationContext, param);
            }
        }

        private bool CanRequestForRevision()
        {
            return SelectedTimesheetTrackerVesselDetail != null && NavigationContext != null && !NavigationContext.IsDirty;
        }

        private bool CanRollback()
        {
            return SelectedTimesheetTrackerVesselDetail != null && NavigationContext != null && !NavigationContext.IsDirty && IsRollbackVisible;
        }

        private void Rollback()
        {
            DialogParameters parameters = new DialogParameters()
            {
                Content = "Are you sure you want to rollback selected timesheet?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = OnConfirmRollback
            };

            VMService.DialogService.Confirm(parameters);
        }

        /// <summary>
        /// The confirm dialog passes true only for the Yes button, so No or a plain close leaves
        /// everything unchanged. The rollback is started without being awaited.
        /// </summary>
        private void OnConfirmRollback(bool? shouldRollback)
        {
            if (Equals(shouldRollback, true))
                RollbackAsync();
        }

        /// <summary>
        /// Rolls back the selected detail row's timesheet on the server with a freshly created
        /// cancellation token. Success requires a true result and at least one affected record. A
        /// cancelled call leaves the response null and shows the failure message.
        /// </summary>
        private async Task RollbackAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;

            try
            {
                response = await VMService.DataService.GrossPayrollServiceCoreAPI.RollbackTimesheet(SelectedTimesheetTrackerVesselDetail.PtkId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Result && response.RecordsAffected > 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Rollback timesheet successfully.");
                // The refresh bypasses the dirty check and is not awaited.
                UpdateVesselTrackerSummaries(true);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Failure, "Failed to rollback timesheet.");
            }
        }

        private bool CanImport()
        {
            return SelectedTimesheetTrackerVesselDetail != null && NavigationContext != null && !NavigationContext.IsDirty && IsExportedVisible;
        }

        /// <summary>
        /// Reads the chosen workbook first, which also sets _ptkId, _timesheetTemplateVersion and
        /// _payId. The import only goes ahead when the file's tracker id and template version both
        /// match the selected row. Each parsed row is then validated by tracker id and service id.
        /// </summary>
        private async void Import()
        {
            _listToImport = ReadExcelData();

            if (SelectedTimesheetTrackerVesselDetail != null && !string.IsNullOrWhiteSpace(_ptkId) && SelectedTimesheetTrackerVesselDetail.PtkId == _ptkId && 
                SelectedTimesheetTrackerVesselDetail.TimesheetTemplateVersion == _timesheetTemplateVersion)
            {
                if (_listToImport != null && _listToImport.Any())
                {
                    CancellationToken token = GetCurrentCancellationToken();

                    List<ValidateImportedTimesheetsRequest> requests = new List<ValidateImportedTimesheetsRequest>();
                    requests.AddRange(_listToImport.Select(x => new ValidateImportedTimesheetsRequest() { PtkId = x.PtkID, ServiceId = x.SetId }));

                    List< CrewTimesheetTrackerDetails> response = null;
                    try
                    {
                        response = await VMService.DataService.GrossPayrollServiceCoreAPI.ValidateImportedTimesheets(requests, token);
                    }
                    catch (OperationCanceledException)
                    {
                    }

                    // A non-empty validation result opens the validation dialog with the flagged
                    // crew and the pay id, and its Action callback continues with ImportTimesheet.
                    // An empty or cancelled validation imports straight away.
                    if (response != null && response.Any())
                    {
                        RemoveIsBusy();

                        List<CrewTimesheetTrackerDetailsViewModel> request = new List<CrewTimesheetTrackerDetailsViewModel>();
                        request.AddRange(response.Select(x => CreateTimesheetTrackerDetialsVM(x)));

                        Dictionary<string, object> parameters = new Dictionary<string, object>();
                        parameters.Add("CrewList", response);
                        parameters.Add("PayId", _payId);
                        parameters.Add("Action", new Action(() => ImportTimesheet()));
                        VMService.ModuleNavigationService.GrossPayroll.NavigateToImportValidationsDialogView(this.NavigationContext, parameters);
                    }
                    else
                    {
                        ImportTimesheet();
                    }
                }
            }
        }

        /// <summary>
        /// Submits the rows held in _listToImport. Any non-zero affected count counts as success,
        /// and a cancelled call leaves the response null and reports failure. On success, the
        /// missing crew warning is shown before the success message, then the summaries reload past
        /// the dirty check.
        /// </summary>
        private async void ImportTimesheet()
        {
            CancellationToken token = GetCurrentCancellationToken();
            AddIsBusy();
            UpdateResponse<List<CrewTimesheetTrackerDetails>> updateResponse = null;
            try
            {
                updateResponse = await VMService.DataService.GrossPayrollServiceCoreAPI.ImportTimesheetDetails(_listToImport, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (updateResponse != null && updateResponse.RecordsAffected != 0)
            {
                string successMessage = "Timesheet imported successfully.";
                if (_hasMissingCrewInTimesheetExcel)
                {
                    VMService.DialogService.Alert("Found data in missing crew list please add manually.");
                }
                VMService.DialogService.AlertOnUI(MessageType.Information, successMessage);
                await UpdateVesselTrackerSummaries(true);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Failure, "Failed to import timesheet");
            }
        }

        /// <summary>
        /// Read data from excel
        /// </summary>
        /// <returns></returns>
        private List<CrewTimesheetTrackerDetails> ReadExcelData()
        {
            List<CrewTimesheetTrackerDetails> ListToImport = null;
            string errorsInImport;
            // This instance is replaced by the one ImportExcelFile returns, which is null when the
            // dialog was cancelled or loading failed.
            Spire.Xls.Workbook Excel = new Spire.Xls.Workbook();
            Excel = ImportExcelFile(out errorsInImport);
            if (!string.IsNullOrEmpty(errorsInImport))
            {
                VMService.DialogService.Alert(errorsInImport);
                RemoveIsBusy();
            }
            else
            {
                ListToImport = new List<CrewTimesheetTrackerDetails>();
                if (Excel != null && Excel.Worksheets.Any())
                {
                    Worksheet templateSheet = Excel.Worksheets["Timesheet"];
                    Worksheet referencesheet = Excel.Worksheets["Reference Sheet"];

                    Worksheet missingCrewSheet = Excel.Worksheets["Missing Crew"];

                    // Spire.Xls cell indexers are one-based (row, column). The sheet header holds
                    // the tracker id at (5,1), the template version at (1,1) and the pay id at
                    // (2,1).
                    _ptkId = templateSheet != null ? templateSheet[5, 1].Value : null;
                    if (templateSheet != null)
                    {
                        decimal.TryParse(templateSheet[1, 1].Value, out _timesheetTemplateVersion);
                    }

                    if (templateSheet == null || referencesheet == null || (SelectedTimesheetTrackerVesselDetail != null && SelectedTimesheetTrackerVesselDetail.PtkId != _ptkId) || 
                        (SelectedTimesheetTrackerVesselDetail != null && SelectedTimesheetTrackerVesselDetail.TimesheetTemplateVersion != _timesheetTemplateVersion))
                    {
                        VMService.DialogService.Alert("The file selected is not a valid one or not matching with the correct version. \n Please select the appropriate file");
                    }
                    else
                    {
                        List<Lookup> ReferenceLookup = new List<Lookup>();

                        // Every reference row, including row 1, becomes a description/identifier
                        // pair. A row whose description is a day number gives the timesheet column
                        // for that day: a row holding "1" and "12" means day 1's hours are read
                        // from column 12.
                        for (int i = 1; i <= referencesheet.Rows.Count(); i++)
                        {
                            ReferenceLookup.Add(new Lookup()
                            {
                                Description = referencesheet[i, 1].Value,
                                Identifier = referencesheet[i, 2].Value
                            });
                        }

                        List<Lookup> PayscaleLookup = new List<Lookup>();

                        // Payscale definitions start at row 2 and use the column positions from
                        // the Reference enumeration. A row with a blank template column is skipped
                        // later, so rows that carry no payscale cost nothing.
                        for (int i = 2; i <= referencesheet.Rows.Count(); i++)
                        {
                            PayscaleLookup.Add(new Lookup()
                            {
                                LookupCode = referencesheet[i, (int)Reference.PayscaleCodeColumn].Value,
                                Description = referencesheet[i, (int)Reference.PayscaleNameColumn].Value,
                                Identifier = referencesheet[i, (int)Reference.PayscaleTemplateColumn].Value
                            });
                        }

                        this._payId = templateSheet[2, 1].Value;

                        int cnt = 0;
                        for (int rownumber = 8; rownumber <= templateSheet.Rows.Count(); rownumber++)
                        {
                            // Rows is a zero-based collection while the cell indexer is one-based,
                            // hence rownumber - 1 for the same sheet row.
                            if (!templateSheet.Rows[rownumber - 1].IsBlank)
                            {
                                CrewTimesheetTrackerDetails importedRow = new CrewTimesheetTrackerDetails();
                                importedRow.CrwId = templateSheet[rownumber, (int)TimesheetTemplateColumn.Crewid].Value;
                                importedRow.SetId = templateSheet[rownumber, (int)TimesheetTemplateColumn.Serviceid].Value;
                                importedRow.PtkID = _ptkId;

                                if (!string.IsNullOrWhiteSpace(templateSheet[rownumber, (int)TimesheetTemplateColumn.StationArrivedDate].Value) && DateTime.TryParse(templateSheet[rownumber, (int)TimesheetTemplateColumn.StationArrivedDate].Value, out var tempdate))
                                {
                                    importedRow.StationArrivedDate = Convert.ToDateTime(templateSheet[rownumber, (int)TimesheetTemplateColumn.StationArrivedDate].Value);
                                }
                                if (!string.IsNullOrWhiteSpace(templateSheet[rownumber, (int)TimesheetTemplateColumn.ActingDate].Value) && DateTime.TryParse(templateSheet[rownumber, (int)TimesheetTemplateColumn.ActingDate].Value, out tempdate))
                                {
                                    importedRow.ActingDate = Convert.ToDateTime(templateSheet[rownumber, (int)TimesheetTemplateColumn.ActingDate].Value);
                                }

                                cnt++;
                                List<decimal> DayValues = new List<decimal>();

                                // Day numbers are looked up as strings from 1 up to the reference
                                // row count. Hours that do not parse become 0. The list is
                                // positional: a day number with no reference row adds nothing, so
                                // every day from 1 upwards needs its own row for the values to
                                // land on the right DayN.
                                for (int j = 1; j <= ReferenceLookup.Count(); j++)
                                {
                                    var workingHour = ReferenceLookup.Where(x => x.Description == j.ToString()).FirstOrDefault();
                                    if (workingHour != null)
                                    {
                                        decimal temphours;
                                        decimal.TryParse(templateSheet[rownumber, Convert.ToInt32(workingHour.Identifier)].Value, out temphours);
                                        DayValues.Add(temphours);
                                    }
                                }
                                // Pads to 31 entries so that Day1 to Day31 can be assigned for
                                // shorter months or sparse references. For example, 28 mapped days
                                // get three trailing zeros. Only the first 31 entries are ever
                                // used.
                                if (DayValues.Count() < 31)
                                {
                                    int missingDays = 31 - DayValues.Count();
                                    for (int i = 0; i < missingDays; i++)
                                    {
                                        DayValues.Add(decimal.Zero);
                                    }
                                }
                                importedRow.Day1 = DayValues[0];
                                importedRow.Day2 = DayValues[1];
                                importedRow.Day3 = DayValues[2];
                                importedRow.Day4 = DayValues[3];
                                importedRow.Day5 = DayValues[4];
                                importedRow.Day6 = DayValues[5];
                                importedRow.Day7 = DayValues[6];
                                importedRow.Day8 = DayValues[7];
                                importedRow.Day9 = DayValues[8];
                                importedRow.Day10 = DayValues[9];
                                importedRow.Day11 = DayValues[10];
                                importedRow.Day12 = DayValues[11];
                                importedRow.Day13 = DayValues[12];
                                importedRow.Day14 = DayValues[13];
                                importedRow.Day15 = DayValues[14];
                                importedRow.Day16 = DayValues[15];
                                importedRow.Day17 = DayValues[16];
                                importedRow.Day18 = DayValues[17];
                                importedRow.Day19 = DayValues[18];
                                importedRow.Day20 = DayValues[19];
                                importedRow.Day21 = DayValues[20];
                                importedRow.Day22 = DayValues[21];
                                importedRow.Day23 = DayValues[22];
                                importedRow.Day24 = DayValues[23];
                                importedRow.Day25 = DayValues[24];
                                importedRow.Day26 = DayValues[25];
                                importedRow.Day27 = DayValues[26];
                                importedRow.Day28 = DayValues[27];
                                importedRow.Day29 = DayValues[28];
                                importedRow.Day30 = DayValues[29];
                                importedRow.Day31 = DayValues[30];

                                importedRow.CrwId = templateSheet[rownumber, (int)TimesheetTemplateColumn.Crewid].Value;

                                if (PayscaleLookup != null && PayscaleLookup.Any())
                                {
                                    List<CrewTimesheetPayscaleDetail> crewTimesheetPayscaleDetails = new List<CrewTimesheetPayscaleDetail>();
                                    // Each payscale with a column number yields one detail entry.
                                    // Blank or unparseable cells give a value of 0, so every
                                    // defined payscale appears on every row.
                                    foreach (Lookup payscale in PayscaleLookup)
                                    {
                                        if (!string.IsNullOrWhiteSpace(payscale.Identifier))
                                        {
                                            decimal payscaleValue = decimal.Zero;
                                            var cellValue = templateSheet[rownumber, Convert.ToInt32(payscale.Identifier)].Value;
                                            if (!string.IsNullOrWhiteSpace(cellValue))
                                            {
                                                decimal.TryParse(cellValue, out payscaleValue);
                                            }
                                            crewTimesheetPayscaleDetails.Add(new CrewTimesheetPayscaleDetail()
                                            {
                                                PsnId = payscale.LookupCode,
                                                PayscaleName = payscale.Description,
                                                PayscaleValue = payscaleValue
                                            });
                                        }
                                    }
                                    importedRow.CrewPayscaleDetail = crewTimesheetPayscaleDetails;
                                }

                                // Comments come from the extra columns located through the
                                // reference sheet, and an empty cell leaves Comments unset.
                                var extraColumnsData = GetExtraColumnValues(templateSheet, referencesheet, rownumber);
                                if (!string.IsNullOrWhiteSpace(extraColumnsData[ReferencesheetExtraColumn.CrewComments]))
                                {
                                    importedRow.Comments = extraColumnsData[ReferencesheetExtraColumn.CrewComments];
                                }

                                ListToImport.Add(importedRow);
                            }
                        }

                        // True when the first data row of the "Missing Crew" sheet has any
                        // non-blank value in the name, code, rank or wage rate column. It is false
                        // when that sheet is absent.
                        _hasMissingCrewInTimesheetExcel = missingCrewSheet != null &&
                                    (!(string.IsNullOrWhiteSpace(missingCrewSheet[(int)MissingCrewStartValue.StartValue, (int)MissingCrewColumn.CrwName].Value) && string.IsNullOrWhiteSpace(missingCrewSheet[(int)MissingCrewStartValue.StartValue, (int)MissingCrewColumn.CrwCode].Value) &&
                                    string.IsNullOrWhiteSpace(missingCrewSheet[(int)MissingCrewStartValue.StartValue, (int)MissingCrewColumn.CrwRank].Value)) || !string.IsNullOrWhiteSpace(missingCrewSheet[(int)MissingCrewStartValue.StartValue, (int)MissingCrewColumn.CrwWagerate].Value));
                    }
                }
                else
                {
                    RemoveIsBusy();
                }

            }
            return ListToImport;

        }

        /// <summary>
        /// Method to get the value from the extra columns as it is not possible to use constant number because all excels dont have oneto one mapping of these columns
        /// </summary>
        /// <param name="referencesheet"></param>
        /// <param name="timesheet"></param>
        /// <returns></returns>
        private Dictionary<ReferencesheetExtraColumn, string> GetExtraColumnValues(Worksheet timesheet, Worksheet referencesheet, int rownumber)
        {
            Dictionary<ReferencesheetExtraColumn, string> Values = EnumsHelper.GetValues<ReferencesheetExtraColumn>().ToDictionary(x => x, x => (string)null);
            if (timesheet != null && referencesheet != null)
            {
                int identifiercol = (int)Reference.ExtraColumnIdentifierColumn;
                int variableValue = -1;
                List<ReferencesheetExtraColumn> keys = Values.Keys.ToList();

                foreach (var enumValue in keys)
                {
                    variableValue = -1;
                    var cellValue = referencesheet[(int)enumValue, identifiercol].Value;
                    if (!string.IsNullOrWhiteSpace(cellValue) && int.TryParse(cellValue, out variableValue))
                    {
                        if (variableValue != -1)
                        {
                            Values[enumValue] = timesheet[rownumber, variableValue].Value;
                        }
                    }
                }
            }
            return Values;
        }

        /// <summary>
        /// Asks the user for a file and loads it into a workbook. ValidateOpenFileDialog returns
        /// either a path or an error message, and a return that is not an existing file is treated
        /// as the message. Cancelling yields a null workbook and a null message, which
        /// ReadExcelData treats as no file.
        /// </summary>
        public Workbook ImportExcelFile(out string errorsInImport)
        {
            Workbook xls = new Workbook();
            errorsInImport = null;
            try
            {
                string fileName = ValidateOpenFileDialog();
                if (!string.IsNullOrWhiteSpace(fileName) && System.IO.File.Exists(fileName))
                {
                    xls.LoadFromFile(fileName);
                }
                else
                {
                    errorsInImport = fileName;
                    if (xls != null)
                    {
                        xls.Dispose();
                        xls = null;
                    }
                }
            }
            catch (IOException ioex)
            {
                if (xls != null)
                {
                    xls.Dispose();
                    xls = null;
                }
                errorsInImport = ioex.Message;
                RemoveIsBusy();
            }
            catch (NullReferenceException nrex)
            {
                if (xls != null)
                {
                    xls.Dispose();
                    xls = null;
                }
                errorsInImport = nrex.Message;
                RemoveIsBusy();
            }
            catch (Exception ex)
            {
                if (xls != null)
                {
                    xls.Dispose();
                    xls = null;
                }
                errorsInImport = ex.Message;
                RemoveIsBusy();
            }
            return xls;
        }

        /// <summary>
        /// Fetching File Name from Open File Dialog (Browse Dialog)
        /// And do all the  validations we can think of for excel files
        /// </summary>
        /// <returns></returns>
        public string ValidateOpenFileDialog()
        {
            string fileName = null;

            //Open File Dialog box to get file path
            VMService.DialogService.OpenFileDialog(new FileDialogParameters(true)
            {
                Title = "Select Excel file to upload",
                Filter = "Excel Files|*.xlsx;*.xls;"
            }, (isValid, result) =>
            {
                if (isValid == true && result.FileNames != null && result.FileNames.Any())
                {
                    fileName = result.FileNames.FirstOrDefault();
                }
            });

            if (fileName != null)
            {
                string filePath = fileName;
                string fileExtension = Path.GetExtension(fileName);
                long fileSize = new FileInfo(fileName).Length;
                // Files larger than 10485760 bytes and empty files are rejected, and so are names
                // longer than 30 characters including the extension.
                if (fileSize > 10485760)
                {
                    return "Maximum excel size allowed is 50 KB";
                }
                else if (fileSize == 0)
                {
                    return "Excel file size has to be greater than zero byte";
                }
                else if (Path.GetFileName(fileName).Length > 30)
                {
                    return "Maximum file name length (with file extension) allowed is 30.\nPlease rename the file to less than 30 characters and try again";
                }
                else if (!File.Exists(fileName))
                {
                    return "Invalid file selected";
                }
            }
            else
            {
                RemoveIsBusy();
            }
            return fileName;
        }

        /// <summary>
        /// Fullscren add edit panel
        /// </summary>
        /// <param name="isMaximise"></param>
        private void OnAddEditMaximised(bool isMaximise)
        {
            IsAddEditMaximised = isMaximise;
        }


        /// <summary>
        /// Downloads the document with the given id under a fixed EtxId using a fresh cancellation
        /// token, then opens the returned local path with its default application. Errors from the
        /// download are shown as an alert, and a path that no longer exists on disk gets a failure
        /// message instead.
        /// </summary>
        private async void DownloadAttachment(string ettId)
        {
            string path = null;

            var request = new EvraTo.Framework.Common.Model.DocumentAPI.DownloadDocumentRequest
            {
                EtxId = "GLAS00000140",
                EttId = ettId,
            };

            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            ProgressIndicator progress = new ProgressIndicator();
            AddIsBusy();
            try
            {
                path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(request, null, cancelToken);
            }

            catch (Exception ex)
            {
                VMService.DialogService.Alert(string.Format("An error occurred opening the file", ex.Message));
            }
            finally
            {
                RemoveIsBusy();
            }

            if (!string.IsNullOrWhiteSpace(path))
            {
                if (File.Exists(path))
                {
                    System.Diagnostics.Process.Start(path);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Failure, "Cannot View Document - File Does Not Exist");
                }
            }


        }

        private void Download()
        {
            // CanDownload already requires a selected row with a TimesheetEttId, so the null
            // branch only matters if the command is run without checking it.
            string ettId = SelectedTimesheetTrackerVesselDetail != null ? SelectedTimesheetTrackerVesselDetail.TimesheetEttId : null;
            DownloadAttachment(ettId);
        }

        private bool CanDownload()
        {
            return SelectedTimesheetTrackerVesselDetail != null && !string.IsNullOrWhiteSpace(SelectedTimesheetTrackerVesselDetail.TimesheetEttId);
        }

        /// <summary>
        /// Handed to the edit panel so a save there reloads the summaries even though the context
        /// may still be dirty.
        /// </summary>
        private void RefreshSideList()
        {
            UpdateVesselTrackerSummaries(true);
        }

        /// <summary>
        /// Checking Permissions for user Crew List
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task CheckCrewListAccess(CancellationToken token)
        {
            if (_menus == null)
            {
                _menus = new List<MenuDetail>();
                TimeSheetTrackerVesselSummaries.AddIsBusy();
                try
                {
                    _menus = await VMService.DataService.SSSharedAPI.GetUserMenu(token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    TimeSheetTrackerVesselSummaries.RemoveIsBusy();
                }
                if (_menus.Any(x => x.MenuName == "Crew List"))
                {
                    HasCrewListAccess = true;
                }
            }
        }

        /// <summary>
        /// Create all context menu items
        /// </summary>
        /// <returns></returns>
        private List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> contextMenus = new List<MenuItem>();

            contextMenus.Add(new MenuItem
            {
                Label = "Send Timesheet",
                Command = SendTimesheetCommand,
                Icon = new ResourceIcon("SendtoOfficeJobGeometry"),
                EllipseSize = 15,
            });

            contextMenus.Add(new MenuItem
            {
                Label = "Preview Timesheet",
                Command = ViewTimeSheetCommand,
                Icon = new ResourceIcon("ViewGeometry"),
                EllipseSize = 15,
            });

            contextMenus.Add(new MenuItem
            {
                Label = "Import",
                Command = ImportCommand,
                Icon = new ResourceIcon("ImportExcelGeometry"),
                EllipseSize = 15,
            });

            contextMenus.Add(new MenuItem
            {
                Label = "Regenerate Timesheet",
                Command = RegenerateTimesheetCommand,
                Icon = new ResourceIcon("ReviseContractGeometry"),
                EllipseSize = 15,
            });

            contextMenus.Add(new MenuItem
            {
                Label = "Download",
                Command = DownloadCommand,
                Icon = new ResourceIcon("DownloadGeometry"),
                EllipseSize = 15,
            });

            return contextMenus;
        }

        #region BaseViewModel Implementation

        /// <summary>
        /// Creates the menus, the collections and the client lookup before setting the default
        /// month, because the FromDate setter and later loads use them. The default is the current
        /// calendar month. _isInitialLoad keeps that first assignment from fetching, and ToDate is
        /// assigned explicitly so its change is raised.
        /// </summary>
        protected override void Initialise()
        {
            _isInitialLoad = true;

            // Create all menu items
            CreateMenuItems();

            // Create all context menu items
            ContextMenu = InitialiseContextMenu();

            TimesheetTrackerVesselDetails = new SpecialisedObservableCollection<TimesheetTrackerSearchResponseViewModel>();
            TimeSheetTrackerVesselSummaries = new SpecialisedObservableCollection<TimesheetTrackerVesselSummaryViewModel>();
            SelectedTimesheetTrackerVesselDetails = new List<TimesheetTrackerSearchResponseViewModel>();
            ClientLookup = new PayrollClientLookupControlViewModel(NavigationContext, SelectedClientChanged, true, false);
            ClientLookup.CanSelectSingleResultByDefault = false;

            DateTime date = DateTime.Now;
            FromDate = new DateTime(date.Year, date.Month, 1);
            ToDate = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
            _isInitialLoad = false;

            _selectedVesselSummaryStatus = string.Empty;
            AddPropertyValidation(() => FromDate, () =>
            {
                if (!FromDate.HasValue)
                    return "Pay period cannot be blank";
                else
                    return string.Empty;
            });

            // Subscribes to queue responses for sends and previews. Cleanup removes this handler
            // from the shared notification service.
            ServiceLocator.Current.GetInstance<Framework.Common.Services.INotificationService>().OnQueueResponseReceived += TimesheetExported;

        }

        /// <summary>
        /// Runs the crew access check before loading summaries, so detail rows created later
        /// already see the permission. Summaries load with the previous status selection kept,
        /// under a freshly created token.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            await CheckCrewListAccess(token);
            List<string> clids = new List<string>();
            if (ClientLookup != null && ClientLookup.SelectedItem != null && ClientLookup.SelectedItem.Entity != null)
                clids = new List<string>() { ClientLookup.SelectedItem.Entity.ClientIdentifier };
            await GetTimesheetVesselTrackerSummaries(
                new TimesheetTrackerSearchRequest
                {
                    FromDate = FromDate.GetValueOrDefault(),
                    ToDate = ToDate.GetValueOrDefault(),
                    CliIds = clids
                }, token, true);
        }

        /// <summary>
        /// Re-evaluates every command that has an enable rule. Null checks are needed because
        /// commands are created lazily and cleared by Cleanup.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_approveCommand != null)
                _approveCommand.RaiseCanExecuteChanged();
            if (_sendReminderCommand != null)
                _sendReminderCommand.RaiseCanExecuteChanged();
            if (_sendTimesheetCommand != null)
                _sendTimesheetCommand.RaiseCanExecuteChanged();
            if (_viewTimeSheetCommand != null)
                _viewTimeSheetCommand.RaiseCanExecuteChanged();
            if (_editCommand != null)
                _editCommand.RaiseCanExecuteChanged();
            if (_importCommand != null)
                _importCommand.RaiseCanExecuteChanged();
            if (_requestForRevisionCommand != null)
                _requestForRevisionCommand.RaiseCanExecuteChanged();
            if (_regenerateTimesheetCommand != null)
                _regenerateTimesheetCommand.RaiseCanExecuteChanged();
            if (_downloadCommand != null)
                _downloadCommand.RaiseCanExecuteChanged();
            if (_rollbackCommand != null)
                _rollbackCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Cleans up child view models and collections, then detaches the notification handler so
        /// the shared service no longer calls into this instance. Finally it drops the cached
        /// commands and state.
        /// </summary>
        public override void Cleanup()
        {
            if (ClientLookup != null)
            {
                ClientLookup.Cleanup();
                ClientLookup = null;
            }

            if (TimeSheetTrackerVesselSummaries != null)
            {
                TimeSheetTrackerVesselSummaries.Cleanup();
                TimeSheetTrackerVesselSummaries = null;
            }

            if (SelectedVesselSummary != null)
            {
                SelectedVesselSummary.Cleanup();
                // This assignment goes through the SelectedVesselSummary setter, so it is only
                // stored, and the details only reloaded, when the context is not dirty.
                SelectedVesselSummary = null;
            }

            if (TimesheetTrackerVesselDetails != null)
            {
                TimesheetTrackerVesselDetails.Cleanup();
                TimesheetTrackerVesselDetails = null;
            }

            if (SelectedTimesheetTrackerVesselDetail != null)
            {
                SelectedTimesheetTrackerVesselDetail.Cleanup();
                SelectedTimesheetTrackerVesselDetail = null;
            }

            if (SelectedTimesheetTrackerVesselDetails != null)
            {
                SelectedTimesheetTrackerVesselDetails.Clear();
                SelectedTimesheetTrackerVesselDetails = null;
            }

            ServiceLocator.Current.GetInstance<Framework.Common.Services.INotificationService>().OnQueueResponseReceived -= TimesheetExported;

            _listToImport = null;
            _approveCommand = null;
            _editCommand = null;
            _openSideListCommand = null;
            _selectedItemChangedCommand = null;
            _sendReminderCommand = null;
            _sendTimesheetCommand = null;
            _importCommand = null;
            _requestForRevisionCommand = null;
            _downloadCommand = null;
            _viewTimeSheetCommand = null;
            _rollbackCommand = null;
            _menus = null;
            _regenerateTimesheetCommand = null;
        }
        #endregion
    }
}
