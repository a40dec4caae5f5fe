/*
 * Gathers the criteria for searching crew on board: vessel, department, rank ids, names, team,
 * rank text, two reference dates and a set of lookup-mode flags.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class OnboardCrewSearchRequest
    {
        /// <summary>
        /// A null list and an empty list are distinct values.
        /// </summary>
        [DataMember]
        public List<string> RankIdList { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string DepId { get; set; }
        /// <summary>
        /// Each of these flags is a plain bool and reads false when the sender omits it.
        /// </summary>
        [DataMember]
        public bool IsTempCrewRequired { get; set; }
        [DataMember]
        public bool IsCrewLookup { get; set; }
        [DataMember]
        public bool DepartmentUsedInMarine { get; set; }
        [DataMember]
        public bool IsCrewAdvancedLookup { get; set; }
        [DataMember]
        public bool IsFromHotelMaintenance { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string CrewTeamHierarchyId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public DateTime? TransactionDate { get; set; }
        [DataMember]
        public DateTime? AsOnEndDate { get; set; }
    }
}
