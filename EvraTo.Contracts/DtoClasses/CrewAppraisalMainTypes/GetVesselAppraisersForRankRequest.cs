/*
 * Request keyed by vessel and rank over a StartDate to EndDate window. Both dates are plain
 * DateTime and read as DateTime.MinValue when not set.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.CrewAppraisalMainTypes
{
    [DataContract]
    public class GetVesselAppraisersForRankRequest
    {
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
