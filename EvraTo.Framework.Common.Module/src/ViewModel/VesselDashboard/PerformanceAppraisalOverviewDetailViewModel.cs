/*
 * Wraps a PerformanceAppraisalOverviewDetail entity and exposes its seven integer counts as
 * bindable properties; the constructor creates a fresh entity and hands it to the
 * BaseEntityWrapper base along with the navigation context and the dirty-marking flag. Every
 * property reads straight from the entity and writes back through the same steps: Changing hook,
 * equality check, store, AddConditionalIsDirty, Changed hook, then RaisePropertyChanged. The
 * partial hook declarations at the end let another part of this partial class inspect or replace
 * incoming values and react to stored changes without editing these accessors.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Services;
using PerformanceAppraisalOverviewDetail = EvraTo.Contracts.Custom.AppraisalManagement.PerformanceAppraisalOverviewDetail;
namespace EvraTo.Framework.Common.Module.ViewModel.VesselDashboard
{
    /// <summary>
    /// Description of PerformanceAppraisalOverviewDetailViewModel.
    /// </summary>
    public partial class PerformanceAppraisalOverviewDetailViewModel : BaseEntityWrapper<PerformanceAppraisalOverviewDetail>
    {
        #region Model Wrapper methods

        /// <summary>
        /// Reads and writes AppraisalCompletedCount on the wrapped entity; the six count properties
        /// below repeat exactly these steps for their own fields.
        /// </summary>
        public int AppraisalCompletedCount
        {
            get
            {
                // With no entity attached the count reads as 0 instead of failing.
                return this.Entity != null ? this.Entity.AppraisalCompletedCount : 0;
            }
            // Example: with 3 stored, assigning 5 stores 5, runs AddConditionalIsDirty and the
            // Changed hook, then notifies; assigning 5 again only notifies.
            set
            {
                // Without an entity the assignment is dropped entirely: no hook, no dirty marking
                // and no notification run.
                if(this.Entity != null)
                {
                    // The partial hook may adjust the value before it is compared with the stored
                    // one.
                    OnAppraisalCompletedCountChanging(ref value);
                    // Dirty marking and the changed hook happen only on a real change, so setting
                    // the same value again keeps the record clean.
                    if(!object.Equals(this.Entity.AppraisalCompletedCount, value))
                    {
                        // The entity is written before AddConditionalIsDirty and the Changed hook,
                        // so anything they read back through this property already sees the new
                        // value.
                        this.Entity.AppraisalCompletedCount = value;
                        AddConditionalIsDirty();
                        // The Changed hook runs before the notification, so bindings refreshed by
                        // RaisePropertyChanged observe any side effects the hook makes.
                        OnAppraisalCompletedCountChanged();
                    }
                    // Notification fires on every assignment while an entity exists, including
                    // when the value is unchanged.
                    RaisePropertyChanged(() => AppraisalCompletedCount);
                }
            }
        }
        /// <summary>
        /// Same pattern as AppraisalCompletedCount: returns 0 without an entity, and a setter with
        /// no entity is silently ignored.
        /// </summary>
        public int MidTermReviewOverdueCount
        {
            get
            {
                return this.Entity != null ? this.Entity.MidTermReviewOverdueCount : 0;
            }
            set
            {
                if(this.Entity != null)
                {
                    // If this hook rewrites the value to what is already stored, the assignment
                    // becomes notification-only with no dirty marking.
                    OnMidTermReviewOverdueCountChanging(ref value);
                    // object.Equals boxes both ints and compares their values, so this acts as a
                    // plain numeric equality test.
                    if(!object.Equals(this.Entity.MidTermReviewOverdueCount, value))
                    {
                        this.Entity.MidTermReviewOverdueCount = value;
                        AddConditionalIsDirty();
                        OnMidTermReviewOverdueCountChanged();
                    }
                    RaisePropertyChanged(() => MidTermReviewOverdueCount);
                }
            }
        }
        /// <summary>
        /// Same read and write pattern, bound to MidTermReviewDueCount; it is stored independently
        /// of the overdue count above.
        /// </summary>
        public int MidTermReviewDueCount
        {
            get
            {
                return this.Entity != null ? this.Entity.MidTermReviewDueCount : 0;
            }
            set
            {
                if(this.Entity != null)
                {
                    OnMidTermReviewDueCountChanging(ref value);
                    if(!object.Equals(this.Entity.MidTermReviewDueCount, value))
                    {
                        this.Entity.MidTermReviewDueCount = value;
                        AddConditionalIsDirty();
                        OnMidTermReviewDueCountChanged();
                    }
                    RaisePropertyChanged(() => MidTermReviewDueCount);
                }
            }
        }
        /// <summary>
        /// Same pattern for SignOnMeetingOverdueCount; a value of 0 is stored and compared like any
        /// other, so it is indistinguishable on read from the no-entity case.
        /// </summary>
        public int SignOnMeetingOverdueCount
        {
            get
            {
                return this.Entity != null ? this.Entity.SignOnMeetingOverdueCount : 0;
            }
            set
            {
                if(this.Entity != null)
                {
                    OnSignOnMeetingOverdueCountChanging(ref value);
                    if(!object.Equals(this.Entity.SignOnMeetingOverdueCount, value))
                    {
                        this.Entity.SignOnMeetingOverdueCount = value;
                        AddConditionalIsDirty();
                        OnSignOnMeetingOverdueCountChanged();
                    }
                    RaisePropertyChanged(() => SignOnMeetingOverdueCount);
                }
            }
        }
        /// <summary>
        /// Same pattern for SignOnMeetingDueCount; negative values are not rejected here, only a
        /// Changing hook could alter them.
        /// </summary>
        public int SignOnMeetingDueCount
        {
            get
            {
                return this.Entity != null ? this.Entity.SignOnMeetingDueCount : 0;
            }
            set
            {
                if(this.Entity != null)
                {
                    OnSignOnMeetingDueCountChanging(ref value);
                    if(!object.Equals(this.Entity.SignOnMeetingDueCount, value))
                    {
                        this.Entity.SignOnMeetingDueCount = value;
                        AddConditionalIsDirty();
                        OnSignOnMeetingDueCountChanged();
                    }
                    RaisePropertyChanged(() => SignOnMeetingDueCount);
                }
            }
        }
        /// <summary>
        /// AppraisalDueDateCount and AppraisalOverdueDateCount are separate stored counts; no
        /// setter here derives one from another or from the review and meeting counts.
        /// </summary>
        public int AppraisalDueDateCount
        {
            get
            {
                return this.Entity != null ? this.Entity.AppraisalDueDateCount : 0;
            }
            set
            {
                if(this.Entity != null)
                {
                    OnAppraisalDueDateCountChanging(ref value);
                    if(!object.Equals(this.Entity.AppraisalDueDateCount, value))
                    {
                        this.Entity.AppraisalDueDateCount = value;
                        AddConditionalIsDirty();
                        OnAppraisalDueDateCountChanged();
                    }
                    RaisePropertyChanged(() => AppraisalDueDateCount);
                }
            }
        }
        /// <summary>
        /// Last count property, following the same steps; notification uses an expression lambda so
        /// the name stays correct if the property is renamed.
        /// </summary>
        public int AppraisalOverdueDateCount
        {
            get
            {
                return this.Entity != null ? this.Entity.AppraisalOverdueDateCount : 0;
            }
            set
            {
                if(this.Entity != null)
                {
                    OnAppraisalOverdueDateCountChanging(ref value);
                    if(!object.Equals(this.Entity.AppraisalOverdueDateCount, value))
                    {
                        this.Entity.AppraisalOverdueDateCount = value;
                        AddConditionalIsDirty();
                        OnAppraisalOverdueDateCountChanged();
                    }
                    RaisePropertyChanged(() => AppraisalOverdueDateCount);
                }
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// partial constructor for PerformanceAppraisalOverviewDetailViewModel.
        /// This type extends BaseEntityWrapper<PerformanceAppraisalOverviewDetail> . 
        /// </summary>
        public PerformanceAppraisalOverviewDetailViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new PerformanceAppraisalOverviewDetail(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so any partial setup is complete before
            // initialisation.
            OnCreated();
            // Unlike the other dashboard view models, this one builds no tiles and exposes no
            // click handler.
            OnInitialised();
        }

        #endregion
        /// <summary>
        /// Partial hook pairs for each property: a hook with no implementing declaration is legal
        /// and its call has no effect, so the setters work unchanged until one is supplied.
        /// </summary>
        partial void OnAppraisalCompletedCountChanging(ref int value);
        partial void OnAppraisalCompletedCountChanged();
        partial void OnMidTermReviewOverdueCountChanging(ref int value);
        partial void OnMidTermReviewOverdueCountChanged();
        partial void OnMidTermReviewDueCountChanging(ref int value);
        partial void OnMidTermReviewDueCountChanged();
        partial void OnSignOnMeetingOverdueCountChanging(ref int value);
        partial void OnSignOnMeetingOverdueCountChanged();
        partial void OnSignOnMeetingDueCountChanging(ref int value);
        partial void OnSignOnMeetingDueCountChanged();
        partial void OnAppraisalDueDateCountChanging(ref int value);
        partial void OnAppraisalDueDateCountChanged();
        /// <summary>
        /// Each Changing hook receives the value by ref, so whatever it assigns is the value
        /// compared and stored by the setter.
        /// </summary>
        partial void OnAppraisalOverdueDateCountChanging(ref int value);
        partial void OnAppraisalOverdueDateCountChanged();
    }
}
