/*
 * Pairs a non-nullable decimal threshold with a currency string; an absent threshold deserializes
 * as 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OnboardCrewing
{
    [DataContract]
    public class TransactionThresholdLimit
    {
        [DataMember]
        public decimal ThresholdLimit { get; set; }
        [DataMember]
        public string Currency { get; set; }
    }
}
