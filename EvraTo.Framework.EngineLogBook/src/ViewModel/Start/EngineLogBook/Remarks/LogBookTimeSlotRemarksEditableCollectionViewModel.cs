/*
 * Backs the remarks tab of an engine log book: it loads the log's remarks into an editable list of
 * rows and keeps the row without a time slot apart as the chief engineer testing remark. It also
 * holds a LogBookRemarksViewModel with the default remarks, which are used to mark rows and open
 * noted conditions. A row with no log book id that is not read-only leads to the engine condition
 * screen; any other row opens a comment editor. The editor's result comes back through the
 * messenger under this instance's ID plus "Remarks" and is written to the row being edited.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.Remarks
{
    public class LogBookTimeSlotRemarksEditableCollectionViewModel : BaseEditableCollection<EngineLogBookRemarkViewModel>
    {
        /// <summary>
        /// These public fields are set by the owner before RefreshItems runs: LogDate and VesselId
        /// select the default remarks, LogId selects the log's remarks, and FromDate, ToDate and
        /// VesselId are passed on to the comment editor.
        /// </summary>
        public DateTime? FromDate;
        public DateTime? ToDate;
        public DateTime LogDate;
        public string VesselId;
        public string LogId;
        public string LogBookRemarkId;
        public string UpdatedBy;

        /// <summary>
        /// Parent callbacks passed to every row that CreateRemarkViewModel builds.
        /// </summary>
        Action _parentRaiseCommandChanges;
        Action _timeSlotRemarksChanged;

        /// <summary>
        /// Reloads the remarks tab for a vessel and date; RefreshRemarksTab adapts it to the
        /// callback handed to the engine condition navigation.
        /// </summary>
        Func<string, DateTime, Task> _refreshRemarksTab;

        EngineLogBookRemarkViewModel _chiefEngineerTestingRemarks;
        private bool _isChiefEngineerReadOnly;

        public bool IsChiefEngineerReadOnly
        {
            get { return _isChiefEngineerReadOnly; }
            set { Set(() => IsChiefEngineerReadOnly, ref _isChiefEngineerReadOnly, value); }
        }

        public EngineLogBookRemarkViewModel ChiefEngineerTestingRemarks
        {
            get { return _chiefEngineerTestingRemarks; }
            set
            {
                Set(() => ChiefEngineerTestingRemarks, ref _chiefEngineerTestingRemarks, value);
            }
        }

        private LogBookRemarksViewModel _logBookRemarks;

        public LogBookRemarksViewModel LogBookRemarks
        {
            get { return _logBookRemarks; }
            set { Set(() => LogBookRemarks, ref _logBookRemarks, value); }
        }

        private RelayCommand<object> _remarksCommand;

        /// <summary>
        /// The row whose comment editor was opened last; UpdateRemarks writes to it in preference
        /// to SelectedItem.
        /// </summary>
        private EngineLogBookRemarkViewModel _editingRemark;

        public RelayCommand<object> RemarksCommand
        {
            get
            {
                return _remarksCommand
                    ?? (_remarksCommand = new RelayCommand<object>(NavigateToUpdateRemarks));
            }
        }

        public LogBookTimeSlotRemarksEditableCollectionViewModel(INavigationContext navigationContext, Action parentRaiseCommandChanges, Func<string, DateTime, Task> refreshRemarksTab, Action timeSlotRemarkChanged)
            : base(navigationContext)
        {
            _refreshRemarksTab = refreshRemarksTab;
            _parentRaiseCommandChanges = parentRaiseCommandChanges;
            _timeSlotRemarksChanged = timeSlotRemarkChanged;
            LogBookRemarks = new LogBookRemarksViewModel(navigationContext);
            // The token ID + "Remarks" is the same value sent as ParentId to the comment editor,
            // so only replies meant for this instance reach UpdateRemarks.
            Messenger.Default.Register<string>(this, ID + "Remarks", UpdateRemarks);

        }


        /// <summary>
        /// Design-time constructor: it sets up no callbacks, no LogBookRemarks and no messenger
        /// registration, yet RefreshItems and CreateRemarkViewModel both read LogBookRemarks.
        /// </summary>
        public LogBookTimeSlotRemarksEditableCollectionViewModel(INavigationContext navigationContext)
         : base(navigationContext)
        {
            if (IsInDesignMode)
            {


            }
        }

        #region Overrides

        public override async Task RefreshItems(CancellationToken token)
        {
            // The default remarks come first, as each row is marked by whether its time slot has any.
            await LogBookRemarks.GetEngineLogBookDefaultRemarks(VesselId, LogDate, token);
            var remarks = await VMService.DataService.VesselServiceCoreAPI.GetEngineLogBookRemarks(LogId, token);

            // GetEngineLogBookDefaultRemarks swallows cancellation, so this check is what keeps a
            // cancelled refresh from replacing the rows.
            if (token.IsCancellationRequested)
                return;

            if (remarks != null)
            {
                // Rows with time slot text become the list. The row with null text is handled
                // below, and since FirstOrDefault stops early, only the first such row is turned
                // into ChiefEngineerTestingRemarks.
                ItemsSource = new ObservableCollection<EngineLogBookRemarkViewModel>(remarks
                .Where(x => x.TimeSlotDisplayText != null)
                .Select(CreateRemarkViewModel).ToList());

                ChiefEngineerTestingRemarks = remarks.Where(x => x.TimeSlotDisplayText == null)
                    .Select(CreateRemarkViewModel)
                    .FirstOrDefault();
            }
            else
            {
                // With no remarks the list is emptied, but ChiefEngineerTestingRemarks keeps its
                // previous value.
                ItemsSource = new ObservableCollection<EngineLogBookRemarkViewModel>();
            }

        }

        protected override void OnSelectedItemChanged()
        {
            // This is the same test as in NavigateToUpdateRemarks: selecting a row with no log
            // book id that is not read-only opens the engine condition screen for its time slot,
            // with RefreshRemarksTab handed over as the callback.
            if (SelectedItem != null && string.IsNullOrWhiteSpace(SelectedItem.LogBookId) && !SelectedItem.IsReadOnlyRemarks)
            {
                VMService.ModuleNavigationService.EngineLogBook.EngineLogBookNavigateEngineCondition(NavigationContext, new Contracts.DtoClasses.EngineLogBookMain
                {
                    LogId = SelectedItem.LogBookId,
                    LogDate = SelectedItem.LogDate,
                    VesselId = this.VesselId,
                    TimeSlotId = SelectedItem.TimeSlotId
                }, RefreshRemarksTab);

            }

            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Adapts the stored Func to the callback shape the navigation takes: the time slot id is
        /// ignored and the tab reloads for this collection's VesselId and LogDate. Nothing happens
        /// when the refresh function is null, as it is after Cleanup.
        /// </summary>
        private void RefreshRemarksTab(string timeslotId)
        {
            if (this._refreshRemarksTab != null)
            {
                this._refreshRemarksTab(this.VesselId, this.LogDate);

            }
        }

        private void NavigateToUpdateRemarks(object parameter)
        {
            // The command parameter may be any object; anything that is not a row view model
            // becomes null and falls to the editor branch.
            var remarksData = parameter as EngineLogBookRemarkViewModel;
            if (remarksData != null && string.IsNullOrWhiteSpace(remarksData.LogBookId) && !remarksData.IsReadOnlyRemarks)
            {
                VMService.ModuleNavigationService.EngineLogBook.EngineLogBookNavigateEngineCondition(NavigationContext, new Contracts.DtoClasses.EngineLogBookMain
                {
                    LogId = remarksData.LogBookId,
                    LogDate = remarksData.LogDate,
                    VesselId = this.VesselId,
                    TimeSlotId = remarksData.TimeSlotId
                }, RefreshRemarksTab);

            }
            else
            {
                // The row is remembered so the editor's reply updates it even if the selection
                // changes meanwhile; when remarksData is null, the editor opens with a null
                // comment and UpdateRemarks falls back to SelectedItem.
                _editingRemark = remarksData;
                // ParentId carries the messenger token registered in the constructor, which is how
                // the edited comment finds its way back.
                var navigateData = new Dictionary<string, object>
                {
                    { "ParentId", ID + "Remarks" },
                    { "Comment", remarksData?.Remarks },
                    { "FromDate", FromDate },
                    { "ToDate", ToDate },
                    { "VesselId", VesselId },
                 };
                VMService.ModuleNavigationService.EngineLogBook.NavigateToUpdateCommentView(NavigationContext, navigateData);
            }
        }


        public override void Cleanup()
        {
            // Releases the child view models and drops the parent callbacks and the command before
            // the base cleanup; because the command is built lazily, RemarksCommand creates a new
            // one if it is read again.
            if (_chiefEngineerTestingRemarks != null)
            {
                _chiefEngineerTestingRemarks.Cleanup();
                _chiefEngineerTestingRemarks = null;
            }

            if (_logBookRemarks != null)
            {
                _logBookRemarks.Cleanup();
                _logBookRemarks = null;
            }

            _parentRaiseCommandChanges = null;
            _refreshRemarksTab = null;
            _remarksCommand = null;
            base.Cleanup();
        }

        #endregion Overrides

        /// <summary>
        /// Applies the edited comment to the row the editor opened from, or to the selected row
        /// when the editor was opened without one.
        /// </summary>
        private void UpdateRemarks(string comment)
        {
            // _editingRemark is never cleared, so once a row has opened the editor, later replies
            // keep going to that row until another row opens it.
            var target = _editingRemark ?? SelectedItem;
            if (target != null)
            {
                target.Remarks = comment;

            }
        }

        private void NavigateToNotedCondition()
        {
            // Does nothing until default remarks have loaded and a row is selected; the dialog
            // receives the default-remarks time slot whose display text equals the selected row's.
            if (LogBookRemarks != null && LogBookRemarks.LogBookRemarksTimeSlot != null && LogBookRemarks.LogBookRemarksTimeSlot.Any() && SelectedItem != null)
            {
                var defaultRemarks = LogBookRemarks.LogBookRemarksTimeSlot.FirstOrDefault(x => x.TimeSlotDisplayText == SelectedItem.TimeSlotDisplayText);
                if (defaultRemarks != null)
                {
                    VMService.ModuleNavigationService.EngineLogBook.NavigateToNotedConditionDialog(NavigationContext, defaultRemarks);

                }
            }
        }

        private EngineLogBookRemarkViewModel CreateRemarkViewModel(EngineLogBookRemark x)
        {
            // A row counts as having a noted condition when the default remarks contain a slot
            // with the same display text. The comparison is ordinal string equality, so the
            // null-text chief engineer row matches only a slot whose text is also null.
            return new EngineLogBookRemarkViewModel(x, NavigationContext, _parentRaiseCommandChanges, _timeSlotRemarksChanged)
            {
                IsAddedNotedCondition = LogBookRemarks.LogBookRemarksTimeSlot.FirstOrDefault(y => y.TimeSlotDisplayText == x.TimeSlotDisplayText) != null,
                NavigateToNotedConditionAction = NavigateToNotedCondition
            };
        }

    }
}
