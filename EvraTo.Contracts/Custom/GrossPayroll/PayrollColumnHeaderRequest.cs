/*
 * Carries a pay id and vessel id with two bool flags and an optional pay date that may be null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollColumnHeaderRequest
    {
        [DataMember]
        public bool IsOpenPayRollStatus { get; set; }
        [DataMember]
        public bool IsVesselOnboard { get; set; }
        [DataMember]
        public DateTime? PayDate { get; set; }
        [DataMember]
        public string PayId { get; set; }

        [DataMember]
        public string VesselId { get; set; }
    }
}
