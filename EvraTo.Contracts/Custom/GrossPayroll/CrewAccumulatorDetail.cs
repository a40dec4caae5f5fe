/*
 * One accumulator line per pay scale item, with cost, rollover cost, total and comments.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewAccumulatorDetail
    {
        [DataMember]
        public string PayscaleId { get; set; }
        [DataMember]
        public string TransactionName { get; set; }
        /// <summary>
        /// These single-precision float? values hold about seven significant digits, unlike the
        /// decimal amounts in sibling contracts.
        /// </summary>
        [DataMember]
        public float? Cost { get; set; }
        [DataMember]
        public float? RolloverCost { get; set; }
        [DataMember]
        public float? TotalCost { get; set; }
        [DataMember]
        public string AccumulatorComments { get; set; }
    }
}
