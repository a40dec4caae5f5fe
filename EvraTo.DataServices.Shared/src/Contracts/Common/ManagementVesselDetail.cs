/*
 * Describes one vessel's management record for an accounting company. It holds the vessel and
 * management ids, the offices and vessel type, and start and end dates for management, purchasing
 * and accounts.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class ManagementVesselDetail
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string VesselManagementId { get; set; }
        /// <summary>
        /// All six dates are nullable, and nothing here checks that a start date comes before its
        /// end date.
        /// </summary>
        [DataMember]
        public DateTime? ManagementEndDate { get; set; }
        [DataMember]
        public DateTime? ManagementStartDate { get; set; }
        [DataMember]
        public DateTime? VesselManagementPurchasingDateEnd { get; set; }
        [DataMember]
        public string VesselManagementOfficeTypeDescription { get; set; }
        [DataMember]
        public string TechnicalOfficeId { get; set; }
        [DataMember]
        public DateTime? VesselManagementPurchasingDateStart { get; set; }
        [DataMember]
        public string ResponsibleOffice { get; set; }
        [DataMember]
        public DateTime? VesselMgmtAcctStartDate { get; set; }
        [DataMember]
        public DateTime? VesselMgmtAcctsEndDate { get; set; }
        [DataMember]
        public string VesType { get; set; }
    }
}
