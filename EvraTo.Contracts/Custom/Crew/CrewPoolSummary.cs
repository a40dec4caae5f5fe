/*
 * Summarises one crew pool together with the site, manager and a member user's contact details as
 * a flat serializable record. It is a data contract only, with no logic, so every value is set by
 * whatever fills it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewPoolSummary
    {
        [DataMember]
        public string CrewPoolId { get; set; }
        [DataMember]
        public string CrewPoolDescription { get; set; }
        /// <summary>
        /// A plain int here, unlike the CrewPoolType enumeration in CrewPoolDetails;
        /// CrewPoolTypeDescription carries the matching text.
        /// </summary>
        [DataMember]
        public int CrewPoolType { get; set; }
        [DataMember]
        public string CrewPoolTypeDescription { get; set; }
        [DataMember]
        public string SiteId { get; set; }
        [DataMember]
        public string SiteName { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        /// <summary>
        /// Non-nullable, so 0 is sent both for a pool with no vessels and for a count never set.
        /// </summary>
        [DataMember]
        public int NumberOfVessels { get; set; }
        [DataMember]
        public string ManagerName { get; set; }
        [DataMember]
        public bool CellDefault { get; set; }
        /// <summary>
        /// A string here, while CrewPoolUserDetail holds MemberRole as a nullable int.
        /// </summary>
        [DataMember]
        public string MemberRole { get; set; }
        [DataMember]
        public string UserLocation { get; set; }
        [DataMember]
        public string UserEmailId { get; set; }
        [DataMember]
        public string UserMobileNumber { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string PoolEmailAddress { get; set; }
        [DataMember]
        public string TeamsEmailAddress { get; set; }
        /// <summary>
        /// Plain bool, false by default when unset.
        /// </summary>
        [DataMember]
        public bool IsVesselAllocationRestricted { get; set; }
    }
}
