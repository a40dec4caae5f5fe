/*
 * Carries a lightweight view of one action taken on a finding. It links DacId, FindingId,
 * InspectionId and VesselId with the reporter, the action text, a deletion flag and update audit
 * fields.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class FindingActionLite
    {
        /// <summary>
        /// IsClear is a byte rather than a bool, so it can carry any value from 0 to 255 and is not
        /// limited to two states.
        /// </summary>
        [DataMember]
        public byte IsClear { get; set; }
        [DataMember]
        public string DacId { get; set; }
        [DataMember]
        public string FindingId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public DateTime? ActionDate { get; set; }
        [DataMember]
        public string ReportedByUserId { get; set; }
        [DataMember]
        public string ReportedBy { get; set; }
        [DataMember]
        public string ActionDescription { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
    }
}
