/*
 * Data contract of strings that names a department and a crew rank, each by identifier, short code
 * and description, together with a crew member's identifiers and first and last names. Every
 * member is a string, so each one is null when the sender leaves it out.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ResponsibleRankDetail
    {
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string CrewRankId { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public string CrewRankDescription { get; set; }
        [DataMember]
        public string CrewRankShortCode { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewIdTp { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
    }
}
