/*
 * Carries a company id and a pay run number as two strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ViewSalesInvoiceRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string PayRunNumber { get; set; }
    }
}
