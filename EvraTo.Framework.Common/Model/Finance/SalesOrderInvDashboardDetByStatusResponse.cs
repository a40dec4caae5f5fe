/*
 * Dashboard row for a sales order invoice: company, currency, order and voucher numbers, project
 * code, invoice id, three nullable dates and an invoice total.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SalesOrderInvDashboardDetByStatusResponse
    {
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string Cur { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string InvId { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        /// <summary>
        /// Non-nullable decimal, so an unset InvoiceTotal reads 0 while the dates around it can be
        /// null.
        /// </summary>
        [DataMember]
        public decimal InvoiceTotal { get; set; }
        [DataMember]
        public DateTime? IssueDate { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string ProjectCode { get; set; }
        [DataMember]
        public string VoucherNo { get; set; }
    }
}
