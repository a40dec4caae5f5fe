using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one standing work order of a job for the lists that show it.
    /// </summary>
    public partial class StandingWorkOrderViewModel : BaseEntityWrapper<StandingWorkOrder>
    {
        public StandingWorkOrderViewModel()
        {
        }

        public StandingWorkOrderViewModel(StandingWorkOrder entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public StandingWorkOrderViewModel(StandingWorkOrder entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
