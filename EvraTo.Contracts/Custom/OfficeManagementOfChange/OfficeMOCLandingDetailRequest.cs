/*
 * Serializable request filter with a vessel id, an escalation status id and two flags that default
 * to false. The nullable IsTemporaryMOC stays null when that choice is not set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.OfficeManagementOfChange
{
    [DataContract]
    public class OfficeMOCLandingDetailRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string EscalationStatusId { get; set; }
        [DataMember]
        public bool IsExpiredPermitDetail { get; set; }
        [DataMember]
        public bool IsEscalation { get; set; }
        [DataMember]
        public bool? IsTemporaryMOC { get; set; }
    }
}
