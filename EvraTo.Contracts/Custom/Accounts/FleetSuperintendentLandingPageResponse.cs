/*
 * Gives the counts of purchase and non-purchase invoices for one accounting company and
 * identifier. Both counts are plain ints that default to zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class FleetSuperintendentLandingPageResponse
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public int TotalNonPurchaseInvoices { get; set; }
        [DataMember]
        public int TotalPurchaseInvoices { get; set; }
    }
}
