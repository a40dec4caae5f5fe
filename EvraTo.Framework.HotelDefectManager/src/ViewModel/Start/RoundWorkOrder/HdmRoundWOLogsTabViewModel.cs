/*
 * A tab view model titled LOGS that only keeps the work history id it is given; its constructor
 * passes false where the summary tab passes true.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.RoundWorkOrder
{
    public class HdmRoundWOLogsTabViewModel : TabItemViewModel
    {
        string _workHistoryId;

        public HdmRoundWOLogsTabViewModel(string workHistoryId, INavigationContext navigationContext) : base(navigationContext, "LOGS", false)
        {
            _workHistoryId = workHistoryId;
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
