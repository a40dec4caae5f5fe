/*
 * Pairs a pay scale item name with an amount; Amount is a non-nullable decimal, so an omitted
 * value deserializes as 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewPayscaleTransactionDetail
    {
        [DataMember]
        public string PayScaleItemName { get; set; }
        [DataMember]
        public decimal Amount { get; set; }
    }
}
