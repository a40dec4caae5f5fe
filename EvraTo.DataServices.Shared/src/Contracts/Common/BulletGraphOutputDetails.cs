/*
 * Values for one named bullet graph: nullable minimum, maximum, target and current value, and an
 * Inverse flag. The class does not check that Value or TargetValue lies between MinValue and
 * MaxValue.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class BulletGraphOutputDetails
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public decimal? MaxValue { get; set; }
        [DataMember]
        public decimal? MinValue { get; set; }
        [DataMember]
        public decimal? TargetValue { get; set; }
        [DataMember]
        public decimal? Value { get; set; }
        [DataMember]
        public bool Inverse { get; set; }
    }
}
