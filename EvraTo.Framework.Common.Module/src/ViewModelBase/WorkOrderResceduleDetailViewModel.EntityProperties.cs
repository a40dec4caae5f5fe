/*
 * Wraps a WorkOrderResceduleDetail entity so a view can bind to its fields, and tracks whether the
 * user has changed it. The entity-backed properties read through the wrapped Entity and write back
 * into it. A write marks the wrapper dirty only when the stored value actually changes, but it
 * raises a change notification on every write. The properties in the second region keep their
 * values in fields of the view model rather than in Entity, and writing them does not affect dirty
 * tracking. Every constructor except the empty one hands the base an entity and context and then
 * calls OnInitialised.
 */
using System;
using EvraTo.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;
using System.Windows;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class WorkOrderResceduleDetailViewModel : BaseEntityWrapper<WorkOrderResceduleDetail>
	{	

		#region Properties and Fields
        #region Private
        #endregion

        #region Public

		/// <summary>
		/// Reads come straight from Entity, so a value set on the entity elsewhere shows up here on
		/// the next read. The getter yields null when no entity is wrapped. The remaining string
		/// properties down to RescheduleRequestNumber follow this same guard, compare, assign and
		/// notify sequence.
		/// </summary>
		public string PwoId
        {
            get { return Entity?.PwoId; }
            set
            {
                // With no wrapped entity the assignment is silently dropped and no notification is
                // raised, so a bound field keeps showing the getter's null.
                if (Entity == null) return;
                // Static object.Equals compares string contents and accepts null on either side.
                // For example, with Entity.PwoId holding "A", writing "A" skips the dirty mark.
                // Writing null or "B" stores the new value and marks the wrapper dirty.
                if (!Equals(Entity.PwoId, value))
                {
                    Entity.PwoId = value;
                    AddConditionalIsDirty();
				}
                // Raised even when the value was unchanged, so re-assigning the same text still
                // refreshes any bound view.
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
		/// The property name matches the entity member exactly. Renaming either one alone would
		/// break this forwarding and the expression passed to RaisePropertyChanged.
		/// </summary>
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
		/// For a value type the getter falls back to 0 when no entity is wrapped. A bound view
		/// therefore cannot tell a missing entity from a stored interval of 0.
		/// </summary>
		public int IntervalValue
        {
            get { return Entity?.IntervalValue ?? default(int); }
            set
            {
                if (Entity == null) return;
                // Both ints are boxed and compared by value, so writing 30 over a stored 30 leaves
                // the dirty state untouched and only re-notifies.
                if (!Equals(Entity.IntervalValue, value))
                {
                    Entity.IntervalValue = value;
                    AddConditionalIsDirty();
				}
                RaisePropertyChanged(() => IntervalValue);
            }
        }
		
		/// <summary>
		/// The lower-case t in Intervaltype must stay as is, because it mirrors the entity member
		/// it forwards to and is the name the notification is raised under.
		/// </summary>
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
		
		/// <summary>
		/// This setter follows the same pattern: the notification name comes from the lambda, so a
		/// rename keeps the name in sync without string edits.
		/// </summary>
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
		
		/// <summary>
		/// Comment and ApproverComment are two separate entity fields. Editing one never changes or
		/// notifies the other.
		/// </summary>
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
		/// RescheduleStatusId, RescheduleStatusName and RescheduleStatusShortCode are each stored
		/// independently. Setting one does not update the other two, so callers that change the
		/// status must write every field they need kept consistent.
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
		/// Reads false when no entity is wrapped. Writing false to an entity that already holds
		/// false leaves the dirty state unchanged.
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
		/// Like IntervalValue, this reads 0 without an entity, and an unchanged value only
		/// re-notifies without marking the wrapper dirty.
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
		
		/// <summary>
		/// RescheduleRequestNumber and RequestNumber are distinct entity fields, each with its own
		/// setter and notification.
		/// </summary>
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

        #endregion

        #region Not-UI Bound Properties 

        /// <summary>
        /// The properties in this region have no Entity null guard and make no
        /// AddConditionalIsDirty call. They can therefore be set before or without a wrapped
        /// entity, and changing them never marks the record as edited. Set receives the backing
        /// field by reference and writes it itself.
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
        /// Held only in the view model, so this value is not saved through the entity. Nothing in
        /// the entity-backed setters above updates it when the reschedule status fields change.
        /// </summary>
        public KPI RescheduleStatusColor
        {
            get { return _rescheduleStatusColor; }
            set { Set(() => RescheduleStatusColor, ref _rescheduleStatusColor, value); }
        }

        public bool IsOverduePeriodVisible
        {
            get { return _isOverduePeriodVisible; }
            set { Set(() => IsOverduePeriodVisible, ref _isOverduePeriodVisible, value); }
        }

        /// <summary>
        /// A separate string stored in the view model. None of the setters for IntervalValue,
        /// Intervaltype or IntervalTypeShortCode recomputes it.
        /// </summary>
        public string Interval
        {
            get { return _interval; }
            set { Set(() => Interval, ref _interval, value); }
        }

        /// <summary>
        /// IsOverdue, IsOverDueVisible and IsOverduePeriodVisible are three independent flags.
        /// Setting one does not set the others.
        /// </summary>
        public bool IsOverdue
        {
            get { return _isOverdue; }
            set { Set(() => IsOverdue, ref _isOverdue, value); }
        }

        /// <summary>
        /// Has no setter, so bindings and outside callers cannot assign it. It only changes when
        /// its backing field is written inside the class, and no notification is raised from here.
        /// </summary>
        public bool IsReportPerformance
        {
            get { return _isReportPerformance; }        
        }

        /// <summary>
        /// Read-only like IsReportPerformance. It is not recomputed when RescheduleRequestNumber or
        /// the reschedule status fields change through their setters above.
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
        /// Used when editing an existing record. It defaults isStartMarkingDirty to true and
        /// otherwise behaves like the three-argument overload.
        /// </summary>
        public WorkOrderResceduleDetailViewModel(WorkOrderResceduleDetail entity, INavigationContext context)
            : this(entity, context, true) { }

        /// <summary>
        /// Passes false as the third base flag, while the new-entity path passes true; that flag is
        /// the only difference between the base calls of the two paths.
        /// </summary>
        public WorkOrderResceduleDetailViewModel(WorkOrderResceduleDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs only after the base constructor has stored the entity and context, so
            // initialisation logic can rely on Entity being the one passed in.
            OnInitialised();
		}

        #endregion

        #region Initiate from new entity

        /// <summary>
        /// Defaults isStartMarkingDirty to true for a freshly created record.
        /// </summary>
        public WorkOrderResceduleDetailViewModel(INavigationContext context)
			: this(context, true) { }

        /// <summary>
        /// A new WorkOrderResceduleDetail is created on each call, so two view models built this
        /// way never share an entity instance.
        /// </summary>
        public WorkOrderResceduleDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new WorkOrderResceduleDetail(), context, true, isStartMarkingDirty, true) 
        {
            // Called at the same point as in the edit path, so initialisation sees the newly
            // created entity.
            OnInitialised();
		}
		
		#endregion

        #region empty construtor
        /// <summary>
        /// Does not call OnInitialised and passes no entity or context to the base. Whatever
        /// initialisation the other constructors perform is skipped here.
        /// </summary>
        public WorkOrderResceduleDetailViewModel() { }

        #endregion
		#endregion

	}
}
