/*
 * Wraps a new, empty WorkPlanningTrackerDetailResponse for the view layer. The constructor gives
 * it to the base wrapper, then runs OnCreated and OnInitialised in that order.
 */
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    public partial class WorkPlanningTrackerDetailResponseViewModel : BaseEntityWrapper<WorkPlanningTrackerDetailResponse>
    {
        public WorkPlanningTrackerDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
         : base(new WorkPlanningTrackerDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
    }
}
