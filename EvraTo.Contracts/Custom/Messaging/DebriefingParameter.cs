/*
 * Serializable parameter set with three identifier strings and a flag for navigation from the
 * mobilisation dashboard, which is false by default.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Messaging
{
    [DataContract]
    public class DebriefingParameter
    {
        [DataMember]
        public string CdbId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public bool IsNavigatedFromMobilisationDashboard { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
    }
}
