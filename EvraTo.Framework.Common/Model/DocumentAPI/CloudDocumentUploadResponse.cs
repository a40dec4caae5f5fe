/*
 * Upload result with only a success flag, which reads false when the member is absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class CloudDocumentUploadResponse
    {
        [DataMember]
        public bool OperationSuccess { get; set; }
    }
}
