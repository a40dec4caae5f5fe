/*
 * Two serializable data contracts for berth data: BerthAttributeDetail ties one attribute group
 * and type to a berth with a boolean value, and VesselBerthAccessDetails records a company's flags
 * on a berth. Only members marked DataMember are serialized, and although both classes carry a
 * BerthId, nothing in these classes links them.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class BerthAttributeDetail
    {
        [DataMember]
        public string AttributeGroupId { get; set; }

        [DataMember]
        public string AttributeGroupDescription { get; set; }

        [DataMember]
        public string AttributeTypeId { get; set; }

        [DataMember]
        public string AttributeTypeDescription { get; set; }

        [DataMember]
        public string CbaId { get; set; }

        [DataMember]
        public string BerthId { get; set; }

        /// <summary>
        /// A plain bool, so a member absent from incoming data stays false rather than unknown.
        /// </summary>
        [DataMember]
        public bool BerthAttributeValue { get; set; }
    }
    [DataContract]
    public class VesselBerthAccessDetails
    {

        [DataMember]
        public string VesselBerthAccessDetailsId { get; set; }

        [DataMember]
        public string BerthId { get; set; }

        [DataMember]
        public string CompanyId { get; set; }

        [DataMember]
        public string CompanyName { get; set; }

        [DataMember]
        public bool IsClient { get; set; }

        [DataMember]
        public bool IsTPA { get; set; }

        [DataMember]
        public bool AllowCrewChange { get; set; }

        [DataMember]
        public bool AllowCrewPlan { get; set; }

        [DataMember]
        public bool AllowApproveRejectCrew { get; set; }

        /// <summary>
        /// IsCancelled is stored independently of the Allow flags; nothing here clears them when it
        /// is set.
        /// </summary>
        [DataMember]
        public bool IsCancelled { get; set; }

        [DataMember]
        public string BerthTypeId { get; set; }

        [DataMember]
        public string BerthTypeShortCode { get; set; }

        [DataMember]
        public string BerthTypeDescription { get; set; }
 
    }
}
