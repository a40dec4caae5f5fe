/*
 * Carries one header row of string ids, descriptions and codes through the data-contract
 * serializer. The serializer writes only members marked DataMember and names each one by its
 * property name, so renaming a property changes the wire format.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DrillCampaign
{
    [DataContract]
    public class DrillCampaignMaintainerHeaderDetail
    {
        [DataMember]
        public string DcdId { get; set; }
        [DataMember]
        public string Title { get; set; }
        /// <summary>
        /// Nullable, so a missing reference number stays null instead of becoming 0.
        /// CampaignReferenceNumber is a separate string member and is not derived from this one.
        /// </summary>
        [DataMember]
        public int? ReferenceNumber { get; set; }
        [DataMember]
        public string CampaignReferenceNumber { get; set; }
        [DataMember]
        public string Group { get; set; }
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public string Subcategory { get; set; }
        [DataMember]
        public string Responsibility { get; set; }
        [DataMember]
        public int? IntervalValue { get; set; }
        [DataMember]
        public string IntervalTypeShortCode { get; set; }
        [DataMember]
        public string IntervalTypeDescription { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        /// <summary>
        /// A plain bool, so a message that omits it deserializes as false.
        /// </summary>
        [DataMember]
        public bool IsStanding { get; set; }
    }
}
