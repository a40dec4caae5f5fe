/*
 * Links a vessel in a user's fleet to its management record and accounting company. It also gives
 * the ids and names of the vessel's purchasing and technical offices, all sent as strings through
 * the data contract serializer.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class VesselManagementDetailForUserFleet
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string FleetVesselId { get; set; }
        [DataMember]
        public string PurchasingOfficeId { get; set; }
        [DataMember]
        public string PurchasingOfficeName { get; set; }
        [DataMember]
        public string TechnicalOfficeId { get; set; }
        [DataMember]
        public string TechnicalOfficeName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselManagementId { get; set; }
    }
}
