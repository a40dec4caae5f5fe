/*
 * Describes a responsibility type by VrtId, description and DepId, with update fields and several
 * nullable bool flags plus VrtSequence that stay null when unset; it fills
 * AvailableResponsibilities in the contract details response.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class VesselResponsibilityTypeEntityDetails
    {
        [DataMember]
        public string VrtDesc { get; set; }
        [DataMember]
        public bool? VrtDeleted { get; set; }
        [DataMember]
        public bool? VrtIncludeInPlanningApproval { get; set; }
        [DataMember]
        public bool? VrtIncludeInVlink { get; set; }
        [DataMember]
        public bool? VrtIncludeinVlinkvcg { get; set; }
        [DataMember]
        public bool? VrtKeyContact { get; set; }
        [DataMember]
        public int? VrtSequence { get; set; }
        /// <summary>
        /// Non-nullable, so an omitted VrtUpdatedOn deserializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime VrtUpdatedOn { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string VrtId { get; set; }
        [DataMember]
        public string VrtUpdateBy { get; set; }
    }
}
