/*
 * Request carrying a PecId and an IsCancelRecordRequired flag that defaults to false when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ExtraCrewInputDetailRequest
    {
        [DataMember]
        public bool IsCancelRecordRequired { get; set; }
        [DataMember]
        public string PecId { get; set; }
    }
}
