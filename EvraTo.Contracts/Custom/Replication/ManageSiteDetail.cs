/*
 * Carries a site's management settings. These cover vessel identity and names, email, accounting
 * company, management and purchasing start dates, technical office, management type, connectivity,
 * transport type and profile, and activation and deactivation audit fields.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class ManageSiteDetail
    {
        [DataMember]
        public string SiteEmailAddress { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public DateTime? ManagementStartDate { get; set; }
        [DataMember]
        public DateTime? PurchasingStartDate { get; set; }
        [DataMember]
        public string ShortName { get; set; }
        [DataMember]
        public int SiteId { get; set; }
        [DataMember]
        public string TechnicalOffice { get; set; }
        [DataMember]
        public string VesselManagementType { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// ConnectivityLimit, TransportTypeId and VesselProfileId are plain ints, so an omitted
        /// value reads as 0 rather than as missing.
        /// </summary>
        [DataMember]
        public int ConnectivityLimit { get; set; }
        /// <summary>
        /// Defaults to false when omitted.
        /// </summary>
        [DataMember]
        public bool IsShortNameAvailableInGlobalSite { get; set; }
        /// <summary>
        /// IsSiteActive is bool? here but a plain bool in ControlRoomDetail, so copying between the
        /// two needs a rule for null.
        /// </summary>
        [DataMember]
        public bool? IsSiteActive { get; set; }
        [DataMember]
        public int TransportTypeId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public int VesselProfileId { get; set; }
        [DataMember]
        public string ConnectivityName { get; set; }
        [DataMember]
        public string TransportType { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string ActivatedBy { get; set; }
        [DataMember]
        public DateTime? ActivatedOn { get; set; }
        [DataMember]
        public string DeActivatedBy { get; set; }
        [DataMember]
        public DateTime? DeactivatedOn { get; set; }
    }
}
