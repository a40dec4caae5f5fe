/*
 * Holds one attribute value with its description, comments, attachment count and status, keyed by
 * MoaId, MsaId, SsmId, ReferenceId and VesselId. ManagementOfChangeDetail carries these as its
 * AttributeDetail list.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ManagementOfChange
{
    [DataContract]
    public class MOCAttributeDetail
    {
        [DataMember]
        public string TextValue { get; set; }
        [DataMember]
        public int AttachmentCount { get; set; }
        [DataMember]
        public string AttributeDescription { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string MoaId { get; set; }
        /// <summary>
        /// Spelled MoaStatusId here but MoaIdStatus in MOCApproverStakeholderDetail; because
        /// DataMember sets no Name, each serializes under its own property name.
        /// </summary>
        [DataMember]
        public string MoaStatusId { get; set; }
        [DataMember]
        public string MsaId { get; set; }
        [DataMember]
        public string ReferenceId { get; set; }
        [DataMember]
        public string SsmId { get; set; }
        [DataMember]
        public string StatusName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
