/*
 * Serializable profile summary for one crew member: an identifier, first, middle and last name,
 * and the short code plus description of both rank and department. Every member is a string, so
 * any of them may be null when not supplied.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewProfileDetailResponse
    {
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
    }
}
