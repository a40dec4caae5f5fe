/*
 * Response data contract for one purchase invoice listed against a project, with company, order,
 * invoice, voucher, status, project and supplier values.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class EntProjectPurchInvoiceResponse
    {
        [DataMember]
        public string InvoiceId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string CoyName { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        /// <summary>
        /// InvoiceDate is the only nullable value type here, and Amount and InvStatus fall back to
        /// 0 when absent.
        /// </summary>
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public string InvoiceStatusDesc { get; set; }
        [DataMember]
        public string ProjectId { get; set; }
        [DataMember]
        public string ProjectCode { get; set; }
        [DataMember]
        public string ProjectDesc { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        /// <summary>
        /// Declaration order does not set wire order. Without an Order value, the data contract
        /// serializer sorts members alphabetically, so moving these lines changes nothing on the
        /// wire.
        /// </summary>
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public int InvStatus { get; set; }
    }
}
