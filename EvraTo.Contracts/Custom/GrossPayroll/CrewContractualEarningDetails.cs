/*
 * One contractual earning line: a pay scale item name and identifier with a nullable amount.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewContractualEarningDetails
    {
        [DataMember]
        public string PayscaleItemName { get; set; }
        [DataMember]
        public string PayscaleItemId { get; set; }
        [DataMember]
        public decimal? Amount { get; set; }
    }
}
