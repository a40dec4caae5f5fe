/*
 * Request pairing an EtxId with a list of FkMatchedIds; when omitted, the list is null rather than
 * empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class CloudDocumentCountRequest
    {
        [DataMember]
        public string EtxId { get; set; }
        [DataMember]
        public List<string> FkMatchedIds { get; set; }
    }
}
