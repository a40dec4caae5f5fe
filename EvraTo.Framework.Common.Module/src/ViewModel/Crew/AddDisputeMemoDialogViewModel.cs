/*
 * Backs a dialog that lists a crew member's existing approval memos and lets the user add new
 * notes and save them. RefreshAsync reads a CrewNavParam, fills the header fields, and may add a
 * sub-status validation rule. It then loads the memo list and the sub-status choices at the same
 * time under one new cancellation token. New notes go to the top of Memos, and every change to
 * Memos re-checks the command states. Save either hands the memos to a caller's callback (local
 * save) or sends them to the server, then closes the dialog. The Closed handler reads _isSaved to
 * tell a local-save caller that nothing was saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Crew;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Model.Icons;

namespace EvraTo.Framework.Common.Module.ViewModel.Crew
{
    public partial class AddDisputeMemoDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Kept between refreshes: RefreshAsync only replaces it when given a non-null parameter,
        /// so a refresh with null reuses the last one. Cleanup sets it to null.
        /// </summary>
        private CrewNavParam _parameter;
        private string _memoNotes;
        private string _crewFullName;
        private DateTime? _startDate;
        private DateTime? _endDate;
        private SpecialisedObservableCollection<CrewApprovalMemoDetailViewModel> _memos;
        private List<TableAttribute> _releasedSubStatus;
        private TableAttribute _selectedReleasedSubStatus;
        private String _planningStatusShortCode;
        private String _planningStatusDescription;
        private bool _isSubStatusDropDownVisisble;
        private bool _isSubStatusRequired;
        /// <summary>
        /// Reset to false on every refresh and set from the save result just before closing. The
        /// Closed handler reads it to decide whether to report an unsaved close.
        /// </summary>
        private bool _isSaved;

        private RelayCommand _addNoteCommand;

        public RelayCommand AddNoteCommand
        {
            get
            {
                // Created lazily, so RaiseCommandChanges checks the backing field and does not
                // build a command just to raise its change event.
                return _addNoteCommand ?? (_addNoteCommand = new RelayCommand(AddNote, CanAddNote));
            }
        }

        private RelayCommand _cancelNoteCommand;

        public RelayCommand CancelNoteCommand
        {
            get
            {
                return _cancelNoteCommand ?? (_cancelNoteCommand = new RelayCommand(CancelNote, CanCancelNote));
            }
        }

        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public AddDisputeMemoDialogViewModel() : base("Memo", "Add Memo", new ResourceIcon(string.Empty))
        {
            // Unsubscribed in Cleanup.
            Closed += AddDisputeMemoDialogViewModel_Closed;
        }

        public override async Task RefreshAsync(object parameter)
        {
            _isSaved = false;
            if (parameter != null)
            {
                // A non-null parameter of another type makes the cast give null, so the header
                // fields below are left unchanged.
                _parameter = parameter as CrewNavParam;
            }

            if (_parameter != null)
            {
                // Formats as last name, comma, first name with no space, for example "Smith,John".
                CrewFullName = $"{_parameter.LastName}," + $"{_parameter.FirstName}";
                StartDate = _parameter.CrewSignOn;
                EndDate = _parameter.CrewDueRelief;
                PlanningStatusShortCode = _parameter.PlanningStatusShortCode;
                PlanningStatusDescription = _parameter.PlanningStatusDescription;
                
                if (_parameter.IsSubStatusSelectionRequired)
                {
                    // The added rule makes Validate in Save fail while SelectedReleasedSubStatus
                    // is null, so the save stops before any callback or server call.
                    AddValidationRuleForSubStatus();
                    IsSubStatusRequired = true;
                }
                else
                {
                    IsSubStatusRequired = false;
                }
            }

            // The old token is released before a new one is made, and both loads below share the
            // new token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // RefreshAsync finishes only when both loads are done. An exception other than
            // cancellation from either load comes out of this await.
            await Task.WhenAll(GetMemoListAsync(token), GetReleasedSubStatus(token));
        }

        private void AddValidationRuleForSubStatus()
        {
            AddPropertyValidation(() => SelectedReleasedSubStatus, () =>
            {
                if (SelectedReleasedSubStatus == null)
                    return "Sub status required.";

                return null;
            });
        }

        protected override void Initialise()
        {
            Memos = new SpecialisedObservableCollection<CrewApprovalMemoDetailViewModel>();
            Memos.CollectionChanged += Memos_CollectionChanged;
        }

        public override void RaiseCommandChanges()
        {
            if(_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            if(_addNoteCommand != null)
            {
                AddNoteCommand.RaiseCanExecuteChanged();
            }
            if(_cancelNoteCommand != null)
            {
                CancelNoteCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// When the dialog closes, a local-save caller with a SaveExecuted callback is told false
        /// with no memos. This is skipped when a successful save closed the dialog.
        /// </summary>
        private void AddDisputeMemoDialogViewModel_Closed(object sender, EventArgs e)
        {
            // Only the SaveExecuted callback is told here; a caller using only SaveExecutedFromPMD
            // gets no call on close. After Cleanup, Memos is null, so nothing is reported.
            if(!_isSaved && _parameter != null && _parameter.IsLocalSave && _parameter.SaveExecuted != null && Memos != null)
            {
                _parameter.SaveExecuted?.Invoke(false, null);
            }
        }

        private async Task GetMemoListAsync(CancellationToken token)
        {
            if (Memos != null)
                Memos.Reset();

            if (_parameter.CrewId != null)
            {
                var memoRequest = new CrewApprovalMemoRequest
                {
                    CrewId = _parameter.CrewId,
                    PlanningStatusId = _parameter.PlanningStatusId,
                    ServiceId = _parameter.SetId
                };

                List<CrewApprovalMemoDetail> crewApprovalMemoDetails = null;
                AddIsBusy();
                try
                {
                    // If the load is cancelled, the details stay null and no memos are added.
                    crewApprovalMemoDetails = await VMService.DataService.CrewingDataserviceAPI.GetCrewApprovalMemoDetails(memoRequest, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                if (crewApprovalMemoDetails != null && crewApprovalMemoDetails.Any())
                {
                    Memos.AddRange(crewApprovalMemoDetails.Select(x => new CrewApprovalMemoDetailViewModel(x, NavigationContext, true)));
                }
            }
        }

        private bool CanAddNote()
        {
            return !string.IsNullOrWhiteSpace(MemoNotes);
        }

        private void AddNote()
        {
            if (CanAddNote() && Memos != null)
            {
                // Only notes added here get the removal callback. CreatedDate is the local date
                // with the time dropped and Kind set to Unspecified, so a note added at 14:30 gets
                // 00:00 of the same day.
                CrewApprovalMemoDetailViewModel newMemo = new CrewApprovalMemoDetailViewModel(NavigationContext)
                {
                    Notes = MemoNotes.Trim(),
                    CrewId = _parameter?.CrewId,
                    ServiceId = _parameter?.SetId,
                    PlanningStatusId = _parameter?.PlanningStatusId,
                    CreatedDate = DateTime.SpecifyKind(DateTime.Now.Date, DateTimeKind.Unspecified),
                    CreatedByUsrName = VMService.ModuleService.VesselUserDetail.UserDisplayName,
                    RemoveNotesReqeusted = OnRemoveNotesReqeusted
                };

                // Inserting at index 0 puts the newest note first. It also raises
                // CollectionChanged, which re-checks all three commands.
                Memos.Insert(0, newMemo);
                MemoNotes = null;
            }
        }

        private bool CanCancelNote()
        {
            return !string.IsNullOrWhiteSpace(MemoNotes);
        }

        private void CancelNote()
        {
            // Uses the same non-blank test as CanCancelNote.
            if (CanAddNote())
            {
                MemoNotes = null;
            }
        }

        private bool CanSave()
        {
            return NavigationContext != null  && NavigationContext.IsDirty;
        }

        /// <summary>
        /// async void because it is a command handler. Exceptions from the server save are caught
        /// and treated as a failed save.
        /// </summary>
        private async void Save()
        {
            // Validation only fails here when RefreshAsync added the sub-status rule.
            if (!this.Validate()) return;
            

            bool isSuccess = false;

            // The branches are tried in order, so SaveExecuted wins when both callbacks are set.
            // Every branch needs at least one memo. With zero memos isSuccess stays false: a
            // server save shows the error alert, while a local save shows nothing and closes, and
            // the Closed handler then reports false.
            if (_parameter!=null && _parameter.IsLocalSave && _parameter.SaveExecuted != null && Memos != null && Memos.Any())
            {
                _parameter.SaveExecuted?.Invoke(true, Memos.Select(x => x.Entity).ToList());
                isSuccess = true;
            }
            else if (_parameter != null && _parameter.IsLocalSave && _parameter.SaveExecutedFromPMD != null && Memos != null && Memos.Any())
            {
                // Also passes the chosen sub status description, or null when none is selected.
                _parameter.SaveExecutedFromPMD?.Invoke(true, Memos.Select(x => x.Entity).ToList(), SelectedReleasedSubStatus?.AttributeDescription);
                isSuccess = true;
            }
            else if (_parameter != null && !_parameter.IsLocalSave && Memos != null && Memos.Any())
            {
                AddIsBusy();
                try
                {
                    // A cancelled call leaves isSuccess false, so the error alert below is still
                    // shown.
                    isSuccess = await VMService.DataService.CrewingDataserviceAPI.SaveCrewApprovalMemoDetails(Memos.Select(x => x.Entity).ToList(), GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {

                }
                catch (Exception)
                {
                    isSuccess = false;
                }
                finally
                {
                    RemoveIsBusy();
                }

            }               

            // Alerts are shown only for server saves; a local save reports through its callback
            // instead.
            if (isSuccess && !_parameter.IsLocalSave)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Memo Saved Successfully");
            }
            else if (!_parameter.IsLocalSave)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed To Save Memo");
            }

            // SaveExecuted is called here only for a server save; a local save already ran it in
            // the first branch or is told on close.
            if (_parameter != null && !_parameter.IsLocalSave && _parameter.SaveExecuted != null)
            {
                // Passes null instead of an empty list when there are no memos.
                _parameter.SaveExecuted?.Invoke(isSuccess, Memos == null || !Memos.Any() ? null : Memos.Select(x => x.Entity).ToList());
            }

            // This must be set before CloseAfterSave. Otherwise the Closed handler would see false
            // and report a failed save to a local-save caller after a successful one.
            _isSaved = isSuccess;
            CloseAfterSave();
        }

        private async Task GetReleasedSubStatus(CancellationToken token)
        {
            // Picks the lookup table from PlanningStatusId: ScheduledForSignon uses
            // ReleasedReason, ApprovalPending uses CommentOnOppositionReason, and any other or
            // blank id gives null. With null, no lookup runs and the dropdown visibility keeps its
            // previous value.
            string tableName = _parameter != null && !string.IsNullOrWhiteSpace(_parameter.PlanningStatusId) && _parameter.PlanningStatusId.Equals(CrewPlanningStatus.ScheduledForSignon.GetKeyValue()) ?
                                    CrewMasterDataTables.ReleasedReason.GetKeyValue() : _parameter != null && !string.IsNullOrWhiteSpace(_parameter.PlanningStatusId) && _parameter.PlanningStatusId.Equals(CrewPlanningStatus.ApprovalPending.GetKeyValue()) ?
                                    CrewMasterDataTables.CommentOnOppositionReason.GetKeyValue() : null;

            if (!string.IsNullOrWhiteSpace(tableName))
            {
                var data = new List<TableAttribute>();
                AddIsBusy();
                try
                {
                    // On cancellation, data stays the empty list set above, so the dropdown is
                    // hidden.
                    data = await VMService.DataService.SSSharedAPI.GetTableAttributesByName(tableName, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                if (data != null && data.Any())
                {
                    // Sorted by description so the choices appear in alphabetical order.
                    ReleasedSubStatus = data.OrderBy(x => x.AttributeDescription).ToList();
                    IsSubStatusDropDownVisisble = true;
                }
                else
                {
                    IsSubStatusDropDownVisisble = false;
                }
            }
        }

        private void OnRemoveNotesReqeusted(CrewApprovalMemoDetailViewModel selectedItem)
        {
            // Only memos with a blank AmeId are removed; a non-null item that has an AmeId is
            // ignored.
            if (selectedItem != null && string.IsNullOrWhiteSpace(selectedItem.AmeId))
            {
                Memos.Remove(selectedItem);
            }
        }

        public override void Cleanup()
        {
            if (_parameter != null)
                _parameter = null;

            // The handler is detached before Memos is cleared so the old collection no longer
            // triggers command re-checks. Code that reads Memos later checks it for null.
            if (Memos != null)
            {
                Memos.CollectionChanged -= Memos_CollectionChanged;
                Memos.Cleanup();
                Memos = null;
            }
            // The getters recreate these commands on next use.
            _addNoteCommand = null;
            _cancelNoteCommand = null;
            _saveCommand = null;
            Closed -= AddDisputeMemoDialogViewModel_Closed;
            base.Cleanup();
        }

        public string MemoNotes
        {
            get { return _memoNotes; }
            set
            {
                _memoNotes = value;
                RaisePropertyChanged(() => MemoNotes);
            }
        }

        public string CrewFullName
        {
            get { return _crewFullName; }
            set
            {
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }

        public DateTime? StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
                RaisePropertyChanged(() => StartDate);
            }
        }

        public DateTime? EndDate
        {
            get { return _endDate; }
            set
            {
                _endDate = value;
                RaisePropertyChanged(() => EndDate);
            }
        }

        public SpecialisedObservableCollection<CrewApprovalMemoDetailViewModel> Memos
        {
            get { return _memos; }
            set
            {
                _memos = value;
                RaisePropertyChanged(() => Memos);
            }
        }

        public List<TableAttribute> ReleasedSubStatus
        {
            get { return _releasedSubStatus; }
            set
            {
                _releasedSubStatus = value;
                RaisePropertyChanged(() => ReleasedSubStatus);
            }
        }

        public TableAttribute SelectedReleasedSubStatus
        {
            get { return _selectedReleasedSubStatus; }
            set
            {
                _selectedReleasedSubStatus = value;
                RaisePropertyChanged(() => SelectedReleasedSubStatus);
            }
        }

        public String PlanningStatusShortCode
        {
            get { return _planningStatusShortCode; }
            set
            {
                _planningStatusShortCode = value;
                RaisePropertyChanged(() => PlanningStatusShortCode);
            }
        }

        public String PlanningStatusDescription
        {
            get { return _planningStatusDescription; }
            set
            {
                _planningStatusDescription = value;
                RaisePropertyChanged(() => PlanningStatusDescription);
            }
        }

        public bool IsSubStatusDropDownVisisble
        {
            get { return _isSubStatusDropDownVisisble; }
            set
            {
                _isSubStatusDropDownVisisble = value;
                RaisePropertyChanged(() => IsSubStatusDropDownVisisble);
            }
        }

        public bool IsSubStatusRequired
        {
            get { return _isSubStatusRequired; }
            set
            {
                _isSubStatusRequired = value;
                RaisePropertyChanged(() => IsSubStatusRequired);
            }
        }

        private void Memos_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Any add, insert, remove or reset of Memos re-checks Save, Add and Cancel.
            RaiseCommandChanges();
        }
    }
}
