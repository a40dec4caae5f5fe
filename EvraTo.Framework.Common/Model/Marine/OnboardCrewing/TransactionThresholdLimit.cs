using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OnboardCrewing
{
    [DataContract]
    public class TransactionThresholdLimit
    {
        [DataMember]
        public string ThresholdLimit { get; set; }
        [DataMember]
        public string Currency { get; set; }
    }
}
