using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditJobs
{
    /// <summary>
    /// Report forms tab of the add/edit job page.
    /// </summary>
    public class HdmReportFormsTabViewModel : TabItemViewModel
    {
        public HdmReportFormsTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "REPORT FORMS", true, false)
        {
        }
    }
}
