/*
 * Returns one pay scale item with code, names, formula and type, plus nullable calculation and
 * deduction flags, as a data contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayScaleItemResponse
    {
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string PayScaleId { get; set; }
        [DataMember]
        public string PaySlipName { get; set; }
        [DataMember]
        public string AccountingName { get; set; }
        [DataMember]
        public bool? IsCalculatedPay { get; set; }
        [DataMember]
        public bool? IsRateMultiplier { get; set; }
        [DataMember]
        public bool? IsDeduction { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string Formula { get; set; }
        /// <summary>
        /// PayAttribute is a plain int, so an unset value serializes as 0 rather than null.
        /// </summary>
        [DataMember]
        public int PayAttribute { get; set; }
    }
}
