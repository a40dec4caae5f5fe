using EvraTo.Contracts.Custom.Reports;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Binding wrapper for one row of the onboard missing checklist details.
    /// </summary>
    public class OnBoardMissingChecklistDetailViewModel : BaseEntityWrapper<OnBoardMissingChecklistDetail>
    {
        public OnBoardMissingChecklistDetailViewModel(OnBoardMissingChecklistDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
