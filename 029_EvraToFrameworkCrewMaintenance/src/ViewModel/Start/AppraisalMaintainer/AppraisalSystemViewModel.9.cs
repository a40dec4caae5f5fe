using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AppraisalMaintainer
{
    public partial class AppraisalSystemViewModel : BaseNavigationViewModel
    {
    }
}
