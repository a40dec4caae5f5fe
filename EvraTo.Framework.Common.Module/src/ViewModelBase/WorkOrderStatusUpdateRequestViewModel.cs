namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// bindable model class for WorkOrderStatusUpdateRequest class
    /// </summary>
    public class WorkOrderStatusUpdateRequestViewModel : BaseEntityWrapper<WorkOrderStatusUpdateRequest>
    {
        #region bindable properties

        /// <summary>
        /// Gets or sets Job status.
        /// </summary>
        public JobStatus JobStatus
        {
            get
            {
                // Without an Entity this reads as default(JobStatus), the member whose underlying
                // value is zero.
                return this.Entity == null ? default(JobStatus) : this.Entity.JobStatus;
            }

            set
            {
                // A request wrapper without an Entity ignores assignments silently and raises no
                // notification.
                if (this.Entity != null)
                {
                    // The enum values are compared by value. Reassigning the same status does not
                    // mark the request dirty, but PropertyChanged is still raised below.
                    if (!Equals(this.Entity.JobStatus, value))
                    {
                        this.Entity.JobStatus = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.JobStatus);
                }
            }
        }

        /// <summary>
        /// Gets or sets ReopenComment.
        /// </summary>
        public string ReopenComment
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.ReopenComment;
            }

            set
            {
                if (this.Entity != null)
                {
                    // String comparison is ordinal and case-sensitive. A comment that differs only
                    // in case counts as a change and marks the request dirty, and so does
                    // switching between null and empty.
                    if (!Equals(this.Entity.ReopenComment, value))
                    {
                        this.Entity.ReopenComment = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReopenComment);
                }
            }
        }

        #endregion bindable properties

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkOrderStatusUpdateRequestViewModel"/> class. 
        /// </summary>
        /// <param name="entity"> WorkOrderStatusUpdateRequest entity  </param>
        /// <param name="context"> INavigationContext context </param>
        public WorkOrderStatusUpdateRequestViewModel(WorkOrderStatusUpdateRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkOrderStatusUpdateRequestViewModel"/> class. 
        /// </summary>
        /// <param name="entity"> WorkOrderStatusUpdateRequest entity  </param>
        /// <param name="context"> INavigationContext context </param>
        /// <param name="isStartMarkingDirty"> indicate whether to mark dirty </param>
        public WorkOrderStatusUpdateRequestViewModel(WorkOrderStatusUpdateRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkOrderStatusUpdateRequestViewModel"/> class. 
        /// </summary>
        /// <param name="context"> INavigationContext context </param>
        public WorkOrderStatusUpdateRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkOrderStatusUpdateRequestViewModel"/> class. 
        /// </summary>
        /// <param name="context"> INavigationContext context </param>
        /// <param name="isStartMarkingDirty"> indicate whether to mark dirty </param>
        public WorkOrderStatusUpdateRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new WorkOrderStatusUpdateRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkOrderStatusUpdateRequestViewModel"/> class. 
        /// </summary>
        public WorkOrderStatusUpdateRequestViewModel()
        {
        }

        #endregion constructor
    }
}
