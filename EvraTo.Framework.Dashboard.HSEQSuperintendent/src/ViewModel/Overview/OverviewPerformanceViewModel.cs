/*
 * Performance tile model with a title and counts for off-hire, speed under-performance and fuel
 * under-performance. It has no parameterless constructor, so each instance needs a content key and
 * a filter index.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Overview
{
    class OverviewPerformanceViewModel : BaseOverviewViewModel
    {
        public OverviewPerformanceViewModel(string key, int filterIndex) : base(key, filterIndex)
        {

        }
        public string Title { get; set; }
        public int OffHireCount { get; set; }
        public int UnderPerformanceSpeedCount { get; set; }
        public int UnderPerformanceFuelCount { get; set; }
    }
}
