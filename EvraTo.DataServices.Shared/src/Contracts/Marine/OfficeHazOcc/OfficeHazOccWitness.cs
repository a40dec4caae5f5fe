/*
 * Describes one witness entry, identified by IcwId and linked to its record by ImrId. It holds
 * personal details, role, statement text and comments, and every member is independent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Marine.OfficeHazOcc
{
    [DataContract]
    public class OfficeHazOccWitness
    {
        /// <summary>
        /// IcwDeleted is nullable, so it keeps null apart from false.
        /// </summary>
        [DataMember]
        public bool? IcwDeleted { get; set; }
        [DataMember]
        public string AccidentLocation { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string BookNo { get; set; }
        [DataMember]
        public string UserId { get; set; }
        /// <summary>
        /// Date is nullable and may be absent.
        /// </summary>
        [DataMember]
        public DateTime? Date { get; set; }
        [DataMember]
        public string Forename { get; set; }
        [DataMember]
        public string Surname { get; set; }
        [DataMember]
        public string IcwId { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        /// <summary>
        /// InjPersonStatement is a three-state flag, with null kept separate from false.
        /// </summary>
        [DataMember]
        public bool? InjPersonStatement { get; set; }
        [DataMember]
        public string InvComments { get; set; }
        /// <summary>
        /// Name is sent alongside Forename and Surname and is not built from them.
        /// </summary>
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string Occupation { get; set; }
        [DataMember]
        public string OccurrenceDetails { get; set; }
        [DataMember]
        public string PassportNo { get; set; }
        /// <summary>
        /// RoleId, RoleDescription and RoleName describe the role as three separate strings.
        /// </summary>
        [DataMember]
        public string RoleId { get; set; }
        [DataMember]
        public string RoleDescription { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string Statement { get; set; }
    }
}
