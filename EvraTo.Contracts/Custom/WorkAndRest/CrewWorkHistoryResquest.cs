/*
 * Filter for a work history query: vessel and department, a required date range, rank and team
 * selectors, and four bool switches.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.WorkAndRest
{
    [DataContract]
    public class CrewWorkHistoryResquest
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string DepId { get; set; }
        /// <summary>
        /// Both dates are non-nullable, so an omitted bound deserializes as DateTime.MinValue
        /// instead of null. The type does not check FromDate against ToDate.
        /// </summary>
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public bool IsParentNodeSelected { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public string CthId { get; set; }
        [DataMember]
        public bool IsCrewTeamStructureApplicable { get; set; }
        [DataMember]
        public bool IsShowSelectedTeam { get; set; }
        [DataMember]
        public bool IsShowUnassignedCrew { get; set; }
    }
}
