/*
 * Serializable record for one inspection type: string ids and labels plus five plain boolean
 * flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionTypeDetail
    {
        [DataMember]
        public string InspectionHeaderType { get; set; }
        [DataMember]
        public string InspectionTypeId { get; set; }
        /// <summary>
        /// The boolean flags are not nullable, so a flag missing from the payload is left at false
        /// and cannot be told apart from an explicit false.
        /// </summary>
        [DataMember]
        public bool IsChapterReferenceRequired { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string IalIdInspectionRequiredDateType { get; set; }
        [DataMember]
        public string InspectionType { get; set; }
        [DataMember]
        public bool VrpRequiredVettingCategory { get; set; }
        [DataMember]
        public bool IsInternal { get; set; }
        [DataMember]
        public bool IsAuditType { get; set; }
        [DataMember]
        public bool IsCompanyReplyRequired { get; set; }
    }
}
