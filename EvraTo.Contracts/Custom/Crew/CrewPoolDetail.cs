/*
 * Describes one crew pool as a data contract. It holds the pool's identity, site and contacts,
 * nested lists of vessels, report rules, users and nationalities, and flags that control report
 * handling when vessels are added or removed.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewPoolDetail
    {
        /// <summary>
        /// Any nested list missing from the message deserializes as null rather than empty, so
        /// readers must check for null before iterating.
        /// </summary>
        [DataMember]
        public List<CrewVesselDetail> CrewPoolVessels { get; set; }
        [DataMember]
        public string CrewPoolId { get; set; }
        [DataMember]
        public string CrewPoolDescription { get; set; }
        [DataMember]
        public int CrewPoolType { get; set; }
        [DataMember]
        public string SiteName { get; set; }
        [DataMember]
        public List<HobGroupReportRuleDetails> HobGroupReportRules { get; set; }
        [DataMember]
        public List<CrewPoolUserDetail> CrewPoolUsers { get; set; }
        [DataMember]
        public bool IsCrewPoolActive { get; set; }
        [DataMember]
        public string PoolEmailAddress { get; set; }
        [DataMember]
        public string SiteId { get; set; }
        /// <summary>
        /// Three plain-bool switches for report handling, each false when absent.
        /// </summary>
        [DataMember]
        public bool CreateReportForAddedVessel { get; set; }
        [DataMember]
        public bool MarkReportAsInactiveForRemovedVessel { get; set; }
        [DataMember]
        public bool SyncHOBReportVesselDetails { get; set; }
        [DataMember]
        public string TeamsEmailAddress { get; set; }
        [DataMember]
        public List<CrewPoolNationalityDetails> CrewPoolNationalities { get; set; }
        /// <summary>
        /// Three states: true, false, or null when no restriction setting was supplied.
        /// </summary>
        [DataMember]
        public bool? IsVesselAllocationRestriction { get; set; }
        [DataMember]
        public string ManagerName { get; set; }
        [DataMember]
        public string CrewPoolTypeDescription { get; set; }
        /// <summary>
        /// A plain int stored on its own. Nothing ties it to the size of CrewPoolUsers, so 4 here
        /// with 6 users listed is carried as sent.
        /// </summary>
        [DataMember]
        public int TeamSize { get; set; }
        [DataMember]
        public bool IsCellTPA { get; set; }
    }
}
