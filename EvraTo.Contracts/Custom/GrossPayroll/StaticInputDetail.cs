/*
 * Carries one crew member's static payroll input as a serializable data contract. Only the
 * [DataMember] properties are sent, and a null PPIValue stays distinct from a value of zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class StaticInputDetail
    {
        [DataMember]
        public bool ExcludeCrew { get; set; }
        [DataMember]
        public bool IsLeaver { get; set; }
        [DataMember]
        public string PPCId { get; set; }
        [DataMember]
        public decimal? PPIValue { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string PPHId { get; set; }
        [DataMember]
        public string PSNId { get; set; }
    }
}
