/*
 * Describes one tank record by TbgId and VesId, with optional decimal volume, SG and weight,
 * remarks, and a nullable TbgIsIoppTank flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class VesselTankBilgeDetails
    {
        [DataMember]
        public decimal? TbgVolume { get; set; }
        [DataMember]
        public decimal? TbgSg { get; set; }
        [DataMember]
        public string TbgCompart { get; set; }
        [DataMember]
        public decimal? TbgWeight { get; set; }
        [DataMember]
        public string VesId { get; set; }
        /// <summary>
        /// Unlike TbgIsIoppTank, TbgDeleted cannot be null and is false when the sender leaves it
        /// out.
        /// </summary>
        [DataMember]
        public bool TbgDeleted { get; set; }
        [DataMember]
        public string TbgId { get; set; }
        [DataMember]
        public bool? TbgIsIoppTank { get; set; }
        [DataMember]
        public string TbgRemarks { get; set; }
    }
}
