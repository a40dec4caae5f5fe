/*
 * Memo request like SendMemoToEntitySuppliersRequest, except that the category is a nullable
 * OrderMemoType enum rather than a string id. IncludeOrderNotes defaults to false when absent.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class SendMemoToSuppliersRequest
    {
        [DataMember]
        public OrderMemoType? Category { get; set; }
        [DataMember]
        public bool IncludeOrderNotes { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public string Title { get; set; }
    }
}
