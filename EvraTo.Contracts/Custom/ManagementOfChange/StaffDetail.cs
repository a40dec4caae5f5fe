/*
 * Serializable staff row that combines crew name parts, department and rank descriptions with
 * their short codes and identifiers, plus three yes/no values.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ManagementOfChange
{
    [DataContract]
    public class StaffDetail
    {
        [DataMember]
        public string CrewForeName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public bool MeetingAttended { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        /// <summary>
        /// No Name is set on DataMember, so this exact property name is the serialized key.
        /// Renaming it changes the payload that callers read.
        /// </summary>
        [DataMember]
        public bool SatifiedWithPrecautions { get; set; }
        [DataMember]
        public bool WorkInstructionUnderstood { get; set; }
    }
}
