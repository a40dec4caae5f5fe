using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.DataViewModel
{
    [DataContract]
    public class PortRobDraftSummary
    {
        [DataMember]
        public string LatestRobEventName { get; set; }
    }
}
