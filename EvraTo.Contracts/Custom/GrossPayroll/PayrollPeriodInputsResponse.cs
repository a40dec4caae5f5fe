/*
 * Returns one period input, PpiValue, with its PpiId and the PpcId and PsnId it belongs to;
 * PpiValue may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollPeriodInputsResponse
    {
        [DataMember]
        public string PpcId { get; set; }

        [DataMember]
        public string PsnId { get; set; }
            [DataMember]
        public decimal? PpiValue { get; set; }
        [DataMember]
        public string PpiId { get; set; }
}
}
