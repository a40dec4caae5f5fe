/*
 * Identifies one crew entry for approval by CrwId, PayId and SetId, all strings that are null when
 * unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollCrewDetailForApprove
    {
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public string SetId { get; set; }
    }
}
