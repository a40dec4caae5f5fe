/*
 * Pairs a customer company id with a supplier id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class WithholdingCompany
    {
        [DataMember]
        public string CustomerCoyId { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
    }
}
