/*
 * One dated activity record for a port daily position. It holds its own PdpId alongside the PosId,
 * PsfId and VesId keys, who recorded it and in which role (each as an id and a name), and a
 * Deleted flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model
{
    [DataContract]
    public class PortDailyPositionActivityDetails
    {
        [DataMember]
        public bool Deleted { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// Both dates are nullable, so an unset PdpDate or RecordedDate serializes as nil instead
        /// of DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? PdpDate { get; set; }
        [DataMember]
        public string PdpId { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string PsfId { get; set; }
        [DataMember]
        public string RecordedById { get; set; }
        [DataMember]
        public string RecordedByName { get; set; }
        [DataMember]
        public DateTime? RecordedDate { get; set; }
        [DataMember]
        public string RoleIdentifier { get; set; }
        [DataMember]
        public string RoleIdentifierName { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
