/*
 * Holds settings values as an LLBLGen entity. Most limits, dates and counts are nullable, but
 * StgAuthCost, StgUpdatedOn, StgEvolveSupp and ByPassAutoAuditing are not. When unset, those four
 * read zero, DateTime.MinValue or false.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class SettingsEntity : EntityBase2
    {
        /// <summary>
        /// Nullable decimals here and below stay null until set, so readers must tell a missing
        /// value from zero.
        /// </summary>
        public decimal? StgAccrualLimit { get; set; }
        public DateTime? StgApprovalDate { get; set; }
        public int? StgExactEquipment { get; set; }
        public int? StgExactPart { get; set; }
        public decimal? StgFreightLimit { get; set; }
        public bool? StgGraphicalcomms { get; set; }
        public DateTime? StgIamapprovalDate { get; set; }
        public int? StgInvoiceHigh { get; set; }
        public DateTime? StgIssueDate { get; set; }
        public decimal? StgMincost { get; set; }
        public int? StgNoInvoiceDays { get; set; }
        public int? StgNoPricePo { get; set; }
        public int? StgOrdInvBal { get; set; }
        public DateTime? StgVatdate { get; set; }
        /// <summary>
        /// Not nullable: an entity never assigned this reads 0, not null.
        /// </summary>
        public decimal StgAuthCost { get; set; }
        /// <summary>
        /// Reads DateTime.MinValue when unset, unlike the nullable dates above, which read null.
        /// </summary>
        public DateTime StgUpdatedOn { get; set; }
        public string B2BUrl { get; set; }
        public string StgChartCode { get; set; }
        public string StgFaxPrefix { get; set; }
        public string StgFreightCode { get; set; }
        public string StgId { get; set; }
        public string StgPriceCompare { get; set; }
        public string StgSafetyCodeServicing { get; set; }
        public string StgSafetyCodeStores { get; set; }
        public string StgSatPrefix { get; set; }
        public string StgTelexPrefix { get; set; }
        public string StgUpdatedBy { get; set; }
        public string StgVatcode { get; set; }
        public string StgVatcode2 { get; set; }
        public string StgVatcode3 { get; set; }
        public byte StgEvolveSupp { get; set; }
        /// <summary>
        /// A plain bool, so it reads false unless set.
        /// </summary>
        public bool ByPassAutoAuditing { get; set; }
    }
}
