/*
 * Carries the choices for receiving a component identified by PtrId: a replacement flag and
 * remarks, an active flag, and how its counter is treated.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.LandingForm
{
    [DataContract]
    public class ReceiveComponentAction
    {
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string ReplacementRemarks { get; set; }
        [DataMember]
        public bool IsReplacementComponent { get; set; }
        [DataMember]
        public bool IsComponentActive { get; set; }
        /// <summary>
        /// ResetCounterToZero and RetainLastCounterReading are separate bools with no check between
        /// them, so a request can set both to true or both to false.
        /// </summary>
        [DataMember]
        public bool ResetCounterToZero { get; set; }
        [DataMember]
        public bool RetainLastCounterReading { get; set; }
    }
}
