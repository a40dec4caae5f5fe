/*
 * Describes one supplier's order within a purchase order. It holds supplier company, currency,
 * ordering, authorisation and quote flags, cost and freight, and status. It also carries preferred
 * and contracted marks, a hazard flag, country and notes.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class EntitySupplierOrderDetails
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string SupplierOrderId { get; set; }
        [DataMember]
        public string SupplierCompanyId { get; set; }
        [DataMember]
        public string SupplierCompanyName { get; set; }
        [DataMember]
        public string SupplierOrderCurrency { get; set; }
        /// <summary>
        /// These three flags are nullable and can be null as well as true or false, unlike the
        /// plain bool flags below, which default to false.
        /// </summary>
        [DataMember]
        public bool? IsSupplierOrdered { get; set; }
        [DataMember]
        public bool? IsOrderAuthorised { get; set; }
        [DataMember]
        public bool? IsCompleteQuote { get; set; }
        /// <summary>
        /// TotalCost and FreightCost are separate nullable decimals; nothing here adds freight into
        /// the total.
        /// </summary>
        [DataMember]
        public decimal? TotalCost { get; set; }
        [DataMember]
        public string SupplierOrderStatusId { get; set; }
        [DataMember]
        public string SupplierOrderStatusDescription { get; set; }
        [DataMember]
        public bool IsBelvito { get; set; }
        [DataMember]
        public bool IsPreferred { get; set; }
        [DataMember]
        public string SupplierPreferredReason { get; set; }
        [DataMember]
        public bool IsContracted { get; set; }
        [DataMember]
        public bool IsHazardous { get; set; }
        [DataMember]
        public decimal? FreightCost { get; set; }
        [DataMember]
        public string SupplierCountry { get; set; }
        [DataMember]
        public string SupplierNotes { get; set; }
    }
}
