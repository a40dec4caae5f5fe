/*
 * Filters a dashboard sales quote invoice-detail query by company, user and status. StatusId is a
 * SalesInvoiceStatus value, so sender and receiver must share the same enum values.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class DashboardSalesQuoteInvDetRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public bool IsShowAll { get; set; }
        [DataMember]
        public SalesInvoiceStatus StatusId { get; set; }
        [DataMember]
        public string UserId { get; set; }
    }
}
