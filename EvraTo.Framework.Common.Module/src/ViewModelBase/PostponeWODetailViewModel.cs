/*
 * Wraps one work order postponement request. Setters write the original, requested and range dates
 * and the interval values through to the entity, marking it dirty only on a real change.
 * OnInitialised turns the indication type and interval type codes into round, trigger and range
 * flags, then registers validations. Selecting a row proposes the latest allowed due date, and
 * deselecting clears it together with the reactivation request; either way SelectionChanged is
 * raised with PwoId. Two mode flags decide whether the reason is required and whether unselected
 * rows are checked. ExecuteSave sends the entity through PostponeWorkorder.
 */
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PostponeWODetailViewModel : BaseEntityWrapper<PostponeWODetail>
    {
        #region Public Properties

        public DateTime? RequestedDueDate
        {
            get => Entity?.RequestedDueDate;
            set
            {
                // Same write-through pattern as the other wrappers: with no entity the value is
                // dropped, and only a real change marks the record dirty.
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestedDueDate, value))
                    {
                        Entity.RequestedDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedDueDate);
                }
            }
        }

        public DateTime OriginalDueDate
        {
            // This property is not nullable, so it falls back to DateTime.MinValue when no entity
            // is wrapped.
            get => Entity?.OriginalDueDate ?? default(DateTime);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OriginalDueDate, value))
                    {
                        Entity.OriginalDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OriginalDueDate);
                }
            }
        }

        public DateTime? LastCompletedDate
        {
            get => Entity?.LastCompletedDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastCompletedDate, value))
                    {
                        Entity.LastCompletedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastCompletedDate);
                }
            }
        }

        public DateTime? OriginalFromDueDate
        {
            get => Entity?.OriginalFromDueDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OriginalFromDueDate, value))
                    {
                        Entity.OriginalFromDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OriginalFromDueDate);
                }
            }
        }

        public DateTime? OriginalToDueDate
        {
            get => Entity?.OriginalToDueDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OriginalToDueDate, value))
                    {
                        Entity.OriginalToDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OriginalToDueDate);
                }
            }
        }

        public DateTime? RequestedFromDueDate
        {
            get => Entity?.RequestedFromDueDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestedFromDueDate, value))
                    {
                        Entity.RequestedFromDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedFromDueDate);
                }
            }
        }

        public DateTime? RequestedToDueDate
        {
            get => Entity?.RequestedToDueDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestedToDueDate, value))
                    {
                        Entity.RequestedToDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedToDueDate);
                }
            }
        }

        public int? IntervalValue
        {
            get => Entity?.IntervalValue;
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

        public int? IntervalToValue
        {
            get => Entity?.IntervalToValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IntervalToValue, value))
                    {
                        Entity.IntervalToValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalToValue);
                }
            }
        }
        #endregion Public Properties

        #region Private Fields

        /// <summary>
        /// Together with _isBulkPostponeWorkOrder this selects the validation mode. When either is
        /// set, the reason is optional and the due date is checked only for selected rows.
        /// </summary>
        private bool _isFromRoundsWO;
        /// <summary>
        /// Number of days added to the original due date when the row is selected.
        /// </summary>
        private int _maxAllowedDays;
        private bool _isSelected;

        /// <summary>
        /// Receives PwoId each time the selection changes.
        /// </summary>
        public Action<string> SelectionChanged;

        private bool _isRoundJob;
        private bool _isTriggeredWorkOrder;
        private bool _isCalendarRangeWorkOrder;
        private bool _isRangeWorkOrder;
        private bool _isBulkPostponeWorkOrder;
        public Action AddToReactivationListChanged;
        private bool _isWorkOrderPostponed;

        #endregion Private Fields

        #region Lifecycle Methods

        private void OnInitialised()
        {
            // Each flag is recomputed only when its code is non-blank; a blank code leaves the
            // flag as it was. Codes are compared with the key values EnumsHelper returns for the
            // enum members.
            if (!string.IsNullOrWhiteSpace(MlaIdIndicationType))
            {
                _isRoundJob = MlaIdIndicationType == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Rounds);
                RaisePropertyChanged(() => IsRoundJob);

                _isTriggeredWorkOrder = MlaIdIndicationType == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Trigger);
                RaisePropertyChanged(() => IsTriggeredWorkOrder);
            }

            if (!string.IsNullOrWhiteSpace(JobIntervalTypeJalId))
            {
                _isCalendarRangeWorkOrder = JobIntervalTypeJalId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarRange);
                RaisePropertyChanged(() => IsCalendarRangeWorkOrder);

                // The range flag is given the same value as the calendar range flag.
                _isRangeWorkOrder = _isCalendarRangeWorkOrder;
                RaisePropertyChanged(() => IsRangeWorkOrder);
            }

            CreateValidations();
        }

        private void OnShouldAddToReactivationListChanged()
        {
            // Forwards the change to any subscriber; without one nothing happens.
            AddToReactivationListChanged?.Invoke();
        }

        #endregion Lifecycle Methods

        #region Public Methods

        protected override async Task<UpdateResponse<PostponeWODetail>> ExecuteSave(PostponeWODetail entity, CancellationToken token)
        {
            // Call save for postpone
            var result =
                await VMService.DataService.VesselServiceCoreAPI.PostponeWorkorder(
                    entity,
                    false,
                    token);
            // The response from PostponeWorkorder is returned unchanged.
            return result;
        }

        #endregion Public Methods

        #region Helpers

        private void OnIsSelectedChanged()
        {
            if(_isSelected)
            {
                // Selecting proposes the latest allowed date, with the time of day dropped first.
                // An original due date at 14:30 on day D with 7 allowed days proposes D+7 at
                // midnight.
                RequestedDueDate = OriginalDueDate.Date.AddDays(_maxAllowedDays);
            }
            else
            {
                // Deselecting clears the proposed date and the reactivation request, so neither
                // stays on an unselected row.
                RequestedDueDate = null;
                ShouldAddToReactivationList = false;
            }
            // Listeners are notified after the date changes, so they see the updated values.
            RaiseSelectionChanged();
        }

        private void RaiseSelectionChanged()
        {
            SelectionChanged?.Invoke(PwoId);
        }

        #endregion Helpers

        #region Validations

        private void CreateValidations()
        {
            // Reason
            AddPropertyValidation(() => Reason, () => 
            {
                // The reason is required outside rounds and bulk modes. Because the check uses
                // IsNullOrEmpty, text made only of spaces passes.
                if (string.IsNullOrEmpty(Reason) && (!_isFromRoundsWO && !_isBulkPostponeWorkOrder))
                {
                    return "Reason and Justification cannot be blank.";
                }
                else
                    return string.Empty;
            });

            // Requested Due
            AddPropertyValidation(() => RequestedDueDate, ValidateRequestedDueDate);
        }

        private string ValidateRequestedDueDate()
        {
            // In rounds or bulk mode only selected rows are checked. An unselected row in those
            // modes falls through to the empty result.
            if ((_isFromRoundsWO || _isBulkPostponeWorkOrder) && _isSelected)
            {
                if (!RequestedDueDate.HasValue)
                {
                    return "New due date cannot be blank.";
                }
                // The new date must fall after the original day and no more than MaxAllowedDays
                // past it. With day D and 7 days, D+1 through D+7 pass, while D and D+8 fail.
                if (RequestedDueDate.Value.Date <= OriginalDueDate.Date)
                {
                    return "New due date should be greater than original due date.";
                }
                if (RequestedDueDate.Value.Date > OriginalDueDate.Date.AddDays(MaxAllowedDays))
                {
                    return $"Work Order can be postponed for a maximum of {MaxAllowedDays} days beyond its due date.";
                }
            }
            else if (!_isFromRoundsWO && !_isBulkPostponeWorkOrder)
            {
                if (!RequestedDueDate.HasValue)
                {
                    return "New due date cannot be blank.";
                }
                if (RequestedDueDate.Value.Date <= OriginalDueDate.Date)
                {
                    return "New due date should be greater than original due date.";
                }
                // This limit keeps the original time of day. The requested value is cut to
                // midnight, so the outcome matches the branch above: D+7 passes and D+8 fails.
                if (RequestedDueDate.Value.Date > OriginalDueDate.AddDays(MaxAllowedDays))
                {
                    return $"Work Order can be postponed for a maximum of {MaxAllowedDays} days beyond its due date.";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Sets the flag directly on the entity and raises its notification without calling
        /// AddConditionalIsDirty. Entity must not be null when this is called.
        /// </summary>
        public void SetAddToReactivationFlag(bool addToReactivation)
        {
            Entity.ShouldAddToReactivationList = addToReactivation;
            RaisePropertyChanged(() => ShouldAddToReactivationList);
        }

        #endregion Validations
    }
}
