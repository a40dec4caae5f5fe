/*
 * Carries the ids and names for a crew relieving entry; its auto-properties raise no change
 * notifications of their own.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Crew
{
    public class CrewRelievingDetail:BaseViewModel
    {
        public string ServiceId { get; set; }
        public string CrewId { get; set; }
        public string Crewname { get; set; }
        public string TBAname { get; set; }
        public string DisplayName { get; set; }
    }
}
