using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.NodeJs.DocumentManager
{
    [DataContract]
    public class DmFIleLabel
    {
        [DataMember]
        public string LabelId { get; set; }
    }
}
