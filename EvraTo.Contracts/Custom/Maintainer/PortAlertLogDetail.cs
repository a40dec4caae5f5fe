/*
 * Holds one port alert log entry as a data contract. It pairs the logged action and description
 * with the user and role, the vessel, the acknowledgement source and a flag for entries from a
 * vessel.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class PortAlertLogDetail
    {
        [DataMember]
        public string PolId { get; set; }
        [DataMember]
        public string PlkId { get; set; }
        [DataMember]
        public string RecId { get; set; }
        /// <summary>
        /// Both log dates are nullable, so an entry may travel with no timestamp, and null stays
        /// distinct from DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? LogUTCDate { get; set; }
        [DataMember]
        public DateTime? LogLocalDate { get; set; }
        [DataMember]
        public string Action { get; set; }
        [DataMember]
        public string PoeId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string UserRoleId { get; set; }
        [DataMember]
        public string UserRole { get; set; }
        [DataMember]
        public string AcknowledgedFrom { get; set; }
        /// <summary>
        /// IsFromVessel is a plain bool, so a message without it deserializes as false, while the
        /// string fields stay null.
        /// </summary>
        [DataMember]
        public bool IsFromVessel { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PosId { get; set; }
    }
}
