/*
 * Describes a supplier cleared for an order, with cost and lead-time figures, nested delivery
 * details for the company, and an audit window with a completion flag.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Purchasing;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class AuthorisedEntitySupplier
    {
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public int? EsoExWorkDays { get; set; }
        /// <summary>
        /// Cost members are nullable decimals, so a missing figure stays null instead of reading as
        /// a zero cost.
        /// </summary>
        [DataMember]
        public decimal? EsoTotalCost { get; set; }
        [DataMember]
        public decimal? EsoFrieghtCost { get; set; }
        [DataMember]
        public EntitySupplierDeliveryDetails CompanyInfo { get; set; }
        [DataMember]
        public DateTime? SupplierAuditStartDate { get; set; }
        [DataMember]
        public DateTime? SupplierAuditEndDate { get; set; }
        [DataMember]
        public string Notes { get; set; }
        /// <summary>
        /// Plain bool, so an unset value reads as not completed.
        /// </summary>
        [DataMember]
        public bool IsSupplierAuditCompleted { get; set; }
    }
}
