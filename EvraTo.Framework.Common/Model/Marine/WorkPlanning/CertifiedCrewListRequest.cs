/*
 * Requests the certified crew list for one MlaId on one vessel; results come back as
 * CertifiedCrewListResponse items.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class CertifiedCrewListRequest
    {
        [DataMember]
        public string MlaId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
