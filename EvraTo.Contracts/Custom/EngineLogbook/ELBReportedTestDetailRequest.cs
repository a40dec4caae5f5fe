/*
 * Carries a vessel id, a title and an ElbId as strings in one request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EngineLogbook
{
    [DataContract]
    public class ELBReportedTestDetailRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string ElbId { get; set; }
    }
}
