/*
 * Header fields for a drill or campaign: identifiers, title, numeric reference, group, category,
 * subcategory and campaign reference.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DrillCampaign
{
    [DataContract]
    public class DrillCampaignHeaderDetail
    {
        [DataMember]
        public string DcdId { get; set; }
        [DataMember]
        public string VdcId { get; set; }
        [DataMember]
        public string Title { get; set; }
        /// <summary>
        /// The numeric reference is nullable, while the campaign reference is a separate string.
        /// </summary>
        [DataMember]
        public int? ReferenceNumber { get; set; }
        [DataMember]
        public string Group { get; set; }
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public string SubCategory { get; set; }
        [DataMember]
        public string CampaignReferenceNumber { get; set; }
    }
}
