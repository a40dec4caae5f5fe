/*
 * Describes one participant: the MsaId and MclId keys, a participant type given as id plus name,
 * the user's name parts and user name, and position, company and department each given as id plus
 * display name. The IsDeleted and AllowDelete flags are plain bools and read false when they are
 * not sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.ManagementOfChange
{
    [DataContract]
    public class ParticipatingIndividualUserResponse
    {
        [DataMember]
        public string MsaId { get; set; }
        [DataMember]
        public string MclId { get; set; }
        [DataMember]
        public string TypeId { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string ForeName { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string Surname { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string PositionId { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string Department { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        /// <summary>
        /// IsDeleted and AllowDelete are separate members, and this type does not compute either
        /// one from the other.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool AllowDelete { get; set; }
        [DataMember]
        public string ReferenceType { get; set; }
    }
}
