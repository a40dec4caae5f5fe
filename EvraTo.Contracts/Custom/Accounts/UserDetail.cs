/*
 * Describes one user: company, department and other ids, display name, email, mobile, office
 * details, profile type, a security admin level, flags, and who last updated the record and when.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class UserDetail
    {
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string FltId { get; set; }
        [DataMember]
        public string UserOfficeDetail { get; set; }
        /// <summary>
        /// UsrDeleted and UsrNewId are plain bools, so each reads as false when it is omitted.
        /// </summary>
        [DataMember]
        public bool UsrDeleted { get; set; }
        [DataMember]
        public string UsrDisplayName { get; set; }
        [DataMember]
        public string UsrEmail { get; set; }
        [DataMember]
        public string UsrId { get; set; }
        [DataMember]
        public string UsrMobileNo1 { get; set; }
        [DataMember]
        public bool UsrNewId { get; set; }
        [DataMember]
        public string UsrOffice { get; set; }
        [DataMember]
        public string UsrProfType { get; set; }
        /// <summary>
        /// UsrSecAdmin is an int and not a bool, so it can carry values other than 0 and 1.
        /// </summary>
        [DataMember]
        public int UsrSecAdmin { get; set; }
        [DataMember]
        public string UsrUpdatedBy { get; set; }
        /// <summary>
        /// UsrUpdatedOn is non-nullable, so a missing value becomes DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime UsrUpdatedOn { get; set; }
        [DataMember]
        public string UserName { get; set; }
    }
}
