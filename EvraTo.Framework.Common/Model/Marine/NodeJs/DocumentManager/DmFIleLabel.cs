/*
 * Wraps a single integer LabelId that refers to a document-manager label.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.NodeJs.DocumentManager
{
    [DataContract]
    public class DmFIleLabel
    {
        [DataMember]
        public int LabelId { get; set; }
    }
}
