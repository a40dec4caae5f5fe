/*
 * Exposes the two fields of an MOCrewPoolPlanSummary entity as bindable properties: each getter
 * reads through to Entity, and each setter writes to it, calls AddConditionalIsDirty only on a
 * real change and then raises PropertyChanged.
 */
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class MOCrewPoolPlanSummaryViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Crew.MOCrewPoolPlanSummary>
    {
        public int CrewPoolCount
        {
            get
            {
                // With no entity the getter yields 0, so a binding cannot tell a missing entity
                // from a zero count.
                if (Entity != null) return Entity.CrewPoolCount;
                return default(int);
            }
            set
            {
                if (Entity != null)
                {
                    // Setting 5 over 5 skips the write and the dirty call, but the change
                    // notification below is still raised.
                    if (!object.Equals(Entity.CrewPoolCount, value))
                    {
                        Entity.CrewPoolCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPoolCount);
                }
            }
        }

        public string CrewPoolDescription
        {
            get
            {
                if (Entity != null) return Entity.CrewPoolDescription;
                return default(string);
            }
            set
            {
                // A null entity makes this setter a no-op with no notification, so the assigned
                // text is simply lost.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPoolDescription, value))
                    {
                        Entity.CrewPoolDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPoolDescription);
                }
            }
        }

        public MOCrewPoolPlanSummaryViewModel(EvraTo.Contracts.Custom.Crew.MOCrewPoolPlanSummary entity, INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
