/*
 * Pairs two status strings, PayrollStatus and VcaStatus, in a serializable response; either may be
 * null when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OnboardCrewing
{
    [DataContract]
    public class CrewPayrollVCAStatusResponse
    {
        [DataMember]
        public string PayrollStatus { get; set; }
        [DataMember]
        public string VcaStatus { get; set; }
    }
}
