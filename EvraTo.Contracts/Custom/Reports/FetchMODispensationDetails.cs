using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Reports
{
    [DataContract]
    public class FetchMODispensationDetails
    {
        [DataMember]
        public string CrewPoolId { get; set; }
        [DataMember]
        public string DetailType { get; set; }
        [DataMember]
        public bool IsForMobilisationDashboard { get; set; }
    }
}
