using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Row wrapper over a DuplicateSpareDetailResponse in the duplicate spares popup.
    /// </summary>
    public class DuplicateSpareDetailResponseViewModel : BaseEntityWrapper<DuplicateSpareDetailResponse>
    {
        public DuplicateSpareDetailResponseViewModel(DuplicateSpareDetailResponse entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }
    }
}
