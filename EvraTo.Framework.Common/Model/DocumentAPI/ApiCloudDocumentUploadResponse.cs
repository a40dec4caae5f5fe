/*
 * Upload result that holds a success flag and an Identifier string; the flag reads false when
 * absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class ApiCloudDocumentUploadResponse
    {
        [DataMember]
        public bool OperationSuccess { get; set; }
        [DataMember]
        public string Identifier { get; set; }
    }
}
