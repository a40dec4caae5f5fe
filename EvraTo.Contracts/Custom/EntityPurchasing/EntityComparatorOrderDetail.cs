/*
 * Summarises an order for invoice comparison: company, currency, order number, supplier name, and
 * freight and materials amounts. The amounts are nullable decimals, so either can be absent
 * without reading as 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityComparatorOrderDetail
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderCurrency { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public decimal? FreightAmount { get; set; }
        [DataMember]
        public decimal? MaterialsServicesAmount { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
    }
}
