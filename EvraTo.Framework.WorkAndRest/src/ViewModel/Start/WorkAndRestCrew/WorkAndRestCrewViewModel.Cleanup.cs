/*
 * Tears down the crew work-and-rest view model when it is no longer used. It first removes its
 * message subscriptions, then calls Cleanup on child view models and on every item held in the
 * undo and redo history. Its own references to those objects and to its commands are then dropped
 * before the base class cleanup runs. Null checks let a second call skip blocks whose field is
 * already null.
 */
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestCrew
{
    public partial class WorkAndRestCrewViewModel : BaseNavigationViewModel
    {
        public override void Cleanup()
        {
            // Each Unregister names the message type, token and handler of one subscription. Two
            // handlers share the "CommentAdded" token and are told apart by message type: a list
            // of TransactionComments or a bool. RefreshCommentsAgainstWarning is removed for both
            // of its message types.
            Messenger.Default.Unregister<List<TransactionComments>>(this, "CommentAdded", RefreshCommentsAgainstWarning);
            Messenger.Default.Unregister<bool>(this, "CommentAdded", RefreshWorkAndRestDetails);
            Messenger.Default.Unregister<RankDefaultHoursViewModel>(this, "Set Default Hours", SetDefaultHours);
            Messenger.Default.Unregister<VesselCrewMember>(this, "CrewUpdated", RefreshCreDetails);
            Messenger.Default.Unregister<CrewMonthHistoryResponse>(this, "CommentAddedForBlankHours", RefreshCommentsAgainstWarning);
            Messenger.Default.Unregister<bool>(this, "DrillsRemoved", RefreshAfterDrillsRemoved);

            // Clean up child view models
            if (_workAndRestDetailsList != null)
            {
                // The child gets Cleanup before its field is nulled, because once the field is
                // null this view model can no longer reach it.
                _workAndRestDetailsList.Cleanup();
                _workAndRestDetailsList = null;
            }

            if (_vesselNextPosition != null)
            {
                _vesselNextPosition.Cleanup();
                _vesselNextPosition = null;
            }

            if (_workAndRestFilterView != null)
            {
                _workAndRestFilterView.Cleanup();
                _workAndRestFilterView = null;
            }

            if (_selectedVessel != null)
            {
                // These fields are only dropped; no Cleanup is called on them.
                _selectedVessel = null;
            }
            if (_crewDetails != null)
            {
                _crewDetails = null;
            }

            // Clean up stacks
            if (_undoList != null)
            {
                // Each undo entry is itself a collection. ToList copies the entries into a List,
                // whose ForEach visits each entry, and the inner ForEach calls Cleanup on every
                // item before the stack is emptied and dropped.
                _undoList.ToList().ForEach(x => x.ForEach(y => y.Cleanup()));
                _undoList.Clear();
                _undoList = null;
            }

            if (_redoList != null)
            {
                // Redo history gets the same per-item cleanup as undo.
                _redoList.ToList().ForEach(x => x.ForEach(y => y.Cleanup()));
                _redoList.Clear();
                _redoList = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if (_currentRegime != null)
            {
                _currentRegime = null;
            }

            if (_onBoardCrewDetails != null)
            {
                _onBoardCrewDetails = null;
            }

            if (_selectedCell != null)
            {
                _selectedCell.Cleanup();
                _selectedCell = null;
            }

            if (_reportsGroup != null)
            {
                _reportsGroup.Cleanup();
                _reportsGroup = null;
            }

            // Set commands to null
            _selectedItemChangedCommand = null;
            // Command fields are only set to null; nothing is disposed on them.
            _commitHoursCommand = null;
            _addCrewSheduleCommand = null;
            _showWarningCommand = null;
            _showCommentsCommand = null;
            _mouseUpCommand = null;
            _saveCommand = null;
            _cancelCommand = null;
            _undoCommand = null;
            _redoCommand = null;
            _viewRegimeCommand = null;
            _individualMonthlyHoursReportCommand = null;
            _monthlyBlankTemplateReportCommand = null;
            _printCrewILORestReportCommand = null;
            _printCrewILOWorkReportCommand = null;
            _setDefaultHorsCommand = null;
            _medicalLeaveCommand = null;
            // Base cleanup runs last, after this class's subscriptions and children are released.
            base.Cleanup();
        }
    }
}
