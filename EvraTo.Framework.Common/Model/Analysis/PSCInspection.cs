using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Analysis
{
    [DataContract]
    public class PSCInspection
    {
        [DataMember]
        public string defOverDue { get; set; }
        [DataMember]
        public string defout { get; set; }
        [DataMember]
        public string vstDetained { get; set; }
        [DataMember]
        public string vstRefAcc { get; set; }
    }
}
