using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselJSA
{
    [DataContract]
    public class SaveJSAJobDetailRequest
    {
        [DataMember]
        public bool RefetchAfterSave { get; set; }
        [DataMember]
        public string Request { get; set; }
    }
}
