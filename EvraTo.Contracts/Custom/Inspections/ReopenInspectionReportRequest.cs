/*
 * Request to reopen an inspection report, carrying a target status id, a comment and the
 * inspection and vessel ids as plain strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class ReopenInspectionReportRequest
    {
        [DataMember]
        public string IalIdReportStatus { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string ReopenComment { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
