/*
 * Describes one status entry as a serializable contract. It pairs descriptive text and several
 * string identifiers with a MOCStatus enum value, an update time and an escalation flag.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.ManagementOfChange
{
    [DataContract]
    public class MocStatusDetail
    {
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string UserDisplayName { get; set; }
        [DataMember]
        public string Role { get; set; }
        [DataMember]
        public string MelId { get; set; }
        [DataMember]
        public string MoaId { get; set; }
        [DataMember]
        public string MaeId { get; set; }
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public string RoleId { get; set; }
        [DataMember]
        public string EventDescription { get; set; }
        [DataMember]
        public MOCStatus MOCStatus { get; set; }
        /// <summary>
        /// Not nullable, so an entry whose time is never set serializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime UpdatedDate { get; set; }
        /// <summary>
        /// Defaults to false when unset.
        /// </summary>
        [DataMember]
        public bool IsMocEscalated { get; set; }
    }
}
