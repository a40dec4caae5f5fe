/*
 * A task-board card that wraps an order and sends module and link actions to it. Dragging is
 * turned off entirely because both CanStartDrag and CanDrop return false. The cancel handler
 * compares the stored source and target state ids to pick which order alerts to show, then always
 * hands off to the base class.
 */
using System;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using Telerik.Windows.DragDrop.Behaviors;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    public class OrderPortPlanningTaskBoardCardModel : PortPlanningTaskBoardCardModel
    {
        private string _previousStateId;
        private string _targetStateId;

        /// <summary>
        /// Order instance assigned with this card
        /// </summary>
        public PortOrderDetailViewModel Order { get; set; }
        
        /// <summary>
        /// Start Date of Order
        /// </summary>
        private DateTime _startDate;
        /// <summary>
        /// Plain storage with no change notification, so a binding will not see updates.
        /// </summary>
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
            }
        }

        public OrderPortPlanningTaskBoardCardModel(string moduleName, string title) : base(moduleName, title)
        {
          
        }

        #region Base Methods
        protected override bool CanOpenModule()
        {
            return true;
        }

        /// <summary>
        /// Both open actions do nothing when no order is assigned.
        /// </summary>
        protected override void OpenModule()
        {
            if (Order != null)
            {
                Order.NavigateModule();
            }
        }

        protected override bool CanOpenLink()
        {
            return true;
        }

        protected override void OpenLink()
        {
            if (Order != null)
            {
               Order.ViewOrder();
            }
        }
        #endregion


        #region  Task Board Drag And Drop
        /// <summary>
        /// Cards of this type can never be picked up.
        /// </summary>
        public override bool CanStartDrag(DragDropState state)
        {
            return false;
        }

        public override bool CanDrop(DragDropState state)
        {
            return false;
        }

        /// <summary>
        /// Three alerts are chosen independently. A generic alert shows when the state changed, the
        /// target is not Recommended and the source is not VesselReceived. A Recommended-specific
        /// alert shows when the state changed into Recommended. An already-received alert shows
        /// whenever the source is VesselReceived. The first two can never fire together.
        /// </summary>
        public override void DragDropCanceled(DragDropState state)
        {
            if (_previousStateId != _targetStateId && Order != null
                && _targetStateId != EnumsHelper.GetKeyValue(PortPlanningStatus.Recommended)
                && _previousStateId != EnumsHelper.GetKeyValue(PortPlanningStatus.VesselReceived))
            {
                Order.ShowCantMoveOrderCardAlert();
            }
            if (_previousStateId != _targetStateId && Order != null
                && _targetStateId == EnumsHelper.GetKeyValue(PortPlanningStatus.Recommended))
            {
                Order.ShowCantMoveOrderCardToRecommendedAlert();
            }
            if (_previousStateId == EnumsHelper.GetKeyValue(PortPlanningStatus.VesselReceived))
            {
                Order.ShowOrderIsAlreadyReceivedInVesselAlert();
            }
            base.DragDropCanceled(state);
        }
        #endregion
    }

}
