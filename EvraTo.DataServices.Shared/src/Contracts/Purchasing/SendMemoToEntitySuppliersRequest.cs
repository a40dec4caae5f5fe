/*
 * Memo request with a message, a title, a category given as a string id, and a flag to include
 * order notes that is false when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class SendMemoToEntitySuppliersRequest
    {
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public bool IncludeOrderNotes { get; set; }
    }
}
