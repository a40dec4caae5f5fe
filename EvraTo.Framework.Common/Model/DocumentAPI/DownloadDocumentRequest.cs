/*
 * Download request that identifies a document by three strings, EttId, EtxId and MatchedId, each
 * null if omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class DownloadDocumentRequest
    {
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string EtxId { get; set; }
        [DataMember]
        public string MatchedId { get; set; }
    }
}
