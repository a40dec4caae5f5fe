/*
 * Serializable component request row. It holds component, maker, vessel, requester and status
 * text, request and close dates, a request number, a critical flag and a decimal sort index.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PendingComponentResponse
    {
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public DateTime? RequestedOn { get; set; }
        /// <summary>
        /// Serialized under the name RequstedBy as written, so renaming the property would stop it
        /// matching existing data.
        /// </summary>
        [DataMember]
        public string RequstedBy { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public DateTime? ClosedOn { get; set; }
        /// <summary>
        /// Decimal and nullable, so a sort key may be fractional or absent.
        /// </summary>
        [DataMember]
        public decimal? SortIndex { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ClosedBy { get; set; }
        [DataMember]
        public string RequestNumber { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public string VprId { get; set; }
    }
}
