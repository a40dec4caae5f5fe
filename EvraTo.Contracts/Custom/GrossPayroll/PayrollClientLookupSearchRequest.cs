/*
 * Carries search text with two plain bool mode flags that read false when the sender omits them.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollClientLookupSearchRequest
    {
        [DataMember]
        public bool IsQuickSearch { get; set; }
        [DataMember]
        public bool IsSingleVesselClientSearch { get; set; }
        [DataMember]
        public string SearchText { get; set; }
    }
}
