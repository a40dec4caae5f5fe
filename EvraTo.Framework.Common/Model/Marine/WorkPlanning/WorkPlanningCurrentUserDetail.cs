/*
 * Describes the current user on a work plan: crew and user ids, display and crew names, rank, a
 * duty-officer rights flag and a list of authority attributes. WorkPlanningDetailResponse carries
 * one instance of it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class WorkPlanningCurrentUserDetail
    {
        [DataMember]
        public List<WorkPlanningAuthorityDetail> UserAuthorityDetail { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string CrwTempId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        /// <summary>
        /// Plain bool, so a missing value deserializes as false, meaning no duty-officer rights.
        /// </summary>
        [DataMember]
        public bool HasDutyOfficerRights { get; set; }
        [DataMember]
        public string UsrId { get; set; }
        [DataMember]
        public string UsrDisplayName { get; set; }
        [DataMember]
        public string CrewForename { get; set; }
        [DataMember]
        public string CrewMiddlename { get; set; }
        [DataMember]
        public string CrewSurname { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string Rank { get; set; }
    }
}
