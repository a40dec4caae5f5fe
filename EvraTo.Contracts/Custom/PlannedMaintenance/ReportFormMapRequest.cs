/*
 * Request mapping a list of ReportFormDetail entries to one PgrId on a vessel; the list is null,
 * not empty, when not sent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ReportFormMapRequest
    {
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public List<ReportFormDetail> ReportForm { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
