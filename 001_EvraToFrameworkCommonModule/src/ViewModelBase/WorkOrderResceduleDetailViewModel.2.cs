using System;
using EvraTo.Contracts;
using EvraTo.Framework.Common.Helper;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;
using System.Windows;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Interfaces.Services;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View model for one rescheduling request of a planned-maintenance work order. It exposes the
    /// entity's fields for binding and adds display-only values (overdue flags, interval text,
    /// status text and colour) that are worked out once, when the view model is built.
    /// </summary>
    public class WorkOrderResceduleDetailViewModel : BaseEntityWrapper<WorkOrderResceduleDetail>
	{	
		#region Properties and Fields

        #region Private
        private bool _isOverDueVisible;
        private bool _isCommentVisible;
        private KPI _rescheduleStatusColor;
        private bool _isOverduePeriodVisible;
        private string _interval;
        private bool _isOverdue;
        private bool _isReportPerformance;
        private string _rescheduleReqNoAndStatus;
        #endregion

        #region Public

		/// <summary>
		/// Every wrapped property follows this pattern. The setter does nothing, and raises no
		/// notification, while Entity is null. The dirty mark is added only when the value really
		/// changes, but PropertyChanged is raised on every set, even with an equal value.
		/// </summary>
		public string PwoId
        {
            get { return Entity?.PwoId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PwoId, value))
                {
                    Entity.PwoId = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => PwoId);
            }
        }
		
		public string PjsId
        {
            get { return Entity?.PjsId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PjsId, value))
                {
                    Entity.PjsId = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => PjsId);
            }
        }
		
		public string PstId
        {
            get { return Entity?.PstId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PstId, value))
                {
                    Entity.PstId = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => PstId);
            }
        }
		
		public string PtrId
        {
            get { return Entity?.PtrId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PtrId, value))
                {
                    Entity.PtrId = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => PtrId);
            }
        }
		
		/// <summary>
		/// The Rescheduled key compared against this id decides whether the request number is shown
		/// with the status.
		/// </summary>
		public string PjbId
        {
            get { return Entity?.PjbId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PjbId, value))
                {
                    Entity.PjbId = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => PjbId);
            }
        }
		
		/// <summary>
		/// Used by OnInitialised for the overdue flags. Setting it afterwards does not refresh
		/// them.
		/// </summary>
		public DateTime? PreviousDueDate
        {
            get { return Entity?.PreviousDueDate; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PreviousDueDate, value))
                {
                    Entity.PreviousDueDate = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => PreviousDueDate);
            }
        }
		
		public DateTime? CurrentDueDate
        {
            get { return Entity?.CurrentDueDate; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CurrentDueDate, value))
                {
                    Entity.CurrentDueDate = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => CurrentDueDate);
            }
        }
		
		public string ReasonForRescedule
        {
            get { return Entity?.ReasonForRescedule; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ReasonForRescedule, value))
                {
                    Entity.ReasonForRescedule = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => ReasonForRescedule);
            }
        }
		
		public string ComponentName
        {
            get { return Entity?.ComponentName; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ComponentName, value))
                {
                    Entity.ComponentName = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => ComponentName);
            }
        }
		
		public string JobName
        {
            get { return Entity?.JobName; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.JobName, value))
                {
                    Entity.JobName = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => JobName);
            }
        }
		
		public string JobType
        {
            get { return Entity?.JobType; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.JobType, value))
                {
                    Entity.JobType = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => JobType);
            }
        }
		
		public string JobTypeShortCode
        {
            get { return Entity?.JobTypeShortCode; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.JobTypeShortCode, value))
                {
                    Entity.JobTypeShortCode = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => JobTypeShortCode);
            }
        }
		
		public string Status
        {
            get { return Entity?.Status; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Status, value))
                {
                    Entity.Status = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => Status);
            }
        }
		
		public string StatusShortCode
        {
            get { return Entity?.StatusShortCode; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.StatusShortCode, value))
                {
                    Entity.StatusShortCode = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => StatusShortCode);
            }
        }
		
		/// <summary>
		/// Reads as 0 when there is no entity, so 0 cannot be told apart from a missing entity.
		/// </summary>
		public int IntervalValue
        {
            get { return Entity?.IntervalValue ?? default(int); }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IntervalValue, value))
                {
                    Entity.IntervalValue = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => IntervalValue);
            }
        }
		
		public string Intervaltype
        {
            get { return Entity?.Intervaltype; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Intervaltype, value))
                {
                    Entity.Intervaltype = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => Intervaltype);
            }
        }
		
		public string IntervalTypeShortCode
        {
            get { return Entity?.IntervalTypeShortCode; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IntervalTypeShortCode, value))
                {
                    Entity.IntervalTypeShortCode = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => IntervalTypeShortCode);
            }
        }
		
		public string ResponsibleRank
        {
            get { return Entity?.ResponsibleRank; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ResponsibleRank, value))
                {
                    Entity.ResponsibleRank = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => ResponsibleRank);
            }
        }
		
		public string ResponsibleRankShortCode
        {
            get { return Entity?.ResponsibleRankShortCode; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ResponsibleRankShortCode, value))
                {
                    Entity.ResponsibleRankShortCode = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => ResponsibleRankShortCode);
            }
        }
		
		public int? OriginalInterval
        {
            get { return Entity?.OriginalInterval; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.OriginalInterval, value))
                {
                    Entity.OriginalInterval = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => OriginalInterval);
            }
        }
		
		public int? RequestedInterval
        {
            get { return Entity?.RequestedInterval; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.RequestedInterval, value))
                {
                    Entity.RequestedInterval = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => RequestedInterval);
            }
        }
		
		public int? RescheduledInterval
        {
            get { return Entity?.RescheduledInterval; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.RescheduledInterval, value))
                {
                    Entity.RescheduledInterval = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => RescheduledInterval);
            }
        }
		
		public string PorId
        {
            get { return Entity?.PorId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PorId, value))
                {
                    Entity.PorId = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => PorId);
            }
        }
		
		public string Comment
        {
            get { return Entity?.Comment; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Comment, value))
                {
                    Entity.Comment = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => Comment);
            }
        }
		
		public string ApproverComment
        {
            get { return Entity?.ApproverComment; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ApproverComment, value))
                {
                    Entity.ApproverComment = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => ApproverComment);
            }
        }
		
		/// <summary>
		/// Drives RescheduleStatusColor, but only at construction. A later change here leaves the
		/// colour as it was.
		/// </summary>
		public string RescheduleStatusId
        {
            get { return Entity?.RescheduleStatusId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.RescheduleStatusId, value))
                {
                    Entity.RescheduleStatusId = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => RescheduleStatusId);
            }
        }
		
		public string RescheduleStatusName
        {
            get { return Entity?.RescheduleStatusName; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.RescheduleStatusName, value))
                {
                    Entity.RescheduleStatusName = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => RescheduleStatusName);
            }
        }
		
		public string RescheduleStatusShortCode
        {
            get { return Entity?.RescheduleStatusShortCode; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.RescheduleStatusShortCode, value))
                {
                    Entity.RescheduleStatusShortCode = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => RescheduleStatusShortCode);
            }
        }
		
		public string PjiId
        {
            get { return Entity?.PjiId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PjiId, value))
                {
                    Entity.PjiId = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => PjiId);
            }
        }
		
		public string PgrId
        {
            get { return Entity?.PgrId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PgrId, value))
                {
                    Entity.PgrId = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => PgrId);
            }
        }
		
		public string RequestNumber
        {
            get { return Entity?.RequestNumber; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.RequestNumber, value))
                {
                    Entity.RequestNumber = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => RequestNumber);
            }
        }
		
		/// <summary>
		/// Reads as false when there is no entity.
		/// </summary>
		public bool IsCritical
        {
            get { return Entity?.IsCritical ?? default(bool); }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsCritical, value))
                {
                    Entity.IsCritical = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => IsCritical);
            }
        }
		
		/// <summary>
		/// Compared with the ReportPerformance key to set IsReportPerformance at construction.
		/// </summary>
		public string RescheduleTypeId
        {
            get { return Entity?.RescheduleTypeId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.RescheduleTypeId, value))
                {
                    Entity.RescheduleTypeId = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => RescheduleTypeId);
            }
        }
		
		public string RescheduleType
        {
            get { return Entity?.RescheduleType; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.RescheduleType, value))
                {
                    Entity.RescheduleType = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => RescheduleType);
            }
        }
		
		/// <summary>
		/// Reads as 0 when there is no entity.
		/// </summary>
		public int IntervalToValue
        {
            get { return Entity?.IntervalToValue ?? default(int); }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IntervalToValue, value))
                {
                    Entity.IntervalToValue = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => IntervalToValue);
            }
        }
		
		
		public DateTime? PreviousFromDueDate
        {
            get { return Entity?.PreviousFromDueDate; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PreviousFromDueDate, value))
                {
                    Entity.PreviousFromDueDate = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => PreviousFromDueDate);
            }
        }
		
		public DateTime? CurrentFromDueDate
        {
            get { return Entity?.CurrentFromDueDate; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CurrentFromDueDate, value))
                {
                    Entity.CurrentFromDueDate = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => CurrentFromDueDate);
            }
        }
		
		public int? OriginalFromInterval
        {
            get { return Entity?.OriginalFromInterval; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.OriginalFromInterval, value))
                {
                    Entity.OriginalFromInterval = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => OriginalFromInterval);
            }
        }
		
		public int? RequestedFromInterval
        {
            get { return Entity?.RequestedFromInterval; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.RequestedFromInterval, value))
                {
                    Entity.RequestedFromInterval = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => RequestedFromInterval);
            }
        }
		
		public int? RescheduledFromInterval
        {
            get { return Entity?.RescheduledFromInterval; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.RescheduledFromInterval, value))
                {
                    Entity.RescheduledFromInterval = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => RescheduledFromInterval);
            }
        }
		
		public string RescheduleRequestNumber
        {
            get { return Entity?.RescheduleRequestNumber; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.RescheduleRequestNumber, value))
                {
                    Entity.RescheduleRequestNumber = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => RescheduleRequestNumber);
            }
        }
		
		/// <summary>
		/// Read for the overdue flags only when PreviousDueDate is null.
		/// </summary>
		public DateTime? OriginalDueDate
        {
            get { return Entity?.OriginalDueDate; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.OriginalDueDate, value))
                {
                    Entity.OriginalDueDate = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => OriginalDueDate);
            }
        }
		
		public DateTime? OriginalFromDueDate
        {
            get { return Entity?.OriginalFromDueDate; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.OriginalFromDueDate, value))
                {
                    Entity.OriginalFromDueDate = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => OriginalFromDueDate);
            }
        }
		
		public DateTime? RequestedDueDate
        {
            get { return Entity?.RequestedDueDate; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.RequestedDueDate, value))
                {
                    Entity.RequestedDueDate = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => RequestedDueDate);
            }
        }
		
		public DateTime? RequestedFromDueDate
        {
            get { return Entity?.RequestedFromDueDate; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.RequestedFromDueDate, value))
                {
                    Entity.RequestedFromDueDate = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => RequestedFromDueDate);
            }
        }
		
		public int? RescheduleCount
        {
            get { return Entity?.RescheduleCount; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.RescheduleCount, value))
                {
                    Entity.RescheduleCount = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => RescheduleCount);
            }
        }

        #endregion

        #region Not-UI Bound Properties 

        /// <summary>
        /// Set true only by OnInitialised, for a due date earlier than today but within the current
        /// month.
        /// </summary>
        public bool IsOverDueVisible
        {
            get { return _isOverDueVisible; }
            set { Set(() => IsOverDueVisible, ref _isOverDueVisible , value); }
        }

        public bool IsCommentVisible
        {
            get { return _isCommentVisible; }
            set { Set(() => IsCommentVisible, ref _isCommentVisible, value); }
        }

        /// <summary>
        /// Set through Set, so bindings are notified whenever SetRescheduleStatusColor changes it.
        /// </summary>
        public KPI RescheduleStatusColor
        {
            get { return _rescheduleStatusColor; }
            set { Set(() => RescheduleStatusColor, ref _rescheduleStatusColor, value); }
        }

        /// <summary>
        /// Set true only by OnInitialised, for a due date earlier than the first of the current
        /// month.
        /// </summary>
        public bool IsOverduePeriodVisible
        {
            get { return _isOverduePeriodVisible; }
            set { Set(() => IsOverduePeriodVisible, ref _isOverduePeriodVisible, value); }
        }

        /// <summary>
        /// Holds the text built in OnInitialised from IntervalValue and IntervalTypeShortCode. It
        /// does not follow later changes to either.
        /// </summary>
        public string Interval
        {
            get { return _interval; }
            set { Set(() => Interval, ref _interval, value); }
        }

        public bool IsOverdue
        {
            get { return _isOverdue; }
            set { Set(() => IsOverdue, ref _isOverdue, value); }
        }

        public bool IsReportPerformance
        {
            get { return _isReportPerformance; }        
        }

        /// <summary>
        /// Status short code, followed by the request number when the job status is Rescheduled. It
        /// is built once in OnInitialised.
        /// </summary>
        public string RescheduleReqNoAndStatus
        {
            get { return _rescheduleReqNoAndStatus; }          
        }
        #endregion
        #endregion


        #region Constructor

        #region Initiate from existing entity (Edit Construtor)

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public WorkOrderResceduleDetailViewModel(WorkOrderResceduleDetail entity, INavigationContext context)
            : this(entity, context, true) { }

        /// <summary>
        /// Edit path: wraps an existing entity and passes false where the new-entity path passes
        /// true. OnInitialised must run after the base constructor, because it reads the wrapped
        /// entity.
        /// </summary>
        public WorkOrderResceduleDetailViewModel(WorkOrderResceduleDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
		}

        #endregion

        #region Initiate from new entity

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public WorkOrderResceduleDetailViewModel(INavigationContext context)
			: this(context, true) { }

        /// <summary>
        /// New path: wraps a freshly created entity, so the derived values start from that entity's
        /// defaults.
        /// </summary>
        public WorkOrderResceduleDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new WorkOrderResceduleDetail(), context, true, isStartMarkingDirty, true) 
        {
            OnInitialised();
		}
		
		#endregion

        #region empty construtor
        /// <summary>
        /// This does not call OnInitialised and passes no entity to the base. Every wrapped
        /// property then reads as null, 0 or false, every setter returns without effect, and all
        /// display flags stay false.
        /// </summary>
        public WorkOrderResceduleDetailViewModel() { }
        #endregion
		#endregion
        

        /// <summary>
        /// Derives every display-only value from the entity once, at construction. Later changes to
        /// due dates, interval, status or comments through the setters do not run this again, so
        /// these values can go stale. The status colour is set last, and it depends only on
        /// RescheduleStatusId.
        /// </summary>
        private void OnInitialised()
        {
            // The comment area shows when either the requester's or the approver's comment has
            // non-whitespace text.
            IsCommentVisible = !string.IsNullOrWhiteSpace(Comment) ||
                               !string.IsNullOrWhiteSpace(ApproverComment);
            

            // PreviousDueDate takes precedence. OriginalDueDate is looked at only when
            // PreviousDueDate is null, even if PreviousDueDate is not overdue. At most one of the
            // two flags is set here, and neither is ever set back to false.
            if (PreviousDueDate != null)
            {
                // Compares by calendar date against the first of the current month. A due date
                // from that first day up to yesterday sets IsOverDueVisible; anything earlier sets
                // IsOverduePeriodVisible; today or later sets neither. For example, on 15 March a
                // date of 3 March is overdue this month, 28 February is from an earlier period,
                // and 15 March is neither.
                if (PreviousDueDate.Value.Date >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1) && PreviousDueDate.Value.Date < DateTime.Now.Date)
                    IsOverDueVisible = true;
                else if (PreviousDueDate.Value.Date < new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1))
                    IsOverduePeriodVisible = true;
            }
            else if (OriginalDueDate != null)
            {
                if (OriginalDueDate.Value.Date >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1) && OriginalDueDate.Value.Date < DateTime.Now.Date)
                    IsOverDueVisible = true;
                else if (OriginalDueDate.Value.Date < new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1))
                    IsOverduePeriodVisible = true;  
            }

            // Plain concatenation. For example, 500 and "H" give "500 H". A null short code leaves
            // a trailing space, as "500 ", and a missing entity gives IntervalValue 0.
            Interval = IntervalValue + " " + IntervalTypeShortCode;

            // IsReportPerformance has no setter, so the backing field is written directly and the
            // change notification is raised by hand. Without RaisePropertyChanged, bindings would
            // not see the new value. The comparison is between the string id and the enum's key
            // value, so a null RescheduleTypeId gives false.
            _isReportPerformance = RescheduleTypeId == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.RescheduleType.ReportPerformance);
            RaisePropertyChanged(() => IsReportPerformance);

            // This starts from the status short code alone. Like IsReportPerformance, the property
            // is read-only, so the notification below is raised by hand.
            _rescheduleReqNoAndStatus = StatusShortCode;
            // The request number is added only when the job status id equals the Rescheduled key.
            // For example, a StatusShortCode of "X" and RescheduleRequestNumber "12" give "X 12".
            // A null request number still leaves the separating space, as "X ".
            if (PjsId == EnumsHelper.GetKeyValue(JobStatus.Rescheduled))
            {
                _rescheduleReqNoAndStatus = _rescheduleReqNoAndStatus + " " +  RescheduleRequestNumber;
            }
            RaisePropertyChanged(() => RescheduleReqNoAndStatus);

            
            SetRescheduleStatusColor();

        }

        private void SetRescheduleStatusColor()
        {
            // A null, empty or whitespace status id skips the lookups and also gives Blank.
            if (!string.IsNullOrWhiteSpace(RescheduleStatusId))
            {
                // Pending and any unrecognised id both map to Blank, so Blank alone does not show
                // which of the two applies. UnderReview maps to Yellow, Approved to LightGreen and
                // Rejected to Red.
                RescheduleStatusColor = RescheduleStatusId ==
                                        EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Pending)
                    ? KPI.Blank
                    : RescheduleStatusId ==
                      EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.UnderReview)
                        ? KPI.Yellow
                        : RescheduleStatusId ==
                          EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Approved)
                            ? KPI.LightGreen
                            : RescheduleStatusId ==
                              EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Rejected)
                                ? KPI.Red
                                : KPI.Blank;
            }
            else
            {
                RescheduleStatusColor = KPI.Blank;
            }
        }

	}
}
