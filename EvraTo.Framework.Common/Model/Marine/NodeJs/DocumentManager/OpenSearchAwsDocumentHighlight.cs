using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.NodeJs.DocumentManager
{
    /// <summary>
    /// The passages of a search hit that match the query, with the matches marked.
    /// </summary>
    [DataContract]
    public class OpenSearchAwsDocumentHighlight
    {
        [DataMember]
        public List<string> content { get; set; }
    }
}
