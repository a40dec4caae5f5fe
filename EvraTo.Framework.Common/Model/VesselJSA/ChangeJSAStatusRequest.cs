using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselJSA
{
    [DataContract]
    public class ChangeJSAStatusRequest
    {
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string Remark { get; set; }
        [DataMember]
        public string Status { get; set; }
    }
}
