/*
 * Ties a UsrId to a WelnerenId under a responsibility type, with a validity window, update fields
 * and nested type and user contracts.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class AccountVesselResponsibilityServiceDetail
    {
        [DataMember]
        public string UsrId { get; set; }
        [DataMember]
        public string WelnerenId { get; set; }
        [DataMember]
        public string VrsId { get; set; }
        [DataMember]
        public string VrtId { get; set; }
        [DataMember]
        public string VrsUpdatedBy { get; set; }
        [DataMember]
        public DateTime VrsUpdatedOn { get; set; }
        /// <summary>
        /// Both ends of the validity window are nullable, so either can be left as null.
        /// </summary>
        [DataMember]
        public DateTime? VsrValidFrom { get; set; }
        [DataMember]
        public DateTime? VsrValidTo { get; set; }
        [DataMember]
        public AccountVesselResponsibilityTypeDetail VesselResponsibilityType { get; set; }
        /// <summary>
        /// Both nested contracts stay null unless set.
        /// </summary>
        [DataMember]
        public UserDetail UserDetail { get; set; }
        /// <summary>
        /// VrsDeleted and VrsKeyContact are nullable bools, so each has three states.
        /// </summary>
        [DataMember]
        public bool? VrsDeleted { get; set; }
        [DataMember]
        public bool? VrsKeyContact { get; set; }
    }
}
