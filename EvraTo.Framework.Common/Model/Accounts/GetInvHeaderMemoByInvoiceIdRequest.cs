/*
 * Carries a single invoice id string as a serializable request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class GetInvHeaderMemoByInvoiceIdRequest
    {
        [DataMember]
        public string InvoiceId { get; set; }
    }
}
