/*
 * Carries one invoice row for a project report as a serializable response. Company, order,
 * project, vessel and supplier invoice fields are strings, SupInvDate is a nullable date and
 * TotalAmount is a decimal.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class ProjectReportHeaderInvoiceResponse
    {
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string InvCurrency { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string ProjectDesc { get; set; }
        [DataMember]
        public string ProjectNo { get; set; }
        [DataMember]
        public DateTime? SupInvDate { get; set; }
        [DataMember]
        public string SupInvoice { get; set; }
        /// <summary>
        /// This member is not nullable, so an absent amount reads as 0.
        /// </summary>
        [DataMember]
        public decimal TotalAmount { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
