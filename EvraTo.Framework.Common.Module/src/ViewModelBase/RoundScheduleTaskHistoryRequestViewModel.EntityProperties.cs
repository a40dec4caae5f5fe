/*
 * Adds VesselId and JobId as pass-through properties on the request wrapper, along with the
 * constructors that build it. A wrapper can hold either a supplied request or a new empty one.
 * Each constructor chain ends in the base wrapper, which gets the entity, the navigation context,
 * a new-entity flag, the dirty-marking flag and true as its last argument.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Request for one job's round-schedule history on a vessel between FromDate and ToDate. It
    /// follows the same pass-through, dirty and notification rules as
    /// ResponsibleRankDetailViewModel.
    /// </summary>
    public partial class RoundScheduleTaskHistoryRequestViewModel : BaseEntityWrapper<RoundScheduleTaskHistoryRequest>
    {
        public string VesselId
        {
            // The explicit null check gives the same result as ?.: null when no request is
            // wrapped.
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {

                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }

            }
        }
        public string JobId
        {
            get { return Entity != null ? Entity.JobId : null; }
            set
            {
                if (Entity != null)
                {
                    // Strings compare by value, so setting "J1" over "J1" skips the dirty mark but
                    // still notifies, while null over an empty string counts as a change.
                    if (!object.Equals(Entity.JobId, value))
                    {

                        Entity.JobId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobId);
                }

            }
        }
        /// <summary>
        /// The two-argument overloads default isStartMarkingDirty to true.
        /// </summary>
        public RoundScheduleTaskHistoryRequestViewModel(RoundScheduleTaskHistoryRequest entity, INavigationContext context) : this(entity, context, true)
        {

        }

        public RoundScheduleTaskHistoryRequestViewModel(RoundScheduleTaskHistoryRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {

        }

        public RoundScheduleTaskHistoryRequestViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Builds its own empty request. The entity-taking overloads pass false in the third base
        /// position instead.
        /// </summary>
        public RoundScheduleTaskHistoryRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new RoundScheduleTaskHistoryRequest(), context, true, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// Leaves the request unset, so both properties read null and ignore writes.
        /// </summary>
        public RoundScheduleTaskHistoryRequestViewModel()
        {

        }
    }
}
