/*
 * Request filter for planning details of a crew pool, with the MOPlanningTypes value choosing
 * which planning list is wanted.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewMOPlanningDetailRequest
    {
        [DataMember]
        public string CrewPoolId { get; set; }
        [DataMember]
        public MOPlanningTypes RequestType { get; set; }
        [DataMember]
        public bool IsIncludeApprovedAwaiting { get; set; }
        /// <summary>
        /// Nullable, so a caller may leave the day window out entirely.
        /// </summary>
        [DataMember]
        public int? JoiningInNextDays { get; set; }
        [DataMember]
        public string RespForMobUsrId { get; set; }
    }
}
