/*
 * Backs the screen for adding and editing the crew rows of one timesheet. The constructor takes
 * the parent timesheet and the period start date, loads the rows into a child collection, and sets
 * which day columns show for that month. The rows support save as draft, approve after a server
 * validation step, revision requests, crew deletion and audit log viewing, all offered through one
 * context menu. Each action first checks that every selected row has a payroll status in the set
 * Paid, Calculated or NotEligible. After selection or data changes, RaiseCommandChanges refreshes
 * the enabled state of the commands and notifies the owner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.ZENNOZA;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Operations.Timesheet
{
    /// <summary>
    /// Navigation view model for one timesheet's crew rows. It holds callbacks to its owner for
    /// command changes, cancel, maximise and refreshing the side list.
    /// </summary>
    public class AddEditCrewTimesheetViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Owner callback that receives the new maximised state. Cancel null-checks it; Maximise
        /// calls it directly.
        /// </summary>
        private Action<bool> OnMaximised;
        /// <summary>
        /// Owner callback run after rows leave this timesheet through delete or approval, or after
        /// a revision on an approved timesheet.
        /// </summary>
        private Action RefreshSideList;
        /// <summary>
        /// Child collection of crew rows. InitialiseDetails replaces it and Cleanup releases it;
        /// the commands treat a null value as "nothing to act on".
        /// </summary>
        private CrewTimesheetTrackerDetailsCollectionViewModel _crewTimesheetCollection;
        public CrewTimesheetTrackerDetailsCollectionViewModel CrewTimesheetCollection
        {
            get
            {
                return _crewTimesheetCollection;
            }
            set
            {
                Set(() => CrewTimesheetCollection, ref _crewTimesheetCollection, value);
            }
        }

        /// <summary>
        /// Invoked by RaiseCommandChanges so the owner can refresh its own commands together with
        /// this view's commands.
        /// </summary>
        public Action RaiseCommandChanged;
        public Action RaiseCancelClicked;

        /// <summary>
        /// Start of the payroll period. Its month sets the visible day columns, the month-end date
        /// for the sign-on count, the approval validation range and the log period text.
        /// </summary>
        private DateTime _fromDate;
        private TimesheetTrackerSearchResponse _parent;

        /// <summary>
        /// Defaults to false and the next two default to true; SetDayVisibility sets all three from
        /// the month length.
        /// </summary>
        private bool _isDay31Visible;
        public bool IsDay31Visible
        {
            get
            {
                return _isDay31Visible;
            }
            set
            {
                Set(() => IsDay31Visible, ref _isDay31Visible, value);
            }
        }

        private bool _isDay29Visible = true;
        public bool IsDay29Visible
        {
            get { return _isDay29Visible; }
            set { Set(() => IsDay29Visible, ref _isDay29Visible, value); }
        }

        private bool _isDay30Visible = true;
        public bool IsDay30Visible
        {
            get { return _isDay30Visible; }
            set { Set(() => IsDay30Visible, ref _isDay30Visible, value); }
        }

        public TimesheetTrackerSearchResponse Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                Set(() => Parent, ref _parent, value);
            }
        }

        private bool _isMaximised;
        public bool IsMaximised
        {
            get
            {
                return _isMaximised;
            }
            set
            {
                Set(() => IsMaximised, ref _isMaximised, value);
            }
        }

        private bool _isStationColumnVisible;
        public bool IsStationColumnVisible
        {
            get
            {
                return _isStationColumnVisible;
            }
            set
            {
                Set(() => IsStationColumnVisible, ref _isStationColumnVisible, value);
            }
        }

        private bool _isDateArrivedColumnVisible;
        public bool IsDateArrivedColumnVisible
        {
            get
            {
                return _isDateArrivedColumnVisible;
            }
            set
            {
                Set(() => IsDateArrivedColumnVisible, ref _isDateArrivedColumnVisible, value);
            }
        }

        private SpecialisedObservableCollection<LookUpWrapper> _columnsList;
        public SpecialisedObservableCollection<LookUpWrapper> ColumnsList
        {
            get
            {
                return _columnsList;
            }
            set
            {
                Set(() => ColumnsList, ref _columnsList, value);
            }
        }

        /// <summary>
        /// Set once in the constructor from the parent's status text. It also fixes whether the
        /// save menu items are visible.
        /// </summary>
        private bool _isTimesheetApproved;
        public bool IsTimesheetApproved
        {
            get
            {
                return _isTimesheetApproved;
            }
            set
            {
                Set(() => IsTimesheetApproved, ref _isTimesheetApproved, value);
            }
        }

        /// <summary>
        /// True only when the parent status text is Draft or AwaitingForApproval. It is set once,
        /// so it does not change if the status changes while the view is open.
        /// </summary>
        private bool _canUserDeleteCrew;
        public bool CanUserDeleteCrew
        {
            get
            {
                return _canUserDeleteCrew;
            }
            set
            {
                Set(() => CanUserDeleteCrew, ref _canUserDeleteCrew, value);
            }
        }

        private List<MenuItem> _contextMenu;
        public List<MenuItem> ContextMenu
        {
            get
            {
                return _contextMenu;
            }
            set
            {
                Set(() => ContextMenu, ref _contextMenu, value);
            }
        }

        /// <summary>
        /// Rows flagged as leavers, recalculated by SetOffAndOnSignerCrewCount.
        /// </summary>
        private int _offSignerCount;

        /// <summary>
        /// Rows whose sign-on date falls inside the period month, recalculated by
        /// SetOffAndOnSignerCrewCount.
        /// </summary>
        private int _onSignerCount;

        public int OffsignerCount
        {
            get
            {
                return _offSignerCount;
            }
            set
            {
                Set(() => OffsignerCount, ref _offSignerCount, value);
            }
        }

        public int OnSignerCount
        {
            get
            {
                return _onSignerCount;
            }
            set
            {
                Set(() => OnSignerCount, ref _onSignerCount, value);
            }
        }
        #region Save Command

        /// <summary>
        /// The order of assignments matters. _parent and _fromDate must be set before
        /// InitialiseDetails, because it builds the collection from them. The two permission flags
        /// must be set before InitialiseContextMenu, because menu visibility is read only once.
        /// InitialiseDetails is async void, so the constructor returns before the rows finish
        /// loading.
        /// </summary>
        public AddEditCrewTimesheetViewModel(INavigationContext navigationContext, TimesheetTrackerSearchResponse parent, Action raiseCommandChanged, Action raiseCancelClicked, DateTime fromDate, Action<bool> onMaximised, Action refreshSideList) : base("Add edit timesheet details", "Add edit timesheet details", navigationContext, null)
        {
            // Status is compared as the enum description string against the parent's
            // TimesheetStatus text, not by id.
            IsTimesheetApproved = EnumsHelper.GetDescription(TimesheetTrackerStatus.Approved) == parent.TimesheetStatus;
            CanUserDeleteCrew = EnumsHelper.GetDescription(TimesheetTrackerStatus.Draft) == parent.TimesheetStatus
                || EnumsHelper.GetDescription(TimesheetTrackerStatus.AwaitingForApproval) == parent.TimesheetStatus;
            _parent = parent;
            RaiseCommandChanged = raiseCommandChanged;
            RaiseCancelClicked = raiseCancelClicked;
            _fromDate = fromDate;
            InitialiseDetails();
            SetDayVisibility(_fromDate);
            OnMaximised = onMaximised;
            ContextMenu = InitialiseContextMenu();
            RefreshSideList = refreshSideList;
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _saveCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand SaveCommand
        {
            get
            {
                // Created lazily on first access. RaiseCommandChanges null-checks each command
                // field for that reason.
                return _saveCommand
                    ?? (_saveCommand = new GalaSoft.MvvmLight.Command.RelayCommand(
                    Save,
                    CanSave));
            }
        }

        /// <summary>
        /// Re-evaluates CanExecute for each command created so far and forwards the change to the
        /// owner. The child collection receives this method as its callback, so row selection
        /// changes reach every command through here. Cancel, maximise and additional columns are
        /// not included.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveAndApproveCommand != null)
            {
                _saveAndApproveCommand.RaiseCanExecuteChanged();
            }

            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged();
            }

            if (_requestForRevisionCommand != null)
            {
                _requestForRevisionCommand.RaiseCanExecuteChanged();
            }

            if (_viewLogsCommand != null)
            {
                _viewLogsCommand.RaiseCanExecuteChanged();
            }

            if (_deleteCrewFromTimeSheetCommand != null)
            {
                _deleteCrewFromTimeSheetCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Rebuilds the column chooser and replaces the cancellation token, so later calls to
        /// GetCurrentCancellationToken use this load's token. It cleans up any previous collection
        /// before creating a new one. Everything before the RefreshItems await runs synchronously
        /// inside the constructor.
        /// </summary>
        private async void InitialiseDetails()
        {
            CreateColumnsList();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            if (CrewTimesheetCollection != null)
            {
                CrewTimesheetCollection.Cleanup();
            }
            CrewTimesheetCollection = new CrewTimesheetTrackerDetailsCollectionViewModel(NavigationContext, _parent.PtkId, _parent.VesId, RaiseCommandChanges, _fromDate);

            AddIsBusy();
            if (CrewTimesheetCollection != null)
            {
                // Part-day permission is copied from the parent before loading, so the collection
                // has it when the rows arrive.
                CrewTimesheetCollection.IsPartDaysAllowed = _parent.IsAllowPartDays;
                await CrewTimesheetCollection.RefreshItems(token);
            }

            RemoveIsBusy();
            // Runs only after the load completes, so the counts reflect the loaded rows.
            SetOffAndOnSignerCrewCount();
        }

        /// <summary>
        /// Does nothing when the collection is null or empty, so the counts keep their previous
        /// values. Example: if the period starts on the first of April, toDate is 30 April. A
        /// sign-on on 12 April counts as an on-signer; one on 31 March does not. A null IsLeaver
        /// counts as not leaving.
        /// </summary>
        private void SetOffAndOnSignerCrewCount()
        {
            if (CrewTimesheetCollection != null && CrewTimesheetCollection.Any())
            {
                DateTime toDate = new DateTime(_fromDate.Year, _fromDate.Month, DateTime.DaysInMonth(_fromDate.Year, _fromDate.Month));
                OffsignerCount = CrewTimesheetCollection.Count(x => x.IsLeaver.GetValueOrDefault());
                OnSignerCount = CrewTimesheetCollection.Count(x => x.SignOnDate.HasValue ? (x.SignOnDate.Value.Date >= _fromDate.Date && x.SignOnDate.Value.Date <= toDate.Date) : false);
            }
        }

        /// <summary>
        /// Builds the two optional columns offered by the additional columns chooser.
        /// AdditionalColumns finds DateArrived by its Identifier and Station by its Description, so
        /// those texts must match there.
        /// </summary>
        private void CreateColumnsList()
        {
            ColumnsList = new SpecialisedObservableCollection<LookUpWrapper>();
            ColumnsList.Add
                (new LookUpWrapper
                {
                    LookUp = new DataServices.Shared.Contracts.Common.Lookup()
                    {
                        Identifier = "DateArrived",
                        Description = "Date Arrived",
                    }
                });
            ColumnsList.Add
                (new LookUpWrapper
                {
                    LookUp = new DataServices.Shared.Contracts.Common.Lookup()
                    {
                        Identifier = "Station",
                        Description = "Station",
                    }
                });
        }

        /// <summary>
        /// Checks CanDeleteCrewFromTimeSheet again before acting. The delete confirmation opens
        /// only when every item from GetItemsToSave has a payroll status in validStatus; a missing
        /// status fails the check.
        /// </summary>
        private void DeleteCrewFromTimeSheet()
        {
            List<PayrollStatus> validStatus = new List<PayrollStatus>();
            validStatus.Add(PayrollStatus.Paid);
            validStatus.Add(PayrollStatus.Calculated);
            validStatus.Add(PayrollStatus.NotEligible);

            if (CanDeleteCrewFromTimeSheet())
            {
                List<CrewTimesheetTrackerDetails> selectedCrewList = CrewTimesheetCollection.GetItemsToSave().ToList();

                if (selectedCrewList.All(x => x.CrewPayrollStatus.HasValue && validStatus.Contains(x.CrewPayrollStatus.Value)))
                {
                    DialogParameters parameters = new DialogParameters()
                    {
                        Content = "Are you sure you want to delete selected crew(s) from timesheet?",
                        CancelButtonContent = "No",
                        OkButtonContent = "Yes",
                        Closed = OnConfirmDeleteClosed,
                    };
                    // Confirm returns at once. Deletion continues in OnConfirmDeleteClosed when
                    // the dialog closes.
                    VMService.DialogService.Confirm(parameters);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "User cannot edit the data since payroll is already processed for the crew.");
                }
            }
        }

        /// <summary>
        /// A null result (dialog dismissed) or false does nothing; only an explicit true deletes.
        /// </summary>
        private void OnConfirmDeleteClosed(bool? shouldDelete)
        {
            if (Equals(shouldDelete, true))
            {
                // The returned task is not awaited, so this handler returns before the deletion
                // finishes.
                DeleteCrewFromTimeSheetAsync();
            }
        }

        /// <summary>
        /// Sends the PtsId of each row from GetItemsToSave to the service. If the call is
        /// cancelled, response stays false and the failure alert is shown.
        /// </summary>
        private async Task DeleteCrewFromTimeSheetAsync()
        {
            bool response = false;
            List<string> timesheetIds = CrewTimesheetCollection.GetItemsToSave().Select(x => x.PtsId).ToList();

            AddIsBusy();
            try
            {
                response = await VMService.DataService.GrossPayrollServiceCoreAPI.DeleteCrewFromTimesheet(timesheetIds, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response)
            {
                VMService.DialogService.AlertOnUI
                    (MessageType.Info,
                    "Crew(s) deleted from timesheet successfully.");
                // On success the selected rows are removed locally instead of reloading, and the
                // selection is cleared. The owner's side list is then refreshed so its counts
                // follow.
                CrewTimesheetCollection.RemoveRange(CrewTimesheetCollection.Where(x => x.IsSelected));
                CrewTimesheetCollection.ToList().ForEach(x => x.IsSelected = false);
                CrewTimesheetCollection.IsAllSelected = false;
                if (RefreshSideList != null)
                {
                    RefreshSideList();
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI
                    (MessageType.Error, "Failed to delete crew(s) from timesheet.");
            }

            // Runs on both success and failure, so command states follow the new selection.
            RaiseCommandChanges();
        }
        /// <summary>
        /// async void because it is a RelayCommand target. Save runs the draft path without
        /// approval.
        /// </summary>
        private async void Save()
        {
            var itemsToSave = CrewTimesheetCollection.GetItemsToSave();
            await SaveCrewTimesheetDetails(itemsToSave, false);
        }

        /// <summary>
        /// Shared save for Save and SaveAndApprove. When isApprove is true, the status ids are
        /// overwritten to Approved before sending. If the save fails they are restored by index
        /// from previousStatusIds, so both lists must stay in the same order. Example: ids Draft,
        /// Draft, AwaitingForApproval become Approved three times, and on failure return to those
        /// three values.
        /// </summary>
        private async Task SaveCrewTimesheetDetails(List<CrewTimesheetTrackerDetails> timesheetDetails, bool isApprove)
        {
            List<PayrollStatus> validStatus = new List<PayrollStatus>();
            validStatus.Add(PayrollStatus.Paid);
            validStatus.Add(PayrollStatus.Calculated);
            validStatus.Add(PayrollStatus.NotEligible);

            if (timesheetDetails.All(x => x.CrewPayrollStatus.HasValue && validStatus.Contains(x.CrewPayrollStatus.Value)))
            {
                // Uses the token created by the last InitialiseDetails call.
                CancellationToken token = GetCurrentCancellationToken();
                UpdateResponse<List<CrewTimesheetTrackerDetails>> response = null;
                AddIsBusy();
                var previousStatusIds = timesheetDetails.Select(x => x.TimesheetStatusId).ToList();
                if (isApprove)
                {
                    timesheetDetails.ForEach(x => { x.TimesheetStatusId = EnumsHelper.GetKeyValue<TimesheetTrackerStatus>(TimesheetTrackerStatus.Approved); });
                }
                try
                {
                    response = await VMService.DataService.GrossPayrollServiceCoreAPI.SaveCrewTimesheetTrackerDetails(timesheetDetails, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }


                // A null response (cancellation) or zero RecordsAffected is treated as failure.
                if (response != null && response.RecordsAffected != 0)
                {
                    VMService.DialogService.AlertOnUI
                    (MessageType.Info,
                    "Timesheet details saved successfully.");
                    if (isApprove)
                    {
                        // Local status is updated only while some row in the collection is not yet
                        // Approved, and only when the parent is not AwaitingForApproval. In that
                        // case each selected row gets the Approved id, description and short code,
                        // and is flagged approved.
                        if (CrewTimesheetCollection != null && CrewTimesheetCollection.Any(x => x.TimesheetStatusId != EnumsHelper.GetKeyValue<TimesheetTrackerStatus>(TimesheetTrackerStatus.Approved)))
                        {
                            if (Parent != null && Parent.TimesheetStatusId != EnumsHelper.GetKeyValue<TimesheetTrackerStatus>(TimesheetTrackerStatus.AwaitingForApproval))
                            {
                                foreach (var item in CrewTimesheetCollection.Where(x => x.IsSelected))
                                {
                                    item.TimesheetStatusId = EnumsHelper.GetKeyValue<TimesheetTrackerStatus>(TimesheetTrackerStatus.Approved);
                                    item.TimesheetStatusDescription = EnumsHelper.GetDescription<TimesheetTrackerStatus>(TimesheetTrackerStatus.Approved);
                                    item.TimesheetStatusShortCode = "A";
                                    item.IsApproved = true;
                                }
                            }
                            CrewTimesheetCollection.IsAllSelected = false;
                        }
                    }
                }
                else
                {
                    if (isApprove)
                    {
                        for (int i = 0; i < timesheetDetails.Count; i++)
                        {
                            timesheetDetails[i].TimesheetStatusId = previousStatusIds[i];
                        }
                    }
                    VMService.DialogService.AlertOnUI
                        (MessageType.Error, "Failed to save timesheet detais.");
                }

                // After a successful approval, if any row now carries the Approved id, the
                // selected rows are removed from this view and the side list is refreshed.
                if (isApprove && response != null && response.RecordsAffected != 0 && CrewTimesheetCollection != null && CrewTimesheetCollection.Any(x => x.TimesheetStatusId == EnumsHelper.GetKeyValue<TimesheetTrackerStatus>(TimesheetTrackerStatus.Approved)))
                {
                    CrewTimesheetCollection.RemoveRange(CrewTimesheetCollection.Where(x => x.IsSelected));
                    if (RefreshSideList != null)
                    {
                        RefreshSideList();
                    }
                }
                // Runs after success or failure alike. It clears the dirty flag that
                // CanRequestForRevision checks, and recounts on and off signers after any removal.
                NavigationContext.ClearIsDirty();
                SetOffAndOnSignerCrewCount();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "User cannot edit the data since payroll is already processed for the crew.");
            }
        }
        /// <summary>
        /// Enabled when at least one row is selected and no selected row is already approved.
        /// </summary>
        private bool CanSave()
        {
            return CrewTimesheetCollection != null && ((CrewTimesheetCollection.Any(x => x.IsSelected) && !CrewTimesheetCollection.Where(x => x.IsSelected).Any(x => x.IsApproved)));
        }

        #endregion

        #region Save And Approve Command

        private GalaSoft.MvvmLight.Command.RelayCommand _saveAndApproveCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand SaveAndApproveCommand
        {
            get
            {
                // The command executes ApproveCrew, which runs server validation first and reaches
                // SaveAndApprove only from there.
                return _saveAndApproveCommand
                    ?? (_saveAndApproveCommand = new GalaSoft.MvvmLight.Command.RelayCommand(
                    ApproveCrew,
                    CanSaveAndApprove));
            }
        }

        /// <summary>
        /// Called only from CrewValidationCheckAsync, either directly or through the validation
        /// dialog's action. RaiseCommandChanges runs after the save so commands reflect rows that
        /// were removed or approved.
        /// </summary>
        private async void SaveAndApprove()
        {
            var itemsToSave = CrewTimesheetCollection.GetItemsToSave();
            await SaveCrewTimesheetDetails(itemsToSave, true);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Same rule as CanSave: at least one row selected and none of the selected rows approved.
        /// </summary>
        private bool CanSaveAndApprove()
        {
            return CrewTimesheetCollection != null && ((CrewTimesheetCollection.Any(x => x.IsSelected) && !CrewTimesheetCollection.Where(x => x.IsSelected).Any(x => x.IsApproved)));
        }
        #endregion

        #region Cancel Button

        private GalaSoft.MvvmLight.Command.RelayCommand _cancelCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand
                    ?? (_cancelCommand = new GalaSoft.MvvmLight.Command.RelayCommand(
                    Cancel,
                    CanCancel));
            }
        }

        /// <summary>
        /// Clears the dirty flag before notifying the owner, then leaves maximised mode and reports
        /// the false state through OnMaximised.
        /// </summary>
        private void Cancel()
        {
            NavigationContext.ClearIsDirty();
            if (RaiseCancelClicked != null)
            {
                RaiseCancelClicked();
            }
            IsMaximised = false;
            if (OnMaximised != null)
            {
                OnMaximised(IsMaximised);
            }
        }

        /// <summary>
        /// Always true, so RaiseCommandChanges does not need to refresh this command.
        /// </summary>
        private bool CanCancel()
        {
            return true;
        }
        #endregion

        /// <summary>
        /// Matches the day columns to the month length. Example: a 29-day February shows Day29 but
        /// hides Day30 and Day31; a 30-day month shows Day29 and Day30 only; a 31-day month shows
        /// all three.
        /// </summary>
        private void SetDayVisibility(DateTime fromDate)
        {
            int result = DateTime.DaysInMonth(fromDate.Year, fromDate.Month);
            IsDay29Visible = result >= 29;
            IsDay30Visible = result >= 30;
            IsDay31Visible = result == 31;
        }

        #region Additional Columns Button

        private GalaSoft.MvvmLight.Command.RelayCommand _additionalColumnsCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand AdditionalColumnsCommand
        {
            get
            {
                return _additionalColumnsCommand
                    ?? (_additionalColumnsCommand = new GalaSoft.MvvmLight.Command.RelayCommand(
                                        AdditionalColumns));
            }
        }

        /// <summary>
        /// Copies the chooser's checkbox states into the two column visibility flags. It then
        /// stores the number of ticked columns, from 0 to 2, on the list.
        /// </summary>
        private void AdditionalColumns()
        {
            IsStationColumnVisible = ColumnsList.Where(x => x.LookUp.Description == "Station").FirstOrDefault().IsSelected;
            IsDateArrivedColumnVisible = ColumnsList.Where(x => x.LookUp.Identifier == "DateArrived").FirstOrDefault().IsSelected;
            ColumnsList.SelectedItemCount = ColumnsList.Count(x => x.IsSelected);
        }

        #endregion

        #region Request For Revision
        private GalaSoft.MvvmLight.Command.RelayCommand _requestForRevisionCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand RequestForRevisionCommand
        {
            get
            {
                return _requestForRevisionCommand
                    ?? (_requestForRevisionCommand = new GalaSoft.MvvmLight.Command.RelayCommand(
                    RequestForRevision,
                    CanRequestForRevision));
            }
        }

        /// <summary>
        /// Opens the revision dialog only when every selected row has a status in validStatus. The
        /// dialog receives the selected rows under "List" and a callback under "Action" that leads
        /// to UpdateClicked.
        /// </summary>
        private void RequestForRevision()
        {

            List<PayrollStatus> validStatus = new List<PayrollStatus>();
            validStatus.Add(PayrollStatus.Paid);
            validStatus.Add(PayrollStatus.Calculated);
            validStatus.Add(PayrollStatus.NotEligible);

            if (CrewTimesheetCollection.Where(x => x.IsSelected).ToList().All(x => x.CrewPayrollStatus.HasValue && validStatus.Contains(x.CrewPayrollStatus.Value)))
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("Action", new Action<bool>((isSuccess) => UpdateClicked(isSuccess)));
                parameters.Add("List", CrewTimesheetCollection.Where(x => x.IsSelected).ToList());
                VMService.ModuleNavigationService.GrossPayroll.NavigateToRequestForRevisionDialogView(NavigationContext, parameters);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "User cannot edit the data since payroll is already processed for the crew.");
            }
        }

        /// <summary>
        /// Result callback from the revision dialog. On an approved timesheet it only refreshes the
        /// side list. Otherwise each selected row is set back to Draft with the revision short
        /// code, unflagged as approved, and then all rows are deselected. RaiseCommandChanges runs
        /// even when isSuccess is false.
        /// </summary>
        private void UpdateClicked(bool isSuccess)
        {
            if (isSuccess)
            {
                if (IsTimesheetApproved)
                {
                    if (this.RefreshSideList != null)
                    {
                        RefreshSideList();
                    }
                }
                else
                {
                    foreach (var item in CrewTimesheetCollection.Where(x => x.IsSelected))
                    {
                        item.TimesheetStatusId = EnumsHelper.GetKeyValue<TimesheetTrackerStatus>(TimesheetTrackerStatus.Draft);
                        item.TimesheetStatusDescription = EnumsHelper.GetDescription<TimesheetTrackerStatus>(TimesheetTrackerStatus.Draft);
                        item.TimesheetStatusShortCode = "RR";
                        item.IsApproved = false;
                    }

                    CrewTimesheetCollection.ToList().ForEach(x => x.IsSelected = false);
                    CrewTimesheetCollection.IsAllSelected = false;
                }
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Enabled only when nothing is unsaved, at least one row is selected, and every selected
        /// row is approved. This is the reverse of the save rules, so revision and save are never
        /// enabled for the same selection.
        /// </summary>
        private bool CanRequestForRevision()
        {
            return CrewTimesheetCollection != null && NavigationContext != null && !NavigationContext.IsDirty && CrewTimesheetCollection.Any(x => x.IsSelected) && !CrewTimesheetCollection.Any(x => !x.IsApproved && x.IsSelected);
        }

        #endregion

        #region Maximise 

        private GalaSoft.MvvmLight.Command.RelayCommand _maximiseCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand MaximiseCommand
        {
            get
            {
                return _maximiseCommand
                    ?? (_maximiseCommand = new GalaSoft.MvvmLight.Command.RelayCommand(
                    Maximise));
            }
        }

        /// <summary>
        /// Flips the maximised state and reports the new value to the owner.
        /// </summary>
        private void Maximise()
        {
            IsMaximised = !IsMaximised;
            OnMaximised(IsMaximised);
        }

        #endregion

        #region View Logs
        private GalaSoft.MvvmLight.Command.RelayCommand _viewLogsCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand ViewLogsCommand
        {
            get
            {
                return _viewLogsCommand
                    ?? (_viewLogsCommand = new GalaSoft.MvvmLight.Command.RelayCommand(
                    ViewLogs,
                    CanViewLogs));
            }
        }

        /// <summary>
        /// Works on the collection's single SelectedItem, not on the checked rows. The period text
        /// runs from the row's FromDate to the last day of the _fromDate month.
        /// </summary>
        private void ViewLogs()
        {
            var selecetdItem = CrewTimesheetCollection.SelectedItem;
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("CrweId", selecetdItem.CrwId);
            param.Add("PTSId", selecetdItem.PtsId);
            param.Add("TableName", AuditLogTableName.TimesheetPortHourDetails);
            param.Add("CrewFirstName", selecetdItem.CrewForeName);
            param.Add("CrewSurName", selecetdItem.CrewSurName);
            param.Add("CrewMiddleName", selecetdItem.CrewMiddleName);
            param.Add("RankDescription", selecetdItem.RankDescription);
            param.Add("PayRollPeriodDate", selecetdItem.FromDate.ToShortDateString() + " - " + (new DateTime(_fromDate.Year, _fromDate.Month, DateTime.DaysInMonth(_fromDate.Year, _fromDate.Month))).ToShortDateString());
            VMService.ModuleNavigationService.GrossPayroll.NavigateToTimesheetCrewLogsDialogView(NavigationContext, param);
        }

        /// <summary>
        /// Enabled only while the collection has a SelectedItem, which ViewLogs reads without its
        /// own null check.
        /// </summary>
        private bool CanViewLogs()
        {
            return CrewTimesheetCollection != null && CrewTimesheetCollection.SelectedItem != null;
        }
        #endregion

        /// <summary>
        /// Builds the menu once. The IsVisible values come from IsTimesheetApproved and
        /// CanUserDeleteCrew as they stood during construction; later enablement comes only from
        /// each command's CanExecute.
        /// </summary>
        private List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> contextMenu = new List<MenuItem>();

            contextMenu.Add
                (new MenuItem
                {
                    Label = "View Logs",
                    Command = ViewLogsCommand,
                    Icon = new ResourceIcon("EngineLogBook"),
                    EllipseSize = 15,
                });

            contextMenu.Add
                (new MenuItem
                {
                    Label = "Save & Draft",
                    Command = SaveCommand,
                    Icon = new ResourceIcon("EngineLogBook"),
                    IsVisible = !IsTimesheetApproved,
                    EllipseSize = 15,
                });

            contextMenu.Add
                (new MenuItem
                {
                    Label = "Save & Approve",
                    Command = SaveAndApproveCommand,
                    Icon = new ResourceIcon("EngineLogBook"),
                    IsVisible = !IsTimesheetApproved,
                    EllipseSize = 15,
                });

            contextMenu.Add
                (new MenuItem
                {
                    Label = "Revision Required",
                    Command = RequestForRevisionCommand,
                    Icon = new ResourceIcon("EngineLogBook"),
                    EllipseSize = 15,
                });

            contextMenu.Add
                (new MenuItem
                {
                    Label = "Delete Crew",
                    Command = DeleteCrewFromTimeSheetCommand,
                    Icon = new ResourceIcon("DeleteGeometry"),
                    IsVisible = CanUserDeleteCrew,
                    EllipseSize = 15,
                });



            return contextMenu;
        }

        #region Delete Crew From Timesheet
        private GalaSoft.MvvmLight.Command.RelayCommand _deleteCrewFromTimeSheetCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand DeleteCrewFromTimeSheetCommand
        {
            get
            {
                return _deleteCrewFromTimeSheetCommand
                    ?? (_deleteCrewFromTimeSheetCommand = new GalaSoft.MvvmLight.Command.RelayCommand(
                    DeleteCrewFromTimeSheet,
                    CanDeleteCrewFromTimeSheet));
            }
        }

        /// <summary>
        /// Requires at least one selected row, no approved row among the selected, and the Draft or
        /// AwaitingForApproval permission fixed at construction.
        /// </summary>
        private bool CanDeleteCrewFromTimeSheet()
        {
            return CrewTimesheetCollection != null &&
                CrewTimesheetCollection.Any(x => x.IsSelected) &&
                !CrewTimesheetCollection.Any(x => x.IsApproved && x.IsSelected) &&
                CanUserDeleteCrew;
        }
        #endregion

        #region Approve Crew
        /// <summary>
        /// Entry point of the approve command. It uses the current load's token for the validation
        /// call.
        /// </summary>
        private async void ApproveCrew()
        {
            CancellationToken token = GetCurrentCancellationToken();
            await CrewValidationCheckAsync(token);
        }

        /// <summary>
        /// First rejects the approval if any of the 31 day values of any item from GetItemsToSave
        /// is above 1 or below 0. For example, 2 or -1 on any day blocks it, while values from 0 to
        /// 1 pass. The error text depends on whether the parent allows part days. The server
        /// validation runs only after the payroll status check passes.
        /// </summary>
        private async Task CrewValidationCheckAsync(CancellationToken token)
        {
            List<PayrollStatus> validStatus = new List<PayrollStatus>();
            validStatus.Add(PayrollStatus.Paid);
            validStatus.Add(PayrollStatus.Calculated);
            validStatus.Add(PayrollStatus.NotEligible);
            List<CrewTimesheetTrackerDetails> crewDetails = null;
            List<CrewTimesheetTrackerDetails> selectedCrew = CrewTimesheetCollection.GetItemsToSave();
            if (selectedCrew.Any(x => x.Day1 > 1 || x.Day1 < 0 || x.Day2 > 1 || x.Day2 < 0 || x.Day3 > 1 || x.Day3 < 0 || x.Day4 > 1 || x.Day4 < 0 || x.Day5 > 1 || x.Day5 < 0 || x.Day6 > 1 || x.Day6 < 0 || x.Day7 > 1 || x.Day7 < 0 || x.Day8 > 1 || x.Day8 < 0 || x.Day9 > 1 || x.Day9 < 0 || x.Day10 > 1 || x.Day10 < 0 || x.Day11 > 1 || x.Day11 < 0 || x.Day12 > 1 || x.Day12 < 0 || x.Day13 > 1 || x.Day13 < 0 || x.Day14 > 1 || x.Day14 < 0 || x.Day15 > 1 || x.Day15 < 0 || x.Day16 > 1 || x.Day16 < 0 || x.Day17 > 1 || x.Day17 < 0 || x.Day18 > 1 || x.Day18 < 0 || x.Day19 > 1 || x.Day19 < 0 || x.Day20 > 1 || x.Day20 < 0 || x.Day21 > 1 || x.Day21 < 0 || x.Day22 > 1 || x.Day22 < 0 || x.Day23 > 1 || x.Day23 < 0 || x.Day24 > 1 || x.Day24 < 0 || x.Day25 > 1 || x.Day25 < 0 || x.Day26 > 1 || x.Day26 < 0 || x.Day27 > 1 || x.Day27 < 0 || x.Day28 > 1 || x.Day28 < 0 || x.Day29 > 1 || x.Day29 < 0 || x.Day30 > 1 || x.Day30 < 0 || x.Day31 > 1 || x.Day31 < 0))
            {
                if (_parent != null && _parent.IsAllowPartDays)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Timesheet approval failed as day's value entered should be between 0 or 1.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Timesheet approval failed as day's value should be 0 or 1.");
                }
            }
            else
            {
                if (selectedCrew.All(x => x.CrewPayrollStatus.HasValue && validStatus.Contains(x.CrewPayrollStatus.Value)))
                {
                    AddIsBusy();
                    try
                    {
                        // The validation range is the whole month of _fromDate up to its last day.
                        DateTime todate = new DateTime(_fromDate.Year, _fromDate.Month, DateTime.DaysInMonth(_fromDate.Year, _fromDate.Month));
                        crewDetails = await VMService.DataService.GrossPayrollServiceCoreAPI.ValidationForApproveCrewTimesheetTrackerDetails(_fromDate, todate, selectedCrew, token);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    Dictionary<string, object> parameters = new Dictionary<string, object>()
                    {
                        { "CrewDetails", crewDetails },
                        { "SelectedAction", new Action(() => SaveAndApprove()) },
                    };
                    // A non-empty result opens the validation dialog, which receives
                    // SaveAndApprove as its action. An empty list approves at once. Null, left by
                    // cancellation, does nothing.
                    if (crewDetails != null && crewDetails.Any())

                    {
                        VMService.ModuleNavigationService.GrossPayroll.NavigaeToCrewValidationCheckDialogView(NavigationContext, parameters);
                    }
                    else if (crewDetails != null)
                    {
                        SaveAndApprove();
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "User cannot edit the data since payroll is already processed for the crew.");
                }
            }
        }

        #endregion

        /// <summary>
        /// Cleans up and drops the child collection, then clears owner callbacks, the parent and
        /// four of the command fields. Those lazy getters would create new commands if read again.
        /// </summary>
        public override void Cleanup()
        {
            if (CrewTimesheetCollection != null)
            {
                CrewTimesheetCollection.Cleanup();
                CrewTimesheetCollection = null;
            }
            _deleteCrewFromTimeSheetCommand = null;
            _cancelCommand = null;
            _saveAndApproveCommand = null;
            _saveCommand = null;
            RaiseCommandChanged = null;
            RaiseCancelClicked = null;
            _parent = null;
            OnMaximised = null;
            RefreshSideList = null;
        }
    }
}
