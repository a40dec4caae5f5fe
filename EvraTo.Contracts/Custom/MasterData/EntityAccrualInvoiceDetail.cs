/*
 * Serializable invoice row. It holds account id strings, an account type, origin and sub-type,
 * base and original amounts, company, currency, supplier, voucher and vessel text, a status code
 * with its description, and two counts.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.MasterData
{
    [DataContract]
    public class EntityAccrualInvoiceDetail
    {
        /// <summary>
        /// AccountIds and NonChartAccountIds are single strings rather than collections.
        /// </summary>
        [DataMember]
        public string AccountIds { get; set; }
        [DataMember]
        public int? AstAccType { get; set; }
        [DataMember]
        public string AstOrigin { get; set; }
        [DataMember]
        public string AstSubType { get; set; }
        /// <summary>
        /// Both amounts are nullable decimals, so a missing amount is null, not 0.
        /// </summary>
        [DataMember]
        public decimal? BaseAmount { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public string InhReference1 { get; set; }
        [DataMember]
        public string InhVessel { get; set; }
        /// <summary>
        /// Unlike the amounts, these counts are non-nullable ints and read 0 when unset.
        /// </summary>
        [DataMember]
        public int InvalidAccCount { get; set; }
        [DataMember]
        public string InvoiceHeaderId { get; set; }
        [DataMember]
        public string NonChartAccountIds { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public decimal? OriginalAmount { get; set; }
        [DataMember]
        public short? Status { get; set; }
        [DataMember]
        public string StatusCodeDescription { get; set; }
        [DataMember]
        public string Supplier { get; set; }
        [DataMember]
        public DateTime? SupplierInvoiceDate { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string UserDisplayName { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string Voucher { get; set; }
        [DataMember]
        public int ZpAccCount { get; set; }
    }
}
