/*
 * Pairs a MunId with an EquivalentMunId; both are strings that may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Spare
{
    [DataContract]
    public class MeasurementUnitResponse
    {
        [DataMember]
        public string MunId { get; set; }
        [DataMember]
        public string EquivalentMunId { get; set; }
    }
}
