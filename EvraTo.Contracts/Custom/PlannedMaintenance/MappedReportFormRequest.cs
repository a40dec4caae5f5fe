/*
 * Filter for report forms mapped on a vessel, by form name, PgrId and top system area id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class MappedReportFormRequest
    {
        [DataMember]
        public string FormName { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string TopSystemAreaId { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
