/*
 * Exposes due-date figures for a wrapped JobHistoryDetail: whole overdue days, a late duration and
 * a due-date marker. Constructors that take an entity pass it to the base with false. Context-only
 * constructors build a new JobHistoryDetail and pass true. Both paths then run OnInitialised,
 * which the parameterless constructor skips.
 */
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
    public partial class JobHistoryDetailViewModel : BaseEntityWrapper<JobHistoryDetail>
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

        public TimeSpan Duration => _duration;

        /// <summary>
        /// NoOfDays is a double, so any positive part counts: 0.5 gives true, while 0 or any
        /// negative value gives false.
        /// </summary>
        public bool IsGreaterThanZero => NoOfDays > 0;

        public double NoOfDays => _noOfDays;

        public DateTime? DueDate
        {
            get { return _dueDate; }
            set { Set(() => DueDate, ref _dueDate, value); }
        }

        public bool IsDueDate => _isDueDate;

        #endregion
        #region Custom Methods
        #endregion
    }
}
