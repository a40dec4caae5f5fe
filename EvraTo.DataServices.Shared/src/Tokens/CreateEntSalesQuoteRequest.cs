/*
 * Carries the quote request as one string rather than a nested contract, plus a RefetchAfterSave
 * flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Tokens
{
    [DataContract]
    public class CreateEntSalesQuoteRequest
    {
        [DataMember]
        public string EntSalesQuoteRequest { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
