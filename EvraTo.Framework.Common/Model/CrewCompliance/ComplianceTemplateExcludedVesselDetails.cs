/*
 * Describes one vessel excluded from a compliance template: its id and name, a permanent-exclusion
 * flag, a remark, an optional end date and audit fields.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class ComplianceTemplateExcludedVesselDetails
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public bool PermanentExclude { get; set; }
        [DataMember]
        public string Remark { get; set; }
        /// <summary>
        /// Held apart from PermanentExclude; nothing here clears or sets it when the exclusion is
        /// permanent, so null is a normal value.
        /// </summary>
        [DataMember]
        public DateTime? TillDate { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
    }
}
