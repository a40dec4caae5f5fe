/*
 * Carries four int counters, defOverDue, defout, vstDetained and vstRefAcc, each reading as 0 when
 * absent from the message.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Analysis
{
    [DataContract]
    public class PSCInspection
    {
        [DataMember]
        public int defOverDue { get; set; }
        [DataMember]
        public int defout { get; set; }
        [DataMember]
        public int vstDetained { get; set; }
        [DataMember]
        public int vstRefAcc { get; set; }
    }
}
