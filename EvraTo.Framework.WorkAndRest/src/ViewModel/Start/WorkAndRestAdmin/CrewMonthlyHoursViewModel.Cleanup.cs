/*
 * Refreshes command availability and tears down the crew monthly hours view model.
 * RaiseCommandChanges asks each non-null command to re-query whether it can execute, then lets the
 * base class do the same for its own commands. Cleanup unregisters the Messenger handlers and
 * removes event subscriptions. It then cleans up, clears and releases the owned lists, child view
 * models and selections, drops the undo/redo history and nulls the command fields. It detaches the
 * progress indicator and calls the base cleanup last.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;



namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public partial class CrewMonthlyHoursViewModel : BaseNavigationViewModel
    {
        public override void RaiseCommandChanges()
        {
            // Every command is null-checked, so this can run when some commands were never
            // assigned or have been nulled by Cleanup.
            if (this.CommitHoursCommand != null)
                this.CommitHoursCommand.RaiseCanExecuteChanged();
            if (this.ClearGridCommand != null)
                this.ClearGridCommand.RaiseCanExecuteChanged();
            if (this.SaveCommand != null)
                this.SaveCommand.RaiseCanExecuteChanged();
            if (this.CancelCommand != null)
                this.CancelCommand.RaiseCanExecuteChanged();
            if (this.RedoCommand != null)
                this.RedoCommand.RaiseCanExecuteChanged();
            if (this.UndoCommand != null)
                this.UndoCommand.RaiseCanExecuteChanged();
            if (this.ApproveCommand != null)
                this.ApproveCommand.RaiseCanExecuteChanged();
            if (this.UnApproveCommand != null)
                this.UnApproveCommand.RaiseCanExecuteChanged();
            if (this.EditCommand != null)
                this.EditCommand.RaiseCanExecuteChanged();
            if (this.SearchCommand != null)
                this.SearchCommand.RaiseCanExecuteChanged();
            if (this.ViewRegimeCommand != null)
                this.ViewRegimeCommand.RaiseCanExecuteChanged();
            if (this.SetDefaultHorsCommand != null)
                this.SetDefaultHorsCommand.RaiseCanExecuteChanged();
            if(this.ChangeRegimeCommand != null)
            {
                this.ChangeRegimeCommand.RaiseCanExecuteChanged();
            }
            if(this.ClearHoursAfterSignOffCommand != null)
            {
                this.ClearHoursAfterSignOffCommand.RaiseCanExecuteChanged();
            }
            if(this.DataTemplateMouseUpCommand != null)
            {
                this.DataTemplateMouseUpCommand.RaiseCanExecuteChanged();
            }
            // This one is tested through its backing field, so once Cleanup nulls
            // _removeDrillHoursCommand it is skipped here.
            if(_removeDrillHoursCommand != null)
            {
                _removeDrillHoursCommand.RaiseCanExecuteChanged();
            }
            // Called after the derived commands so base-class commands are refreshed too.
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The null check makes repeated calls harmless; the second call finds Progress already
        /// null and does nothing.
        /// </summary>
        private void CleanupProgess()
        {
            if (this.Progress != null)
            {
                // The handler is removed before the reference is dropped, because the progress
                // object's event would otherwise keep a delegate pointing at this view model.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                this.Progress = null;
            }
        }

        public override void Cleanup()
        {
            // Each Unregister must match the payload type, token and handler used when
            // registering, or that registration stays live; the "CommentAdded" token is
            // unregistered twice because two payload types were sent under it.
            Messenger.Default.Unregister<List<TransactionComments>>(this, "CommentAdded", RefreshCommentsAgainstWarning);
            Messenger.Default.Unregister<bool>(this, "CommentAdded", RefreshAfterCommentsAdded);
            Messenger.Default.Unregister<VesselCrewMember>(this, "CrewUpdated", RefreshMonthlyHours);
            Messenger.Default.Unregister<RegimeDetail>(this, "ChangeRegimeSuccessfully", UpdateRegime);
            Messenger.Default.Unregister<RankDefaultHoursViewModel>(this, "Set Default Hours", SetDefaultHours);
            // RefreshCommentsAgainstWarning is removed a second time here under a different
            // payload type and token, so both subscriptions are cleared.
            Messenger.Default.Unregister<CrewMonthHistoryResponse>(this, "CommentAddedForBlankHours", RefreshCommentsAgainstWarning);
            Messenger.Default.Unregister<bool>(this, "DrillsRemoved", RefreshAfterDrillsRemoved);
            if (this._workAndRestDetailsList != null)
            {
                // Items are cleaned up while the list still holds them, then the list is emptied,
                // cleaned itself and released.
                this._workAndRestDetailsList.CleanupItems();
                this._workAndRestDetailsList.Clear();
                this._workAndRestDetailsList.Cleanup();
                this._workAndRestDetailsList = null;
            }
            if (this._vesselNextPosition != null)
            {
                this._vesselNextPosition.Cleanup();
                this._vesselNextPosition = null;
            }
            if (this._workAndRestFilterView != null)
            {
                this._workAndRestFilterView.Cleanup();
                this._workAndRestFilterView = null;
            }
            // The selected vessel, crew details and selected department are only dereferenced,
            // with no Cleanup call, unlike most other children.
            if (this._selectedVessel != null)
            {
                this._selectedVessel = null;
            }

            if (this._crewDetails != null)
            {
                this._crewDetails = null;
            }

            // Clearing the undo and redo stacks drops every recorded edit along with whatever
            // objects those entries hold.
            if (this._undoList != null)
            {
                this._undoList.Clear();
                this._undoList = null;
            }
            if (this._redoList != null)
            {
                this._redoList.Clear();
                this._redoList = null;
            }
            if (this._selectedCell != null)
            {
                this._selectedCell.Cleanup();
                this._selectedCell = null;
            }

            if (this._departments != null)
            {
                this._departments.Clear();
                this._departments = null;
            }

            if (this._onBoardCrewList != null)
            {
                // GetData is detached first, so a refresh that finishes later does not call back
                // into this torn-down view model.
                this._onBoardCrewList.OnRefreshComplete -= GetData;
                this._onBoardCrewList.CleanupItems();
                this._onBoardCrewList.Clear();
                this._onBoardCrewList.Cleanup();
                this._onBoardCrewList = null;
            }

            if (this._selectedDepartment != null)
            {
                this._selectedDepartment = null;
            }

            if (this._selectedCrew != null)
            {
                this._selectedCrew.Cleanup();
                this._selectedCrew = null;
            }
            if (this._vesselHeaderDetail != null)
            {
                this._vesselHeaderDetail.Cleanup();
                this._vesselHeaderDetail = null;
            }
            if(this._reportsGroup != null)
            {
                this._reportsGroup.Cleanup();
                this._reportsGroup = null;
            }
            // Nulling the command fields releases the delegates each command holds, which point
            // back into this view model.
            _selectedItemChangedCommand = null;
            _commitHoursCommand = null;
            _clearGridCommand = null;
            _dataTemplateMouseUpCommand = null;
            _addCrewSheduleCommand = null;
            _showWarningCommand = null;
            _showCommentsCommand = null;
            _mouseUpCommand = null;

            _saveCommand = null;
            _cancelCommand = null;
            _undoCommand = null;
            _redoCommand = null;
            _viewRegimeCommand = null;
            _approveCommand = null;
            _unApproveCommand = null;
            _changeRegimeCommand = null;
            _editCommand = null;
            _searchCommand = null;
            _monthlyBlankTemplateReportCommand = null;
            _individualMonthlyHoursReportCommand = null;
            _printCrewILORestReportCommand = null;
            _printCrewILOWorkReportCommand = null;
            _setDefaultHorsCommand = null;
            _clearHoursAfterSignOffCommand = null;
            _removeDrillHoursCommand = null;
            // The progress indicator is detached after all derived state is released, and
            // base.Cleanup runs last so base-class state is still available throughout the derived
            // teardown.
            CleanupProgess();
            base.Cleanup();

        }
    }
}
