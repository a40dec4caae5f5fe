/*
 * Describes one bunker entry tied to a vessel by VesId, with optional decimal capacity, SG and
 * weight that are null when not supplied.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class VesselBunkerDetails
    {
        [DataMember]
        public decimal? BntCapacity { get; set; }
        [DataMember]
        public decimal? BntSg { get; set; }
        [DataMember]
        public string BntName { get; set; }
        [DataMember]
        public decimal? BntWeight { get; set; }
        [DataMember]
        public string VesId { get; set; }
        /// <summary>
        /// BntDeleted is a plain bool, so an omitted value deserializes as false.
        /// </summary>
        [DataMember]
        public bool BntDeleted { get; set; }
        [DataMember]
        public string BntId { get; set; }
        [DataMember]
        public string BntType { get; set; }
        [DataMember]
        public string VctId { get; set; }
        /// <summary>
        /// These three VlkId strings sit beside BntType and VctId with no link between them
        /// enforced here.
        /// </summary>
        [DataMember]
        public string VlkIdBunkerSubType { get; set; }
        [DataMember]
        public string VlkIdBunkerType { get; set; }
        [DataMember]
        public string VlkIdFreshWaterType { get; set; }
    }
}
