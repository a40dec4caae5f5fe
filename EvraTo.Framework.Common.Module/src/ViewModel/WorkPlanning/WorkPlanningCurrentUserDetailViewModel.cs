/*
 * Adds two constructors to WorkPlanningCurrentUserDetailViewModel. The context-only one wraps a
 * new empty WorkPlanningCurrentUserDetail and runs OnCreated and then OnInitialised. The entity
 * one wraps a loaded entity and runs neither hook.
 */
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    public partial class WorkPlanningCurrentUserDetailViewModel
    {
        #region Constructor
        public WorkPlanningCurrentUserDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new WorkPlanningCurrentUserDetail(), context, true, isStartMarkingDirty, true)
        {    
            OnCreated();
            OnInitialised();

        }

        public WorkPlanningCurrentUserDetailViewModel(WorkPlanningCurrentUserDetail entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }
        #endregion
    }
}
