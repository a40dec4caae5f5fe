/*
 * Serializable data contract holding header fields for a supplier invoice: vessel, company and
 * order identity. OrderDate is nullable, so an order without a date carries null instead of
 * DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing.B2B
{
    [DataContract]
    public class SupplierInvoiceDetail
    {
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string OrderName { get; set; }
        [DataMember]
        public DateTime? OrderDate { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
    }
}
