/*
 * Asks for one crew member's multiservice payroll detail by PPCID, PayID and CrewID; isForSummary
 * keeps its lower-case name on the wire, and both flags default to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollMultiserviceCrewDetailRequest
    {
        [DataMember]
        public string PPCID { get; set; }
        [DataMember]
        public string PayID { get; set; }
        [DataMember]
        public bool isForSummary { get; set; }
        [DataMember]
        public string CrewID { get; set; }
        [DataMember]
        public bool IsDirectEmploymentClient { get; set; }
    }
}
