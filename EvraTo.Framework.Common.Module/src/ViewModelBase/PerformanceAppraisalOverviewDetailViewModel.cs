/*
 * Exposes the appraisal overview counts from a wrapped PerformanceAppraisalOverviewDetail as
 * bindable integer properties. The counts cover completed appraisals and the due and overdue
 * figures for sign-on meetings, mid-term reviews and appraisals. Getters read through to Entity
 * and return 0 when no entity is present, so an unloaded overview shows zero counts instead of
 * failing. Setters ignore assignments until an entity exists, call AddConditionalIsDirty only when
 * a count changes, and raise a property change notification on every assignment to an existing
 * entity. The seven counts are stored separately, and nothing here derives one from another or
 * checks that any is non-negative.
 */
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PerformanceAppraisalOverviewDetailViewModel  : BaseEntityWrapper<PerformanceAppraisalOverviewDetail>
    {
        #region Constructor
        #endregion
        
        public int AppraisalCompletedCount
        {
            // Zero is also a real count, so a bound view cannot tell a missing entity from nothing
            // completed.
            get => Entity?.AppraisalCompletedCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed and compared by value, so setting 5 over 5 skips dirty
                    // marking while 5 to 6 marks the entity dirty.
                    if(!Equals(Entity.AppraisalCompletedCount, value))
                    {
                        Entity.AppraisalCompletedCount = value;
                        AddConditionalIsDirty();
                    }
                    // Because this is outside the check, a repeated value still notifies
                    // listeners.
                    RaisePropertyChanged(()=> AppraisalCompletedCount);
                }
            }
        }
        
        public int MidTermReviewOverdueCount
        {
            get => Entity?.MidTermReviewOverdueCount ?? 0;
            set
            {
                // Without an entity the count is discarded and no notification is raised.
                if (Entity != null)
                {
                    if(!Equals(Entity.MidTermReviewOverdueCount, value))
                    {
                        Entity.MidTermReviewOverdueCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> MidTermReviewOverdueCount);
                }
            }
        }
        
        public int MidTermReviewDueCount
        {
            get => Entity?.MidTermReviewDueCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.MidTermReviewDueCount, value))
                    {
                        Entity.MidTermReviewDueCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> MidTermReviewDueCount);
                }
            }
        }
        
        public int SignOnMeetingOverdueCount
        {
            get => Entity?.SignOnMeetingOverdueCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.SignOnMeetingOverdueCount, value))
                    {
                        Entity.SignOnMeetingOverdueCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> SignOnMeetingOverdueCount);
                }
            }
        }
        
        public int SignOnMeetingDueCount
        {
            get => Entity?.SignOnMeetingDueCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.SignOnMeetingDueCount, value))
                    {
                        Entity.SignOnMeetingDueCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> SignOnMeetingDueCount);
                }
            }
        }
        
        public int AppraisalDueDateCount
        {
            get => Entity?.AppraisalDueDateCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    // The due count and the overdue count below are independent fields, and
                    // setting one never adjusts the other.
                    if(!Equals(Entity.AppraisalDueDateCount, value))
                    {
                        Entity.AppraisalDueDateCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> AppraisalDueDateCount);
                }
            }
        }
        
        public int AppraisalOverdueDateCount
        {
            get => Entity?.AppraisalOverdueDateCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.AppraisalOverdueDateCount, value))
                    {
                        Entity.AppraisalOverdueDateCount = value;
                        AddConditionalIsDirty();
                    }
                    // The notification follows the write so that listeners reading the property
                    // see the new count.
                    RaisePropertyChanged(()=> AppraisalOverdueDateCount);
                }
            }
        }

        #region Overrides

        #endregion
    }
}
