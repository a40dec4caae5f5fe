/*
 * Serializable approver or stakeholder row with string identifiers, a reference id, a text value,
 * comments, role, office, name and a deletion flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.OfficeManagementOfChange
{
    [DataContract]
    public class OfficeMOCApproverStakeholderDetail
    {
        [DataMember]
        public string MsaId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string MoaId { get; set; }
        [DataMember]
        public string SsmId { get; set; }
        [DataMember]
        public string ReferenceId { get; set; }
        [DataMember]
        public string TextValue { get; set; }
        /// <summary>
        /// Defaults to false, so a payload that omits this member yields a row that is not marked
        /// deleted.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string Role { get; set; }
        [DataMember]
        public string Office { get; set; }
        [DataMember]
        public string Name { get; set; }
    }
}
