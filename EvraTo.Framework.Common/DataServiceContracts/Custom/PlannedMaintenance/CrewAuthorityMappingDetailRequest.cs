/*
 * Request contract naming an MlaId and a vessel for crew authority mapping details.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class CrewAuthorityMappingDetailRequest
    {
        [DataMember]
        public string MlaId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
