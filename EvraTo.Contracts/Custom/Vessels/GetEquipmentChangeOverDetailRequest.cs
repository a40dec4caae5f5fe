/*
 * Request naming one RenteviaDetailId and the VesselId it belongs to, used to fetch equipment
 * change-over detail.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessels
{
    [DataContract]
    public class GetEquipmentChangeOverDetailRequest
    {
        [DataMember]
        public string RenteviaDetailId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
