/*
 * Holds one row of a budget management vessel lookup: the vessel, its management record,
 * accounting company, office, technical office and fleet, each id with its description, plus
 * management and purchasing date ranges. Every date is nullable, so either end of a range may be
 * missing.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetManagementVesselLookupDetail
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string BudgetOptionId { get; set; }
        /// <summary>
        /// BudgetYear is nullable and BudgetOptionId a string, so a row need not be tied to a
        /// budget year or option.
        /// </summary>
        [DataMember]
        public int? BudgetYear { get; set; }
        [DataMember]
        public string FleetDescription { get; set; }
        [DataMember]
        public string FleetId { get; set; }
        [DataMember]
        public DateTime? ManagementEndDate { get; set; }
        [DataMember]
        public DateTime? ManagementStartDate { get; set; }
        [DataMember]
        public string OfficeDescription { get; set; }
        [DataMember]
        public string OfficeId { get; set; }
        [DataMember]
        public string TechnicalOfficeDescription { get; set; }
        [DataMember]
        public string TechnicalOfficeId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselManagementId { get; set; }
        /// <summary>
        /// Purchasing dates are kept apart from the management dates, so each range is read on its
        /// own.
        /// </summary>
        [DataMember]
        public DateTime? VesselManagementPurchasingDateEnd { get; set; }
        [DataMember]
        public DateTime? VesselManagementPurchasingDateStart { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
