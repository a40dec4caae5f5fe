/*
 * Request contract that combines a quote-type enum with one supplier order id.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class GetSupplierOrderlineQuotesRequest
    {
        /// <summary>
        /// If this is left unset, it holds and serializes the enum's zero value.
        /// </summary>
        [DataMember]
        public OrderLineQuoteType OrderLineQuoteType { get; set; }
        [DataMember]
        public string SupplierOrderId { get; set; }
    }
}
