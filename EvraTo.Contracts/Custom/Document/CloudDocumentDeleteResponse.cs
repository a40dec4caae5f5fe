/*
 * Response contract reporting whether a cloud document delete succeeded.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Document
{
    [DataContract]
    public class CloudDocumentDeleteResponse
    {
        [DataMember]
        public bool OperationSuccess { get; set; }
    }
}
