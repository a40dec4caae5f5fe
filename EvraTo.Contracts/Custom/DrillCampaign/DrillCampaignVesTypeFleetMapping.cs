/*
 * A flat row pairing string ids with their names for groups, types, fleets, companies and vessels.
 * It is serialized as a data contract, with each property named exactly as written.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DrillCampaign
{
    [DataContract]
    public class DrillCampaignVesTypeFleetMapping
    {
        [DataMember]
        public string DvfId { get; set; }
        [DataMember]
        public string VgtId { get; set; }
        [DataMember]
        public string VgtName { get; set; }
        /// <summary>
        /// A plain bool that is false when the member is missing from the message. The same holds
        /// for IsDeleted.
        /// </summary>
        [DataMember]
        public bool IsPartialMapped { get; set; }
        [DataMember]
        public string VtyId { get; set; }
        [DataMember]
        public string VtyName { get; set; }
        [DataMember]
        public string FltId { get; set; }
        [DataMember]
        public string FltName { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string VesName { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// A plain int, so a missing count reads as 0 rather than null.
        /// </summary>
        [DataMember]
        public int VesselGroupChildCount { get; set; }
    }
}
