/*
 * Describes one tank record by TslId and VesId, with optional decimal volume, SG and weight,
 * remarks, and a nullable TslIsIoppTank flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class VesselTankSludgeOilDetails
    {
        [DataMember]
        public decimal? TslVolume { get; set; }
        [DataMember]
        public decimal? TslSg { get; set; }
        [DataMember]
        public string TslCompart { get; set; }
        [DataMember]
        public decimal? TslWeight { get; set; }
        [DataMember]
        public string VesId { get; set; }
        /// <summary>
        /// Unlike TslIsIoppTank, TslDeleted cannot be null and is false when omitted.
        /// </summary>
        [DataMember]
        public bool TslDeleted { get; set; }
        [DataMember]
        public string TslId { get; set; }
        [DataMember]
        public bool? TslIsIoppTank { get; set; }
        [DataMember]
        public string TslRemarks { get; set; }
    }
}
