/*
 * Wraps a JobHistoryDetail that holds a work order's due and completion dates. OnInitialised
 * measures how far completion ran past the due date, both as an exact span and in calendar days.
 * The constructor uses isDueDate to choose whether DueDate is anchored on the due or the
 * completion date, and sets _isDueDate and _duration to match.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class JobHistoryDetailViewModel : BaseEntityWrapper<JobHistoryDetail>
    {
        #region Properties

        #region Mapped Properties

        public DateTime? WorkOrderDueDate
        {
            get { return Entity == null ? null : Entity.WorkOrderDueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkOrderDueDate, value))
                    {
                        Entity.WorkOrderDueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkOrderDueDate);
                }
            }
        }

        public DateTime? WorkOrderCompleteDate
        {
            get { return Entity == null ? null : Entity.WorkOrderCompleteDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkOrderCompleteDate, value))
                    {
                        Entity.WorkOrderCompleteDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkOrderCompleteDate);
                }
            }
        }

        #endregion

        #region Unmapped Properties

        private TimeSpan _duration;
        private double _noOfDays;

        private DateTime? _dueDate;
        private bool _isDueDate;

        #endregion

        #endregion

        #region Methods

        #region Events

        void OnInitialised()
        {
            if (WorkOrderDueDate != null && WorkOrderCompleteDate != null)
            {
                if (WorkOrderCompleteDate > WorkOrderDueDate)
                {
                    // Set only when completion is later than the due date; otherwise _duration
                    // keeps the value it already held.
                    _duration = WorkOrderCompleteDate.Value - WorkOrderDueDate.Value;
                }
                // Times are ignored, so a job due on the 1st at 23:00 and completed on the 3rd at
                // 01:00 gives 2. Early completion gives a negative value.
                _noOfDays = (WorkOrderCompleteDate.Value.Date - WorkOrderDueDate.Value.Date).TotalDays;
            }
        }

        #endregion

        #endregion

        #region Constructor
        public JobHistoryDetailViewModel(JobHistoryDetail entity, INavigationContext navigationContext, bool isDueDate, bool isStartMarkingDirty) : this(entity, navigationContext, isStartMarkingDirty)
        {
            // When isDueDate is true, WorkOrderDueDate must have a value; when it is false,
            // WorkOrderCompleteDate must. Otherwise .Value throws InvalidOperationException.
            if (isDueDate)
            {
                if (WorkOrderCompleteDate == null && WorkOrderDueDate.Value.Date > DateTime.Now.Date)
                {
                    // For an uncompleted job due in the future, DueDate becomes today. _duration
                    // becomes the time from today's midnight to the due moment, for example 5 days
                    // 8 hours for a job due at 08:00 five days ahead.
                    DueDate = DateTime.Now.Date;
                    _duration = WorkOrderDueDate.Value - DateTime.Now.Date;
                }
                else
                {
                    // Adds 12 hours to the stored due date, which is noon when that value sits at
                    // midnight. The subtraction that follows always gives a zero span.
                    DueDate = WorkOrderDueDate.Value.AddHours(12);
                    _isDueDate = true;
                    _duration = WorkOrderDueDate.Value - WorkOrderDueDate.Value;
                }
            }
            else
            {
                // Anchors on completion with a zero _duration, and _isDueDate false marks DueDate
                // as completion-based.
                DueDate = WorkOrderCompleteDate.Value.AddHours(12);
                _isDueDate = false;
                _duration = WorkOrderCompleteDate.Value - WorkOrderCompleteDate.Value;
            }
        } 
        #endregion
    }
}
