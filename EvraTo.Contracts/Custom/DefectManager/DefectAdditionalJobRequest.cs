/*
 * Filters for looking up jobs on a vessel by job name, job type, PgrId, PtrId and top system area.
 * IsFullTextSearch is a plain bool that defaults to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class DefectAdditionalJobRequest
    {
        [DataMember]
        public bool IsFullTextSearch { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string TopSystemAreaId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
