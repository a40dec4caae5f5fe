/*
 * Exposes a planned-maintenance comparison request as three bindable string properties that read
 * and write through to the wrapped entity. Each setter copies a changed value into the entity,
 * asks the base wrapper to mark the view model dirty, and raises a change notice. The constructors
 * either wrap a supplied request or build an empty one.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class WorkOrderHistoryForCompareRequestViewModel: BaseEntityWrapper<WorkOrderHistoryForCompareRequest>
    {
        public string PwoId
        {
            // With no entity the getter yields null and the setter does nothing at all, not even
            // raising a notice.
            get { return Entity != null ? Entity.PwoId : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    // The static Equals compares strings by value and tolerates nulls, so
                    // assigning "A" over "A" leaves the dirty state untouched.
                    if (!Equals(Entity.PwoId, value))
                    {
                        Entity.PwoId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value did not change, so bindings refresh on every
                    // assignment while an entity exists.
                    RaisePropertyChanged(() => PwoId);
                }
            }
        }

        public string CjpId
        {
            get { return Entity != null ? Entity.CjpId : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CjpId, value))
                    {
                        Entity.CjpId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CjpId);
                }
            }
        }

        public string PwhId
        {
            get { return Entity != null ? Entity.PwhId : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PwhId, value))
                    {
                        Entity.PwhId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PwhId);
                }
            }
        }

        /// <summary>
        /// Chains to the overload below with isStartMarkingDirty set to true.
        /// </summary>
        public WorkOrderHistoryForCompareRequestViewModel(WorkOrderHistoryForCompareRequest entity, INavigationContext context) : this(entity, context, true) { }

        public WorkOrderHistoryForCompareRequestViewModel(WorkOrderHistoryForCompareRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {

        }

        public WorkOrderHistoryForCompareRequestViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Wraps a newly created empty request and passes true as the third base argument, where
        /// the entity-taking overload passes false.
        /// </summary>
        public WorkOrderHistoryForCompareRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new WorkOrderHistoryForCompareRequest(), context, true, isStartMarkingDirty)
        {
        }

        public WorkOrderHistoryForCompareRequestViewModel()
        {
        }
    }
}
