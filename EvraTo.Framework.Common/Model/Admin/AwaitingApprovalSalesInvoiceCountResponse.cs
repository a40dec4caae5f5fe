/*
 * Returns a nullable amount and a nullable count, both decimal?, so either can be absent rather
 * than zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Admin
{
    [DataContract]
    public class AwaitingApprovalSalesInvoiceCountResponse
    {
        [DataMember]
        public decimal? AwaitingApprovalSalesAllAmountUSD { get; set; }
        [DataMember]
        public decimal? AwaitingApprovalSalesInvoicesCnt { get; set; }
    }
}
