/*
 * Returns a PayName together with a CurrentPayId, both as plain strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PreviousPayPeriodResponse
    {
        [DataMember]
        public string PayName { get; set; }
        [DataMember]
        public string CurrentPayId { get; set; }
    }
}
