/*
 * One pay scale input row with name, code, PpeId, PsnId, a RequestedForLetter flag and a nullable
 * Value.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ExtraCrewPayrollPeriodInputsDetail
    {
        [DataMember]
        public string PayscaleName { get; set; }
        [DataMember]
        public bool RequestedForLetter { get; set; }
        [DataMember]
        public string PpeId { get; set; }
        [DataMember]
        public string PsnId { get; set; }
        [DataMember]
        public string PayscaleCode { get; set; }
            /// <summary>
            /// Nullable bool, so null, true and false are three distinct states.
            /// </summary>
            [DataMember]
        public bool? IsCancelled { get; set; }
        [DataMember]
        public decimal? Value { get; set; }
}
}
