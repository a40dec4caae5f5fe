/*
 * Request naming a crew id, a PecId and a PayId, all strings that this type does not validate.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ExtraCrewAddRequest
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string PecId { get; set; }
        [DataMember]
        public string PayId { get; set; }
    }
}
