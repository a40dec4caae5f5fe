using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class InvHdrDetails
    {
        [DataMember]
        public string Details { get; set; }
        [DataMember]
        public string JrnTypeDes { get; set; }
    }
}
