/*
 * Lists one document label by integer id and name, together with its parent's id, which reads 0
 * when not supplied.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.NodeJs.DocumentManager
{
    [DataContract]
    public class DMLabelListResponse
    {
        [DataMember]
        public int LabelId { get; set; }
        [DataMember]
        public string LabelName { get; set; }
        [DataMember]
        public int ParentLabelId { get; set; }
    }
}
