/*
 * Wraps a work order linked to a reschedule, passing its closed date, done date and interval value
 * through to the entity with change-only dirty marking and notification. After initialisation an
 * interval label is composed from the value and the trimmed interval type. A lazily created
 * command sends the user to the work-history detail for this row, using its ids and the currently
 * selected vessel.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wrapper for <see cref="RescheduleLinkedWorkOrder"/> entity
    /// </summary>
    public partial class RescheduleLinkedWorkOrderViewModel : BaseEntityWrapper<RescheduleLinkedWorkOrder>
    {
        #region Properties

        /// <summary>
        /// Gets or sets ClosedDate value of the entity
        /// </summary>
        public DateTime? ClosedDate
        {
            get { return Entity?.ClosedDate; }
            set
            {
                if (Entity != null)
                {
                    // Static Equals over boxed values: null to null is no change, while null to a
                    // date is a change.
                    if (!Equals(Entity.ClosedDate, value))
                    {
                        Entity.ClosedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClosedDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets DoneDate value of the entity
        /// </summary>
        public DateTime? DoneDate
        {
            get { return Entity?.DoneDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DoneDate, value))
                    {
                        Entity.DoneDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DoneDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets IntervalValue value of the entity
        /// </summary>
        public int? IntervalValue
        {
            get { return Entity?.IntervalValue; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IntervalValue, value))
                    {
                        Entity.IntervalValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalValue);
                }
            }
        }
        private string _interval;
 
        private void OnInitialised()
        {
            // The label is built only when both parts are present. Example: IntervalValue 6 and
            // IntervalType " Weeks " give "6 Weeks", because trimming drops the padding.
            if (IntervalValue.HasValue && !string.IsNullOrWhiteSpace(IntervalType))
            {
                Interval = Convert.ToString(IntervalValue) + " " + IntervalType.Trim();
            }
        }

        private bool _isSelected;
        
        #endregion

        #region Command

        #region NavigateToViewWorkOrder
        private RelayCommand _viewWorkOrderCommand;

        /// <summary>
        /// Method to get NavigateViewWorkOrder
        /// </summary>
        public RelayCommand ViewWorkOrderCommand
        {
            get
            {
                // Created on first access and then reused, so every binding sees the same
                // instance. It is built without a can-execute predicate, so it is always enabled.
                return _viewWorkOrderCommand ?? (_viewWorkOrderCommand = new RelayCommand(NavigateViewWorkOrder));
            }
        }

        public void NavigateViewWorkOrder()
        {
            // Passes the row's work order, history, schedule task, component and job ids with the
            // selected vessel; the remaining arguments are the same on every call.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkHistoryDetail(NavigationContext, GetSelectedVessel(), WorkOrderId, WorkOrderHistoryId, ScheduleTaskId, ComponentId, JobId, false, null, false, false);
        }
        #endregion

        #endregion
    }
}
