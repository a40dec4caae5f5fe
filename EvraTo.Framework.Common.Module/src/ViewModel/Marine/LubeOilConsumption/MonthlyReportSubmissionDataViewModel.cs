/*
 * Presents a monthly report submission record to a view by wrapping its entity in six pass-through
 * properties: the last sample landed date, the last analysis report onboard date, the submitting
 * user's id, name and role, and the submission time. Each getter reads straight from the wrapped
 * entity and yields null when there is none. Each setter writes only into an existing entity. It
 * adds a dirty mark only when the value actually changes, and then raises change notification for
 * that property.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.GeneralMessages.DesktopAlert;
using EvraTo.Framework.Resource.GeneralMessages.Information;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption
{
    public class MonthlyReportSubmissionDataViewModel : BaseEntityWrapper<MonthlyReportSubmissionData>
    {

        public DateTime? LastSampleLandedDate
        {
            get
            {
                // The null-conditional read makes every property return null while no entity is
                // wrapped, so bindings show blank rather than failing.
                return Entity?.LastSampleLandedDate;
            }
            set
            {
                // Without an entity the assignment is dropped silently and no change notification
                // is raised.
                if (Entity != null)
                {
                    // Static object.Equals compares nullable dates and strings by value and treats
                    // two nulls as equal, so assigning null over null, or the same date again,
                    // stores nothing and adds no dirty mark.
                    if (!Equals(Entity.LastSampleLandedDate, value))
                    {
                        Entity.LastSampleLandedDate = value;
                        AddConditionalIsDirty();
                    }

                    // Notification is raised even when the value was equal and not stored, so
                    // bound controls refresh on every assignment to an instance that has an
                    // entity.
                    RaisePropertyChanged(() => LastSampleLandedDate);
                }
            }
        }
        public DateTime? LastAnalysisReportOnboardDate
        {
            get
            {
                return Entity?.LastAnalysisReportOnboardDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastAnalysisReportOnboardDate, value))
                    {
                        Entity.LastAnalysisReportOnboardDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastAnalysisReportOnboardDate);
                }
            }
        }
        public String SubmittedByUserId
        {
            get
            {
                return Entity?.SubmittedByUserId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SubmittedByUserId, value))
                    {
                        Entity.SubmittedByUserId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SubmittedByUserId);
                }
            }
        }
        public String SubmittedByUserName
        {
            get
            {
                return Entity?.SubmittedByUserName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SubmittedByUserName, value))
                    {
                        Entity.SubmittedByUserName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SubmittedByUserName);
                }
            }
        }
        public String SubmittedByUserRole
        {
            get
            {
                return Entity?.SubmittedByUserRole;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SubmittedByUserRole, value))
                    {
                        Entity.SubmittedByUserRole = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SubmittedByUserRole);
                }
            }
        }
        public DateTime? SubmittedOn
        {
            get
            {
                return Entity?.SubmittedOn;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SubmittedOn, value))
                    {
                        Entity.SubmittedOn = value;
                        // This follows the same order as the other setters: the entity holds the
                        // new submission time before the dirty mark is added.
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SubmittedOn);
                }
            }
        }
    }
}
