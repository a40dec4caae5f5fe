/*
 * Request for a count of sales invoices for one CoyId within an optional invoice date range.
 * Status is non-nullable and reads as SalesInvoiceStatus value 0 when omitted.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SalesInvAwaitingApprovalCountRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public DateTime? FromInvoiceDate { get; set; }
        [DataMember]
        public DateTime? ToInvoiceDate { get; set; }
        [DataMember]
        public SalesInvoiceStatus Status { get; set; }
    }
}
