/*
 * Reassigns the performing authority of the job identified by PpwId on vessel VesId, sending the
 * new authority's crew ids and rank id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class ChangePerformingAuthorityRequest
    {
        [DataMember]
        public string PerformingAuthorityCrwId { get; set; }
        [DataMember]
        public string PerformingAuthorityCrwIdTp { get; set; }
        [DataMember]
        public string PerformingAuthorityRnkId { get; set; }
        [DataMember]
        public string PpwId { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
