using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class VoyageDigitalVerificationDetail
    {
        [DataMember]
        public List<object> AttributeDetails { get; set; }
        [DataMember]
        public List<object> ActivityDetails { get; set; }
        [DataMember]
        public List<object> EventDetails { get; set; }
    }
}
