/*
 * Adapts one port activity to a card on a Telerik drag-and-drop task board, where each column is a
 * status. Dragging records the card's status at drag start, and CanDrop limits targets to earlier
 * statuses or the single next one. A completed drop with a changed status calls
 * SavePortActivityState with the activity's PpaId and the new status id. Delete, edit and postpone
 * requests are passed to the owner or to the wrapped PortActivity view model rather than handled
 * here.
 */
using GalaSoft.MvvmLight.Command;
using System;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    public class PortActivityPortPlanningTaskBoardCardModel : PortPlanningTaskBoardCardModel
    {
        /// <summary>
        /// May be null; each member that uses it checks first and otherwise does nothing.
        /// </summary>
        public PortPlanningActivityDetailViewModel PortActivity { get; set; }
        /// <summary>
        /// Called with the activity's PpaId and the new status id after a drop into a different
        /// column.
        /// </summary>
        public Action<string, string> SavePortActivityState;
        public Action<string> OnDeleteActivity;


        //the previous state's value, if the user drags the card
        private string _previousStateId;
        private bool _showDeleteButton;
        private RelayCommand _deleteCommand;
        #region constructor
        public PortActivityPortPlanningTaskBoardCardModel
        (
            string moduleName, 
            string title, 
            string state,
            bool hasDeleteButton, 
            bool hasPostponeButton
        ) :
        base(moduleName, title, state, hasDeleteButton, hasPostponeButton)
        {
            // Computed once from the state passed in, and the setter raises no change
            // notification, so later state changes do not update the button.
            ShowDeleteButton = State != EnumsHelper.GetKeyValue(PortPlanningStatus.Closed);
            InitialiseCardDropDownButtons();
        }

        #endregion

        public bool ShowDeleteButton
        {
            get
            {
                return _showDeleteButton;
            }
            set
            {
                _showDeleteButton = value;
            }
        }

        public RelayCommand DeleteCommand
        {
            get
            {
                // Created on first access and reused; CanDelete always returns true, so the
                // command is always enabled.
                return _deleteCommand ??
                    (_deleteCommand = new
                    RelayCommand(() => Delete(), () => CanDelete()));
            }
        }

        protected override bool CheckIfHasCardDropDownButtons()
        {
            // Drop-down buttons need both the base condition and a PortActivity that reports
            // HasPortActivity.
            return base.CheckIfHasCardDropDownButtons() && PortActivity != null && PortActivity.HasPortActivity;
        }

        protected override bool CanOpenLink()
        {
            return true;
        }

        protected override void OpenLink()
        {
            if(PortActivity != null)
            {
                PortActivity.EditTask();
            }
        }

        public override bool CanStartDrag(Telerik.Windows.DragDrop.Behaviors.DragDropState state)
        {
            // This is where the starting status is recorded; CanDrop and DragDropCompleted both
            // compare against it.
            _previousStateId = GetStateValue(state);
            return base.CanStartDrag(state);
        }

        public override void DragDropCompleted(Telerik.Windows.DragDrop.Behaviors.DragDropState state)
        {
            var currentStateId = GetStateValue(state);
            // A drop back into the same column saves nothing.
            if (_previousStateId != currentStateId)
            {
                RaiseSavePortActivity(currentStateId);
            }
        }

        public override bool CanDrop(Telerik.Windows.DragDrop.Behaviors.DragDropState state)
        {
            var targetStateId = GetTargetStateId(state);
            if(targetStateId == EnumsHelper.GetKeyValue(PortPlanningStatus.Cancelled))
            {
                //A user cannot drag a task to the cancelled state
                return false;
            }

            // For example, from Planned a card can go to Confirmed, but straight to Closed only if
            // IsTargetStateBeforeTheCurrentState accepts it.
            return IsTargetStateBeforeTheCurrentState(_previousStateId, targetStateId) ||
                   CheckIfTargetStateIsNextState(_previousStateId, targetStateId);
        }

        protected override bool CanDelete()
        {
            return true;
        }

        protected override void Delete()
        {
            RaiseOnDeleteActivity();
        }

        protected override void OpenPostPoneActivityDialog()
        {
            if (PortActivity != null)
            {
                PortActivity.OpenPostPoneActivityDialog(PortPlanningPosponeModules.NewTasks);
            }
        }

        private void RaiseSavePortActivity(string stateId)
        {
            if(SavePortActivityState != null && PortActivity != null)
            {
                SavePortActivityState(PortActivity.PpaId, stateId);
            }
        }

        /// <summary>
        /// Defines the forward chain Cancelled, Planned, Confirmed, Closed and allows one step
        /// only; Closed or any other status has no next state and returns false.
        /// </summary>
        private bool CheckIfTargetStateIsNextState(string currentStateId, string targetStateId)
        {
            //if the current state is cancelled, then planned is the next state
            if (currentStateId == EnumsHelper.GetKeyValue(PortPlanningStatus.Cancelled))
            {
                return targetStateId == EnumsHelper.GetKeyValue(PortPlanningStatus.Planned);
            }

            //if the current state is planned, then confirmed is the next state
            if (currentStateId == EnumsHelper.GetKeyValue(PortPlanningStatus.Planned))
            {
                return targetStateId == EnumsHelper.GetKeyValue(PortPlanningStatus.Confirmed);
            }

            if (currentStateId == EnumsHelper.GetKeyValue(PortPlanningStatus.Confirmed))
            {
                return targetStateId == EnumsHelper.GetKeyValue(PortPlanningStatus.Closed);
            }

            return false;
        }

        private void RaiseOnDeleteActivity()
        {
            // Only the PpaId is passed; the owner carries out the actual delete.
            if(OnDeleteActivity != null && PortActivity != null)
            {
                OnDeleteActivity(PortActivity.PpaId);
            }
        }
    }
}
