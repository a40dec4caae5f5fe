/*
 * Request for a paged full-text document search: the searchText, the ettIds to restrict it to,
 * pageNumber and pageSize, a bucketName and a folderId. The lower-case names are serialized
 * exactly as written.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.NodeJs.DocumentManager
{
    [DataContract]
    public class OpenSearchAwsDocumentRequest
    {
        [DataMember]
        public List<string> ettIds { get; set; }
        [DataMember]
        public int pageNumber { get; set; }
        [DataMember]
        public int pageSize { get; set; }
        [DataMember]
        public string searchText { get; set; }
        [DataMember]
        public string bucketName { get; set; }
        [DataMember]
        public string folderId { get; set; }
    }
}
