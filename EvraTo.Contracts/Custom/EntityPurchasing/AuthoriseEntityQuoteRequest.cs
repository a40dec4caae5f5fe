/*
 * Carries the request to authorise a quote: order and supplier-order identifiers, an account, a
 * nested auxiliary detail object and an order name.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class AuthoriseEntityQuoteRequest
    {
        [DataMember]
        public string OrderId { get; set; }
        [DataMember]
        public string SupplierOrderId { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public AuxiliaryDetail AuxiliaryDetail { get; set; }
        [DataMember]
        public string OrderName { get; set; }
        /// <summary>
        /// Non-nullable decimal, so an omitted value arrives as 0.
        /// </summary>
        [DataMember]
        public decimal Accruals { get; set; }
    }
}
