/*
 * Holds one onboard crew row: ids, names, rank and department codes, birth and service dates,
 * nationality, role, team names and a total record count.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class OnboardCrewSearchResponse
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string CrewTempId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime? BirthDate { get; set; }
        [DataMember]
        public string DepartmentDescription { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string RankActualShortCode { get; set; }
        [DataMember]
        public string DepId { get; set; }
        /// <summary>
        /// Firstname and Lastname differ from FirstName and LastName only in case. Contract member
        /// names are case-sensitive, so all four travel as separate values.
        /// </summary>
        [DataMember]
        public string Firstname { get; set; }
        [DataMember]
        public string Lastname { get; set; }
        [DataMember]
        public DateTime? ServiceEndDate { get; set; }
        [DataMember]
        public DateTime? ServiceStartDate { get; set; }
        /// <summary>
        /// SasId is int?, while the other ids here are strings.
        /// </summary>
        [DataMember]
        public int? SasId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string PersonalCompanyNumber { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        /// <summary>
        /// This is non-nullable, so an omitted value reads 0.
        /// </summary>
        [DataMember]
        public int RankSequenceNumber { get; set; }
        [DataMember]
        public string RoleId { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string AssignedTeamNames { get; set; }
        /// <summary>
        /// This sits on each row rather than on a wrapper, so a list of rows carries the value once
        /// per row.
        /// </summary>
        [DataMember]
        public int TotalRecords { get; set; }
    }
}
