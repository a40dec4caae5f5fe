/*
 * Links a category and subcategory to a DcmId for a drill campaign tree, with an IsDeleted flag on
 * the link.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.RTMomt
{
    [DataContract]
    public class DrillCampaignTreeNodeMapping
    {
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string SubCategoryId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string DcmId { get; set; }
    }
}
