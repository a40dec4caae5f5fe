/*
 * Flat view of a user responsible for a vessel: contact fields, responsibility name and value,
 * role, a validity range and the management record id.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDetails
{
    [DataContract]
    public class VesselResponsibilityUserDetail
    {
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public string Mobile { get; set; }
        /// <summary>
        /// The wire names use this exact spelling, since DataMember defaults to the property name.
        /// </summary>
        [DataMember]
        public string ResponsiblityName { get; set; }
        [DataMember]
        public string ResponsiblityValue { get; set; }
        [DataMember]
        public string RoleIdentifier { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string UserPrimaryRoleName { get; set; }
        [DataMember]
        public DateTime? ValidFromDate { get; set; }
        [DataMember]
        public DateTime? ValidToDate { get; set; }
        [DataMember]
        public string VesselManagementId { get; set; }
    }
}
