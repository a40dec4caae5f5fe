/*
 * Describes one lube oil tank record by TloId and VesId, with optional decimal capacity, SG and
 * weight, a GrdId, a service text and a VlkIdLubOiltype string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class VesselTankLubeOilDetails
    {
        [DataMember]
        public decimal? TloCapacity { get; set; }
        [DataMember]
        public decimal? TloSg { get; set; }
        [DataMember]
        public string TloName { get; set; }
        [DataMember]
        public decimal? TloWeight { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string GrdId { get; set; }
        /// <summary>
        /// TloDeleted is non-nullable and deserializes as false when the sender leaves it out.
        /// </summary>
        [DataMember]
        public bool TloDeleted { get; set; }
        [DataMember]
        public string TloId { get; set; }
        [DataMember]
        public string TloService { get; set; }
        [DataMember]
        public string VctId { get; set; }
        [DataMember]
        public string VlkIdLubOiltype { get; set; }
    }
}
