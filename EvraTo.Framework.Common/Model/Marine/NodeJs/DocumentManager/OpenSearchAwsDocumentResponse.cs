/*
 * One search hit: the indexed document in _source, its relevance _score and its highlighted
 * passages. The underscored names are serialized as written.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.NodeJs.DocumentManager
{
    [DataContract]
    public class OpenSearchAwsDocumentResponse
    {
        [DataMember]
        public OpenSearchAwsDocumentSource _source { get; set; }
        [DataMember]
        public decimal? _score { get; set; }
        [DataMember]
        public OpenSearchAwsDocumentHighlight highlight { get; set; }
    }
}
