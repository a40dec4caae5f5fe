/*
 * Wraps one planned work item as a Telerik task board card, holding display fields, tag and
 * approval data, the card's drop-down menu commands and its drag-and-drop handling. Drag handling
 * records the card's column state when a drag starts and the target column's group name when a
 * drop is checked, then calls OnTileMovingCompleted only if the two differ. Menu and link commands
 * are built lazily and hand their work to PlanningItem, doing nothing when it is null. After the
 * count properties are set, SetMessagesVisibilities turns them into flags and grows TileHeight.
 * Cleanup drops the callback, the commands and PlanningItem.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Telerik.Windows.Controls.TaskBoard;
using Telerik.Windows.DragDrop.Behaviors;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class WorkPlanningTaskBoardCardModel : TaskBoardCardModel, IDragDropBehavior<DragDropState>, ICleanup
    {
        /// <summary>
        /// Called with PlanningItem and the target column's group name, and only after a drag that
        /// moved the card to a different column; Cleanup sets it to null.
        /// </summary>
        public Action<WorkPlanningItem, string> OnTileMovingCompleted;
        public KPI StatusColor { get; set; }
        public string Status { get; set; }       
        /// <summary>
        /// When built by WorkPlanningTransformer this holds the work item's StatusId, while the
        /// base State holds its kanban status id, which decides the column.
        /// </summary>
        public string StateToVerify { get; set; }
        public string StatusShortCode { get; set; }
        public string ModuleName { get; set; }
        public Brush TagColor { get; set; }
        public string PpwId { get; set; }
        public string VesselId { get; set; }
        public string SourceId { get; set; }
        public DateTime? PlanDate { get; set; }
        public DateTime? ToDate { get; set; }
        public DateTime? EstimatedCompletionDate { get; set; }
        public string ResponsibleCrewId { get; set; }
        public string ResponsibleCrewIdTp { get; set; }
        public string ResponsibleCrewName { get; set; }
        public string ResponsibleRankId { get; set; }
        public string ResponsibleRank { get; set; }
        public string DepartmentId { get; set; }
        public string DepartmentName { get; set; }
        public string TaskDescription { get; set; }
        public string SourceTypeId { get; set; }
        public string SourceType { get; set; }
        public string StatusId { get; set; }
        public string StatusDescription { get; set; }
        public bool IsJsaRequired { get; set; }
        public bool IsJsaMapped { get; set; }
        public bool IsPermitRequired { get; set; }
        public bool IsPermitMapped { get; set; }
        public bool IsHseRequired { get; set; }
        public bool IsHseMapped { get; set; }
        public bool IsMocRequired { get; set; }
        public bool IsMocMapped { get; set; }
        /// <summary>
        /// Starts at 176 in the constructor; SetMessagesVisibilities adds 20 for each message that
        /// is shown.
        /// </summary>
        public int TileHeight { get; set; }
        public List<WorkPlanningItemTag> Tags { get; set; }
        private List<MenuItem> _cardDropDownButtons;
        /// <summary>
        /// The setter compares list references, so a change is raised only when a different list is
        /// assigned; adding to or removing from the current list raises nothing.
        /// </summary>
        public List<MenuItem> CardDropDownButtons
        {
            get { return _cardDropDownButtons; }
            set
            {
                if (value != _cardDropDownButtons)
                {
                    _cardDropDownButtons = value;
                    OnPropertyChanged(() => CardDropDownButtons);
                }
            }
        }
        public WorkPlanningItem PlanningItem { get; set; }

        public bool ShowApprovalStatus { get; set; }
        public string ApprovalStatusAlertMessage { get; set; }
        public KPI ApprovalStatusColor { get; set; }
        public int? MeetingNotAttendedCount { get; set; }
        public bool HasMeetingNotAttendedMessage { get; set; }
        public int? InstructionNotUnderstoodCount { get; set; }
        public bool HasInstructionNotUnderstoodMessage { get; set; }
        public int? NotSatisfiedWithPrecautionCount { get; set; }
        public bool HasNotSatisfiedWithPrecautionMessage { get; set; }

        /// <summary>
        /// Built on first read, with CanExecute following CanOpenLink; Cleanup clears the cached
        /// command, so a later read builds a new one.
        /// </summary>
        public RelayCommand OpenLinkCommand => _openLinkCommand ?? (_openLinkCommand = new RelayCommand(OpenLink, CanOpenLink));
        RelayCommand _openLinkCommand;

        /// <summary>
        /// InitialiseCardDropDownButtons reads the three menu command properties, so those commands
        /// are created here, inside the constructor.
        /// </summary>
        public WorkPlanningTaskBoardCardModel()
        {
            TileHeight = 176;
            InitialiseCardDropDownButtons();
            ApprovalStatusColor = KPI.Alert;

        }

        #region Interface Implementation

        /// <summary>
        /// Column state of the dragged card when the drag began, compared with _targetStateId in
        /// DragDropCompleted.
        /// </summary>
        private string _previousStateId;
        public virtual bool CanStartDrag(DragDropState state)
        {
            _previousStateId = GetStateValue(state);
            return true;
        }

        private string _targetStateId;
        /// <summary>
        /// May be asked many times during a drag; each call overwrites _targetStateId, so the last
        /// column checked is the one DragDropCompleted compares. Drops are never refused.
        /// </summary>
        public virtual bool CanDrop(DragDropState state)
        {
            _targetStateId = GetTargetStateId(state);
            return true;
        }

        public virtual void Drop(DragDropState state)
        {
 
        }

        public virtual void DragDropCanceled(DragDropState state)
        {
         
        }

        public virtual void DragDropCompleted(DragDropState state)
        {
            // Example: a card dragged from a column with state "X" and dropped on a column grouped
            // "Y" raises the callback; a drop back on "X" does not, and neither does a drop where
            // both values are null.
            if (_previousStateId != _targetStateId)
            {
                RaiseOnTileMovingCompleted();
            }
        }

        /// <summary>
        /// Returns the dragged items unchanged, or null when there is no state.
        /// </summary>
        public virtual IEnumerable CoerceDraggedItems(DragDropState state)
        {
            if(state != null)
            {
                return state.DraggedItems;
            }
            return null;
        }

        #endregion Interface Implementation
        #region Protected Methods
        protected string GetStateValue(DragDropState state)
        {
            // Cast is lazy, so Any and FirstOrDefault each read only the first dragged item. That
            // item must be a WorkPlanningTaskBoardCardModel or an InvalidCastException is thrown,
            // and later items are never looked at.
            if (state != null && state.DraggedItems != null &&
                state.DraggedItems.Cast<WorkPlanningTaskBoardCardModel>().Any())
            {
                return state.DraggedItems.Cast<WorkPlanningTaskBoardCardModel>().FirstOrDefault().State;
            }
            return null;
        }

        protected string GetTargetStateId(DragDropState state)
        {
            // A state that is not a TaskBoardColumnDragDropState, or one without a target column
            // or group name, gives null.
            if (state != null && state is TaskBoardColumnDragDropState && (state as TaskBoardColumnDragDropState).TargetColumn != null && (state as TaskBoardColumnDragDropState).TargetColumn.GroupName != null)
            {
                return (state as TaskBoardColumnDragDropState).TargetColumn.GroupName;
            }
            return null;
        }

        protected virtual bool CanOpenLink()
        {
            return PlanningItem != null && PlanningItem.CanOpenLink();
        }

        protected virtual void OpenLink()
        {
            if (PlanningItem != null)
            {
                PlanningItem.OpenLink();
            }
        }

        /// <summary>
        /// Needs both a callback and a PlanningItem; if either is missing, the column move is not
        /// reported.
        /// </summary>
        protected virtual void RaiseOnTileMovingCompleted()
        {
            if (OnTileMovingCompleted != null && PlanningItem != null)
            {
                OnTileMovingCompleted(PlanningItem, _targetStateId);
            }
        }

        protected void InitialiseCardDropDownButtons()
        {
            // Writes the backing field directly and raises a single change, in the order JSA, MOC,
            // Hotworks Permit.
            _cardDropDownButtons = new List<MenuItem>() {
                new MenuItem()
                {
                    ToolTip="Create JSA",
                    Label="Create JSA",
                    Command= CreateJSACommand
                },
                new MenuItem()
                {
                    ToolTip="Create MOC",
                    Label="Create MOC",
                    Command= CreateMOCCommand
                },
                new MenuItem()
                {
                    ToolTip="Hotworks Permit",
                    Label="Hotworks Permit",
                    Command= HotworksPermitCommand
                }
            };
            OnPropertyChanged(() => CardDropDownButtons);
        }

        public void SetApprovalStatuses()
        {
        }

        /// <summary>
        /// A count only shows its message when it has a value above zero. Example: counts 2, null
        /// and 0 set only the meeting flag and take a fresh card from 176 to 196; all three
        /// positive give 236. Each call adds to the current TileHeight, so a second call grows it
        /// again.
        /// </summary>
        public void SetMessagesVisibilities()
        {

            HasInstructionNotUnderstoodMessage = InstructionNotUnderstoodCount.HasValue && InstructionNotUnderstoodCount.Value > 0;
            HasMeetingNotAttendedMessage = MeetingNotAttendedCount.HasValue && MeetingNotAttendedCount.Value > 0;
            HasNotSatisfiedWithPrecautionMessage = NotSatisfiedWithPrecautionCount.HasValue && NotSatisfiedWithPrecautionCount.Value > 0;
            if(HasInstructionNotUnderstoodMessage)
            {
                TileHeight = TileHeight + 20;
            }
            if (HasMeetingNotAttendedMessage)
            {
                TileHeight = TileHeight + 20;
            }
            if (HasNotSatisfiedWithPrecautionMessage)
            {
                TileHeight = TileHeight + 20;
            }
        }

        #endregion Protected Methods

        #region Private Methods
        /// <summary>
        /// Built lazily like OpenLinkCommand and always executable; the action does nothing when
        /// PlanningItem is null. The MOC and JSA commands below follow the same pattern.
        /// </summary>
        public RelayCommand HotworksPermitCommand => _hotworksPermitCommand ?? (_hotworksPermitCommand = new RelayCommand(HotworksPermit, CanHotworksPermit));
        RelayCommand _hotworksPermitCommand;


        private bool CanHotworksPermit()
        {
            return true;
        }

        private void HotworksPermit()
        {
            if (PlanningItem != null)
            {
                PlanningItem.HotworksPermit();
            }
        }

        public RelayCommand CreateMOCCommand => _createMOCCommand ?? (_createMOCCommand = new RelayCommand(CreateMOC, CanCreateMOC));
        RelayCommand _createMOCCommand;

        private bool CanCreateMOC()
        {
            return true;
        }

        private void CreateMOC()
        {
            if(PlanningItem != null)
            {
                PlanningItem.CreateMOC();
            }
        }

        public RelayCommand CreateJSACommand => _createJSACommand ?? (_createJSACommand = new RelayCommand(CreateJSA, CanCreateJSA));
        RelayCommand _createJSACommand;

        private bool CanCreateJSA()
        {
            return true;
        }

        private void CreateJSA()
        {
            if (PlanningItem != null)
            {
                PlanningItem.CreateJSA();
            }
        }
        #endregion Private Methods

        #region ICleanup Implementation
        /// <summary>
        /// PlanningItem is cleaned up before it is released. Nulling the cached commands means any
        /// later read of a command property builds a new command.
        /// </summary>
        public virtual void Cleanup()
        {
            OnTileMovingCompleted = null;
            if (PlanningItem != null)
            {
                PlanningItem.Cleanup();
                PlanningItem = null;
            }
            _openLinkCommand = null;
            _createJSACommand = null;
            _createMOCCommand = null;
            _hotworksPermitCommand = null;
        }
        #endregion ICleanup Implementation
    }
}
