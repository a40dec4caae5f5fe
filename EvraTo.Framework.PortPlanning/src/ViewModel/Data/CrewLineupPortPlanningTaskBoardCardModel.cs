/*
 * A task-board card for a crew line-up that opens line-up screens and keeps the card in its own
 * column. CanStartDrag records the column where a drag begins, CanDrop records the target and
 * refuses any other column, and DragDropCanceled compares the two recorded ids to choose an alert.
 * The ids are shared fields, so the comparison only reflects a drag once CanStartDrag and CanDrop
 * have both run for it.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PortPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.PortPlanning;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    /// <summary>
    /// Crew line-up card. Like the crew change card, it may only stay in its own column.
    /// </summary>
    public class CrewLineupPortPlanningTaskBoardCardModel :
        PortPlanningTaskBoardCardModel
    {
        /// <summary>
        /// When null, OpenLink does nothing and DragDropCanceled shows neither alert.
        /// </summary>
        public PortCrewChangeLineupDetailViewModel Lineup { get; set; }
        
        /// <summary>
        /// State id of the column the current drag started from, set in CanStartDrag.
        /// </summary>
        private string _previousStateId;
        /// <summary>
        /// Overwritten on every CanDrop call, so on cancel it holds the last target checked.
        /// </summary>
        private string _targetStateId; 
        
        private DateTime _startDate;
        
        public DateTime StartDate
        {
            get { return _startDate;}
            set { _startDate = value; }
        }
        
        /// <summary>
        /// Handed to the completion screen when a completed line-up is opened.
        /// </summary>
        private PortPlanningHeaderDetails _portHeaderDetails;

        public PortPlanningHeaderDetails PortHeaderDetails
        {
            get { return _portHeaderDetails;}
            set { _portHeaderDetails = value; }
        }

        public CrewLineupPortPlanningTaskBoardCardModel(string moduleName, string title)
            : base(moduleName, title)
        {
           
        }

        protected override bool CanOpenModule()
        {
            return true;
        }

        protected override void OpenModule()
        {
            
        }

        protected override bool CanOpenLink()
        {
            return true;
        }

        protected override void OpenLink()
        {
            if(Lineup != null)
            {
                // A completed line-up opens the completion screen with the port header, and any
                // other state opens crew change.
                if (State == EnumsHelper.GetKeyValue(PortPlanningStatus.Completed))
                {
                    Lineup.NavigateCompleteCrewLineup( _portHeaderDetails );
                }
                else
                {
                        Lineup.NavigateToCrewChange();
                }
            }
        }

        public override bool CanStartDrag(Telerik.Windows.DragDrop.Behaviors.DragDropState state)
        {
            // Must run before CanDrop, which compares its target against this value.
            _previousStateId = GetStateValue(state);
            return base.CanStartDrag(state);
        }

        public override bool CanDrop(Telerik.Windows.DragDrop.Behaviors.DragDropState state)
        {
            _targetStateId = GetTargetStateId(state);
            // Example: dragging from Completed onto Completed reaches the base check, while
            // Completed onto NoActivity returns false here without consulting the base.
            if (_previousStateId != _targetStateId)
            {
                return false;
            }
            return base.CanDrop(state);
        }

        public override void DragDropCanceled(Telerik.Windows.DragDrop.Behaviors.DragDropState state)
        {
            // This is the general alert. It is skipped for moves into NoActivity, which have their
            // own alert, and for cards leaving Completed, which get no alert.
            if (_previousStateId != _targetStateId && Lineup != null
                                                   && _targetStateId != EnumsHelper.GetKeyValue(PortPlanningStatus.NoActivity)
                                                   && _previousStateId != EnumsHelper.GetKeyValue(PortPlanningStatus.Completed)
                )
            {
                Lineup.ShowCantMoveLineuprCardAlert();
            }
            
            // Moving into NoActivity shows the recommended-column alert instead.
            if (_previousStateId != _targetStateId && Lineup != null
                                                   && _targetStateId == EnumsHelper.GetKeyValue(PortPlanningStatus.NoActivity)
            )
            {
                // Not limited by the source column, so a card leaving Completed for NoActivity
                // still gets this alert.
                Lineup.ShowCantMoveLineupCardToRecommendedAlert();
            }
            // The base cancel handling runs after any alert, whether or not one was shown.
            base.DragDropCanceled(state);
        }
    }
}
