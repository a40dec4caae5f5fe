/*
 * Describes one vessel assigned to a template: id, name, audit fields, whether it was
 * auto-assigned, its management office type and its crew count.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class ComplianceTemplateVesselDetails
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public bool IsAutoAssigned { get; set; }
        [DataMember]
        public string ManagementOfficeType { get; set; }
        /// <summary>
        /// Not nullable, so a count absent from the payload reads as 0, not unknown.
        /// </summary>
        [DataMember]
        public int NumberOfCrewOnBoard { get; set; }
    }
}
