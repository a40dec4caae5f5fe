/*
 * Request filter for off-signer details: a crew pool, a service and an optional window in days.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewMOOffSignerDetailRequest
    {
        [DataMember]
        public string CrewPoolId { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public int? SigningOffInNextDays { get; set; }
    }
}
