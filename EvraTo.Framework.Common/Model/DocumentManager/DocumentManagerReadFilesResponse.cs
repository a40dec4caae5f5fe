/*
 * Holds a set of viewer, role, vessel and version fields as a data contract with no logic of its
 * own.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentManager
{
    [DataContract]
    public class DocumentManagerReadFilesResponse
    {
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        /// <summary>
        /// CreatedOn, UtcDate and ViewedOn are non-nullable DateTime, so an unset value arrives as
        /// DateTime.MinValue rather than null; check for that value before showing or comparing
        /// these dates.
        /// </summary>
        [DataMember]
        public DateTime CreatedOn { get; set; }
        [DataMember]
        public string DmcId { get; set; }
        [DataMember]
        public string LogId { get; set; }
        [DataMember]
        public string RoleIdentifier { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public DateTime UtcDate { get; set; }
        /// <summary>
        /// Nullable int, kept separate from the string VersionNumber; nothing here keeps the two in
        /// step.
        /// </summary>
        [DataMember]
        public int? Version { get; set; }
        [DataMember]
        public string VersionNumber { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string ViewedBy { get; set; }
        [DataMember]
        public DateTime ViewedOn { get; set; }
    }
}
