using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Adds figures derived from the due and completion dates: whole overdue days, the late
    /// duration and a due-date marker.
    /// </summary>
    public class JobHistoryDetailViewModel : BaseEntityWrapper<JobHistoryDetail>
    {
        #region Constructors

        public JobHistoryDetailViewModel(JobHistoryDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public JobHistoryDetailViewModel(JobHistoryDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty,true)
        {
            OnInitialised();
        }

        public JobHistoryDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        public JobHistoryDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new JobHistoryDetail(), context, true, isStartMarkingDirty,true)
        {
            OnInitialised();
        }

        public JobHistoryDetailViewModel()
        {
        }
        #endregion

        #region Properties
        public DateTime? WorkOrderDueDate {
            get { return Entity?.WorkOrderDueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkOrderDueDate, value))
                    {
                        Entity.WorkOrderDueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkOrderDueDate);
                }
            }
        }

        public DateTime? WorkOrderCompleteDate {
            get { return Entity?.WorkOrderCompleteDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkOrderCompleteDate, value))
                    {
                        Entity.WorkOrderCompleteDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkOrderCompleteDate);
                }
            }
        }

        /// <summary>
        /// Duration, NoOfDays and IsDueDate are computed only during construction and raise no
        /// change notification. Later edits to either date do not recompute them.
        /// </summary>
        private TimeSpan _duration;

        private double _noOfDays;

        public TimeSpan Duration => _duration;

        public bool IsGreaterThanZero => NoOfDays > 0;

        public double NoOfDays => _noOfDays;

        private DateTime? _dueDate;

        public DateTime? DueDate
        {
            get { return _dueDate; }
            set { Set(() => DueDate, ref _dueDate, value); }
        }

        private bool _isDueDate;

        public bool IsDueDate => _isDueDate;
        #endregion

        #region Custom Methods
        /// <summary>
        /// The chained constructor runs OnInitialised first; this body then overwrites DueDate and
        /// Duration.
        /// </summary>
        public JobHistoryDetailViewModel(JobHistoryDetail entity, INavigationContext navigationContext, bool isDueDate, bool isStartMarkingDirty) : this(entity, navigationContext,isStartMarkingDirty)
        {
            if (isDueDate)
            {
                // For an open order due after today, DueDate becomes today and Duration the time
                // left; due in 5 days gives 5 days.
                if (!WorkOrderCompleteDate.HasValue && WorkOrderDueDate.Value.Date > DateTime.Now.Date)
                {
                    DueDate = DateTime.Now.Date;
                    _duration = WorkOrderDueDate.Value - DateTime.Now.Date;
                }
                else
                {

                    DueDate = WorkOrderDueDate.Value.AddHours(12);
                    _isDueDate = true;
                    _duration = WorkOrderDueDate.Value - WorkOrderDueDate.Value;
                }
            }
            else
            {
               
                DueDate = WorkOrderCompleteDate.Value.AddHours(12);
                _isDueDate = false;
                _duration = WorkOrderCompleteDate.Value - WorkOrderCompleteDate.Value;
            }
        }

        private void OnInitialised()
        {

            if (WorkOrderDueDate != null && WorkOrderCompleteDate != null)

            {
                // Duration stays zero when the work finished on or before the due date.
                if (WorkOrderCompleteDate > WorkOrderDueDate)
                {
                    _duration = WorkOrderCompleteDate.Value - WorkOrderDueDate.Value;
                }

                // Counts calendar days and ignores time of day. Due on day 10 at 23:00 and done on
                // day 12 at 01:00 gives 2 days, while Duration is 1 day 2 hours. The count is
                // negative when work finished early, which makes IsGreaterThanZero false.
                _noOfDays = (WorkOrderCompleteDate.Value.Date - WorkOrderDueDate.Value.Date).TotalDays;
            }
        }
        #endregion
    }
}
