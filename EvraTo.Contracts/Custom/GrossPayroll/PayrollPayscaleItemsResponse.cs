/*
 * Returns one payscale item row identified by PhaId, PswId and RnkId, with its PswCol4 amount as a
 * nullable decimal.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollPayscaleItemsResponse
    {
        [DataMember]
        public string PhaId { get; set; }
            [DataMember]
        public string PswId { get; set; }
    [DataMember]
    public string RnkId { get; set; }
        [DataMember]
        public decimal? PswCol4 { get; set; }
}
}
