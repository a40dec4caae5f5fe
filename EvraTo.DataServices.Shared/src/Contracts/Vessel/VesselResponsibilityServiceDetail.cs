/*
 * Data contract for one named responsibility on a vessel management entry. It names the
 * responsible user with location and contact details and an optional validity window.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class VesselResponsibilityServiceDetail
    {
        [DataMember]
        public string VesselManagementId { get; set; }
        [DataMember]
        public string ResponsiblityName { get; set; }
        [DataMember]
        public string ResponsiblityValue { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string Mobile { get; set; }
        [DataMember]
        public DateTime? ValidFromDate { get; set; }
        [DataMember]
        public DateTime? ValidToDate { get; set; }
        /// <summary>
        /// A single string; any list format inside it is not defined here.
        /// </summary>
        [DataMember]
        public string MappedEmailFeatures { get; set; }
    }
}
