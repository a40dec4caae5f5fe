/*
 * Data contract for one alternative number of a component: its id, type and value, all as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ComponentAlternativeNumberResponse
    {
        [DataMember]
        public string AlternativeNumberId { get; set; }
        [DataMember]
        public string AlternativeNumberType { get; set; }
        [DataMember]
        public string AlternativeNumberValue { get; set; }
    }
}
