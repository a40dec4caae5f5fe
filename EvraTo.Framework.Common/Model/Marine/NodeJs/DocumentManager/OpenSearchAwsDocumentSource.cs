using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.NodeJs.DocumentManager
{
    /// <summary>
    /// The indexed document a search hit carries.
    /// </summary>
    [DataContract]
    public class OpenSearchAwsDocumentSource
    {
        [DataMember]
        public string fileKey { get; set; }
    }
}
