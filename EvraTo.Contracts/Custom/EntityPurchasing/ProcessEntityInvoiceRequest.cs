/*
 * Request naming a comparator invoice and its date. InvoiceDate is not nullable, so an omitted
 * date reads as DateTime.MinValue.
 */
using System.Runtime.Serialization;
using System;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class ProcessEntityInvoiceRequest
    {
        [DataMember]
        public string ComparatorInvoiceId { get; set; }
        [DataMember]
        public DateTime InvoiceDate { get; set; }
    }
}
