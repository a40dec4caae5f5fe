/*
 * Request naming an accounting company id and an EpiId to look up pending orders.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts.GeneralLedger
{
    [DataContract]
    public class GetPendingOrdersUsingCoyAndEpiIdRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string EpiId { get; set; }
    }
}
